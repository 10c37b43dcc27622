/*
 * Defines tower guard data for a corps battle. A header carries a TYPE code, end flag, castle,
 * tower, owning corps and free time, and is followed by guard entries that each have their own
 * tower, user, corps and role arrays.
 */
using System.Collections.Generic;

namespace Network
{
    public class stCorpsBattleTowerGuard
    {
        // 终止标识
        public enum FLAG
        {
            FLAG_MSG_NOT_END    = 0,
            FLAG_MSG_END        = 1,
        }

        public enum TYPE
        {
            TYPE_QUERY_ONE_TOWER    = 1,
            TYPE_QUERY_MY_GUARD     = 2,
            TYPE_UPDATE             = 3,
        }

        /// <summary>
        /// ucType and ucEndFlag are bytes, so TYPE values 1 to 3 and FLAG values 0 and 1 need a
        /// cast to compare.
        /// </summary>
        public byte ucType;
        public byte ucEndFlag;
        public byte ucTowerID;
        public int nCastleID;
        public int nFreeTime;
        public long n64CorpsID;
        public string strCorpsName;
        /// <summary>
        /// This is a byte capped at 255 and kept apart from lstSub.Count.
        /// </summary>
        public byte ucAmount;
        public List<stCorpsBattleTowerGuardSub> lstSub = new List<stCorpsBattleTowerGuardSub>();
    }

    public class stCorpsBattleTowerGuardSub
    {
        public byte ucState;
        public byte ucTowerID;
        public int nGuardID;
        public long n64UserID;
        public long n64CorpsID;
        public string strUserName;
        public string strCorpsName;
        /// <summary>
        /// Each of the three role arrays is created with three ints set to 0, so every entry holds
        /// room for three roles' type, rank and life.
        /// </summary>
        public int[] arrRoleTypeID = new int[3];
        public int[] arrRoleRank = new int[3];
        public int[] arrRoleLife = new int[3];
    }
}
