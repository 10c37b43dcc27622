/*
 * Builds a body-less MSG_QUERY_MIN_ITEM request; success depends only on Init.
 */
namespace Network
{
	public class CMsgQueryMinItem : NetMsgBase
	{
		public CMsgQueryMinItem()
			: base()
		{
		}
		public CMsgQueryMinItem(NetPacket m)
			: base(m)
		{
		}
		public bool Create()
		{
			if (Init((short)MSGID_TYPE.MSG_QUERY_MIN_ITEM) == false) {
				return false;
			}
			return true;
		}
		// END GC_QUERY_MIN_ITEM END CMsgQueryMinItem
	}
}
