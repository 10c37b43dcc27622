/*
 * Builds an MSG_QUERY_CORPS_APPLY request whose only field after Init is the corps id as a long.
 */
namespace Network
{
	public class CMsgQueryCorpsApplyDetail : NetMsgBase
	{
		public CMsgQueryCorpsApplyDetail ()
		{
		}
		public CMsgQueryCorpsApplyDetail (NetPacket m) : base (m)
		{
		}
		public bool Create (long nCorpsID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_CORPS_APPLY)) {
				return false;
			}
			WriteInt64 (nCorpsID);
			return true;
		}
	}
}
