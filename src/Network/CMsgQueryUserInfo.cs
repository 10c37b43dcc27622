/*
 * Builds a MSG_QUERY_USER_INFO lookup by name. The target name is the whole body, written with
 * WriteMultiByte using 16 as the length and NetDefine.PAGE_CODE.
 */
namespace Network
{
    public class CMsgQueryUserInfo : NetMsgBase
    {
        public CMsgQueryUserInfo()
            : base()
        {
        }
        public CMsgQueryUserInfo(NetPacket m)
            : base(m)
        {
        }
        public bool Create(string strTargetName)
        {
            if (Init((short)MSGID_TYPE.MSG_QUERY_USER_INFO) == false)
            {
                return false;
            }
            WriteMultiByte(strTargetName, 16, NetDefine.PAGE_CODE);
            return true;
        }
        // END GC_QUERY_USER_INFO END CMsgQueryUserInfo
    }
}
