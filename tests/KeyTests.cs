/*
 * Checks how FindHIDBLL and KeyCodeIndex turn keys into matrix slots and text, once Devices.Start
 * has loaded the tables for a layout and a language. Keyboard bindings name keys by slot, mouse
 * bindings by key code. A name goes into 30 bytes and back.
 */
using System.Linq;
using Common;
using MG400BLL;
using Xunit;

namespace Tests
{
    public class KeyTests
    {
        [Fact]
        public void ToIndexGivesTheMatrixSlotOfAKeyAndOfAModifier()
        {
            FindHIDBLL hid = Devices.Start(0, "English");
            // Under layout 0, Windows virtual-key codes map through their key codes to matrix
            // slots, and a modifier has a slot too.
            Assert.Equal(63, hid.ToIndex(65));     // 'A', code 0x04
            Assert.Equal(116, hid.ToIndex(112));   // F1, code 0x3A
            Assert.Equal(10, hid.ToIndex(0xA0));   // left Shift, code 0xB1

            // Restarting with layout 1 rebuilds the table, and the same keys land in other slots:
            // 108 and 115.
            hid = Devices.Start(1, "English");
            Assert.Equal(108, hid.ToIndex(65));
            Assert.Equal(115, hid.ToIndex(0xA0));
        }

        [Fact]
        public void FindCodeLabelsByLanguageAndLayout()
        {
            // Start clears myDictionary first, so each layout and language is checked on its own
            // labels, keyed by key code.
            Devices.Start(0, "English");
            Assert.Equal("LCtrl", KeyCodeIndex.myDictionary[0xB0]);
            Assert.Equal("LShift", KeyCodeIndex.myDictionary[0xB1]);
            Assert.Equal(",", KeyCodeIndex.myDictionary[0x36]);

            // Layout 1 in Chinese gives Chinese modifier labels and labels 0x36 and 0x37 as < and
            // >, where layout 0 in English labels 0x36 as a comma.
            Devices.Start(1, "Chinese");
            Assert.Equal("左Ctrl", KeyCodeIndex.myDictionary[0xB0]);
            Assert.Equal("<", KeyCodeIndex.myDictionary[0x36]);
            Assert.Equal(">", KeyCodeIndex.myDictionary[0x37]);
        }

        [Fact]
        public void KeyboardBindingAsText()
        {
            FindHIDBLL hid = Devices.Start(0, "English");
            CommonEntity entity = new CommonEntity();

            // The second argument picks the binding: 0 the USB one, 1 the RF one. ID 0xFE takes
            // NormalKey as a slot, here 63 for A.
            entity._myUsbKeyBoardCmd.ID = 0xFE;
            entity._myUsbKeyBoardCmd.NormalKey = 63;
            Assert.Equal("A", hid.CombinedkeyToText(entity, 0));

            entity._myUsbKeyBoardCmd.ID = 0xFD;
            // SpecialKey is a set of modifier bits: 0x03 is LCtrl (0x01) plus LShift (0x02),
            // joined with +.
            entity._myUsbKeyBoardCmd.SpecialKey = 0x03;
            Assert.Equal("LCtrl+LShift", hid.CombinedkeyToText(entity, 0));

            // ID 64 names slot 64 - 1 = 63, A, with the modifiers of SpecialKey before it.
            entity._myUsbKeyBoardCmd.ID = 64;
            entity._myUsbKeyBoardCmd.SpecialKey = 0x01;
            Assert.Equal("LCtrl+A", hid.CombinedkeyToText(entity, 0));

            entity._myRFKeyBoardCmd.ID = 0xFD;
            entity._myRFKeyBoardCmd.SpecialKey = 0x04;
            Assert.Equal("LAlt", hid.CombinedkeyToText(entity, 1));

            // An empty modifier set under ID 0xFD yields the no-function text rather than an empty
            // string.
            entity._myRFKeyBoardCmd.SpecialKey = 0;
            Assert.Equal("No Fuction", hid.CombinedkeyToText(entity, 1));
        }

        [Fact]
        public void MouseBindingAsText()
        {
            FindHIDBLL hid = Devices.Start(0, "English");
            NewMouseEntity entity = new NewMouseEntity();

            // For the mouse, Normal_key holds a key code, not a slot: 0x04 is A and 0x05 is B.
            entity.USBID = 0xFE;
            entity.USBNormal_key = 0x04;
            Assert.Equal("A", hid.CombinedkeyToText(entity, 0));

            entity.USBID = 0xFD;
            entity.USBSpecial_key = 0x02;
            Assert.Equal("LShift+A", hid.CombinedkeyToText(entity, 0));

            // A zero Normal_key under 0xFD leaves the modifiers alone, with no trailing +.
            entity.USBNormal_key = 0;
            Assert.Equal("LShift", hid.CombinedkeyToText(entity, 0));

            entity.RFID = 0xFE;
            entity.RFNormal_key = 0x05;
            Assert.Equal("B", hid.CombinedkeyToText(entity, 1));

            entity.RFID = 0xFD;
            entity.RFSpecial_key = 0x02;
            Assert.Equal("LShift+B", hid.CombinedkeyToText(entity, 1));

            entity.RFNormal_key = 0;
            Assert.Equal("LShift", hid.CombinedkeyToText(entity, 1));
        }

        [Fact]
        public void NameBytesGoThereAndBack()
        {
            FindHIDBLL hid = Devices.Start(0, "English");
            // Changecode trims the text and writes each character as two bytes, high byte first,
            // padded with zeros to 30 bytes: A is 00 41 and 中 is 4E 2D.
            byte[] name = hid.Changecode(" Ab中 ");
            Assert.Equal(30, name.Length);
            Assert.Equal(new byte[] { 0x00, 0x41, 0x00, 0x62, 0x4E, 0x2D, 0x00 }, name.Take(7));
            Assert.Equal("Ab中", hid.ByteTOWore(name));
            // 30 bytes hold 15 characters, so a 16th character is dropped.
            Assert.Equal("ABCDEFGHIJKLMNO", hid.ByteTOWore(hid.Changecode("ABCDEFGHIJKLMNOP")));
        }
    }
}
