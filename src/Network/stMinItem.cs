/*
 * Carries one page of collected-item entries as a list of stMinItemSub that starts empty, with an
 * end-flag byte whose FLAG codes are 0 and 1.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 采集物品信息
    // </sumary>  
    public class stMinItem
    {
        public stMinItem()
        {
        }

        // 是否结束
        public enum FLAG
        {
            FLAG_MSG_NOT_END = 0,       // 协议未结束
            FLAG_MSG_END = 1,           // 协议结束
        };

        public byte ucEndFlag;

        
           public System.Collections.Generic.List<Network.stMinItemSub> min_item_list = new System.Collections.Generic.List <Network.stMinItemSub>();
    }
}
