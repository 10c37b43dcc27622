/*
 * Builds an MSG_QUERY_ARENA_KERNEL request with no fields after Init; Create fails only when Init
 * fails.
 */
namespace Network
{
	public class CMsgQueryArenaKernel : NetMsgBase
	{
		public CMsgQueryArenaKernel ()
		{
		}
		public CMsgQueryArenaKernel (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_ARENA_KERNEL)) {
				return false;
			}
			return true;
		}
	}
}
