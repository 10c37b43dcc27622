/*
 * Builds an MSG_DUPLICATE_TEAM_OPT request: the action byte, one int of data, then the user id as
 * a long.
 */
namespace Network
{
	public class CMsgDuplicateTeamOpt : NetMsgBase
	{
		public CMsgDuplicateTeamOpt ()
		{
		}
		public CMsgDuplicateTeamOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucAction, int nData, long userID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_DUPLICATE_TEAM_OPT)) {
				return false;
			}
			base.WriteByte(ucAction);
			base.WriteInt(nData);
			base.WriteInt64(userID);
			return true;
		}
	}
}
