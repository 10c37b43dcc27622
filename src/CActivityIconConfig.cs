/*
 * Reorders and hides activity icon buttons using per-button settings from active_icon.csv, keyed
 * by the button object's name. After LoaderSuccess fills the table, ResetBtnPosition splits the
 * given buttons into configured and unconfigured groups and rebuilds their order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CActivityIconConfig : SingletonConfig<CActivityIconConfig>, IConfigLoader
{
    public string strFileName = "active_icon.csv";
    private Dictionary<string, CActivityIconUnitConfig> m_dictWeight = new Dictionary<string, CActivityIconUnitConfig>();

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
        if (results == false) { return; }

        m_dictWeight.Clear();
        foreach (var item in data.mapData)
        {
            CActivityIconUnitConfig unit = new CActivityIconUnitConfig();
            unit.Init(item.Value);
            // Dictionary.Add throws on a repeated btnName, so each button name may appear in only
            // one row.
            m_dictWeight.Add(unit.btnName, unit);
        }
    }

    /// <summary>
    /// Configured buttons with sw 0 are deactivated and left out of the result. The other
    /// configured buttons are sorted by ascending priority and placed first. Unconfigured buttons
    /// follow in their original order. The caller's list reference is replaced with the new list.
    /// </summary>
    public void ResetBtnPosition(ref List<ExButton> listBtn)
    {
        List<ExButton> listTop = new List<ExButton>();
        List<ExButton> listBottom = new List<ExButton>();

        for (int i = 0; i < listBtn.Count; i++)
        {
            ExButton btn = listBtn[i];
            CActivityIconUnitConfig config = null;
            if (m_dictWeight.TryGetValue(btn.name, out config))
            {
                if (config.sw == 0)
                {
                    btn.gameObject.SetActive(false);
                    continue;
                }
                listTop.Add(btn);
            }
            else
            {
                listBottom.Add(btn);
            }
        }
        //排序
        listTop.Sort((ExButton l, ExButton r) => { return m_dictWeight[l.name].priority.CompareTo(m_dictWeight[r.name].priority); });
        listTop.AddRange(listBottom);
        listBtn = listTop;
    }
}
