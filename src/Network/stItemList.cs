/*
 * Carries one page of an item list: an extra integer, an end-flag byte whose FLAG codes are 0 and
 * 1, and stItemListSub entries in a list that starts empty.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 物品列表请求协议
    // </sumary>  
    public class stItemList
    {
        public stItemList()
        {
        }

        // 是否结束
        public enum FLAG
        {
            FLAG_MSG_NOT_END = 0,       // 协议未结束
            FLAG_MSG_END = 1,           // 协议结束
        };

        public int nDataAddition;
        public byte ucEndFlag;


          public System.Collections.Generic.List<Network.stItemListSub> lstList = new System.Collections.Generic.List <Network.stItemListSub>();
  
    }
}
