/*
 * Builds a MSG_PLAYER_MAP_OPT request: a type byte, the 64-bit player ID and the map ID.
 */
namespace Network
{
    public class CMsgPlayerMapOpt : NetMsgBase
    {
        public CMsgPlayerMapOpt()
            : base()
        {
        }
        public CMsgPlayerMapOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucType, long nPlayerID, int nMapID, short usLinkID)
        {
            if (Init((short)MSGID_TYPE.MSG_PLAYER_MAP_OPT) == false)
            {
                return false;
            }
            WriteByte(ucType);
            WriteInt64(nPlayerID);
            WriteInt(nMapID);
            // Three zero ints and a zero short sit between the map ID and usLinkID, so the link ID
            // is always the last field.
            WriteInt(0);
            WriteInt(0);
            WriteInt(0);
            WriteShort(0);
            WriteShort(usLinkID);
            return true;
        }
        // END GC_PLAYER_MAP_OPT END CMsgPlayerMapOpt
    }
}
