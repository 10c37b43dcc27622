// 军团战信息
using UnityEngine;

namespace Network
{
    /// <summary>
    /// Corps battle message; the meaning of each nData field depends on ucType, as listed in the
    /// comment above.
    /// </summary>
    public class stCorpsBattle
    {
        // 请求信息结构类型
        public enum TYPE
        {
            TYPE_JOIN_BATTLE        = 1,	//玩家进入军团战
            TYPE_FIGHT              = 2,	//玩家向某个连队挑战
            TYPE_FIGHT_FAIL         = 3,    // 连队战斗失败
            TYPE_SET_FLAG           = 4,    // 通知客户端大本营需要弹出设置战旗操作界面
            TYPE_SET_OCCUPY_FLAG    = 5,    // 通知占有方
        }

        public byte ucType; // 请求信息结构类型 SCPKG_CORPS_BATTLE_TYPE

        /*
         * TYPE_JOIN_BATTLE
         *              INt1    玩家地图ID
         *              INT2    玩家位置X
         *              INT3    玩家位置Y
         * 
         * TYPE_FIGHT
         *              INT1    连队ID
         * 
         * TYPE_FIGHT_FAIL
         *              INT1    城池ID
         *              INT2    塔ID
         *              INT3    塔上战斗形式
         *              N64[]   防守方上场武将
         *              
         * TYPE_SET_FLAG
         *              INT1    城池ID
         *              INT2    省份ID
         */

        public int nData1;
        /// <summary>
        /// For TYPE_JOIN_BATTLE this holds position X; for TYPE_FIGHT_FAIL it holds the tower ID.
        /// </summary>
        public int nData2;
        public int nData3;
        /// <summary>
        /// Three fixed slots for the defending generals when the type is TYPE_FIGHT_FAIL.
        /// </summary>
        public long[] n64GeneralsID = new long[3];
    }
}
