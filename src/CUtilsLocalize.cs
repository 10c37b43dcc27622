/*
 * Loads a two-column table from a resource file once and uses it to replace source strings with
 * mapped text. ConvertLocalizeString triggers LoaderConfig on first use. LoaderConfig resolves the
 * file through the version manager, reads it and hands the bytes to LoaderSuccess, which fills the
 * shared dictionary. ReLoadConfigData clears the loaded flag, so the next conversion reads the
 * file again and merges its rows into the entries already present.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 文本替换机制
/// 应对非中文情况下，显示中文的bug。
/// 原理：在读取图片库的时候，从自己的字库里拿相应的图片
/// </summary>
public class CUtilsLocalize : Singleton<CUtilsLocalize>
{
    // 文件的加载
    private bool IsLoad = false;

    /// <summary>
    /// 配置表地址  
    /// </summary>
    public string strFileName = "Localize/localize.txt";

    private Dictionary<String, String> dictKey = new Dictionary<String, String>();

    /// <summary>
    /// 加载配置文件
    /// </summary>
    public void LoaderConfig()
    {
        // The flag is set only after a successful read, so a missing file is looked up again on
        // every conversion.
        if (IsLoad)
        {
            return;
        }
        string strFileNameActual = string.Empty;
        bool bExist = CVersionManager.singleton.IsResFileExist(strFileName, ref strFileNameActual);
        if (!bExist)
        {
            return;
        }
        byte[] bytes = System.IO.File.ReadAllBytes(strFileNameActual);
        if (bytes == null)
        {
            return;
        }

        LoaderSuccess(strFileName, bytes);

        IsLoad = true;
    }

    /// <summary>
    /// 重置标记位
    /// </summary>
    public void ReLoadConfigData()
    {
        IsLoad = false;
    }

    /// <summary>
    /// 配置文件加载成功后解析
    /// </summary>
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper stringFileHelper = new CSVFileHelper();
        if (stringFileHelper == null)
        {
            return;
        }

        bool bRet = stringFileHelper.open(buf);
        if (!bRet)
        {
            return;
        }

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> data in stringFileHelper.mapData)
        {
            CSVFileHelper.stTrunkData trunkData = data.Value;
            int nIndex = 0;
            // Column 0 is the source text and column 1 its replacement. A later row with the same
            // source text overwrites the earlier one.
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
    /// 转换文本
    /// </summary>
    /// <param name="strSrc"></param>
    /// <returns></returns>
    public bool ConvertLocalizeString(ref string strSrc)
    {
        // Null or empty input counts as converted and is left unchanged, without loading the file.
        if (string.IsNullOrEmpty(strSrc))
        {
            return true;
        }

        LoaderConfig();

        if (dictKey.ContainsKey(strSrc))
        {
            strSrc = dictKey[strSrc];
            return true;
        }
        // false means no mapping was found, and strSrc keeps its original value.
        return false;
    }

}
