/*
 * Builds MSG_GENERALS_OPT requests through four Create overloads that share the message type but
 * differ in layout. Each starts with the action byte and returns false if Init fails.
 */
namespace Network
{
    public class CMsgRoleOpt : NetMsgBase
    {
        public CMsgRoleOpt()
            : base()
        {
        }
        public CMsgRoleOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucAction, long nRoleID, long nData)
        {
            if (Init((short)MSGID_TYPE.MSG_GENERALS_OPT) == false)
            {
                return false;
            }
            WriteByte(ucAction);
            WriteInt64(nRoleID);
            WriteInt64(nData);
            return true;
        }
        /// <summary>
        /// Same as the three-argument form, with nDataAdd appended as a trailing int.
        /// </summary>
        public bool Create(byte ucAction, long nRoleID, long nData, int nDataAdd)
        {
            if (Init((short)MSGID_TYPE.MSG_GENERALS_OPT) == false)
            {
                return false;
            }
            WriteByte(ucAction);
            WriteInt64(nRoleID);
            WriteInt64(nData);
            WriteInt(nDataAdd);
            return true;
        }
        /// <summary>
        /// Sends a zero 64-bit role ID, then nPhalanxType and a zero int, so the fields after the
        /// action byte have the same widths as the role-ID-only form.
        /// </summary>
        public bool Create(byte ucAction, int nPhalanxType)
        {
            if (Init((short)MSGID_TYPE.MSG_GENERALS_OPT) == false)
            {
                return false;
            }
            WriteByte(ucAction);
            WriteInt64(0);
            WriteInt(nPhalanxType);
            WriteInt(0);
            return true;
        }
        /// <summary>
        /// After the role ID, two zero ints take the place that nData fills in the three-argument
        /// form.
        /// </summary>
        public bool Create(byte ucAction, long nRoleID) 
        {
            if (Init((short)MSGID_TYPE.MSG_GENERALS_OPT) == false)
            {
                return false;
            }
            WriteByte(ucAction);
            WriteInt64(nRoleID);
			WriteInt(0);
			WriteInt(0);
            return true;
        }
        // END GC_ROLEOPT END CMsgRoleOpt
    }
}
