/*
 * Holds the players on one map: a map ID and a list of stMapPlayerListSub entries that starts
 * empty; STATE names codes 0 and 1.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 地图玩家列表
    // </sumary>  
    public class stMapPlayerList
    {
        public stMapPlayerList()
        {
        }

        // 状态
        public enum STATE
        {
            MAP_PLAYER_STATE_NONE   = 0x00, // 无状态
            MAP_PLAYER_STATE_MINMING,       // 采矿中
        };

        public int nMapID;
        
            public System.Collections.Generic.List<Network.stMapPlayerListSub> lstList = new System.Collections.Generic.List <Network.stMapPlayerListSub>();   
    }
}
