/*
 * Builds a MSG_PLAYER_MOVE update: the 64-bit player ID, the map ID, three int position
 * coordinates in X, Y, Z order, and the direction written as a short; values are sent as given.
 */
namespace Network
{
    public class CMsgPlayerMove : NetMsgBase
    {
        public CMsgPlayerMove()
            : base()
        {
        }
        public CMsgPlayerMove(NetPacket m)
            : base(m)
        {
        }
        public bool Create(long nPlayerID, int nMapID, int nPosX, int nPosY, int nPosZ, short usDirection)
        {
            if (Init((short)MSGID_TYPE.MSG_PLAYER_MOVE) == false)
            {
                return false;
            }
            WriteInt64(nPlayerID);
            WriteInt(nMapID);
            WriteInt(nPosX);
            WriteInt(nPosY);
            WriteInt(nPosZ);
			WriteShort(usDirection);
            return true;
        }
        // END GC_PLAYER_MOVE END CMsgPlayerMove
    }
}
