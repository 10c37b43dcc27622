/*
 * Builds an MSG_QUERY_DUPLICATE_INVITATE request with no fields after Init; Create fails only if
 * Init does.
 */
namespace Network
{
	public class CMsgQueryDuplicateTeamInvite : NetMsgBase
	{
		public CMsgQueryDuplicateTeamInvite ()
		{
		}
		public CMsgQueryDuplicateTeamInvite (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_DUPLICATE_INVITATE)) {
				return false;
			}
			return true;
		}
	}
}
