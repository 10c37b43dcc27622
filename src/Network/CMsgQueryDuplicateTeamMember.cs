/*
 * Builds an MSG_QUERY_DUPLICATE_TEAM_MEMBER request: a zero long, then the team id as an int.
 */
namespace Network
{
	public class CMsgQueryDuplicateTeamMember : NetMsgBase
	{
		public CMsgQueryDuplicateTeamMember ()
		{
		}
		public CMsgQueryDuplicateTeamMember (NetPacket m) : base (m)
		{
		}
		public bool Create (int teamID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_DUPLICATE_TEAM_MEMBER)) {
				return false;
			}
			base.WriteInt64(0L);
			base.WriteInt(teamID);
			return true;
		}
	}
}
