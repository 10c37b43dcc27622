/*
 * Holds one page of boss damage entries, along with the group type, the page number and the total
 * page count.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    public class stBossDamageListOpt
    {
        public int nGroupType;
        public int nPage;
        public int nTotalPage;
        public List<stBossDamageListSub> bossDamageList = new List<stBossDamageListSub>();
    }
}
