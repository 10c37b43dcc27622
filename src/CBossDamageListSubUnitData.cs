/*
 * Holds one boss damage ranking row: rank, time, damage, boss life, user ID and name, plus a list
 * of general IDs that starts empty.
 */
using System.Collections.Generic;

public class CBossDamageListSubUnitData
{
    public int nRank;
    public int nTime;
    public int Damage;
    public int iBossLife;
    public long n64UserID;
    public string szUserName;
    public List<int> nGeneralIDList = new List<int>();

    public CBossDamageListSubUnitData()
    {

    }
}
