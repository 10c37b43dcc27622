//军团一览包
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    /// <summary>
    /// Holds a corps list batch: an ID, a name, a time value, a count, an end flag and a list of
    /// corps entries. FLAG gives the end flag's values, 0 and 1.
    /// </summary>
    public class stCorps
    {
        // 终止标识
        public enum FLAG
        {
            FLAG_MSG_NOT_END    = 0,
            FLAG_MSG_END        = 1,
        }

        public enum APPLY_FLAG
        {
            /// <summary>
            /// APPLY_FLAG uses the same 0 and 1 numbering as FLAG, so a raw byte alone does not
            /// tell the two apart.
            /// </summary>
            APPLY_FLAG_NOT      = 0,
            APPLY_FLAG_YES      = 1,
        }

        //军团ID
        public long  nCorpsID;

        //军团名称
        public string strCorpsName;

        //删除时间
        public int nLeaveCorpsTime;

        //数量
        public int nAmount;

        //结束标志：0为未结束， 1为结束
        public byte ucEndFlag;

        //军团信息集
        public List<stCorpInfoSub> corps = new List<stCorpInfoSub>();
    }
}
