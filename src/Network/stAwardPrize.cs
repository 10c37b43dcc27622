/*
 * Carries a batch of prize entries with a prize type, a condition, a star count and an end flag.
 * FLAG gives 0 for not-end and 1 for end, and TYPE gives the prize kinds.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    public class stAwardPrize
    {
        // 终止标识
        public enum FLAG
        {
            FLAG_MSG_NOT_END = 0,
            FLAG_MSG_END     = 1,
        }
        // 奖励类型
        public enum TYPE
        {
            TYPE_SINGLE_DUPLICATE_PRIZE = 1,		// 战术技能产生的奖励金币,消息体为上一次战斗的加成值(int)
            TYPE_USE_ITEM_PRIZE			= 2,		// 使用金币购买道具------------使用c级道具
        }

        public byte ucType;
        public int nCondition;
        public int nStar;
        /// <summary>
        /// This is a byte, so it must be cast when compared with FLAG members.
        /// </summary>
        public byte ucEndFlag;
        public List<stAwardPrizeSub> lstAwardPrize = new List<stAwardPrizeSub>();
    }
}
