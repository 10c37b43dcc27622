/*
 * Describes a coin purchase or chest operation: a TYPE code from 0 to 2, buy and chest counts, the
 * money gained and one data value.
 */
using UnityEngine;

namespace Network
{
    public class stCoinBuyOpt
    {
        public byte ucOperateType;
        /// <summary>
        /// This field is a short, not a byte, so counts up to 32767 fit.
        /// </summary>
        public short ucBuyTimes;
        public byte ucOpenChestTime;
        public int nGainMoney;
        public int nData;

        public enum TYPE
        {
            OPERATE_COIN_QUERY_BUY_TIMES		    = 0,
            OPERATE_COIN_BUY                        = 1,
            OPERATE_OPEN_CHEST                      = 2,
        }
    }
}
