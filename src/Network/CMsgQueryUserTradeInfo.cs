/*
 * Builds an MSG_QUERY_USER_TRADE_INFO request with no fields after Init; Create fails only if Init
 * does.
 */
namespace Network
{
	public class CMsgQueryUserTradeInfo : NetMsgBase
	{
		public CMsgQueryUserTradeInfo ()
		{
		}
		public CMsgQueryUserTradeInfo (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_USER_TRADE_INFO)) {
				return false;
			}
			return true;
		}
	}
}
