/*
 * Builds an MSG_GOLDHEART request of an action byte followed by one int of data.
 */
namespace Network
{
	public class CMsgGoldHeart : NetMsgBase
	{
		public CMsgGoldHeart ()
		{
		}
		public CMsgGoldHeart (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nData)
		{
			if (!Init ((short)MSGID_TYPE.MSG_GOLDHEART)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt (nData);
			return true;
		}
	}
}
