/*
 * Builds MSG_STRENGTH_OPT requests through two overloads: one sends only the operation byte, the
 * other adds a second data byte after it.
 */
namespace Network
{
    public class CMsgStrengthOpt : NetMsgBase
    {
        public CMsgStrengthOpt()
            : base()
        {
        }
        public CMsgStrengthOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucOperate)
        {
            if (Init((short)MSGID_TYPE.MSG_STRENGTH_OPT) == false)
            {
                return false;
            }
            WriteByte(ucOperate);
            return true;
        }
		
		/// <summary>
		/// Use this form when the operation needs ucData1; the one-byte form sends a shorter body.
		/// </summary>
		public bool Create(byte ucOperate, byte ucData1)
        {
            if (Init((short)MSGID_TYPE.MSG_STRENGTH_OPT) == false)
            {
                return false;
            }
            WriteByte(ucOperate);
			WriteByte(ucData1);
            return true;
        }
        // END GC_STRENGTH_OPT END CMsgStrengthOpt
    }
}
