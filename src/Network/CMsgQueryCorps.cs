/*
 * Builds an MSG_QUERY_CORPS request: the corps id long, then the key string at width 16. These
 * default to 0 and an empty string.
 */
namespace Network
{
	public class CMsgQueryCorps : NetMsgBase
	{
		public CMsgQueryCorps ()
		{
		}
		public CMsgQueryCorps (NetPacket m) : base (m)
		{
		}
		public bool Create (long nCorpsID = 0, string strKey = "")
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_CORPS)) {
				return false;
			}
			WriteInt64 (nCorpsID);
			WriteMultiByte (strKey, 16, NetDefine.PAGE_CODE);
			return true;
		}
	}
}
