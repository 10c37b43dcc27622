/*
 * Loads the equipment star upgrade cost table from a CSV buffer and looks up rows by item type,
 * star level and role type. Each row is stored twice: in a map keyed by row ID and in a
 * per-item-type list in load order, and both are cleared together on each successful parse. The
 * star and fate lookups search the per-item-type list in stages, preferring a role-specific row
 * and falling back to more general ones.
 */
using System.Collections.Generic;

//装备升级升星消耗道具表

/// <summary>
/// 装备升级升星消耗道具表
/// </summary>
public class CItemUpgradeStarConfig : SingletonConfig<CItemUpgradeStarConfig>, IConfigLoader
{
    public string strFileName = "item_upgrade_star.csv";
    private Dictionary<int, CItemUpgradeStarUnitConfig> mapConfig = new Dictionary<int, CItemUpgradeStarUnitConfig>();
    /// <summary>
    /// Lists are in load order, and a row overwritten by ID in mapConfig still stays in its item
    /// type list.
    /// </summary>
    private Dictionary<int, List<CItemUpgradeStarUnitConfig>> mapStarConfig = new Dictionary<int, List<CItemUpgradeStarUnitConfig>>();

    // 构造函数
    public CItemUpgradeStarConfig()
    {

    }

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        //文件载入成功

        //编码要求：strFileName以及string内部数据只能以英文+_以及数字组成，不要有特殊符号和空格

        //csv文件解析
        CSVFileHelper file_helper = new CSVFileHelper();
        bool ret = file_helper.open(buf);
        // A failed parse returns before clearing, so earlier data stays.
        if (ret == false)
        {
            return;
        }

        //数据初始化
        mapConfig.Clear();
        mapStarConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> itData in file_helper.mapData)
        {
            CItemUpgradeStarUnitConfig config_unit = new CItemUpgradeStarUnitConfig();
            config_unit.Init((CSVFileHelper.stTrunkData)itData.Value);
            AppendItemTypeData(config_unit);
        }
    }

    /// <summary>
    /// 增加一条装备升级升星 配置数据
    /// </summary>
    /// <param name="unit"></param>
    private void AppendItemTypeData(CItemUpgradeStarUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }

        if (mapStarConfig.ContainsKey(unit.nItemTypeID))
        {
            mapStarConfig[unit.nItemTypeID].Add(unit);
        }
        else
        {
            List<CItemUpgradeStarUnitConfig> starListConfig = new List<CItemUpgradeStarUnitConfig>();
            starListConfig.Add(unit);
            mapStarConfig.Add(unit.nItemTypeID, starListConfig);
        }
    }

    /// <summary>
    /// 根据物品ID获取升级升星物品列表
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <returns></returns>
    private List<CItemUpgradeStarUnitConfig> GetConfigListByItemTypeID(int nItemTypeID)
    {
        if (mapStarConfig.ContainsKey(nItemTypeID))
        {
            return mapStarConfig[nItemTypeID];
        }

        // An unknown item type gets a fresh empty list so loops fall through; a known one gets the
        // stored list itself, not a copy.
        return new List<CItemUpgradeStarUnitConfig>();
    }

    /// <summary>
    /// 根据物品ID和物品当前星级获取对应的升级物品
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <param name="nItemNowStar"></param>
    public CItemUpgradeStarUnitConfig GetItemUpgradeStarConfig(long nItemTypeID, int nRoleType, int nItemNowStar)
    {
        // Three passes in order: the exact role type, then rows with role type 0, then any row
        // with that star whatever its role.
        List<CItemUpgradeStarUnitConfig> startListConfig = GetConfigListByItemTypeID((int)nItemTypeID);

        for (int j = 0; j < startListConfig.Count; j++)
        {
            if (startListConfig[j].nStar == nItemNowStar && startListConfig[j].nRoleType == nRoleType)
            {
                return startListConfig[j];
            }
        }

        for (int j = 0; j < startListConfig.Count; j++)
        {
            // Role type 0 works as the shared default when no row names the requested role.
            if (startListConfig[j].nStar == nItemNowStar && startListConfig[j].nRoleType == 0)
            {
                return startListConfig[j];
            }
        }

        // Reached only when neither role pass matched; returns null when no row has that star.
        return GetUpgradeStarType((int)nItemTypeID, nItemNowStar);
    }

    /// <summary>
    /// 根据物品ID和物品当前星级获取对应的升级物品
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <param name="nItemNowStar"></param>
    public CItemUpgradeStarUnitConfig GetUpgradeStarType(int nItemTypeID, int nItemNowStar)
    {
        List<CItemUpgradeStarUnitConfig> startListConfig = GetConfigListByItemTypeID(nItemTypeID);

        for (int j = 0; j < startListConfig.Count; j++)
        {
            if (startListConfig[j].nStar == nItemNowStar)
            {
                return startListConfig[j];
            }
        }

        return null;
    }

    /// <summary>
    /// 根据物品ID和角色类型获取对应的命盘消耗配置
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <param name="nRoleType"></param>
    public CItemUpgradeStarUnitConfig GetFateConfig(int nItemTypeID, int nRoleType)
    {
        List<CItemUpgradeStarUnitConfig> startListConfig = GetConfigListByItemTypeID(nItemTypeID);

        for (int j = 0; j < startListConfig.Count; j++)
        {
            // Only rows with a positive nFateID count; the role-specific one is preferred.
            if (startListConfig[j].nRoleType == nRoleType && startListConfig[j].nFateID > 0)
            {
                return startListConfig[j];
            }
        }

        for (int j = 0; j < startListConfig.Count; j++)
        {
            // Falls back to the first row with any positive nFateID, regardless of role type.
            if (startListConfig[j].nFateID > 0)
            {
                return startListConfig[j];
            }
        }

        return null;
    }

    /// <summary>
    /// 获取一条配置
    /// </summary>
    /// <param name="nID"></param>
    /// <returns></returns>
    public CItemUpgradeStarUnitConfig GetItemConfig(int nID)
    {
        if(mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }

        return null;
    }
}
