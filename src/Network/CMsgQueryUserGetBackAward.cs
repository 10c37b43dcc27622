/*
 * Builds an MSG_QUERY_USER_GET_BACK_AWARD request with no fields after Init; Create fails only if
 * Init does.
 */
namespace Network
{
	public class CMsgQueryUserGetBackAward : NetMsgBase
	{
		public CMsgQueryUserGetBackAward ()
		{
		}
		public CMsgQueryUserGetBackAward (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_USER_GET_BACK_AWARD)) {
				return false;
			}
			return true;
		}
	}
}
