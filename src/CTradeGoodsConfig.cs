/*
 * Loads the trade goods table from CSV into a dictionary keyed by nGoodID and answers lookups
 * either by good ID or by good type. LoaderSuccess clears and refills the table only after the
 * buffer parses. Rows sharing an nGoodID overwrite one another, so the last one read wins.
 */
using System.Collections.Generic;

//! 货物表
public class CTradeGoodsConfig : SingletonConfig<CTradeGoodsConfig>, IConfigLoader
{
    public string strFileName = "trade_goods.csv";

    Dictionary<int, CTradeGoodsUnitConfig> mapConfig = new Dictionary<int, CTradeGoodsUnitConfig>();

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
        CSVFileHelper readerHelper = new CSVFileHelper();
        if (readerHelper.open(buf) == false)
        {
            return;
        }

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in readerHelper.mapData)
        {
            CSVFileHelper.stTrunkData oData = pair.Value;
            CTradeGoodsUnitConfig stItem = new CTradeGoodsUnitConfig();
            stItem.Init(oData);
            AppendGoodsConfigData(stItem);
        }
    }

    void AppendGoodsConfigData(CTradeGoodsUnitConfig unit)
    {
        if(mapConfig.ContainsKey(unit.nGoodID))
        {
            mapConfig[unit.nGoodID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nGoodID, unit);
        }  
    }

    public CTradeGoodsUnitConfig GetGoodInfoByID(int nGoodID)
    {
        if(mapConfig.ContainsKey(nGoodID) == true)
        {
            return mapConfig[nGoodID];
        }
        return null;
    }

    /// <summary>
    /// Returns the nIndex-th (zero-based) row whose GoodTypeID equals nGoodType, counting in the
    /// dictionary's enumeration order, or null if there are too few matches. Example: with three
    /// matching rows, nIndex 2 gives the third and nIndex 3 gives null.
    /// </summary>
    public CTradeGoodsUnitConfig GetGoodInfoByGoodType(int nGoodType, int nIndex)
    {
        int index = 0;
        foreach (KeyValuePair<int, CTradeGoodsUnitConfig> pair in mapConfig)
        {
            if(pair.Value.GoodTypeID == nGoodType)
            {
                if(index == nIndex)
                {
                    return pair.Value;
                }
                index++;
            }
        }

        return null;
    }   
}
