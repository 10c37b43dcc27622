/*
 * Lays out the rule text for a ranking type as a column of labels, one label per line of the
 * description string. Labels are cloned from a hidden template when needed and kept in m_cellList
 * for reuse. m_nowIndex counts the labels handed out for the current fill, so SetPageData resets
 * it before calling GetCell.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForceRankPanelSubRuleInfoPage : MonoBehaviour
{
    UIScrollView m_ruleInfoScrollView;
    private GameObject m_ruleCell;

    List<UILabel> m_cellList = new List<UILabel>();

    /// <summary>
    /// The index of the next pooled label GetCell hands out; it is reset to 0 on each fill.
    /// </summary>
    int m_nowIndex = 0;
    void Awake()
    {
        m_ruleInfoScrollView = transform.FindChild("RuleInfoScrollView").GetComponent<UIScrollView>();
        m_ruleCell = transform.FindChild("RuleInfoScrollView/RuleCell").gameObject;
        m_ruleCell.gameObject.SetActive(false);
    }

    public void SetPageData(int rankType)
    {
        m_nowIndex = 0;
        // The template's position marks the top of the column, and each label is placed below the
        // previous one.
        Vector3 pos = m_ruleCell.transform.localPosition;
        int nowCellX = (int)pos.x;
        int nowCellY = (int)pos.y;

        m_ruleInfoScrollView.ResetPosition();
        // All pooled labels are hidden and moved back, so labels left over from a longer text do
        // not stay visible.
        for (int i = 0; i < m_cellList.Count; i++)
        {
            m_cellList[i].gameObject.SetActive(false);
            m_cellList[i].transform.localPosition = pos;
        }

        string str = string.Empty;
        if ((byte)rankType == (byte)Protocol.RankListType.RANK_LIGHTSPEAR)
        {
           str = CConfig.CString.GetStr("str_forcerank_activity_desc");
        }
        else
        {
            str = CConfig.CString.GetStr("str_forcerank_activity_desc_1");
        }
        

        // An empty description produces no labels.
        if (str.Length>0)
        {
            // Splits on "\n" and keeps empty entries, so a blank line still takes a label and its
            // spacing.
            string[] strList = str.Split(new string[]{"\n"},System.StringSplitOptions.None);
            for (int i = 0; i < strList.Length; i++)
            {
                UILabel label = GetCell();
                if (label != null)
                {
                    label.text = strList[i];
                    label.transform.localPosition = new Vector3(nowCellX, nowCellY, 0);
                    // The next label goes label.height + 5 lower, using the height after the text
                    // is set; with heights of 20 starting at y 0, labels sit at 0, -25 and -50.
                    nowCellY = nowCellY - (label.height + 5);
                }
            }
        }
    }

    UILabel GetCell()
    {
        UILabel label;
        // A pooled label is reused while any remain; otherwise a new clone is added under the
        // scroll view and pooled.
        if (m_cellList.Count > m_nowIndex)
        {
            label = m_cellList[m_nowIndex];
        }
        else
        {
            label = NGUITools.AddChild(m_ruleInfoScrollView.gameObject, m_ruleCell).GetComponent<UILabel>();
            label.gameObject.SetActive(true);
            m_cellList.Add(label);
        }
        m_nowIndex++;

        if (label != null)
        {
            label.gameObject.SetActive(true);
        }
        return label;
    }
    
}
