/*
 * Maps an accumulated honor value to an honor level using dict_honor_lvl.csv. LoaderSuccess parses
 * each row into a CHonorLvlUnitConfig, keeps it both in a list and in a dictionary keyed by nLev,
 * then sorts the list by ascending nLev. The lookups by honor value scan that sorted list from the
 * top, so they rely on nExp rising together with nLev. The lookup by level uses the dictionary.
 */
using System;
using ICSharpCode.SharpZipLib.GZip;
using System.Collections.Generic;

public class CHonorLvlConfig : SingletonConfig<CHonorLvlConfig>, IConfigLoader
{
    public string strFileName = "dict_honor_lvl.csv";
    private List<CHonorLvlUnitConfig> listHonorLv = new List<CHonorLvlUnitConfig>();
    private Dictionary<int, CHonorLvlUnitConfig> m_dictHonorLv = new Dictionary<int, CHonorLvlUnitConfig>();

    public CHonorLvlConfig() { }


    public bool IsNeedConvertEncoding()
    {
        return true;
    }
    public void LoaderConfig()
    {
        CHonorLvlConfig.LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper fileHelper = new CSVFileHelper();
        bool bRet = fileHelper.open(buf);
        if (!bRet)
            return;
        //解析
        listHonorLv.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in fileHelper.mapData)
        {
            CHonorLvlUnitConfig unit = new CHonorLvlUnitConfig();
            unit.Init(pair.Value);
            listHonorLv.Add(unit);
            if (m_dictHonorLv.ContainsKey(unit.nLev))
            {
                m_dictHonorLv[unit.nLev] = unit;
            }
            else
                m_dictHonorLv.Add(unit.nLev, unit);
        }
        SortList();
    }
    /// <summary>
    /// Bubble sort on nLev: each outer pass compares adjacent pairs from the end and moves the
    /// smallest remaining level down to index i-1. Equal levels are never swapped, so their
    /// relative order is kept.
    /// </summary>
    private void SortList()
    {
        for (int i = 1; i < listHonorLv.Count; i++)
        {
            for (int j = listHonorLv.Count - 1; j >= i; j--)
            {
                bool bIsSwap = false;
                if (listHonorLv[j - 1].nLev > listHonorLv[j].nLev)
                {
                    bIsSwap = true;
                }

                if (bIsSwap)
                {
                    CHonorLvlUnitConfig tmpItem = new CHonorLvlUnitConfig();
                    tmpItem = listHonorLv[j - 1];
                    listHonorLv[j - 1] = listHonorLv[j];
                    listHonorLv[j] = tmpItem;
                }
            }
        }
    }
    /// <summary>
    /// 取得当前荣誉对应的荣誉等级名字
    /// </summary>
    /// <param name="nHonorValue">当前拥有的荣誉数值</param>
    /// <param name="nNowHonor">会返回当前等级已经有的荣誉值</param>
    /// <param name="nNextLevNeedHonor">会返回本级所需的总荣誉值</param>
    /// <returns></returns>
    public string GetHonorLevName(int nHonorValue, ref int nNowHonor, ref int nNextLevNeedHonor)
    {
        string strName = string.Empty;
        // Scans from the highest level down and stops at the first row whose nExp the value
        // reaches. Example with nExp 0, 100, 300 and nHonorValue 150: index 1 matches, nNowHonor =
        // 50 and nNextLevNeedHonor = 300 - 100 = 200. At the top level nNextLevNeedHonor is 0.
        for (int i = listHonorLv.Count - 1; i >= 0; i--)
        {
            if (nHonorValue >= listHonorLv[i].nExp)
            {
                strName = listHonorLv[i].strLvName;
                nNowHonor = nHonorValue - listHonorLv[i].nExp;
                if (nNowHonor < 0)
                {
                    nNowHonor = 0;
                }

                if ((i + 1) < listHonorLv.Count)
                {
                    nNextLevNeedHonor = listHonorLv[i + 1].nExp - listHonorLv[i].nExp;
                }
                else
                {
                    nNextLevNeedHonor = 0;
                }
                break;
            }
        }
        // When no row matches (value below every nExp, or an empty list), the name is empty and
        // both ref values keep what the caller passed in.
        return strName;
    }

    /// <summary>
    /// 取得当前荣誉对应的荣誉等级 
    /// </summary>
    /// <param name="nHonorValue"></param>
    /// <returns></returns>
    public int GetHonorLev(int nHonorValue)
    {
        for (int i = listHonorLv.Count - 1; i >= 0; i--)
        {
            if (nHonorValue >= listHonorLv[i].nExp)
            {
                return listHonorLv[i].nLev;
            }
        }
        // Returned when the value is below every threshold or nothing is loaded.
        return 0;
    }

    //通过荣誉等级来得到荣誉等级的 配置信息
    public CHonorLvlUnitConfig GetHonorLvlInfoByLev(int nHonorLev)
    {
        if (m_dictHonorLv.ContainsKey(nHonorLev))
            return m_dictHonorLv[nHonorLev];
        else
            return null;
    }

}
