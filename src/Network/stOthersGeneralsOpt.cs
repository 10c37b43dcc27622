/*
 * Holds a query about another player: a one-byte act type whose TYPE codes run 0 to 3 in
 * declaration order, a 64-bit account ID and a 64-bit extra value.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 查询其他玩家的将领操作
    // </sumary>  
    public class stOthersGeneralsOpt
    {
        public stOthersGeneralsOpt()
        {
        }

        public enum TYPE
        {
            // 查询其他玩家的将领信息
            QUERY_DISPLAY_GENERALS = 0x00,

            // 查询其他玩家信息
            QUERY_DISPLAY_PLAYER ,

            // 查询其他玩家的物品信息

             QUERY_DISPLAY_ITEM ,

            // 查询其他玩家简单信息

            QUERY_DISPLAY_SIMPLE_PLAYER,
        };
        public byte ucActType;
        public long n64AccountID;
        public long n64Data;
    }
}
