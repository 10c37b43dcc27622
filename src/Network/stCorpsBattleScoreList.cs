/*
 * Defines a corps score list for one war city, with a byte end flag and count. Each entry holds a
 * corps ID, camp, force, score, kills and name.
 */
using System.Collections.Generic;

namespace Network
{
    public class stCorpsBattleScoreList
    {
        // 终止标识
        public enum FLAG
        {
            FLAG_MSG_NOT_END    = 0,
            FLAG_MSG_END        = 1,
        }

        public int nWarCityID;
        public byte ucEndFlag;
        /// <summary>
        /// ucAmount is a byte, at most 255, and is not derived from lstSub.
        /// </summary>
        public byte ucAmount;
        public List<stCorpsBattleScoreListSub> lstSub = new List<stCorpsBattleScoreListSub>();
    }

    public class stCorpsBattleScoreListSub
    {
        public long n64CorpsID;
        public byte ucCamp;
        public int nBattleForce;
        public int nScore;
        public int nKillAmount;
        public string strCorpName;
    }
}
