/*
 * Shows the player score ranking for the battle contest in a wrap-content scroll view that reuses
 * a fixed set of rows. The first UpdateDisplay clears the list and asks CData.guildwar for the
 * player scoreboard. The "event_query_guild_war_player_score_board_success" event then sets
 * m_isSendMessage and redraws from GetPlayerScoreboardDataList. InitScrollViewWrapInfo resets the
 * scroll and data range, and OnInitializeItem writes one scoreboard entry into each visible row.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpBattleScoreSubCorpBattleScorePlayerPage : MonoBehaviour
{
    private UILabel m_labelTitle;
    private UIScrollView m_scScoreList;
    private GameObject m_goScoreCell;
    private ScrollViewWrapContent m_scWrap;
    private UILabel m_labelNoRankTip;
    /// <summary>
    /// Stays false until the scoreboard event arrives. Once true, later UpdateDisplay calls reuse
    /// the cached list instead of querying again.
    /// </summary>
    private bool m_isSendMessage;


    private List<CorpBattleScoreSubCorpBattleScorePlayerCell> m_cellList = new List<CorpBattleScoreSubCorpBattleScorePlayerCell>();
    private List<CGuildWarSubPlayerScoreData> m_lstDisplay = new List<CGuildWarSubPlayerScoreData>();
    private bool m_bCreateUI;

    private void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        EventDispatcher.GameWorld.Regist("event_query_guild_war_player_score_board_success", OnRankSyncEvent);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_query_guild_war_player_score_board_success", OnRankSyncEvent);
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
            // Emptied before the query, so the no-rank tip shows and no rows are filled until the
            // reply arrives.
            m_lstDisplay.Clear();
            CData.guildwar.QueryGuildWarPlayerScoreboard();
        }
        else
        {
            m_lstDisplay = CData.guildwar.GetPlayerScoreboardDataList();
        }
        // The tip depends only on the list being empty. The wrap is rebuilt either way, so
        // leftover rows disappear.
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
        // Starts empty; the owning panel fills it through SetTitle.
        m_labelTitle.text = string.Empty;
        Utils.AttachComponentByPath(ref m_scScoreList, transform, "ScoreList");
        Utils.AttachGameObjectByPath(ref m_goScoreCell, transform, "AwardItemCell");
        Utils.AttachComponentByPath(ref m_scWrap, transform, "ScoreList/GameObject");
        Utils.AttachComponentByPath(ref m_labelNoRankTip, transform, "txtNoInfoTip");
        // Row height 30 is passed to both InitChilds and InitWrapInfo, and the two must agree for
        // rows to line up.
        int cellHeight = 30;
        m_scWrap.onInitializeItem = OnInitializeItem;
        m_cellList = m_scWrap.InitChilds<CorpBattleScoreSubCorpBattleScorePlayerCell>(m_goScoreCell, 1, 20, 0, cellHeight);
        m_scWrap.InitWrapInfo(cellHeight, string.Empty);

        // Rows are built from this template, then the template itself is hidden.
        Utils.SetActiveSafety(m_goScoreCell, false);
        Utils.SetActiveSafety(m_labelNoRankTip, false);
    }
    private void InitScrollViewWrapInfo()
    {
        // Removing an active SpringPanel stops a running scroll animation from undoing the reset
        // that follows.
        SpringPanel spPanel = m_scScoreList.GetComponent<SpringPanel>();
        if (spPanel != null)
        {
            Destroy(spPanel);
        }
        // Resetting position and clip offset together returns the list to its first row.
        m_scScoreList.transform.localPosition = Vector3.zero;
        UIPanel panel = m_scScoreList.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        // The upper bound equals the entry count. For 12 entries, rows at index 12 or more fail
        // the range check below and are hidden.
        m_scWrap.maxIndex = m_lstDisplay.Count;
        m_scWrap.SortBasedOnScrollMovement();
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            // A negative index leaves the row active with whatever it showed before.
            if (realIndex < 0)
                return;
            int showIndex = Mathf.Abs(realIndex);
            const int COL = 1;
            for (int col = 0; col < COL; col++)
            {
                // With a single column, entry index equals realIndex; for example, realIndex 0
                // shows the top-ranked entry.
                int nDataIndex = showIndex + col;
                var childTrans = go.transform.FindChild(col.ToString());
                if (childTrans != null)
                {
                    var signCell = childTrans.GetComponent<CorpBattleScoreSubCorpBattleScorePlayerCell>();
                    if (null != signCell)
                    {
                        signCell.gameObject.SetActive(true);
                        if (nDataIndex < m_lstDisplay.Count && nDataIndex >= 0)
                        {
                            // Rank and score come from the entry itself, not from its position in
                            // the list.
                            var data = m_lstDisplay[nDataIndex];
                            //军团排名，分数，军团名，玩家名
                            signCell.SetData(data.nRank, data.nScore, data.strCorpsName, data.strUserName, data.nKillAmount);
                        }
                        else
                        {
                            signCell.gameObject.SetActive(false);
                            // An out-of-range first column hides the whole row object, not just
                            // the cell.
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
