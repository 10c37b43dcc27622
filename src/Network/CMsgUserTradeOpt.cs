/*
 * Builds an MSG_USER_TRADE_OPT request of an action byte followed by the item type id as an int.
 */
namespace Network
{
	public class CMsgUserTradeOpt : NetMsgBase
	{
		public CMsgUserTradeOpt ()
		{
		}
		public CMsgUserTradeOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nItemTypeID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_USER_TRADE_OPT)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt (nItemTypeID);
			return true;
		}
	}
}
