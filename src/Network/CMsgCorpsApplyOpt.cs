/*
 * Builds an MSG_CORPS_APPLY_OPT request of an operation byte, then the corps id and the target
 * user id as longs; the target defaults to 0.
 */
namespace Network
{
	public class CMsgCorpsApplyOpt : NetMsgBase
	{
		public CMsgCorpsApplyOpt ()
		{
		}
		public CMsgCorpsApplyOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucOperate, long nCorpsID, long nTargetUserID = 0)
		{
			if (!Init ((short)MSGID_TYPE.MSG_CORPS_APPLY_OPT)) {
				return false;
			}
			WriteByte (ucOperate);
			WriteInt64 (nCorpsID);
			WriteInt64 (nTargetUserID);
			return true;
		}
	}
}
