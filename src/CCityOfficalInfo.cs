/*
 * Holds a city's official state and sorts its guard entries by nCityGuardIndex. GetMasterInfo
 * returns the entry with index 1, GetGenerals returns indexes 1 to 5, and GetSoldier returns 6 and
 * above. City level comes from the CityType config by nCityID, and role life from a dictionary
 * keyed by role type; either returns 0 when its lookup misses.
 */
using System.Collections.Generic;


//----------------------------------
// GameLogic
//----------------------------------
public class CCityOfficalInfo
{
    public int nCityID;
    public int nCDTime;
    public int nFightTimes;
    public int nFightBuyTimes;
    public int nAmount;
    public int nPreferEMoney;
	public int nLifePercent;
    public int nPrefectPrizeFlag;
	public int nPrefectChangeGeneralsTime;
	public int nPreferBuyLifePer;
    public List<CCityOfficalInfoSub> subList = new List<CCityOfficalInfoSub>();


	public Dictionary<int,float> dictMasterRolesLife = new Dictionary<int, float>();

    public CCityOfficalInfoSub GetMasterInfo()
    {
		// List.Find returns null when no entry has guard index 1.
		CCityOfficalInfoSub city = subList.Find((CCityOfficalInfoSub s) => { return s.nCityGuardIndex == 1; });
        return city;
    }
    public List<CCityOfficalInfoSub> GetGenerals()
    {
        List<CCityOfficalInfoSub> lst = new List<CCityOfficalInfoSub>();
        for (int i = 0; i < subList.Count; i++)
        {
            if (subList[i] == null)
            {
                continue;
            }
            // The bounds 1 to 5 include index 1. For example, indexes 1, 3, 6 and 0 give 1 and 3
            // here, 6 from GetSoldier, and 0 from neither, with subList order kept.
            if (subList[i].nCityGuardIndex > 0 && subList[i].nCityGuardIndex < 6)
            {
                lst.Add(subList[i]);
            }
        }
        return lst;
    }
    public List<CCityOfficalInfoSub> GetSoldier()
    {
        List<CCityOfficalInfoSub> lst = new List<CCityOfficalInfoSub>();
        for (int i = 0; i < subList.Count; i++)
        {
            if (subList[i] == null)
            {
                continue;
            }
            if (subList[i].nCityGuardIndex > 0 && subList[i].nCityGuardIndex >= 6)
            {
                lst.Add(subList[i]);
            }
        }
        return lst;
    }

    public int GetCityLevel()
    {
        // Stays 0 when CityType has no entry for nCityID.
        int nLevel = 0;
        CCityTypeUnitConfig t =  CConfig.CityType.GetCityByID(nCityID);
        if (t!=null)
        {
            nLevel = t.nLevel;
        }
        return nLevel;
    }
	public float GetMasterRoleLife(int roleTypeID){
		float  result = 0f;
		if(dictMasterRolesLife != null){
			if(dictMasterRolesLife.ContainsKey(roleTypeID)){
				result = dictMasterRolesLife[roleTypeID];
			}

		}
		return result;
	}
}

public class CCityOfficalInfoSub
{
    public long nUserID;
    public int nForce;
    public int nFace;
    public int nLev;
    public int nCityGuardIndex;
    public int nWorldGeneralsTypeID;
    public int nWorldSkinID;
    public int nOccupyTime;
    /// <summary>
    /// These four arrays have no initialiser and stay null until assigned.
    /// </summary>
    public int[] nGeneralsTypeID1;
    public int[] nGeneralsRank1;
    public int[] nGeneralsTypeID2;
    public int[] nGeneralsRank2;
    public string strName;
}
