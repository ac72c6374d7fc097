namespace Common
{
    /// <summary>
    /// Fills the report ID (0) and the command code of the 65-byte mouse reports; FindHIDBLL
    /// writes byte 3 onward and the checksum at byte 64 itself.
    /// </summary>
    public class mouseprotocl
    {
        public int Mouse_mode = 0;
        public int Direction = 0;
        public int ByteSum = 0;

        public void MouseGetProtocl(string tag, byte[] frame)
        {
            frame[0] = 0;
            switch (tag)
            {
                case "AskSpace":
                    frame[1] = 0x08;
                    break;

                case "SentMouseCommand":
                    frame[1] = 0x09;
                    break;

                case "Default":
                    frame[1] = 0x0A;
                    break;

                default:
                    break;
            }
        }
    }
}
