/*
 * Builds an MSG_QUERY_GENERALS_ATTR request: the user id and the role id as longs, then the
 * duplicate type as an int.
 */
namespace Network
{
	public class CMsgQueryGeneralsAttr : NetMsgBase
	{
		public CMsgQueryGeneralsAttr ()
		{
		}
		public CMsgQueryGeneralsAttr (NetPacket m) : base (m)
		{
		}
		public bool Create (long nUserID, long nRoleID, int nDuplicateType)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_GENERALS_ATTR)) {
				return false;
			}
			WriteInt64 (nUserID);
			WriteInt64 (nRoleID);
			WriteInt (nDuplicateType);
			return true;
		}
	}
}
