using System.Collections;

namespace Common
{
    /// <summary>
    /// A macro: the key it sits on, its commands, and the mode it runs in.
    /// </summary>
    public class MacroList
    {
        public int KeyIndex;
        public ArrayList CmdList = new ArrayList();
        public int AccessLen;
        public int Mode;
    }
}
