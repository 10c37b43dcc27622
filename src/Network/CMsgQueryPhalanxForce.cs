/*
 * Builds an MSG_QUERY_PHALANX_FORCE request whose body is all zeros: one byte, one long and two
 * ints.
 */
namespace Network
{
	public class CMsgQueryPhalanxForce : NetMsgBase
	{
		public CMsgQueryPhalanxForce ()
		{
		}
		public CMsgQueryPhalanxForce (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_PHALANX_FORCE)) {
				return false;
			}
			base.WriteByte(0);
			base.WriteInt64 (0L);
			base.WriteInt (0);
			base.WriteInt (0);
			return true;
		}
	}
}
