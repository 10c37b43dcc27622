using System.Runtime.CompilerServices;


namespace Network
{
    /// <summary>
    /// Corps boss operation; the meaning of each nData field depends on ucType.
    /// </summary>
    public class stCorpBossOpt
    {
        public enum OPT_TYPE
        {
            TYPE_BOSS_APPEAR	                    = 1,    // BOSS出现
            TYPE_QUERY_LEFT_INFO                    = 2,    // 请求查询剩余时间、当前血量
            TYPE_QUERY_DAMAGE_LIST                  = 3,    // 请求查询BOSS排行榜
            TYPE_FIGHT_BOSS                         = 4,    // 请求出战讨伐BOSS
            TYPE_MONEY_EXCITE                       = 5,    // 鼓舞
            TYPE_EMONEY_EXCITE                      = 6,    // 钻石鼓舞
            TYPE_QUERY_EXCITE_ADDITION              = 7,    // 鼓舞增加属性
            TYPE_BOSS_DIE                           = 8,    // BOSS击杀
            TYPE_MONEY_EXCITE_FAIL                  = 9,    // 军团军资鼓舞不足
        }

        public byte ucType;         // OPT_TYPE

        // TYPE_BOSS_APPEAR:            int nBossID；
        public int nData1 = 0;
        // TYPE_QUERY_LEFT_INFO:        int nLeftTime; int nBossLife;
        public int nData2 = 0;
        /// <summary>
        /// Also used by TYPE_QUERY_LEFT_INFO for the boss life noted above.
        /// </summary>
        public int nData3 = 0;
        // TYPE_QUERY_DAMAGE_LIST:      int nGroupType;
        // TYPE_FIGHT_BOSS:             int nGeneralAmount;
        public int nData4 = 0;
        // TYPE_EXCITE:                 int nExciteAmount;
        public int nData5 = 0;
    }
}
