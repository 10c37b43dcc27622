/*
 * Loads dict_honor_rank.csv into CHonorRankUnitConfig rows keyed by the pair of honor type ID and
 * rank, so the same rank can hold a different row for each honor type. LoaderSuccess fills the map
 * through AppendData, and GetData looks rows up by the same pair.
 */
using ICSharpCode.SharpZipLib.GZip;
using System.Collections.Generic;

public class CHonorRankConfig : SingletonConfig<CHonorRankConfig>, IConfigLoader
{
    public string strFileName = "dict_honor_rank.csv";
    /// <summary>
    /// KeyValuePair is a struct whose default equality compares both Key and Value, so pairs built
    /// from the same two numbers find the same entry.
    /// </summary>
    private Dictionary<KeyValuePair<int, int>, CHonorRankUnitConfig> mapConfig = new Dictionary<KeyValuePair<int, int>, CHonorRankUnitConfig>();

    public CHonorRankConfig()
    {

    }


    public bool IsNeedConvertEncoding()
    {
        return true;
    }
    public void LoaderConfig()
    {
        CHonorRankConfig.LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper fileHelper = new CSVFileHelper();
        bool bRet = fileHelper.open(buf);
        // On a failed open the old map is left untouched.
        if (!bRet)
            return;
        //解析
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in fileHelper.mapData)
        {
            CHonorRankUnitConfig unit = new CHonorRankUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }
    public void AppendData(CHonorRankUnitConfig unit)
    {
        KeyValuePair<int, int> _keyValuePair = new KeyValuePair<int, int>(unit.nHonorTypeID, unit.nRank);
        if (this.mapConfig.ContainsKey(_keyValuePair))
        {
            // For a repeated type/rank pair, the last row loaded wins.
            this.mapConfig[_keyValuePair] = unit;
            return;
        }
        this.mapConfig.Add(_keyValuePair, unit);
    }
    public CHonorRankUnitConfig GetData(int nHonorTypeID, int nRank)
    {
        KeyValuePair<int, int> _keyValuePair = new KeyValuePair<int, int>(nHonorTypeID, nRank);
        if (this.mapConfig.ContainsKey(_keyValuePair))
        {
            return this.mapConfig[_keyValuePair];
        }
        return null;
    }
}
