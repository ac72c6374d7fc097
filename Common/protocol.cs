namespace Common
{
    /// <summary>
    /// Fills the 65-byte keyboard reports that FindHIDBLL.SendOut sends: byte 0 is the report ID
    /// (0), byte 1 the command code of the tag, then the values set on this object.
    /// </summary>
    public class protocol
    {
        public byte SetType = 0;
        public byte Mode = 0;
        public byte R_Select = 0;
        /// <summary>
        /// The R_Select value that selects no R key.
        /// </summary>
        public readonly byte R_UNUSED = 0xFF;
        public byte G_Number = 0;

        public void GetProtocl(string tag, byte[] frame)
        {
            frame[0] = 0;
            switch (tag)
            {
                case "SetMode":
                    frame[1] = 0x08;
                    frame[2] = this.SetType;
                    frame[3] = this.Mode;
                    break;

                case "ClearAll":
                    frame[1] = 0x09;
                    break;

                case "ClearGKey":
                    frame[1] = 0x0A;
                    break;

                case "AutoCheck":
                    frame[1] = 0x0C;
                    break;

                case "FLASHSelect":
                    frame[1] = 0x0D;
                    frame[2] = this.R_Select;
                    frame[3] = this.G_Number;
                    break;

                default:
                    break;
            }
        }
    }
}
