/*
 * Builds an MSG_COMMON_FUNUSER request; Create writes nothing after Init and returns false only
 * when Init fails.
 */
namespace Network
{
	public class CMsgCommonFunUser : NetMsgBase
	{
		public CMsgCommonFunUser ()
		{
		}
		public CMsgCommonFunUser (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_COMMON_FUNUSER)) {
				return false;
			}
			return true;
		}
	}
}
