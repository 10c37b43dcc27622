/*
 * Builds an MSG_USER_GET_BACK_AWARD_OPT request of an action byte followed by the nFunOpenID int.
 */
namespace Network
{
	public class CMsgGetBackAwardOpt : NetMsgBase
	{
		public CMsgGetBackAwardOpt ()
		{
		}
		public CMsgGetBackAwardOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nFunOpenID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_USER_GET_BACK_AWARD_OPT)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt (nFunOpenID);
			return true;
		}
	}
}
