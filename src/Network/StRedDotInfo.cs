/*
 * Holds a list of red-dot entries, and the TYPE enum gives the code for each kind of entry.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    public class StRedDotInfo
    {
        public List<StRedDotInfoSub> dataList = new List<StRedDotInfoSub>();

        /// <summary>
        /// Members have no explicit values, so they run from 0 to 7 in declaration order, and
        /// inserting a member shifts every later code.
        /// </summary>
        public enum TYPE
        {
            TYPE_ARENA_CD,
            TYPE_ARENA_HIGHEST_RANK,
            TYPE_ARENA_ACH_PRIZE_FLAG,
            TYPE_ARENA_DAILY_SCORE,
            TYPE_ARENA_DAILY_SCORE_PRIZE_FLAG,
            TYPE_TODAY_FIRST_LOGIN,
            TYPE_HAVE_FRIEND_APPLY,
            TYPE_MAIN_BATTLE_FORCE,
        }
    }
}
