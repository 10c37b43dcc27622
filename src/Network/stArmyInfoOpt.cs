/*
 * Wraps one list of army unit entries, created empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Network
{
    public class stArmyInfoOpt
    {
        public List<stArmyInfoSub> lstUnit = new List<stArmyInfoSub>();
    }
}
