/*
 * Wraps one list of city rank entries, which starts empty.
 */
using System.Collections.Generic;

namespace Network
{
    public class stCityPubRank
    {
        public List<stCityPubRankSub> lstCityPubRank = new List<stCityPubRankSub>();
    }
}
