/*
 * Builds a MSG_MAIL_OPT request with an action byte and one 64-bit value written after it.
 */
namespace Network
{
	public class CMsgMailOpt : NetMsgBase
	{
		public CMsgMailOpt()
			: base()
		{
		}
		public CMsgMailOpt(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte ucActType, long nDataAddition)
		{
			if (Init((short)MSGID_TYPE.MSG_MAIL_OPT) == false) {
				return false;
			}
			WriteByte(ucActType);
            WriteInt64(nDataAddition);
			return true;
		}
		// END GC_MAILACT END CMsgMailOpt
	}
}
