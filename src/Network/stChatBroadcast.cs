/*
 * Carries one chat line: the channel, sender and receiver account IDs, several display ints, and
 * the player name, corps name and words.
 */
namespace Network
{
    public class stChatBroadcast
    {
        public byte ucChannel;
        public long nSendAccountID;
        public long nRecvAccountID;
        public int nFace;
        public int nNoticeType;
        public int nServiceFlag;
        public int nLev;
        public int nVip;
        public int nBroadCastTwist;
        public int nChatTwist;
        public int nShowLine;
        public string strPlayerName;
        public string strCorpsName;
        /// <summary>
        /// All three strings start as null, not as empty strings.
        /// </summary>
        public string strChatWords;
    }
}
