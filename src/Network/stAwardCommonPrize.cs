/*
 * Carries a prize grant: an award type, the prize entries, a byte amount that is capped at 255 and
 * not linked to the list's Count, and a byte check flag with the values 0 and 1.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    public class stAwardCommonPrize
    {
        // 防沉迷检查标志
        public enum CHECK
        {
            WALLOW_CHECK_NONE   = 0,
            WALLOW_CHECK_NEED   = 1,
        }

        public byte ucWallowCheck;
        public int nAwardType;
        public byte ucAmount;
        public List<stAwardCommonPrizeSub> lstAwardPrize = new List<stAwardCommonPrizeSub>();
    }
}
