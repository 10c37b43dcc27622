/*
 * Builds a MSG_CHAPTER_REWARD request for a chapter: an operation byte, the chapter ID and a
 * reward level byte.
 */
namespace Network
{
    public class CMsgChapterReward : NetMsgBase
    {
        public CMsgChapterReward()
            : base()
        {
        }
        public CMsgChapterReward(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucOperate, int nChapterID,byte reward_lev)
        {
            if (Init((short)MSGID_TYPE.MSG_CHAPTER_REWARD) == false)
            {
                return false;
            }
            WriteByte(ucOperate);
            WriteInt(nChapterID);
            WriteByte(reward_lev);
            // A constant zero short ends every message, after the reward level.
            WriteShort(0);
            return true;
        }
        // END GC_CHAPTERREWARD END CMsgChapterReward
    }
}
