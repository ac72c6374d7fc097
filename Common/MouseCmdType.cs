namespace Common
{
    /// <summary>
    /// One (CmdType, MouseIndex) pair of the mouse command report.
    /// </summary>
    public class MouseCmdType
    {
        public byte CmdType;
        public byte MouseIndex;
    }
}
