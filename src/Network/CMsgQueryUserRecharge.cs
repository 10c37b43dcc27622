/*
 * Builds a body-less request whose type is the literal 1433 passed to Init, not an MSGID_TYPE
 * member.
 */
namespace Network
{
    public class CMsgQueryUserRecharge : NetMsgBase
    {
        public CMsgQueryUserRecharge()
            : base()
        {
        }
        public CMsgQueryUserRecharge(NetPacket m)
            : base(m)
        {
        }
        public bool Create()
        {
            if (Init(1433) == false)
            {
                return false;
            }
            return true;
        }
        // END GC_RECHARGE_USER END CMsgQueryUserRecharge
    }
}
