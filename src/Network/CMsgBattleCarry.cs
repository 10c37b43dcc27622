/*
 * Packs other battle messages into one MSG_BATTLE_CARRY packet. Create writes the battle ID, then
 * each AddBattleMsg call appends one nested message. Only Create calls Init, so it must be called
 * first.
 */
namespace Network
{
    public class CMsgBattleCarry : NetMsgBase
    {
        public CMsgBattleCarry()
            : base()
        {
        }
        public CMsgBattleCarry(NetPacket m)
            : base(m)
        {
        }
        public bool Create(int nBattleID)
        {
            if (Init((short)MSGID_TYPE.MSG_BATTLE_CARRY) == false)
            {
                return false;
            }
            WriteInt(nBattleID);
            return true;
        }
        public bool AddBattleMsg(NetMsgBase msg)
        {
            if (msg == null)
            {
                return false;
            }
            int nMsgSize = msg.GetSize();
            if (nMsgSize < NetDefine.DEFAULT_HEAD_SIZE)
            {
                return false;
            }
            if (GetSize() + nMsgSize > NetDefine.MAX_MSG_SIZE)
            {
                return false;
            }
            // Each nested message is stored as its size and type as shorts, followed by its buffer
            // minus the header; a message of size 30 copies 30 minus DEFAULT_HEAD_SIZE bytes.
            WriteShort(msg.GetSize());
            WriteShort(msg.GetMsgType());
            if (false == WriteBytes(msg.GetMsgBuf(), nMsgSize - NetDefine.DEFAULT_HEAD_SIZE))
            {
                return false;
            }
            return true;
        }
        // END GC_BATTLE_CARRY END CMsgBattleCarry
    }
}
