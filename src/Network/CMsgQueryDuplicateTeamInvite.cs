namespace Network
{
	/// <summary>
	/// Request with an empty body. Only the id 1028 is sent.
	/// </summary>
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
			if (!Init (1028)) {
				return false;
			}
			return true;
		}
	}
}
