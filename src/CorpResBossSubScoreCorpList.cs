/*
 * Corp ranking tab. It reads the corp ranking from CData.corps and shows it through a
 * ScrollViewWrapContent that recycles pooled CorpResBossSubScoreCell rows. It also shows the
 * player's corp rank and score. UpdateDisplay is the entry point: it builds the UI on first use,
 * refreshes that summary and resets the scroll view to the top. The wrap then calls
 * OnInitializeItem to fill each row from m_lstDisplay by real index.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpResBossSubScoreCorpList : MonoBehaviour {

    UIScrollView m_scScoreList = null;
    GameObject m_goScoreCell = null;
    ScrollViewWrapContent m_scWrap = null;
    UILabel m_labelNoRankTip = null;
    UILabel m_labelNowRank = null;
    UILabel m_labelNowScore = null;

    bool m_bCreateUI = false;

    List<CorpResBossSubScoreCell> m_cellList = new List<CorpResBossSubScoreCell>();
    List<CCorpsResourceRankUnitData> m_lstDisplay = new List<CCorpsResourceRankUnitData>();

    void Awake() {
        if ( m_bCreateUI== false ) {
            CreateUI();
        }
    }

    public void UpdateDisplay() {
        if ( m_bCreateUI == false ) {
            CreateUI();
        }

        // Snapshot used by OnInitializeItem until the next UpdateDisplay.
        m_lstDisplay = CData.corps.GetCorpsResourceRankList();

        // An empty ranking shows the no-rank tip, and "--" in place of the corp's own rank and
        // score.
        bool bNull = m_lstDisplay.Count == 0;

        Utils.SetActiveSafety(m_labelNoRankTip, bNull);
        m_labelNowRank.text = bNull ? "--" : CData.corps.nCorpResBossMyCorpRank.ToString();
        m_labelNowScore.text = bNull ? "--" : CData.corps.nCorpResBossMyCorpScore.ToString();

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
        m_scWrap.InitWrapInfo(nCellHeight, "");

        Utils.SetActiveSafety(m_goScoreCell, false);
        Utils.SetActiveSafety(m_labelNoRankTip, false);
        m_labelNowRank.text = string.Empty;
        m_labelNowScore.text = string.Empty;

    }

    void InitScrollViewWrapInfo() {
        // Removing a SpringPanel keeps a running scroll animation from undoing the reset. Zeroing
        // the position and clip offset then puts the list back at its top.
        SpringPanel sp = m_scScoreList.GetComponent<SpringPanel>();
        if (sp != null) {
            Destroy(sp);
        }

        m_scScoreList.transform.localPosition = Vector3.zero;

        UIPanel panel = m_scScoreList.GetComponent<UIPanel>();
        if ( panel != null ) {
            panel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        // The range follows the list length; rows mapped past the end are hidden in
        // OnInitializeItem.
        m_scWrap.maxIndex = m_lstDisplay.Count;

        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// realIndex maps straight to m_lstDisplay because the loop runs once with i = 0. A negative
    /// index leaves the row unchanged; an index at or past the end hides both the cell and the row.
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
                            CCorpsResourceRankUnitData unitData = m_lstDisplay[saveIndex];
                            // No user name is passed, so the cell's user name stays empty for corp
                            // rows.
                            cellScript.SetData(unitData.nRank, unitData.nScore, unitData.strCorpName);
                            // Odd indices get the background line, striping alternate rows: index
                            // 0 plain, 1 lined, 2 plain.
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
