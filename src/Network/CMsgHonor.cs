/*
 * Builds an MSG_HONOR request: the action byte, then six ints in argument order. All six must be
 * supplied, since none has a default.
 */
namespace Network
{
	public class CMsgHonor : NetMsgBase
	{
		public CMsgHonor ()
		{
		}
		public CMsgHonor (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nData, int nData2, int nData3, int nData4, int nData5, int nData6)
		{
			if (!Init ((short)MSGID_TYPE.MSG_HONOR)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt (nData);
			WriteInt (nData2);
			WriteInt (nData3);
			WriteInt (nData4);
			WriteInt (nData5);
			WriteInt (nData6);
			return true;
		}
	}
}
