using UnityEngine;

namespace Network
{
    /// <summary>
    /// Corps resource operation; the meaning of each data field depends on ucActType.
    /// </summary>
    public class stCorpsResourceOpt
    {
        // 请求信息结构类型
        public enum TYPE
        {
            TYPE_BOSS_APPEAR	                = 1,    // BOSS出现                --服务器广播
            TYPE_QUERY_LEFT_INFO                = 2,    // 查询剩余时间、当前血量
            TYPE_FIGHT_BOSS                     = 3,    // 玩家出战讨伐BOSS

            TYPE_BOSS_DIE                       = 4,    // BOSS击杀                --服务器广播

            TYPE_FIGHT_PLAYER                   = 5,    // 玩家挑战军团BOSS
            TYPE_FIGHT_PLAYER_BATTLEING_ATTACK  = 6,    // 其他玩家正在出战        --服务器通知攻击方
            TYPE_FIGHT_PLAYER_BATTLEING_DEFENSE = 7,    // 有玩家挑战本军团BOSS    --服务器在挑战开始通知防守方

            TYPE_FIGHT_PLAYER_SUCCESS           = 8,    // 玩家挑战成功            --服务器向攻击方发起结算弹窗
            TYPE_FIGHT_PLAYER_FAIL              = 9,    // 玩家挑战失败            --服务器向攻击方发起结算弹窗

            /// <summary>
            /// A rejection sent before the fight, not a result that comes after it.
            /// </summary>
            TYPE_FIGHT_PLAYER_NO_SCORE          = 10,   // 无军团贡献，不可以向该玩家发起攻击  --服务器向挑战方拒绝发起战斗

            TYPE_FIGHT_PLAYER_SCORE_LOST        = 11,   // 积分不足                --服务器向攻击方发起结算弹窗

            TYPE_FIGHT_PLAYER_SAME_CORPS        = 12,   // 军团内不可以互相攻击        --服务器向攻击方拒绝发起战斗

            TYPE_FIGHT_BOSS_SUCCESS             = 13,   // 军团BOSS挑战胜利
        }

        /// <summary>
        /// Holds a TYPE code.
        /// </summary>
        public byte ucActType;         // TYPE
        /*
         * TYPE_BOSS_APPEAR
         *                  INT1    爆骨虫军团入侵ID
         *                  INT2    爆骨虫军团入侵需要等级
         *                  INT3    屠咒妖军团入侵ID
         *                  INT4    屠咒妖军团入侵需要等级
         *                  
         * TYPE_QUERY_LEFT_INFO/TYPE_FIGHT_BOSS/TYPE_BOSS_DIE
         *                  INT1    剩余时间 
         *                  INT2    当前血量 INT0/1(暴骨虫/屠咒妖)
         *                  INT3    玩家信息（请求消息有效，当前战斗玩家ID，获取玩家积分、排名信息）
         *                  INT4    战斗不可说
         */
        //TYPE_BOSS_APPEAR
        public long n64Data = 0;
        //TYPE_QUERY_LEFT_INFO
        // int1-> time;int2->boss life;int3->userid;
        public int nData2 = 0;
        /// <summary>
        /// For TYPE_QUERY_LEFT_INFO this holds the user ID noted above.
        /// </summary>
        public int nData3 = 0;
        // TYPE_FIGHT_BOSS
        // int1-> reserve;int2->main_general_amount;int3->reserve;
        public int nData4 = 0;
        // TYPE_FIGHT_PLAYER
        public int nData5 = 0;
    }
}
