/*
 * Builds an MSG_QUERY_USER_ACHIEVEMENT request with no fields after Init; Create fails only if
 * Init does.
 */
namespace Network
{
	public class CMsgQueryUserAchievement : NetMsgBase
	{
		public CMsgQueryUserAchievement ()
		{
		}
		public CMsgQueryUserAchievement (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_USER_ACHIEVEMENT)) {
				return false;
			}
			return true;
		}
	}
}
