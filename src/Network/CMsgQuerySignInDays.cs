/*
 * Builds a body-less MSG_QUERY_SIGNIN_DAYS request; Create only calls Init.
 */
namespace Network
{
	public class CMsgQuerySignInDays : NetMsgBase
	{
		public CMsgQuerySignInDays()
			: base()
		{
		}
		public CMsgQuerySignInDays(NetPacket m)
			: base(m)
		{
		}
		public bool Create()
		{
			if (Init((short)MSGID_TYPE.MSG_QUERY_SIGNIN_DAYS) == false) {
				return false;
			}
			return true;
		}
		// END CS_SIGNINS_GET END CMsgQuerySignInDays
	}
}
