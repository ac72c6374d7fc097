namespace Common
{
    /// <summary>
    /// One binding of a mouse button, as the USB and the RF connection each hold it. ID 0xFE: the
    /// key code in Normal_key. ID 0xFD: the modifiers in Special_key, with the key code in
    /// Normal_key, or alone when it is 0.
    /// </summary>
    public class NewMouseEntity
    {
        public byte USBID;
        public byte USBNormal_key;
        public byte USBSpecial_key;
        public byte RFID;
        public byte RFNormal_key;
        public byte RFSpecial_key;
    }
}
