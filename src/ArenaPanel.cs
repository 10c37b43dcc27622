/*
 * Hosts the arena screen and its sub-panels. It routes the main panel's buttons to the rule,
 * points, rank-award and record panels. When the loader reports the arena UI as loaded, it
 * requests formation force, rank data and battle records, and hides every sub-panel. If loading is
 * delayed, it also registers a one-shot load-step event. The first UpdateArenaRankInfo, and any
 * RefreshArenaRank while the panel is active, redraws the main panel. That redraw also fires any
 * pending load-step event, whose handler unregisters itself and announces DelayLoadUICallBack.
 */
using System.Collections.Generic;


public class ArenaPanel : UnityEngine.MonoBehaviour
{
    void FindObject(UnityEngine.Transform tr)
    {
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_rulePanel, "RulePanel");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_pointPanel, "PointPanel");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_mainPanel, "MainPanel");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_rankAwardPanel, "RankAwardPanel");
        MyExtensionMethod.UnityExtensionMethod.Find(tr, ref m_recordPanel, "RecordPanel");
    }
    ArenaRulePanel m_rulePanel;
    ArenaPointPanel m_pointPanel;
    ArenaMainPanel m_mainPanel;
    ArenaRankAwardPanel m_rankAwardPanel;
    ArenaRecordPanel m_recordPanel;

    void Awake()
    {
        FindObject(transform);
        // Each top button only opens its sub-panel, and the sub-panel fills itself from
        // UpdateData(true).
        m_mainPanel.OnBtnRuleClick = (UnityEngine.GameObject go) => { m_rulePanel.UpdateData(true); };
        m_mainPanel.OnBtnPointClick = (UnityEngine.GameObject go) => { m_pointPanel.UpdateData(true); };
        m_mainPanel.OnBtnAwawdClick = (UnityEngine.GameObject go) => { m_rankAwardPanel.UpdateData(true); };
        m_mainPanel.OnBtnReportClick = OnBtnReportClick;
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("UpdateArenaRankInfo", OnUpdateArenaRankInfo);
        EventDispatcher.GameWorld.Regist("RefreshArenaRank", OnRefreshArenaRankInfo);
    }
    void OnBtnReportClick(UnityEngine.GameObject go)
    {
        // With no recorded battles, a tip is shown and the record panel stays closed.
        if (CData.arena.recordList.Count == 0)
        {
            CUIPanelContral.ShowTipByKey("str_arena_not_exist_record");
        }
        else
            m_recordPanel.UpdateData(true);
    }

    void OnDestroy()
    {
        // Drops the pending load-step registration, if there is one, before removing the fixed
        // events.
        UnRegisterUILoadStepEvent();
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateArenaRankInfo", OnUpdateArenaRankInfo);
        EventDispatcher.GameWorld.UnRegist("RefreshArenaRank", OnRefreshArenaRankInfo);
    }
    bool m_isDelayLoad = false;
    object OnLoadUICompleteEvent(params object[] objs)
    {
        // Parameter 0 carries the loaded UI id. Loads of any other UI are ignored.
        int uiID = EventDispatcher.GetParamValue<int>(0, objs);
        if (uiID == CUIIDDefine.UI_ARENA_PANEL)
        {
            //请求数据
            List<long> rList = new List<long>();

            // Copies the saved arena roster into a new list before the force query.
            foreach (var r in CData.role.nowSaveArenaRoleList)
            {
                rList.Add(r);
            }
            CData.role.QueryRoleListForce(CData.playerInfo.nAccountID, rList, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
            CData.arena.SendArenaAsk(Network.stArenaRankOpt.TYPE.ACT_TYPE_QUERY);
            CData.arena.SendArenaAsk(Network.stArenaRankOpt.TYPE.ACT_TYPE_QUERY_REC);
            //默认 战报 规矩 奖励 显示关闭
            m_mainPanel.UpdateWin(false);
            m_rulePanel.UpdateData(false);
            m_pointPanel.UpdateData(false);
            m_rankAwardPanel.UpdateData(false);
            m_recordPanel.UpdateData(false);
            int uiLoadType = EventDispatcher.GetParamValue<int>(2, objs);
            // Load type 1 marks a delayed load, in which the loader waits for the step event this
            // panel fires after its first redraw.
            if (uiLoadType == 1)
            {
                m_isDelayLoad = true;
                RegisterUILoadStepEvent();
            }
        }
        return null;
    }
    bool m_isInitData = false;
    object OnUpdateArenaRankInfo(params object[] objs)
    {
        // Only the first rank-info update redraws, and m_isInitData is never reset here. Later
        // redraws come through RefreshArenaRank.
        if (!m_isInitData)
        {
            m_isInitData = true;
            OnRefreshArenaRankInfo(null);
        }
        return null;
    }
    object OnRefreshArenaRankInfo(params object[] objs)
    {
        // Skips the redraw while the panel is inactive or the main panel was not found.
        if (gameObject.activeSelf && m_mainPanel != null)
        {
            m_mainPanel.UpdateWin(true);
            // Fires the pending step event once. Clearing the name afterwards stops later
            // refreshes from firing it again.
            if (m_isDelayLoad && !string.IsNullOrEmpty(m_eventName))
            {
                EventDispatcher.GameWorld.DispatchEvent(m_eventName);
                m_eventName = string.Empty;
            }
        }
        return null;
    }
    string m_eventName = string.Empty;
    void RegisterUILoadStepEvent()
    {
        // Builds the step-1 event name for the arena UI, and stores it so it can be dispatched and
        // unregistered later.
        m_eventName = CUIManager.singleton.GetLoadUILoadEventStepString(CUIIDDefine.UI_ARENA_PANEL, 1);
        EventDispatcher.GameWorld.Regist(m_eventName, OnUILoadStepEvent);
    }
    void UnRegisterUILoadStepEvent()
    {
        if (!string.IsNullOrEmpty(m_eventName))
        {
            EventDispatcher.GameWorld.UnRegist(m_eventName, OnUILoadStepEvent);
            m_eventName = string.Empty;
        }
    }
    object OnUILoadStepEvent(params object[] objs)
    {
        // Unregisters first so the handler runs only once, then tells the loader the delayed arena
        // load is complete.
        UnRegisterUILoadStepEvent();
        EventDispatcher.GameWorld.DispatchEvent("DelayLoadUICallBack", CUIIDDefine.UI_ARENA_PANEL);
        return null;
    }
}
