// Stand-in for Windows' HID calls (hid.dll, setupapi.dll) and for the keyboard (target 0) and the
// mouse (target 1) themselves, which these machines lack. The setting HID_STUB_DEVICES names the
// plugged devices, "keyboard", "mouse" or "keyboard,mouse"; when it is unset both are plugged. A
// report sent to a found device is written on standard output as one line: the device's name and
// the bytes in hex.
using System;
using System.Windows.Forms;

namespace Common
{
    public class HIDCommonClass
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private bool _myKeyboardFound = false;
        private bool _myMouseFound = false;

        private static bool IsPlugged(string device)
        {
            string devices = Environment.GetEnvironmentVariable("HID_STUB_DEVICES");
            return devices == null || Array.IndexOf(devices.Split(','), device) >= 0;
        }

        public bool ExitfindMyDevice()
        {
            this._myKeyboardFound = IsPlugged("keyboard");
            return this._myKeyboardFound;
        }

        public bool ExitfindMyDeviceMouse()
        {
            this._myMouseFound = IsPlugged("mouse");
            return this._myMouseFound;
        }

        /// <summary>
        /// Looks for both devices again when a device was plugged in or out.
        /// </summary>
        public void OnDeviceChange(Message m)
        {
            if (m.Msg == WM_DEVICECHANGE)
            {
                this.ExitfindMyDevice();
                this.ExitfindMyDeviceMouse();
            }
        }

        /// <summary>
        /// Returns false for a device that was not found. The flag FindHIDBLL passes as false has
        /// no use here.
        /// </summary>
        public bool SendToDevice64(byte[] report, bool flag, int target)
        {
            bool found = target == 0 ? this._myKeyboardFound : this._myMouseFound;
            if (found)
            {
                Console.WriteLine((target == 0 ? "keyboard " : "mouse ") + BitConverter.ToString(report));
            }
            return found;
        }
    }
}
