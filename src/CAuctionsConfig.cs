/*
 * Loads auction rows from CSV into a map keyed by row ID and answers buy-limit queries by item
 * type. After LoaderSuccess fills the map, GetBuyLimitByItemTypeID scans every entry, because item
 * type is not the key.
 */
using System.Collections.Generic;

public class CAuctionsConfig : SingletonConfig<CAuctionsConfig> 
    , IConfigLoader
{
    public string strFileName = "dict_auctions.csv";
    private Dictionary<int, CAuctionsUnitConfig> mapConfig = new Dictionary<int, CAuctionsUnitConfig>();

    //interface impl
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
        CSVFileHelper csv	    = new CSVFileHelper();
        bool          bSuccess  = csv.open(buf);
        if (!bSuccess)
        {
            return;
        }
        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csv.mapData)
        {
            CAuctionsUnitConfig unit = new CAuctionsUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);

        }
    }

    void AppendData(CAuctionsUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }

    #region Public
    public int GetBuyLimitByItemTypeID(int nTypeID)
    {
        int nBuyLimit = 0;

        // The scan stops at the first row whose item matches. If several rows share an item type,
        // dictionary enumeration order decides which row's limit is returned.
        foreach (var item in mapConfig)
        {
            if (item.Value.nItemID == nTypeID)
            {
                nBuyLimit = item.Value.nBuyLimit;
                break;
            }
        }
        // Zero comes back both when no row matches and when the matching row's limit is zero.
        return nBuyLimit;
    }
    #endregion Public
}
