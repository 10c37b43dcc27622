/*
 * Builds a MSG_CHANGE_NAME request with an action byte, a data byte and the new name.
 */
namespace Network
{
    public class CMsgChangeNameOpt : NetMsgBase
    {
        public CMsgChangeNameOpt()
            : base()
        {
        }
        public CMsgChangeNameOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucAction, byte ucData, string strName)
        {
            if (Init((short)MSGID_TYPE.MSG_CHANGE_NAME) == false)
            {
                return false;
            }
            WriteByte(ucAction);
			WriteByte(ucData);
            // The name is written with WriteMultiByte, using 16 as the field length and
            // NetDefine.PAGE_CODE as the encoding.
            WriteMultiByte(strName, 16, NetDefine.PAGE_CODE);
            return true;
        }
        // END GC_CHANGENAME END CMsgChangeNameOpt
    }
}
