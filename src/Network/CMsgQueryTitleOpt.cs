/*
 * Builds an MSG_TITLE request; nData is written only when it differs from its default of -1.
 */
namespace Network
{
	public class CMsgQueryTitleOpt : NetMsgBase
	{
		public CMsgQueryTitleOpt ()
		{
		}
		public CMsgQueryTitleOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nData = -1)
		{
			if (!Init ((short)MSGID_TYPE.MSG_TITLE)) {
				return false;
			}
			WriteByte (ucType);
			if (nData != -1) {
				WriteInt (nData);
			}
			return true;
		}
	}
}
