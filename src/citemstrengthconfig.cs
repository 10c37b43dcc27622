/*
 * Loads item_strengthen.csv into CItemStrengthUnitConfig rows keyed by item type ID and strength
 * level. GetItemStrength looks a row up by that pair, and GetStrengthEXP reads its nStrengthExp,
 * giving 0 when the row is missing.
 */
using ICSharpCode.SharpZipLib.GZip;
using System.Collections.Generic;

public class CItemStrengthConfig : SingletonConfig<CItemStrengthConfig>,IConfigLoader
{
    /// <summary>
    /// Keyed by (nItemTypeID, nStrengthLevel). KeyValuePair compares both fields, so freshly built
    /// keys find stored entries.
    /// </summary>
    private Dictionary<KeyValuePair<int, int>, CItemStrengthUnitConfig> dictItemStrength = new Dictionary<KeyValuePair<int, int>, CItemStrengthUnitConfig>();
    public string strFileName = "item_strengthen.csv";

    public const int STRENGTH_TYPE_NORMAL = 1;
    public const int STRENGTH_TYPE_EXP = 2;

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        CItemStrengthConfig.LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper fileHelper = new CSVFileHelper();
        bool bRet = fileHelper.open(buf);
        // On a failed open the previous table stays in place.
        if (!bRet)
            return;
        dictItemStrength.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in fileHelper.mapData)
        {
            CItemStrengthUnitConfig unit = new CItemStrengthUnitConfig();
            unit.Init(pair.Value);
            AppendRoleTypeData(unit);
        }
    }

    private void AppendRoleTypeData(CItemStrengthUnitConfig unit)
    {
        KeyValuePair<int, int> _keyValuePair = new KeyValuePair<int, int>(unit.nItemTypeID, unit.nStrengthLevel);
        // A repeated type/level pair replaces the earlier row.
        if (this.dictItemStrength.ContainsKey(_keyValuePair))
        {
            this.dictItemStrength[_keyValuePair] = unit;
            return;
        }
        this.dictItemStrength.Add(_keyValuePair, unit);
    }

    public CItemStrengthUnitConfig GetItemStrength(int nItemTypeID, int nStrengthLevel)
    {
        KeyValuePair<int, int> _keyValuePair = new KeyValuePair<int, int>(nItemTypeID, nStrengthLevel);
        if (this.dictItemStrength.ContainsKey(_keyValuePair))
        {
            return this.dictItemStrength[_keyValuePair];
        }
        return null;
    }

    public int GetStrengthEXP(int nItemTypeID, int nStrengthLevel)
    {
        CItemStrengthUnitConfig unit = GetItemStrength(nItemTypeID, nStrengthLevel);
        if (unit != null)
            return unit.nStrengthExp;
        // 0 covers both a missing row and a stored value of 0.
        return 0;
    }
}
