/*
 * Maps item type IDs to an effect type read from item_effect.csv. LoaderSuccess takes the first
 * two columns of each row directly rather than building a unit config object, and
 * GetEffectByItemTypeID reads the map.
 */
using ICSharpCode.SharpZipLib.GZip;
using System.Collections.Generic;

public class CItemEffectConfig : SingletonConfig<CItemEffectConfig>, IConfigLoader
{
    private Dictionary<int, int> mapConfig = new Dictionary<int, int>();
    public string strFileName = "item_effect.csv";

    public bool IsNeedConvertEncoding()
    {
        return true;
    }
    public void LoaderConfig()
    {
        CItemEffectConfig.LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper fileHelper = new CSVFileHelper();
        bool bRet = fileHelper.open(buf);
        if (!bRet)
            return;
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in fileHelper.mapData)
        {
            CSVFileHelper.stTrunkData row = pair.Value;
            // Columns are read by position: column 0 is the item type ID and column 1 the effect
            // type.
            int nIndex = 0;
            int nItemTypeID = row.GetValueI(nIndex++);
            int nEffectType = row.GetValueI(nIndex++);

            if (mapConfig.ContainsKey(nItemTypeID))
                mapConfig[nItemTypeID] = nEffectType;
            else
                mapConfig.Add(nItemTypeID, nEffectType);
        }
    }

    public int GetEffectByItemTypeID(int nItemTypeID)
    {
        if (mapConfig.ContainsKey(nItemTypeID))
            return mapConfig[nItemTypeID];
        // Unknown items give 0, so a stored effect of 0 looks the same as a missing row.
        return 0;
    }
}
