/*
 * Runs the family-zone HUD. Awake finds the widgets by fixed child paths, wires the button and tip
 * clicks, and subscribes handlers to EventDispatcher.GameWorld events, which OnDestroy
 * unsubscribes. When the load-complete or show events name this panel, ShowScreen activates it and
 * UpdateBaseInfo copies level, currencies, SP and MP, VIP level and force from CData into the
 * labels. Corp boss status events recolor the boss button and refresh its level text. A flag set
 * at show time is polled in Update to walk the player to the boss once the controlled role is
 * ready. Leaving the family by button, or by quit, kick or disband events, sends the player to the
 * default world map.
 */
using UnityEngine;

/// <summary>
/// entry for familyHUD game
/// </summary>
public class FamilyHUDMainPanel :MonoBehaviour
{
    private const float DEFAULT_TIME_FUNC = 0.1f;
    private const float DEFAULT_UPDATE_CHECK_TIME = 1.0f;
    
    private GameObject m_goTop;
    private GameObject m_goBottom;
    private GameObject m_goBottomLeft;
    private GameObject m_goBottomRight;
    private GameObject m_goNamePlate;
    
    private GameObject m_goSP;
    private GameObject m_goMP;
    private UILabel m_labelLevel;     //等级
    private UILabel m_labelMoney;
    private UILabel m_labelEMoney;
    private UILabel m_labelSPValue;
    private UILabel m_labelMPValue;
    private UILabel m_labelPlayerFight;
    private UILabel m_labelVIPLevel;
    private UITexture m_imgPlayerFace;  //玩家头像
    private ExButton m_btnPlayer;
    private ExButton m_btnVIP;
    /// <summary>
    /// Marker on the VIP button. Awake hides it, and CheckVipFlag shows it when a VIP reward is
    /// waiting or a gift can be bought.
    /// </summary>
    private GameObject m_flagVIP;

    private MainHUDMainPanelSubJoystick m_uiSubJoystick;
    private UIChatModel m_chatModel;

    //boss
    private ExButton m_btnBoss;
    private UILabel m_labelBossLevel;
    private UILabel m_labelBossState;
    private GameObject m_goBossFlag;

    /// <summary>
    /// Set by OnShowUIEvent from a pending global request and consumed by Update once the
    /// controlled role has finished initializing, so the move to the boss happens at most once per
    /// request and not at show time.
    /// </summary>
    private bool m_bCheckAutoMoveToCorpBoss = false;


    //--------------EVENT-------------
    private void Awake()
    {
        // These containers are dereferenced straight after FindChild, so the prefab must contain
        // them or Awake throws; only the boss widgets and the name plate are looked up through
        // tolerant helpers.
        m_goTop = gameObject.transform.FindChild("TopContainer").gameObject;
        m_goBottom = gameObject.transform.FindChild("BottomContainer").gameObject;
        m_goBottomLeft = gameObject.transform.FindChild("BottomLeftContainer").gameObject;
        m_goBottomRight = gameObject.transform.FindChild("BottomRightContainer").gameObject;

        // May stay null if the path is missing; it is only touched later through SetActiveSafety.
        Utils.AttachGameObjectByPath(ref m_goNamePlate, transform, "NamePlatePanel");

        m_goSP = m_goTop.transform.FindChild("SP").gameObject;             
        m_goMP = m_goTop.transform.FindChild("MP").gameObject;             
        m_labelLevel = m_goTop.transform.FindChild("bgLine/Lev").GetComponent<UILabel>();           
        m_labelPlayerFight = m_goTop.transform.FindChild("bgLine/FightValue").GetComponent<UILabel>();   
        
        m_labelSPValue = m_goTop.transform.FindChild("SP/Value").GetComponent<UILabel>();               
        m_labelMPValue = m_goTop.transform.FindChild("MP/Value").GetComponent<UILabel>();               
        m_labelMoney = m_goTop.transform.FindChild("Money/Value").GetComponent<UILabel>();            
        m_labelEMoney = m_goTop.transform.FindChild("EMoney/Value").GetComponent<UILabel>();              
                                                                                
        ExButton btnSPAdd = m_goTop.transform.FindChild("SP/BtnAdd").GetComponent<ExButton>();          
        // Each "+" button adds its handler to the NGUI onClick list once per instance, because
        // Awake runs once.
        btnSPAdd.onClick.Add(new EventDelegate(OnBtnSPAddClick));    
        ExButton btnMPAdd =m_goTop.transform.FindChild("MP/BtnAdd").GetComponent<ExButton>();          
        btnMPAdd.onClick.Add(new EventDelegate(OnBtnMPAddClick));    
        ExButton btnMoneyAdd = m_goTop.transform.FindChild("Money/BtnAdd").GetComponent<ExButton>();
        btnMoneyAdd.onClick.Add(new EventDelegate(OnBtnMoneyAddClick));
        ExButton btnEMoneyAdd = m_goTop.transform.FindChild("EMoney/BtnAdd").GetComponent<ExButton>();
        btnEMoneyAdd.onClick.Add(new EventDelegate(OnBtnEMoneyAddClick));

        m_btnPlayer = m_goTop.transform.FindChild("Buttons/btnPlayer").GetComponent<ExButton>();       
        m_btnPlayer.onClick.Add(new EventDelegate(OnBtnPlayerClick));

        m_btnVIP = m_goTop.transform.FindChild("Buttons/btnVIP").GetComponent<ExButton>();       
        m_flagVIP = m_goTop.transform.FindChild("Buttons/btnVIP/flag").gameObject;       
        // Hidden until the first CheckVipFlag call decides from the player's reward and gift
        // state.
        m_flagVIP.SetActive(false);

        // When the config locks VIP, the whole button is hidden, but its click handler and value
        // label are still wired so later code can use them unconditionally.
        m_btnVIP.gameObject.SetActive(!CConfig.Config.isLockedVIP);
        m_btnVIP.onClick.Add(new EventDelegate(OnBtnVIPClick));
        m_labelVIPLevel = m_btnVIP.transform.FindChild("value").GetComponent<UILabel>(); 
        m_imgPlayerFace = m_btnPlayer.transform.FindChild("iconFace").GetComponent<UITexture>();     
        
        GameObject tipMoney = m_goTop.transform.FindChild("Tips/tipMoney").gameObject;       
        // The tip listeners assign onClick rather than adding to it, so any earlier handler on
        // these objects is replaced.
        UIEventListener.Get(tipMoney).onClick = OnMoneyTipClick;
        GameObject tipEMoney = m_goTop.transform.FindChild("Tips/tipEMoney").gameObject;
        UIEventListener.Get(tipEMoney).onClick = OnEMoneyTipClick;
        GameObject tipStrength = m_goTop.transform.FindChild("Tips/tipStrength").gameObject;
        UIEventListener.Get(tipStrength).onClick = OnStrengthTipClick;

        //exit
        Utils.UIOnClick(gameObject, "BottomRightContainer/BtnExit", OnClickBtnExit);
        // The help button sits under TopLeftContainer, which is not cached; Utils.UIOnClick
        // resolves it by path.
        Utils.UIOnClick(gameObject, "TopLeftContainer/BtnHelp", OnClickBtnHelp);

        //boss
        Utils.AttachComponentByPath<ExButton>(ref m_btnBoss, transform, "BottomContainer/BtnBoss");
        // The boss widgets are looked up by path and may be absent, so each use here is
        // null-guarded, as are later uses such as in OnCorpBossStauts.
        if(null != m_btnBoss)
        {
            // The boss button starts gray and stays gray until OnCorpBossStauts sees status 1.
            m_btnBoss.isGrayModel = true;
            Utils.UIOnClick(m_btnBoss.gameObject, OnBtnBossClick);
        }
        Utils.AttachComponentByPath<UILabel>(ref m_labelBossLevel, transform, "BottomContainer/BtnBoss/txtLevel");
        if(null != m_labelBossLevel)
        {
            m_labelBossLevel.text = string.Empty;
        }
        Utils.AttachComponentByPath<UILabel>(ref m_labelBossState, transform, "BottomContainer/BtnBoss/txtState");
        if(null != m_labelBossState)
        {
            m_labelBossState.text = string.Empty;
        }
        Utils.AttachGameObjectByPath(ref m_goBossFlag, transform, "BottomContainer/BtnBoss/sprFlag");
        // SetActiveSafety tolerates a missing flag object, matching the null checks around the
        // other boss widgets.
        Utils.SetActiveSafety(m_goBossFlag, false);
        //chat
        m_uiSubJoystick = m_goBottomLeft.transform.FindChild("Joystick").GetComponent<MainHUDMainPanelSubJoystick>();
        m_chatModel = m_goBottomLeft.transform.FindChild("UIChatModel").GetComponent<UIChatModel>();

        //reigst
        EventDispatcher.GameWorld.Regist("LoadUIComplete", this.OnLoadUICompleteEvent);//场景载入完成
        // Every handler has the params object[] to object signature the dispatcher expects, and
        // every Regist here has a matching UnRegist in OnDestroy; keep both lists in step when
        // adding or removing events.
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", this.OnShowUIEvent);//显示UI
        EventDispatcher.GameWorld.Regist("strShowFamilyHUDMainPanel", this.OnShowHUDPanelEvent);
        EventDispatcher.GameWorld.Regist("strHideFamilyHUDMainPanel", this.OnHiddenHUDPanelEvent);

        EventDispatcher.GameWorld.Regist("strMainHUDMainPanelHideSocialStageDisaplay", this.OnHideSocialStageDisaplay);
        EventDispatcher.GameWorld.Regist("strMainHUDMainPanelShowSocialStageDisaplay", this.OnShowSocialStageDisaplay);
        EventDispatcher.GameWorld.Regist("playerInfoAttribChange", this.OnUpdateBaseDataEvent);//属性改变
        EventDispatcher.GameWorld.Regist("strGetRoleForce", this.OnUpdateRoleForceEvent);
        EventDispatcher.GameWorld.Regist("strSocialRoleClick", this.OnSocialRoleClick);//name plate on click
        // Quitting, being kicked and disbanding all share OnEventQuitFamily, so they get the same
        // tip and the same delayed exit.
        EventDispatcher.GameWorld.Regist("strCorpQuit", this.OnEventQuitFamily);//退出家族
        EventDispatcher.GameWorld.Regist("strCorpDriveOutToTarget", this.OnEventQuitFamily);//被踢出家族
        EventDispatcher.GameWorld.Regist("strCorpDeleteSuccess", this.OnEventQuitFamily);//解散家族

        //boss
        EventDispatcher.GameWorld.Regist("CorpBossShowPanel",ShowCorpBossPanel);
        EventDispatcher.GameWorld.Regist("CorpBossStatus",OnCorpBossStauts);
        //fire buff
        EventDispatcher.GameWorld.Regist("str_corp_query_fire_buff_add", OnEventQueryCorpFireBuffAdd);
        EventDispatcher.GameWorld.Regist("str_corp_buy_fire_buff", OnEventCorpBuyFireBuff);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", this.OnLoadUICompleteEvent);//场景载入完成
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", this.OnShowUIEvent);//显示UI
        EventDispatcher.GameWorld.UnRegist("strShowFamilyHUDMainPanel", this.OnShowHUDPanelEvent);
        EventDispatcher.GameWorld.UnRegist("strHideFamilyHUDMainPanel", this.OnHiddenHUDPanelEvent);

        EventDispatcher.GameWorld.UnRegist("strMainHUDMainPanelHideSocialStageDisaplay", this.OnHideSocialStageDisaplay);
        EventDispatcher.GameWorld.UnRegist("strMainHUDMainPanelShowSocialStageDisaplay", this.OnShowSocialStageDisaplay);
        EventDispatcher.GameWorld.UnRegist("playerInfoAttribChange", this.OnUpdateBaseDataEvent);//属性改变
        EventDispatcher.GameWorld.UnRegist("strGetRoleForce", this.OnUpdateRoleForceEvent);
        EventDispatcher.GameWorld.UnRegist("strSocialRoleClick", this.OnSocialRoleClick);//name plate on click
        EventDispatcher.GameWorld.UnRegist("strCorpQuit", this.OnEventQuitFamily);//退出家族
        EventDispatcher.GameWorld.UnRegist("strCorpDriveOutToTarget", this.OnEventQuitFamily);//被踢出家族
        EventDispatcher.GameWorld.UnRegist("strCorpDeleteSuccess", this.OnEventQuitFamily);//解散家族

        //boss
        EventDispatcher.GameWorld.UnRegist("CorpBossShowPanel",ShowCorpBossPanel);
        EventDispatcher.GameWorld.UnRegist("CorpBossStatus",OnCorpBossStauts);
        //fire buff
        EventDispatcher.GameWorld.UnRegist("str_corp_query_fire_buff_add", OnEventQueryCorpFireBuffAdd);
        EventDispatcher.GameWorld.UnRegist("str_corp_buy_fire_buff", OnEventCorpBuyFireBuff);
    }

    public void ShowScreen()
    {
        CGameApp.singleton.OptimizeMemory(false);
        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }
        // Resets the panel to its local origin, so a panel that was left at another position is
        // shown at the origin.
        if (gameObject.transform.localPosition != Vector3.zero)
            gameObject.transform.localPosition = Vector3.zero;

        // UpdateBaseInfo already calls UpdateFlag, and OnShowScreenDone calls it again after the
        // chat refresh.
        UpdateBaseInfo();

        m_chatModel.UpdateChatInfo();
        OnShowScreenDone();
    }

    private void OnShowScreenDone()
    {
        // The current scene's music is replayed on every show, not only on first load.
        Singleton<CSceneManager>.singleton.PlayCurSceneMusic();
        UpdateFlag();
    }

    private void OnBtnSPAddClick()
    {
        CUIPanelContral.ShowStrengthBuyPanel();
    }

    private void OnBtnMPAddClick()
    {
        CUIPanelContral.ShowProactiveBuyPanel();
    }

    private void OnBtnEPAddClick()
    {
        CUIPanelContral.ShowProactiveBuyPanel();
    }

    private void OnBtnMoneyAddClick()
    {
        CUIPanelContral.ShowMoneyBuyPanel();
    }

    private void OnBtnEMoneyAddClick()
    {
        CUIPanelContral.ShowPayPanel();
    }

    private void OnBtnPlayerClick()
    {
        CUIPanelContral.ShowPlayerOptionPanel();
    }

    private void OnBtnVIPClick()
    {
        CUIPanelContral.ShowVIPPanel(0);
    }

    private void OnBtnBossClick(GameObject go)
    {
        // With status 1, the click walks the player to the boss. Otherwise a tip appears: the
        // kill-success tip if the activity window is open now, or the no-activity tip if it is
        // not.
        if(CData.duplicate.GetCorpBossStatus() == 1)
        {
            CSocialStage.singleton.MoveToFamilyBoss();
        }
        else
        {
            if(CData.corps.IsCorpBossActivifyOpenNow())
            {
                CUIPanelContral.ShowTipByKey("tips_corp_boss_kill_success");
            }
            else
            {
                CUIPanelContral.ShowTipByKey("boss_award_no_activity");
            }
        }
    }

    private void OnMoneyTipClick(GameObject go)
    {
        // Each tip panel is placed at the clicked widget's local position plus a shared offset, so
        // moving a tip widget moves its popup too.
        Vector3 posTips = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;
        CUIPanelContral.ShowSimpleTipPanel(3, posTips);
    }

    private void OnEMoneyTipClick(GameObject go)
    {
        Vector3 posTips = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;
        CUIPanelContral.ShowSimpleTipPanel(4, posTips);
    }

    private void OnStrengthTipClick(GameObject go)
    {
        Vector3 posTips = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;

        // The strength tip picks its tip variant by HUD model type: the world type passes 2, and
        // any other type passes 1.
        if(Singleton<CSceneManager>.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
        {
            CUIPanelContral.ShowSimpleTipPanel(2, posTips);
        }
        else
        {
            CUIPanelContral.ShowSimpleTipPanel(1, posTips);
        }
    }


    //-------------Events-------------
    object OnLoadUICompleteEvent(params object[] objs)
    {
        // The first parameter is the loaded panel's ID. Loads of other panels are ignored here.
        int nPanelID = EventDispatcher.GetParamValue<int>(PARAM.FIRST, objs);
        if (nPanelID == CUIIDDefine.UI_FAMILY_HUD_MAIN_PANEL)
        {
            UpdateBaseInfo();
            UpdateHUDModel();

            // The boss button is shown only when the config does not lock the feature and the
            // player has it open. Only then are the boss status and info queried; in both other
            // cases the button is hidden.
            if(!CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_CORP_BOSS))
            {
                if(CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CORP_BOSS))
                {
                    Utils.SetActiveSafety(m_btnBoss, true);
                    //BOSS
                    CData.duplicate.QueryCorpBossStatus();
                    CData.duplicate.QueryCorpBossInfo();
                }
                else
                {
                    Utils.SetActiveSafety(m_btnBoss, false);
                }
            }
            else
            {
                Utils.SetActiveSafety(m_btnBoss, false);
            }
        }
        return null;

    }

    object OnShowUIEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(PARAM.FIRST, objs);
        // Opening the boss panel deactivates this HUD instead of destroying it, so its event
        // subscriptions remain. Update stops while it is inactive, which pauses any pending
        // auto-move check.
        switch (nPanelID)
        {
            case CUIIDDefine.UI_CORP_BOSS_PANEL_ID:
                {
                    gameObject.SetActive(false);//战斗场景，设置隐藏，保持逻辑在线
                }
                break;

            case CUIIDDefine.UI_FAMILY_HUD_MAIN_PANEL:
                {
                    // The global request is moved into the instance field and cleared, so a second
                    // show without a new request does not move the player again.
                    if(CGlobalData.bAutoMoveToCorpBoss)
                    {
                        m_bCheckAutoMoveToCorpBoss = true;
                        CGlobalData.bAutoMoveToCorpBoss = false;
                    }
                    // Anchors are refreshed before ShowScreen so that layout is correct when the
                    // panel becomes visible.
                    CUIManager.singleton.UpdateAnchors(gameObject);
                    ShowScreen();
                }
                break;
        }
        return null;
    }

    object OnShowHUDPanelEvent(params object[] objs)
    {
        CUIManager.singleton.UpdateAnchors(gameObject);
        ShowScreen();
        return null;
    }

    object OnHiddenHUDPanelEvent(params object[] objs)
    {
        gameObject.SetActive(false);
        return null;
    }

    object OnHideSocialStageDisaplay(params object[] objs)
    {
        HideSocialStageDisaplay();
        return null;
    }

    object OnShowSocialStageDisaplay(params object[] objs)
    {
        ShowSocialStageDisaplay();
        return null;
    }

    object OnSocialRoleClick(params object[] objs)
    {
        // Clicks on the local player's own name plate are ignored. For other IDs, the operation
        // panel opens only if the stage still knows the role.
        long lUID = (long)EventDispatcher.GetParamValue<long>(PARAM.FIRST, objs);
        if (lUID == (long)CData.playerInfo.nAccountID)
        {
            return null;
        }

        CSocialRole role = CSocialStage.singleton.GetRole(lUID);
        if (null != role)
        {
            CUIPanelContral.ShowPlayerOperaPanel(lUID, role.roleName, CommonDefine.PLAYER_OPERA_TYPE.PLAYER_OPERA_TYPE_WORLD);
        }

        return null;
    }

    object OnUpdateBaseDataEvent(params object[] objs)
    {
        UpdateBaseInfo();
        return null;
    }

    object OnUpdateRoleForceEvent(params object[] objs)
    {
        // Only the force label changes here, and it is read from the same saved total that
        // UpdateBaseInfo uses.
        m_labelPlayerFight.text = CData.role.saveTotalForce.ToString();
        return null;
    }

    object OnEventQuitFamily(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("str_family_zone_quit_corp");

        // CancelInvoke drops a pending exit, so repeated quit events restart the 3-second delay
        // instead of stacking exits. For example, two events 1 s apart give one exit 3 s after the
        // second event.
        CancelInvoke();
        // Invoke finds the method by its string name, so renaming ExitFamilyZone would silently
        // stop the delayed exit.
        Invoke("ExitFamilyZone", 3f);
        return null;
    }

    //---------------private

    void Update()
    {
        // This polls every frame while the flag is set. The flag is cleared as soon as the role is
        // ready, whatever the boss status, so when the boss is not at status 1 no move happens and
        // there is no retry.
        if(m_bCheckAutoMoveToCorpBoss)
        {
            if(CSocialRole.controlRole.allInitComplete)
            {
                if(CData.duplicate.GetCorpBossStatus() == 1)
                {
                    CSocialStage.singleton.MoveToFamilyBoss();
                }
                m_bCheckAutoMoveToCorpBoss = false;
            }
        }
    }


    private void UpdateBaseInfo()
    {
        //top
        m_labelLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", CData.playerInfo.nLev.ToString());
        m_labelMoney.text = Utils.NumberToString(CData.playerInfo.nMoney,false);
        m_labelEMoney.text = Utils.NumberToString(CData.playerInfo.nEMoney,false);
        m_labelVIPLevel.text = CData.playerInfo.nVip.ToString();        
        m_labelPlayerFight.text = CData.role.saveTotalForce.ToString();

        //SP
        float nCurValue = (float)CData.playerInfo.nStrength;
        float nMaxValue = (float)CConfig.Config.strengthBaseLimit;
        m_labelSPValue.text = nCurValue + "/" + nMaxValue;

        //MP
        nCurValue = (float)CData.playerInfo.nProactivePoint;
        nMaxValue = (float)CConfig.Config.proactiveBaseLimit;
        m_labelMPValue.text = nCurValue + "/" + nMaxValue;

        // The face texture is loaded only once the newbie guide reports the name-choosing step;
        // before that the texture is cleared.
        if(CNewbieGuideManager.singleton.IsNewbieGuideChooseName())
        {
            CResManager.singleton.LoadRoleFaceUIRes(m_imgPlayerFace, CData.playerInfo.nFace);
        }
        else
        {
            m_imgPlayerFace.mainTexture = null;
        }

        //flag
        UpdateFlag();
    }

    private void UpdateHUDModel()
    {
        // Forces the family-zone layout: joystick, SP and name plate on, MP off.
        Utils.SetActiveSafety(m_uiSubJoystick, true);
        Utils.SetActiveSafety(m_goSP, true);
        Utils.SetActiveSafety(m_goMP, false);
        Utils.SetActiveSafety(m_goNamePlate, true);

        // Asks for broadcast messages to be delivered to this player before resetting the social
        // camera.
        CData.social.QuerySyncRecvBigWorldMsg(true);//设置自己可以收到家族的广播
        ShowSocialStageDisaplay();
    }

    private void HideSocialStageDisaplay()
    {
        // Both singletons are null-checked, so hiding is harmless when the social stage or
        // controlled role does not exist.
        if (null != CSocialStage.singleton)
        {
            CSocialStage.singleton.HideSocialStageDisaplay();
        }

        if (null != CSocialRole.controlRole)
        {
            // Stops the controlled role and makes it stand when the stage display is hidden.
            CSocialRole.controlRole.ConstraintStopToStand();
        }
    }

    private void ShowSocialStageDisaplay()
    {
        if(null != CSocialStage.singleton)
        {
            CSocialStage.singleton.ResetSocialCamera();
        }
    }

    private void UpdateFlag()
    {
        CheckVipFlag();
        UpdateBottomMenu();
    }

    private void CheckVipFlag()
    {
        // The VIP marker shows if either condition holds: an unclaimed VIP reward or a gift the
        // player can buy.
        bool bShowVip = CData.playerInfo.IsHasVIPReward() || CData.playerInfo.CanBuyGift();
        m_flagVIP.SetActive(bShowVip);
    }
    
    private void UpdateBottomMenu()
    {
    }

    private void OnClickBtnExit(GameObject go)
    { 
        ExitFamilyZone();
    }

    private void ExitFamilyZone()
    {
        // When CheckTimeOpenPanel returns false, the exit is skipped. On the delayed path after
        // leaving the family, nothing retries it.
        if(!CUIPanelContral.CheckTimeOpenPanel())
        {
            return;
        }
        CData.social.EnterMap(CSocialData.DEFAULT_WORLD_MAP_ID, 0);
    }

    private void OnClickBtnHelp(GameObject go)
    {
        if (!CUIPanelContral.CheckTimeOpenPanel())
            return;

        CUIPanelContral.ShowHelpPanel(1018);	
    }

    object ShowCorpBossPanel(params object[] objs)
    {
        CUIPanelContral.ShowCorpBossPanel();
        return null;
    }

    object OnCorpBossStauts(params object[] objs)
    {
        // The status update is rebroadcast first, so other listeners receive it even if this
        // panel's boss widgets are missing.
        EventDispatcher.GameWorld.DispatchEvent("CorpBossUpdateStatus");
        // Status 1 un-grays the button, shows the flag and the running text. Any other value
        // reverts all three to the idle state with the time text.
        if(CData.duplicate.GetCorpBossStatus() == 1)
        {
            if(null != m_btnBoss) m_btnBoss.isGrayModel = false;
            Utils.SetActiveSafety(m_goBossFlag, true);
            if(null != m_labelBossState) m_labelBossState.text = CConfig.CString.GetStr("tips_corp_boss_activify_run");
        }
        else
        {
            if(null != m_btnBoss) m_btnBoss.isGrayModel = true;
            Utils.SetActiveSafety(m_goBossFlag, false);
            if(null != m_labelBossState) m_labelBossState.text = CConfig.CString.GetStr("tips_corp_boss_activify_time");
        }

        // The boss level label is refreshed on every status event, not only on load.
        ShowBossLevel();

        return null;
    }

    object OnEventQueryCorpFireBuffAdd(params object[] objs)
    {
        return null;
    }

    object OnEventCorpBuyFireBuff(params object[] objs)
    {
        // The tip combines the player's own name with the configured buff bonus, formatted as a
        // percentage.
        string strText = CConfig.CString.FormatStr("corp_fire_buy_buff_tip", 
                                CData.playerInfo.strPlayerName, 
                                Utils.GetPercentText(CConfig.Config.nFamilyFireBuffAdd));
        CUIPanelContral.ShowTip(strText);
        return null;
    }

    private void ShowBossLevel()
    {
        if(null == m_labelBossLevel)
        {
            return;
        }
        // The duplicate ID is taken from the duplicate data and checked against the duplicate
        // config before it is shown.
        int nDuplicateID = CData.duplicate.GetCorpBossDuplicateID();
        CDuplicateTypeUnitConfig info = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);

        if(null != info)
        {
            // The rank is the last three decimal digits of the duplicate ID; for example, 12005 %
            // 1000 gives 5. An ID with no config entry clears the label.
            int nLevel = nDuplicateID % 1000;
            m_labelBossLevel.text = CConfig.CString.FormatStr("tips_corp_boss_rank_title", nLevel);
        }
        else
        {
            m_labelBossLevel.text = string.Empty;
        }
    }
}
