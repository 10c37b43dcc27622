/*
 * Builds a MSG_LEAGUE request with an operation byte, a 64-bit value and an int; the last two
 * default to 0.
 */
namespace Network
{
	public class CMsgLeague : NetMsgBase
	{
		public CMsgLeague()
			: base()
		{
		}
		public CMsgLeague(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte ucOperate, long lData = 0, int nData = 0)
		{
			if (Init((short)MSGID_TYPE.MSG_LEAGUE) == false) {
				return false;
			}
			WriteByte(ucOperate);
			WriteInt64(lData);
			WriteInt(nData);
			return true;
		}
		// END GC_OPT_LEAGUE END CMsgLeague
	}
}
