/*
 * Holds a city occupation exchange: a one-byte type, an end-flag byte, city and index values,
 * fight counts and times, preferential occupation figures, two fixed three-slot arrays of 64-bit
 * generals IDs and a list of stOccupyCityOptSub entries. TYPE mixes request codes with the failure
 * codes of preferential occupation.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 城市占领操作请求
    // </sumary>  
    public class stOccupyCityOpt
    {
        public stOccupyCityOpt()
        {
        }

        /// <summary>
        /// Starts at 1: TYPE_OCCUPY_CITY_PREFER is 6, its three failure codes are 7 to 9, and
        /// TYPE_QUERY_DAMAGE_LIST is 10.
        /// </summary>
        public enum TYPE
        {
            TYPE_QUERY_CITY_DETAIL = 1,      // 查询城市详情
            TYPE_OCCUPY_CITY,               // 攻打城市
            TYPE_BUY_FIGHT_TIME,            // 购买攻打次数
            TYPE_CITY_GUARD_FOR_SELECT,     // 城市驻防待选择武将
            TYPE_CITY_GUARD,                // 城市驻防
            TYPE_OCCUPY_CITY_PREFER,        // 城市优惠占领
            TYPE_OCCUPY_CITY_PREFER_FAIL_TIME, // 优惠占领失败，次数已用完
            TYPE_OCCUPY_CITY_PREFER_FAIL_FORCE, // 优惠占领失败，战力比对手低
            TYPE_OCCUPY_CITY_PREFER_FAIL_CD, // 优惠占领失败，冷却时间未到
            TYPE_QUERY_DAMAGE_LIST,        // 查询武将伤害列表
        };

        // 消息是否结束
        public enum MSG_FLAG
        {
            MSG_FLAG_NOT_END    = 0x00,     // 协议未结束
            MSG_FLAG_IS_END,                // 协议完结
        };

        public byte ucType;
        public byte ucMsgEndFlag;
        public int nCityID;
        public int nIndex;
        public int nCDTime;
        public int nFightTimes;
        public int nFightBuyTimes;
        public int nPreferEMoney;               // 优惠占领元宝
        /// <summary>
        /// As a per-mille value, 1000 stands for the whole and 250 for a quarter.
        /// </summary>
        public int nLifePercent;                // 优惠占领生命千分比
        public int nPrefectPrizeFlag;
        public int nPrefectChangeGeneralsTime;
        public int nPreferBuyLifePer;
        
        public byte ucAmount;
           /// <summary>
           /// Each array is created with length 3 and zero-filled, giving slots 0 to 2.
           /// </summary>
           public long[] n64GeneralsID1 = new long[3];

           public long[] n64GeneralsID2 = new long[3];
        

          public System.Collections.Generic.List<Network.stOccupyCityOptSub> subList = new System.Collections.Generic.List <Network.stOccupyCityOptSub>();
        }

}
