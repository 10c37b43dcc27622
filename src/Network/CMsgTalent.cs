/*
 * Builds an MSG_TALENT request: the action byte, the role id long and two ints. Every field except
 * the action defaults to 0.
 */
namespace Network
{
	public class CMsgTalent : NetMsgBase
	{
		public CMsgTalent ()
		{
		}
		public CMsgTalent (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, long nRoleID = 0L, int nData1 = 0, int nData2 = 0)
		{
			if (!Init ((short)MSGID_TYPE.MSG_TALENT)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt64 (nRoleID);
			WriteInt (nData1);
			WriteInt (nData2);
			return true;
		}
	}
}
