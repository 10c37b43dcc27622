/*
 * Holds a player record (id, title, score, rank, force and name) with a role list that starts
 * empty. Each role entry carries a type id, rank, level and star.
 */
using System.Collections.Generic;


//----------------------------------
// GameLogic
//----------------------------------
public class CCorpsResourceCanFightUnitData
{
    public long nUserID;
    public int nTitle;
    public int nScore;
    public int nRank;
    public int nForce;
    public string strUserName = string.Empty ;
    public List<CCorpsResourceCanFightUnitDataRoleInfo> roleList = new List<CCorpsResourceCanFightUnitDataRoleInfo>();
}

public class CCorpsResourceCanFightUnitDataRoleInfo
{
    public int nRoleTypeID;
    public int nRoleRank;
    public int nRoleLev;
    public int nRoleStar;
}
