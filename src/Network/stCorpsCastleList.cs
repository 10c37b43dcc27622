/*
 * Holds castle entries for a castle list query or single-castle query, as set by TYPE. It also
 * carries an end flag, an occupy flag, a target castle ID and a byte count.
 */
using System.Collections.Generic;

namespace Network
{
    public class stCorpsCastleList
    {
        // 终止标识
        public enum FLAG
        {
            FLAG_MSG_NOT_END    = 0,
            FLAG_MSG_END        = 1,
        }

        public enum TYPE
        {
            TYPE_QUERY_CASTLE_LIST      = 1,
            TYPE_QUERY_SINGLE_CASTLE    = 2,
        }

        public byte ucType;
        public byte ucEndFlag;
        public byte ucOccupyFlag;
        public int nTargetCastleID;
        /// <summary>
        /// A byte count of at most 255, not linked to lstCastle.Count.
        /// </summary>
        public byte ucAmount;
        public List<stCorpsCastleListSub> lstCastle = new List<stCorpsCastleListSub>();
    }
}
