/*
 * Builds an MSG_SET_CLIENT_OPT request whose only field after Init is the device id string,
 * written by WriteMidString.
 */
namespace Network
{
	public class CMsgSetClientOpt : NetMsgBase
	{
		public CMsgSetClientOpt ()
		{
		}
		public CMsgSetClientOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (string strDeviceID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_SET_CLIENT_OPT)) {
				return false;
			}
			WriteMidString (strDeviceID, NetDefine.PAGE_CODE);
			return true;
		}
	}
}
