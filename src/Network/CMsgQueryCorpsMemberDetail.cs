/*
 * Builds an MSG_QUERY_CORPS_MEMBER_DETAIL request of an operation byte followed by the corps id as
 * a long.
 */
namespace Network
{
	public class CMsgQueryCorpsMemberDetail : NetMsgBase
	{
		public CMsgQueryCorpsMemberDetail ()
		{
		}
		public CMsgQueryCorpsMemberDetail (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucOperate, long nCorpsID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_CORPS_MEMBER_DETAIL)) {
				return false;
			}
			WriteByte (ucOperate);
			WriteInt64 (nCorpsID);
			return true;
		}
	}
}
