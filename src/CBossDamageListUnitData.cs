/*
 * Holds one page of boss damage rows in a dictionary keyed by int, with group type, page number
 * and total page count.
 */
using System.Collections.Generic;

public class CBossDamageListUnitData
{
    public int nGroupType;
    public int nPage;
    public int nTotalPage;

    public Dictionary<int, CBossDamageListSubUnitData> dictBossDamage = new Dictionary<int, CBossDamageListSubUnitData>();

    public CBossDamageListUnitData()
    {

    }
}
