/*
 * Plain data holders for command-line switch parsing; none of them has logic beyond field
 * defaults. SwitchResult gathers what was found for one switch, CommandForm pairs a switch ID
 * string with a post-string mode flag, and CommandSubCharsSet pairs a set of characters with
 * whether an empty match is allowed.
 */
using System.Collections;

namespace SevenZip.CommandLineParser
{
    public class SwitchResult
    {
        public bool ThereIs;
        public bool WithMinus;
        public ArrayList PostStrings = new ArrayList();
        public int PostCharIndex;
        /// <summary>
        /// ThereIs starts false, so a new result means the switch was not found.
        /// </summary>
        public SwitchResult()
        {
            ThereIs = false;
        }
    }

    public class CommandForm
    {
        public bool PostStringMode;
        public string IDString = "";
        public CommandForm(string idString, bool postStringMode)
        {
            IDString = idString;
            PostStringMode = postStringMode;
        }
    }

    class CommandSubCharsSet
    {
        public string Chars = "";
        public bool EmptyAllowed;
    }
}
