/*
 * Holds an equipment wash operation: a one-byte act type, an item ID, five stat values, five
 * matching random values and an integer wash state.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 装备洗练操作请求
    // </sumary>  
    public class stItemWashOpt
    {
        public stItemWashOpt()
        {
        }

        /// <summary>
        /// Starts at 1: ACT_TYPE_WASH_QUERY is 1 and ACT_TYPE_WASH_CANCEL is 5, so 0 matches no
        /// member.
        /// </summary>
        public enum TYPE
        {
            ACT_TYPE_WASH_QUERY = 1,            // 查询装备当前洗练状态
            ACT_TYPE_WASH_ONE,                  // 单次洗练
            ACT_TYPE_WASH_TEN,                  // 连续10次洗练
            ACT_TYPE_WASH_OK,                   // 确认本次洗练
            ACT_TYPE_WASH_CANCEL,               // 放弃本次洗练
        };

        public byte ucActType;
        public long nItemID;
        
        public int nLife;
        public int nPhysicalAttack;
        public int nPhysicalDefense;
        public int nMagicAttack;
        public int nMagicDefense;
        /// <summary>
        /// The five Random fields follow the same order as the five stat fields above them.
        /// </summary>
        public int nLifeRandom;
        public int nPhysicalAttackRandom;
        public int nPhysicalDefenseRandom;
        public int nMagicAttackRandom;
        public int nMagicDefenseRandom;

        public int nWashState;
    }
}
