/*
 * Builds an MSG_ITEM_WASH_OPT request of an action byte followed by the item id as a long.
 */
namespace Network
{
	public class CMsgItemWashOpt : NetMsgBase
	{
		public CMsgItemWashOpt ()
		{
		}
		public CMsgItemWashOpt (NetPacket m)
		{
		}
		public bool Create (byte ucActType, long nItemID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_ITEM_WASH_OPT)) {
				return false;
			}
			WriteByte (ucActType);
			WriteInt64 (nItemID);
			return true;
		}
	}
}
