/*
 * Shows a scrolling list of corps castle entries (castle name, owning corps, castle level) in a
 * wrap-content view that reuses a fixed set of row objects. The first UpdateDisplay clears the
 * list and sends a query through CData.guildwar. The "event_query_corps_all_castles_list_info"
 * event then sets m_isSendMessage and redraws from GetCorpsCastleList. InitScrollViewWrapInfo
 * scrolls back to the top and sets the data range, and OnInitializeItem fills each reused row by
 * its index.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpBattleScoreSubCorpBattleScoreCorpsPage : MonoBehaviour
{
    private UILabel m_labelTitle;
    private UIScrollView m_scScoreList;
    private GameObject m_goScoreCell;
    private ScrollViewWrapContent m_scWrap;
    private UILabel m_labelNoRankTip;
    /// <summary>
    /// False until the sync event fires. After that, every UpdateDisplay reads the cached list and
    /// sends no further query.
    /// </summary>
    private bool m_isSendMessage;


    private List<CorpBattleScoreSubCorpBattleScoreCorpsCell> m_cellList = new List<CorpBattleScoreSubCorpBattleScoreCorpsCell>();
    private List<CCorpsCastleUnitData> m_lstDisplay = new List<CCorpsCastleUnitData>();
    private bool m_bCreateUI;

    private void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        EventDispatcher.GameWorld.Regist("event_query_corps_all_castles_list_info", OnRankSyncEvent);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_query_corps_all_castles_list_info", OnRankSyncEvent);
    }

    private object OnRankSyncEvent(params object[] objs)
    {
        m_isSendMessage = true;
        UpdateDisplay();
        return null;
    }
    
    public void UpdateDisplay()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        if (!m_isSendMessage)
        {
            // Cleared while waiting, so the empty tip shows and the wrap range is set to zero
            // until the reply arrives.
            m_lstDisplay.Clear();
            CData.guildwar.QueryAllCorpsCastleInfo();
        }
        else
        {
            m_lstDisplay = CData.guildwar.GetCorpsCastleList();
        }
        // Even on an empty list the wrap info is reset below, so rows from an earlier display are
        // hidden.
        bool isTipShow = m_lstDisplay.Count == 0;
        Utils.SetActiveSafety(m_labelNoRankTip, isTipShow);
        InitScrollViewWrapInfo();
    }
    public void SetTitle(string strTitle)
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        m_labelTitle.text = strTitle;
    }
    private void CreateUI()
    {
        m_bCreateUI = true;
        Utils.AttachComponentByPath(ref m_labelTitle, transform, "txtDayInfo");
        // Blanked until SetTitle supplies the text.
        m_labelTitle.text = string.Empty;
        Utils.AttachComponentByPath(ref m_scScoreList, transform, "ScoreList");
        Utils.AttachGameObjectByPath(ref m_goScoreCell, transform, "AwardItemCell");
        Utils.AttachComponentByPath(ref m_scWrap, transform, "ScoreList/GameObject");
        Utils.AttachComponentByPath(ref m_labelNoRankTip, transform, "txtNoInfoTip");
        // The same 30-unit height feeds both row creation and wrap spacing, so the two values must
        // match.
        int cellHeight = 30;
        m_scWrap.onInitializeItem = OnInitializeItem;
        m_cellList = m_scWrap.InitChilds<CorpBattleScoreSubCorpBattleScoreCorpsCell>(m_goScoreCell, 1, 20, 0, cellHeight);
        m_scWrap.InitWrapInfo(cellHeight, string.Empty);

        // The template row is hidden once rows have been built from it, so it never shows as an
        // extra row.
        Utils.SetActiveSafety(m_goScoreCell, false);
        Utils.SetActiveSafety(m_labelNoRankTip, false);
    }
    private void InitScrollViewWrapInfo()
    {
        // An active SpringPanel would keep animating the list away from the reset position below,
        // so it is destroyed first.
        SpringPanel spPanel = m_scScoreList.GetComponent<SpringPanel>();
        if (spPanel != null)
        {
            Destroy(spPanel);
        }
        // Position and clipOffset are zeroed together; zeroing only one would leave the clip
        // window and content out of step.
        m_scScoreList.transform.localPosition = Vector3.zero;
        UIPanel panel = m_scScoreList.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        // Example: with 5 entries the range is 0 to 5, and any row whose index reaches 5 is hidden
        // by the range check in OnInitializeItem.
        m_scWrap.maxIndex = m_lstDisplay.Count;
        m_scWrap.SortBasedOnScrollMovement();
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            // Rows with a negative index are left active but not filled.
            if (realIndex < 0)
                return;
            int showIndex = Mathf.Abs(realIndex);
            const int COL = 1;
            for (int col = 0; col < COL; col++)
            {
                // With COL equal to 1, the data index is simply the row's real index, so realIndex
                // 3 shows entry 3.
                int nDataIndex = showIndex + col;
                var childTrans = go.transform.FindChild(col.ToString());
                if (childTrans != null)
                {
                    var signCell = childTrans.GetComponent<CorpBattleScoreSubCorpBattleScoreCorpsCell>();
                    if (null != signCell)
                    {
                        signCell.gameObject.SetActive(true);
                        if (nDataIndex < m_lstDisplay.Count && nDataIndex >= 0)
                        {
                            CCorpsCastleUnitData data = m_lstDisplay[nDataIndex];
                            // If the castle ID has no config, the row still shows, with level 0
                            // and an empty castle name.
                            CCorpsCastleUnitConfig config = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(data.nCastleID);
                            int castleLevel = config == null ? 0 : config.nLevel;
                            string castleName = config == null ? string.Empty : config.strName;
                            signCell.SetData(castleName, data.strCorpName, castleLevel);
                        }
                        else
                        {
                            signCell.gameObject.SetActive(false);
                            // If the first column has no data, the whole row object is hidden.
                            if (col == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
}
