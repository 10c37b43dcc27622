/*
 * Shows the ResBoss contest corps ranking (rank, score, corps name) in a wrap-content scroll view
 * that reuses a fixed set of rows. The first UpdateDisplay clears the list and calls
 * CData.corps.QueryCorpsResourceRankInfo. The "strQueryCorpsResourceRankSync" event then sets
 * m_isSendMessage and redraws from GetCorpsResourceRankList. InitScrollViewWrapInfo returns the
 * view to the top with the new data range, and OnInitializeItem writes entries into rows by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpBattleScoreSubCorpResBossScoreCorpsPage : MonoBehaviour
{
    private UILabel m_labelTitle;
    private UIScrollView m_scScoreList;
    private GameObject m_goScoreCell;
    private ScrollViewWrapContent m_scWrap;
    private UILabel m_labelNoRankTip;
    /// <summary>
    /// Becomes true on the first sync event and is never reset, so only the first UpdateDisplay
    /// sends the resource rank query.
    /// </summary>
    private bool m_isSendMessage;


    private List<CorpBattleScoreSubCorpResBossScoreCorpsCell> m_cellList = new List<CorpBattleScoreSubCorpResBossScoreCorpsCell>();
    private List<CCorpsResourceRankUnitData> m_lstDisplay = new List<CCorpsResourceRankUnitData>();
    private bool m_bCreateUI;

    private void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        EventDispatcher.GameWorld.Regist("strQueryCorpsResourceRankSync", OnRankSyncEvent);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryCorpsResourceRankSync", OnRankSyncEvent);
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
            // While the query is in flight the list is empty, so the no-rank tip is what the user
            // sees.
            m_lstDisplay.Clear();
            CData.corps.QueryCorpsResourceRankInfo();
        }
        else
        {
            // Later redraws take the list returned by CData.corps as the display source.
            m_lstDisplay = CData.corps.GetCorpsResourceRankList();
        }
        // An empty result shows the tip; the wrap is still reset so stale rows are cleared.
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
        // Cleared until SetTitle runs from the owning panel.
        m_labelTitle.text = string.Empty;
        Utils.AttachComponentByPath(ref m_scScoreList, transform, "ScoreList");
        Utils.AttachGameObjectByPath(ref m_goScoreCell, transform, "AwardItemCell");
        Utils.AttachComponentByPath(ref m_scWrap, transform, "ScoreList/GameObject");
        Utils.AttachComponentByPath(ref m_labelNoRankTip, transform, "txtNoInfoTip");
        // This height drives both the created rows and the wrap spacing, so both uses must stay
        // equal.
        int cellHeight = 30;
        m_scWrap.onInitializeItem = OnInitializeItem;
        m_cellList = m_scWrap.InitChilds<CorpBattleScoreSubCorpResBossScoreCorpsCell>(m_goScoreCell, 1, 20, 0, cellHeight);
        m_scWrap.InitWrapInfo(cellHeight, string.Empty);

        // Hidden after rows are created from it, so the template is not displayed as a row.
        Utils.SetActiveSafety(m_goScoreCell, false);
        Utils.SetActiveSafety(m_labelNoRankTip, false);
    }
    private void InitScrollViewWrapInfo()
    {
        // A running SpringPanel would drag the list away from the zeroed position, so it is
        // destroyed before the reset.
        SpringPanel spPanel = m_scScoreList.GetComponent<SpringPanel>();
        if (spPanel != null)
        {
            Destroy(spPanel);
        }
        m_scScoreList.transform.localPosition = Vector3.zero;
        UIPanel panel = m_scScoreList.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        // With 3 entries the range is 0 to 3, and a row at index 3 is hidden by the bounds check
        // in OnInitializeItem.
        m_scWrap.maxIndex = m_lstDisplay.Count;
        m_scWrap.SortBasedOnScrollMovement();
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            // Rows with a negative index stay active without new data.
            if (realIndex < 0)
                return;
            int showIndex = Mathf.Abs(realIndex);
            const int COL = 1;
            for (int col = 0; col < COL; col++)
            {
                // One column per row, so entry index equals realIndex.
                int nDataIndex = showIndex + col;
                var childTrans = go.transform.FindChild(col.ToString());
                if (childTrans != null)
                {
                    var signCell = childTrans.GetComponent<CorpBattleScoreSubCorpResBossScoreCorpsCell>();
                    if (null != signCell)
                    {
                        signCell.gameObject.SetActive(true);
                        if (nDataIndex < m_lstDisplay.Count && nDataIndex >= 0)
                        {
                            var data = m_lstDisplay[nDataIndex];
                            // The displayed rank is the entry's nRank field, not its list
                            // position.
                            signCell.SetData(data.nRank, data.nScore, data.strCorpName);
                        }
                        else
                        {
                            signCell.gameObject.SetActive(false);
                            if (col == 0)
                            {
                                // When column 0 has no data, the entire row is hidden.
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
}
