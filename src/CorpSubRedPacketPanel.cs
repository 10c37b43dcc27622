/*
 * Drives a two-column red-packet view: the center column lists the packets from GetMyRedPacket
 * three to a row, and the right column lists the packets from GetCorpRedPacket one per row. Awake
 * caches the child widgets and builds a pool of reusable rows for each ScrollViewWrapContent.
 * SetCenterData and SetRightData pull fresh lists from CData.corps, toggle the empty-state
 * widgets, then reset their scroll view. The wrap content then fills rows through
 * OnInitializeItemCenter or OnInitializeItemRight by real index. Both callbacks read the list
 * fields, so the matching Set*Data call must run first for rows to show current data.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpSubRedPacketPanel : MonoBehaviour
{
    /// <summary>
    /// Row spacing is passed to both InitChilds and InitWrapInfo, so the pooled row positions and
    /// the wrap step always match.
    /// </summary>
    private const int ROW_SPACE_CENTER = 235;
    private const int ROW_SPACE_RIGHT = 125;

    #region 中间布局控件
    GameObject goCenter;
    ExButton m_btnHelp;
    UILabel m_txtNoData;
    UILabel m_txtRightNoData;
    UISprite m_sprTitle;
    UIScrollView m_centerScView;
    UIPanel m_panelCenterScrollView;
    /// <summary>
    /// Captured in Awake before any scrolling, so InitScrollViewWrapInfoCenter can snap back to it.
    /// </summary>
    Vector3 posCenterScView;       // scrollview起始pos
    GameObject m_CenterRedPacketCell;
    ScrollViewWrapContent m_centerWrapBag;
    #endregion

    #region 右侧布局控件
    GameObject goRight;
    UIScrollView m_rightScView;
    UIPanel m_panelRightScrollView;
    Vector3 posRightScView;       // scrollview起始pos
    GameObject m_rightRedPacketCell;
    ScrollViewWrapContent m_rightWrapBag;
    #endregion

    #region 私有变量
    /// <summary>
    /// SetCenterData replaces this list as a whole, and OnInitializeItemCenter reads it by index,
    /// three entries per row.
    /// </summary>
    List<CRedPacketUnitData> lstMyRedPacket = new List<CRedPacketUnitData>();
    List<CorpRedPacketSubSendRedPacketCell> m_listCenterChilds = new List<CorpRedPacketSubSendRedPacketCell>();
    /// <summary>
    /// Packets per center row; it sets both the row count in InitScrollViewWrapInfoCenter and each
    /// row's first index in OnInitializeItemCenter.
    /// </summary>
    private const int EVERY_ROW_AMOUNT = 3;

    private List<CRedPacketUnitData> lstCorpRedPacket = new List<CRedPacketUnitData>();
    private List<CorpRedPacketSubGetRedPacketCell> m_listRightChilds = new List<CorpRedPacketSubGetRedPacketCell>();
    #endregion

    #region 生命周期

    void Awake()
    {
        goCenter = transform.FindChild("Center").gameObject;
        m_btnHelp = goCenter.transform.FindChild("btnHelp").GetComponent<ExButton>();
        m_btnHelp.onClick.Add(new EventDelegate(OnBtnHelpClick));
        m_txtNoData = goCenter.transform.FindChild("txtNoData").GetComponent<UILabel>();

        m_sprTitle = goCenter.transform.FindChild("sprTitle").GetComponent<UISprite>();
        // The title starts hidden at zero scale, and SetCenterData shows it only when there are
        // packets.
        m_sprTitle.transform.localScale = Vector3.zero;

        m_centerScView = goCenter.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        m_CenterRedPacketCell = m_centerScView.transform.FindChild("SendRedPacketCell").gameObject;
        // The template cell is passed to InitChilds below as the row template, so it is hidden
        // here and only the rows built from it appear.
        Utils.SetActiveSafety(m_CenterRedPacketCell, false);
        m_panelCenterScrollView = m_centerScView.transform.GetComponent<UIPanel>();
        posCenterScView = m_centerScView.transform.localPosition;
        m_centerWrapBag = m_centerScView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        // Rows are filled only through this callback, which maps a row's realIndex into
        // lstMyRedPacket.
        m_centerWrapBag.onInitializeItem = OnInitializeItemCenter;
        m_listCenterChilds = m_centerWrapBag.InitChilds<CorpRedPacketSubSendRedPacketCell>(m_CenterRedPacketCell, 1, 4, 0, ROW_SPACE_CENTER, false);
        m_centerWrapBag.InitWrapInfo(ROW_SPACE_CENTER, string.Empty);

        goRight = transform.FindChild("Right").gameObject;
        m_txtRightNoData = goRight.transform.FindChild("txtNoData").GetComponent<UILabel>();
        m_rightScView = goRight.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        m_rightRedPacketCell = m_rightScView.transform.FindChild("GetRedPacketCell").gameObject;
        Utils.SetActiveSafety(m_rightRedPacketCell, false);
        m_panelRightScrollView = m_rightScView.transform.GetComponent<UIPanel>();
        posRightScView = m_rightScView.transform.localPosition;
        m_rightWrapBag = m_rightScView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        m_rightWrapBag.onInitializeItem = OnInitializeItemRight;
        m_listRightChilds = m_rightWrapBag.InitChilds<CorpRedPacketSubGetRedPacketCell>(m_rightRedPacketCell, 1, 8, 0, ROW_SPACE_RIGHT, false);
        m_rightWrapBag.InitWrapInfo(ROW_SPACE_RIGHT, string.Empty);
    }

    public void UpdateDisplay()
    { }

    #endregion

    #region 界面交互

    void OnBtnHelpClick()
    {
        CUIPanelContral.ShowHelpPanel(4025);
    }

    #endregion

    #region 中间布局相关

    public void SetCenterData()
    {
        // Without corps data nothing is refreshed, and the previous list and layout stay on
        // screen.
        if (null == CData.corps) return;

        lstMyRedPacket = CData.corps.GetMyRedPacket();

        // The empty state is switched by scale, not SetActive: with no packets the no-data label
        // is shown and the title hidden, and with packets the reverse.
        if (lstMyRedPacket.Count == 0)
        {
            m_txtNoData.transform.localScale = Vector3.one;
            m_sprTitle.transform.localScale = Vector3.zero;
        }
        else
        {
            m_txtNoData.transform.localScale = Vector3.zero;
            m_sprTitle.transform.localScale = Vector3.one;
        }

        InitScrollViewWrapInfoCenter();
    }

    private void InitScrollViewWrapInfoCenter()
    {
        // A SpringPanel left over from an earlier drag would keep moving the view after the reset
        // below, so it is removed first.
        SpringPanel springPanel = m_centerScView.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            Destroy(springPanel);
        }

        // Restoring both the transform position and the panel clipOffset returns the list to its
        // top, so content and clip region stay in step.
        m_centerScView.transform.localPosition = posCenterScView;
        if (null != m_panelCenterScrollView)
        {
            m_panelCenterScrollView.clipOffset = Vector3.zero;
        }
        m_centerWrapBag.minIndex = 0;

        // The row count is the ceiling of Count / 3: 7 packets give 7 / 3 = 2, plus 1 for the
        // remainder, so 3 rows; 6 give exactly 2; 0 gives 0.
        m_centerWrapBag.maxIndex = lstMyRedPacket.Count / EVERY_ROW_AMOUNT;
        if (lstMyRedPacket.Count % EVERY_ROW_AMOUNT != 0)
        {
            m_centerWrapBag.maxIndex += 1;
        }
        m_centerWrapBag.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Called for each pooled row with its realIndex. Row r shows packets 3r, 3r+1 and 3r+2, and
    /// any slot past the end is passed as null. With 7 packets, row 2 gets index 6 plus two nulls.
    /// A row whose first index is already past Count is hidden.
    /// </summary>
    private void OnInitializeItemCenter(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            // A negative realIndex leaves the row active but untouched.
            if (realIndex < 0)
            {
                return;
            }

            int nIndex = realIndex;
            // Each row object holds its cell under a child named "0"; the loop visits only that
            // child, so nRealIndex equals realIndex.
            for (int i = 0; i < 1; i++)
            {
                int nRealIndex = nIndex + i;
                Transform tsfContext = go.transform.FindChild(i.ToString());
                if (null != tsfContext)
                {
                    CorpRedPacketSubSendRedPacketCell cell = tsfContext.GetComponent<CorpRedPacketSubSendRedPacketCell>();
                    if (null != cell)
                    {
                        cell.gameObject.SetActive(true);

                        int nWriteIndex = EVERY_ROW_AMOUNT * nRealIndex;

                        if (nWriteIndex < lstMyRedPacket.Count && nWriteIndex >= 0)
                        {
                            CRedPacketUnitData data = lstMyRedPacket[nWriteIndex];
                            CRedPacketUnitData data1 = null;
                            if (lstMyRedPacket.Count > nWriteIndex + 1)
                            {
                                data1 = lstMyRedPacket[nWriteIndex + 1];
                            }
                            CRedPacketUnitData data2 = null;
                            if (lstMyRedPacket.Count > nWriteIndex + 2)
                            {
                                data2 = lstMyRedPacket[nWriteIndex + 2];
                            }

                            cell.SetData(data, data1, data2);
                        }
                        else
                        {
                            // Hiding go as well as the cell keeps rows beyond the data from
                            // showing as empty frames.
                            cell.gameObject.SetActive(false);
                            if (i == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 右侧布局相关

    /// <summary>
    /// Follows the same flow as SetCenterData, but there is no title sprite to toggle on this side.
    /// </summary>
    public void SetRightData()
    {
        if (null == CData.corps) return;

        lstCorpRedPacket = CData.corps.GetCorpRedPacket();

        if (lstCorpRedPacket.Count == 0)
        {
            m_txtRightNoData.transform.localScale = Vector3.one;
        }
        else
        {
            m_txtRightNoData.transform.localScale = Vector3.zero;
        }

        InitScrollViewWrapInfoRight();
    }

    private void InitScrollViewWrapInfoRight()
    {
        SpringPanel springPanel = m_rightScView.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            Destroy(springPanel);
        }

        m_rightScView.transform.localPosition = posRightScView;
        if (null != m_panelRightScrollView)
        {
            m_panelRightScrollView.clipOffset = Vector3.zero;
        }
        m_rightWrapBag.minIndex = 0;
        // Each row holds one packet, so the row count is simply Count.
        m_rightWrapBag.maxIndex = lstCorpRedPacket.Count;
        m_rightWrapBag.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Row realIndex maps straight to lstCorpRedPacket[realIndex]; rows past the end are hidden, as
    /// in the center column.
    /// </summary>
    private void OnInitializeItemRight(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            if (realIndex < 0)
            {
                return;
            }

            int nIndex = realIndex;
            for (int i = 0; i < 1; i++)
            {
                int nRealIndex = nIndex + i;
                Transform tsfContext = go.transform.FindChild(i.ToString());
                if (null != tsfContext)
                {
                    CorpRedPacketSubGetRedPacketCell cell = tsfContext.GetComponent<CorpRedPacketSubGetRedPacketCell>();

                    if (null != cell)
                    {
                        cell.gameObject.SetActive(true);

                        if (nRealIndex < lstCorpRedPacket.Count && nRealIndex >= 0)
                        {
                            cell.SetData(lstCorpRedPacket[nRealIndex]);
                        }
                        else
                        {
                            cell.gameObject.SetActive(false);
                            if (i == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                    
                }
            }
        }
    }

    #endregion
}
