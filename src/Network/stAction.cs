/*
 * Carries one action code in ucAction plus two int data slots. TYPE lists the codes from 1 to 22,
 * with 10 left unassigned.
 */
using UnityEngine;

namespace Network
{
    public class stAction
    {
        /// <summary>
        /// ucAction is a byte and TYPE is int-backed, so a value must be cast to byte to store it
        /// and cast back to compare it. Every listed code fits below 256.
        /// </summary>
        public byte ucAction;
        public int nData;
        public int nDataAddition;

        /// <summary>
        /// The values are explicit and skip 10, so code should match on named members. It should
        /// not rely on their order or treat them as a contiguous index.
        /// </summary>
        public enum TYPE
        {
            ACT_QUERY_GENERALS_LIST					= 1,
            ACT_HEART_BEAT							= 2,
            ACT_QUERY_ITEM_LIST						= 3,
            ACT_QUERY_GENERALS_FRAGMENT_LIST		= 4,
            ACT_QUERY_SERVER_RUN_DAYS				= 5,
            ACT_LEAVE_BATTLE						= 6,
            ACT_CITY_TASK_PUBLISH_REFRESH			= 7,
            ACT_AUTO_BATTLE							= 8,
            ACT_QUERY_COMMON_TIMES					= 9,
            ACT_CLIENT								= 11,
            ACT_SET_RECV_BIG_WORLD_MSG              = 12,
            ACT_AWARD_ITEM_TYPE                     = 13,
            ACT_IN_BATTLE                           = 14,
            ACT_RECONNECT_TIMEOUT                   = 15,
            ACT_BEGIN_COMMON_PRIZE					= 16,
            // 城池守护增加生命百分比
            ACT_CITY_PREFECT_ADD_LIFE_PERCENT		= 17,

            // 军团战报名军团有最少预设武将数量
            ACT_MIN_PRESET_ITEM_TYPE                = 18,

            // 军团战获得军团积分
            ACT_CORPS_BATTLE_GAIN_SCORE             = 19,

            //战斗信息发送
            ACT_FIGHT_INFO                          = 20,
            //发送外挂行为
            ACT_CHEAT                               = 21,

            //当前在第几场战斗
            ACT_FIGHT_TIME                          = 22,
        }
    }
}
