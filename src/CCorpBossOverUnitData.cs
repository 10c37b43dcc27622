/*
 * Holds a total damage value and a per-general damage list that starts empty.
 */
using System.Collections.Generic;


//----------------------------------
// GameLogic
//----------------------------------
public class CCorpBossOverUnitData
{
    public int iTotalDamage;
    public List<CCorpBossOverSubUnitData> listCorpBossGeneralDamage = new List<CCorpBossOverSubUnitData>();
}
