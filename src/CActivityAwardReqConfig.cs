/*
 * Holds the rows of activity_award_req.csv in a list and finds the row for a given award
 * requirement type and award index. LoaderSuccess rebuilds the list from the parsed rows and keeps
 * duplicates. The lookup scans that list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 达成奖励自动领取条件
/// </summary>
public class CActivityAwardReqConfig : SingletonConfig<CActivityAwardReqConfig>, IConfigLoader
{
    public string strFileName = "activity_award_req.csv";
    private List<CActivityAwardReqUnitConfig> m_lstConfig = new List<CActivityAwardReqUnitConfig>();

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
        // On a failed parse the old list is kept.
        if (results == false) { return; }

        m_lstConfig.Clear();
        foreach (var item in data.mapData)
        {
            CActivityAwardReqUnitConfig unit = new CActivityAwardReqUnitConfig();
            unit.Init(item.Value);
            m_lstConfig.Add(unit);
        }
    }

    /// <summary>
    /// Scans the list in load order and skips null slots. The first row matching both fields is
    /// returned, and null means there is no match.
    /// </summary>
    public CActivityAwardReqUnitConfig FindConfigByAwardReqType(int awardReqType, int awardIdx)
    {
        for (int i = 0; i < m_lstConfig.Count; i++)
        {
            if (m_lstConfig[i] == null)
                continue;

            if (m_lstConfig[i].nAwardReqType == awardReqType &&
                m_lstConfig[i].nAwardIndex == awardIdx)
            {
                return m_lstConfig[i];
            }
        }

        return null;
    }
}
