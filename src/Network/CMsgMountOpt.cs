/*
 * Builds an MSG_MOUNT request; when mountID is 0, only the action byte is sent.
 */
namespace Network
{
	public class CMsgMountOpt : NetMsgBase
	{
		public CMsgMountOpt ()
		{
		}
		public CMsgMountOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucActType, int mountID = 0, byte ucAmount = 1, byte ucMountState = 0)
		{
			if (!Init ((short)MSGID_TYPE.MSG_MOUNT)) {
				return false;
			}
			WriteByte (ucActType);
			// A nonzero mount id adds the amount byte, the id int and the state byte.
			if (mountID != 0) {
				WriteByte (ucAmount);
				WriteInt (mountID);
				WriteByte (ucMountState);
			}
			return true;
		}
	}
}
