/*
 * Builds a MSG_FUN_OPEN request whose only body field is the action type byte.
 */
namespace Network
{
	public class CMsgFunOpen : NetMsgBase
	{
		public CMsgFunOpen()
			: base()
		{
		}
		public CMsgFunOpen(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte ucActType)
		{
			if (Init((short)MSGID_TYPE.MSG_FUN_OPEN) == false) {
				return false;
			}
			WriteByte(ucActType);
			return true;
		}
		// END GC_FUNOPEN END CMsgFunOpen
	}
}
