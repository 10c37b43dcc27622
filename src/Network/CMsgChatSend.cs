/*
 * Builds a MSG_CHATSEND chat message: a channel byte, the player name in a 16-length field, then
 * the chat text, both encoded with NetDefine.PAGE_CODE.
 */
namespace Network
{
    public class CMsgChatSend : NetMsgBase
    {
        public CMsgChatSend()
            : base()
        {
        }
        public CMsgChatSend(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucChannel, string strPlayerName, string strChat)
        {
            if (Init((short)MSGID_TYPE.MSG_CHATSEND) == false)
            {
                return false;
            }
            WriteByte(ucChannel);
            WriteMultiByte(strPlayerName, 16, NetDefine.PAGE_CODE);
            // The chat text uses WriteString with no length argument, unlike the name.
            WriteString(strChat, NetDefine.PAGE_CODE);
            return true;
        }
        // END GC_CHAT_SEND END CMsgChatSend
    }
}
