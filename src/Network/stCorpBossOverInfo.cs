/*
 * Pairs a total damage int with a list of per-general damage entries.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Network
{
    public class stCorpBossOverInfo
    {
        public int iTotalDamage;
        public List<stCorpBossOverInfoSub> listCorpBossGeneralDamage = new List<stCorpBossOverInfoSub>();
    }
}
