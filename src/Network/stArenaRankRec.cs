/*
 * Wraps a single list of arena record entries, which starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    public class stArenaRankRec
    {
        public List<stArenaRankRecSub> recList = new List<stArenaRankRecSub>();
    }
}
