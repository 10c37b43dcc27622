/*
 * Keeps the rows of dict_item_real.csv in load order and selects them by item quality and specific
 * type. GetConfigByInfo combines a refine-count range match with a gold-heart threshold scan, and
 * GetConfigListByInfo returns every row for a quality/type pair. Both scan the list linearly, so
 * their results depend on row order in the file.
 */
using ICSharpCode.SharpZipLib.GZip;
using System.Collections.Generic;

public class CItemRealConfig : SingletonConfig<CItemRealConfig>, IConfigLoader
{
    public string strFileName = "dict_item_real.csv";
    private List<CItemRealUnitConfig> lstConfig = new List<CItemRealUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }
    public void LoaderConfig()
    {
        CItemRealConfig.LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper fileHelper = new CSVFileHelper();
        bool bRet = fileHelper.open(buf);
        if (!bRet)
            return;
        lstConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in fileHelper.mapData)
        {
            CItemRealUnitConfig unit = new CItemRealUnitConfig();
            unit.Init(pair.Value);
            lstConfig.Add(unit);
        }
    }

    /// <summary>
    /// 取得宝物品质+强化+金心居 对应的洗炼配置
    /// </summary>
    /// <param name="nItemQuality">宝物基础品质</param>
    /// <param name="nRefineCnt">宝物强化次数</param>
    /// <param name="nGoldHeartID">金心居等级</param>
    /// <returns></returns>
    public CItemRealUnitConfig GetConfigByInfo(int nItemQuality, int nItemSpecificType, int nRefineCnt, int nGoldHeartID)
    {
        int i = 0;
        CItemRealUnitConfig _itemRealUnit = null;
        CItemRealUnitConfig _prevUnit = null;
        // First pass: takes the first matching row whose refine range holds nRefineCnt, with
        // nRefineMin inclusive and nRefineMax exclusive. A range of 0 to 5 accepts 4 but not 5.
        for (i = 0; i < lstConfig.Count; i++)
        {
            if ((lstConfig[i].nItemQuality == nItemQuality) && (lstConfig[i].nItemSpecificType == nItemSpecificType))
            {
                if (nRefineCnt >= lstConfig[i].nRefineMin && nRefineCnt < lstConfig[i].nRefineMax)
                {
                    _itemRealUnit = lstConfig[i];
                    break;
                }
            }
        }
        // Second pass: walks the matching rows in order and stops at the first whose nGoldHeartMin
        // exceeds nGoldHeartID. It returns the refine match if its nWashLevel is lower, otherwise
        // the row before the stop. With thresholds 0, 10, 20 and nGoldHeartID 12, it stops at the
        // third row and compares the second row with the refine match. A null refine match yields
        // the earlier row.
        for (i = 0; i < lstConfig.Count; i++)
        {
            if ((lstConfig[i].nItemQuality == nItemQuality) && (lstConfig[i].nItemSpecificType == nItemSpecificType))
            {
                if (nGoldHeartID < lstConfig[i].nGoldHeartMin)
                {
                    // When this is the first matching row there is no earlier one, so the refine
                    // match from the first pass stands.
                    if (_prevUnit != null)
                    {
                        if (_itemRealUnit != null && _itemRealUnit.nWashLevel < _prevUnit.nWashLevel)
                        {
                            return _itemRealUnit;
                        }
                        return _prevUnit;
                    }
                }
                _prevUnit = lstConfig[i];
            }
        }

        // Reached when no matching row's threshold exceeds nGoldHeartID, or when the first row
        // exceeds it; the refine match, possibly null, is returned.
        return _itemRealUnit;
    }

    public List<CItemRealUnitConfig> GetConfigListByInfo(int nItemQuality,int nItemSpecificType)
    {
        // A new list on each call; empty when nothing matches.
        List<CItemRealUnitConfig> lstRealConfig = new List<CItemRealUnitConfig>();
        for (int i = 0; i < lstConfig.Count; i++)
        {
            if ((lstConfig[i].nItemQuality == nItemQuality) && (lstConfig[i].nItemSpecificType == nItemSpecificType))
            {
                lstRealConfig.Add(lstConfig[i]);
            }
        }

        return lstRealConfig;
    }

}
