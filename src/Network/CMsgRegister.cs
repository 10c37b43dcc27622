/*
 * Builds the MSG_REGISTER request: a type byte, role type and face ints, the name in a 16-length
 * WriteMultiByte field, then the login info via WriteString, both in NetDefine.PAGE_CODE.
 */
namespace Network
{
    public class CMsgRegister : NetMsgBase
    {
        public CMsgRegister()
            : base()
        {
        }
        public CMsgRegister(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte bType, int nRoleType, int nFace, string strName, string strLoginInfo)
        {
            if (Init((short)MSGID_TYPE.MSG_REGISTER) == false)
            {
                return false;
            }
            WriteByte(bType);
            WriteInt(nRoleType);
            WriteInt(nFace);
            WriteMultiByte(strName, 16, NetDefine.PAGE_CODE);
            WriteString(strLoginInfo, NetDefine.PAGE_CODE);
            return true;
        }
        // END GC_REGISTER END CMsgRegister
    }
}
