/*
 * Builds an MSG_QUERY_CHAPTER_INFO request whose single field after Init is the query type byte.
 */
namespace Network
{
	public class CMsgQueryChapterInfo : NetMsgBase
	{
		public CMsgQueryChapterInfo ()
		{
		}
		public CMsgQueryChapterInfo (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_CHAPTER_INFO)) {
				return false;
			}
			WriteByte (ucType);
			return true;
		}
	}
}
