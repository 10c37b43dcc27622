/*
 * Holds one city pub round, reading nWinFlag and nAwardFlag as bit masks over their lowest
 * nLittleTimes bits, lowest bit first. It also keeps a rank list that is replaced as a whole from
 * a network message.
 */
using System.Collections.Generic;


//----------------------------------
// GameLogic
//----------------------------------
public class CCityPubInfo
{
    public int nCityID;
    public int nGeneralsTypeID;
    public int nAwardType;
    public int nValue;
    public int nBigTimes;
    public int nLittleTimes;
    public int nSureWinTimes;
    public int nWinFlag;
    public int nAwardFlag;
    public int nLucketDrawID;
    public string m_strLeftResult = string.Empty;
    public string m_strRightResult = string.Empty; 
    public int nNowSelectAnswer;
 
    private List< CCityPubRankUnitData > lstCityPubRank = new List< CCityPubRankUnitData > ();

    public int RoleTypeID
    {
        get 
        {
            // Falls back to nGeneralsTypeID itself when the item config has no matching entry.
            CItemTypeUnitConfig item = CConfig.ItemType.GetItemTypeByID(nGeneralsTypeID);
            if (item != null)
            {
                return item.nRoleTypeID;
            }
            return nGeneralsTypeID; 
        }
    }

    public List<bool> GetWinFlags()
    {
        List<bool> lst = new List<bool>();
        for (int i = 0; i < nLittleTimes; i++)
        {
            // Takes bit i of nWinFlag, lowest first. For example, nWinFlag 5 with nLittleTimes 3
            // gives true, false, true, and nLittleTimes 0 or less gives an empty list.
            bool bFlag = (1 == ((nWinFlag >> i) & 0x1)) ? true : false;
            lst.Add(bFlag);
        }
        return lst;
    }

    public bool CheckIsCanGetAward()
    {
        // True as soon as a bit is set in nWinFlag but clear in nAwardFlag. For example, win flags
        // 5, award flags 1 and three rounds give a match at bit 2.
        for (int i = 0; i < nLittleTimes; i++)
        {
            bool bFlag = (1 == ((nWinFlag >> i) & 0x1)) ? true : false;
            if (bFlag)
            {
                bool bGet = (1 == ((nAwardFlag >> i) & 0x1))? true : false;
                if (!bGet)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public int GetGuessTime()
    {
        // Same scan as CheckIsCanGetAward, but returns the 1-based position (3 in that example) or
        // 0 when none matches. A non-zero result therefore goes with a true check.
        for (int i = 0; i < nLittleTimes; i++)
        {
            bool bFlag = (1 == ((nWinFlag >> i) & 0x1)) ? true : false;
            if (bFlag)
            {
                bool bGet = (1 == ((nAwardFlag >> i) & 0x1)) ? true : false;
                if (!bGet)
                {
                    return (i + 1);
                }
            }
        }
        return 0;
    }

    public void  AddCityPubRankData(Network.stCityPubRank opt)
    {
        // A null message leaves the old list in place; otherwise the list is cleared and rebuilt
        // from copied name and amount values.
        if (opt != null)
        {
            lstCityPubRank.Clear();
            for (int i = 0; i < opt.lstCityPubRank.Count; i++)
            {
                CCityPubRankUnitData info = new CCityPubRankUnitData();
                info.szUserName = opt.lstCityPubRank[i].szUserName;
                info.nAmount = opt.lstCityPubRank[i].nAmount;
                lstCityPubRank.Add(info);
                
            }
        }
    }

    public List<CCityPubRankUnitData> GetCityPubRankData()
    {
        // Returns the stored list itself, so a later AddCityPubRankData clears and refills the
        // same list a caller holds.
        return lstCityPubRank;
    }
}

public class CCityPubRankUnitData
{
    public string szUserName;
    public int nAmount;
}
