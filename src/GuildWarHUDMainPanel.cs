/*
 * Drives the main guild-war HUD: the army, info and quit buttons, the chat area, and the start-up
 * queries that run once the panel loads. When the load-complete event names this panel, it finds
 * the castle ID, querying it first if it is still 0. It then dispatches
 * "event_load_complete_guild_war_hud_main_panel_ui", which it also handles itself by requesting
 * tower brief info. The show and hide events toggle the panel's active state, with anchors updated
 * before it is shown. Every event handler registered in Awake is removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarHUDMainPanel : MonoBehaviour
{
    /// <summary>
    /// 低优先级的聊天组件
    /// </summary>
    private UIChatModel m_chatModel = null;

    // Use this for initialization
    void Awake()
    {
        // Buttons and the chat model are bound before any event can arrive that uses them.
        CreateUI();

        // 加载UI完成
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        // 显示UI完成
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);

        // 显示主界面
        EventDispatcher.GameWorld.Regist("show_guild_war_hud_main_panel", OnShowHUDPanelEvent);
        // 隐藏主界面
        EventDispatcher.GameWorld.Regist("hide_guild_war_hud_main_panel", OnHiddenHUDPanelEvent);
        // 显示攻防城门界面
        EventDispatcher.GameWorld.Regist("event_show_guild_war_tower_panel", OnEventShowGuildWarTowerPanel);

        // 获取当前引导者据点信息
        EventDispatcher.GameWorld.Regist("event_query_single_corps_single_castles_list_info", OnEventQueryCurrentCastleID);

        // 敌方据点设置旗子
        EventDispatcher.GameWorld.Regist("event_load_complete_guild_war_hud_main_panel_ui", OnEventLoadGuildWarHudComplete);
        // A flag change on the map is handled like the HUD load-complete event: tower brief info
        // is requested again.
        EventDispatcher.GameWorld.Regist("event_guild_war_map_set_flag", OnEventSetTowerFlag);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);

        // 显示主界面
        EventDispatcher.GameWorld.UnRegist("show_guild_war_hud_main_panel", OnShowHUDPanelEvent);
        // 隐藏主界面
        EventDispatcher.GameWorld.UnRegist("hide_guild_war_hud_main_panel", OnHiddenHUDPanelEvent);
        // 显示攻防城门界面
        EventDispatcher.GameWorld.UnRegist("event_show_guild_war_tower_panel", OnEventShowGuildWarTowerPanel);

        // 获取当前引导者据点信息
        EventDispatcher.GameWorld.UnRegist("event_query_single_corps_single_castles_list_info", OnEventQueryCurrentCastleID);

        // 敌方据点设置旗子
        EventDispatcher.GameWorld.UnRegist("event_load_complete_guild_war_hud_main_panel_ui", OnEventLoadGuildWarHudComplete);
        EventDispatcher.GameWorld.UnRegist("event_guild_war_map_set_flag", OnEventSetTowerFlag);
    }

    #region UI
    private void CreateUI()
    {
        // Each path is relative to this panel's object; the three buttons only open panels or
        // leave the map.
        Utils.UIOnClick(gameObject, "BottomRightContainer/BtnArmy", OnClickBtnArmy);
        Utils.UIOnClick(gameObject, "BottomRightContainer/BtnInfo", OnClickBtnInfo);
        Utils.UIOnClick(gameObject, "TopLeftContainer/BtnQuit", OnClickBtnQuit);

        Utils.AttachComponentByPath<UIChatModel>(ref m_chatModel, transform, "BottomLeftContainer/UIChatModel");
    }
    #endregion

    private void InitScreen()
    {
        // The memory call runs before the panel is activated on every show path.
        CGameApp.singleton.OptimizeMemory(false);
        Utils.SetActiveSafety(gameObject, true);
    }

    /// <summary>
    /// 强力查询周围玩家形象
    /// </summary>
    private void QueryAllRolesForce()
    {
        // The force query is sent only when at least one role is returned; an empty list sends
        // nothing.
        List<long> listCanSearchForceRoles = CData.role.GetCanSearchForceRoles();
        if (listCanSearchForceRoles.Count > 0)
        {
            CData.role.QueryRoleListForce(CData.playerInfo.nAccountID,
                                            listCanSearchForceRoles,
                                            CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);
        }
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int panelID = EventDispatcher.GetParamValue<int>(0, objs);

        switch (panelID)
        {
            case CUIIDDefine.UI_GUILD_WAR_HUD_MAIN_PANEL:
                {
                    // A castle ID of 0 means it is not yet known. It is derived from the current
                    // map and then queried. The handler for
                    // "event_query_single_corps_single_castles_list_info" dispatches the same HUD
                    // load-complete event, so both branches lead to the tower query.
                    if (CGlobalData.nGuildWarCastleID == 0)
                    {
                        // 非本盟主发消息查询位置不正确
                        CGlobalData.nGuildWarCastleID = CConfig.CorpsCastle.GetCastleIDByMapID(CData.playerInfo.nMapID);
                        CData.guildwar.QuerySingleCorpsCastleInfo(CGlobalData.nGuildWarCastleID);
                    }
                    else
                    {
                        // The castle is already known, so the follow-up step is triggered at once.
                        EventDispatcher.GameWorld.DispatchEvent("event_load_complete_guild_war_hud_main_panel_ui");
                    }

                    // 请求世界聊天信息
                    CData.social.QuerySyncRecvBigWorldMsg(true);

                    QueryAllRolesForce();
                    CData.role.QueryPhalanxForce();

                    // 请求聊天信息，添加对应的对应组件信息
                    m_chatModel.UpdateChatInfo();
                }
                break;
        }

        return null;
    }

    // UI显示完成，初始化，一定是放在UI Show 后面
    private object OnShowUIEvent(params object[] objs)
    {
        // Like the load event, this event is shared by all panels and is filtered by id.
        int panelID = EventDispatcher.GetParamValue<int>(0, objs);
        switch (panelID)
        {
            case CUIIDDefine.UI_GUILD_WAR_HUD_MAIN_PANEL:
                {
                    //update anchors
                    CUIManager.singleton.UpdateAnchors(gameObject);
                    InitScreen();

                    //显示完成后初始化新手信息，保证不被阻挡
                    if (!CNewbieGuideManager.singleton.IsNewbieGuideGuildWar())
                    {
                        CNewbieGuideManager.singleton.SyncGuideGuildWarFlagLocal();
                        CUIPanelContral.ShowGuildWarNewBie();
                    }
                }
                break;
        }

        return null;
    }

    private object OnEventLoadGuildWarHudComplete(params object[] objs)
    {
        CData.guildwar.QueryGuildWarTowerBriefInfo();
        return null;
    }

    private object OnEventSetTowerFlag(params object[] objs)
    {
        CData.guildwar.QueryGuildWarTowerBriefInfo();
        return null;
    }

    /// <summary>
    /// Requests the guarded castle ID, then runs the same HUD load-complete step as a known castle
    /// does.
    /// </summary>
    private object OnEventQueryCurrentCastleID(params object[] objs)
    {
        CData.guildwar.QueryHasGuardCastleID();
        EventDispatcher.GameWorld.DispatchEvent("event_load_complete_guild_war_hud_main_panel_ui");
        return null;
    }

    private object OnShowHUDPanelEvent(params object[] objs)
    {
        //update anchors
        CUIManager.singleton.UpdateAnchors(gameObject);
        InitScreen();

        return null;
    }

    private object OnHiddenHUDPanelEvent(params object[] objs)
    {
        Utils.SetActiveSafety(gameObject, false);
        return null;
    }

    private object OnEventShowGuildWarTowerPanel(params object[] objs)
    {
        int iTowerID=EventDispatcher.GetParamValue<int>(0, objs);

        // Only tower IDs 0 to 6 inclusive open the battlefield panel, which is the same seven
        // towers the minimap creates. Any other value is ignored.
        if (iTowerID >= 0 && iTowerID <= 6)
        {
            CUIPanelContral.ShowGuildWarBattleFieldPanel(iTowerID);
        }

        return null;
    }

    private void OnClickBtnArmy(GameObject go)
    {
        CUIPanelContral.ShowGuildWarArmyPanel();
    }

    private void OnClickBtnInfo(GameObject go)
    {
        CUIPanelContral.ShowGuildWarBattleInfoPanel();
    }

    private void OnClickBtnQuit(GameObject go)
    {
        // Leaving is allowed only when CheckTimeOpenPanel() returns true; leaving means entering
        // the default world map.
        if (!CUIPanelContral.CheckTimeOpenPanel())
            return;

        CData.social.EnterMap(CSocialData.DEFAULT_WORLD_MAP_ID, 0);
    }
}
