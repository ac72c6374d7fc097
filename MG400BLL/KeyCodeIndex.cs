/*
 * Maps keyboard key codes to slot positions in a 128-entry table and to display labels, for two
 * key layouts chosen by an integer. InitCode builds the code table for a layout. FindCode adds
 * code-to-label pairs for the same layout choice plus a language string. CodeToIndex searches the
 * table for a code. All state lives in two public static fields, keycode_table and myDictionary,
 * shared by every caller. Callers pass keycode_table by ref to InitCode before calling
 * CodeToIndex, and call FindCode with the same layout value so that slot i leads to
 * keycode_table[i] and on to myDictionary[keycode_table[i]].
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MG400BLL
{
    /// <summary>
    /// Every member is static and nothing takes a lock, so concurrent callers share one table and
    /// one dictionary with no synchronization.
    /// </summary>
    public class KeyCodeIndex
    {
        /// <summary>
        /// Filled only by FindCode and never cleared in this class, so it keeps whatever earlier
        /// calls added. Its keys are the same byte codes stored in keycode_table: under layout 0,
        /// slot 2 holds 0x4B, which FindCode labels "Pg_Up".
        /// </summary>
        public static Dictionary<Int32, String> myDictionary = new Dictionary<Int32, String>();

        //define
        private static byte ROWS = 8;
        private static byte COLUMNS = 16;
        /// <summary>
        /// Zero marks a table slot with no key. Neither FindCode branch adds key 0, so looking up
        /// such a slot's code with the myDictionary indexer throws KeyNotFoundException, while
        /// TryGetValue returns false.
        /// </summary>
        private static byte RES = 0;
        private static byte KEY_INDEX_BASE = 1;
        private static byte MR = 0x00;
        /// <summary>
        /// Holds the same value as the code FindCode labels "Win" under layout 0.
        /// </summary>
        private static byte WIN_LK = 0xAC;

        /// <summary>
        /// Null until InitCode assigns it through ref. Assigning swaps the whole array, so
        /// references taken earlier keep pointing at the old table.
        /// </summary>
        public static byte[] keycode_table;


        /// <summary>
        /// Replaces data with a freshly allocated 128-byte array, so the caller's variable ends up
        /// pointing at the new table and any array it held before is left untouched. To make
        /// CodeToIndex see the result, pass keycode_table itself by ref. A layout of 0 selects the
        /// first layout and every other value selects the second.
        /// </summary>
        public static void InitCode(ref byte[] data, int layout)
        {
            if(layout == 0)
            {
                // In this table slot 0 holds 0x38, which FindCode labels "/", and slot 2 holds
                // 0x4B, labeled "Pg_Up". Every RES entry is a slot with no key.
                data = new byte[128] {
                    0X38, RES, 0X4B, 0X48, 0X47, 0X45, 0X0F, 0X08, RES, 0X8B, 0XB1, 0X39, RES, 0X3F, 0X3B, 0X28,
                    0X37, 0X0B, 0X4C, 0X4A, 0X46, 0X44, 0X2A, 0X1A, 0X36, 0X4E, 0X27, 0X32, RES, 0X43, 0X0D, 0X14,
                    RES, 0X33, 0X24, 0X4D, 0X1C, 0X40, 0X35, 0X2B, 0X11, 0X49, 0X25, 0X2F, 0X18, 0X41, 0X2D, 0X16,
                    RES, 0X34, 0X26, 0X30, 0X0C, 0X42, 0X2E, 0X07, 0XB7, 0XB0, 0X13, 0X0E, 0X29, 0X12, 0X3D, 0X04,
                    0X89, 0X59, 0X5C, 0X5F, 0X53, RES, 0X10, 0X05, RES, 0XB4, RES, 0XB6, 0X20, 0X06, 0X1E, 0X1D,
                    0X62, 0X5A, 0X5D, 0X60, 0X54, 0X8A, 0X22, 0X19, 0X63, 0X5B, 0X5E, 0X61, 0X55, 0X88, 0X23, 0X15,
                    RES, 0X58, RES, 0X57, 0X56, 0X87, 0X3C, 0X17, RES, RES, RES, RES, 0XB3, RES, 0X21, 0X2C,
                    RES, 0XB2, 0XB5, 0X3E, 0X3A, 0X09, 0X1F, 0X1B, 0X4F, RES, RES, 0X51, 0X50, 0X52, 0X0A, 0X65
                };
            }
            else
            {
                // Holds the same codes in different slots: 0x53 sits at slot 1 here but at slot 68
                // in the layout-0 table. An index from CodeToIndex therefore only means something
                // for the layout the current table was built with.
                data = new byte[128] {
                    RES, 0X53, 0X4B, 0X30, 0X54, 0X60, 0X55, RES, RES, 0X48, 0X4A, 0X2F, 0X32, 0X5F, 0X61, 0X5B,
                    RES, 0X47, 0X49, 0X13, 0X28, 0X4E, RES, 0X5A, RES, 0X46, 0X2A, 0X12, 0X34, 0X4D, 0X57, 0X59,
                    0X89, 0X45, 0X2E, 0X0C, 0X33, 0X4C, 0X5E, 0X52, RES, 0X44, 0X2D, 0X18, 0X0F, 0XB5, 0X5D, RES,
                    RES, 0X43, 0X27, 0X1C, 0X0E, 0X38, 0X5C, RES, RES, 0X42, 0X26, 0X17, 0X0D, 0X37, RES, RES,
                    0X3A, 0X41, 0X25, 0X15, 0X0B, 0X36, 0X87, 0X63, 0X29, 0X40, 0X24, 0X08, 0X0A, 0X10, RES, 0X58,
                    RES, 0X3F, 0X23, 0X1A, 0X09, 0X11, 0X50, RES, RES, 0X3E, 0X22, 0X14, 0X07, 0X05, 0XB4, RES,
                    RES, 0X3D, 0X21, 0X2B, 0X16, 0X19, 0X65, 0X51, RES, 0X3C, 0X20, 0X39, 0X04, 0X06, 0XB6, 0X4F,
                    0X8A, 0X3B, 0X1F, 0XB1, 0X1D, 0X1B, 0X88, 0X62, 0X8B, 0X35, 0X1E, 0XB0, 0XB3, 0XB2, 0X2C, 0X56
                };
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the key already exists. A second call
        /// without clearing myDictionary therefore throws on its first Add (0x35 for layout 0, 0x53
        /// otherwise) and leaves the dictionary unchanged, so changing layout or language needs
        /// myDictionary.Clear() first. Only a lan equal to "English" under ordinal, case-sensitive
        /// comparison picks English names for the modifier codes 0xB0–0xB2 and 0xB4–0xB6. Any other
        /// value, null included, picks the names prefixed with 左 or 右.
        /// </summary>
        public static void FindCode(int layout,String lan)
        {//根据语言包切换语言
            // Layout 0 also adds 0x31 "|", a second "Win" at 0xAC, and G1–G6 at 0xF0–0xF5, and it
            // labels 0x36 and 0x37 "," and ".". The other branch labels those two "<" and ">".
            // Otherwise it adds the same codes with the same labels in a different order, which
            // does not affect lookups by code.
            if (layout == 0)
            {
                //function//
                myDictionary.Add(0x35, "半/全");
                myDictionary.Add(0x3B, "F2");
                myDictionary.Add(0x3C, "F3");
                myDictionary.Add(0x3D, "F4");
                myDictionary.Add(0x3E, "F5");
                myDictionary.Add(0x3F, "F6");
                myDictionary.Add(0x40, "F7");
                myDictionary.Add(0x41, "F8");
                myDictionary.Add(0x42, "F9");
                myDictionary.Add(0x43, "F10");
                myDictionary.Add(0x44, "F11");
                myDictionary.Add(0x45, "F12");
                myDictionary.Add(0x46, "Print");
                myDictionary.Add(0x47, "Scroll");
                myDictionary.Add(0x48, "Pause");
                myDictionary.Add(0x53, "Num");

                //row2//
                myDictionary.Add(0x1E, "1");
                myDictionary.Add(0x1F, "2");
                myDictionary.Add(0x20, "3");
                myDictionary.Add(0x21, "4");
                myDictionary.Add(0x22, "5");
                myDictionary.Add(0x23, "6");
                myDictionary.Add(0x24, "7");
                myDictionary.Add(0x25, "8");
                myDictionary.Add(0x26, "9");
                myDictionary.Add(0x27, "0");
                myDictionary.Add(0x2D, "-");
                myDictionary.Add(0x2E, "^");
                myDictionary.Add(0x2A, "Back");
                myDictionary.Add(0x49, "Insert");
                myDictionary.Add(0x4A, "Home");
                myDictionary.Add(0x4B, "Pg_Up");

                //row3//
                if (lan == "English")
                {
                    myDictionary.Add(0xB0, "LCtrl");
                }
                else
                {
                    myDictionary.Add(0xB0, "左Ctrl");
                }
                // Each modifier pair tests lan on its own, but every test compares against the
                // same "English" literal, so one call never mixes English and prefixed names.
                if (lan == "English")
                {
                    myDictionary.Add(0xB1, "LShift");
                }
                else
                {
                    myDictionary.Add(0xB1, "左Shift");
                }
                myDictionary.Add(0x39, "Caps");
                myDictionary.Add(0x2B, "Tab");
                myDictionary.Add(0x14, "Q");
                myDictionary.Add(0x1A, "W");
                myDictionary.Add(0x08, "E");
                myDictionary.Add(0x15, "R");
                myDictionary.Add(0x17, "T");
                myDictionary.Add(0x1C, "Y");
                myDictionary.Add(0x18, "U");
                myDictionary.Add(0x0C, "I");
                myDictionary.Add(0x12, "O");
                myDictionary.Add(0x13, "P");
                myDictionary.Add(0x2F, "@");
                myDictionary.Add(0x30, "[");
                // 0xB3 is labeled "Win" here and 0xAC is labeled "Win" further down. Two codes
                // share one label, so a label does not identify a single code.
                myDictionary.Add(0xB3, "Win");

                //row4//
                myDictionary.Add(0x1d, "Z");
                myDictionary.Add(0x04, "A");
                myDictionary.Add(0x16, "S");
                myDictionary.Add(0x07, "D");
                myDictionary.Add(0x09, "F");
                myDictionary.Add(0x0a, "G");
                myDictionary.Add(0x0b, "H");
                myDictionary.Add(0x0d, "J");
                myDictionary.Add(0x0e, "K");
                myDictionary.Add(0x0f, "L");
                myDictionary.Add(0x33, ";");
                myDictionary.Add(0x34, ":");
                myDictionary.Add(0x31, "|");
                myDictionary.Add(0x28, "Enter");
                myDictionary.Add(0x54, "Keypad /");

                //row5//
                if (lan == "English")
                {
                    myDictionary.Add(0xB2, "LAlt");
                }
                else
                { 
                    myDictionary.Add(0xB2, "左Alt");
                }
                myDictionary.Add(0x1B, "X");
                myDictionary.Add(0x06, "C");
                myDictionary.Add(0x19, "V");
                myDictionary.Add(0x05, "B");
                myDictionary.Add(0x11, "N");
                myDictionary.Add(0x10, "M");
                myDictionary.Add(0x36, ",");
                myDictionary.Add(0x37, ".");
                myDictionary.Add(0x38, "/");
                if (lan == "English")
                {
                    myDictionary.Add(0xB5, "RShift");
                }
                else 
                {
                    myDictionary.Add(0xB5, "右Shift");
                }
                myDictionary.Add(0x4C, "Delete");
                myDictionary.Add(0x4D, "End");
                myDictionary.Add(0x4E, "Pg_Dwn");
                myDictionary.Add(0x5F, "Keypad 7");
                myDictionary.Add(0x60, "Keypad 8");

                //row6//
                myDictionary.Add(0x2C, "Space");
                if (lan == "English")
                {
                    myDictionary.Add(0xB6, "RAlt");
                }
                else
                {
                    myDictionary.Add(0xB6, "右Alt");
                }
                myDictionary.Add(0xAC, "Win");
                myDictionary.Add(0x65, "App");
                if (lan == "English")
                {
                    myDictionary.Add(0xB4, "RCtrl");
                }
                else
                {
                    myDictionary.Add(0xB4, "右Ctrl");
                }
                myDictionary.Add(0x50, "Left");
                myDictionary.Add(0x5C, "Keypad 4");
                myDictionary.Add(0x5D, "Keypad 5");
                myDictionary.Add(0x5E, "Keypad 6");
                myDictionary.Add(0x57, "Keypad +");
                myDictionary.Add(0x61, "Keypad 9");
                myDictionary.Add(0x55, "Keypad *");
                myDictionary.Add(0x58, "Keypad Ent");
                myDictionary.Add(0x63, "Keypad .");
                myDictionary.Add(0x62, "Keypad 0");
                myDictionary.Add(0x4F, "Right");
                myDictionary.Add(0x51, "Down");
                myDictionary.Add(0x52, "Up");
                myDictionary.Add(0x59, "Keypad 1");
                myDictionary.Add(0x5A, "Keypad 2");
                myDictionary.Add(0x5B, "Keypad 3");
                myDictionary.Add(0x56, "Keypad -");
                myDictionary.Add(0x29, "ESC");
                myDictionary.Add(0x3A, "F1");
                // The codes 0xF0–0xF5 appear in neither InitCode table, so CodeToIndex returns 255
                // for them even though they have labels.
                myDictionary.Add(0xF0, "G1");
                myDictionary.Add(0xF1, "G2");
                myDictionary.Add(0xF2, "G3");
                myDictionary.Add(0xF3, "G4");
                myDictionary.Add(0xF4, "G5");
                myDictionary.Add(0xF5, "G6");
                // These codes keep the same Japanese or symbol labels in both branches whatever
                // lan is; lan changes only the six modifier codes.
                myDictionary.Add(0x8B, "無変換");
                myDictionary.Add(0x8A, "変換");
                myDictionary.Add(0x88, "ローマ字");
                myDictionary.Add(0x89, "¥");
                myDictionary.Add(0x32, "]");
                myDictionary.Add(0x87, "＼");
            }
            else
            {
                //---function---
                myDictionary.Add(0x53, "Num");
                myDictionary.Add(0x48, "Pause");
                myDictionary.Add(0x47, "Scroll");
                myDictionary.Add(0x46, "Print");
                myDictionary.Add(0x45, "F12");
                myDictionary.Add(0x44, "F11");
                myDictionary.Add(0x43, "F10");
                myDictionary.Add(0x42, "F9");
                myDictionary.Add(0x41, "F8");
                myDictionary.Add(0x40, "F7");
                myDictionary.Add(0x3F, "F6");
                myDictionary.Add(0x3E, "F5");
                myDictionary.Add(0x3D, "F4");
                myDictionary.Add(0x3C, "F3");
                myDictionary.Add(0x3B, "F2");
                myDictionary.Add(0x3A, "F1");
                myDictionary.Add(0x35, "半/全");

                myDictionary.Add(0x4B, "Pg_Up");
                myDictionary.Add(0x4A, "Home");
                myDictionary.Add(0x49, "Insert");
                myDictionary.Add(0x2A, "Back");
                myDictionary.Add(0x2D, "-");
                myDictionary.Add(0x27, "0");
                myDictionary.Add(0x26, "9");
                myDictionary.Add(0x25, "8");
                myDictionary.Add(0x24, "7");
                myDictionary.Add(0x23, "6");
                myDictionary.Add(0x22, "5");
                myDictionary.Add(0x21, "4");
                myDictionary.Add(0x20, "3");
                myDictionary.Add(0x1F, "2");
                myDictionary.Add(0x1E, "1");

                //row3//
                myDictionary.Add(0x30, "[");
                myDictionary.Add(0x2f, "@");
                myDictionary.Add(0x13, "P");
                myDictionary.Add(0x12, "O");
                myDictionary.Add(0x0C, "I");
                myDictionary.Add(0x18, "U");
                myDictionary.Add(0x1C, "Y");
                myDictionary.Add(0x17, "T");
                myDictionary.Add(0x15, "R");
                myDictionary.Add(0x08, "E");
                myDictionary.Add(0x1A, "W");
                myDictionary.Add(0x14, "Q");
                myDictionary.Add(0x2B, "Tab");
                myDictionary.Add(0x39, "Caps");
                if (lan == "English")
                {
                    myDictionary.Add(0xB0, "LCtrl");
                }
                else
                {
                    myDictionary.Add(0xB0, "左Ctrl");
                }
                if (lan == "English")
                {
                    myDictionary.Add(0xB1,"LShift");
                }
                else
                {
                    myDictionary.Add(0xB1, "左Shift");
                }
                myDictionary.Add(0x54, "Keypad /");
                myDictionary.Add(0x32, "]");
                myDictionary.Add(0x28, "Enter");
                myDictionary.Add(0x34, ":");
                myDictionary.Add(0x33, ";");
                myDictionary.Add(0x0F, "L");
                myDictionary.Add(0x0E, "K");
                myDictionary.Add(0x0D, "J");
                myDictionary.Add(0x0B, "H");
                myDictionary.Add(0x0A, "G");
                myDictionary.Add(0x09, "F");
                myDictionary.Add(0x07, "D");
                myDictionary.Add(0x16, "S");
                myDictionary.Add(0x04, "A");
                myDictionary.Add(0x1D, "Z");
                myDictionary.Add(0xB3, "Win");

                //row4//
                myDictionary.Add(0x60, "Keypad 8");
                myDictionary.Add(0x5F, "Keypad 7");
                myDictionary.Add(0x4E, "Pg_Dwn");
                myDictionary.Add(0x4D, "End");
                myDictionary.Add(0x4C, "Delete");
                if (lan == "English")
                 {
                     myDictionary.Add(0xB5, "RShift");
                }
                else
                {
                    myDictionary.Add(0xB5, "右Shift");
                }
                myDictionary.Add(0x38, "/");
                myDictionary.Add(0x37, ">");
                myDictionary.Add(0x36, "<");
                myDictionary.Add(0x10, "M");
                myDictionary.Add(0x11, "N");
                myDictionary.Add(0x05, "B");
                myDictionary.Add(0x19, "V");
                myDictionary.Add(0x06, "C");
                myDictionary.Add(0x1B, "X");
                if (lan == "English")
                {
                    myDictionary.Add(0xB2, "LAlt");
                }
                else
                {
                    myDictionary.Add(0xB2, "左Alt");
                }
                if (lan == "English")
                {
                    myDictionary.Add(0xB6, "RAlt");
                }
                else
                {
                    myDictionary.Add(0xB6, "右Alt");
                }

                myDictionary.Add(0x55, "Keypad *");
                myDictionary.Add(0x61, "Keypad 9");
                myDictionary.Add(0x57, "Keypad +");
                myDictionary.Add(0x5E, "Keypad 6");
                myDictionary.Add(0x5D, "Keypad 5");
                myDictionary.Add(0x5C, "Keypad 4");
                myDictionary.Add(0x87, "＼");
                myDictionary.Add(0x50, "Left");
                
                if (lan == "English")
                {
                    myDictionary.Add(0xB4, "RCtrl");
                }
                else
                {
                    myDictionary.Add(0xB4, "右Ctrl");
                }
                myDictionary.Add(0x88, "ローマ字");
                myDictionary.Add(0x2C, "Space");

                myDictionary.Add(0x5B, "Keypad 3");
                myDictionary.Add(0x5A, "Keypad 2");
                myDictionary.Add(0x59, "Keypad 1");
                myDictionary.Add(0x52, "Up");
                myDictionary.Add(0x63, "Keypad .");
                myDictionary.Add(0x58, "Keypad Ent");
                myDictionary.Add(0x51, "Down");
                myDictionary.Add(0x4F, "Right");
                myDictionary.Add(0x62, "Keypad 0");
                myDictionary.Add(0x56, "Keypad -");

                myDictionary.Add(0x89, "¥");
                myDictionary.Add(0x29, "ESC");
                myDictionary.Add(0x8B, "無変換");
                myDictionary.Add(0x8A, "変換");
                myDictionary.Add(0x65, "App");
                myDictionary.Add(0x2E, "^");
            }
        }

        /// <summary>
        /// Returns the position of the first slot holding code. When code is absent, FindIndex
        /// gives -1, which the unchecked byte cast turns into 255, so callers see 255 rather than a
        /// negative index. Code 0 matches the first RES slot: 1 after InitCode with layout 0, 0
        /// with any other value. Reads keycode_table, so that field must be filled first or
        /// FindIndex throws ArgumentNullException.
        /// </summary>
        public static byte CodeToIndex(byte code)
        {
            // Array.FindIndex scans from slot 0 and stops at the first byte equal to code, so it
            // makes at most 128 comparisons. With the layout-0 table, 0x53 gives 68 and 0x4B gives
            // 2. With the other table, 0x53 gives 1. 0xF0 is in neither table, so the result is
            // 255.
            return (Byte)Array.FindIndex(keycode_table, key => key == code);
        }

    }
}
