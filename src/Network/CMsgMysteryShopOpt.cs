/*
 * Builds an MSG_MYSTERY_SHOP_OPT request whose single field after Init is the action byte.
 */
namespace Network
{
	public class CMsgMysteryShopOpt : NetMsgBase
	{
		public CMsgMysteryShopOpt ()
		{
		}
		public CMsgMysteryShopOpt (NetPacket m)
		{
		}
		public bool Create (byte ucType)
		{
			if (!Init ((short)MSGID_TYPE.MSG_MYSTERY_SHOP_OPT)) {
				return false;
			}
			WriteByte (ucType);
			return true;
		}
	}
}
