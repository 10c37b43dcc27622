/*
 * Player ranking tab. It follows the same flow as the corp tab, but is fed by the user ranking
 * list and shows each entry's user name along with the player's own rank and score. UpdateDisplay
 * builds the UI on first use, fills the summary and resets the scroll view. The wrap then calls
 * OnInitializeItem to fill pooled CorpResBossSubScoreCell rows by real index.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpResBossSubScorePlayerList : MonoBehaviour {

    UIScrollView m_scScoreList = null;
    GameObject m_goScoreCell = null;
    ScrollViewWrapContent m_scWrap = null;
    UILabel m_labelNoRankTip = null;
    UILabel m_labelNowRank = null;
    UILabel m_labelNowScore = null;

    bool m_bCreateUI = false;

    List<CorpResBossSubScoreCell> m_cellList = new List<CorpResBossSubScoreCell>();
    /// <summary>
    /// Snapshot of the user ranking read in UpdateDisplay; OnInitializeItem indexes into it.
    /// </summary>
    List<CUserCorpsResourceRankUnitData> m_lstDisplay = new List<CUserCorpsResourceRankUnitData>();

    void Awake() {
        if (m_bCreateUI == false) {
            CreateUI();
        }
    }

    public void UpdateDisplay() {
        if (m_bCreateUI == false) {
            CreateUI();
        }

        m_lstDisplay = CData.corps.GetUserCorpsResourceRankList();

        // With no entries, the no-rank tip shows and the player's own rank and score read "--".
        bool bNull = m_lstDisplay.Count == 0;

        Utils.SetActiveSafety(m_labelNoRankTip, bNull);
        m_labelNowRank.text = bNull ? "--" : CData.corps.nCorpResBossMyRank.ToString();
        m_labelNowScore.text = bNull ? "--" : CData.corps.nCorpResBossMyScore.ToString();
      

        InitScrollViewWrapInfo();
    }

    void CreateUI() {
        m_bCreateUI = true;
        Utils.AttachComponentByPath<UIScrollView>(ref m_scScoreList, transform, "ScoreList", false, true);
        Utils.AttachGameObjectByPath(ref m_goScoreCell, transform, "AwardItemCell", false, true);
        Utils.AttachComponentByPath<ScrollViewWrapContent>(ref m_scWrap, transform, "ScoreList/GameObject", false, true);

        Utils.AttachComponentByPath<UILabel>(ref m_labelNowRank, transform, "MyRankInfo/txtRank", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelNowScore, transform, "MyRankInfo/txtScore", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelNoRankTip, transform, "txtNoInfoTip", false, true);

        // Row height in pixels, passed to both the pool and the wrap spacing.
        int nCellHeight = 30;
        m_scWrap.onInitializeItem = OnInitializeItem;

        // Builds the row pool from the template; the template is hidden afterward so it never
        // shows as a row.
        m_cellList = m_scWrap.InitChilds<CorpResBossSubScoreCell>(m_goScoreCell, 1, 20, 0, nCellHeight);
        m_scWrap.InitWrapInfo(nCellHeight, string.Empty);

        Utils.SetActiveSafety(m_goScoreCell, false);
        Utils.SetActiveSafety(m_labelNoRankTip, false);
        m_labelNowRank.text = string.Empty;
        m_labelNowScore.text = string.Empty;

    }

    void InitScrollViewWrapInfo() {
        // Removing a SpringPanel keeps a running scroll animation from undoing the reset; the
        // position and clip offset are then zeroed so the list starts at its top.
        SpringPanel sp = m_scScoreList.GetComponent<SpringPanel>();
        if (sp != null) {
            Destroy(sp);
        }

        m_scScoreList.transform.localPosition = Vector3.zero;

        UIPanel panel = m_scScoreList.GetComponent<UIPanel>();
        if (panel != null) {
            panel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        // The range follows the list length; rows mapped past the end are hidden in
        // OnInitializeItem.
        m_scWrap.maxIndex = m_lstDisplay.Count;

        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// The loop runs once with i = 0, so realIndex indexes m_lstDisplay directly. A negative index
    /// leaves the row unchanged. An index at or past the end, such as 3 with 3 entries, hides both
    /// the cell and its row.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex) {
        if (null != go) {
            go.SetActive(true);
            if (realIndex < 0) {
                return;
            }

            int index = realIndex;

            for (int i = 0; i < 1; i++) {
                int saveIndex = index + i;

                Transform cell = go.transform.FindChild("0");

                if (cell != null) {
                    CorpResBossSubScoreCell cellScript = cell.GetComponent<CorpResBossSubScoreCell>();

                    if (null != cellScript) {
                        cellScript.gameObject.SetActive(true);

                        if (saveIndex < m_lstDisplay.Count && saveIndex >= 0) {
                            CUserCorpsResourceRankUnitData unitData = m_lstDisplay[saveIndex];
                            // Passes the user name, which the cell shows when it has a txtUserName
                            // label.
                            cellScript.SetData(unitData.nRank, unitData.nScore, unitData.strCorpName, unitData.strUserName);
                            // Odd indices get the background line, so rows alternate plain and
                            // lined starting with index 0 plain.
                            cellScript.showLine = saveIndex % 2 == 1;
                        }
                        else {
                            cellScript.gameObject.SetActive(false);

                            if (i == 0) {
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
}
