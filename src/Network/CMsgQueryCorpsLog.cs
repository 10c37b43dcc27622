/*
 * Builds an MSG_QUERY_CORPS_LOG request that carries only the corps id as a long.
 */
namespace Network
{
	public class CMsgQueryCorpsLog : NetMsgBase
	{
		public CMsgQueryCorpsLog ()
		{
		}
		public CMsgQueryCorpsLog (NetPacket m) : base (m)
		{
		}
		public bool Create (long nCorpsID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_CORPS_LOG)) {
				return false;
			}
			WriteInt64 (nCorpsID);
			return true;
		}
	}
}
