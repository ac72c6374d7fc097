namespace Common
{
    /// <summary>
    /// One recorded key binding of the keyboard, as the USB and the RF connection each hold it.
    /// </summary>
    public class CommonEntity
    {
        public KeyBoardCmd _myUsbKeyBoardCmd;
        public KeyBoardCmd _myRFKeyBoardCmd;
    }

    /// <summary>
    /// ID 0xFE: NormalKey is a matrix slot. ID 0xFD: the modifiers in SpecialKey alone. ID 1 to
    /// 127: the modifiers and the key at slot ID - 1.
    /// </summary>
    public struct KeyBoardCmd
    {
        public byte ID;
        public byte NormalKey;
        public byte SpecialKey;
    }
}
