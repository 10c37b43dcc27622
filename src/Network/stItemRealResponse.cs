/*
 * Carries a refine result: an item ID, an integer amount and a list of stItemRealResponseSub
 * entries that starts empty and is not sized from nAmount.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 装备洗练反馈
    // </sumary>  
    public class stItemRealResponse
    {
        public stItemRealResponse()
        {
        }

        public long nItemID;
        public int nAmount;
        
        public System.Collections.Generic.List< Network.stItemRealResponseSub > subList = new System.Collections.Generic.List <Network.stItemRealResponseSub>();
    }
}
