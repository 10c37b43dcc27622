/*
 * Loads lottery draw settings from dict_activity_lottery.csv, keyed by draw count. While loading
 * it also collects the distinct VIP levels the rows require and the highest draw count. Lookups
 * clamp to that highest count, pick a row by VIP level, or format the VIP levels as display text.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CActivityLottery : SingletonConfig<CActivityLottery>, IConfigLoader
{
	public string strFileName = "dict_activity_lottery.csv";
	
	private Dictionary<int, CActivityLotteryUnitConfig> mapConfig = new Dictionary<int, CActivityLotteryUnitConfig>();
    public readonly List<int> vipList = new List<int>();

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
		CSVFileHelper data = new CSVFileHelper();
		bool results = data.open(buf);
		if (results == false)
		{
			return ;
		}
		
		mapConfig.Clear();
        vipList.Clear();
        foreach (var item in data.mapData)
		{
		    var unit = new CActivityLotteryUnitConfig();
			unit.Init(item.Value);
			AppendData(unit);
		}
    }
    
    /// <summary>
    /// Largest drawCnt seen while appending rows. GetData clamps requests to this value.
    /// </summary>
    public int maxTimes;

    /// <summary>
    /// A row with a repeated drawCnt replaces the earlier one, but its reqVip still goes into
    /// vipList. That list keeps first-seen order without duplicates.
    /// </summary>
    private void AppendData(CActivityLotteryUnitConfig unit)
    {
		int key = unit.drawCnt;
		if (mapConfig.ContainsKey(key))
		{
            mapConfig[key]=unit;
		}
		else
		{
			mapConfig.Add(key, unit);
        }
        if (!vipList.Contains(unit.reqVip))
        {
            vipList.Add(unit.reqVip);
        }
        if (unit.drawCnt>maxTimes)
        {
            maxTimes = unit.drawCnt;
        }
    }

    /// <summary>
    /// Walks the entries in the dictionary's enumeration order. It keeps the last entry whose
    /// reqVip is at most lv and stops at the first entry that needs more. Returns null if the first
    /// entry already needs more.
    /// </summary>
    public CActivityLotteryUnitConfig GetDataByVipLv(int lv)
    {
        CActivityLotteryUnitConfig temp=null;
        foreach (var item in mapConfig)
        {
            if (item.Value.reqVip <= lv)
            {
                temp = item.Value;
            }
            else
            {
                break;
            }
        }
        return temp;
    }

    /// <summary>
    /// Counts above maxTimes are clamped: with maxTimes 10, a count of 15 looks up row 10. A
    /// missing key returns null.
    /// </summary>
    public CActivityLotteryUnitConfig GetData(int count)
	{
		if (count > maxTimes)
		{
		    count = maxTimes;
		}

	    CActivityLotteryUnitConfig data;
	    return mapConfig.TryGetValue(count, out data) ? data : null;
    }

    /// <summary>
    /// VIP level 0 is skipped, and every other level is formatted together with the separator text.
    /// The last character of the joined text is then removed. An empty result is returned
    /// unchanged.
    /// </summary>
    public string GetVipList()
    {
        string strVipList = string.Empty;
        string strSeparator = CConfig.CString.FormatStr("activity_lottery_separator");
        string tempStr = CConfig.CString.GetStr("activity_lottery_vip");
        for (int i = 0; i < vipList.Count; i++)
        {
            int nVip = vipList[i];
            if (nVip> 0)
            {
                strVipList += string.Format(tempStr, nVip.ToString(), strSeparator);
            }
        }
        if (strVipList.Length == 0)
        {
            return strVipList;
        }
        return strVipList.Remove(strVipList.Length - 1, 1);
    }
}
