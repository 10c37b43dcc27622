/*
 * Fills a scrolling list of corps auction item cells and an auction bonus label. The cells are
 * pooled objects cloned from a hidden template. UpdateDisplay sets the bonus caption and calls
 * SetAuctionData(0), which resets every pooled cell, refreshes the bonus, then hands out cells
 * through GetCell and stacks them downward from the template's position. A nonzero auction ID
 * instead drops the matching cell and re-lays out the rest without reloading data. UpdateAuction
 * and UpdateLmtNum push price and limit changes into cells found by item ID, and m_nIndex is the
 * cursor GetCell shares with each fill pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpSubAuctionInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Vertical gap in local units between rows; every placed cell moves the next row down by this
    /// amount.
    /// </summary>
    private const int COL_SPACE = 100;

    private UILabel m_txtbonus;
    private UILabel m_txtbonusValue;

    private ExButton m_btnRecord;
    private UILabel m_txtNoData;

    private UIScrollView m_scView;
    /// <summary>
    /// Hidden template row; its local position anchors the first row and each new cell is a clone
    /// of it.
    /// </summary>
    private GameObject m_auctionCell;

    /// <summary>
    /// Pool of cell instances, reused across refreshes; it grows only when GetCell runs past its
    /// end.
    /// </summary>
    private List<CorpAuctionInfoSubAuctionCell> m_cellList = new List<CorpAuctionInfoSubAuctionCell>();

    /// <summary>
    /// Count of pooled cells handed out in the current fill pass; it must be zeroed before a pass
    /// so GetCell starts from the first slot.
    /// </summary>
    private int m_nIndex = 0;

    // Use this for initialization
    void Awake()
    {
        GameObject goAuctionInfo = transform.FindChild("AuctionInfo").gameObject;
        m_txtbonus = transform.FindChild("AuctionInfo/bonus").GetComponent<UILabel>();
        m_txtbonusValue = transform.FindChild("AuctionInfo/bonus/value").GetComponent<UILabel>();
        m_txtNoData = transform.FindChild("AuctionInfo/txtNoData").GetComponent<UILabel>();
        m_txtNoData.text = string.Empty;

        m_btnRecord = transform.FindChild("AuctionInfo/btnRecord").GetComponent<ExButton>();
        m_btnRecord.onClick.Add(new EventDelegate(OnBtnRecordClick));



        m_scView = transform.FindChild("AuctionInfo/Scroll View").GetComponent<UIScrollView>();
        m_auctionCell = m_scView.transform.FindChild("auctionCell").gameObject;

        // The template is kept inactive so it never shows as a row; GetCell activates the clones.
        Utils.SetActiveSafety(m_auctionCell, false);
    }

    void OnBtnRecordClick()
    {
        CUIPanelContral.ShowCorpsAuctionRecordPanel();
    }

    public void UpdateDisplay()
    {
        m_txtbonus.text = CConfig.CString.FormatStr("corp_auction_bonus");

        SetAuctionData(0);
    }

    /// <summary>
    /// With 0 it rebuilds all rows from corps data; with an ID it removes matching cells and closes
    /// the gap, e.g. rows at y 0, -100, -200 with the middle removed become 0 and -100.
    /// </summary>
    public void SetAuctionData(long nAuctionID = 0)
    {
        m_nIndex = 0;

        Vector3 pos = m_auctionCell.transform.localPosition;
        int x = (int)pos.x;
        int y = (int)pos.y;

        m_scView.ResetPosition();

        // Walks backward so RemoveAt(i) never shifts an index still to be visited.
        for (int i = m_cellList.Count - 1; i >= 0; i--)
        {
            if (m_cellList[i] != null)
            {
                m_cellList[i].gameObject.SetActive(false);
                m_cellList[i].transform.localPosition = pos;
                m_cellList[i].SetData(null);
                if (m_cellList[i].m_itemData.n64ID == nAuctionID)
                {
                    m_cellList.RemoveAt(i);
                }
            }
        }

        // Removal path: reactivates the surviving cells and restacks them, returning before the
        // bonus refresh and data reload.
        if (nAuctionID != 0)
        {
            for (int i = 0; i < m_cellList.Count; i++)
            {
                m_cellList[i].gameObject.SetActive(true);
                m_cellList[i].transform.localPosition = new Vector3(x, y, 0);
                y -= COL_SPACE;
            }

            return;
        }

        SetBonusData();

        m_scView.ResetPosition();

        // Hides and clears the whole pool again so cells beyond the new item count stay hidden.
        for (int i = 0; i < m_cellList.Count; i++)
        {
            m_cellList[i].gameObject.SetActive(false);
            m_cellList[i].transform.localPosition = pos;
            m_cellList[i].SetData(null);
        }

        List<CCorpAuctionItem> list = CData.corps.GetCorpAuctionAllItems();
        // The empty-list message appears only when corps data has no items; otherwise the label is
        // cleared.
        m_txtNoData.text = (list.Count == 0 ? CConfig.CString.FormatStr("corp_auction_no_auction_data") : string.Empty);

        // Each item takes the next pooled cell; with the template at y 0 and three items, cells
        // land at 0, -100 and -200.
        for (int i = 0; i < list.Count; i++)
        {
            CorpAuctionInfoSubAuctionCell cell = GetCell();
            if (cell != null)
            {
                cell.transform.localPosition = new Vector3(x, y, 0);
                y -= COL_SPACE;
                cell.SetData(list[i]);
            }
        }
    }

    /// <summary>
    /// Reuses the pool entry at the cursor, or clones the template under the scroll view and
    /// appends it once the pool is exhausted; then advances the cursor and activates the cell.
    /// </summary>
    private CorpAuctionInfoSubAuctionCell GetCell()
    {
        CorpAuctionInfoSubAuctionCell cell = null;

        if (m_cellList.Count > m_nIndex)
        {
            cell = m_cellList[m_nIndex];
        }
        else
        {
            GameObject goCell = NGUITools.AddChild(m_scView.gameObject, m_auctionCell);
            cell = goCell.GetComponent<CorpAuctionInfoSubAuctionCell>();
            cell.gameObject.SetActive(true);

            m_cellList.Add(cell);
        }

        m_nIndex++;

        if (cell != null)
        {
            cell.gameObject.SetActive(true);
        }

        return cell;
    }

    /// <summary>
    /// Only the first cell with the matching ID gets the price, and a zero price updates nothing.
    /// </summary>
    public void UpdateAuction(long nID, int nPrice, bool bRefreshOnTime)
    {
        for (int i = 0; i < m_cellList.Count; i++)
        {
            if (m_cellList[i].m_itemData.n64ID == nID && nPrice != 0)
            {
                m_cellList[i].SetCurPrice(nPrice, bRefreshOnTime);
                break;
            }
        }
    }

    /// <summary>
    /// Finds the item type of the cell with this ID, then calls SetLimitData on every cell of that
    /// type so they refresh together.
    /// </summary>
    public void UpdateLmtNum(long nID, bool bRefreshOnTime, bool bHasAuctioned, bool bAuctionBySelf = false)
    {
        int nItemTypeID = 0;
        for (int i = 0; i < m_cellList.Count; i++)
        {
            if (m_cellList[i].m_itemData.n64ID == nID)
            {
                // Since && binds tighter than ||, the match counts when it is not a timed refresh,
                // when a timed refresh follows an auction, or when the player bid.
                if (bRefreshOnTime && bHasAuctioned || !bRefreshOnTime || bAuctionBySelf)
                {
                    nItemTypeID = m_cellList[i].m_itemData.nItemTypeID;
                    break;
                }
            }
        }

        // No qualifying cell, or a type ID of 0, leaves every cell untouched.
        if (nItemTypeID == 0)
        {
            return;
        }

        for (int i = 0; i < m_cellList.Count; i++)
        {
            if (m_cellList[i].m_itemData.nItemTypeID == nItemTypeID)
            {
                m_cellList[i].SetLimitData(bRefreshOnTime);
            }
        }
    }

    public void SetBonusData(bool bRefresh = false)
    {
        // On a refresh, a label already showing 0 means the bonus row is hidden, so nothing is
        // redrawn.
        if (bRefresh && int.Parse(m_txtbonusValue.text) == 0)
        {
            return;
        }

        int nAuctionBonus = CData.corps.nAuctionBonus;
        if (nAuctionBonus == 0)
        {
            // A zero bonus collapses the caption by scaling it to zero while the value still reads
            // 0.
            m_txtbonus.transform.localScale = Vector3.zero;
            m_txtbonusValue.text = "0";
        }
        else
        {
            m_txtbonus.transform.localScale = Vector3.one;
            m_txtbonusValue.text = nAuctionBonus.ToString();
        }
    }
}
