/*
 * Holds a city generals operation: a one-byte type with TYPE codes 1 to 3, a byte count, and a
 * list of stOccupyCityGeneralsOptSub entries that starts empty and is not sized from ucAmount.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 占领城市武将操作
    // </sumary>  
    public class stOccupyCityGeneralsOpt
    {
        public stOccupyCityGeneralsOpt()
        {
        }

        public enum TYPE
        {
            TYPE_QUERY_CITY_GENERALS = 1,        // 查询城市武将列表
            TYPE_SET_CITY_GENERALS,              // 设置城市武将
            TYPE_QUIT_CITY_GENERALS,             // 主动退出城市武将
        };

        public byte ucType;
        public byte ucAmount;
        
         public System.Collections.Generic.List<Network.stOccupyCityGeneralsOptSub> roleList = new System.Collections.Generic.List <Network.stOccupyCityGeneralsOptSub>();
    }
}
