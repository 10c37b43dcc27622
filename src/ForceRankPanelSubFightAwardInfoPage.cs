/*
 * Lists the level reward tiers of one ranking as a vertical column of pooled cells in a scroll
 * view, and highlights the first tier the player's value reaches. SetPageData hides and resets
 * every pooled cell, then walks the config tiers, taking cells from GetCell in order and placing
 * each one a row lower.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

public class ForceRankPanelSubFightAwardInfoPage : MonoBehaviour
{
    private UIScrollView m_infoScrollView;
    private GameObject m_awardInfoCell;
    private List<ForceRankActiveFightAwardInfoCell> m_cellList = new List<ForceRankActiveFightAwardInfoCell>();
    private int m_nHeight = 106;
    private int m_nowIndex = 0;
    /// <summary>
    /// -1 means no tier was reached, so no cell is highlighted.
    /// </summary>
    private int m_nAchieveGrade = -1;   //达成的档次

    void Awake()
    {
        m_infoScrollView = transform.FindChild("FightAwardInfoScrollView").GetComponent<UIScrollView>();
        m_awardInfoCell = transform.FindChild("FightAwardInfoScrollView/FightAwardItemCell").gameObject;
        m_awardInfoCell.SetActive(false);
    }

    public void SetPageData(int nMyFight,int rankType)
    {
        // Restarts the pool cursor so this call reuses cells from the start.
        m_nowIndex = 0;
        m_nAchieveGrade = -1;
        Vector3 posBegin = m_awardInfoCell.transform.localPosition;
        int nBeginX = (int)posBegin.x;
        int nBeginY = (int)posBegin.y;
        m_infoScrollView.ResetPosition();
        for (int i = 0; i < m_cellList.Count; i++)
        {
            m_cellList[i].gameObject.SetActive(false);
            m_cellList[i].transform.localPosition = posBegin;
        }

        List<CAwardUnitConfig> awardList = CConfig.Award.GetForceRankActiveLevelAward((byte)rankType);
        for (int i = 0; i < awardList.Count; i++)
        {
            ForceRankActiveFightAwardInfoCell cell = GetCell();
            if (cell != null)
            {
                cell.transform.localPosition = new Vector3(nBeginX, nBeginY, 0);
                // Rows step down by m_nHeight: y, then y - 106, then y - 212.
                nBeginY = nBeginY - m_nHeight;
                cell.SetCellData(awardList[i], rankType);

                // Only the first qualifying tier counts: with tiers of data1 5000, 3000 and 1000
                // and a value of 3200, the grade is 1.
                if (nMyFight >= awardList[i].data1 && m_nAchieveGrade == -1)
                {
                    m_nAchieveGrade = i;
                }
            }
        }

        // Pool index equals tier index because GetCell advances once per tier, so cell i shows
        // tier i; leftover hidden cells get no highlight.
        for (int i = 0; i < m_cellList.Count; i++)
        {
            if (m_nAchieveGrade == i)
            {
                m_cellList[i].SetHeightLightSelect(true);
            }
            else
            {
                m_cellList[i].SetHeightLightSelect(false);
            }
        }
    }

    /// <summary>
    /// Returns the pooled cell at the cursor, or clones the hidden template into the scroll view
    /// and pools it, advancing the cursor either way.
    /// </summary>
    private ForceRankActiveFightAwardInfoCell GetCell()
    {
        ForceRankActiveFightAwardInfoCell cell;
        if (m_cellList.Count > m_nowIndex)
        {
            cell = m_cellList[m_nowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(m_infoScrollView.gameObject, m_awardInfoCell).GetComponent<ForceRankActiveFightAwardInfoCell>();
            cell.gameObject.SetActive(true);
            m_cellList.Add(cell);
        }
        m_nowIndex++;//取下一个
        if (cell != null)
        {
            cell.gameObject.SetActive(true);
        }
        return cell;
    }
}
