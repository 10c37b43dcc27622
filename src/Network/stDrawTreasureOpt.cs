/*
 * Carries a draw operation: a byte TYPE code from 0 to 2, an int total, and a stDrawTreasureInfo
 * holding the draw count, pool items and history items.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    public class stDrawTreasureOpt
    {
        public byte ucOperateType;
        public int nData;//钻石总值
        /// <summary>
        /// Created along with the object, so info is not null on a new instance.
        /// </summary>
        public stDrawTreasureInfo info = new stDrawTreasureInfo();

        public enum TYPE
        {
            MSG_DRAW = 0,//抽卡
            MSG_REFRESH = 1,//增加钻石刷新
            MSG_QUERY = 2,//查询
        }
    }

    public class stDrawTreasureInfo
    {
        /// <summary>
        /// List&lt;int&gt; does not enforce these caps, so any code adding to the lists must keep
        /// PoolItemsList at 12 or fewer items and HistoryItemsList at 10 or fewer.
        /// </summary>
        public const int EMONEY_DRAW_ITEM_CNT = 12;
        public const int EMONEY_DRAW_HISTORY_CNT = 10;

        public byte ucAlreadyDrawTimes;
        /// <summary>
        /// This byte count is kept apart from HistoryItemsList.Count and starts at 0.
        /// </summary>
        public byte ucHistoreyCnt = 0;
        public List<int> PoolItemsList = new List<int>();   //最大长度EMONEY_DRAW_ITEM_CNT
        public List<int> HistoryItemsList = new List<int>();//长度最大长度EMONEY_DRAW_HISTORY_CNT
    }
}
