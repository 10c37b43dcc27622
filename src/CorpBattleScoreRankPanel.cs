/*
 * Drives a ranking popup with two top-level tabs, ResBoss and battle, each of which expands into a
 * corps/player sub-tab pair over four ranking sub-pages. At most one sub-page is visible at a
 * time. When the global "LoadUIComplete" event carries this panel's ID, InitScreen titles all four
 * pages and opens the ResBoss corps page. StartDelayByClose then blocks mask and close clicks for
 * 0.3 seconds. Every tab click writes m_nowSelectIndex and calls UpdatePages, which lays out the
 * buttons, toggles page visibility and asks only the shown page to refresh. CreateUI is guarded by
 * m_bCreateUI, so any entry point can build the view first.
 */
using UnityEngine;

public class CorpBattleScoreRankPanel : MonoBehaviour
{
    private GameObject m_goMask;
    private ExButton m_btnClose;
    //boss赛总排名
    private ExTabButton m_btnCorpResBossTotal;
    //战斗赛总排名
    private ExTabButton  m_btnCorpBattleTotal;
    //boss赛军团
    private GameObject m_goCorpResBossButtons;
    private ExTabButton m_btnCorpResBossCorps;
    //boss赛玩家
    private ExTabButton m_btnCorpResBossPlayer;
    //战斗赛军团
    private GameObject m_goCorpBattleButtons;
    private ExTabButton m_btnCorpBattleCorps;
    //战斗赛玩家
    private ExTabButton m_btnCorpBattlePlayer;


    //战斗赛军团
    private CorpBattleScoreSubCorpBattleScoreCorpsPage m_subBattleScoreCorpsPage;
    //战斗赛玩家
    private CorpBattleScoreSubCorpBattleScorePlayerPage m_subBattleScorePlayerPage;
    //boss赛军团
    private CorpBattleScoreSubCorpResBossScoreCorpsPage m_subResBossScoreCorpsPage;
    //boss赛玩家
    private CorpBattleScoreSubCorpResBossScorePlayerPage m_subResBossScorePlayerPage;

    /// <summary>
    /// Set at the start of CreateUI, so Awake, InitScreen and UpdatePages can each call CreateUI
    /// without binding paths or click handlers twice.
    /// </summary>
    private bool m_bCreateUI;
    /// <summary>
    /// False while the post-load delay runs. OnClickMaskEvent ignores clicks until
    /// OnDisplayDefaultDone sets it back to true.
    /// </summary>
    private bool m_bAllowClickMask;

    /// <summary>
    /// Page IDs stored in m_nowSelectIndex. It starts at PAGE_NONE (0), so the first ResBoss total
    /// click passes that handler's early-return check.
    /// </summary>
    private const int PAGE_NONE = 0;
    private const int PAGE_CORP_RES_SCORE_COPRS = 1;
    private const int PAGE_CORP_RES_SCORE_PLAYER = 2;
    private const int PAGE_CORP_BATTLE_CORPS = 3;
    private const int PAGE_CORP_BATTLE_PLAYER = 4;
    private int m_nowSelectIndex;

    private void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        // The event is shared by all panels and is removed again in OnDestroy, so the handler
        // filters on the panel ID in its first parameter.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // Loads of other panels are ignored. Only this panel's ID rebuilds titles and restarts the
        // click delay.
        if (nUIPanelID == CUIIDDefine.UI_CORP_BATTLE_SCORE_RANK_PANEL)
        {
            InitScreen();
            StartDelayByClose();
        }
        return null;
    }

    private void StartDelayByClose()
    {
        m_bAllowClickMask = false;
        // CancelInvoke clears every pending Invoke on this component, so a timer left over from an
        // earlier load cannot re-enable clicks before the new 0.3 s has passed.
        CancelInvoke();
        Invoke("OnDisplayDefaultDone", 0.3f);
    }

    private void OnDisplayDefaultDone()
    {
        m_bAllowClickMask = true;
    }
    //初始化信息
    private void InitScreen()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        m_subBattleScoreCorpsPage.SetTitle(CConfig.CString.GetStr("corp_score_by_corp_battle_corp_title"));
        m_subBattleScorePlayerPage.SetTitle(CConfig.CString.GetStr("corp_score_by_corp_battle_player_title"));
        
        m_subResBossScoreCorpsPage.SetTitle(CConfig.CString.GetStr("corp_score_by_res_boss_corp_title"));
        m_subResBossScorePlayerPage.SetTitle(CConfig.CString.GetStr("corp_score_by_res_boss_player_title"));
        // Opens the ResBoss corps page by default; null is passed because the handler never reads
        // its argument. If a ResBoss page is still selected from an earlier load, that handler
        // returns early and no page refresh happens.
        OnBtnCorpResBossTotalClickEvent(null);
        
    }
    private void InitActiveTitle()
    {
    }
    //创建UI
    private void CreateUI()
    {
        // Set first so that nested calls reaching a guarded CreateUI do not re-enter it.
        m_bCreateUI = true;

        Utils.AttachGameObjectByPath(ref m_goMask, transform, "BGPanel/bgMask");
        Utils.AttachComponentByPath(ref m_btnClose, transform, "PanelMain/sprTitle/btnClose");
        
        // The mask and the close button share one handler, so both obey the same m_bAllowClickMask
        // delay.
        Utils.UIOnClick(m_goMask, OnClickMaskEvent);
        Utils.UIOnClick(m_btnClose.gameObject, OnClickMaskEvent);

        Utils.AttachComponentByPath(ref m_btnCorpResBossTotal, transform, "PanelMain/ButtonList/BtnCorpResBossTotal");
        Utils.AttachComponentByPath(ref m_btnCorpBattleTotal, transform, "PanelMain/ButtonList/BtnCorpBattleTotal");
        Utils.AttachGameObjectByPath(ref m_goCorpResBossButtons, transform, "PanelMain/ButtonList/CorpResBossButtons");
        Utils.AttachComponentByPath(ref m_btnCorpResBossCorps, transform, "PanelMain/ButtonList/CorpResBossButtons/BtnFullCorpInfo");
        Utils.AttachComponentByPath(ref m_btnCorpResBossPlayer, transform, "PanelMain/ButtonList/CorpResBossButtons/BtnPlayerInfo");
        Utils.AttachGameObjectByPath(ref m_goCorpBattleButtons, transform, "PanelMain/ButtonList/CorpBattleButtons");
        Utils.AttachComponentByPath(ref m_btnCorpBattleCorps, transform, "PanelMain/ButtonList/CorpBattleButtons/BtnFullCorpInfo");
        Utils.AttachComponentByPath(ref m_btnCorpBattlePlayer, transform, "PanelMain/ButtonList/CorpBattleButtons/BtnPlayerInfo");

        Utils.UIOnClick(m_btnCorpResBossTotal.gameObject, OnBtnCorpResBossTotalClickEvent);
        Utils.UIOnClick(m_btnCorpResBossCorps.gameObject, OnBtnCorpResBossCorpsClickEvent);
        Utils.UIOnClick(m_btnCorpResBossPlayer.gameObject, OnBtnCorpResBossPlayerClickEvent);
        Utils.UIOnClick(m_btnCorpBattleTotal.gameObject, OnBtnCorpBattleTotalClickEvent);
        Utils.UIOnClick(m_btnCorpBattleCorps.gameObject, OnBtnCorpBattleCorpsClickEvent);
        Utils.UIOnClick(m_btnCorpBattlePlayer.gameObject, OnBtnCorpBattlePlayerClickEvent);

        // Both sub-button groups start hidden; UpdatePages shows only the group for the selected
        // total tab.
        Utils.SetActiveSafety(m_goCorpResBossButtons, false);
        Utils.SetActiveSafety(m_goCorpBattleButtons, false);

        Utils.AttachComponentByPath(ref m_subBattleScoreCorpsPage, transform, "PanelMain/RankList/CorpBattleCorps");
        Utils.AttachComponentByPath(ref m_subBattleScorePlayerPage, transform, "PanelMain/RankList/CorpBattlePlayer");
        Utils.AttachComponentByPath(ref m_subResBossScoreCorpsPage, transform, "PanelMain/RankList/CorpResBossCorps");
        Utils.AttachComponentByPath(ref m_subResBossScorePlayerPage, transform, "PanelMain/RankList/CorpResBossPlayer");
        // All pages start hidden until UpdatePages activates the selected one.
        Utils.SetActiveSafety(m_subBattleScoreCorpsPage, false);
        Utils.SetActiveSafety(m_subBattleScorePlayerPage, false);
        Utils.SetActiveSafety(m_subResBossScoreCorpsPage, false);
        Utils.SetActiveSafety(m_subResBossScorePlayerPage, false);
    }
    private void OnClickMaskEvent(GameObject go)
    {
        if (!m_bAllowClickMask)
        {
            return;
        }
        // Closing goes through CUIManager rather than deactivating the object directly.
        CUIManager.singleton.PopUIPanel(gameObject);
    }
    private void OnBtnCorpResBossTotalClickEvent(GameObject go)
    {
        // Clicking the ResBoss total while one of its sub-pages is open keeps that sub-page. From
        // any other state it opens the corps page: for example, from PAGE_CORP_BATTLE_PLAYER (4)
        // the index becomes 1.
        if (m_nowSelectIndex == PAGE_CORP_RES_SCORE_COPRS || m_nowSelectIndex == PAGE_CORP_RES_SCORE_PLAYER)
            return;
        m_nowSelectIndex = PAGE_CORP_RES_SCORE_COPRS;
        UpdatePages();
    }
    private void OnBtnCorpResBossCorpsClickEvent(GameObject go)
    {
        m_nowSelectIndex = PAGE_CORP_RES_SCORE_COPRS;
        UpdatePages();
    }
    private void OnBtnCorpResBossPlayerClickEvent(GameObject go)
    {
        m_nowSelectIndex = PAGE_CORP_RES_SCORE_PLAYER;
        UpdatePages();
    }
    private void OnBtnCorpBattleTotalClickEvent(GameObject go)
    {
        // Same rule for the battle total: if sub-page 3 or 4 is already open nothing changes,
        // otherwise the corps page (3) opens.
        if (m_nowSelectIndex == PAGE_CORP_BATTLE_CORPS || m_nowSelectIndex == PAGE_CORP_BATTLE_PLAYER)
            return;
        m_nowSelectIndex = PAGE_CORP_BATTLE_CORPS;
        UpdatePages();
    }
    private void OnBtnCorpBattleCorpsClickEvent(GameObject go)
    {
        m_nowSelectIndex = PAGE_CORP_BATTLE_CORPS;
        UpdatePages();
    }
    private void OnBtnCorpBattlePlayerClickEvent(GameObject go)
    {
        m_nowSelectIndex = PAGE_CORP_BATTLE_PLAYER;
        UpdatePages();
    }

    private void UpdatePages()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        // Positions are all offsets from the ResBoss total button, whose own position is never
        // changed here. The expanded sub-button group is placed between the two total buttons.
        if (m_nowSelectIndex == PAGE_CORP_RES_SCORE_COPRS || m_nowSelectIndex == PAGE_CORP_RES_SCORE_PLAYER)
        {
            Utils.SetActiveSafety(m_goCorpResBossButtons, true);
            Utils.SetActiveSafety(m_goCorpBattleButtons, false);
            // Worked example: with the ResBoss total at y=200, its sub-buttons go to y=140 and the
            // battle total is pushed down to y=35 to make room.
            m_goCorpResBossButtons.transform.localPosition = m_btnCorpResBossTotal.transform.localPosition + new Vector3(0, -60, 0);
            m_btnCorpBattleTotal.transform.localPosition = m_btnCorpResBossTotal.transform.localPosition + new Vector3(0, -165, 0);
            SetButtonSelected(m_btnCorpResBossTotal, true, true);
            SetButtonSelected(m_btnCorpBattleTotal, false, true);
            SetButtonSelected(m_btnCorpResBossCorps, m_nowSelectIndex == PAGE_CORP_RES_SCORE_COPRS, false);
            SetButtonSelected(m_btnCorpResBossPlayer, m_nowSelectIndex == PAGE_CORP_RES_SCORE_PLAYER, false);
        }
        else if (m_nowSelectIndex == PAGE_CORP_BATTLE_CORPS || m_nowSelectIndex == PAGE_CORP_BATTLE_PLAYER)
        {
            Utils.SetActiveSafety(m_goCorpResBossButtons, false);
            Utils.SetActiveSafety(m_goCorpBattleButtons, true);
            // With the ResBoss group collapsed, the battle total moves up to 72 below the ResBoss
            // total and its own sub-buttons sit 135 below. From y=200 that gives y=128 and y=65.
            m_btnCorpBattleTotal.transform.localPosition = m_btnCorpResBossTotal.transform.localPosition + new Vector3(0, -72, 0);
            m_goCorpBattleButtons.transform.localPosition = m_btnCorpResBossTotal.transform.localPosition + new Vector3(0, -135, 0);
            SetButtonSelected(m_btnCorpResBossTotal, false, true);
            SetButtonSelected(m_btnCorpBattleTotal, true, true);
            SetButtonSelected(m_btnCorpBattleCorps, m_nowSelectIndex == PAGE_CORP_BATTLE_CORPS, false);
            SetButtonSelected(m_btnCorpBattlePlayer, m_nowSelectIndex == PAGE_CORP_BATTLE_PLAYER, false);
        }

        // Each page's visibility is tied to its own ID, so for indices 1 to 4 exactly one page is
        // active.
        Utils.SetActiveSafety(m_subBattleScoreCorpsPage, m_nowSelectIndex == PAGE_CORP_BATTLE_CORPS);
        Utils.SetActiveSafety(m_subBattleScorePlayerPage, m_nowSelectIndex == PAGE_CORP_BATTLE_PLAYER);
        Utils.SetActiveSafety(m_subResBossScoreCorpsPage, m_nowSelectIndex == PAGE_CORP_RES_SCORE_COPRS);
        Utils.SetActiveSafety(m_subResBossScorePlayerPage, m_nowSelectIndex == PAGE_CORP_RES_SCORE_PLAYER);

        // Only the visible page is refreshed. A page's first UpdateDisplay sends its server query,
        // and later ones redraw after the sync event.
        if (m_nowSelectIndex == PAGE_CORP_BATTLE_CORPS)
        {
            m_subBattleScoreCorpsPage.UpdateDisplay();
        }
        if (m_nowSelectIndex == PAGE_CORP_BATTLE_PLAYER)
        {
            m_subBattleScorePlayerPage.UpdateDisplay();
        }
        if (m_nowSelectIndex == PAGE_CORP_RES_SCORE_COPRS)
        {
            m_subResBossScoreCorpsPage.UpdateDisplay();
        }
        if (m_nowSelectIndex == PAGE_CORP_RES_SCORE_PLAYER)
        {
            m_subResBossScorePlayerPage.UpdateDisplay();
        }
    }

    /// <summary>
    /// Selected buttons get sprite "fy2" and unselected ones "fy3". isTotalButton picks a branch,
    /// but both branches set the same names.
    /// </summary>
    public void SetButtonSelected(ExTabButton btn, bool isSelect, bool isTotalButton)
    {
        if (isTotalButton)
        {
            btn.ChangeSpriteName(isSelect ? "fy2" : "fy3");
        }
        else
        {
            btn.ChangeSpriteName(isSelect ? "fy2" : "fy3");
        }
    }
}
