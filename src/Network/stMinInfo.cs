using UnityEngine;
namespace Network
{
    // <summary>
    // 采集信息
    // </sumary>  
    public class stMinInfo
    {
        public stMinInfo()
        {
        }

        public int nMinTime;						// 采矿时间
        public int nStartTime;						// 采矿开始时间戳
        public int nEndTime;						// 采矿结束时间戳
        /// <summary>
        /// An int multiplier for the time reward.
        /// </summary>
        public int nArea;							// 时间奖励倍率
        public int nTreasureStartTime;				// 宝箱出现时间
        public int nTreasureEndTime;				// 宝箱结束时间
        public int nDuplicateID;					// 矿点关卡ID
        /// <summary>
        /// A byte flag rather than a bool.
        /// </summary>
        public byte ucKernelMin;					// 是否是核心挖矿
    }
}
