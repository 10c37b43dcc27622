/*
 * Popup listing players that can be fought, drawn by a ScrollViewWrapContent that recycles pooled
 * CorpResBossSubScoreBattleInfoCell rows. ShowPanel activates the popup, hides old rows and asks
 * CData.corps for the list. The "strCorpsResourceCanFightSync" event then calls UpdateDisplay,
 * which reads the list and resets the scroll view so rows are filled again from the top. The mask
 * and the close button both hide the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpResBossSubScoreBattlePanel : MonoBehaviour {

    /// <summary>
    /// Row height in pixels, shared by the pooled rows and the wrap spacing.
    /// </summary>
    const int CELL_HEIGHT = 125;

    GameObject m_goMask = null;
    ExButton m_btnClose = null;
    UIScrollView m_scBattleList = null;
    GameObject m_goInfoCell = null;
    ScrollViewWrapContent m_scWrap = null;

    bool m_bCreateUI = false;

    List<CorpResBossSubScoreBattleInfoCell> m_cellList = new List<CorpResBossSubScoreBattleInfoCell>();
    /// <summary>
    /// Snapshot of the list read on each sync; OnInitializeItem indexes into it.
    /// </summary>
    List<CCorpsResourceCanFightUnitData> rankDataList = new List<CCorpsResourceCanFightUnitData>();

    void Awake() {
        if (m_bCreateUI == false) {
            CreateUI();
        }

        EventDispatcher.GameWorld.Regist("strCorpsResourceCanFightSync", OnListSyncEvent);
    }

    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist("strCorpsResourceCanFightSync", OnListSyncEvent);
    }

    object OnListSyncEvent( params object[] objs) {
        UpdateDisplay();

        return null;
    }

    public void ShowPanel() {
        gameObject.SetActive(true);
        // Hides rows from the previous display until the new list arrives.
        ClearScreen();
        CData.corps.QueryCorpsResourceCanFight();
    }

    public void HiddenPanel() {
        gameObject.SetActive(false);
    }

    public void UpdateDisplay() {
        // A sync while the popup is hidden is ignored; ShowPanel queries again next time it opens.
        if (gameObject.activeInHierarchy == false) {
            return;
        }
        if (m_bCreateUI == false) {
            CreateUI();
        }
        rankDataList = CData.corps.GetCorpsResourceCanFightList();

        InitScrollViewWrapInfo();
    }

    private void ClearScreen() {
        for ( int i=0; i<m_cellList.Count; i++ ) {
            Utils.SetActiveSafety(m_cellList[i], false);
        }
    }

    void CreateUI() {
        m_bCreateUI = true;

        Utils.AttachGameObjectByPath(ref m_goMask, transform, "sprMask", false, true);
        Utils.AttachComponentByPath<ExButton>(ref m_btnClose, transform, "MainPanel/PanelBackground/btnClose", false, true);
        Utils.UIOnClick(m_goMask, OnClickMaskEvent);
        Utils.UIOnClick(m_btnClose.gameObject, OnClickMaskEvent);

        Utils.AttachComponentByPath<UIScrollView>(ref m_scBattleList, transform, "MainPanel/ListObject/Scroll View", false, true);
        Utils.AttachGameObjectByPath(ref m_goInfoCell, transform, "MainPanel/ListObject/RankItemCell", false, true);
        Utils.AttachComponentByPath<ScrollViewWrapContent>(ref m_scWrap, transform, "MainPanel/ListObject/Scroll View/GameObject", false, true);
        
        m_scWrap.onInitializeItem = OnInitializeItem;

        // Builds the row pool from the template; the template is then hidden so it never appears
        // as an extra row.
        m_cellList = m_scWrap.InitChilds<CorpResBossSubScoreBattleInfoCell>(m_goInfoCell, 1, 8, 0, CELL_HEIGHT);
        m_scWrap.InitWrapInfo(CELL_HEIGHT, "");

        Utils.SetActiveSafety(m_goInfoCell, false);
    }

    void OnClickMaskEvent(GameObject go) {
        HiddenPanel();
    }

    void InitScrollViewWrapInfo() {

        m_scBattleList.gameObject.SetActive(true);

        // Removing any SpringPanel stops a running scroll animation from moving the view after the
        // reset below.
        SpringPanel sp = m_scBattleList.GetComponent<SpringPanel>();
        if (sp != null) {
            Destroy(sp);
        }

        // Zeroing both the position and the clip offset returns the list to its top.
        m_scBattleList.transform.localPosition = Vector3.zero;

        if (m_scBattleList.panel != null) {
            m_scBattleList.panel.clipOffset = Vector2.zero;
        }


        m_scWrap.minIndex = 0;
        // The wrap's index range follows the list length; OnInitializeItem hides rows whose index
        // falls outside the list.
        m_scWrap.maxIndex = rankDataList.Count;

        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Called by the wrap to fill the row for realIndex. The row's cell is its child named "0", and
    /// the loop runs once with i = 0, so saveIndex equals realIndex. In range, the cell gets
    /// rankDataList[saveIndex]; out of range, such as realIndex 5 with 5 entries, the cell and the
    /// whole row are hidden. A negative realIndex leaves the row shown but unchanged.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex) {
        if (null != go ) {
            go.SetActive(true);
            if (realIndex < 0) {
                return;
            }

            int index = realIndex;

            for (int i = 0; i < 1; i++) {
                int saveIndex = index + i;

                Transform cell = go.transform.FindChild("0");

                if ( cell != null ) {
                    CorpResBossSubScoreBattleInfoCell cellScript = cell.GetComponent<CorpResBossSubScoreBattleInfoCell>();

                    if ( null != cellScript) {
                        Utils.SetActiveSafety(cellScript, true);
                        if (saveIndex < rankDataList.Count && saveIndex >= 0) {
                            cellScript.SetData(rankDataList[saveIndex]);
                        }
                        else {
                            Utils.SetActiveSafety(cellScript, false);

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
