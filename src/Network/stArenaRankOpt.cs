/*
 * Describes an arena operation. TYPE numbers each operation from 0 to 12, and the fields carry a
 * target user, a rank, a three-general lineup and one data value.
 */
using UnityEngine;

namespace Network
{
    public class stArenaRankOpt
    {
        // 竞技场操作消息类型
        public enum TYPE
        {
            ACT_TYPE_QUERY           = 0,	// 客户端请求竞技场玩家列表，消息体为SCPKG_ARENA_RANK  
            ACT_TYPE_BUY             = 1,	// 购买挑战次数成功后，客户端请求购买,包体为请求本次消息的SCPKG_ARENA_RANK_OPT
            ACT_TYPE_FIGHT           = 2,	// 开始战斗,消息体为SCPKG_ARENA_READY
            ACT_TYPE_RANK_ERROR      = 3,	// 战斗胜利后，但排名已改变
            ACT_TYPE_QUERY_REC       = 4,	// 客户端请求战报信息
            ACT_TYPE_WIN             = 5,	// 战斗胜利后进行结算
            ACT_TYPE_FAIL			 = 6,	// 战斗失败
            ACT_TYPE_REFRESH		 = 7,	// 花钱刷新
            ACT_TYPE_UPDATE_RANK	 = 8,	// 通知排名改变
            ACT_TYPE_QUERY_OTHER_INFO = 9,	// 请求查询他人数据
            ACT_TYPE_DRAW_ACH_PRIZE  = 10,	// 领取成就奖励
            ACT_TYPE_DRAW_DAYILY_PRIZE = 11,// 领取每日奖励
            ACT_TYPE_DRAW_DAYILY_PRIZE_ONE_KEY = 12,// 一键领取每日奖励
        }

        /// <summary>
        /// ucActType is a byte, so a TYPE member needs a cast in either direction.
        /// </summary>
        public byte ucActType;
        public long n64UserID;
        public int nRank;
        /// <summary>
        /// The array is created with three slots, each starting at 0, so a lineup of fewer generals
        /// leaves zeros in the unused slots.
        /// </summary>
        public long[] n64GeneralsIDs = new long[3];
        public int nData;
    }
}
