/*
 * Holds a mine occupation exchange: a one-byte act type, a 64-bit value, an item type ID and an
 * amount; TYPE gives explicit codes 0 to 9.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 采矿占领操作
    // </sumary>  
    public class stMinOccupyOpt
    {
        public stMinOccupyOpt()
        {
        }

        public enum TYPE
        {
            /// <summary>
            /// Codes are set explicitly, so reordering members keeps their values; 0 to 2 cover
            /// preparing and ongoing battle, and 3 onward are results or refusals.
            /// </summary>
            ACT_MIN_ATTACK                  = 0,	// 采矿准备战斗
            ACT_MIN_ATTACK_BATTLEING_ATTACK = 1,    // 采矿战斗中-攻击方
            ACT_MIN_ATTACK_BATTLEING_DEFENSE= 2,    // 采矿战斗中-防守方
            ACT_MIN_ATTACK_SUCCESS          = 3,    // 攻矿成功
            ACT_MIN_ATTACK_FAIL             = 4,    // 攻矿失败
            ACT_MIN_ATTACK_NO_IN_MAP        = 5,    // 玩家不在地图中
            ACT_MIN_ATTACK_NO_PASSIVE_TIMES = 6,    // 被挑战的次数过多
            ACT_MIN_ATTACK_NO_ITEM_TYPE     = 7,    // 已经不是该物品的占领者
            ACT_MIN_ATTACK_ED               = 8,    // 已被别人攻击
            ACT_MIN_ATTACK_SAME_CORPS       = 9,    // 同一军团
        };

        public byte ucActType;
        public long n64Data;
        public int nItemTypeID;
        public int nAmount;
    }
}
