/*
 * Checks that the main window, once shown, loads the key tables and reports which devices are
 * found, and reports again after a device-change message.
 */
using System;
using System.Windows.Forms;
using MG400;
using MG400BLL;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Hands the window a message as Windows would.
        /// </summary>
        private class Window : MainForm
        {
            /// <summary>
            /// Subclassing is the way to reach the protected WndProc.
            /// </summary>
            public void Receive(int msg)
            {
                Message m = Message.Create(this.Handle, msg, IntPtr.Zero, IntPtr.Zero);
                this.WndProc(ref m);
            }
        }

        [Fact]
        public void MainWindowLoadsTheKeysAndShowsWhetherTheDevicesAreFound()
        {
            // Clearing the labels first means the LCtrl label below can only come from the
            // window's own load.
            KeyCodeIndex.myDictionary.Clear();
            Devices.Plugged("keyboard", () =>
            {
                using (Window window = new Window())
                {
                    // Show runs OnLoad, which loads the tables and fills the label before the
                    // checks.
                    window.Show();
                    Assert.Equal("Keyboard: found" + Environment.NewLine + "Mouse: not found", window.Controls[0].Text);
                    Assert.Equal(63, KeyCodeIndex.CodeToIndex(0x04));
                    Assert.Equal("LCtrl", KeyCodeIndex.myDictionary[0xB0]);

                    Environment.SetEnvironmentVariable("HID_STUB_DEVICES", "keyboard,mouse");
                    window.Receive(0x0219);
                    Assert.Equal("Keyboard: found" + Environment.NewLine + "Mouse: found", window.Controls[0].Text);
                }
            });
        }
    }
}
