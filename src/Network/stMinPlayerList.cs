/*
 * Holds a change to a mining player list: a one-byte type whose TYPE codes are 1 to 3, a byte of
 * left fight times and a list of stMinPlayerListSub entries that starts empty.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 采集玩家列表
    // </sumary>  
    public class stMinPlayerList
    {
        public stMinPlayerList()
        {
        }

        // 类型
        public enum TYPE
        {
            TYPE_QUERY          = 0x01, // 查询
            TYPE_ADD            = 0x02, // 增加
            TYPE_DEL            = 0x03, // 删除
        };

        public byte ucType;
        public byte ucLeftFightTimes;
        
         public System.Collections.Generic.List<Network.stMinPlayerListSub> playerList = new System.Collections.Generic.List <Network.stMinPlayerListSub>(); 
    }
}
