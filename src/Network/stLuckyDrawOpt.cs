/*
 * Holds a lucky draw exchange: an integer draw type whose DRAW_TYPE codes are 0 to 2, an integer
 * nTime and a list of stLuckyDrawSub entries that starts empty.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 抽奖请求
    // </sumary>  
    public class stLuckyDrawOpt
    {
        public stLuckyDrawOpt()
        {
        }

        public enum DRAW_TYPE
        {
            LUCKY_DRAW_TYPE_VALUE_FRAGMENT      = 0,    // 碎片
            LUCKY_DRAW_TYPE_VALUE_NEW           = 1,        // 新秀
            LUCKY_DRAW_TYPE_VALUE_COMMON        = 2,        // 普通
        };

        public int nLuckyDrawType;
        public int nTime;
        public System.Collections.Generic.List< Network.stLuckyDrawSub > lstList = new System.Collections.Generic.List <Network.stLuckyDrawSub>();
    }
}
