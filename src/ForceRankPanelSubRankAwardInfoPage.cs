/*
 * Lists the rank reward bands of one ranking as pooled cells stacked in a scroll view, and passes
 * the player's rank to each cell. SetPageData hides and resets all pooled cells, then takes cells
 * from GetCell in config order and places each one 106 units below the last. Cells beyond the band
 * count stay hidden.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

public class ForceRankPanelSubRankAwardInfoPage : MonoBehaviour
{
    private UIScrollView m_infoScrollView;
    private GameObject m_awardInfoCell;
    private List<ForceRankActiveRankAwardInfoCell> m_cellList = new List<ForceRankActiveRankAwardInfoCell>();
    private int m_nHeight = 106;
    private int m_nowIndex = 0;

    void Awake()
    {
        m_infoScrollView = transform.FindChild("RankAwardInfoScrollView").GetComponent<UIScrollView>();
        m_awardInfoCell = transform.FindChild("RankAwardInfoScrollView/AwardItemCell").gameObject;
        m_awardInfoCell.SetActive(false);
    }

    public void SetPageData(int nMyRank,int rankType)
    {
        // Restarts the pool cursor so cells are reused from the first one.
        m_nowIndex = 0;
        Vector3 posBegin = m_awardInfoCell.transform.localPosition;
        int nBeginX = (int)posBegin.x;
        int nBeginY = (int)posBegin.y;
        m_infoScrollView.ResetPosition();
        for (int i = 0; i < m_cellList.Count; i++)
        {
            m_cellList[i].gameObject.SetActive(false);
            m_cellList[i].transform.localPosition = posBegin;
        }

        List<CAwardUnitConfig> awardList = CConfig.Award.GetForceRankActiveRankAward(rankType);
        for (int i = 0; i < awardList.Count; i++)
        {
            ForceRankActiveRankAwardInfoCell cell = GetCell();
            if (cell != null)
            {
                cell.transform.localPosition = new Vector3(nBeginX, nBeginY, 0);
                nBeginY = nBeginY - m_nHeight;
                // Each cell receives the player's rank along with its band config.
                cell.SetCellData(awardList[i], nMyRank);
            }
        }
    }

    /// <summary>
    /// Reuses the cell at the cursor, or clones the inactive template under the scroll view and
    /// keeps it in the pool; the cursor advances in both cases.
    /// </summary>
    private ForceRankActiveRankAwardInfoCell GetCell()
    {
        ForceRankActiveRankAwardInfoCell cell;
        if (m_cellList.Count > m_nowIndex)
        {
            cell = m_cellList[m_nowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(m_infoScrollView.gameObject, m_awardInfoCell).GetComponent<ForceRankActiveRankAwardInfoCell>();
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
