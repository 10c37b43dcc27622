/*
 * Builds an MSG_DRUNKERY_OPT request of two bytes: the action type, then ucTime.
 */
namespace Network
{
	public class CMsgDrunkeryOpt : NetMsgBase
	{
		public CMsgDrunkeryOpt ()
		{
		}
		public CMsgDrunkeryOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucActType, byte ucTime)
		{
			if (!Init ((short)MSGID_TYPE.MSG_DRUNKERY_OPT)) {
				return false;
			}
			WriteByte (ucActType);
			WriteByte (ucTime);
			return true;
		}
	}
}
