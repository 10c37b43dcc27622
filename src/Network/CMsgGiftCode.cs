/*
 * Builds an MSG_GIFT_CODE request: the action byte, a zero int, then the key string written with
 * width 128.
 */
namespace Network
{
	public class CMsgGiftCode : NetMsgBase
	{
		public CMsgGiftCode ()
		{
		}
		public CMsgGiftCode (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, string strGiftKey)
		{
			if (!Init ((short)MSGID_TYPE.MSG_GIFT_CODE)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt (0);
			WriteMultiByte (strGiftKey, 128, NetDefine.PAGE_CODE);
			return true;
		}
	}
}
