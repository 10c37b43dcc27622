/*
 * Builds an MSG_QUERY_DRUNKERY_INFO request; no fields follow Init, and Create fails only if Init
 * does.
 */
namespace Network
{
	public class CMsgQueryDrunkeryInfo : NetMsgBase
	{
		public CMsgQueryDrunkeryInfo ()
		{
		}
		public CMsgQueryDrunkeryInfo (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_DRUNKERY_INFO)) {
				return false;
			}
			return true;
		}
	}
}
