/*
 * Builds the MSG_LOGIN request: the peer IP as an int, a type byte, then the login info string
 * encoded with NetDefine.PAGE_CODE. Create returns false if Init fails.
 */
namespace Network
{
    public class CMsgLogin : NetMsgBase
    {
        public CMsgLogin()
            : base()
        {
        }
        public CMsgLogin(NetPacket m)
            : base(m)
        {
        }
        public bool Create(int nPeerIP, byte bType, string strLoginInfo)
        {
            if (Init((short)MSGID_TYPE.MSG_LOGIN) == false)
            {
                return false;
            }
            WriteInt(nPeerIP);
            WriteByte(bType);
            WriteString(strLoginInfo, NetDefine.PAGE_CODE);
            return true;
        }
        // END GC_LOGIN END CMsgLogin
    }
}
