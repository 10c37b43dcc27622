/*
 * Holds one batch of corps log entries with the corps ID, an int count and a byte end flag whose
 * FLAG values are 0 and 1.
 */
using System.Collections.Generic;

namespace Network
{
    public class stCorpsLog
    {
        // 终止标识
        public enum FLAG
        {
            FLAG_MSG_NOT_END    = 0,
            FLAG_MSG_END        = 1,
        }

        public long nCorpsID;
        public int nAmount;
        public byte ucEndFlag;
        public List<stCorpsLogSub> logs = new List<stCorpsLogSub>();
    }
}
