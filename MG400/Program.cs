/*
 * Runs the main window until it closes, on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace MG400
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
