/*
 * Loads the rank table from a CSV into a map keyed by each row's nID, then answers rank queries
 * over it. LoaderConfig requests the file by name, and LoaderSuccess parses the bytes with
 * CSVFileHelper and rebuilds the map. Until a parse succeeds, lookups return null or empty.
 * GetNextRoleUpgradeRankConfig follows each row's nNextID link. GetRoleBaseRankConfig finds the
 * type 0, level 0 row of a role's rank group through the role-type table, and the list and index
 * queries scan the whole map by nRankGroup.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRoleUpgradeRankConfig : SingletonConfig<CRoleUpgradeRankConfig>, IConfigLoader
{
    public const int MIN_RANK_LEVEL = 1;           // 最小阶位数值
    public const int MAX_RANK_LEVEL = 10;          // 最大阶位数值
    public string strFileName = "dict_generals_rank.csv";
    Dictionary<int, CRoleUpgradeRankUnitConfig> mapConfig = new Dictionary<int, CRoleUpgradeRankUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
		SingletonConfig<CRoleUpgradeRankConfig>.LoadConfigData(strFileName);
    }
    
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csvFile = new CSVFileHelper();
        bool bRet = csvFile.open(buf);
        if (bRet == false)
            return;
        // Clearing only after a successful open means a bad file leaves the previously loaded rows
        // in place.
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in csvFile.mapData)
        {
            CRoleUpgradeRankUnitConfig unit = new CRoleUpgradeRankUnitConfig();
            unit.Init(pair.Value);
            AppendRoleTypeData(unit);
        }
    }

    private void AppendRoleTypeData(CRoleUpgradeRankUnitConfig unit)
    {
        // A later row with the same nID replaces the earlier one instead of throwing.
        if (mapConfig.ContainsKey(unit.nID))
            mapConfig[unit.nID] = unit;
        else
            mapConfig.Add(unit.nID, unit);
    }

    /// <summary>
    /// 根据ID拿CRoleUpgradeRankUnitConfig
    /// </summary>
    /// <param name="nRankTypeID"></param>
    /// <returns></returns>
    public CRoleUpgradeRankUnitConfig GetRoleUpgradeRankConfig(int nRankTypeID)
    {
        if (mapConfig.ContainsKey(nRankTypeID))
            return mapConfig[nRankTypeID];
        return null;
    }

    /// <summary>
    /// 根据某个配置row来找下个row
    /// </summary>
    /// <param name="nRankTypeID"></param>
    /// <returns></returns>
    public CRoleUpgradeRankUnitConfig GetNextRoleUpgradeRankConfig(int nRankTypeID)
    {
        CRoleUpgradeRankUnitConfig curUnit = GetRoleUpgradeRankConfig(nRankTypeID);
        if(curUnit != null)
        {
            // Returns null when the current row's nNextID has no row, so the last row of a chain
            // yields null.
            return GetRoleUpgradeRankConfig(curUnit.nNextID);
        }
        return null;
    }

    /// <summary>
    /// 根据人物类型获取其品阶组中0品0阶的基础配置
    /// </summary>
    /// <param name="nRoleTypeID"></param>
    /// <returns></returns>
    public CRoleUpgradeRankUnitConfig GetRoleBaseRankConfig(int nRoleTypeID)
    {
        // 这里需要注意一点，这里级数配置和数据发的配置的ID有所区别
        CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        if(null != roleType)
        {
            foreach (var item in mapConfig)
            {
                // Returns the first match in dictionary enumeration order and skips null entries.
                // Null comes back when the role type is unknown or its group has no type 0, level
                // 0 row.
                if(null != item.Value && item.Value.nRankGroup == roleType.nRoleRankGroup && item.Value.nRankType == 0 && item.Value.nRankLevel == 0)
                {
                    return item.Value;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取品阶ID在该品阶组中的序号
    /// </summary>
    /// <param name="nRoleTypeID"></param>
    /// <param name="rankID"></param>
    /// <returns></returns>
    public int GetRoleRank(int nRoleTypeID, int rankID)
    {
        // The result is a 1-based position among entries whose nRankGroup equals nRoleTypeID,
        // counted in dictionary enumeration order. A rankID of 0, or an ID not found in that
        // group, gives 0.
        if (rankID == 0)
            return 0;
        int curIdx = 0;
        foreach(var item in mapConfig)
        {
            if(null != item.Value && item.Value.nRankGroup == nRoleTypeID)
            {
                curIdx += 1;
                if (item.Value.nID == rankID)
                    return curIdx;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取n品x阶以下品阶
    /// </summary>
    /// <param name="nRankGroup"></param>
    /// <param name="nRankType"></param>
    /// <param name="nRankLittleLev"></param>
    /// <returns></returns>
    public List<CRoleUpgradeRankUnitConfig> GetLstRoleUpgradeRankConfigByRankGroup(int nRankGroup, int nRankType, int nRankLittleLev)
    {
        List<CRoleUpgradeRankUnitConfig> rtLst = new List<CRoleUpgradeRankUnitConfig>();
        foreach (var item in mapConfig)
        {
            if(null != item.Value && item.Value.nRankGroup == nRankGroup)
            {
                // Keeps rows strictly below nRankType, plus rows at nRankType whose level does not
                // exceed nRankLittleLev. For example, with type 2 and level 3, rows (1,9) and
                // (2,3) are kept, while (2,4) and (3,0) are not.
                if(item.Value.nRankType < nRankType || (item.Value.nRankType == nRankType && item.Value.nRankLevel <= nRankLittleLev))
                {
                    rtLst.Add(item.Value);
                }
            }
        }
        return rtLst;
    }
}
