/*
 * Static entry points that open, show and hide game panels through CUIManager.singleton. Most
 * methods first write their arguments into shared static fields, mostly on CGlobalData and a few
 * on panel classes, then ask the manager to load the panel. Because values reach the panel only
 * through these fields, they are written before the load call, and each call overwrites what an
 * earlier one left. Many methods first pass CheckTimeOpenPanel, one one-second throttle shared by
 * all of them, so a successful throttled open blocks every other throttled open for that second.
 * Several shared panels (role select, rank, shop, confirm, buy) are told what to show through a
 * mode or type field.
 */
using UnityEngine;

public class CUIPanelContral {
    /// <summary>
    /// Minimum gap in seconds of Time.time between two throttled opens. The comparison is strictly
    /// greater, so a call exactly 1.0 s after the last success is still refused.
    /// </summary>
    private const float OPEN_PANEL_TIME_INTERVAL = 1.0f;
    /// <summary>
    /// Time.time of the last open that passed the throttle, shared by every throttled method. It
    /// starts at 0, so throttled calls made while Time.time is still at or below 1.0 after startup
    /// are refused.
    /// </summary>
    static float fTimeLastOpenPanel = 0;
    
    /// <summary>
    /// Returns true and restarts the window only when more than the interval has passed. A refused
    /// call leaves the timestamp alone, so repeated clicks do not extend the wait. Example: last
    /// success at 10.0; a call at 10.5 sees 0.5 and fails; a call at 11.2 sees 1.2, succeeds and
    /// stores 11.2.
    /// </summary>
    static public bool CheckTimeOpenPanel()
    {
        if (Time.time - fTimeLastOpenPanel > OPEN_PANEL_TIME_INTERVAL)
        {
            fTimeLastOpenPanel = Time.time;
            return true;
        }

        return false;
    }

    #region API接口
    /// <summary>
    /// Returns the requested ID when a load was requested and 0 otherwise, so callers can tell the
    /// two apart. The zero-ID check runs before the throttle, so a call with ID 0 does not use up
    /// the one-second window.
    /// </summary>
    public static int ShowPanelWithIntervalByID(int nPanelID)
    {
        if (0 == nPanelID) return 0;

        if (!CheckTimeOpenPanel())
        {
            return 0;
        }

        CUIManager.singleton.LoadUIPanelToScene(nPanelID);

        return nPanelID;
    }


    /// <summary>
    /// Same checks and return values as ShowPanelWithIntervalByID, but the panel is requested
    /// through DelayLoadUIPanelToScene instead of LoadUIPanelToScene.
    /// </summary>
    public static int DelayShowPanelWithIntervalByID(int nPanelID)
    {
        if (0 == nPanelID) return 0;

        if (!CheckTimeOpenPanel())
        {
            return 0;
        }

        CUIManager.singleton.DelayLoadUIPanelToScene(nPanelID);

        return nPanelID;
    }

    /// <summary>
    /// Throttled counterpart of ShowMiniMapPanel that also reports the result: it returns the
    /// big-map panel ID on success and 0 when refused. A refused call leaves nBigMapOpenModel
    /// unchanged, because the mode is written only after the check.
    /// </summary>
    public static int ShowMiniMapPanelWithInterval()
    {
        if (!CheckTimeOpenPanel())
        {
            return 0;
        }

        // 打开方式默认为 大地图界面
        CGlobalData.nBigMapOpenModel = CommonDefine.BIG_MAP_OPEN_MODEL_MAP;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_BIG_MAP);

        return EPanelType.PANEL_ID.PANEL_BIG_MAP;
    }

    /// <summary>
    /// The page defaults to the all-events page. It is stored in CGlobalData.nEventPageIndex only
    /// after the throttle passes, so a refused call keeps the page chosen last time.
    /// </summary>
    public static int ShowMapRumourPanelWithInterval(int nPage = (int)CommonDefine.MapEventPanelPage.Page_All)
    {
        if (!CheckTimeOpenPanel())
        {
            return 0;
        }

        CGlobalData.nEventPageIndex = nPage;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_MAP_RUMOUR);

        return EPanelType.PANEL_ID.PANEL_MAP_RUMOUR;
    }

    // 显示战力排行榜界面
    public static int ShowForceRankPanelWithInterval()
    {
        if (!CheckTimeOpenPanel())
        {
            return 0;
        }

        // Preselects the force tab of the shared rank panel. This is the same value
        // ShowForceRankPanel writes, but here it is written only after the throttle passes.
        CGlobalData.rankPanelDefaultPage = (int)CommonDefine.RANK_TYPE.RANK_TYPE_GENERAL_FORCE;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_RANK);

        return EPanelType.PANEL_ID.PANEL_RANK;
    }

    public static int ShowCorpResBossPanelWithInterval()
    {
        // Membership is checked before the throttle. A player with no corps (nCorpsID 0) gets the
        // tip and a return of 0 without consuming the one-second window.
        if(CData.playerInfo.nCorpsID == 0)
        {
            ShowTipByKey("chatNotJoinArmy");
            return 0;
        }

        if (!CheckTimeOpenPanel())
        {
            return 0;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_RES_BOSS);

        return EPanelType.PANEL_ID.PANEL_GUILD_RES_BOSS;
    }

    public static int ShowTurnCriclePanelWithInterval(int nPage)
    {
        if (!CheckTimeOpenPanel())
        {
            return 0;
        }

        // The page is written only after the throttle passes. The method returns the panel ID on
        // success and 0 when refused.
        CGlobalData.nTypeTurnCriclePage = nPage;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_QICHANG);

        return EPanelType.PANEL_ID.PANEL_QICHANG;
    }

    public static int ShowCorpJoinPanelWithInterval()
    {
        if (!CheckTimeOpenPanel())
        {
            return 0;
        }

        // The join-mode value is what makes the shared guild-join panel differ from the list view
        // that ShowCorpListPanel opens on the same panel.
        CGlobalData.nowCorpJoinPanelOpenModel = (int)CommonDefine.NOW_CORP_JOIN_PANEL_OPEN_MODEL.NOW_CORP_JOIN_OPEN_MODEL_JOIN;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_JOIN);

        return EPanelType.PANEL_ID.PANEL_GUILD_JOIN;
    }

    /// <summary>
    /// Not throttled. A null argument keeps whatever CGlobalData.nowSelectCity already holds, so
    /// the detail panel gets the last selected city. The panel ID is returned in every case.
    /// </summary>
    public static int ShowCityInfoPanel(CCityTypeUnitConfig cityType = null)
    {
        if (null != cityType)
        {
            CGlobalData.nowSelectCity = cityType;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_DIALOG_CITY_DETAIL);

        return EPanelType.PANEL_ID.PANEL_DIALOG_CITY_DETAIL;
    }

    public static int ShowChatPanelWithInterval()
    {
        if (!CheckTimeOpenPanel())
        {
            return 0;
        }

        // Clearing the name drops any chat target left by ShowChatPanelByPersonTalk. A refused
        // call returns 0 before the name is touched.
        CGlobalData.strChatPersonName = string.Empty;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID_POP_PANEL.PANEL_CHAT);

        return EPanelType.PANEL_ID_POP_PANEL.PANEL_CHAT;
    }
    #endregion

    #region 界面打开
    /// <summary>
    /// 显示UI界面
    /// </summary>
    /// <param name="nUIID">要显示的UI界面ID</param>
    /// <param name="nUIParam">UI界面参数</param>
    public static void ShowUIPanel(int nUIID, int nUIParam)
    {
        // Only the VIP panel uses nUIParam, as the VIP level to open at. Every other ID is loaded
        // directly and the parameter is ignored.
        switch (nUIID)
        {
            case EPanelType.PANEL_ID.PANEL_VIP:
                ShowVIPPanel(nUIParam);
                break;

            default:
                CUIManager.singleton.LoadUIPanelToScene(nUIID);
                break;
        }
        return;
    }

    /// <summary>
    /// 显示角色队列
    /// </summary>
    public static void ShowRoleListPanel()
    {
        // Throttled. A refused call returns silently, with nothing to tell the caller that the
        // list did not open.
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_LIST);
    }

    /// <summary>
    /// Each role-select entry point below writes the default roles and an open mode into shared
    /// CGlobalData fields, then requests the same common role-select panel. The mode value is the
    /// only thing that tells that panel which battle it serves.
    /// </summary>
    public static void ShowTreasureActiveRoleSelectPanel()
    {
        CGlobalData.roleBattleSelectPanelDefaultSelectRoles = CData.role.GetTreasureActiveRoleList();
        CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL.ROLE_BATTLE_OPEN_TREASURE_ACTIVE;
        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT);
    }

    public static void ShowBGMZRoleSelectPanel(int nDuplicateId)
    {
        // The duplicate ID is stored on CData.duplicate rather than CGlobalData, before the
        // default roles are fetched.
        CData.duplicate.nBGMZDuplicateID = nDuplicateId;
        CGlobalData.roleBattleSelectPanelDefaultSelectRoles = CData.role.GetDuplicateBattleRoleList();
        CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL.ROLE_BATTLE_OPEN_BGMZ;
        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT);

    }

	/// <summary>
    /// 显示英杰挑战选人界面
    /// </summary>
    public static void ShowExpeditionRoleSelectPanel(int nDuplicateId)
    {
        // Stores the expedition duplicate ID first, then takes the default roles from the
        // expedition role list.
        CData.duplicate.nExpeditionDuplicateID = nDuplicateId;
        CGlobalData.roleBattleSelectPanelDefaultSelectRoles = CData.role.GetExpeditionRoleList();
        CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL.ROLE_BATTLE_OPEN_EXPEDITION;
        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT);
    }

    public static void ShowRoleBossRoleSelectPanel()
    {
        CGlobalData.roleBattleSelectPanelDefaultSelectRoles = CData.role.GetRoleBossRoleList();

        CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL.ROLE_BATTLE_OPEN_PERSONAL_BOSS;
        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT);
    }

    public static void ShowGuildWarRoleSelectPanel(int nGuardID, System.Collections.Generic.List<long> roleList)
    {
        CGlobalData.nGuildWarSelectRolesGuardID = nGuardID;
        // The caller's list is stored by reference, not copied, so later changes the caller makes
        // to it also show up in the default-roles field.
        CGlobalData.roleBattleSelectPanelDefaultSelectRoles = roleList;

        CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL.ROLE_BATTLE_OPEN_GUILD_WAR;
        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT);
    }

    public static void ShowMilitrayDuplicateRoleSelectPanel()
    {
        CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL.ROLE_BATTLE_OPEN_MILITARY;

        // Builds a one-element list holding the single role returned for the military duplicate.
        // It then opens through ShowBattleRoleSelectPanel, which makes the same delayed request
        // the other role-select methods make directly.
        System.Collections.Generic.List<long> lstRoleIDList = new System.Collections.Generic.List<long>();
        lstRoleIDList.Add(CData.duplicate.GetMilitrayDuplicateRoleId());

        CGlobalData.roleBattleSelectPanelDefaultSelectRoles = lstRoleIDList;
        ShowBattleRoleSelectPanel();
    }

    public static void ShowPhalanxRoleSelectPanel(int nRow = 0, int nPos = 0, long nRoleID = 0, System.Collections.Generic.List<long> idList = null)
    {
        // Every argument is optional. With the defaults, row, position and role ID are 0 and the
        // default-roles field becomes null, replacing any list an earlier role-select call left
        // there.
        CGlobalData.roleBattleSelectPanelDefaultSelectRoles = idList;
        CGlobalData.nPhalanxPos = nPos;
        CGlobalData.nPhalanxRow = nRow;
        CGlobalData.nPhalanxRoleID = nRoleID;

        CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL.ROLE_BATTLE_OPEN_ZHEN_FA;
        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT);
    }

    /// <summary>
    /// 显示角色信息界面
    /// </summary>
    public static void ShowRoleInfoPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_INFO);
    }
	
    public static void ShowRoleViewPanel()
    {
        // Reopens the view for the role type already held in CGlobalData.nowSelectRoleTypeID, by
        // routing through the overload that writes it back unchanged.
        ShowRoleViewPanel(CGlobalData.nowSelectRoleTypeID);
    }

    public static void ShowRoleViewPanel(int nRoleTypeID)
    {
        CGlobalData.nowSelectRoleTypeID = nRoleTypeID;
        // The view-change display model is forced on every call, so a display model set elsewhere
        // is replaced before this panel is requested.
        CGlobalData.nowRoleInfoDisplayModel = (int)CommonDefine.ROLE_INFO_DISPLAY_MODEL.ROLE_INFO_DISPLAY_MODEL_VIEW_CHANGE;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_VIEW);
    }

    public static void ShowBagPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_BAG);
    }

    public static void ShowEquipPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_EQUIP);
    }

    public static void ShowDuplicateMainPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_DUPLICATE_MAIN);
    }

    public static void ShowContinueLoginPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CONTINUE_LOGIN);
    }

    public static void ShowHonorPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_HONOR);
    }

    public static void ShowFirstChargePanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FIRST_CHARGE);
    }

    public static void ShowTreasurePanel()
    {
        // ShowTreasurePanel and ShowTreasureListPanel open the same weapon panel and differ only
        // in this open mode: forging here, list in the next method.
        CGlobalData.nowOpenTreasurePanelModel = (int)(CommonDefine.WEAPON_PANEL_OPEN_MODEL.WEAPON_PANEL_OPEN_MODEL_FORGING);
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_WEAPON);
    }

    public static void ShowTreasureListPanel()
    {
		CGlobalData.nowOpenTreasurePanelModel = (int)(CommonDefine.WEAPON_PANEL_OPEN_MODEL.WEAPON_PANEL_OPEN_MODEL_LIST);
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_WEAPON);
    }

    public static void ShowTreasureForgingPanel(long nTreasureID)
    {
        // Forging, upgrade and wash all use one forging panel. The item ID and the action value
        // written here decide which operation it is opened for.
        CGlobalData.nowSelectTreasureItemID = nTreasureID;
        CGlobalData.nowSelectTreasureAction = (int)CommonDefine.NOW_SELECT_TREASURE_ACTION.NOW_SELECT_TREASURE_ACTION_FORGING;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_WEAPON_FORGING);
    }

    public static void ShowTreasureUpgradeStarPanel(long nTreasureID)
    {
        CGlobalData.nowSelectTreasureItemID = nTreasureID;
        CGlobalData.nowSelectTreasureAction = (int)CommonDefine.NOW_SELECT_TREASURE_ACTION.NOW_SELECT_TREASURE_ACTION_UPGRADE;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_WEAPON_FORGING);
    }

    public static void ShowTreasureWashPanel(long nTreasureID)
    {
        CGlobalData.nowSelectTreasureItemID = nTreasureID;
        CGlobalData.nowSelectTreasureAction = (int)CommonDefine.NOW_SELECT_TREASURE_ACTION.NOW_SELECT_TREASURE_ACTION_WASH;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_WEAPON_FORGING);
    }

    public static void ShowTreasureWashTipConfirmPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_WEAPON_WASH_TIP_CONFIRM);
    }

    public static void ShowLotteryGeneralPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_LOTTERY);
    }

    public static void ShowLotteryEquipPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_LOTTERY_EQUIP);
    }

    public static void ShowLotteryEquipExtremePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_LOTTERY_EQUIP_EXTREME);
    }

	/// <summary>
    /// 显示城市任务发布
    /// </summary>
    public static void ShowCityTaskPublishPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CITY_TASK);
    }

    /// <summary>
    /// 显示技能详情
    /// </summary>
    static public void ShowRoleSkillDetailPanel(RoleSkillInfo sInfo, int nRoleTypeID, int nTotalPhysicalAttack, int nTotalMagicAttack)
    {
        // A null skill returns before any global is written, so the previous skill-detail values
        // stay as they were.
        if (null == sInfo)
        {
            return;
        }

        CGlobalData.nowSelectRoleSkill = sInfo;
        CGlobalData.nowShowSkillRoleTypeID = nRoleTypeID;
        CGlobalData.nowShowSkillRolePhysicalAttack = nTotalPhysicalAttack;
        CGlobalData.nowShowSkillRoleMagicAttack = nTotalMagicAttack;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_SKILL_DETAIL);
    }

    static public void ShowChatPanel()
    {
        CGlobalData.strChatPersonName = string.Empty;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID_POP_PANEL.PANEL_CHAT);
    }

    static public void ShowChatPanelByPersonTalk(string strPersonName)
    {
        // The given name replaces whatever CGlobalData.strChatPersonName held. ShowChatPanel and
        // ShowChatPanelWithInterval reset it to empty.
        CGlobalData.strChatPersonName = strPersonName;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID_POP_PANEL.PANEL_CHAT);
    }

    static public void ShowFightPausePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FIGHT_PAUSE);
    }

    // 显示战斗戏剧界面，动态文本-普通攻击
    static public void ShowFightDramaPanelByAttack()
    {
        // 设置表情字段
        FightDramaPanel.SetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_ATTACK);

        // 判断是否已经初始化
        if (null != CUIManager.singleton.GetUIPanelByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA))
        {
            // A drama panel that already exists is shown again with ShowUIByID instead of being
            // loaded a second time. The load happens only when GetUIPanelByID returns null. The
            // drama type set above is in place on both paths, and every drama method below repeats
            // this branch.
            CUIManager.singleton.ShowUIByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
        else
        {
            CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
    }

    // 显示战斗戏剧界面，动态文本-事件，无翻页
    static public void ShowFightDramaPanelByEventMask(string strName, string strDesc)
    {
        // 设置表情字段
        FightDramaPanel.SetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_MASK);

        // Event texts go into static fields on FightDramaPanel itself. This variant writes the
        // first name and description pair; ShowFightDramaPanelByEventMask2 writes a separate
        // second pair.
        FightDramaPanel.s_strEventName = strName;
        FightDramaPanel.s_strEventDesc = strDesc;

        // 判断是否已经初始化
        if (null != CUIManager.singleton.GetUIPanelByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA))
        {
            CUIManager.singleton.ShowUIByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
        else
        {
            CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
    }

    // 显示战斗戏剧界面，动态文本-事件2，无翻页
    static public void ShowFightDramaPanelByEventMask2(string strName, string strDesc)
    {
        // 设置表情字段
        FightDramaPanel.SetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_MASK_2);

        // Writes the second event pair and leaves the first pair, s_strEventName and
        // s_strEventDesc, untouched.
        FightDramaPanel.s_strEventName2 = strName;
        FightDramaPanel.s_strEventDesc2 = strDesc;

        // 判断是否已经初始化
        if (null != CUIManager.singleton.GetUIPanelByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA))
        {
            CUIManager.singleton.ShowUIByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
        else
        {
            CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
    }

    static public void ShowFightDramaPanelByEventBlack(int nOffsetX, int nOffsetY, int nFontSize, int nDisableBlackBeginTween, string strDesc)
    {
        // 设置表情字段
        FightDramaPanel.SetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_BLACK);

        // The black-screen event reuses s_strEventDesc, the same field the first mask event
        // writes, so whichever of the two ran last decides that text. Offset, font size and the
        // begin-tween switch are passed through as given.
        FightDramaPanel.s_strEventDesc = strDesc;

        // 偏移参数
        FightDramaPanel.s_nEventDescOffsetX = nOffsetX;
        FightDramaPanel.s_nEventDescOffsetY = nOffsetY;

        // 字体大小参数
        FightDramaPanel.s_nEventDescFontSize = nFontSize;

        // 遮罩关闭设置
        FightDramaPanel.s_nDisableBlackBeginTween = nDisableBlackBeginTween;

        // 判断是否已经初始化
        if (null != CUIManager.singleton.GetUIPanelByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA))
        {
            CUIManager.singleton.ShowUIByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
        else
        {
            CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
    }

    /// <summary>
    /// Sets only the pass-CG type. No text field is written here, so text left by an earlier drama
    /// call stays until HideFightDramaPanel clears it.
    /// </summary>
    static public void ShowFightDramaPanelByEventPassCG()
    {
        // 设置表情字段
        FightDramaPanel.SetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_PASSCG);

        // 判断是否已经初始化
        if (null != CUIManager.singleton.GetUIPanelByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA))
        {
            CUIManager.singleton.ShowUIByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
        else
        {
            CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
    }

    static public void ShowFightDramaPanelByEventPic(int nTimeOut, string strName)
    {
        // 设置表情字段
        FightDramaPanel.SetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_EVENT_PIC);

        // 设置截图超时字段
        FightDramaPanel.s_nEventPicTimeOut = nTimeOut;
        // The timeout is stored, and the name reuses s_strEventName, the field shared with the
        // first mask event.
        FightDramaPanel.s_strEventName = strName;

        // 判断是否已经初始化
        if (null != CUIManager.singleton.GetUIPanelByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA))
        {
            CUIManager.singleton.ShowUIByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
        else
        {
            CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
        }
    }

    static public void HideFightDramaPanel()
    {
        // 重置表情字段
        FightDramaPanel.SetFightDramaTypeBitField(CommonDefine.FIGHT_DRAMA_TYPE.FIGHT_DRAMA_TYPE_NONE);

        // 清除文本字段
        FightDramaPanel.ClearAllText();

        // Type and texts are reset before the panel is destroyed, so a later show call starts from
        // the NONE type and empty texts instead of the last drama's values.
        CUIManager.singleton.DestroyUIByID(EPanelType.PANEL_ID.PANEL_FIGHT_DRAMA);
    }

    /// <summary>
    /// 显示战斗前剧情对话界面
    /// </summary>
    static public void ShowDramaDialogPanel(int nDialogID, bool bFightOperaDramaDialog = false)
    {
        // Thin wrapper around ShowCommonTalkDialogPanel with open model 0 and no return handler.
        // Any handler stored by an earlier talk call is therefore replaced with null.
        ShowCommonTalkDialogPanel(nDialogID, bFightOperaDramaDialog);
    }

    /// <summary>
    /// 显示角色婚姻界面
    /// </summary>
    public static void ShowRoleMarriagePanel(int nRolePartnerType,bool isViewModel = false)
    {
        // Both values are overwritten on every call; the view flag defaults to false.
        CGlobalData.nowViewFateRolePartnerType = nRolePartnerType;
        CGlobalData.isViewFateModel = isViewModel;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_PARTNER);
    }

    static public void ShowPayPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }
            
        CUIManager.singleton.LoadUIPanelToScene((int)EPanelType.PANEL_ID.PANEL_PAY);
    }

    static public void ShowGameActivePanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }
            
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GAMEACTIVE);
    }
	
	static public void ShowRoleTransferPanel()
	{
		CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_TRANSFER);
	}
    static public void ShowOperateActivePanel()
    {
        // Uses the delayed loader, as ShowSalaryPanel and the role-select panels do.
        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_OPERATE_ACTIVE);
    }

    static public void ShowSalaryPanel()
    {
        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_SALARY);
    }

    static public void ShowLairdBoxAwardPanel( int nCityID )
    {
        // The city ID is kept in CGlobalData for the box award panel, which is loaded right after.
        CGlobalData.nCityMasterBoxAwardID = nCityID;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CITY_MASTER_BOX_AWARD);
        
    }

    static public void ShowLairdBoxPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CITY_MASTER_BOX);
    }

    public static void ShowMailListPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_MAIL_LIST);
    }

    /// <summary>
    /// 显示玩家操作界面
    /// </summary>
    static public void ShowPlayerOptionPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ENEMY_LIST);
    }

    //打开友情界面
    public static void ShowFriendPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FRIEND);
    }

    /// <summary>
    /// 显示军令排行榜界面
    /// </summary>
    static public void ShowTreasureActiveRankPanel()
    {
        // 点击军令城排行
        CGlobalData.rankPanelDefaultPage = (int)CommonDefine.RANK_TYPE.RANK_TYPE_TREASURE_ACTIVE;

        // Every rank method in this group loads the same rank panel and differs only in
        // rankPanelDefaultPage, which is set first to choose the opening tab.
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_RANK);
    }
	
	static public void ShowLeaugeRankPanel()
    {
        // 点击联盟排行榜
        CGlobalData.rankPanelDefaultPage = (int)CommonDefine.RANK_TYPE.RANK_TYPE_LEAGUE;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_RANK);
    }

    /// <summary>
    /// 显示英杰排行榜界面
    /// </summary>
    static public void ShowHonorRankPanel()
    {
        // 点击英杰榜
        CGlobalData.rankPanelDefaultPage = (int)CommonDefine.RANK_TYPE.RANK_TYPE_GENERAL_HONOUR;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_RANK);
    }

    /// <summary>
    /// 显示爵位排行榜界面
    /// </summary>
    static public void ShowPeerageRankPanel()
    {
        // 点击爵位榜
        CGlobalData.rankPanelDefaultPage = (int)CommonDefine.RANK_TYPE.RANK_TYPE_GENERAL_PEERAGE;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_RANK);
    }

    /// <summary>
    /// 显示战力排行榜界面
    /// </summary>
    static public void ShowForceRankPanel()
    {
        // 点击战力排行
        CGlobalData.rankPanelDefaultPage = (int)CommonDefine.RANK_TYPE.RANK_TYPE_GENERAL_FORCE;

        // Unthrottled version of ShowForceRankPanelWithInterval, with the same default page.
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_RANK);
    }

    /// <summary>
    /// 显示等级排行榜界面
    /// </summary>
    static public void ShowLevelRankPanel()
    {
        // 点击等级排行
        CGlobalData.rankPanelDefaultPage = (int)CommonDefine.RANK_TYPE.RANK_TYPE_GENERAL_LEVEL;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_RANK);
    }

    /// <summary>
    /// 显示模拟竞技排行榜界面
    /// </summary>
    static public void ShowArenaRankPanel()
    {
        // 点击模拟竞技排行
        CGlobalData.rankPanelDefaultPage = (int)CommonDefine.RANK_TYPE.RANK_TYPE_ARENA;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_RANK);
    }

    /// <summary>
    /// 显示VIP界面
    /// </summary>
    public static void ShowVIPPanel(int nVIPLevel = 0)
    {
        // The level defaults to 0. ShowUIPanel forwards its parameter here when it is asked for
        // the VIP panel.
        CGlobalData.nowVIPPanelOpenLevel = nVIPLevel;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_VIP);
    }

    /// <summary>
    /// 显示VIP升级界面
    /// </summary>
    public static void ShowVIPLevelUpPanel(int nBaseLevel, int nNextLevel)
    {
        // The two levels go into static fields on VIPLevelUpPanel rather than CGlobalData, and the
        // panel ID comes from the pop-panel group.
        VIPLevelUpPanel.s_nBaseVIPLevel = nBaseLevel;
        VIPLevelUpPanel.s_nNextVIPLevel = nNextLevel;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID_POP_PANEL.PANEL_VIP_LEVEL_UP);
    }

    public static void ShowSignPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_SIGN);
    }

    /// <summary>
    /// 显示玩家升级界面
    /// </summary>
    static public void ShowPlayerLevelUpPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_PLAYER_LEVEL_UP);
    }

    static public void RegistMainHUDMainTopPanelReturnEvent(VoidDelegateEventHandler handlerReturn)
    {
        // 先初始化1次，避免多次注册
        MainHUDMainTopPanel.delegateEventHandlerTopPanelReturn = null;
        // Passing null leaves the field null, the same state
        // UnRegistMainHUDMainTopPanelReturnEvent produces. Only the newest handler is kept, never
        // several.
        if (null != handlerReturn)
        {
            MainHUDMainTopPanel.delegateEventHandlerTopPanelReturn = handlerReturn;
        }
    }

    static public void UnRegistMainHUDMainTopPanelReturnEvent()
    {
        MainHUDMainTopPanel.delegateEventHandlerTopPanelReturn = null;
    }

    /// <summary>
    /// 显示角色头像界面
    /// </summary>
    public static void ShowRoleAvaterPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_PLAYER_ROLE_AVATER);
    }

    /// <summary>
    /// 隐藏角色头像界面
    /// </summary>
    public static void HideRoleAvaterPanel()
    {
        // Hides by ID through the manager instead of destroying, unlike HideFightDramaPanel.
        CUIManager.singleton.HideUIByID(EPanelType.PANEL_ID.PANEL_PLAYER_ROLE_AVATER);
    }
    /// <summary>
    /// 显示玩家界面
    /// </summary>
    public static void ShowOtherPlayerMainPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_OTHER_PLAYER);
    }

    /// <summary>
    /// 显示模拟竞技界面
    /// </summary>
    static public bool ShowArenaMainPanel()
    {
        // Returns false when throttled, so the caller knows nothing was requested. The arena panel
        // uses the delayed loader.
        if (!CheckTimeOpenPanel())
        {
            return false;
        }

        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ARENA_MAIN);

        return true;
    }

    /// <summary>
    /// 显示军团主界面
    /// </summary>
    public static void ShowCorpMainPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FAMILY);
    }

    /// <summary>
    /// 显示军团加入界面
    /// </summary>
    public static void ShowCorpJoinPanel()
    {
        CGlobalData.nowCorpJoinPanelOpenModel = (int)CommonDefine.NOW_CORP_JOIN_PANEL_OPEN_MODEL.NOW_CORP_JOIN_OPEN_MODEL_JOIN;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_JOIN);
    }

    /// <summary>
    /// 显示谋士BOSS界面
    /// </summary>
    public static void ShowCorpBossPanel()
    {
        // The function-open check runs before the throttle. A locked feature shows the reason tip
        // from ShowFunOpenTipPanel without consuming the one-second window.
        if (!CData.playerInfo.IsFunOpen((int)CommonDefine.FUN_OPEN_TYPE.FUN_OPEN_TYPE_STRATEGIST_BOSS))
        {
            ShowFunOpenTipPanel((int)CommonDefine.FUN_OPEN_TYPE.FUN_OPEN_TYPE_STRATEGIST_BOSS);
        }
        else
        {
            if (!CheckTimeOpenPanel())
            {
                return;
            }

            CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FAMILY_BOSS);
        }
    }

    /// <summary>
    /// 显示军团列表界面
    /// </summary>
    public static void ShowCorpListPanel()
    {
		// List mode of the shared guild-join panel; ShowCorpJoinPanel opens the same panel in join
		// mode.
		CGlobalData.nowCorpJoinPanelOpenModel = (int)CommonDefine.NOW_CORP_JOIN_PANEL_OPEN_MODEL.NOW_CORP_JOIN_OPEN_MODEL_LIST;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_JOIN);
    }

    /// <summary>
    /// 显示军团创建界面
    /// </summary>
    public static void ShowCorpCreatePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_ESTABLISH);
    }

    /// <summary>
    /// 显示任务界面
    /// </summary>
    public static void ShowActionTaskPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_TASK);
    }

    /// <summary>
    /// 显示任务集市界面
    /// </summary>
    public static void ShowActionTaskCollectionPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_TASK_COLLECTION);
    }

    /// <summary>
    /// 显示城市驻防界面
    /// </summary>
    static public void ShowCityBarrackPanel()
    {
        // The remembered guard index is reset to -1 before the barrack panel opens, so no guard
        // slot from an earlier visit carries over.
        CGlobalData.nLastGuardIndexCurrentCity = -1;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_DIALOG_CITY_JUNYING);
    }

    /// <summary>
    /// 显示君主战报界面
    /// </summary>
    public static void ShowCityMasterBattleRankPanel(int nCityID)
    {
        // City IDs of 0 or less are ignored without feedback. The ID is stored only when the panel
        // is actually requested.
        if (nCityID > 0)
        {
            CGlobalData.nNowShowCityMasterBattleRankCityID = nCityID;
            CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CITY_MASTER_BATTLE_RANK);
        }
    }

    /// <summary>
    /// 显示君主献金提示界面
    /// </summary>
    public static void ShowCityMasterGoldTipPanel(int nGold)
    {
        // Zero gold is accepted; only a negative amount skips the panel.
        if (nGold >= 0)
        {
            CGlobalData.nCityMasterGoldNum = nGold;
            CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CITY_MASTER_GOLD_TIP);
        }
    }

    /// <summary>
    /// 显示混乱乱势界面
    /// </summary>
    public static bool ShowBossMainPanel()
    {
        // Returns false when throttled and true once the load has been requested.
        if (!CheckTimeOpenPanel())
        {
            return false;
        }
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_BOSS_MAIN);

        return true;
    }

    /// <summary>
    /// 显示组队Boss主界面
    /// </summary>
    public static bool ShowTeamBossMainPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return false;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FAMILY_BOSS_MAIN);

        return true;
    }

	//商店界面
    static public void ShowShopPanel()
    {
        // The single throttled gateway for all shop variants below. Those wrappers write the shop
        // type and levels before calling it, so when the throttle refuses, the globals have still
        // changed although no shop opens.
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_SHOP);
    }

    static public void ShowArenaExchangeShopPanel()
    {
        // Arena shop: fixed maximum shop level and display level 0. The equipment, general, repair
        // and mystery shops use the same pair.
        CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_ARENA;
        CGlobalData.nowShopDisplayLevel = 0;
        CGlobalData.nowShopLevel = CommonDefine.MAX_SHOP_LEVEL;
        ShowShopPanel();
    }

    public static void ShowPeerageShopPanel()
    {
        CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_PEERAGE;
        CGlobalData.nowShopDisplayLevel = 0;
        // The peerage shop level follows the player's current title.
        CGlobalData.nowShopLevel = CData.playerInfo.nTitle; 
        ShowShopPanel();
    }

    static public void ShowTreasureExchangeShopPanel()
    {
        CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_TREASURE_ACTIVE;
        // The treasure-active shop level here is the highest military duplicate level ID reached.
        CGlobalData.nowShopLevel = CData.duplicate.nMilitrayDuplicateHighestLevelID;
        CGlobalData.nowShopDisplayLevel = 0;
        ShowShopPanel();
    }

    static public void ShowCorpExchangeShopPanel()
    {
        // Looks up the player's own corps. When it is not found, nothing is set and neither a shop
        // nor a tip appears.
        CCorpsUnitData corpsData = CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID);
        if (null != corpsData)
        {
            CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_CORP;
            CGlobalData.nowShopDisplayLevel = 0;
            // The corps shop level is the corps level.
            CGlobalData.nowShopLevel = corpsData.nLevel;
            ShowShopPanel();
        }
    }

    static public void ShowRepairShop()
    {
        // Uses the treasure-active shop type with the maximum level, unlike
        // ShowTreasureExchangeShopPanel, which takes the level from duplicate progress.
        CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_TREASURE_ACTIVE;
        CGlobalData.nowShopDisplayLevel = 0;
        CGlobalData.nowShopLevel = CommonDefine.MAX_SHOP_LEVEL;
        ShowShopPanel();
    }

    static public void ShowEquipmentExchangeShopPanel()
    {
        CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_EQUIPMENT;
        CGlobalData.nowShopDisplayLevel = 0;
        CGlobalData.nowShopLevel = CommonDefine.MAX_SHOP_LEVEL;
        ShowShopPanel();
    }

    static public void ShowMilitrayDuplicateShopPanel()
    {
        CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_TREASURE_ACTIVE;
        // Same treasure-active type as ShowTreasureExchangeShopPanel, but the level comes from
        // treasureActiveShopLevel instead.
        CGlobalData.nowShopLevel = CData.duplicate.treasureActiveShopLevel;
        CGlobalData.nowShopDisplayLevel = 0;
        ShowShopPanel();
    }

    static public void ShowGeneralExchangeShopPanel()
    {
        CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_ROLE_GENERAL;
        CGlobalData.nowShopDisplayLevel = 0;
        CGlobalData.nowShopLevel = CommonDefine.MAX_SHOP_LEVEL;
        ShowShopPanel();
    }

    static public void ShowExpeditionShopPanel()
    {
        CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_YJ;
        CGlobalData.nowShopDisplayLevel = 0;
        // The expedition shop level is the highest expedition ID reached.
        CGlobalData.nowShopLevel = CData.duplicate.nExpeditionHighestID;
        ShowShopPanel();
    }

    static public void ShowMysteryShopPanel()
    {
        // Picks the mystery shop variant by comparing server time in seconds against three
        // configured refresh times in order. The first threshold the time is below wins, so the
        // chain assumes the thresholds rise. Example with thresholds 100, 200 and 300: 150 gives
        // MAGIC_2, 250 gives MAGIC_3, and 300 or later falls through to MAGIC.
        int nowSec = Utils.GetServerTotalSec();
        if (nowSec < CConfig.Config.magicShopRefreshTime2)
        {
            CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_MAGIC_1;
        }
        else if (nowSec < CConfig.Config.magicShopRefreshTime3)
        {
            CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_MAGIC_2;
        }
        else if (nowSec < CConfig.Config.magicShopRefreshTime4)
        {
            CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_MAGIC_3;
        }
        else
        {
            CGlobalData.nowShopType = (int)CommonDefine.SHOP_TYPE.SHOP_TYPE_MAGIC;
        }
        CGlobalData.nowShopDisplayLevel = 0;
        CGlobalData.nowShopLevel = CommonDefine.MAX_SHOP_LEVEL;
        ShowShopPanel();
    }

	public static void ShowAwardPanel(string strTitle = "", bool bShowOfficerBouns = true)
	{
		// The title is empty by default and the officer bonus flag defaults to true. This path
		// loads the award panel directly, while the custom variants below queue award lists
		// instead.
		CGlobalData.strCommonAwardPanelTitle = strTitle;
        CGlobalData.bShowOfficerBouns = bShowOfficerBouns;
		CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_AWARD);
	}

	public static void ShowAwardPanelByCustom(System.Collections.Generic.List<AwardInfo> lstAwardCustom, string strTitle = "")
	{
		// Null or empty input returns before any global changes, so no empty batch is queued.
		if (null == lstAwardCustom || lstAwardCustom.Count == 0)
		{
			return;
		}

        // Merges entries of the same awardTypeID by summing awardValue. The first entry of each
        // type is copied into a new AwardInfo, so the sums never change the caller's objects.
        // Example: (5,100), (9,1), (5,50) becomes (5,150) and (9,1).
        System.Collections.Generic.Dictionary<int, AwardInfo> dicCombine = new System.Collections.Generic.Dictionary<int, AwardInfo>();
		for (int i = 0; i < lstAwardCustom.Count; i++)
		{
            if (dicCombine.ContainsKey(lstAwardCustom[i].awardTypeID))
            {
                dicCombine[lstAwardCustom[i].awardTypeID].awardValue += lstAwardCustom[i].awardValue;
            }
            else
            {
                dicCombine.Add(lstAwardCustom[i].awardTypeID, new AwardInfo(lstAwardCustom[i].awardTypeID, lstAwardCustom[i].awardValue));
            }
		}

		System.Collections.Generic.List<AwardInfo> lstAward = new System.Collections.Generic.List<AwardInfo>();

        // The merged list follows the dictionary's enumeration order, which is not guaranteed to
        // match input order.
        foreach (System.Collections.Generic.KeyValuePair<int, AwardInfo> item in dicCombine)
        {
            lstAward.Add(item.Value);
        }
		
		// Queues the batch instead of opening a panel: the list goes onto CGlobalData.lstAwardList
		// and CheckFunTip is called afterwards. The title is one shared field, so a second batch
		// queued after this one replaces this batch's title.
		CGlobalData.bCommonAward = true;
        CGlobalData.lstAwardList.Add(lstAward);
		CGlobalData.strCommonAwardPanelTitle = strTitle;

        CUIManager.singleton.CheckFunTip();
    }

	public static void ShowAwardPanelByCustomNoCombine(System.Collections.Generic.List<AwardInfo> lstAwardCustom, string strTitle = "")
	{
		if (null == lstAwardCustom || lstAwardCustom.Count == 0)
		{
			return;
		}

		CGlobalData.bCommonAward = true;

        // The caller's list itself is queued, not a copy, and entries of the same type stay
        // separate.
        CGlobalData.lstAwardList.Add(lstAwardCustom);
		CGlobalData.strCommonAwardPanelTitle = strTitle;

        CUIManager.singleton.CheckFunTip();
    }

    public static void ShowAwardPanelWtihAwardPirzeByCustom(System.Collections.Generic.List<CAwardPrizeData> lstPrizeData)
    {
        if (null == lstPrizeData || lstPrizeData.Count == 0)
        {
            return;
        }

        // Flattens the prize lists of every CAwardPrizeData into AwardInfo entries, then passes
        // them to ShowAwardPanelByCustom.
        System.Collections.Generic.List<AwardInfo> lstAwardInfo = new System.Collections.Generic.List<AwardInfo>();
        for (int i = 0; i < lstPrizeData.Count; i++)
        {
            for (int j = 0; j < lstPrizeData[i].lstAwardPrize.Count; j++)
            {
                int nType = lstPrizeData[i].lstAwardPrize[j].nPrizeType;
                int nNum = lstPrizeData[i].lstAwardPrize[j].nAmount;
                CItemTypeUnitConfig UnitConfig = CConfig.ItemType.GetItemTypeByID(nType);
                if (null != UnitConfig)
                {
                    // Equipment, role-piece and weapon-piece prizes are expanded into one entry of
                    // amount 1 per unit: an amount of 3 adds three entries, and an amount of 0 or
                    // less adds none. Other types, and types with no item config, keep a single
                    // entry with their amount.
                    if (UnitConfig.nPageType == (int)CommonDefine.ITEM_TYPE.ITEM_TYPE_EQUIPMENT
                                      || UnitConfig.nPageType == (int)CommonDefine.ITEM_TYPE.ITEM_TYPE_ROLE_PIECE
                                      || UnitConfig.nPageType == (int)CommonDefine.ITEM_TYPE.ITEM_TYPE_WEAPON_PIECE)
                    {
                        for (int k = 0; k < nNum; k++)
                        {
                            lstAwardInfo.Add(new AwardInfo(nType, 1));
                        }
                    }
                    else
                    {
                        lstAwardInfo.Add(new AwardInfo(nType, nNum));
                    }
                }
                else
                {
                    lstAwardInfo.Add(new AwardInfo(nType, nNum));
                }
            }
        }

        ShowAwardPanelByCustom(lstAwardInfo);
    }

    public static void ShowAwardPanelWtihShopItemByCustom(int nShopItemID)
    {
        CShopItemUnitConfig shopItem = CConfig.ShopItem.GetShopItemByID(nShopItemID);
        if (null != shopItem)
        {
            // A missing shop item does nothing. Otherwise its gift awards go through the merging
            // path of ShowAwardPanelByCustom.
            System.Collections.Generic.List<AwardInfo> lstAwardInfo = shopItem.GetGiftAwards();
            ShowAwardPanelByCustom(lstAwardInfo);
        }
    }

	public static void ShowItemInfoTipsPanel(ItemTipsInfo tipsInfo, bool bShowDropBtn = false, bool bAutoOpenDropPanel = false, bool bShowJumpButton = true)
	{
		// All four values are written on every call, so the defaults replace flags left by a
		// previous item tip.
		CGlobalData.nowShowTipsItemInfo = tipsInfo;
		CGlobalData.nowShowTipsIsShowDropBtn = bShowDropBtn;
		CGlobalData.nowShowTipsIsShowDropPanel = bAutoOpenDropPanel;
		CGlobalData.nowShowTipsIsShowDropJumpBtn = bShowJumpButton;

		CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ITEM_INFO);
	}

    public static void ShowBoxAwardTipsPanel(CAwardUnitConfig awardConfig, string strNowShowBoxTipsTitleDesc = "")
    {
        // Takes the list from the award config with GetAwardList(true) and delegates to the list
        // overload.
        ShowBoxAwardTipsPanel(awardConfig.GetAwardList(true), strNowShowBoxTipsTitleDesc);
    }

	public static void ShowBoxAwardTipsPanel(System.Collections.Generic.List<AwardInfo> awardList, string strNowShowBoxTipsTitleDesc = "")
	{
        // A null list keeps the previous CGlobalData.nowShowBoxTipAwardInfoList. The title is
        // always replaced, with an empty string by default.
        if (null != awardList)
        {
            CGlobalData.nowShowBoxTipAwardInfoList = awardList;
        }
		CGlobalData.nowShowBoxTipsTitleDesc = strNowShowBoxTipsTitleDesc;

		CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_BOX_AWARD);
	}

    public static void ShowConfirmDialogWithOKCancel(string strTitle, string strInfo, VoidDelegateEventHandler eventHandlerOk, VoidDelegateEventHandler eventHandlerCancel = null)
    {
        // The public confirm helpers only choose a dialog type and a private helper. The helper
        // decides whether the item position is reset, and all of them end in the pop confirm
        // panel.
        ShowConfirmDialog((int)CommonDefine.CONFIRM_DIALOG_TYPE.CONFIRM_DIALOG_TYPE_OK_CANCEL, strTitle, strInfo, eventHandlerOk, eventHandlerCancel);
    }

	public static void ShowConfirmDialogWithOKCancelAndItem(string strTitle, string strInfo, VoidDelegateEventHandler eventHandlerOk, VoidDelegateEventHandler eventHandlerCancel = null)
	{
		ShowConfirmDialogWithItem((int)CommonDefine.CONFIRM_DIALOG_TYPE.CONFIRM_DIALOG_TYPE_OK_CANCEL, strTitle, strInfo, eventHandlerOk, eventHandlerCancel);
	}

    public static void ShowConfirmDialogOnlyOK(string strTitle, string strInfo, VoidDelegateEventHandler eventHandlerOk, VoidDelegateEventHandler eventHandlerCancel = null)
    {
        ShowConfirmDialog((int)CommonDefine.CONFIRM_DIALOG_TYPE.CONFIRM_DIALOG_TYPE_ONLY_OK, strTitle, strInfo, eventHandlerOk, eventHandlerCancel);
    }

	public static void ShowConfirmDialogWithRechargeCancelAndItem(string strTitle, string strInfo, VoidDelegateEventHandler eventHandlerOk, VoidDelegateEventHandler eventHandlerCancel = null)
	{
		ShowConfirmDialogWithItem((int)CommonDefine.CONFIRM_DIALOG_TYPE.CONFIRM_DIALOG_TYPE_RECHARGE_CANCEL, strTitle, strInfo, eventHandlerOk, eventHandlerCancel);
	}

    public static void ShowConfirmItemDialogWithOk(string strTitle, string strInfo, System.Collections.Generic.List<AwardInfo> listAward)
    {
        ShowConfirmItemDialog(strTitle, strInfo, listAward);
    }

    static private void ShowConfirmDialog(int nDialogType, string strTitle, string strInfo, VoidDelegateEventHandler eventHandlerOk, VoidDelegateEventHandler eventHandlerCancel)
    {
        CGlobalData.nConfirmDialogType = nDialogType;
        CGlobalData.strDialogTitle = strTitle;
        CGlobalData.strDialogInfo = strInfo;

        // The item position is zeroed only when no item type is set. When one is set, vecItemPos
        // keeps the value a caller stored. ShowConfirmDialogWithItem skips this step entirely.
        if ( CGlobalData.nItemTypeID == 0 )
             CGlobalData.vecItemPos = Vector3.zero;                  //设置坐标

        CGlobalData.eventHandlerDialogOk = eventHandlerOk;
        CGlobalData.eventHandlerDialogCancel = eventHandlerCancel;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID_POP_PANEL.PANEL_CONFIRM);
    }

	/// <summary>
	/// Same as ShowConfirmDialog, except that vecItemPos is never touched, whatever nItemTypeID
	/// holds.
	/// </summary>
	static private void ShowConfirmDialogWithItem(int nDialogType, string strTitle, string strInfo, VoidDelegateEventHandler eventHandlerOk, VoidDelegateEventHandler eventHandlerCancel)
	{
		CGlobalData.nConfirmDialogType = nDialogType;
		CGlobalData.strDialogTitle = strTitle;
		CGlobalData.strDialogInfo = strInfo;
		
		CGlobalData.eventHandlerDialogOk = eventHandlerOk;
		CGlobalData.eventHandlerDialogCancel = eventHandlerCancel;
		CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID_POP_PANEL.PANEL_CONFIRM);
	}

    static private void ShowConfirmItemDialog(string strTitle, string strInfo, System.Collections.Generic.List<AwardInfo> listAward)
    {
        // An empty award list returns before any global changes, so the previous title, info text
        // and items stay.
        if (listAward.Count == 0)
        {
            return;
        }

        // Clears CGlobalData.listAward and copies the elements into it, so later changes to the
        // caller's list do not reach the dialog's list.
        CGlobalData.listAward.Clear();
        CGlobalData.strDialogTitle = strTitle;
        CGlobalData.strDialogInfo = strInfo;
        for (int i = 0; i < listAward.Count; i++)
        {
            CGlobalData.listAward.Add(listAward[i]);
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID_POP_PANEL.PANEL_CONFIRM_ITEM);
    }

    static public void ShowTipByKeyWithSceneLoaded(string strKey, params object[] objs)
    {
        // 从配置文件，读取保存的key值
        string strTemp = CConfig.CString.FormatStr(strKey, objs);

        // Formats the text now but passes it to CSceneManager.RecordSceneLoadedTip instead of
        // opening the tip panel.
        ShowTipWithSceneLoaded(strTemp);
    }

    static public void ShowTipWithSceneLoaded(string strTip)
    {
        CSceneManager.singleton.RecordSceneLoadedTip(strTip);
    }

    /// <summary>
    /// 显示垂直飘字
    /// </summary>
    static public void ShowTipByKey(string strKey, params object[] objs)
    {
        // 从配置文件，读取保存的key值
        string strTemp = CConfig.CString.FormatStr(strKey, objs);

        // Key lookup and argument formatting go through CConfig.CString.FormatStr. The result is
        // then shown like a literal tip.
        ShowTip(strTemp);
    }

    /// <summary>
    /// 显示垂直飘字
    /// </summary>
    static public void ShowTip( string strTip )
    {
        // 保存飘字内容
        TipPanel.s_strTipPanelTip = strTip;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID_POP_PANEL.PANEL_TIP);
    }

    /// <summary>
    /// 直接隐藏飘字
    /// </summary>
    static public void HideTip()
    {
        // The stored text is cleared before the panel is hidden, so a later load of the tip panel
        // that does not go through ShowTip does not pick up this text.
        TipPanel.s_strTipPanelTip = string.Empty;
        CUIManager.singleton.HideUIByID(EPanelType.PANEL_ID_POP_PANEL.PANEL_TIP);
    }

    /// <summary>
    /// 显示安全文字跑马灯
    /// </summary>
    static public void AddSafetyTextTips( string strTips )
    {
        // Wraps the text in the colour tag also used in ShowFunOpenTipPanel, then queues it like
        // any other text tip.
        AddTextTips("[a2ff00]" + strTips + "[-]");
    }

    /// <summary>
    /// 显示非安全文字跑马灯
    /// </summary>
	static public void AddTextTips(string strTips)
    {
        // Tips accumulate in CGlobalData.nowTipsTextList, and the load request is repeated for
        // every added tip.
        CGlobalData.nowTipsTextList.Add(strTips);
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_TEXT_TIPS);
    }

    /// <summary>
    /// 显示文字跑马灯
    /// </summary>
    static public void AddTextTipsByKey(string strKey, params object[] objs)
    {
        // 从配置文件，读取保存的key值
        string strTemp = CConfig.CString.FormatStr(strKey, objs);

        AddTextTips(strTemp);
    }

    public static void ShowStrengthBuyPanel()
    {
        // When strength is already at or above the configured limit, the error tip is shown and
        // the buy panel does not open. ShowProactiveBuyPanel works the same way for proactive
        // points.
        if (CData.playerInfo.nStrength >= CConfig.Config.strengthMaxLimit)
        {
            CUIPanelContral.ShowTipByKey("err_buy_strength_max");
            return;
        }

        // Opens the shared common buy panel with a cost of 0 and no callback.
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_STRENGTH);
    }

    public static void ShowProactiveBuyPanel()
    {
        if (CData.playerInfo.nProactivePoint >= CConfig.Config.proactiveMaxLimit)
        {
            CUIPanelContral.ShowTipByKey("err_buy_proactive_point_max");
            return;
        }

        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_PROACTIVE);
    }

    public static void ShowMoneyBuyPanel()
    {
        // Opens a dedicated money-buy panel. ShowMoneyBuyTipPanel instead goes through the common
        // buy panel.
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_MONEY_BUY);
    }

    // 显示重新链接服务器提示界面
    public static void ShowReConnectServerPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_RECONNECT_SERVER);
    }

    // 显示军团竞技首页界面
    public static bool ShowMilitrayDuplicatePanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return false;
        }

        // Returns false when throttled and true once the load has been requested.
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_MILITARY_DUPLICATE);

        return true;
    }

    // 显示功能开启界面
    public static void ShowFunOpenPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FUN_OPEN);
    }

	// 显示地图传闻界面
    public static void ShowMapRumourPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_MAP_RUMOUR);
    }

	// 显示角色选择界面
    public static void ShowBattleRoleSelectPanel()
    {
        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT);
    }

    // 显示城池驻防战斗界面
    public static void ShowCityGuardChallengeSelectPanel(int cityGurardIndex)
    {
        // Nothing happens unless a city is selected. The selected city's ID and the given guard
        // index become the fight target.
        if (null != CGlobalData.nowSelectCity)
        {
            CGlobalData.nowCityMasterRoleSelectCityID = CGlobalData.nowSelectCity.nID;
            CGlobalData.nowCityMastFightPosIndex = cityGurardIndex;
            // A new empty list, so a list a caller handed the field before (the NMRQ fight roles)
            // stays as it was.
            CGlobalData.roleBattleSelectPanelDefaultSelectRoles = new System.Collections.Generic.List<long>();

            CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL.ROLE_BATTLE_OPEN_CHALLENGE;
            CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT);
        }
    }

    // 显示君主挑战界面
    public static void ShowCityMasterBattleSelectPanel(int nForceNeed)
    {
        if (null != CGlobalData.nowSelectCity)
        {
            CGlobalData.nowCityMasterRoleSelectCityID = CGlobalData.nowSelectCity.nID;
            // The fight position is fixed at 1. The required force below is nForceNeed scaled by
            // CConfig.Config.nCityMasterChallengeForceNeed and cast to int, which drops any
            // fraction: with a factor of 0.8, 12345 becomes 9876.
            CGlobalData.nowCityMastFightPosIndex = 1;

            // 城主战计算战力
            CGlobalData.nowCityMasterRoleSelectForceNeed = (int)((nForceNeed) * (CConfig.Config.nCityMasterChallengeForceNeed));
            CGlobalData.roleBattleSelectPanelDefaultSelectRoles.Clear();

            CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL.ROLE_BATTLE_OPEN_CITY_MASTER_CHALLENGE;
            CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT);
        }
    }

    // 显示君主防守界面
    public static void ShowCityMasterDefendSelectPanel()
    {
        if (null != CGlobalData.nowSelectCity)
        {
            CGlobalData.nowCityMasterRoleSelectCityID = CGlobalData.nowSelectCity.nID;
            // The default roles come from the city's current master roles, looked up by the ID
            // stored just above.
            CGlobalData.roleBattleSelectPanelDefaultSelectRoles = CData.cityInfo.GetCityMasterRolesByCityID(CGlobalData.nowCityMasterRoleSelectCityID);

            CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL.ROLE_BATTLE_OPEN_CITY_MASTER_DEFEND;
            CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT);

        }
    }

    /// <summary>
    /// 显示女娲遗迹战出招界面
    /// </summary>
    public static void ShowNMRQRoleSelectPanel()
    {
        System.Collections.Generic.List<long> lstDefaultRoleIDList = new System.Collections.Generic.List<long>();
        // While no NMRQ fight roles are saved, the defaults are built from the saved duplicate
        // attack roles, skipping slots of 0 or less: saved slots 12, 0, 7, 0 give 12 and 7.
        if (CData.duplicate.lstNMRQFightRoleID.Count == 0)
        {
            // 第一次打开女娲遗迹选角界面 
            for (int i = 0; i < CData.role.nowSaveDuplicateAttRoleList.Length; i++)
            {
                if (CData.role.nowSaveDuplicateAttRoleList[i] > 0)
                {
                    lstDefaultRoleIDList.Add(CData.role.nowSaveDuplicateAttRoleList[i]);
                }
            }

        }
        else
        {
            // Otherwise the saved NMRQ list is used by reference. The cast only changes the static
            // type and makes no copy.
            lstDefaultRoleIDList = (System.Collections.Generic.List<long>)(CData.duplicate.lstNMRQFightRoleID);     
        }
        
        
        CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.ROLE_BATTLE_SELECT_PANLE_OPEN_MODEL.ROLE_BATTLE_OPEN_NMRQ;
        CGlobalData.roleBattleSelectPanelDefaultSelectRoles = lstDefaultRoleIDList;
        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ROLE_SELECT);

    }

    // 显示小地图界面
    public static void ShowMiniMapPanel()
    {
        // Throttled. The open mode is written only after the check passes, so a refused call
        // leaves the previous mode.
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        // 打开方式默认为 大地图界面
        CGlobalData.nBigMapOpenModel = CommonDefine.BIG_MAP_OPEN_MODEL_MAP;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_BIG_MAP);
    }

    // 显示小地图城市列表界面
    public static void ShowMiniMapCityListPanel()
    {
        // Same big-map panel as ShowMiniMapPanel, opened in city-list mode and behind the same
        // throttle.
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        // 打开方式为 城市列表界面
        CGlobalData.nBigMapOpenModel = CommonDefine.BIG_MAP_OPEN_MODEL_CITY_LIST;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_BIG_MAP);
    }

    // 根据城市等级 打开 小地图界面
    public static void ShowMiniMapPanelByCityLevel(int cityLevel)
    {
        // Only levels 1 to 5 update the map filter; any other value leaves the previous filter in
        // place. Unlike the other big-map openers, this one is not throttled.
        if (0 < cityLevel && cityLevel < 6)
        {
            CData.social.bigMapFilterCityLevel = cityLevel;
        }

        // 打开方式默认为 大地图界面
        CGlobalData.nBigMapOpenModel = CommonDefine.BIG_MAP_OPEN_MODEL_MAP;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_BIG_MAP);
    }

    // 显示答题界面
    public static void ShowActionQuestionPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ACTION_QUESTION);
    }

    // 显示通商界面
    public static void ShowCityTradePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CITY_TRADE);
    }

    // 显示八阵之法选择出战武将界面
    public static void ShowBGMZChoosePanel()
    {
        // Battle and sweep share the BGMZ choose panel, and bgmzChooseType selects the mode.
        CGlobalData.bgmzChooseType = CommonDefine.BGMZ_CHOOSE_TYPE.BATTLE;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_BGMZ_CHOOSE);
    }

	// 显示八阵横扫界面
    public static void ShowBGMZSweepPanel()
    {
        CGlobalData.bgmzChooseType = CommonDefine.BGMZ_CHOOSE_TYPE.SWEEP;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_BGMZ_CHOOSE);
    }

	// 显示英杰挑战界面
    public static void ShowExpeditionDuplicatePanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_EXPEDITION);
    }

    // 显示至宝点击效果界面
    public static void ShowTreasureInfoTipPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_TREASURE_INFO);
    }

	/// <summary>
    /// 显示玩家操作界面
    /// </summary>
    public static void ShowPlayerOperaPanel(long nUserID, string strUserName, CommonDefine.PLAYER_OPERA_TYPE nType)
    {
        // Refuses to act on the player themself, matched either by account ID or by name, and
        // shows a tip instead.
        if ((nUserID == CData.playerInfo.nAccountID) || (strUserName == CData.playerInfo.strPlayerName))
        {
            ShowTipByKey("tips_player_opera_myself");
            return;
        }

        CGlobalData.nPlayerOperaUesrID = nUserID;
        CGlobalData.strPlayerOperaUserName = strUserName;

        CGlobalData.nPlayerOperaType = nType;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_PLAYER_OPERA);
    }

    public static void ShowFightReportArenaPanel(long nUserID, int nTime)
    {
        // Arena and league reports share the attacker-ID and time fields, and only
        // nFightReportType tells the report panel which one is meant.
        CGlobalData.nFightReportType = CommonDefine.FIGHT_REPORT_TYPE.FIGHT_REPORT_TYPE_ARENA;
        CGlobalData.nFightReportArenaAttackUserID = nUserID;
        CGlobalData.nFightReportArenaTime = nTime;

        ShowFightReportPanel();
    }

    public static void ShowFightReportPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FIGHT_REPORT);
    }

    public static void ShowLeagueReportFight(long nUserID, int nTime)
    {
        CGlobalData.nFightReportType = CommonDefine.FIGHT_REPORT_TYPE.FIGHT_REPORT_TYPE_LEAGUE;
        CGlobalData.nFightReportArenaAttackUserID = nUserID;
        CGlobalData.nFightReportArenaTime = nTime;

        ShowFightReportPanel();
    }

    // 显示八阵战斗界面
    public static bool ShowBGMZPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return false;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_BGMZ);

        return true;
    }

    public static bool ShowGodsPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return false;
        }

        return true;
    }

    public static bool ShowMartialArtsPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return false;
        }

        // The martial-arts main panel uses the delayed loader; the team and award panels below use
        // the direct one.
        CUIManager.singleton.DelayLoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_MARTIAL_ARTS_MAIN);

        return true;
    }

    public static bool ShowMartialArtsTeamPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return false;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_MARTIAL_ARTS_TEAM);

        return true;
    }

    public static bool ShowMartialArtsAwardPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return false;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_MARTIAL_ARTS_AWARD);

        return true;
    }

    public static void ShowMartialArtsRecordPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_MARTIAL_ARTS_RECORD);
    }

    public static void ShowMartialArtsRulePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_MARTIAL_ARTS_RULE);
    }

    public static void ShowPreviewPanel(int nPage)
    {
        // The page is kept in CGlobalData for the award review panel.
        CGlobalData.nPreviewAwardPage = nPage;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_AWARD_REVIEW);
    }

    public static void ShowCityPubPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CITY_PUB);
    }

	// 显示军令界面
    public static bool ShowTreasureActivePanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return false;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_TREASURE_ACTIVE);

        return true;
    }

	// 显示通用购买次数界面
    public static void ShowCommonBuyTimesPanel(CGlobalData.CommonBuyType buyType = CGlobalData.CommonBuyType.AutoClose )
    {
        // Defaults to AutoClose; ShowCityRetreatCDBuyPanel relies on that default.
        CGlobalData.commonBuyType = buyType;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_BUY_TIMES);
    }

	public static void ShowLeagueTimeBuyPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_LEAGUE_TIME);
    }

	// 显示模拟战斗购买次数界面
    public static void ShowArenaBattleTimeBuyPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_ARENA_BATTLE_TIME);
    }

	// 显示城池战斗购买次数界面
    public static void ShowCityGuardBattleBuyTimePanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_CITY_BATTLE_TIME);
    }

    // 显示女娲遗迹战购买次数界面
    public static void ShowNMRQBattleTimeBuyPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_MAN_ZU_RESET_TIME);
    }

	// NormalBoss挑战次数购买
    public static void ShowBossFightTimesBuyPanel( )
    {
		ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_SINGLE_BOSS_BATTLE_TIME);
    }
    
    //显示军令出战次数购买
    public static void ShowTreasureActiveBattleTimieBuyPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_TREASURE_ACTIVE_BATTLE_TIME);
    }
    
    //显示军令重置次数购买
    public static void ShowTreasureActiveResetTimieBuyPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_TREASURE_ACTIVE_RESET_TIME);
    }

    public static void ShowTeamBossBattleTimieBuyPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_TEAM_DUPLICATE_BATTLE_TIME);
    }

    public static void ShowMilitrayDuplicateResetTimieBuyPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_MILITRAY_DUPLICATE_RESET_TIME);
    }

    public static void ShowExpeditionResetTimieBuyPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_EXPEDITION_RESET_TIME);
    }

    public static void ShowDuplicateResetTimeBuyPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_DUPLICATE_RESET_TIME);
    }

    public static void ShowHelpPanel(int nFunOpenTypeID)
    {
        CGlobalData.nowShowHelpFunOpenID = nFunOpenTypeID;
        // The string key is derived from the fun_open_ prefix and the ID, so the help text is
        // looked up by function-open type.
        CGlobalData.nowShowHelpStringKey = Utils.FormatString("fun_open_", CGlobalData.nowShowHelpFunOpenID);      
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_HELP);
    }

    public static void ShowHelpPanelByKey(string strKey)
    {
        // Resets the function ID to 0, so a value left by ShowHelpPanel does not stay with this
        // key-only help page.
        CGlobalData.nowShowHelpFunOpenID = 0;
        CGlobalData.nowShowHelpStringKey = strKey;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_HELP);
    }

	// 显示清除CD界面
    public static void ShowClearCDTimePanel(int nCost, VoidDelegateEventHandler funcOKEvent)
    {
        // The cost and callback stay in CGlobalData until the next call replaces them.
        CGlobalData.commonClearCDTimeCost = nCost;
        CGlobalData.commonClearCDTimeFuncOKEvent = funcOKEvent;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_CLEAR_CD);
    }

	// 显示战斗中技能介绍界面
    public static void ShowFightSkillTipPanel(int nSkillTypeID, int nRoleTypeID, int nPhysicalAttack, int nMagicAttack)
    {
        // Shares the role type and attack fields with ShowRoleSkillDetailPanel, so each of the two
        // overwrites the other's values.
        CGlobalData.nowFightSkillTypeID = nSkillTypeID;
        CGlobalData.nowShowSkillRoleTypeID = nRoleTypeID;
        CGlobalData.nowShowSkillRolePhysicalAttack = nPhysicalAttack;
        CGlobalData.nowShowSkillRoleMagicAttack = nMagicAttack;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FIGHT_SKILL_TIP);
    }

	// 显示花费金元宝界面
    public static void ShowCostPanel(int nCost, VoidDelegateEventHandler funcOKEvent, string strCostTip, string strTips = "")
    {
        CGlobalData.commonCostPanelEMoney = nCost;
        CGlobalData.commonCostFunOKEvent = funcOKEvent;
        CGlobalData.commonCostTimesTips = strCostTip;
        CGlobalData.commonCostTipDesc = strTips;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COST);
    }

    // 显示通用购买界面
    public static void ShowCommonNormalBuyPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_NORMAL_BUY);
    }

    // 显示战力变动界面
    public static void ShowForceChangePanel(int nForceOld, int nForceNew)
    {
        // Nothing opens when the force is unchanged. The old value shown is
        // CGlobalData.nPrevDisplayForce when that is non-zero, otherwise nForceOld. For 1000 to
        // 1200 with no previous display the panel gets 1000 and 1200; with a previous display of
        // 1100 it gets 1100 and 1200.
        if (nForceNew != nForceOld)
        {
            if (CGlobalData.nPrevDisplayForce == 0)
            {
                CGlobalData.forceTotalOld = nForceOld;
            }
            else
            {
                CGlobalData.forceTotalOld = CGlobalData.nPrevDisplayForce;
            }
           
            CGlobalData.forceTotalNew = nForceNew;
            CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FORCE_CHANGE);
        }
    }

    // 显示支付提示界面
    public static void ShowPayTipsPanel(string strTitle = "")
    {
        CGlobalData.payPanelTitle = strTitle;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_PAY_TIP);
    }

    // 显示功能开启提示界面
    public static void ShowFunOpenTipPanel(int nFunOpenTypeID)
    {
        // Explains why a function is locked by testing its unlock conditions in a fixed order:
        // duplicate progress, corps level, title level, title right, player level, VIP. The first
        // condition that applies shows its tip and returns. With no config, or when no condition
        // applies, the generic tip is shown.
        CFunOpenUnitConfig funOpenUnitConfig = CConfig.FunOpen.GetFunOpenConfigUnit(nFunOpenTypeID);
        if (null != funOpenUnitConfig)
        {
            if (funOpenUnitConfig.nUnlockDuplicateID > 0)
            {
                CDuplicateTypeUnitConfig duplicateTypeConfig = CConfig.DuplicateType.GetDuplicateTypeByID(funOpenUnitConfig.nUnlockDuplicateID);
                if (null != duplicateTypeConfig)
                {
                    // For a normal or essence duplicate the player has not yet reached (its ID
                    // above the matching step), the label is the chapter ID modulo
                    // DUPLICATE_CHAPTER_ID_MOD_COUNT, a dash, then the duplicate index. Other
                    // duplicate types fall through to the next check.
                    if ((duplicateTypeConfig.nType == (int)CommonDefine.COMMON_DUPLICATE_TYPE.COMMON_DUPLICATE_TYPE_NORMAL) && duplicateTypeConfig.nID > CData.duplicate.nNormalDuplicateStep)
                    {
                        string strDuplicateIndex = (duplicateTypeConfig.ChapterID % CommonDefine.DUPLICATE_CHAPTER_ID_MOD_COUNT) + "-" + duplicateTypeConfig.nDuplicateIndex;
                        ShowTip(funOpenUnitConfig.strFunName + CConfig.CString.FormatStr("fun_open_tips_duplicate", strDuplicateIndex));
                        return;
                    }
                    else if ((duplicateTypeConfig.nType == (int)CommonDefine.COMMON_DUPLICATE_TYPE.COMMON_DUPLICATE_TYPE_ESSENCE) && duplicateTypeConfig.nID > CData.duplicate.nEssenceDuplicateStep)
                    {
                        string strDuplicateIndex = (duplicateTypeConfig.ChapterID % CommonDefine.DUPLICATE_CHAPTER_ID_MOD_COUNT) + "-" + duplicateTypeConfig.nDuplicateIndex;
                        ShowTip(funOpenUnitConfig.strFunName + CConfig.CString.FormatStr("fun_open_tips_duplicate", strDuplicateIndex));
                        return;
                    }
                }
            }

            // A corps level of 0 in config means no corps requirement. Otherwise the requirement
            // is compared with CData.playerInfo.nCorpLevel.
            if (funOpenUnitConfig.nUnlockCorpLevel > 0 && (CData.playerInfo.nCorpLevel < funOpenUnitConfig.nUnlockCorpLevel))
            {
                ShowTip(funOpenUnitConfig.strFunName + CConfig.CString.FormatStr("fun_open_tips_corp_level", funOpenUnitConfig.nUnlockCorpLevel));
                return;

            }

            if (funOpenUnitConfig.nUnlockTitleLevel > 0)
            {
                CPeerageTypeUnitConfig peerageUnitConfig = CConfig.PeerageType.GetPeerageUnitConfig(funOpenUnitConfig.nUnlockTitleLevel);
                // The title tip appears only when the peerage config exists and the player's title
                // is below the required level. The title name is wrapped in the colour tag.
                if (null != peerageUnitConfig && CData.playerInfo.nTitle < funOpenUnitConfig.nUnlockTitleLevel)
                {
                    string strTempTitleName = Utils.FormatString("[a2ff00]", peerageUnitConfig.GetPeerageName(), "[-]");
                    ShowTip(funOpenUnitConfig.strFunName + CConfig.CString.FormatStr("fun_open_tips_title_level", strTempTitleName));
                    return;
                }
            }
            if (funOpenUnitConfig.nUnlockTitleRight > 0)
            {
                // A required title right whose config is found produces a tip naming that right,
                // using the same message key as the title-level case.
                CTitleRightExtentionUnitConfig unitConfig = CConfig.TitleRight.GetConfigByID(funOpenUnitConfig.nUnlockTitleRight);
                if (null != unitConfig)
                {
                    string strTempTitleName = Utils.FormatString("[a2ff00]", unitConfig.strName, "[-]");
                    ShowTip(funOpenUnitConfig.strFunName + CConfig.CString.FormatStr("fun_open_tips_title_level", strTempTitleName));
                    return;
                }
            }

            // Player level, then VIP level; each is skipped when its config value is 0.
            if (funOpenUnitConfig.nUnlockLevel > 0 && CData.playerInfo.nLev < funOpenUnitConfig.nUnlockLevel)
            {
                ShowTip(funOpenUnitConfig.strFunName + CConfig.CString.FormatStr("fun_open_tips_level", funOpenUnitConfig.nUnlockLevel));
                return;
            }

            if (funOpenUnitConfig.nUnlockVip > 0 && CData.playerInfo.nVip < funOpenUnitConfig.nUnlockVip)
            {
                ShowTip(funOpenUnitConfig.strFunName + CConfig.CString.FormatStr("fun_open_tips_vip_level", funOpenUnitConfig.nUnlockVip));
                return;
            }
        }

        // Reached when the ID has no config or when none of the specific conditions matched.
        ShowTip(CConfig.CString.GetStr("fun_open_tips_normal"));
    }

    /// <summary>
    /// 显示军团捐献界面
    /// </summary>
    public static void ShowCorpDonationPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_DONATION);
    }

    /// <summary>
    /// 显示军团历史界面
    /// </summary>
    public static void ShowCorpHistoryPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_HISTORY);
    }

    /// <summary>
    /// 显示军团管理界面
    /// </summary>
    public static void ShowCorpManagePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_MANAGE);
    }

    /// <summary>
    /// 显示关卡界面
    /// </summary>
    public static void SkipToDuplicate(int nDuplicateID)
    {
        // Unknown duplicate IDs are ignored. Essence duplicates switch to essence display mode and
        // store the essence ID; any other type uses normal mode and stores the normal ID.
        CDuplicateTypeUnitConfig duplicateTypeConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (null == duplicateTypeConfig)
        {
            return;
        }

        if (duplicateTypeConfig.nType == (int)CommonDefine.COMMON_DUPLICATE_TYPE.COMMON_DUPLICATE_TYPE_ESSENCE)
        {
            CGlobalData.nDuplicateModel = (int)(CommonDefine.DUPLICATE_DISPLAY_MODEL.DUPLICATE_DISPLAY_MODEL_ESSENCE);
            CGlobalData.nShowEssenceDuplicateID = nDuplicateID;
        }
        else
        {
            CGlobalData.nDuplicateModel = (int)(CommonDefine.DUPLICATE_DISPLAY_MODEL.DUPLICATE_DISPLAY_MODEL_NORMAL);
            CGlobalData.nShowNormalDuplicateID = nDuplicateID;
        }
        CGlobalData.nDuplicateInfoCfgID = nDuplicateID;

        // The wipe mode decides the destination: the go-to-main wipe mode opens the report panel,
        // and any other mode opens the duplicate main panel.
        if (CGlobalData.nDuplicateWipeModel == (int)CommonDefine.DUPLICATE_WIPE_MODEL.DUPLICATE_WIPE_MODEL_GO_TO_DUPLICATE_MAIN)
        {
            CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_DUPLICATE_REPORT);
        }
        else
        {
            CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_DUPLICATE_MAIN);
        }
    }
    
    public static void ShowRoleBiographyPanel( int nRoleTypeID)
    {
        CGlobalData.nowDisplayAbstractType = nRoleTypeID;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_BIOGRAPHY);
    }

    public static void ShowRoleSkinChangePanel(CommonDefine.CHANGE_GENERAL_SKIN_PANEL_TYPE nType)
    {
        CGlobalData.nChangeGeneralSkinPanelType = nType;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_SKIN_CHANGE);
    }

    public static void ShowTalentPointBuyPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_TALENT_POINT);
    }

	public static void ShowCityRetreatCDBuyPanel(int nCityID, int nGuardPos)
	{
        // Prepares the shared buy-times panel for clearing a city retreat cooldown. The used-times
        // count comes from the city-occupy function, and the OK callback captures nCityID and
        // nGuardPos, so the clear targets the slot given here.
        CGlobalData.commonBuyPanelBuyTimes = CData.playerInfo.GetFunUserTime((int)CommonDefine.FUN_OPEN_TYPE.FUN_OPEN_TYPE_CITY_OCCUPY);

        CGlobalData.commonBuyPanelFuncOKEvent = delegate
        {
            CData.cityInfo.ClearCityRetreatCD(nCityID, nGuardPos);
        };

        // The clear-CD function type is stored as the config type for the panel, separate from the
        // occupy type used for the count above.
        CGlobalData.commonBuyPanelFunConfigTypeID = (int)CommonDefine.FUN_OPEN_TYPE.FUN_OPEN_TYPE_CITY_OCCUPY_CLEAR_CD;
        CGlobalData.commonBuyPanelTimesTip = CConfig.CString.GetStr("city_occupy_clear_times");

        ShowCommonBuyTimesPanel();
    }

    public static void ShowCityRetreatConfirmPanel(int nCityID, int nGuardPos)
    {
        string strCityName = string.Empty;
        string strOfficialName = string.Empty;

        // Builds the confirm text from the city name and the officer title for the guard position.
        // No dialog appears when the city config is missing or the city level is 0.
        CCityTypeUnitConfig cityTypeConfig = CConfig.CityType.GetCityByID(nCityID);
        if (null != cityTypeConfig)
        {
            strCityName = cityTypeConfig.strName;

            int nCityLevel = cityTypeConfig.nLevel;
            if (nCityLevel != 0)
            {
                // The officer ID is derived from the city level and guard position. When no
                // officer config exists, the fallback string key is used for the title.
                int nOfficialID = CConfig.Officer.GetOfficerId(nCityLevel, nGuardPos);
                COfficerUnitConfig officerTypeConfig = CConfig.Officer.GetOfficalUnitConfigByID(nOfficialID);
                if (null != officerTypeConfig)
                {
                    strOfficialName = officerTypeConfig.strName;
                }
                else
                {
                    strOfficialName = CConfig.CString.GetStr("city_offical_index_5");   // 士卒
                }

                // The OK handler captures nCityID and retreats from that city; nGuardPos only
                // affects the message text.
                ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"),
                                              CConfig.CString.FormatStr("city_barrack_retreat_confirm", strCityName, strOfficialName),
                                              delegate
                {
                    CData.cityInfo.RetreatCityGuard(nCityID);
                });
            }
        }
    }
    public static void ShowPeeragePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_PEERAGE_MAIN);
    }

    public static void ShowTitleTypeInfoPanel(int nTitleType)
    {
        CGlobalData.nowDisplayTitleType = nTitleType;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_PEERAGE_OCCUPATION);
    }

    public static void ShowPeerageUpgradePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_PEERAGE_UPGRADE);
    }

    public static void ShowPeeragePrivilegeTipPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_PEERAGE_PRIVILEGE_TIP);
    }

    public static void ShowPeerageActivePrivilegePanel(int nActivePrivilegeTypeID)
    {
        // The privilege type ID is kept in CGlobalData for the privilege panel.
        CGlobalData.savePeerageActivePrivilegeTypeID = nActivePrivilegeTypeID;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_PEERAGE_PRIVILEGE);
    }

    public static void ShowEquipStrengthenPanel(long nItemID)
    {
        // The strengthen, quality, star-up and star-down panels all receive the item through the
        // same CGlobalData.nowSelectItemID.
        CGlobalData.nowSelectItemID = nItemID;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_EQUIPMENT_STRENGTHEN);
    }

    public static void ShowEquipUpgradeQualityPanel(long nItemID)
    {
        CGlobalData.nowSelectItemID = nItemID;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_EQUIPMENT_UPGRADE_QUALITY);
    }

    public static void ShowEquipUpgradeStarPanel(long nItemID)
    {
        CGlobalData.nowSelectItemID = nItemID;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_EQUIPMENT_UPGRADE_STAR);
    }

    public static void ShowEquipDownStarPanel(long nItemID)
    {
        CGlobalData.nowSelectItemID = nItemID;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_EQUIPMENT_DOWN_STAR);
    }

    public static void ShowEquipStrengthenExpItemSelectPanel(System.Collections.Generic.List<long> nowSelectIDList)
    {
        // Stores the caller's list by reference, not a copy.
        CGlobalData.nowSelectExpItemIDList = nowSelectIDList;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_EQUIPMENT_STRENGTHEN_EXP_ITEM_SELECT);
    }

    public static void ShowRoleUpgradeRankSuccessPanel(int nRoleTypeID, int nLevel, int nPrevRank, int nNextRank)
    {
        // Builds two fresh CRoleUnitData snapshots that differ only in rank, giving the success
        // panel a before and an after. ShowRoleUpgradeStarSuccessPanel differs only in type ID
        // instead.
        CRoleUnitData prevRoleInfo = new CRoleUnitData();
        prevRoleInfo.nTypeID = nRoleTypeID;
        prevRoleInfo.nRank = nPrevRank;
        prevRoleInfo.nLevel = nLevel;
        CRoleUnitData nextRoleInfo = new CRoleUnitData();
        nextRoleInfo.nTypeID = nRoleTypeID;
        nextRoleInfo.nRank = nNextRank;
        nextRoleInfo.nLevel = nLevel;

        CGlobalData.savePrevRoleInfo = prevRoleInfo;
        CGlobalData.saveNextRoleInfo = nextRoleInfo;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_UPGRADE_RANK_SUCCESS);
    }

    public static void ShowRoleUpgradeStarSuccessPanel(int nRank, int nLevel, int nPrevTypeID, int nNextTypeID)
    {
        CRoleUnitData prevRoleInfo = new CRoleUnitData();
        prevRoleInfo.nTypeID = nPrevTypeID;
        prevRoleInfo.nRank = nRank;
        prevRoleInfo.nLevel = nLevel;
        CRoleUnitData nextRoleInfo = new CRoleUnitData();
        nextRoleInfo.nTypeID = nNextTypeID;
        nextRoleInfo.nRank = nRank;
        nextRoleInfo.nLevel = nLevel;

        CGlobalData.savePrevRoleInfo = prevRoleInfo;
        CGlobalData.saveNextRoleInfo = nextRoleInfo;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_UPGRADE_STAR_SUCCESS);
    }

    public static void ShowRoleFragmentExchangePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_FRAGMENT_EXCHANGE);
    }

    public static void ShowRoleProfressTypePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_PROGRESS_TYPE);
    }

    public static void ShowCommonMultipleBuyPanel(int nShopItemID)
    {
        // Shares nCommMultipleBuyShopItemID with ShowCommonMinPickBuyPanel; only the panel ID
        // differs.
        CGlobalData.nCommMultipleBuyShopItemID = nShopItemID;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_MULTIPLE_BUY);
    }

    public static void ShowPhalanxPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_PHALANX);
    }

    public static void ShowMountBuyPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_MOUNT_BUY);
    }

    public static void ShowBGMZTimeBuyPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_ZHEN_FA_RESET_TIME);
    }

    public static void ShowMoneyBuyTipPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_MONEY);
    }

    public static void ShowMysteryShopRefreshTimeBuyTipPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_MYSTERY_SHOP_REFRESH_TIME);
    }

    public static void ShowFamilyFireBuffPurchasePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FIRE_BUFF_PURCHASE);
    }

    public static void ShowVipLevelNotEnoughtTipPanel()
    {
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_VIP_NOT_ENOUGHT);
    }

    public static void ShowEquipBreachBuyPanel(int nTotalCost, VoidDelegateEventHandler funcOKEvent)
    {
        // The only buy path here that passes a total cost and an OK callback to
        // ShowCommonBuyPanel. The others leave them at 0 and null.
        ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE.BUY_EQUIP_BREACH_METATABLES, nTotalCost, funcOKEvent);
    }

    public static bool ShowNMRQMainPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return false;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_NMRQ_MAIN);

        return true;
    }

    public static void ShowSimpleTipPanel(int openModel, Vector3 posBase)
    {
        CGlobalData.simpleTipsPanelOpenModel = openModel;
        CGlobalData.simpleTipsPanelBasePosition = posBase;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_SIMPLE_TIPS);
    }

    public static void ShowCommonBuyPanel(CommonDefine.COMM_BUY_TYPE nModel, int nTotalCost = 0, VoidDelegateEventHandler funcOKEvent = null)
    {
        // All three fields are overwritten on each call, so a cost or callback from an earlier buy
        // never carries into a later one.
        CGlobalData.nowCommBuyPanelType = nModel;
        CGlobalData.nowCommBuyNormalTotalCost = nTotalCost;
        CGlobalData.nowCommBuyPanelOKFunc = funcOKEvent;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMM_BUY);
    }

    public static void ShowChangeNamePanel()
    {
        if(!CheckTimeOpenPanel())
        {
            return;
        }
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CHANGE_NAME);
    }

    public static void ShowWorldMonsterMapPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_WORLD_MAP);
    }

    public static void ShowCommonTalkDialogPanel(int nDialogueID, bool bFightOpera, int nOpenModel = 0, VoidDelegateEventHandler eventReturn = null)
    {
        // All four fields are written on every call. The return handler defaults to null,
        // replacing any handler left by an earlier talk.
        CGlobalData.nDialogueIDDramaDialog = nDialogueID;
        CGlobalData.bFightOperaDramaDialog = bFightOpera;

        CGlobalData.nTalkDialogPanelDisplayModel = nOpenModel;
        CGlobalData.eventHandlerTalkPanelReturn = eventReturn;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_TALK);
    }

    public static void ShowActionTaskTalkPanel(int nDialogueID, VoidDelegateEventHandler eventReturn)
    {
        // Task talk: not a fight opera, opened in the action display model, with the caller's
        // return handler.
        ShowCommonTalkDialogPanel(nDialogueID, false, (int)CommonDefine.TALKDIALOG__PANELDISPLAY_MODEL.TALKDIALOG_PANELDISPLAY_MODEL_ACTION, eventReturn);
    }

    public static void ShowWorldMonsterTalkPanel(int nDialogueID, VoidDelegateEventHandler eventReturn)
    {
        // Same as the task talk, but in the world-map display model.
        ShowCommonTalkDialogPanel(nDialogueID, false, (int)CommonDefine.TALKDIALOG__PANELDISPLAY_MODEL.TALKDIALOG_PANELDISPLAY_MODEL_WORLD_MAP, eventReturn);
    }

    public static void ShowCommonItemExchangePanel(int nShopItemID)
    {
        CGlobalData.nowExchangeShopItemID = nShopItemID;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_ITEM_EXCHANGE);
    }

	public static void ShowCorpChangeNamePanel()
	{
		CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_CHANGE_NAME);
	}

    public static void ShowCommonMinPickBuyPanel(int nShopItemID)
    {
        CGlobalData.nCommMultipleBuyShopItemID = nShopItemID;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_COMMON_MIN_PICK_BUY);
    }

    public static void ShowGuiZhenPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_ROLE_GUIZHEN);
    }

    public static void ShowCorpInvitePanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_INVITE);
    }

    public static void ShowCorpsAuctionRecordPanel()//军团拍卖界面
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CORPS_AUCTION_RECORD);
    }
    public static void ShowCorpsAuctionConfirmPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CORPS_AUCTION_CONFIRM);
    }

    public static void ShowCorpsRedPacketSendPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CORPS_SEND_RED_PACKET);
    }

    public static void ShowCorpsRedPacketViewPanel()
    {
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_CORPS_VIEW_RED_PACKET);
    }

    public static void ShowFunOpenDescPanel(int nFunOpenTypeID)
    {
        // Shares nowShowHelpFunOpenID with the help panel methods.
        CGlobalData.nowShowHelpFunOpenID = nFunOpenTypeID;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_FUN_OPEN_DESC);
    }

    public static void ShowPrivilegeDescPanel(int nPrivilegeID)
    {
        CGlobalData.nowShowHelpPrivilegeID = nPrivilegeID;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_PRIVILEFE_DESC);
    }

    public static void ShowGuildWarPanel()
    {
        // Every guild-war panel goes through the shared throttle, so opening one blocks the others
        // for the interval.
        if (!CheckTimeOpenPanel())
        {
            return;
        }
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_WAR);
    }

    public static void ShowGuildWarBattleFieldPanel(int nTowerID)
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        // The tower ID is set only after the throttle passes, so a refused call keeps the previous
        // tower.
        CGlobalData.nGuildWarTowerID = nTowerID;

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_WAR_BATTLE_FIELD);
    }

    public static void ShowGuildWarArmyPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_WAR_ARMY);
    }

    public static void ShowGuildWarGuardPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_WAR_GUARD);
    }

    public static void ShowGuildWarMapPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_WAR_MAP);
    }

    public static void ShowGuildWarBattleOverPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_WAR_BARRE_OVER);
    }

    public static void ShowGuildWarBattleInfoPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_WAR_BATTLE_INFO);
    }

    public static void ShowGuildWarScoreboardPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_WAR_SCORE_BOARD);
    }

    public static void ShowBattleReportMainPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_BATTLE_REPORT);
    }

    public static void ShowGuildWarAwardPanel()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_WAR_AWARD);
    }

    public static void ShowGuildWarNewBie()
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }

        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_WAR_NEW_BIE);
    }

    public static void ShowGuildWarCommandPanel(int nUIModel)
    {
        if (!CheckTimeOpenPanel())
        {
            return;
        }
        // The UI model is set only after the throttle passes, so a refused call leaves the
        // previous model.
        CGlobalData.nGuildWarCommandUIModel = nUIModel;
        CUIManager.singleton.LoadUIPanelToScene(EPanelType.PANEL_ID.PANEL_GUILD_WAR_SET_COMMAND);
    }
    #endregion

    // Drop jump to the shop screen's corps tab (Utils.JumpPanel: DROP_UI_TYPE_SHOP, DROP_SHOP_TYPE_CORP).
    public enum PANEL
    {
        /// <summary>
        /// Takes its value from the drop UI shop type, so both convert to the same int.
        /// </summary>
        PANEL_MALL = (int)DROP_UI_TYPE.DROP_UI_TYPE_SHOP,          // 7
    }

    /// <summary>
    /// GUILD_SHOP takes its value from the corps drop shop type, so both convert to the same int.
    /// </summary>
    public enum SHOPSUBBTN
    {
        GUILD_SHOP = (int)DROP_SHOP_TYPE.DROP_SHOP_TYPE_CORP,      // 3
    }
}
