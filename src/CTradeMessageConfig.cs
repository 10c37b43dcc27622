/*
 * Loads the trade message table from CSV keyed by nGoodTypeID. It maps type IDs to table rows and
 * award levels to color codes. Rows with the same nGoodTypeID replace one another, keeping the
 * last one read.
 */
using System.Collections.Generic;

//! 交易表
public class CTradeMessageConfig : SingletonConfig<CTradeMessageConfig>, IConfigLoader
{
    public string strFileName = "trade_massage.csv";

    Dictionary<int, CTradeMessageUnitConfig> mapConfig = new Dictionary<int, CTradeMessageUnitConfig>();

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
            CTradeMessageUnitConfig stItem = new CTradeMessageUnitConfig();
            stItem.Init(oData);
            AppendTradeMessageConfigData(stItem);
        }
    }

    void AppendTradeMessageConfigData(CTradeMessageUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nGoodTypeID))
        {
            mapConfig[unit.nGoodTypeID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nGoodTypeID, unit);
        }
    }

    public CTradeMessageUnitConfig GetTradeMessageConfigByID(int nTypeID)
    {
        // IDs above 100 are reduced to their hundreds and thousands digits before the lookup. For
        // example, 10305 becomes 10305 / 100 = 103, then 103 % 100 = 3. IDs of 100 or less,
        // including 100 itself, are looked up unchanged.
        int nType = nTypeID > 100 ? (nTypeID / 100 % 100) : nTypeID;
        if (mapConfig.ContainsKey(nType) == true)
        {
            return mapConfig[nType];
        }
            
        return null;
    }

    /// <summary>
    /// Maps award levels 1 to 5 to a bracketed hex color code; any other level returns an empty
    /// string. The checks are separate ifs, but at most one of them can match.
    /// </summary>
    public string GetTradeAwardColor(int nLevel)
    {
        string strColor = string.Empty;
        if(nLevel == 1)
        {
            strColor = "[efefef]";
        }
        if(nLevel == 2)
        {
            strColor = "[bbff79]";
        }
        if(nLevel == 3)
        {
            strColor = "[00a2ff]";
        }
        if(nLevel == 4)
        {
            strColor = "[aa65ff]";
        }
        if(nLevel == 5)
        {
            strColor = "[ff641f]";
        }

        return strColor;
    }
}
