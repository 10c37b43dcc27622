/*
 * Lists tower owners for one war castle: a byte count plus entries that pair a tower ID and flag
 * with the owning corps' ID and name.
 */
using System.Collections.Generic;

namespace Network
{
    public class stCorpsBattleTowerOwnerInfo
    {
        public int nWarCastleID;
        /// <summary>
        /// This is a byte, at most 255, separate from lstSub.Count.
        /// </summary>
        public byte ucAmount;
        public List<stCorpsBattleTowerOwnerInfoSub> lstSub = new List<stCorpsBattleTowerOwnerInfoSub>();
    }

    public class stCorpsBattleTowerOwnerInfoSub
    {
        public byte ucTowerID;
        public byte ucFlag;
        public long n64OwnerCorpsID;
        public string strOwnerCorpsName;
    }
}
