// Stand-in for Windows' low-level mouse hook (SetWindowsHookEx in user32.dll), which these machines
// lack. It holds the window that the mouse events go to and whether it runs; no mouse events reach
// it.
using System;

namespace Common
{
    public class Hook
    {
        public IntPtr frmMouseHandle = IntPtr.Zero;
        public bool Running = false;

        public void Start()
        {
            this.Running = true;
        }

        public void Stop()
        {
            this.Running = false;
        }
    }
}
