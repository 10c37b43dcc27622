/*
 * Builds a MSG_USER_RELATION_OPT request: operation and relation type bytes, the target name in a
 * 16-length field, the 64-bit target user ID, then three constant zero ints.
 */
namespace Network
{
	public class CMsgUserRelationOpt : NetMsgBase
	{
		public CMsgUserRelationOpt()
			: base()
		{
		}
		public CMsgUserRelationOpt(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte ucOperate, byte ucRelationType, string strTargetName, long targetUserID)
		{
			if (Init((short)MSGID_TYPE.MSG_USER_RELATION_OPT) == false) {
				return false;
			}
			WriteByte(ucOperate);
			WriteByte(ucRelationType);
			WriteMultiByte(strTargetName, 16, NetDefine.PAGE_CODE);
			WriteInt64(targetUserID);
			WriteInt(0);
			WriteInt(0);
			WriteInt(0);
			return true;
		}
		// END GC_USER_RELATION_OPT END CMsgUserRelationOpt
	}
}
