// Stand-in for Windows' low-level keyboard hook (SetWindowsHookEx and UnhookWindowsHookEx in
// user32.dll), which these machines lack. It holds the installed hook procedure, or none; no key
// events reach it.
using System;

namespace Common
{
    public class CommonClass
    {
        public delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The installed hook procedure, or null when none is installed.
        /// </summary>
        public HookProc InstalledHook = null;

        public void InsertHook(HookProc proc)
        {
            this.InstalledHook = proc;
        }

        public void UnInsertHook()
        {
            this.InstalledHook = null;
        }
    }
}
