/*
 * Holds the UI string table, keyed by the text in its first column and filled through the
 * SingletonConfig loading path. LoaderConfig passes the file name to LoadConfigData, and
 * LoaderSuccess parses the bytes it receives into the dictionary that GetValue reads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 本地化UI 字符串
/// </summary>
public class CUtilsLocalizeUIString : SingletonConfig<CUtilsLocalizeUIString>, IConfigLoader
{
    /// <summary>
    /// 配置表地址  
    /// </summary>
    public string strFileName = "Localize/stringUI.txt";

    private Dictionary<String, String> dictKey = new Dictionary<string, string>();

    /// <summary>
    /// 是否需要编码转换
    /// </summary>
    /// <returns></returns>
    public bool IsNeedConvertEncoding()
    {
        return true;   // UI字符串需要转码 因为UI用到的部分GBK字符串 在手机上显示不出来
    }

    public void LoaderConfig()
    {
        SingletonConfig<CUtilsLocalizeUIString>.LoadConfigData(strFileName);
    }

    /// <summary>
    /// 配置文件加载成功后解析
    /// </summary>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper stringFileHelper = new CSVFileHelper();
        bool bRet = stringFileHelper.open(buf);
        if (!bRet)
        {
            return;
        }

        // Each successful parse replaces the whole table, so keys removed from the file disappear
        // after a reload. A failed open returns earlier and leaves the previous contents in place.
        dictKey.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> data in stringFileHelper.mapData)
        {
            CSVFileHelper.stTrunkData trunkData = data.Value;
            int nIndex = 0;
            // Column 0 is the key and column 1 the text. When a key repeats, the last row wins.
            String strBase = trunkData.GetValue(nIndex++);
            String strCountry = trunkData.GetValue(nIndex++);
            if (dictKey.ContainsKey(strBase))
            {
                dictKey[strBase] = strCountry;
            }
            else
            {
                dictKey.Add(strBase, strCountry);
            }
        }
    }

    /// <summary>
    /// 获得本地化串
    /// </summary>
    public string GetValue(string strKey)
    {
        string val;
        // A missing key gives an empty string rather than null, so a caller cannot tell a missing
        // key from an empty value.
        if (dictKey.TryGetValue(strKey, out val))
        {
            return val;
        }
        return string.Empty;
    }
}
