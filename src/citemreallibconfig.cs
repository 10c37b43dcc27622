/*
 * Loads dict_item_real_lib.csv as a flat list of CItemRealLibUnitConfig rows and looks one row up
 * by the pair of nIndex and nAttribType.
 */
using ICSharpCode.SharpZipLib.GZip;
using System.Collections.Generic;

public class CItemRealLibConfig : SingletonConfig<CItemRealLibConfig>, IConfigLoader
{
    public string strFileName = "dict_item_real_lib.csv";
    private List<CItemRealLibUnitConfig> lstConfig = new List<CItemRealLibUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }
    public void LoaderConfig()
    {
        CItemRealLibConfig.LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper fileHelper = new CSVFileHelper();
        bool bRet = fileHelper.open(buf);
        if (!bRet)
            return;
        // Existing rows are dropped only after the buffer opens.
        lstConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in fileHelper.mapData)
        {
            CItemRealLibUnitConfig unit = new CItemRealLibUnitConfig();
            unit.Init(pair.Value);
            lstConfig.Add(unit);
        }
    }

    /// <summary>
    /// 取得库对应的概率属性
    /// </summary>
    /// <param name="nIndex"></param>
    /// <param name="nAttribType"></param>
    /// <returns></returns>
    public CItemRealLibUnitConfig GetConfigByInfo(int nIndex,int nAttribType)
    {
        // Linear search that returns the first row in load order matching both values, or null. A
        // later row with the same pair is never reached.
        for (int i = 0; i < lstConfig.Count; i++)
        {
            if ((lstConfig[i].nIndex == nIndex) && (lstConfig[i].nAttribType == nAttribType))
            {
                return lstConfig[i];
            }
        }

        return null;
    }
}
