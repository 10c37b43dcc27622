/*
 * Holds a revenge player list update: a type byte, a byte of left fight times and a list of
 * stMinRevengePlayerListSub entries that starts empty.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 采集玩家列表
    // </sumary>  
    public class stMinRevengePlayerList
    {
        public stMinRevengePlayerList()
        {
        }

        public byte ucType;	// 增加0/删除1
        public byte ucLeftFightTimes;
        
         public System.Collections.Generic.List<Network.stMinRevengePlayerListSub> minRevengePlayerList = new System.Collections.Generic.List <Network.stMinRevengePlayerListSub>();

    }
}
