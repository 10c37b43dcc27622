/*
 * Holds a gold-heart upgrade request: a one-byte action, two integers, and two integer lists,
 * bombList and expList, each created empty with every instance.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 金心升级操作请求
    // </sumary>  
    public class stGoldHeart
    {
        public stGoldHeart()
        {
        }

        public enum TYPE
        {
            /// <summary>
            /// ACT_UPLEVEL_BY_ITEM is set to 1, so ACT_UPLEVEL_BY_EMONEY follows as 2 and 0 matches
            /// no member.
            /// </summary>
            ACT_UPLEVEL_BY_ITEM = 0x01,  // 物品升级
            ACT_UPLEVEL_BY_EMONEY,      // 元宝升级
        };

        public byte ucAction;
        public int nData;
		 public System.Collections.Generic.List <int> bombList = new System.Collections.Generic.List <int>();
        public System.Collections.Generic.List<int> expList = new System.Collections.Generic.List<int>();
        public int nExData;
        
       
    }
}
