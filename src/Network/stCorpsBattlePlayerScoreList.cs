/*
 * Defines a player score list for corps battles: a byte count plus entries, each holding a user
 * ID, rank, score, two kill counts and two names.
 */
using System.Collections.Generic;

namespace Network
{
    public class stCorpsBattlePlayerScoreList
    {
        /// <summary>
        /// This is a byte capped at 255, stored apart from lstSub.Count.
        /// </summary>
        public byte ucAmount;
        public List<stCorpsBattlePlayerScoreListSub> lstSub = new List<stCorpsBattlePlayerScoreListSub>();
    }

    public class stCorpsBattlePlayerScoreListSub
    {
        public long n64UserID;
        public int nRank;
        public int nScore;
        public int nKillAmount;
        public int nContinueKillAmount;
        public string strUserName;
        public string strCorpsName;
    }
}
