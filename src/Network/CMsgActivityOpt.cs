/*
 * Builds a MSG_ACTIVITY_OPT request carrying a type byte, an activity type ID and a count, written
 * in that order once Init succeeds; Create returns false if Init fails.
 */
namespace Network
{
	public class CMsgActivityOpt : NetMsgBase
	{
		public CMsgActivityOpt()
			: base()
		{
		}
		public CMsgActivityOpt(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte nType, int nActiveTypeID, int nTimes)
		{
			if (Init((short)MSGID_TYPE.MSG_ACTIVITY_OPT) == false) {
				return false;
			}
			WriteByte(nType);
			WriteInt(nActiveTypeID);
			WriteInt(nTimes);
			return true;
		}
		// END GC_ACTIVITY_OPT END CMsgActivityOpt
	}
}
