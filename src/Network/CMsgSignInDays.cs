/*
 * Builds a MSG_SIGNIN_DAYS request with two bytes: the sign type, then sign_days.
 */
namespace Network
{
	public class CMsgSignInDays : NetMsgBase
	{
		public CMsgSignInDays()
			: base()
		{
		}
		public CMsgSignInDays(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte sign_type, byte sign_days)
		{
			if (Init((short)MSGID_TYPE.MSG_SIGNIN_DAYS) == false) {
				return false;
			}
			WriteByte(sign_type);
			WriteByte(sign_days);
			return true;
		}
		// END CS_SIGNINS END CMsgSignInDays
	}
}
