/*
 * Wraps one list of corps boss damage entries, which starts empty.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Network
{
    public class stCorpBossDamageList
    {
        public List<stCorpBossDamageListSub> listCorpBossDamage = new List<stCorpBossDamageListSub>();
    }
}
