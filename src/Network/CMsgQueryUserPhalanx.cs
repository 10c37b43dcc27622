/*
 * Builds an MSG_QUERY_PHALANX request with no fields written after Init.
 */
namespace Network
{
	public class CMsgQueryUserPhalanx : NetMsgBase
	{
		public CMsgQueryUserPhalanx ()
		{
		}
		public CMsgQueryUserPhalanx (NetPacket m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_PHALANX)) {
				return false;
			}
			return true;
		}
	}
}
