/*
 * Builds a MSG_ITEM request: an action byte followed by three 64-bit values for role ID, item ID
 * and item data, all written after a successful Init.
 */
namespace Network
{
    public class CMsgItemOpt : NetMsgBase
    {
        public CMsgItemOpt()
            : base()
        {
        }
        public CMsgItemOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucAction, long nRoleID, long nItemID, long nItemData)
        {
            if (Init((short)MSGID_TYPE.MSG_ITEM) == false)
            {
                return false;
            }
            WriteByte(ucAction);
            WriteInt64(nRoleID);
            WriteInt64(nItemID);
            WriteInt64(nItemData);
            return true;
        }
        // END GC_ITEMOPT END CMsgItemOpt
    }
}
