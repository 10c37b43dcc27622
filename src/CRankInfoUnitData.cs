/*
 * A ranking board of one type with current and old rank values and entries keyed by rank number.
 * GetAllData copies the non-null entries in dictionary enumeration order, which is not guaranteed
 * to be sorted by rank. GetRankDataByRank returns null for ranks that are absent.
 */
using System.Collections.Generic;

public class CRankInfoUnitData
{
    public int rankType;
    public int typeValue;
    public int currentRank;
    public int nValue2;
    public int oldRank;
    public long nLastSyncTime;	//上次同步时间
    public Dictionary<int, CRankUnitData> rank_map = new Dictionary<int, CRankUnitData>();

    public List<CRankUnitData> GetAllData()
    {
        List<CRankUnitData> all = new List<CRankUnitData>();
        foreach (KeyValuePair<int, CRankUnitData> pair in rank_map)
        {
            if (pair.Value != null)
            {
                all.Add(pair.Value);
            }
        }
        return all;
    }

    public CRankUnitData GetRankDataByRank(int nRank)
    {
        if (rank_map.ContainsKey(nRank))
        {
            return rank_map[nRank];
        }
        return null;
    }
}
