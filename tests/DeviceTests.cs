using System;
using System.Linq;
using System.Windows.Forms;
using Common;
using MG400BLL;
using Xunit;

namespace Tests
{
    public class DeviceTests
    {
        [Fact]
        public void DevicesAreLookedForAgainOnDeviceChange()
        {
            // With only the keyboard named, the mouse is not found at first, so a later mouse
            // report can only come from looking for the devices again.
            Devices.Plugged("keyboard", () =>
            {
                FindHIDBLL hid = new FindHIDBLL();
                Assert.True(hid.FindHID());
                Assert.False(hid.FindHIDMouse());

                // The setting now names only the mouse, but 0x0200 is not the device-change
                // message, so nothing is looked for again and the keyboard still counts as found.
                Environment.SetEnvironmentVariable("HID_STUB_DEVICES", "mouse");
                hid.OnDeviceChange(Message.Create(IntPtr.Zero, 0x0200, IntPtr.Zero, IntPtr.Zero));
                Assert.True(hid.SendOut("AutoCheck"));

                // 0x0219 is WM_DEVICECHANGE, so both devices are looked for again: the keyboard is
                // now missing and AutoCheck returns false, while the mouse command Default reaches
                // the mouse.
                hid.OnDeviceChange(Message.Create(IntPtr.Zero, 0x0219, IntPtr.Zero, IntPtr.Zero));
                Assert.False(hid.SendOut("AutoCheck"));
                Assert.Single(Devices.Sent(() => hid.SendOut("Default"), 1));
            });
        }

        [Fact]
        public void KeyboardCommandsSendTheirReports()
        {
            FindHIDBLL hid = Devices.Start(0, "English");
            hid._myProtocol.Mode = 3;
            // SetMode is expected to put 01 in byte 2 and the Mode set here, 3, in byte 3; the
            // first 20 characters cover the device name and these four bytes.
            string[] sent = Devices.Sent(() => Assert.True(hid.SendOut("SetMode")), 1);
            Assert.Equal("keyboard 00-08-01-03", sent.Single().Substring(0, 20));
            // Every report is 65 bytes: the report ID in byte 0 and 64 bytes after it.
            Assert.Equal(65, Devices.Bytes(sent[0]).Length);

            // GetMode uses the same command code 08 as SetMode, but with 02 in byte 2.
            sent = Devices.Sent(() => Assert.True(hid.SendOut("GetMode")), 1);
            Assert.StartsWith("keyboard 00-08-02-01", sent.Single());

            sent = Devices.Sent(() => Assert.True(hid.SendOut("AutoCheck")), 1);
            Assert.StartsWith("keyboard 00-0C-00", sent.Single());

            foreach (string clear in new[] { "ClearAll", "ClearGKey" })
            {
                // Each clear sends two reports, so Sent waits for both: the clear command, then
                // FLASHSelect with R_Select at R_UNUSED (FF) and G_Number 0.
                sent = Devices.Sent(() => Assert.True(hid.SendOut(clear)), 2);
                Assert.Equal(2, sent.Length);
                Assert.StartsWith(clear == "ClearAll" ? "keyboard 00-09-00" : "keyboard 00-0A-00", sent[0]);
                Assert.StartsWith("keyboard 00-0D-FF-00", sent[1]);
            }
        }

        [Fact]
        public void ACommandToAKeyboardNotFoundIsFalseAndClearAllSendsNoFlashSelect()
        {
            Devices.Plugged("mouse", () =>
            {
                FindHIDBLL hid = Devices.Start(0, "English");
                // Only the mouse is plugged, so the keyboard command returns false and no line is
                // written: neither the clear nor a FLASHSelect reaches a device.
                Assert.Empty(Devices.Sent(() => Assert.False(hid.SendOut("ClearAll")), 0));
            });
        }

        [Fact]
        public void MouseCommandsCarryTheirValuesAndChecksum()
        {
            FindHIDBLL hid = Devices.Start(0, "English");
            // ByteSum 0x1234 is expected in bytes 3 and 4, low byte first (34, 12), and byte 64
            // holds the checksum, here 0x08 + 0x34 + 0x12 = 0x4E.
            hid._myMouseProtocol.ByteSum = 0x1234;
            byte[] report = Devices.Bytes(Devices.Sent(() => hid.SendOut("AskSpace"), 1).Single());
            Assert.Equal(new byte[] { 0x00, 0x08, 0x00, 0x34, 0x12 }, report.Take(5));
            Assert.Equal((byte)(0x08 + 0x34 + 0x12), report[64]);

            // Mouse_mode and Direction go in bytes 3 and 4, then each myMList entry as a CmdType,
            // MouseIndex pair in the order added, with 00 after the last pair.
            hid._myMouseProtocol.Mouse_mode = 2;
            hid._myMouseProtocol.Direction = 1;
            hid.myMList.Add(new MouseCmdType { CmdType = 0x10, MouseIndex = 3 });
            hid.myMList.Add(new MouseCmdType { CmdType = 0xF0, MouseIndex = 4 });
            string[] sent = Devices.Sent(() => hid.SendOut("SentMouseCommand"), 1);
            Assert.StartsWith("mouse 00-09-00-02-01-10-03-F0-04-00", sent.Single());
            // The checksum keeps one byte: 0x09 + 2 + 1 + 0x10 + 3 + 0xF0 + 4 = 0x113, so byte 64
            // is 0x13; unchecked is needed because the constant sum does not fit a byte.
            Assert.Equal(unchecked((byte)(0x09 + 2 + 1 + 0x10 + 3 + 0xF0 + 4)), Devices.Bytes(sent[0])[64]);
            // SentMouseHook is expected to send the very same line as SentMouseCommand.
            Assert.Equal(sent, Devices.Sent(() => hid.SendOut("SentMouseHook"), 1));

            report = Devices.Bytes(Devices.Sent(() => hid.SendOut("Default"), 1).Single());
            Assert.Equal(new byte[] { 0x00, 0x0A, 0x00 }, report.Take(3));
            // Default carries no values, so its checksum equals its command code 0x0A.
            Assert.Equal(0x0A, report[64]);
        }

        [Fact]
        public void MacroAndRelationRequestsAreSentAndLogged()
        {
            FindHIDBLL hid = Devices.Start(0, "English");
            // KeyIndex 9 and AccessLen 0x10 reappear as 09 and 10 in the expected macro reports.
            MacroList macro = new MacroList { KeyIndex = 9, AccessLen = 0x10, Mode = 2 };
            macro.CmdList.AddRange(new[] { 1, 2, 3 });
            byte[] power = new byte[65];
            power[1] = FindHIDBLL.MACRO_OPERATE_AUTHORITY;
            // Each request pairs a call with the start of the one report it must send; several of
            // these reports begin with a nonzero byte 0.
            var requests = new (Action send, string report)[]
            {
                (() => hid.MacroSize(1), "mouse 00-05-00"),
                (() => hid.MacroModeSetting(ref macro), "keyboard 06-02-00"),
                (() => hid.MacroSelectMode(), "keyboard 00-06-00"),
                (() => hid.MacroGetName(), "keyboard 07-02-00"),
                (() => hid.MacroGetInfo(), "keyboard 07-03-00"),
                (() => hid.MacroGetInfo(5), "keyboard 00-07-05-00"),
                (() => hid.GetKeyboardRelationInfo(6), "keyboard 00-07-06-00"),
                (() => hid.KeyMacroGetInfo(7), "keyboard 00-06-00"),
                (() => hid.MacroPower(power, 0), "keyboard 00-01-00"),
                (() => hid.MouseMacroGetInfo(8), "mouse 00-0B-00"),
                (() => hid.MouseMacroPower(power), "mouse 00-01-00"),
                (() => hid.MacroPower(ref macro), "keyboard 01-09-00-03-00"),
                (() => hid.MacroDown(ref macro), "keyboard 02-09-10-03-00"),
                (() => hid.MacroDel(ref macro), "keyboard 03-09-00"),
            };
            foreach (var request in requests)
            {
                string[] sent = null;
                // sent is set inside the lambda, so the device lines and the traced text come from
                // the same call.
                string logged = Devices.Logged(() => sent = Devices.Sent(request.send, 1));
                Assert.StartsWith(request.report, sent.Single());
                // The traced text, once trimmed, is expected to end in " True".
                Assert.EndsWith(" True", logged.Trim());
            }
        }

        [Fact]
        public void KeyboardHookIsReplacedAndRemoved()
        {
            FindHIDBLL hid = new FindHIDBLL();
            CommonClass.HookProc first = (nCode, wParam, lParam) => 0;
            CommonClass.HookProc second = (nCode, wParam, lParam) => 1;
            hid.InHook(first);
            // A second InHook replaces the first procedure rather than keeping both, and UnHook
            // leaves none installed.
            hid.InHook(second);
            Assert.Same(second, hid._Cmd.InstalledHook);
            hid.UnHook();
            Assert.Null(hid._Cmd.InstalledHook);
        }

        [Fact]
        public void MouseHookRestartsForItsWindowAndStops()
        {
            FindHIDBLL hid = new FindHIDBLL();
            hid.InMouseHook(new IntPtr(1));
            // Calling InMouseHook again keeps the hook running and moves it to the newer window
            // handle.
            hid.InMouseHook(new IntPtr(2));
            Assert.True(hid._myMouseHook.Running);
            Assert.Equal(new IntPtr(2), hid._myMouseHook.frmMouseHandle);
            hid.UnMouseHook();
            Assert.False(hid._myMouseHook.Running);
        }
    }
}
