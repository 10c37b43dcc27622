/*
 * Drives which fight HUD sub-panels are visible, using game-world events. Awake finds each
 * sub-panel under fixed child names, makes the whole panel transparent and parks both skill bars
 * at POS_PANEL_DISABLE_LOAD. It then registers thirteen handlers, and OnDestroy removes the same
 * thirteen. When fight data finishes loading, the duplicate type decides which sub-panels show and
 * which of the two skill bars is placed. Later events swap the skill bars on auto-fight changes
 * and role deaths, send results either to replay events or to the battle check message, and pass
 * drama, mask, black and picture events to CUIPanelContral.
 */
using UnityEngine;

public class FightHudMainPanel : MonoBehaviour
{
    /// <summary>
    /// Anchor containers found by name in Awake. The sub-panels below are looked up inside them.
    /// </summary>
    private GameObject m_goBottomRightContainer = null;
    private GameObject m_goBottomLeftContainer = null;
    private GameObject m_goTopLeftContainer = null;
    private GameObject m_goTopRightContainer = null;

    private GameObject m_goLeftContainer = null;
    /// <summary>
    /// Despite the name, this holds the "RightContainer" child. It is the parent of the
    /// other-player role panel and the right info panel.
    /// </summary>
    private GameObject m_goRightAnchor = null;

    /// <summary>
    /// Its alpha is 0 from Awake until fightDataInitComplete sets it to 1, so the HUD stays
    /// invisible while fight data loads.
    /// </summary>
    private UIPanel m_panel = null;
    
    /// <summary>
    /// The manual skill bar and the all-skills bar are placed one at a time. Whichever is not in
    /// use is parked at POS_PANEL_DISABLE_LOAD. Every branch of the init switch sets the position
    /// of both.
    /// </summary>
    private FightHudMainPanelSubSkill m_uiSubSkill = null;
    private FightHudMainPanelSubSkillAll m_uiSubSkillAll = null;
    private FightHudMainPanelSubJoystick m_uiSubJoystick = null;
    private FightHudMainPanelSubSetting m_uiSubSetting = null;
    private FightHudMainPanelSubTopRightInfo m_uiSubTopRightInfo = null;
    private FightHudMainPanelSubRole m_uiSubRole = null;
    private FightHudMainPanelSubRoleOtherPlayer m_uiSubRoleOther = null;
    private FightHudMainPanelSubRightInfo m_uiSubRightInfo = null;
    private FightHudMainPanelSubTopInfoKillBoard m_uiSubKillBoard = null;
    private FightHudMainPanelSubBattleTextTip m_uiSubBattleTextTip = null;
    private FightHudMainPanelSubBattleFieldBuff m_uiSubBattleFieldBuff = null;

    void Awake()
    {
        // With no path, the UIPanel is taken from this object's own transform.
        Utils.AttachComponentByPath<UIPanel>(ref m_panel, transform);
        m_panel.alpha = 0.0f;

        // If a child is missing, FindChild returns null and reading .gameObject throws. Awake
        // therefore needs all six containers in the prefab.
        m_goBottomRightContainer = transform.FindChild("BottomRightContainer").gameObject;
        m_goBottomLeftContainer = transform.FindChild("BottomLeftContainer").gameObject;
        m_goTopLeftContainer = transform.FindChild("TopLeftContainer").gameObject;
        m_goTopRightContainer = transform.FindChild("TopRightContainer").gameObject;
        m_goLeftContainer = transform.FindChild("LeftContainer").gameObject;
        m_goRightAnchor = transform.FindChild("RightContainer").gameObject;

        // Both skill bars start parked. OnFighDataInitComplete moves the right one to Vector3.zero
        // once the duplicate type is known.
        m_uiSubSkill = m_goBottomRightContainer.transform.FindChild("Skill").GetComponent<FightHudMainPanelSubSkill>();
        m_uiSubSkill.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        m_uiSubSkillAll = m_goBottomRightContainer.transform.FindChild("SkillAll").GetComponent<FightHudMainPanelSubSkillAll>();
        m_uiSubSkillAll.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD; 
        m_uiSubJoystick = m_goBottomLeftContainer.GetComponent<FightHudMainPanelSubJoystick>();
        // Joystick input stays off until init completes. Some duplicate types then switch it off
        // again.
        m_uiSubJoystick.bActive = false;
        m_uiSubSetting = m_goTopLeftContainer.transform.FindChild("Setting").GetComponent<FightHudMainPanelSubSetting>();
        m_uiSubTopRightInfo = m_goTopRightContainer.transform.FindChild("Info").GetComponent<FightHudMainPanelSubTopRightInfo>();
        m_uiSubRole = m_goLeftContainer.transform.FindChild("Role").GetComponent<FightHudMainPanelSubRole>();

        // This "Role" child has the same name as the one under LeftContainer but carries a
        // different component, FightHudMainPanelSubRoleOtherPlayer.
        m_uiSubRoleOther = m_goRightAnchor.transform.FindChild("Role").GetComponent<FightHudMainPanelSubRoleOtherPlayer>();
        m_uiSubRightInfo = m_goRightAnchor.transform.FindChild("Info").GetComponent<FightHudMainPanelSubRightInfo>();

        // Nested panels are reached by slash-separated paths from this transform rather than
        // through a stored container.
        Utils.AttachComponentByPath<FightHudMainPanelSubTopInfoKillBoard>(ref m_uiSubKillBoard, transform, "TopContainer/KillBoard");
        Utils.AttachComponentByPath<FightHudMainPanelSubBattleTextTip>(ref m_uiSubBattleTextTip, transform, "FunContainer/BattleTextTip");
        Utils.AttachComponentByPath<FightHudMainPanelSubBattleFieldBuff>(ref m_uiSubBattleFieldBuff, transform, "FunContainer/BattleFieldBuff");

        // Each registration here has a matching UnRegist in OnDestroy with the same event name and
        // delegate. A new handler needs both lines.
        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
        EventDispatcher.GameWorld.Regist("fightDataAutoFightChange", OnFighDataAutoFightChange);
        EventDispatcher.GameWorld.Regist("fightDataWin", OnFighDataResultWin);
        EventDispatcher.GameWorld.Regist("fightDataLose", OnFighDataResultLose);                
        EventDispatcher.GameWorld.Regist("fightDataTimeUp", OnFighDataResultTimeUp);
        EventDispatcher.GameWorld.Regist("fightDramaShow", OnFighDataDramaShow);
        EventDispatcher.GameWorld.Regist("operaUIShowCreateMask", OnFighDataCreateMask);
        EventDispatcher.GameWorld.Regist("operaUIShowCreateMask2", OnFighDataCreateMask2);
        EventDispatcher.GameWorld.Regist("operaUIShowCreateBlack", OnFighDataCreateBlack);
        EventDispatcher.GameWorld.Regist("operaUIShowPic", OnFighDataPic);
        EventDispatcher.GameWorld.Regist("fightDataRoleDie", OnFightDataRoleDie);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIToScreenEvent);
        EventDispatcher.GameWorld.Regist("DestroyUIPanel", OnDestroyUIEvent);
    }
    
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
        EventDispatcher.GameWorld.UnRegist("fightDataAutoFightChange", OnFighDataAutoFightChange);
        EventDispatcher.GameWorld.UnRegist("fightDataWin", OnFighDataResultWin);
        EventDispatcher.GameWorld.UnRegist("fightDataLose", OnFighDataResultLose);
        EventDispatcher.GameWorld.UnRegist("fightDataTimeUp", OnFighDataResultTimeUp);
        EventDispatcher.GameWorld.UnRegist("fightDramaShow", OnFighDataDramaShow);
        EventDispatcher.GameWorld.UnRegist("operaUIShowCreateMask", OnFighDataCreateMask);
        EventDispatcher.GameWorld.UnRegist("operaUIShowCreateMask2", OnFighDataCreateMask2);
        EventDispatcher.GameWorld.UnRegist("operaUIShowCreateBlack", OnFighDataCreateBlack);
        EventDispatcher.GameWorld.UnRegist("operaUIShowPic", OnFighDataPic);
        EventDispatcher.GameWorld.UnRegist("fightDataRoleDie", OnFightDataRoleDie);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIToScreenEvent);
        EventDispatcher.GameWorld.UnRegist("DestroyUIPanel", OnDestroyUIEvent);
    }

    object OnFighDataInitComplete(params object[] objs)
    {
        // Defaults come first: panel visible, both bars at zero, joystick on. Each switch case
        // then overrides only what differs.
        m_panel.alpha = 1.0f;
        m_uiSubSkill.transform.localPosition = Vector3.zero;
        m_uiSubSkillAll.transform.localPosition = Vector3.zero; 
        m_uiSubJoystick.bActive = true;

        // Baseline visibility. The other-player role, right info, kill board and battlefield buff
        // start hidden, and individual cases turn some back on.
        Utils.SetActiveSafety(m_uiSubSetting, true);
        Utils.SetActiveSafety(m_uiSubTopRightInfo, true);
        Utils.SetActiveSafety(m_uiSubRole, true);
        Utils.SetActiveSafety(m_uiSubBattleTextTip, true);
        Utils.SetActiveSafety(m_uiSubRoleOther, false);
        Utils.SetActiveSafety(m_uiSubRightInfo, false);
        Utils.SetActiveSafety(m_uiSubKillBoard, false);
        Utils.SetActiveSafety(m_uiSubBattleFieldBuff, false);

        int duplicateType = CData.fight.GetDuplicateType();

        switch (duplicateType)
        {
            // Types 22 and 30 show the other player's role and the kill board. The pause/setting
            // button follows IsShowGamePauseInExpedition. The skill bar is chosen by nAutoBattle
            // as in the standard case.
            case 22:
            case 30:
                {
                    m_uiSubSetting.ShowSetBtn(CConfig.Config.IsShowGamePauseInExpedition());

                    m_uiSubRoleOther.gameObject.SetActive(true);
                    m_uiSubRoleOther.UpdateUI();

                    // nAutoBattle 0 places the manual Skill bar and parks SkillAll. Any other
                    // value, for example 2, does the reverse and refreshes SkillAll instead.
                    if (CData.playerInfo.nAutoBattle == 0)
                    {
                        m_uiSubSkill.transform.localPosition = Vector3.zero;
                        m_uiSubSkill.UpdateUI();
                        m_uiSubSkillAll.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                    }
                    else
                    {
                        m_uiSubSkill.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                        m_uiSubSkillAll.transform.localPosition = Vector3.zero;
                        m_uiSubSkillAll.UpdateUI();
                    }

                    Utils.SetActiveSafety(m_uiSubKillBoard, true);

                    break;
                }
            // Types 10, 19, 27 and 28 park both skill bars and disable the joystick, leaving no
            // manual input. These types are also among those for which FightHudMainPanelSubAI
            // forces auto fight type 2.
            case 10:
            case 19:
            case 27:
            case 28:
                {
                    m_uiSubSkill.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                    m_uiSubSkillAll.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;

                    // Setting button visibility here comes from the arena pause config rather than
                    // the expedition one.
                    m_uiSubSetting.ShowSetBtn(CConfig.Config.IsShowGamePauseInArena());

                    m_uiSubJoystick.bActive = false;
                    m_uiSubRoleOther.gameObject.SetActive(true);
                    m_uiSubRoleOther.UpdateUI();
                    Utils.SetActiveSafety(m_uiSubKillBoard, true);
                    break;
                }
            // Types 6, 14 and 17 behave like the previous group. They also hide the setting,
            // top-right info and right info panels directly through gameObject.SetActive.
            case 6:
            case 14:
            case 17:
                {
                    m_uiSubSkill.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                    m_uiSubSkillAll.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                    m_uiSubJoystick.bActive = false;

                    m_uiSubSetting.gameObject.SetActive(false);
                    m_uiSubTopRightInfo.gameObject.SetActive(false);

                    m_uiSubRoleOther.gameObject.SetActive(true);
                    m_uiSubRoleOther.UpdateUI();
                    m_uiSubRightInfo.gameObject.SetActive(false);

                    Utils.SetActiveSafety(m_uiSubKillBoard, true);
                    break;
                }
            // Types 0–3 and 23 use the standard skill bar choice. Only type 0 also reports the
            // duplicate start to CSDKInterface, with the duplicate ID.
            case 0:
            case 1:
            case 2:
            case 3:
            case 23:
                {
                    if (duplicateType == 0)
                    {
                        CSDKInterface.singleton.SyncDuplicateBegin(CData.fight.GetDuplicateID());
                    }

                    if (CData.playerInfo.nAutoBattle == 0)
                    {
                        m_uiSubSkill.transform.localPosition = Vector3.zero;
                        m_uiSubSkill.UpdateUI();
                        m_uiSubSkillAll.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                    }
                    else
                    {
                        m_uiSubSkill.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                        m_uiSubSkillAll.transform.localPosition = Vector3.zero;
                        m_uiSubSkillAll.UpdateUI();
                    }

                    break;
                }
            // Type 8 uses the standard skill bar choice and also asks the battlefield buff panel
            // for its treasure-challenge display.
            case 8:
                {
                    if (CData.playerInfo.nAutoBattle == 0)
                    {
                        m_uiSubSkill.transform.localPosition = Vector3.zero;
                        m_uiSubSkill.UpdateUI();
                        m_uiSubSkillAll.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                    }
                    else
                    {
                        m_uiSubSkill.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                        m_uiSubSkillAll.transform.localPosition = Vector3.zero;
                        m_uiSubSkillAll.UpdateUI();
                    }

                    m_uiSubBattleFieldBuff.ShowBuffTreasureChallenge();

                    break;
                }
            // Any type not listed above gets only the standard skill bar choice.
            default:
                {
                    if (CData.playerInfo.nAutoBattle == 0)
                    {
                        m_uiSubSkill.transform.localPosition = Vector3.zero;
                        m_uiSubSkill.UpdateUI();
                        m_uiSubSkillAll.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                    }
                    else
                    {
                        m_uiSubSkill.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
                        m_uiSubSkillAll.transform.localPosition = Vector3.zero;
                        m_uiSubSkillAll.UpdateUI();
                    }
                    break;
                }
        }

        // These checks run after the switch, so they override any case that showed the setting
        // panel.
        if(CNewbieGuideManager.singleton.IsNewbieGuide())
        {
            m_uiSubSetting.gameObject.SetActive(false);
        }

        // The configured newbie-guide duplicate hides both the setting and top-right info panels,
        // whatever its duplicate type.
        if (CData.fight.GetDuplicateID() == CConfig.Config.newbieGuideDuplicateID)
        {
            Utils.SetActiveSafety(m_uiSubSetting, false);
            Utils.SetActiveSafety(m_uiSubTopRightInfo, false);
        }
        return null;
    }

    object OnFighDataAutoFightChange(params object[] objs)
    {
        // A skill bar counts as shown only if it is not parked and is active in the hierarchy. If
        // neither bar is shown, the change is ignored. For example, types 10 or 6, which park both
        // bars at init, never get a bar back this way.
        if ((m_uiSubSkill.transform.localPosition == CUIManager.singleton.POS_PANEL_DISABLE_LOAD || 
            m_uiSubSkill.gameObject.activeInHierarchy == false) &&
            (m_uiSubSkillAll.transform.localPosition == CUIManager.singleton.POS_PANEL_DISABLE_LOAD || 
            m_uiSubSkillAll.gameObject.activeInHierarchy == false))
        {
            return null;
        }

        // This reads the live stage value rather than nAutoBattle, which init used. Type 0 places
        // the manual bar; 1 or 2 place SkillAll.
        int autoFightType = CFightStage.singleton.autoFightType;
        
        if (autoFightType == 0)
        {
            m_uiSubSkill.transform.localPosition = Vector3.zero;
            m_uiSubSkill.UpdateUI();
            m_uiSubSkillAll.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        }
        else
        {
            m_uiSubSkill.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
            m_uiSubSkillAll.transform.localPosition = Vector3.zero;
            m_uiSubSkillAll.UpdateUI();
        }

        return null;
    }

    object OnFighDataResultWin(params object[] objs)
    {   
        // In a replay, only strReportBattleOverWin is dispatched. The loading panel, auto-battle
        // sync and battle check are all skipped.
        if (CData.fight.GetFightReplay())
        {
            EventDispatcher.GameWorld.DispatchEvent("strReportBattleOverWin");
            return null;
        }

        CUIManager.singleton.ShowPanelLoadingPanel();
        int duplicateType = CData.fight.GetDuplicateType();
        // Duplicate types 6, 10, 17, 19, 27 and 28 skip syncing the auto-battle mode. Every other
        // type, including 14, sends the current stage autoFightType.
        switch (duplicateType)
        {
            case 17:
            case 19:
            case 27:
            case 28:
            case 6:
            case 10:
                break;
            default:
                CData.fight.SyncAutoBattle(CFightStage.singleton.autoFightType);
                break;
        }

        // The newbie-guide duplicate is acknowledged before the battle check message goes out.
        if (CData.fight.GetDuplicateID() == CConfig.Config.newbieGuideDuplicateID)
        {
            CNewbieGuideManager.singleton.AckNewbieGuideDuplicate();
        }
        // true marks a win. OnFighDataResultLose sends false through the same call.
        CData.fight.SendBattleCheckMsg(true);
        
        return null;
    }

    /// <summary>
    /// Same sequence as OnFighDataResultWin, with the lose replay event and false for the battle
    /// check.
    /// </summary>
    object OnFighDataResultLose(params object[] objs)
    {
        if (CData.fight.GetFightReplay())
        {
            EventDispatcher.GameWorld.DispatchEvent("strReportBattleOverLose");
            return null;
        }

        CUIManager.singleton.ShowPanelLoadingPanel();
        int duplicateType = CData.fight.GetDuplicateType();
        switch (duplicateType)
        {
            case 17:
            case 19:
            case 27:
            case 28:
            case 6:
            case 10:
                break;
            default:
                CData.fight.SyncAutoBattle(CFightStage.singleton.autoFightType);
                break;
        }

        if (CData.fight.GetDuplicateID() == CConfig.Config.newbieGuideDuplicateID)
        {
            CNewbieGuideManager.singleton.AckNewbieGuideDuplicate();
        }
        CData.fight.SendBattleCheckMsg(false);
        return null;
    }

    /// <summary>
    /// Time-up is handled exactly as a loss, including the strReportBattleOverLose replay event.
    /// </summary>
    object OnFighDataResultTimeUp(params object[] objs)
    {
        OnFighDataResultLose(objs);
        return null;
    }

    object OnFighDataDramaShow(params object[] objs)
    {
        CUIPanelContral.ShowFightDramaPanelByAttack();
        return null;
    }

    /// <summary>
    /// Parameter 0 is a monster type ID and parameter 1 the text. An unknown ID leaves the name
    /// empty, but the drama panel is still shown.
    /// </summary>
    object OnFighDataCreateMask(params object[] objs)
    {
        int nMonsterTypeID = EventDispatcher.GetParamValue<int>(0, objs);
        string strContent = EventDispatcher.GetParamValue<string>(1, objs);

        string strName = string.Empty;
        CMonsterDataUnitConfig unitConfig = CConfig.MonsterData.GetMonsterTypeByID(nMonsterTypeID);
        if (unitConfig != null)
        {
            strName = unitConfig.strName;
        }

        CUIPanelContral.ShowFightDramaPanelByEventMask(strName, strContent);

        return null;
    }

    /// <summary>
    /// Unlike the first mask event, the speaker name arrives directly as parameter 0 with no
    /// lookup.
    /// </summary>
    object OnFighDataCreateMask2(params object[] objs)
    {
        string strNameOrSpeaker = EventDispatcher.GetParamValue<string>(0, objs);
        string strContent = EventDispatcher.GetParamValue<string>(1, objs);
        CUIPanelContral.ShowFightDramaPanelByEventMask2(strNameOrSpeaker, strContent);
        return null;
    }

    /// <summary>
    /// Five parameters are read in a fixed order: black time, delay, anim, role ID, then text. They
    /// are passed through unchanged.
    /// </summary>
    object OnFighDataCreateBlack(params object[] objs)
    {
        int nBlackTime = EventDispatcher.GetParamValue<int>(0, objs);
        int nDelayTime = EventDispatcher.GetParamValue<int>(1, objs);
        int nAnim = EventDispatcher.GetParamValue<int>(2, objs);
        int nRoleID = EventDispatcher.GetParamValue<int>(3, objs);
        string strContent = EventDispatcher.GetParamValue<string>(4, objs);

        CUIPanelContral.ShowFightDramaPanelByEventBlack(nBlackTime, nDelayTime, nAnim, nRoleID, strContent);

        return null;
    }

    /// <summary>
    /// Parameter 0 is the picture ID and parameter 1 the text, both passed straight to the drama
    /// panel.
    /// </summary>
    object OnFighDataPic(params object[] objs)
    {
        int nPicID = EventDispatcher.GetParamValue<int>(0, objs);
        string strContent = EventDispatcher.GetParamValue<string>(1, objs);

        CUIPanelContral.ShowFightDramaPanelByEventPic(nPicID, strContent);

        return null;
    }

    object OnFightDataRoleDie(params object[] objs)
    {
        // A role ID of 0 is ignored.
        long roleID = EventDispatcher.GetParamValue<long>(0, objs);
        if (roleID == 0)
        {
            return null;
        }

        // Same shown-skill-bar guard as OnFighDataAutoFightChange. No refresh happens when both
        // bars are parked or inactive.
        if ((m_uiSubSkill.transform.localPosition == CUIManager.singleton.POS_PANEL_DISABLE_LOAD ||
            m_uiSubSkill.gameObject.activeInHierarchy == false) && 
            (m_uiSubSkillAll.transform.localPosition == CUIManager.singleton.POS_PANEL_DISABLE_LOAD ||
            m_uiSubSkillAll.gameObject.activeInHierarchy == false))
        {
            return null;
        }

        // Continues only if the ID matches a non-null controlRole1, 2 or 3. For example, a match
        // on controlRole2 fails the first test, passes the second, and reaches the refresh.
        if (CFightRole.controlRole1 == null || roleID != CFightRole.controlRole1.roleID)
        {
            if (CFightRole.controlRole2 == null || roleID != CFightRole.controlRole2.roleID)
            {
                if (CFightRole.controlRole3 == null || roleID != CFightRole.controlRole3.roleID)
                {
                    return null;
                }
            }
        }

        int autoFightType = CFightStage.singleton.autoFightType;
        // Only SkillAll is refreshed, and only when auto fight is on. In manual mode (type 0) a
        // control role's death changes nothing here.
        if (autoFightType != 0)
        {
            m_uiSubSkillAll.UpdateUI();
        }

        return null;
    }
	/// <summary>
	/// When the fight drama panel is shown, the whole HUD object is deactivated, except in the
	/// newbie-guide duplicate.
	/// </summary>
	private object OnShowUIToScreenEvent(params object[] objs)
	{
		int panelID = EventDispatcher.GetParamValue<int>(0, objs);
		
		if(panelID == CUIIDDefine.UI_FIGHT_DRAMA_PANEL && !CNewbieGuideManager.singleton.IsNewbieGuideDuplicate())
		{
			gameObject.SetActive(false);
		}
		
		return null;
	}
	/// <summary>
	/// The counterpart of OnShowUIToScreenEvent: it reactivates the HUD when the drama panel is
	/// destroyed, under the same newbie-guide condition.
	/// </summary>
	private object OnDestroyUIEvent(params object[] objs)
	{
		int panelID = EventDispatcher.GetParamValue<int>(0, objs);
		
		if(panelID == CUIIDDefine.UI_FIGHT_DRAMA_PANEL && !CNewbieGuideManager.singleton.IsNewbieGuideDuplicate())
		{
			gameObject.SetActive(true);
		}
		
		return null;
	}
}
