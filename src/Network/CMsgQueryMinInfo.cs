/*
 * Builds a body-less MSG_QUERY_MIN_INFO request; success depends only on Init.
 */
namespace Network
{
	public class CMsgQueryMinInfo : NetMsgBase
	{
		public CMsgQueryMinInfo()
			: base()
		{
		}
		public CMsgQueryMinInfo(NetPacket m)
			: base(m)
		{
		}
		public bool Create()
		{
			if (Init((short)MSGID_TYPE.MSG_QUERY_MIN_INFO) == false) {
				return false;
			}
			return true;
		}
		// END GC_QUERY_MIN_INFO END CMsgQueryMinInfo
	}
}
