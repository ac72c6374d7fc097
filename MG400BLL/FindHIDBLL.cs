/*
 * Translates Windows key codes into device key indexes and builds the command packets that a HID
 * keyboard and mouse receive, then sends them through the shared `_myHid` object. Key codes arrive
 * from the hook callbacks installed by `InHook` and `InMouseHook`. `ToIndex` sends the modifier
 * keys listed in `SpecialKey` through `ConvertToSpecialIndex` and every other key through
 * `KeyValueToIndex`. `SendOut` and the macro methods fill 64- or 65-byte buffers, some with a
 * checksum from `byteSum`, and log them with `CountStr`. `InitSpecialKey` must run before
 * `ToIndex`, and `LoadLanToSpicalText` must run before the text conversions, because both fill
 * state that those methods read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using Common;
using System.Diagnostics;
using System.Windows.Forms;

namespace MG400BLL
{
    /// <summary>
    /// Holds protocol builders, hook objects and mutable send state as public fields, so every
    /// caller sharing one instance also shares that state.
    /// </summary>
    public class FindHIDBLL
    {

        public OpenType type = OpenType.Default;

         /// <summary>
         /// Command codes for byte 0 of 64-byte macro packets, or byte 1 of 65-byte ones;
         /// MACRO_DOWN through MACRO_UPDATE are sub-codes for the following byte, so equal values
         /// such as 0x01 do not clash.
         /// </summary>
         public static byte MACRO_OPERATE_AUTHORITY = 0X01;  //宏操作权限
        public static byte MACRO_DOWNLOAD = 0X02;			// 下载宏
        public static byte MACRO_DELET = 0X03;				// 删除宏
        public static byte MACRO_REGIST = 0X04;			// 注册宏
        public static byte MACRO_ROOM = 0X05;				// 查询宏可用空间
        public static byte MACRO_APP_MODE = 0X06;			// PC应用程序查询设定工作模式
        public static byte MACRO_INFOR = 0X07;				// 查询关联信息
        public static byte MACRO_DOWN = 0X01;				// 宏下载或删除标致
        public static byte MACRO_TEXT = 0X01;				// 宏文本标致
        public static byte MACRO_NAME = 0X02;				// 查询宏名标致
        public static byte MACRO_UPDATE = 0X03;		

        public HIDCommonClass _myHid = new HIDCommonClass();
        public CommonClass _Cmd = new CommonClass();
        public CommonEntity _CmdEntity = new CommonEntity();
        public protocol _myProtocol = new protocol();
        /// <summary>
        /// Filled by `InitSpecialKey`; when it is empty, `ToIndex` sends modifier codes to
        /// `KeyValueToIndex`, which has no case for them and returns 0.
        /// </summary>
        public List<int> SpecialKey = new List<int>();
        public int SendIndex = 0;
        public PointEntity _pEntity = new PointEntity();
        public mouseprotocl _myMouseProtocol = new mouseprotocl();
        /// <summary>
        /// Untyped list that `SentMouseCmd` casts entry by entry to `MouseCmdType`; any other
        /// element type throws `InvalidCastException` there.
        /// </summary>
        public ArrayList myMList = new ArrayList();
        public Hook _myMouseHook = new Hook();
        public List<int> myPontList = new List<int>();
        public byte[] CommonByte = new byte[24];
        object obj = new object();
        private int HookLastIndex = 0;

        #region 基本转换


        public int CodeToIndex(byte code)
        {
            return KeyCodeIndex.CodeToIndex(code);
        }

        /// <summary>
        /// Maps the Windows codes for left/right Win, Shift, Ctrl and Alt onto 0xB0–0xB7. Each
        /// value is 0xB0 plus the bit number `SpecilaCodeTotext` uses for that modifier, e.g. left
        /// Ctrl 0xA2 → 0xB0 (bit 0) and right Win 0x5C → 0xB7 (bit 7).
        /// </summary>
        public byte ConvertToSpecialIndex(byte keyCode)
        {
            switch (keyCode)
            {
                case 0X5B:
                    return 0xB3;

                case 0X5C:
                    return 0xB7;

                case 0xA0:
                    return 0xB1;

                case 0xA1:
                    return 0xB5;

                case 0xA2:
                    return 0xB0;

                case 0xA3:
                    return 0xB4;

                case 0xA4:
                    return 0xB2;

                case 0xA5:
                    return 0xB6;
            }
            // Any code not in the eight modifier cases yields 0.
            return 0;
        }

        public int ToIndex(byte code)
        {
            byte index = 0;
            // The byte is widened to int for the comparison, so the list's int entries match
            // directly.
            if (this.SpecialKey.Exists(key => key == code))
            {
                index = KeyCodeIndex.CodeToIndex(this.ConvertToSpecialIndex(code));
            }
            else
            {
                index = KeyCodeIndex.CodeToIndex(this.KeyValueToIndex(code));
            }
            return index;
        }



        /// <summary>
        /// 转换成KEYValue对应的Index
        /// </summary>
        /// <param name="keyCode"></param>
        /// <returns></returns>
        public byte KeyValueToIndex(byte keyCode)
        {
            // Maps Windows virtual-key codes to USB HID keyboard usage IDs, which `ToIndex` then
            // passes to `KeyCodeIndex.CodeToIndex`.
            switch (keyCode)
            {

                #region A-Z

                // Letters are consecutive in both code sets, so 'A'..'Z' (65–90) become 4–29; e.g.
                // 'C' 67 → 6.
                case 65: return 4;
                // A
                case 66: return 5;
                // B
                case 67: return 6;
                // C
                case 68: return 7;
                // D
                case 69: return 8;
                // E
                case 70: return 9;
                // F
                case 71: return 10;
                // G
                case 72: return 11;
                // H
                case 73: return 12;
                // I
                case 74: return 13;
                // J
                case 75: return 14;
                // K
                case 76: return 15;
                // L
                case 77: return 16;
                // M
                case 78: return 17;
                // N
                case 79: return 18;
                // O
                case 80: return 19;
                // P
                case 81: return 20;
                // Q
                case 82: return 21;
                // R
                case 83: return 22;
                // S
                case 84: return 23;
                // T
                case 85: return 24;
                // U
                case 86: return 25;
                // V
                case 87: return 26;
                // W
                case 88: return 27;
                // X   
                case 89: return 28;
                // Y
                case 90: return 29;
                #endregion
                #region 0-9

                // HID puts 0 after 9, so '1'..'9' (49–57) become 30–38 while '0' (48) becomes 39.
                case 49: return 30;
                // 1
                case 50: return 31;
                // 2
                case 51: return 32;
                // 3
                case 52: return 33;
                // 4
                case 53: return 34;
                // 5
                case 54: return 35;
                // 6
                case 55: return 36;
                // 7
                case 56: return 37;
                // 8
                case 57: return 38;
                // 9
                case 48: return 39;
                // 0
                #endregion
                #region F1-F12
                case 112: return 58;
                // F1
                case 113: return 59;
                // F2
                case 114: return 60;
                // F3
                case 115: return 61;
                // F4
                case 116: return 62;
                // F5
                case 117: return 63;
                // F6
                case 118: return 64;
                // F7
                case 119: return 65;
                // F8
                case 120: return 66;
                // F9
                case 121: return 67;
                // F10
                case 122: return 68;
                // F11
                case 123: return 69;     // F12

                #endregion

                // The punctuation cases do not follow the numeric order of the Windows codes; each
                // one is an individual mapping.
                case 192: return 53;
                // '~'
                case 189: return 45;
                // '-'
                case 187: return 46;
                // '='
                case 219: return 47;
                // '['
                case 221: return 48;
                // ']'
                case 220: return 50;
                // '| &‖'
                case 186: return 51;
                // ';'
                case 222: return 52;
                // '"'
                case 188: return 54;
                // ','
                case 190: return 55;
                // '.'

                case 191: return 56;
                // '/'

                case 8: return 42;
                // Backspace 
                case 9: return 43;
                // Tab
                case 20: return 57;
                // CapsLock
                case 13: return 40;
                // Enter

                case 32: return 44;
                // SPACE
                case 27: return 41;
                // Esc
                case 19: return 72;
                // 'Pause' 
                case 108: return 88;
                // Separator
                case 37: return 80;
                // ←
                case 38: return 82;
                // ↑
                case 39: return 79;
                // →
                case 40: return 81;
                // ↓
                case 46: return 76;
                // Delete
                case 36: return 74;
                // Home
                case 35: return 77;
                // End
                case 33: return 75;
                // PageUp
                case 34: return 78;
                // PageDown
                case 45: return 73;
                // Insert
                case 44: return 70;
                // PrintScreen
                case 93: return 101;
                // Apps
                case 96: return 98;
                // NUM0
                case 97: return 89;
                // NUM1
                case 98: return 90;
                // NUM2
                case 99: return 91;
                // NUM3
                case 100: return 92;
                // NUM4
                case 101: return 93;
                // NUM5
                case 102: return 94;
                // NUM6
                case 103: return 95;
                // NUM7
                case 104: return 96;
                // NUM8
                case 105: return 97;
                // NUM9  
                case 106: return 85;
                // NUM 'x'
                case 107: return 87;
                // NUM '+' 

                case 110: return 99;
                // NUM Del
                case 111: return 84;
                // NUM '/'

                #region 工具条

                case 0X6d: return 86;
                case 0xEB: return 139; //计算器


                #endregion

                #region 不是KeyValue对应的键定义的一个地方
                // NumLock and ScrollLock map to 83 and 71.
                case 144: return 83;
                // NumLock
                case 145: return 71;
                // 'ScrollLock'
                #endregion


                default:
                    break;
            }
            // Any unlisted code, including the modifier codes handled by `ConvertToSpecialIndex`,
            // returns 0.
            return 0;
        }

        #endregion
        /// <summary>
        /// Clears first, so repeated calls leave exactly these eight codes: left/right Win, Shift,
        /// Ctrl and Alt.
        /// </summary>
        public void InitSpecialKey()
        {
            this.SpecialKey.Clear();
            this.SpecialKey.Add(0x5b);
            this.SpecialKey.Add(0x5c);
            this.SpecialKey.Add(0xa0);
            this.SpecialKey.Add(0xa1);
            this.SpecialKey.Add(0xa2);
            this.SpecialKey.Add(0xa3);
            this.SpecialKey.Add(0xa4);
            this.SpecialKey.Add(0xa5);
        }
        public bool FindHID()
        {
            return _myHid.ExitfindMyDevice();
        }
        public bool FindHIDMouse()
        {
            return _myHid.ExitfindMyDeviceMouse();
        }
        /// <summary>
        /// Passes the window message to `_myHid` so it can track device arrival and removal.
        /// </summary>
        public void OnDeviceChange(Message M)
        {
            _myHid.OnDeviceChange(M);
        }

        /// <summary>
        /// 发送各种类型的数据
        /// </summary>
        /// <returns></returns>
        public bool SendOut(string tag)
        {
            // Only the SetMode, GetMode, ClearAll, ClearGKey, AutoCheck and FLASHSelect paths
            // assign this; the mouse paths and unknown tags return false whatever the send result.
            bool returnbool = false;
            switch (tag)
            {
                case "TotalDowm":
                    break;

                case "SetMode":
                    
                    // Keyboard-protocol paths pass 0 as the last argument of `SendToDevice64`, and
                    // mouse-protocol paths pass 1.
                    byte[] mybyteSetMode = new byte[65];
                    // `SetType` stays set on the shared `_myProtocol` after this call, and later
                    // builds see it unless they set it again.
                    _myProtocol.SetType = 1;
                    _myProtocol.GetProtocl("SetMode",mybyteSetMode);
                    returnbool=_myHid.SendToDevice64(mybyteSetMode, false, 0);
                    // Waits 60 ms after the mode change before the caller can send the next
                    // packet.
                    System.Threading.Thread.Sleep(60);

                    break;

                case "GetMode":
                    byte[] mybyteGetMode = new byte[65];
                    // Reuses the "SetMode" layout with `SetType` 2 and `Mode` 1 to ask for the
                    // mode rather than set it.
                    _myProtocol.SetType = 2;
                    _myProtocol.Mode = 1;
                    _myProtocol.GetProtocl("SetMode", mybyteGetMode);
                    returnbool = _myHid.SendToDevice64(mybyteGetMode, false, 0);
          
                    break;

                case "ClearAll":
                    byte[] mybyteClearAll = new byte[65];
                    _myProtocol.GetProtocl("ClearAll",mybyteClearAll);
                    returnbool = _myHid.SendToDevice64(mybyteClearAll, false, 0);
                    // FLASHSelect follows only if the clear packet was sent, after a 100 ms pause,
                    // and its own result is discarded; the method returns the result of the clear.
                    if (returnbool)
                    {
                        System.Threading.Thread.Sleep(100);
                        this.SendOut("FLASHSelect");
                    }
                    break;

                case "ClearGKey":
                    byte[] mybyteClearGKey = new byte[65];
                    _myProtocol.GetProtocl("ClearGKey",mybyteClearGKey);
                    returnbool = _myHid.SendToDevice64(mybyteClearGKey, false, 0);
                    if (returnbool)
                    {
                        System.Threading.Thread.Sleep(100);
                        this.SendOut("FLASHSelect");
                    }
                    break;

                case "AutoCheck":
                    byte[] mybyteAutoCheck = new byte[65];
                    this._myProtocol.GetProtocl("AutoCheck",mybyteAutoCheck);
                    returnbool = _myHid.SendToDevice64(mybyteAutoCheck, false, 0);
                    break;

                case "FLASHSelect":
                    byte[] mybyteFLASHSelect = new byte[65];
                    // Resets the selection fields on the shared protocol object before building,
                    // so values left by earlier calls do not leak into this packet.
                    _myProtocol.R_Select = _myProtocol.R_UNUSED;
                    _myProtocol.G_Number = 0x00;
                    _myProtocol.GetProtocl("FLASHSelect",mybyteFLASHSelect);
                    returnbool = this._myHid.SendToDevice64(mybyteFLASHSelect, false, 0);
                    break;

                case "SendKeyBoardMouseHook":

                    break;

                case "AskSpace":
                    byte[] mybyteAskSpace = new byte[65];
                    _myMouseProtocol.MouseGetProtocl("AskSpace",mybyteAskSpace);
                    // Writes `ByteSum` low byte first into bytes 3–4, e.g. 0x0123 → [3]=0x23,
                    // [4]=0x01. The checksum is computed last so that it covers these bytes.
                    mybyteAskSpace[3] = (byte)_myMouseProtocol.ByteSum;
                    mybyteAskSpace[4] = (byte)(_myMouseProtocol.ByteSum>>8);
                    mybyteAskSpace[64] = (byte)this.byteSum(mybyteAskSpace);
                    this._myHid.SendToDevice64(mybyteAskSpace, false, 1);

                    break; 

                case"SentMouseCommand":
                    this.SentMouseCmd();
                    break;

                case "SentMouseHook":
                    this.SentMouseHookMethod();
                    break;

                case "Default":
                    byte[] mybyteDefault = new byte[65];
                    _myMouseProtocol.MouseGetProtocl("Default",mybyteDefault);
                    mybyteDefault[64] = (byte)this.byteSum(mybyteDefault);
                    this._myHid.SendToDevice64(mybyteDefault, false, 1);
                    break;
                default:
                    break;
            }
            return returnbool;
        }
       
        /// <summary>
        /// Runs the mouse send on a new thread so the caller does not wait on the device. The
        /// thread reads `myMList` and `_myMouseProtocol` when it runs, not when this method is
        /// called.
        /// </summary>
        private void SentMouseHookMethod()
        {
          
                System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ThreadStart(SentMouseHookThread));
                th.Start();

        }
        private void SentMouseHookThread()
        {
            this.SentMouseCmd();
        }
     
        /// <summary>
        /// Builds a mouse command packet. It writes two bytes per list entry (CmdType, MouseIndex)
        /// starting at byte 5, then the mode and direction at bytes 3–4, then the checksum at byte
        /// 64.
        /// </summary>
        private void SentMouseCmd()
        {
            byte[] mybyte=new byte[65];
            _myMouseProtocol.MouseGetProtocl("SentMouseCommand",mybyte);
            int myindex = 5;
            // Entry i writes bytes 5+2i and 6+2i. The 30th entry's second byte lands on 64 and is
            // overwritten by the checksum, and a 31st entry throws `IndexOutOfRangeException`.
            for (int i = 0; i < this.myMList.Count; i++)
            {
                MouseCmdType myMouse = (MouseCmdType)myMList[i];
                mybyte[myindex] = myMouse.CmdType;
                myindex++;
                mybyte[myindex] = myMouse.MouseIndex;
                myindex++;
            }

            mybyte[3] = (byte)_myMouseProtocol.Mouse_mode;
            mybyte[4] = (byte)_myMouseProtocol.Direction;
            mybyte[64] = (byte)this.byteSum(mybyte);
            this._myHid.SendToDevice64(mybyte, false, 1);

        }

        /// <summary>
        /// Adds every byte except the last one, which is the checksum slot itself. Callers cast the
        /// result to byte, keeping the sum mod 256: 0x10 + 0xF5 = 0x105 → 0x05. An empty array
        /// gives 0, and null throws.
        /// </summary>
        public int byteSum(byte[] sentbyte)
        {
            int count = 0;
            for (int i = 0; i < sentbyte.Length - 1; i++)
            {
                count = sentbyte[i] + count;
            }
            return count;

        }
       
        public void SendHook_Cmd()
        {
              
             

            

        }
     
        /// <summary>
        /// Removes any existing keyboard hook before inserting the new one, so repeated calls do
        /// not stack hooks.
        /// </summary>
        public void InHook(CommonClass.HookProc KeyboardHookProc)
        {
            
            _Cmd.UnInsertHook();
            _Cmd.InsertHook(KeyboardHookProc);
        }
        /// <summary>
        /// Stores the window handle before restarting, so the restarted hook uses the new handle;
        /// Stop then Start turns a repeat call into a restart.
        /// </summary>
        public void InMouseHook(IntPtr hand)
        {
            
            
            _myMouseHook.frmMouseHandle = hand;
            _myMouseHook.Stop();  _myMouseHook.Start();
        }
        public void UnMouseHook()
        {
            
            _myMouseHook.Stop();
        }
        public void UnHook()
        {
            _Cmd.UnInsertHook();
        }
        /// <summary>
        /// 组合键值转换成文本
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="typetag"></param>
        /// <returns></returns>
        public string CombinedkeyToText(CommonEntity entity, int typetag)  //也就是说一个数组对应一个录制的键值
        {

            // The three ID tests cover separate ranges: 0xfe, 0xfd and 1–127. At most one of them
            // matches, and any other ID gives an empty string.
            string returnstr = string.Empty;
            try
            {
                if (typetag == 0)
                {
                    if (entity._myUsbKeyBoardCmd.ID == 0xfe)
                    {
                        // ID 0xfe means a plain key, with `NormalKey` as the position in
                        // `keycode_table`.
                        returnstr = KeyCodeIndex.myDictionary[KeyCodeIndex.keycode_table[entity._myUsbKeyBoardCmd.NormalKey]];
                    }

                    if (entity._myUsbKeyBoardCmd.ID == 0xfd)
                    {

                        // ID 0xfd means modifiers only, and the trailing "+" is cut off. If no
                        // modifier bit is set, the text is empty, Substring gets length -1 and
                        // throws, and the catch returns "No Fuction".
                        returnstr = SpecilaCodeTotext(entity._myUsbKeyBoardCmd.SpecialKey);
                        returnstr = returnstr.Substring(0, returnstr.Length - 1);
                    }

                    // IDs 1–127 carry a key position plus one, so ID 5 looks up `keycode_table[4]`
                    // after the modifier prefix.
                    if (entity._myUsbKeyBoardCmd.ID > 0 && entity._myUsbKeyBoardCmd.ID < 128)
                    {
                        returnstr = SpecilaCodeTotext(entity._myUsbKeyBoardCmd.SpecialKey) + KeyCodeIndex.myDictionary[KeyCodeIndex.keycode_table[entity._myUsbKeyBoardCmd.ID - 1]];
                    }
                }
                else
                {
                    if (entity._myRFKeyBoardCmd.ID == 0xfe)
                    {
                        returnstr = KeyCodeIndex.myDictionary[KeyCodeIndex.keycode_table[entity._myRFKeyBoardCmd.NormalKey]];
                    }

                    if (entity._myRFKeyBoardCmd.ID == 0xfd)
                    {
                        returnstr = SpecilaCodeTotext(entity._myRFKeyBoardCmd.SpecialKey);
                        returnstr = returnstr.Substring(0, returnstr.Length - 1);
                    }

                    if (entity._myRFKeyBoardCmd.ID > 0 && entity._myRFKeyBoardCmd.ID < 128)
                    {
                        returnstr = SpecilaCodeTotext(entity._myRFKeyBoardCmd.SpecialKey) + KeyCodeIndex.myDictionary[KeyCodeIndex.keycode_table[entity._myRFKeyBoardCmd.ID - 1]];
                    }

                }
            }
            catch (Exception)
            {
                return "No Fuction";
            }

            return returnstr;

        }
        /// <summary>
        /// 鼠标指令转换成文本
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="typetag"></param>
        /// <returns></returns>
        public string CombinedkeyToText(NewMouseEntity entity, int typetag)  //也就是说一个数组对应一个录制的键值
        {

            // Unlike the `CommonEntity` overload, this one looks the normal key up in
            // `myDictionary` directly, without `keycode_table`. It has no catch, so a missing key
            // or an empty modifier string throws to the caller.
            string returnstr = string.Empty;
          
                if (typetag == 0)
                {
                    if (entity.USBID == 0xfe)
                    {
                        returnstr = KeyCodeIndex.myDictionary[entity.USBNormal_key];
                    }

                    if (entity.USBID == 0xfd)
                    {
                        // A 0xfd entry with normal key 0 shows only its modifiers, with the
                        // trailing "+" removed; otherwise the modifiers prefix the key name.
                        if (entity.USBNormal_key == 0)
                        {
                            returnstr = SpecilaCodeTotext(entity.USBSpecial_key);
                            returnstr = returnstr.Substring(0, returnstr.Length - 1);
                        }
                        else
                        {
                            returnstr = SpecilaCodeTotext(entity.USBSpecial_key) + KeyCodeIndex.myDictionary[entity.USBNormal_key];
                        }
                    }
                }
                else
                {
                    if (entity.RFID == 0xfe)
                    {
                        returnstr = KeyCodeIndex.myDictionary[entity.RFNormal_key];
                    }

                    if (entity.RFID == 0xfd)
                    {
                        if (entity.RFNormal_key == 0)
                        {
                            returnstr = SpecilaCodeTotext(entity.RFSpecial_key);
                            returnstr = returnstr.Substring(0, returnstr.Length - 1);
                        }
                        else
                        {
                            returnstr = SpecilaCodeTotext(entity.RFSpecial_key) + KeyCodeIndex.myDictionary[entity.RFNormal_key];
                        }
                    }

                }
          

            return returnstr;

        }
        #region 根据语言加载特殊键的一系列文本
        /// <summary>
        /// These texts stay empty until `LoadLanToSpicalText` sets them. Each one ends in "+",
        /// which the text conversions rely on when they strip the last character.
        /// </summary>
        private string LCtrlText = string.Empty;   //"LCtrl";
        private string RCtrlText = string.Empty;   //"RCtrl";
        private string LShiftText = string.Empty;  //"LShift";
        private string RShiftText = string.Empty;  //"RShift";
        private string LALTText = string.Empty;    //"LAlt";
        private string RALTText = string.Empty;
        /// <summary>
        /// Chinese and Japanese get the same texts. An unrecognised language leaves the texts from
        /// the previous call, or empty strings if none was made.
        /// </summary>
        public void LoadLanToSpicalText(string myLan)
        {  
            switch (myLan)
            {
                #region Chinese
                case "Chinese":
                    LCtrlText = "左Ctrl+";
                    RCtrlText = "右Ctrl+";
                    LShiftText = "左Shift+";
                    RShiftText = "右Shift+";
                    LALTText = "左Alt+";
                    RALTText = "右Alt+";
                    break;
                #endregion
                #region Japanese
                case "Japanese":
                    LCtrlText = "左Ctrl+";
                    RCtrlText = "右Ctrl+";
                    LShiftText = "左Shift+";
                    RShiftText = "右Shift+";
                    LALTText = "左Alt+";
                    RALTText = "右Alt+";
                    break;
                #endregion
                #region English
                case "English":
                    LCtrlText = "LCtrl+";
                    RCtrlText = "RCtrl+";
                    LShiftText = "LShift+";
                    RShiftText = "RShift+";
                    LALTText = "LAlt+";
                    RALTText = "RAlt+";
                    break;
                #endregion
                default:
                    break;
            }
        }
        #endregion
        /// <summary>
        /// 特殊键对应到文本
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public string SpecilaCodeTotext(byte code)
        {
            string returnstr = string.Empty;

            // Pads the binary text to 8 digits, so character 7 is bit 0 and character 0 is bit 7.
            // For example, 0x05 → "00000101" → "LCtrl+LAlt+" in English.
            string bits = System.Convert.ToString(code, 2);
            for (int i = bits.Length; i < 8; i++)
            {
                bits = "0" + bits;
            }

            if (bits.Substring(7, 1) == "1")
            {
                returnstr += LCtrlText; //"左Ctrl+";
            }
            if (bits.Substring(6, 1) == "1")
            {
                returnstr += LShiftText; //"左Shift+";
            }
            if (bits.Substring(5, 1) == "1")
            {
                returnstr += LALTText; //"左Alt+";
            }
            if (bits.Substring(4, 1) == "1")
            {
                // Bit 3 (left Win) and bit 7 (right Win) both append the same fixed "Win+" in
                // every language.
                returnstr += "Win+";
            }
            if (bits.Substring(3, 1) == "1")
            {
                returnstr += RCtrlText; //"右Ctrl+";
            }
            if (bits.Substring(2, 1) == "1")
            {
                returnstr += RShiftText; //"右Shift+";
            }
            if (bits.Substring(1, 1) == "1")
            {
                returnstr += RALTText; //"右Alt+";
            }
            if (bits.Substring(0, 1) == "1")
            {
                returnstr += "Win+";
            }
            return returnstr;
        }

        /// <summary>
        /// 文本转换成Byte[]
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public byte[] Changecode(string text)
        {
            // Stores up to 15 characters as big-endian UTF-16 in 30 bytes: "Ab" → 00 41 00 62,
            // with the rest zero. Longer text is cut after 15 characters, and null text throws at
            // Trim.
            byte[] namebyte = new byte[30];
            string name = text.Trim();
            if (!string.IsNullOrEmpty(name))
            {
                for (int i = 0; i < name.Length && i < namebyte.Length / 2; i++)
                {
                    int charCode = Convert.ToInt32(name[i]);
                    namebyte[i * 2] = (byte)(charCode >> 8);
                    namebyte[i * 2 + 1] = (byte)charCode;
                }
            }
            return namebyte;
        }

        /// <summary>
        /// Reverses `Changecode`. Each byte pair becomes a four-digit hex string and then a char,
        /// e.g. 00 41 → "0041" → 'A'. Pairs of 0000 are skipped wherever they occur, and an odd
        /// last byte is ignored.
        /// </summary>
        public string ByteTOWore(byte[] namebyte)
        {
            ArrayList hexCodes = new ArrayList();
            string returnstr = "";
            for (int i = 0; i < namebyte.Length / 2; i++)
            {
                string high = namebyte[i * 2].ToString("x");
                string low = namebyte[i * 2 + 1].ToString("x");
                if (low.Length == 1)
                {
                    low = "0" + low;
                }
                if (high.Length == 1)
                {
                    high = "0" + high;
                }
                string hexCode = high + low;
                if (hexCode != "0000")
                {
                    hexCodes.Add(hexCode);
                }
            }
            for (int i = 0; i < hexCodes.Count; i++)
            {
                returnstr += (char)int.Parse(hexCodes[i].ToString(), System.Globalization.NumberStyles.HexNumber);
            }
            return returnstr;
        }
        #region 宏
        /// <summary>
        /// 发送申请宏的状态
        /// </summary>
        public void MacroPower(ref MacroList macro)
        {
            // SendBuf[1] is assigned twice, so only KeyIndex remains.
            byte[] SendBuf = new byte[64];
            // 64-byte macro packets put the command at byte 0, while the 65-byte ones put 0 at
            // byte 0 and the command at byte 1.
            SendBuf[0] = FindHIDBLL.MACRO_OPERATE_AUTHORITY;
            SendBuf[1] = FindHIDBLL.MACRO_DOWN;
            SendBuf[1] = (byte)macro.KeyIndex;
            // Splits the count with masks 0xF0 and 0x0F, so a count of 0x23 sends [2]=0x20 and
            // [3]=0x03.
            SendBuf[2] = (byte)(macro.CmdList.Count & 0xf0);
            SendBuf[3] = (byte)(macro.CmdList.Count & 0x0f);
            bool m = this._myHid.SendToDevice64(SendBuf, false, 0);
            this.CountStr("申请宏操作权限:", SendBuf, m);
        }

        /// <summary>
        /// 发送宏的内容
        /// </summary>
        public void MacroDown(ref MacroList macro)
        {
            // The length is the macro's `AccessLen` plus its command count, split into bytes 2–3
            // with the same masks as `MacroPower`.
            int len = macro.AccessLen + macro.CmdList.Count;
            byte[] SendBuf = new byte[64];
            SendBuf[0] = FindHIDBLL.MACRO_DOWNLOAD;
            SendBuf[1] = (byte)macro.KeyIndex;
            SendBuf[2] = (byte)(len & 0xf0);
            SendBuf[3] = (byte)(len & 0x0f);
            bool m = this._myHid.SendToDevice64(SendBuf, false, 0);
            this.CountStr("下载宏:", SendBuf, m);
        }

        /// <summary>
        /// 删除宏
        /// </summary>
        public void MacroDel(ref MacroList macro)
        {
            byte[] SendMacro = new byte[64];
            SendMacro[0] = FindHIDBLL.MACRO_DELET;
            SendMacro[1] = (byte)macro.KeyIndex;
            bool m = this._myHid.SendToDevice64(SendMacro, false, 0);
            this.CountStr("删除宏:", SendMacro, m);
        }

        public void MacroSize(int tag)
        {
            byte[] SendMacro = new byte[65];
            SendMacro[0] = 0;
            SendMacro[1] = FindHIDBLL.MACRO_ROOM;
            // `tag` is passed straight through as the last argument of `SendToDevice64`.
            bool m = this._myHid.SendToDevice64(SendMacro, false, tag);
            this.CountStr("空间查询命令发送:", SendMacro, m);
        }

        /// <summary>
        /// 设置宏模式
        /// </summary>
        /// <param name="macro"></param>
        public void MacroModeSetting(ref MacroList macro)
        {
            byte[] SendMacro = new byte[64];
            SendMacro[0] = FindHIDBLL.MACRO_APP_MODE;
            SendMacro[1] = (byte)macro.Mode;
            bool m = this._myHid.SendToDevice64(SendMacro, false, 0);
            this.CountStr("设置模式:", SendMacro, m);

        }

        public void MacroSelectMode()
        {
            byte[] SendMacro = new byte[65];
            SendMacro[0] = 0;
            SendMacro[1] = FindHIDBLL.MACRO_APP_MODE;
            SendMacro[2] = 0x00;
            bool m = this._myHid.SendToDevice64(SendMacro, false, 0);
            this.CountStr("查询模式:", SendMacro, m);
        }

        public void MacroGetName()
        {
            byte[] SendMacro = new byte[64];
            SendMacro[0] = FindHIDBLL.MACRO_INFOR;
            SendMacro[1] = FindHIDBLL.MACRO_NAME;
            bool m = this._myHid.SendToDevice64(SendMacro, false, 0);
            this.CountStr("查询宏名称:", SendMacro, m);
        }

        public void MacroGetInfo()
        {
            byte[] SendMacro = new byte[64];
            SendMacro[0] = FindHIDBLL.MACRO_INFOR;
            SendMacro[1] = FindHIDBLL.MACRO_UPDATE;
            bool m = this._myHid.SendToDevice64(SendMacro, false, 0);
            this.CountStr("查询关联信息:", SendMacro, m);
        }


        /// <summary>
        /// Writes the label, each byte in decimal followed by a space, and the send result.
        /// `Debug.WriteLine` produces output only in builds where DEBUG is defined.
        /// </summary>
        public void CountStr(string str, byte[] data, bool ok)
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (byte value in data)
            {
                sb.Append(value + " ");
            }
            Debug.WriteLine(str + sb.ToString() + " " + ok);

        }

        /// <summary>
        /// Sends a packet the caller has already built, unchanged, with the caller's `sendtype`.
        /// </summary>
        public void MacroPower(byte[] InsertMacroData, int sendtype)
        {
            bool m = this._myHid.SendToDevice64(InsertMacroData, false, sendtype);
            this.CountStr("获取宏操作权限:", InsertMacroData, m);
        }
        #region 查询按键关联信息
         
        public void MacroGetInfo(byte tag)
        {
            byte[] sendbyte = new byte[65];
            sendbyte[0] = 0;
            sendbyte[1] = FindHIDBLL.MACRO_INFOR;

            sendbyte[2] = tag;
            bool m = this._myHid.SendToDevice64(sendbyte, false, 0);
            this.CountStr("查询宏关联信息:", sendbyte, m);
        }

        public void GetKeyboardRelationInfo(byte tag)
        {
            byte[] sendbyte = new byte[65];
            sendbyte[0] = 0;
            sendbyte[1] = FindHIDBLL.MACRO_INFOR;

            sendbyte[2] = tag;
            bool m = this._myHid.SendToDevice64(sendbyte, false, 0);
            this.CountStr("查询按键关联信息:", sendbyte, m);
        }

        #endregion
        #region 查询鼠标关联信息
        public void MouseMacroGetInfo(byte tag)
        {
            byte[] sendbyte = new byte[65];

            sendbyte[0] = 0;
            // Mouse query that puts 0x0B in the command byte and goes out with last argument 1,
            // like the other mouse sends.
            sendbyte[1] = 0X0B;
     
            sendbyte[2] = 0x00;
            bool m = this._myHid.SendToDevice64(sendbyte, false, 1);
            this.CountStr("获取关联信息:", sendbyte, m);
        }

        public void MouseMacroPower(byte[] InsertMacroData)
        {
          // Same as the byte-array `MacroPower`, except that the last argument is fixed at 1, as
          // on the mouse paths.
          bool m=  this._myHid.SendToDevice64(InsertMacroData, false, 1);
          this.CountStr("获取宏操作权限:", InsertMacroData,m);
        }

        public void KeyMacroGetInfo(byte tag)
        {
            byte[] sendbyte = new byte[65];
            sendbyte[0] = 0;
            // Sends the same bytes as `MacroSelectMode`: 0, MACRO_APP_MODE, 0.
            sendbyte[1] = FindHIDBLL.MACRO_APP_MODE;
            sendbyte[2] = 0x00;
            bool m = this._myHid.SendToDevice64(sendbyte, false, 0);
            this.CountStr("查询模式:", sendbyte, m);
        }
        #endregion
        #endregion
    }

    
}
