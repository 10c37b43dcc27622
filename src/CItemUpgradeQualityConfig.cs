/*
 * Loads the equipment quality upgrade cost table from a CSV buffer into a map keyed by row ID and
 * finds the row for an item type and quality. LoaderSuccess clears and refills the map on each
 * successful parse; GetItemUpgradeQualityConfig scans every row, because the map is keyed by row
 * ID rather than by item type.
 */
using System.Collections.Generic;

//装备品质强化消耗道具表

/// <summary>
/// 装备品质强化消耗道具表
/// </summary>
public class CItemUpgradeQualityConfig : SingletonConfig<CItemUpgradeQualityConfig>, IConfigLoader
{
    public string strFileName = "item_upgrade_quality.csv";
    private Dictionary<int, CItemUpgradeQualityUnitConfig> mapConfig = new Dictionary<int, CItemUpgradeQualityUnitConfig>();

    // 构造函数
    public CItemUpgradeQualityConfig()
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
        // A failed parse returns before Clear, keeping the previous rows.
        if (ret == false)
        {
            return;
        }

        //数据初始化
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> itData in file_helper.mapData)
        {
            CItemUpgradeQualityUnitConfig config_unit = new CItemUpgradeQualityUnitConfig();
            config_unit.Init((CSVFileHelper.stTrunkData)itData.Value);
            AppendItemTypeData(config_unit);
        }
    }

    /// <summary>
    /// 增加一条装备品质强化 配置数据
    /// </summary>
    /// <param name="unit"></param>
    private void AppendItemTypeData(CItemUpgradeQualityUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nID))
        {
            // A later row with the same nID replaces the earlier one.
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }

    /// <summary>
    /// 根据物品ID和品阶获取配置
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <param name="nQuality"></param>
    /// <returns></returns>
    public CItemUpgradeQualityUnitConfig GetItemUpgradeQualityConfig(long nItemTypeID, int nQuality)
    {
        // Returns the first row in enumeration order matching both item type and quality, or null;
        // every call is linear in table size.
        foreach (KeyValuePair<int, CItemUpgradeQualityUnitConfig> item in mapConfig)
        {
            if (item.Value != null && item.Value.nItemTypeID == nItemTypeID && item.Value.nQuality == nQuality)
            {
                return item.Value;
            }
        }

        return null;
    }
}
