/*
 * Builds an MSG_ITEM_REAL request: the action byte, the item id long, the data int, the cost model
 * int and a second item id long. The last two default to 0.
 */
namespace Network
{
	public class CMsgItemReal : NetMsgBase
	{
		public CMsgItemReal ()
		{
		}
		public CMsgItemReal (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, long nItemID, int nData, int nCostModel = 0, long nItemID2 = 0L)
		{
			if (!Init ((short)MSGID_TYPE.MSG_ITEM_REAL)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt64 (nItemID);
			WriteInt (nData);
			WriteInt (nCostModel);
			WriteInt64 (nItemID2);
			return true;
		}
	}
}
