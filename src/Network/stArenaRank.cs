/*
 * Holds one player's arena state: current and highest rank, prize flags, daily score, cooldown
 * time, challenge counters and a list of opponents.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    public class stArenaRank
    {
        public long n64UserID;              // 虚拟ID
        public int  nHighestRank;			// 历史最高排名
        public int  nAchPrizeRank;			// 成就奖领取情况
        public int  nDailyScore;            // 今日累计积分
        public int  nDailyScorePrizeFlag;	// 每日积分奖励领取情况
        public int  nRank;					// 玩家当前排名
        public int  nForce;					// 类型：随机匹配模式下代表战斗力
        public int  nCDTime;				// 距有次数可用的时间
        /// <summary>
        /// The use and buy counts are 16-bit shorts, so each tops out at 32767.
        /// </summary>
        public short  usArenaUseTimes;      // 已挑战次数
        public short usArenaBuyTimes;       // 已购买次数
        public List<stPlayerInfoSub> playerList = new List<stPlayerInfoSub>();	// 挑战该玩家信息
    }
}
