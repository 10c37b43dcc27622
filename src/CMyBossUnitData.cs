/*
 * Plain record of a user's boss entry, holding per-general damage entries in a list.
 */
using System.Collections.Generic;
public class CMyBossUnitData
{
    public long n64UserID;

    public int nTime;

    public int nBossTotalLife;

    public int nUserLev;

    /// <summary>
    /// Created empty, so entries can be added without a null check.
    /// </summary>
    public List<CMyBossSubUnitData> myBossInfoList = new List<CMyBossSubUnitData>();

    public string szUserName;

    public CMyBossUnitData()
    {
    }
}
