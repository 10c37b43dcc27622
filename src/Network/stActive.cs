//活动信息
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    public class stActive
    {
        /// <summary>
        /// ucType and ucEndFlag are bytes, and the ACTIVE_TYPE and ACTIVE_END_FLAG values each need
        /// a cast to store or compare.
        /// </summary>
        public byte ucType;
        public byte ucEndFlag;
        /// <summary>
        /// The list starts empty, not null.
        /// </summary>
        public List<stActiveInfo> stActiveInfoList = new List<stActiveInfo>();

        public enum ACTIVE_TYPE
        {
            TYPE_QUERY = 1,
            TYPE_UPDATE = 2,
        }

        public enum ACTIVE_END_FLAG
        {
            FLAG_MSG_NOT_END = 0,
            FLAG_MSG_END     = 1,
        }
    }
}
