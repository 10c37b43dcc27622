using UnityEngine;

namespace Network
{
    /// <summary>
    /// Guessing game operation; ucActType holds a TYPE code.
    /// </summary>
    public class stDrunkeryOpt
    {
        // 操作类型
        public enum TYPE
        {
            ACT_NORMAL   = 0,	// 资源阶段
            ACT_WIN      = 1,   // 成绩阶段
            ACT_REFRESH  = 2,	// 刷新伙伴
            ACT_AWARD    = 3,	// 完成任务，领取奖励
            ACT_AWARD_FIVE_WIN = 4,	// 连胜5次奖励
        }

        /// <summary>
        /// These codes are the values sent in ucData for ACT_WIN.
        /// </summary>
        public enum GUESS
        {
	        GEUSS_SAME						= 1,		// 结果与猜测相同
	        GEUSS_WIN						= 2,		// 结果为赢
	        GEUSS_FAIL						= 3,		// 结果为输
        }

        public byte ucActType;
        public byte  ucData;	// 类型为ACT_WIN：为玩家的猜测结果 GEUSS
    }
}
