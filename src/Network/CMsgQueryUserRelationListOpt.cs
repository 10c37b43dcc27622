/*
 * Builds a MSG_QUERY_USER_RELATION request with one operation byte as its body; Create returns
 * false if Init fails.
 */
namespace Network
{
    public class CMsgQueryUserRelationListOpt : NetMsgBase
    {
        public CMsgQueryUserRelationListOpt()
            : base()
        {
        }
        public CMsgQueryUserRelationListOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucOperate)
        {
            if (Init((short)MSGID_TYPE.MSG_QUERY_USER_RELATION) == false)
            {
                return false;
            }
            WriteByte(ucOperate);
            return true;
        }
        // END GC_QUERY_USER_RELATION_LIST_OPT END CMsgQueryUserRelationListOpt
    }
}
