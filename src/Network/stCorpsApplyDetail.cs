//军团信息包
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    /// <summary>
    /// Holds one batch of applicants for a corps, with an int count, a byte end flag whose FLAG
    /// values are 0 and 1, and the user entries.
    /// </summary>
    public class stCorpsApplyDetail
    {
        public enum FLAG
        {
            FLAG_MSG_NOT_END = 0,
            FLAG_MSG_END = 1,
        }
        public long nCorpsID;
        // 轮巡数量
        public int nAmount;
        // 结束标识
        public byte ucEndFlag;

        public List<stCorpsApplyDetailSub> users = new List<stCorpsApplyDetailSub>();
    }
}
