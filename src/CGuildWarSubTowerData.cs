/*
 * Holds one guild-war tower's owner corps, castle, protection time and guards, with guards keyed
 * by int in dictGuards and a separate int slot list. Both collections start empty.
 */
using System.Collections.Generic;


//----------------------------------
// GameLogic
//----------------------------------
public class CGuildWarSubTowerData
{
    public Dictionary<int, CGuildWarSubTowerGuardData> dictGuards = new Dictionary<int, CGuildWarSubTowerGuardData>();
    public List<int> lstGuardSlot = new List<int>();
    public int nTowerID;
    public int nCastleID;
    public int nProtectTime;
    public long nCorpsID;
    public string strCorpsName;
}
