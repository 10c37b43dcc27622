/*
 * Describes a boss operation: a byte code from TYPE (values 1 to 7), three generic int data slots
 * and a three-general lineup.
 */
namespace Network
{
    public class stBossOpt
    {
        // BOSS模块操作类型
        public enum TYPE
        {
            TYPE_QUERY_FIGHT_TIMES		= 1,	// 查询挑战次数
            TYPE_QUERY_DETAIL_DAMAGE	= 2,	// 查询个人输出伤害详情
            TYPE_QUERY_DAMAGE_LIST		= 3,	// 查询个人输出伤害排行
            TYPE_FIGHT_BOSS				= 4,	// 挑战boss
            TYPE_BOSS_OVER				= 5,	// BOSS消亡，结算奖励
            TYPE_BOSS_EXCITE			= 6,	// 鼓舞操作
            TYPE_BOSS_BUY_FIGHT_TIMES	= 7,	// 购买挑战次数
        }

        public byte ucType;
        public int nData1;
        public int nData2;
        public int nData3;
        /// <summary>
        /// The array is created with three 64-bit slots, all 0 until filled.
        /// </summary>
        public long[] n64GeneralsID = new long[3];
    }
}
