/*
 * Holds a player's outgoing mail: a one-byte mail type, the recipient name, a title and the
 * content.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 玩家发送邮件请求协议
    // </sumary>  
    public class stMailSend
    {
        public stMailSend()
        {
        }

        public byte ucMailType;
        public string strRecvName;
        public string strTitle;
        public string strContent;
    }
}
