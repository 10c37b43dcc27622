/*
 * Builds an MSG_MAIL_SEND request: the mail type byte, the recipient name at width 16, the title
 * at width 31, then the content through WriteString, which takes no width.
 */
namespace Network
{
	public class CMsgMailSend : NetMsgBase
	{
		public CMsgMailSend ()
		{
		}
		public CMsgMailSend (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucMailType, string strRecvName, string strTitle, string strContent)
		{
			if (!Init ((short)MSGID_TYPE.MSG_MAIL_SEND)) {
				return false;
			}
			WriteByte (ucMailType);
			WriteMultiByte (strRecvName, 16, NetDefine.PAGE_CODE);
			WriteMultiByte (strTitle, 31, NetDefine.PAGE_CODE);
			WriteString (strContent, NetDefine.PAGE_CODE);
			return true;
		}
	}
}
