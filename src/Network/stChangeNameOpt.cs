/*
 * Holds a rename operation: ucActType carries a TYPE code from 0 to 6, ucData carries a byte
 * value, and strNewName carries the requested name.
 */
namespace Network
{
    public class stChangeNameOpt
    {
        /// <summary>
        /// Value 3 equals 1 | 2, so these codes can be tested as bit flags as well as compared
        /// whole.
        /// </summary>
        public enum NAME_TYPE
        {
            MUST_CHANGE_USER_NAME                   = 1,
            MUST_CHANGE_CORP_NAME                   = 2,
            MUST_CHANGE_BOTH_USER_AND_CORP_NAME     = 3,
        }

        public enum TYPE
        {
            TYPE_CHANGE_USER_NAME                   = 0,
            TYPE_CHANGE_CORPS_NAME                  = 1,
            TYPE_CHANGE_FAIL_NAMELENGTHLIMIT        = 2,
            TYPE_CHANGE_FAIL_NAMEILLEGAL            = 3,
            TYPE_CHANGE_FAIL_NAMEIREPEAT            = 4,
            TYPE_QUERY_MUST_CHANGE_NAME             = 5,
            TYPE_CHANGE_USER_NAME_BY_ITEM           = 6,
        }

        public byte ucActType;
        public byte ucData;
        /// <summary>
        /// The string is null until assigned.
        /// </summary>
        public string strNewName;
    }
}
