/*
 * Holds a batch item operation: a one-byte act type with TYPE codes 0 to 4, one 64-bit value and a
 * map from 64-bit item ID to an integer.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 批量操作请求
    // </sumary>  
    public class stItemBatchOpt
    {
        public stItemBatchOpt()
        {
        }

        public enum TYPE
        {
            ACT_TYPE_SELL = 0,      // 出售
            ACT_TYPE_DISASSEMBLY,   // 批量分解
            ACT_TYPE_EXP_STRENGTH,  // 批量进阶
            ACT_TYPE_EQUIP,         // 批量装备
            ACT_TYPE_UN_EQUIP,      // 批量卸下
        };

        public byte ucActType;
        public long nActData;
        /// <summary>
        /// Keys are unique: Add with an item ID that is already present throws, while the indexer
        /// replaces the earlier value.
        /// </summary>
        public System.Collections.Generic.Dictionary<long, int> itemIDList = new System.Collections.Generic.Dictionary<long, int>();
    }
}
