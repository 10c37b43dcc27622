/*
 * Builds a request under MSG_QUERY_ACTIVE_START_TIME that writes no fields after Init; Create
 * returns false when Init fails.
 */
namespace Network
{
	public class CMsgActivityTimeOpt : NetMsgBase
	{
		public CMsgActivityTimeOpt ()
		{
		}
		public CMsgActivityTimeOpt (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_ACTIVE_START_TIME)) {
				return false;
			}
			return true;
		}
	}
}
