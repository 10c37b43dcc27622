/*
 * Builds an MSG_QUERY_DRUNKERY_RANK request; no fields follow Init, and Create fails only if Init
 * does.
 */
namespace Network
{
	public class CMsgQueryDrunkeryRank : NetMsgBase
	{
		public CMsgQueryDrunkeryRank ()
		{
		}
		public CMsgQueryDrunkeryRank (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_DRUNKERY_RANK)) {
				return false;
			}
			return true;
		}
	}
}
