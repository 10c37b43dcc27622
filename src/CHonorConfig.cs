/*
 * Holds the honor table loaded from dict_honor.csv, keyed by each row's nID. LoaderConfig passes
 * the file name to the inherited LoadConfigData, and LoaderSuccess parses the returned bytes row
 * by row into CHonorUnitConfig entries stored through AppendData. GetData and GetHonorDic read
 * that map.
 */
using ICSharpCode.SharpZipLib.GZip;
using System.Collections.Generic;

public class CHonorConfig : SingletonConfig<CHonorConfig>, IConfigLoader
{
    public string strFileName = "dict_honor.csv";
    private Dictionary<int, CHonorUnitConfig> mapConfig = new Dictionary<int, CHonorUnitConfig>();

    public CHonorConfig()
    {

    }


    public bool IsNeedConvertEncoding()
    {
        return true;
    }
    public void LoaderConfig()
    {
        CHonorConfig.LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper fileHelper = new CSVFileHelper();
        // If the buffer fails to open, the method returns before Clear, so the entries loaded
        // earlier remain.
        bool bRet = fileHelper.open(buf);
        if (!bRet)
            return;
        //解析
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in fileHelper.mapData)
        {
            CHonorUnitConfig unit = new CHonorUnitConfig();
            unit.Init(pair.Value);
            AppendData(unit);
        }
    }
    public void AppendData(CHonorUnitConfig unit)
    {
        // A later row with the same nID replaces the earlier one, so the last row loaded wins.
        if (this.mapConfig.ContainsKey(unit.nID))
        {
            this.mapConfig[unit.nID] = unit;
            return;
        }
        this.mapConfig.Add(unit.nID, unit);
    }
    public CHonorUnitConfig GetData(int nID)
    {
        if (this.mapConfig.ContainsKey(nID))
        {
            return this.mapConfig[nID];
        }
        return null;
    }
    /// <summary>
    /// 取得荣誉的字典
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, CHonorUnitConfig> GetHonorDic()
    {
        // Returns the field itself, so changes made by a caller alter the loaded table.
        return mapConfig;
    }
}
