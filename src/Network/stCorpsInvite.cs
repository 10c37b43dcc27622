/*
 * Holds a corps invitation: a user name, corps name, corps ID, flag and level.
 */
namespace Network
{
    public class stCorpsInvite
    {
        public string strUserName;
        public string strCorpName;
        public long nCorpID;
        public int nCorpFlag;
        public int nCorpLev;
    }
}
