/*
 * Holds an item compose request: a one-byte act type with ACT_TYPE codes 0 to 2, a target item
 * type, a one-byte ucBless, three more item type IDs and a list of 64-bit values that starts
 * empty.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 物品合成
    // </sumary>  
    public class stItemTypeCompose
    {
        public stItemTypeCompose()
        {
        }

        public enum ACT_TYPE
        {
            ACT_TYPE_ITEM_COMPOSE = 0,      // 物品合成
            ACT_TYPE_SUIT_COMPOSE,          // 五行套装合成
            ACT_TYPE_ITEM_FRAGMENT_COMPOSE, // 碎片合成
        };

        public byte ucActType;
        public int nTargetItemTypeID;
        public byte ucBless;
        public int bookItemTypeID;
        public int nBackItemTypeID1;
        public int nBackItemTypeID2;

        
            public System.Collections.Generic.List<long> lstList = new System.Collections.Generic.List <long>();
    }
}
