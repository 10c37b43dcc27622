/*
 * Builds an MSG_QUERY_RECOMMEND request with no fields after Init; Create fails only if Init does.
 */
namespace Network
{
	public class CMsgQueryRecommend : NetMsgBase
	{
		public CMsgQueryRecommend ()
		{
		}
		
		public CMsgQueryRecommend (NetPacket np) : base (np)
		{
		}
		
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_RECOMMEND)) {
				return false;
			}
			return true;
		}
	}
}
