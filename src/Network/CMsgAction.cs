/*
 * Builds the client's generic action request. Create starts a MSG_ACTION message, then appends an
 * action code byte and two 32-bit values in that order. If Init fails, Create returns false with
 * nothing appended.
 */
namespace Network
{
    public class CMsgAction : NetMsgBase
    {
        public CMsgAction()
            : base()
        {
        }
        public CMsgAction(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucAction, int nData, int nDataAdd)
        {
            if (Init((short)MSGID_TYPE.MSG_ACTION) == false)
            {
                return false;
            }
            WriteByte(ucAction);
            WriteInt(nData);
            WriteInt(nDataAdd);
            return true;
        }
        // END GC_ACTION END CMsgAction
    }
}
