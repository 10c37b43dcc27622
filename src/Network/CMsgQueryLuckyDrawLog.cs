/*
 * Builds an MSG_QUERY_LUCKY_DRAW_LOG request that carries a begin draw type and an end draw type
 * as two ints, in that order.
 */
namespace Network
{
	public class CMsgQueryLuckyDrawLog : NetMsgBase
	{
		public CMsgQueryLuckyDrawLog ()
		{
		}
		public CMsgQueryLuckyDrawLog (NetPacket np) : base (np)
		{
		}
		public bool Create (int luckDrawTypeBegin, int luckDrawTypeEnd)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_LUCKY_DRAW_LOG)) {
				return false;
			}
			WriteInt (luckDrawTypeBegin);
			WriteInt (luckDrawTypeEnd);
			return true;
		}
	}
}
