/*
 * Carries one page of a mail list: an extra integer, an end-flag byte whose FLAG codes are 0 and
 * 1, and stMailListSub entries in a list that starts empty.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 邮件列表请求协议
    // </sumary>  
    public class stMailList
    {
        public stMailList()
        {
        }

        // 是否结束
        public enum FLAG
        {
            FLAG_MSG_NOT_END = 0,       // 协议未结束
            FLAG_MSG_END = 1,           // 协议结束
        };

        public int nDataAddition;

        // 是否结束
        public byte ucEndFlag;

        
            public System.Collections.Generic.List<Network.stMailListSub> lstList = new System.Collections.Generic.List <Network.stMailListSub>();
    }
}
