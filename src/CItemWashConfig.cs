/*
 * Loads the treasure refinement cost table from a CSV buffer into a map keyed by row ID, replacing
 * the map on each successful parse. Lookups scan every row, matching on item type and breakthrough
 * count, since neither is the map key.
 */
using System.Collections.Generic;

//宝物洗练消耗道具配置

/// <summary>
/// 宝物洗练消耗道具配置
/// </summary>
public class CItemWashConfig : SingletonConfig<CItemWashConfig>, IConfigLoader
{
    public string strFileName = "item_wash.csv";
    private Dictionary<int, CItemWashUnitConfig> mapConfig = new Dictionary<int, CItemWashUnitConfig>();

    // 构造函数
    public CItemWashConfig()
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
        // A failed parse leaves the previous rows in place.
        if (ret == false)
        {
            return;
        }

        //数据初始化
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> itData in file_helper.mapData)
        {
            CItemWashUnitConfig config_unit = new CItemWashUnitConfig();
            config_unit.Init((CSVFileHelper.stTrunkData)itData.Value);
            if (mapConfig.ContainsKey(config_unit.nID))
            {
                mapConfig[config_unit.nID] = config_unit;
            }
            else
            {
                mapConfig.Add(config_unit.nID, config_unit);
            }
        }
    }

    /// <summary>
    /// 根据物品id和品阶获取宝物洗练配置
    /// </summary>
    /// <param name="nItemTypeID"></param>
    /// <param name="nBreachTimes"></param>
    public CItemWashUnitConfig GetItemWashConfig(int nItemTypeID, int nBreachTimes)
    {
        foreach (KeyValuePair<int, CItemWashUnitConfig> item in mapConfig)
        {
            // Returns the first match in enumeration order, or null when the item type has no row
            // for that count.
            if (item.Value != null && item.Value.nItemTypeID == nItemTypeID && item.Value.nBreachTimes == nBreachTimes)
            {
                return item.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// 获取最大突破次数
    /// </summary>
    public int GetMaxBreachTimes(int nItemTypeID)
    {
        // Starting at 0 means an item type with no rows gives -1.
        int maxBreachTimes = 0;
        foreach (KeyValuePair<int, CItemWashUnitConfig> item in mapConfig)
        {
            if(item.Value.nItemTypeID == nItemTypeID)
            {
                if (item.Value.nBreachTimes > maxBreachTimes)
                {
                    maxBreachTimes = item.Value.nBreachTimes;
                }
            }
        }

        // One less than the largest configured count: rows for counts 1 to 5 give 4.
        return maxBreachTimes - 1;
    }
}
