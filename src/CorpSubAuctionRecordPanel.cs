/*
 * Shows a paged popup of corps auction log entries, four per page. When LoadUIComplete reports
 * this panel's ID, it asks corps data to query the log. The log-list event then runs SetData,
 * which copies the list, computes the page count and calls SetScViewData to draw the current page.
 * The page buttons change m_nowPage and redraw. Rows come from a pool of template clones handed
 * out by GetCell, whose cursor m_nIndex is zeroed on every draw.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpSubAuctionRecordPanel : MonoBehaviour
{
    /// <summary>
    /// Vertical gap in local units between rows on a page.
    /// </summary>
    private const int COL_SPACE = 102;
    /// <summary>
    /// Entries shown per page; also the divisor for the page count.
    /// </summary>
    private const int PAGE_COUNT = 4;

    private ExButton m_btnClose;
    private ExButton m_btnLeftPage;
    private ExButton m_btnRightPage;
    private UILabel m_txtPage;
    private UILabel m_txtNoData;

    private UIScrollView m_scView;
    private GameObject m_auctionCell;

    /// <summary>
    /// Current page, counted from 1.
    /// </summary>
    private int m_nowPage = 1;
    /// <summary>
    /// Total pages; SetData makes it at least 1 even for an empty log.
    /// </summary>
    private int m_nPageCount = 0;
    private int m_nIndex = 0;

    private List<CorpAuctionRecordSubAuctionCell> m_cellList = new List<CorpAuctionRecordSubAuctionCell>();
    private List<CCorpAuctionLogUnitData> m_lstAuctionLog = new List<CCorpAuctionLogUnitData>();

    // Use this for initialization
    void Awake()
    {
        GameObject goAuctionInfo = transform.FindChild("AuctionRecord").gameObject;
        // Tapping the backdrop closes the popup just like the close button.
        Utils.UIOnClick(gameObject, "sprMark", OnBtnCloseClick, true);
        m_btnClose = transform.FindChild("AuctionRecord/close").GetComponent<ExButton>();
        UIEventListener.Get(m_btnClose.gameObject).onClick = OnBtnCloseClick;
        m_btnLeftPage = transform.FindChild("AuctionRecord/bottom/left").GetComponent<ExButton>();
        m_btnLeftPage.onClick.Add(new EventDelegate(OnBtnLeftPageClick));
        m_btnRightPage = transform.FindChild("AuctionRecord/bottom/right").GetComponent<ExButton>();
        m_btnRightPage.onClick.Add(new EventDelegate(OnBtnRightPageClick));
        // Both page buttons stay hidden until SetScViewData decides which apply.
        Utils.SetActiveSafety(m_btnLeftPage.gameObject, false);
        Utils.SetActiveSafety(m_btnRightPage.gameObject, false);

        m_txtPage = transform.FindChild("AuctionRecord/bottom/page/Label").GetComponent<UILabel>();
        m_txtNoData = transform.FindChild("AuctionRecord/txtNoData").GetComponent<UILabel>();
        m_txtNoData.text = string.Empty;

        m_scView = transform.FindChild("AuctionRecord/Scroll View").GetComponent<UIScrollView>();
        m_auctionCell = m_scView.transform.FindChild("AuctionCell").gameObject;

        Utils.SetActiveSafety(m_auctionCell, false);

        // OnDestroy unregisters these same two event names.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));
        EventDispatcher.GameWorld.Regist("strCorpAuctionLogList", new MyEventHandler(OnAuctionLogListEvent));
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));
        EventDispatcher.GameWorld.UnRegist("strCorpAuctionLogList", new MyEventHandler(OnAuctionLogListEvent));
    }

    object OnLoadUIComplete(params object[] objs)
    {
        // The loaded panel's ID arrives at index 0; loads of other panels are ignored.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID != CUIIDDefine.UI_CORP_AUCTION_RECORD_PANEL)
        {
            return null;
        }

        CData.corps.QueryAuctionLogLst();

        return null;
    }

    object OnAuctionLogListEvent(params object[] objs)
    {
        SetData();

        return null;
    }

    void OnBtnCloseClick(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    void OnBtnLeftPageClick()
    {
        m_nowPage--;
        SetScViewData();
    }

    void OnBtnRightPageClick()
    {
        m_nowPage++;
        SetScViewData();
    }

    void SetData()
    {
        m_lstAuctionLog = CData.corps.GetCorpAuctionLogList();
        // Worked example: 9 entries give 9/4 = 2 plus one for the remainder, so 3 pages; 8 give 2;
        // 0 give 0, bumped to 1 so the label reads 1/1.
        m_nPageCount = m_lstAuctionLog.Count / PAGE_COUNT;
        if (m_lstAuctionLog.Count % PAGE_COUNT > 0 || m_nPageCount == 0)
        {
            m_nPageCount++;
        }

        m_txtNoData.text = (m_lstAuctionLog.Count == 0 ? CConfig.CString.FormatStr("corp_auction_no_data") : string.Empty);

        SetScViewData();
    }

    void SetScViewData()
    {
        m_txtPage.text = Utils.FormatString(m_nowPage, "/", m_nPageCount);
        // Left is hidden on page 1 and right on the last page; with a single page both are hidden.
        Utils.SetActiveSafety(m_btnLeftPage.gameObject, !(m_nowPage == 1));
        Utils.SetActiveSafety(m_btnRightPage.gameObject, !(m_nowPage == m_nPageCount));

        m_nIndex = 0;

        Vector3 pos = m_auctionCell.transform.localPosition;
        int x = (int)pos.x;
        int y = (int)pos.y;

        m_scView.ResetPosition();

        // Every pooled cell is hidden first, so only those GetCell hands out in this draw show.
        for (int i = 0; i < m_cellList.Count; i++)
        {
            m_cellList[i].gameObject.SetActive(false);
            m_cellList[i].transform.localPosition = pos;
        }

        // Inclusive index range of the page, e.g. page 2 covers entries 4 to 7.
        int nOriginIdx = (m_nowPage - 1) * PAGE_COUNT;
        int nMaxIdx = m_nowPage * PAGE_COUNT - 1;

        // Entries outside the range are skipped, so a short last page uses fewer cells.
        for (int i = 0; i < m_lstAuctionLog.Count; i++)
        {
            if (nOriginIdx <= i && i <= nMaxIdx)
            {
                CorpAuctionRecordSubAuctionCell cell = GetCell();
                if (cell != null)
                {
                    cell.transform.localPosition = new Vector3(x, y, 0);
                    y -= COL_SPACE;
                    cell.SetData(m_lstAuctionLog[i]);
                }
            }
        }
    }

    /// <summary>
    /// Returns the pool entry at the cursor or clones and appends a new one past the end, then
    /// advances the cursor and activates the cell.
    /// </summary>
    private CorpAuctionRecordSubAuctionCell GetCell()
    {
        CorpAuctionRecordSubAuctionCell cell = null;

        if (m_cellList.Count > m_nIndex)
        {
            cell = m_cellList[m_nIndex];
        }
        else
        {
            GameObject goCell = NGUITools.AddChild(m_scView.gameObject, m_auctionCell);
            cell = goCell.GetComponent<CorpAuctionRecordSubAuctionCell>();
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
}
