/*
 * Runs the main league screen: rank, score, challenges left, state and three team summaries. It
 * switches between the main view, the challenge sub-panel and the rival detail. On LoadUIComplete
 * for its own panel ID it queries league data. When a delayed load is requested, it counts two
 * load steps, the establish reply and the group icon, and dispatches "DelayLoadUICallBack" after
 * both. Server events drive the rest: info updates redraw, bought times recompute the count, rival
 * updates open the challenge view and rival matches open the detail. The top panel's return
 * delegate points at BackMain or BackChallenge, so each return steps back one view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Network;

public class MartialArtsPanel : MonoBehaviour
{
    UITexture m_imgGroup;
    ExButton m_btnAward;
    ExButton m_btnRecord;
    ExButton m_btnRule;
    ExButton m_btnRank;
    ExButton m_btnStart;
    ExButton m_btnChangeTeam;
    ExButton m_btnAddTimes;

    UILabel m_labelMyRank;
    UILabel m_labelCurPoint;
    UILabel m_labelChallengeTime;
    UILabel m_labelState;
    UILabel m_labelSeasonTime;
    UILabel m_labelDayTime;

    Transform m_mainTran;

    GameObject m_PanelChallenge;
    GameObject m_PanelRival;

    UIRoleIconObject m_roleFace_1;
    UIRoleIconObject m_roleFace_2;
    UIRoleIconObject m_roleFace_3;
    UILabel m_labelTeamForce_1;
    UILabel m_labelTeamForce_2;
    UILabel m_labelTeamForce_3;

    /// <summary>
    /// Bought challenges. UpdateUI reads it from GetFunUserTime(64) and OnUpdateTimes from the
    /// event, whichever ran last.
    /// </summary>
    int m_nBuyTimes = 0;
    /// <summary>
    /// Challenges left, recomputed by UpdateUI and OnUpdateTimes and read by OnViewRival.
    /// </summary>
    int m_nLeftFightTime = 0;

    /// <summary>
    /// nUILoadStepCur counts step events received, and nUILoadStep counts step events registered.
    /// Both are reset by UnRegisterUILoadStepEvent.
    /// </summary>
    int nUILoadStepCur = 0;
    int nUILoadStep = 0;
    int nUIPanelID = CUIIDDefine.UI_MARTIALARTS_PANEL;
    /// <summary>
    /// Holds step 0's event name during a delayed load; OnUpdateInfo dispatches it and then clears
    /// it.
    /// </summary>
    string strQueryEvent = string.Empty;

    void Awake()
    {
        m_mainTran = transform.FindChild("PanelMain");

        m_imgGroup = m_mainTran.FindChild("Group").GetComponent<UITexture>();

        m_btnAward = m_mainTran.FindChild("btnAward").GetComponent<ExButton>();
        m_btnAward.onClick.Add(new EventDelegate(OnAward));

        m_btnRecord = m_mainTran.FindChild("btnRecord").GetComponent<ExButton>();
        m_btnRecord.onClick.Add(new EventDelegate(OnRecord));

        m_btnRule = m_mainTran.FindChild("btnRule").GetComponent<ExButton>();
        m_btnRule.onClick.Add(new EventDelegate(OnRule));
        
        m_btnRank = m_mainTran.FindChild("btnRank").GetComponent<ExButton>();
        m_btnRank.onClick.Add(new EventDelegate(OnRank));

        m_btnStart = m_mainTran.FindChild("btnStart").GetComponent<ExButton>();
        m_btnStart.onClick.Add(new EventDelegate(OnViewRival));

        m_btnAddTimes = m_mainTran.FindChild("btnAddTimes").GetComponent<ExButton>();
        m_btnAddTimes.onClick.Add(new EventDelegate(OnAddTimes));

        m_labelMyRank = m_mainTran.FindChild("MyRank/value").GetComponent<UILabel>();
        m_labelCurPoint = m_mainTran.FindChild("CurPoint/value").GetComponent<UILabel>();
        m_labelChallengeTime = m_mainTran.FindChild("ChallengeTimes/value").GetComponent<UILabel>();
        m_labelState = m_mainTran.FindChild("txtState").GetComponent<UILabel>();
        m_labelSeasonTime = m_mainTran.FindChild("txtSeasonTime").GetComponent<UILabel>();
        m_labelDayTime = m_mainTran.FindChild("txtDayTime").GetComponent<UILabel>();


        m_btnChangeTeam = m_mainTran.FindChild("RoleList/btnChange").GetComponent<ExButton>();
        m_btnChangeTeam.onClick.Add(new EventDelegate(OnChangeTeamBtn));

        m_roleFace_1 = m_mainTran.FindChild("RoleList/RoleFace_1").GetComponent<UIRoleIconObject>();
        m_labelTeamForce_1 = m_roleFace_1.transform.FindChild("txtFight").GetComponent<UILabel>();
        m_roleFace_2 = m_mainTran.FindChild("RoleList/RoleFace_2").GetComponent<UIRoleIconObject>();
        m_labelTeamForce_2 = m_roleFace_2.transform.FindChild("txtFight").GetComponent<UILabel>();
        m_roleFace_3 = m_mainTran.FindChild("RoleList/RoleFace_3").GetComponent<UIRoleIconObject>();
        m_labelTeamForce_3 = m_roleFace_3.transform.FindChild("txtFight").GetComponent<UILabel>();

        UIEventListener.Get(m_roleFace_1.gameObject).onClick = OnChangeTeam;
        UIEventListener.Get(m_roleFace_2.gameObject).onClick = OnChangeTeam;
        UIEventListener.Get(m_roleFace_3.gameObject).onClick = OnChangeTeam;

        m_PanelChallenge = transform.FindChild("PanelChallenge").gameObject;
        m_PanelRival = transform.FindChild("PanelRival").gameObject;

        // Only the main view shows at first; rival events open the other two.
        m_PanelChallenge.SetActive(false);
        m_PanelRival.SetActive(false);

        // OnDestroy removes this same list, so add or drop entries in both places.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("strLeagueInfoUpDate", OnUpdateInfo);
        EventDispatcher.GameWorld.Regist("strLeagueRivalMatch", OnShowRivalDetail);
        EventDispatcher.GameWorld.Regist("strLeagueBuyFightTimes", OnUpdateTimes);
        EventDispatcher.GameWorld.Regist("strLeagueRivalUpdate", OnUpdateRival);
        EventDispatcher.GameWorld.Regist("strLeagueSetTeamSuccess", OnSetTeamSuccessEvent);
        EventDispatcher.GameWorld.Regist("strLeagueSetTeamLose", OnSetTeamLoseEvent);
        EventDispatcher.GameWorld.Regist("str_league_base_info", OnUpdateBase);
    }

    void OnDestroy()
    {
        // Step events go first, because they are registered under computed names that are not in
        // the list below.
        UnRegisterUILoadStepEvent();
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("strLeagueInfoUpDate", OnUpdateInfo);
        EventDispatcher.GameWorld.UnRegist("strLeagueRivalMatch", OnShowRivalDetail);
        EventDispatcher.GameWorld.UnRegist("strLeagueBuyFightTimes", OnUpdateTimes);
        EventDispatcher.GameWorld.UnRegist("strLeagueRivalUpdate", OnUpdateRival);
        EventDispatcher.GameWorld.UnRegist("strLeagueSetTeamSuccess", OnSetTeamSuccessEvent);
        EventDispatcher.GameWorld.UnRegist("strLeagueSetTeamLose", OnSetTeamLoseEvent);
        EventDispatcher.GameWorld.UnRegist("str_league_base_info", OnUpdateBase);
    }

    object OnLoadUIComplete(params object[] objs)
    {
        // This event is shared by all panels; parameter 0 carries the panel ID, and any other ID
        // is ignored.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID != nUIPanelID)
            return (null);

        // With group 0, SetLeagueEstablish is called before base and history are queried.
        if (CData.martialArts.m_BaseInfo.ucGroup == 0)
            CData.martialArts.SetLeagueEstablish();
        CData.martialArts.QueryLeagueBase();
        CData.martialArts.QueryLeagueHistory();
        List<long> lstNoForceRole = CData.role.GetCanSearchForceRoles();
        // Force is queried only when some roles are returned, so an empty list sends nothing.
        if (lstNoForceRole.Count > 0)
        {
            CData.role.QueryRoleListForce(CData.playerInfo.nAccountID, lstNoForceRole, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS, 0);
        }

        // Parameter 2 equal to 1 selects the counted, delayed load; any other value loads the icon
        // at once with no step event.
        int nNeedDelayLoad = EventDispatcher.GetParamValue<int>(2, objs);
        if (1 == nNeedDelayLoad)
        {
            RegisterUILoadStepEvent();
        }
        else
        {
            CData.martialArts.QueryLeagueEstablish();
            CResManager.singleton.LoadSpecialLeagueGroupIconUIRes(m_imgGroup, CData.martialArts.m_BaseInfo.ucGroup);
        }

        if (CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_LEAGUE_BUDOKAI))
            m_btnRank.gameObject.SetActive(false);
        return (null);
    }

    object OnShowUIEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == nUIPanelID)
        {
            // HUD panels are adjusted only in the world scene; elsewhere the event changes
            // nothing.
            if (Singleton<CSceneManager>.singleton.IsInWorldScene())
            {
                CUIManager.singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, nPanelID);
                CUIManager.singleton.CheckAndShowHUDTopPanel(nPanelID);
                CUIManager.singleton.CheckAndShowHUDBackgroundPanel(nPanelID);
                CUIManager.singleton.CheckShieldScoialWorld();
            }
                
        }
        return (null);
    }

    object OnUpdateBase(params object[] objs)
    {
        // Base info redraws labels only, while full info also refreshes the team faces.
        UpdateUI();
        return(null);
    }

    object OnUpdateInfo(params object[] objs)
    {
        UpdateUI();
        UpdateTeam();
        // strQueryEvent is non-empty only during a delayed load. Dispatching it counts step 0 as
        // done. Clearing it keeps later info updates from counting again.
        if (!string.IsNullOrEmpty(strQueryEvent))
        {
            EventDispatcher.GameWorld.DispatchEvent(strQueryEvent, strQueryEvent);
            strQueryEvent = string.Empty;
        }
        return (null);
    }

    object OnUpdateTimes(params object[] objs)
    {
        // Parameter 0 is the new bought count. For example, 5 free, 2 bought and 4 used gives 3
        // left.
        m_nBuyTimes = EventDispatcher.GetParamValue<int>(0, objs);

        int nCurTime = CData.playerInfo.GetFunUserTime(62);
        m_nLeftFightTime = CConfig.League.GetFreeFightTimes(CData.martialArts.m_BaseInfo.ucGroup) + m_nBuyTimes - nCurTime;
        m_labelChallengeTime.text = m_nLeftFightTime.ToString();

        return (null);
    }

    object OnUpdateRival(params object[] objs)
    {
        // Fires on every rival update, including refreshes from the challenge sub-panel. It hides
        // the loading panel shown by OnViewRival, swaps main for challenge and sets the return to
        // BackMain.
        CUIManager.singleton.HidePanelLoadingPanel();
        m_PanelChallenge.SetActive(true);
        m_mainTran.gameObject.SetActive(false);

        MainHUDMainTopPanel.delegateEventHandlerTopPanelReturn = BackMain;
        return (null);
    }

    object OnShowRivalDetail(params object[] objs)
    {
        // A match started from a card's add-friend click is left to the challenge sub-panel.
        if (CData.martialArts.m_isAddFriend)
            return (null);

        m_PanelChallenge.gameObject.SetActive(false);
        m_PanelRival.gameObject.SetActive(true);

        // Return now steps back from detail to challenge, not to main.
        MainHUDMainTopPanel.delegateEventHandlerTopPanelReturn = BackChallenge;
        return (null);
    }

    void RegisterUILoadStepEvent()
    {
        // Old step registrations are removed first, so a repeated load does not register handlers
        // twice.
        if (nUILoadStep > 0)
            UnRegisterUILoadStepEvent();

        nUILoadStepCur = 0;
        nUILoadStep = 0;
        string strEvent = string.Empty;

        // Step 0's name is kept in strQueryEvent, so it is dispatched by OnUpdateInfo after the
        // establish reply.
        strEvent = CUIManager.singleton.GetLoadUILoadEventStepString(nUIPanelID, nUILoadStep);
        nUILoadStep++;
        strQueryEvent = strEvent;
        EventDispatcher.GameWorld.Regist(strEvent, OnUILoadStepEvent);
        CData.martialArts.QueryLeagueEstablish();

        // Step 1's name is handed to the group icon loader, and group 0 falls back to icon 1.
        strEvent = CUIManager.singleton.GetLoadUILoadEventStepString(nUIPanelID, nUILoadStep);
        nUILoadStep++;
        EventDispatcher.GameWorld.Regist(strEvent, OnUILoadStepEvent);
        if (CData.martialArts.m_BaseInfo.ucGroup == 0)
            CResManager.singleton.LoadSpecialLeagueGroupIconUIRes(m_imgGroup, 1, strEvent);
        else
            CResManager.singleton.LoadSpecialLeagueGroupIconUIRes(m_imgGroup, CData.martialArts.m_BaseInfo.ucGroup, strEvent);
    }

    void UnRegisterUILoadStepEvent()
    {
        // The loop bound is nUILoadStep, so this must run before the counters are reset below.
        for (int i = 0; i < nUILoadStep; ++i)
        {
            string strEvent = CUIManager.singleton.GetLoadUILoadEventStepString(nUIPanelID, i);
            EventDispatcher.GameWorld.UnRegist(strEvent, OnUILoadStepEvent);
        }

        nUILoadStepCur = 0;
        nUILoadStep = 0;
        strQueryEvent = string.Empty;
    }

    object OnUILoadStepEvent(object[] objs)
    {
        // After both steps (2 of 2), all step handlers are removed and "DelayLoadUICallBack" is
        // sent with this panel's ID.
        nUILoadStepCur++;
        if (nUILoadStepCur >= nUILoadStep)
        {
            UnRegisterUILoadStepEvent();
            EventDispatcher.GameWorld.DispatchEvent("DelayLoadUICallBack", nUIPanelID);
        }
        return (null);
    }

    object OnSetTeamSuccessEvent(params object[] objs)
    {
        // Both outcomes only show a tip; nothing is redrawn here.
        CUIPanelContral.ShowTipByKey("league_edit_team_success");
        return (null);
    }

    object OnSetTeamLoseEvent(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("league_auto_formation");
        return (null);
    }

    void OnAward()
    {
        CUIPanelContral.ShowMartialArtsAwardPanel();
    }

    void OnRecord()
    {
        // An empty history shows a tip instead of the record panel.
        if (CData.martialArts.m_lstHistoryRecord.Count > 0)
            CUIPanelContral.ShowMartialArtsRecordPanel();
        else
            CUIPanelContral.ShowTipByKey("league_no_report");
    }

    void OnRule()
    {
        CUIPanelContral.ShowMartialArtsRulePanel();
    }

    void OnRank()
    {
        CUIPanelContral.ShowLeaugeRankPanel();
    }

    void OnViewRival()
    {
        // With no activity config, the not-open tip is shown. A config whose state is not 1 shows
        // its open time. Only state 1 goes on.
        CFixAcitivityUnitConfig unitConfig = CConfig.fixActivity.GetMostCloseAcitivity(CFunOpenConfig.FUN_TYPE_LEAGUE_BUDOKAI);
        if(null != unitConfig && 1 != unitConfig.GetState())
        {
            string strtemp = CConfig.CString.FormatStr("map_event_mysterious_open_time", unitConfig.GetStringTime());
            CUIPanelContral.ShowTip(strtemp);
            return;
        }
        else if(null == unitConfig)
        {
            string strtemp1 = CConfig.CString.FormatStr("common_not_in_open_time");
            CUIPanelContral.ShowTip(strtemp1);
            return;
        }

        // Only a count of exactly 0 stops here.
        if (m_nLeftFightTime == 0)
        {
            CUIPanelContral.ShowTipByKey("city_act_no_times");
            return;
        }

        // Argument 0 marks the first search, while the challenge sub-panel's refresh sends 1. The
        // loading panel stays up until OnUpdateRival or the timeout.
        CData.martialArts.QueryLeagueRivals(0);
        CUIManager.singleton.ShowPanelLoadingPanel();
        StartCoroutine(DoWaitingforMsg());
    }

    IEnumerator DoWaitingforMsg()
    {
        // After 3 seconds, fewer than three rivals hides the loading panel and shows a tip. With
        // three or more, nothing happens here.
        yield return new WaitForSeconds(3);
        if (CData.martialArts.m_curRivalList.Count < 3)
        {
            CUIManager.singleton.HidePanelLoadingPanel();
            CUIPanelContral.ShowTipByKey("league_no_find_rival");
        }
    }

    void OnAddTimes()
    {
        CUIPanelContral.ShowLeagueTimeBuyPanel();
    }

    void OnChangeTeamBtn()
    {
        CUIPanelContral.ShowMartialArtsTeamPanel();
    }

    void OnChangeTeam(GameObject go)
    {
        OnChangeTeamBtn();
    }

    void UpdateUI()
    {
        // Without base info, every label keeps its old text.
        if (CData.martialArts.m_BaseInfo == null)
            return;
        m_labelMyRank.text = CData.martialArts.m_BaseInfo.nRank.ToString();
        m_labelCurPoint.text = CData.martialArts.m_BaseInfo.nScore.ToString();

        // The bought count is read again here, overwriting any value left by OnUpdateTimes.
        m_nBuyTimes = CData.playerInfo.GetFunUserTime(64);

        int nCurTime = CData.playerInfo.GetFunUserTime(62);
        m_nLeftFightTime = CConfig.League.GetFreeFightTimes(CData.martialArts.m_BaseInfo.ucGroup) + m_nBuyTimes - nCurTime;
        m_labelChallengeTime.text = m_nLeftFightTime.ToString();

        m_labelSeasonTime.text = CConfig.CString.FormatStr("league_season_time");
        m_labelDayTime.text = CConfig.CString.FormatStr("league_day_time");
        m_labelState.text = CData.martialArts.GetCurStateString();
        // Resizes the group icon to its texture, since the icon may have loaded after Awake.
        m_imgGroup.MakePixelPerfect();
    }

    void UpdateTeam()
    {
        // Teams 3, 4 and 5 fill faces 1 to 3, each showing that team's strongest role and its team
        // force.
        m_roleFace_1.roleID = CData.martialArts.GetMaxForceRoleID(3);
        m_roleFace_2.roleID = CData.martialArts.GetMaxForceRoleID(4);
        m_roleFace_3.roleID = CData.martialArts.GetMaxForceRoleID(5);

        m_labelTeamForce_1.text = CData.martialArts.GetForceByTeam(3).ToString();
        m_labelTeamForce_2.text = CData.martialArts.GetForceByTeam(4).ToString();
        m_labelTeamForce_3.text = CData.martialArts.GetForceByTeam(5).ToString();
    }

    /// <summary>
    /// The delegate is cleared, so the return button goes back to its default.
    /// </summary>
    void BackMain()
    {
        m_mainTran.gameObject.SetActive(true);
        m_PanelChallenge.SetActive(false);
        MainHUDMainTopPanel.delegateEventHandlerTopPanelReturn = null;
    }

    /// <summary>
    /// Return from challenge is set back to BackMain, keeping the one-view-at-a-time chain.
    /// </summary>
    void BackChallenge()
    {
        m_PanelRival.gameObject.SetActive(false);
        m_PanelChallenge.SetActive(true);
        MainHUDMainTopPanel.delegateEventHandlerTopPanelReturn = BackMain;
    }
}
