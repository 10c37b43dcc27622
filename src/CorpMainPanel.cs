/*
 * Runs the corps main window. Awake finds the tab buttons, their "dot" markers and six sub-page
 * components, then registers handlers with EventDispatcher.GameWorld, and OnDestroy unregisters
 * the same pairs. A page change goes through ChangeSelectButton and then ChangeDisplayPage, which
 * stores the page in CGlobalData.nowCorpOpenPage, activates the matching sub-page and requests or
 * redraws its data. Server replies arrive as events and are passed to the visible sub-page or to
 * SetButtonFlag, which recomputes the red-dot markers from player, config and corps data.
 * pageDisplayComplete holds back member-detail refreshes until onShowDone has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CorpMainPanel : MonoBehaviour {
    /// <summary>
    /// Page index for the task tab, used where the other tabs use an EFunctionType value.
    /// onShowDone, OnBtnPageTaskClick and ChangeDisplayPage all compare against this same constant,
    /// so they agree on 4.
    /// </summary>
    private const int PageTask = 4;
    //------
    private GameObject  goMainPanel = null;
    
    /// <summary>
    /// Each tab button is paired with its child "dot" object, a red-dot marker. SetButtonFlag
    /// toggles these, except the info dot, which follows the repeated-name check.
    /// </summary>
    private UITabMenuButton btnPageInfo = null;
    private GameObject goFlagBtnPageInfo = null;
    private UITabMenuButton btnPageActive = null;
    private GameObject goFlagBtnPageActive = null;

    private UITabMenuButton btnPageTask = null;
    private GameObject goFlagBtnPageTask = null;

    private UITabMenuButton btnPageAuction = null;
    private GameObject goFlagBtnPageAuction = null;

    private UITabMenuButton btnRedPacket = null;

    private GameObject goFlagBtnRedPacket = null;

    //------子界面------
    private CorpSubMyCorpInfoPanel   subCorpInfoPanel = null;
    /// <summary>
    /// Shown for the EFunctionType.activity_4 page, which the active tab opens; SetButtonFlag also
    /// calls its UpdateActivifyFlag.
    /// </summary>
    private CorpSubGiftPanel         subCorpGiftPanel = null;
    private CorpSubActivePanel       subCorpActivePanel = null;
    private CorpSubTaskPanel         subCorpTaskPanel = null;
    private CorpSubAuctionInfoPanel  subCorpAuctionPanel = null;
    private CorpSubRedPacketPanel subCorpRedPacketPanel = null;

    private ExButton btnCorpList = null;
    /***********/
    private bool         pageDisplayComplete = false;
    /// <summary>
    /// Tab currently marked selected, null until the first ChangeSelectButton call.
    /// </summary>
    private UITabMenuButton m_nowSelectButton = null;
       

    /// <summary>
    /// Runs once when the object loads. Every child path must exist in the prefab, because each
    /// FindChild result is dereferenced straight away.
    /// </summary>
    void Awake() {
	    //------
	    goMainPanel = transform.FindChild("MainPanel").gameObject;		
	    btnPageInfo = transform.FindChild("Anchor-Left/ButtonList/BtnInfo").GetComponent<UITabMenuButton>();
	    btnPageInfo.onClick.Add(new EventDelegate(OnBtnPageInfoClick));
        goFlagBtnPageInfo = btnPageInfo.transform.FindChild("dot").gameObject;

        // The info tab's dot shows while the corps name is flagged as repeated;
        // OnCorpChangeNameSuccess checks this again after a rename.
        Utils.SetActiveSafety(goFlagBtnPageInfo, CData.corps.IsRepeatCorpsName()); //显示红点

	    btnPageActive = transform.FindChild("Anchor-Left/ButtonList/BtnActive").GetComponent<UITabMenuButton>();
        btnPageActive.onClick.Add(new EventDelegate(OnBtnPageActiveClick));
        goFlagBtnPageActive = btnPageActive.transform.FindChild("dot").gameObject;

        btnPageTask = transform.FindChild("Anchor-Left/ButtonList/BtnTask").GetComponent<UITabMenuButton>();
        btnPageTask.onClick.Add(new EventDelegate(OnBtnPageTaskClick));
        goFlagBtnPageTask = btnPageTask.transform.FindChild("dot").gameObject;

        btnPageAuction = transform.FindChild("Anchor-Left/ButtonList/BtnAuction").GetComponent<UITabMenuButton>();
        btnPageAuction.onClick.Add(new EventDelegate(OnBtnPageAuction));
        goFlagBtnPageAuction = btnPageAuction.transform.FindChild("dot").gameObject;

        btnRedPacket = transform.FindChild("Anchor-Left/ButtonList/BtnRedPacket").GetComponent<UITabMenuButton>();
        btnRedPacket.onClick.Add(new EventDelegate(OnBtnPageRedPacket));
        goFlagBtnRedPacket = btnRedPacket.transform.FindChild("dot").gameObject;

        // The red packet tab is hidden while that function is locked in config; this check runs
        // only here, in Awake.
        if (CConfig.FunOpen.IsLocked((int)EFunOpenType.CorpRedPacket))
        {
            Utils.SetActiveSafety(btnRedPacket.gameObject, false);      
        }
        else
        {
            Utils.SetActiveSafety(btnRedPacket.gameObject, true);  
        }
	    //------
        subCorpInfoPanel    = goMainPanel.transform.FindChild("PageCorpInfo").GetComponent<CorpSubMyCorpInfoPanel>(); 
        subCorpGiftPanel    = goMainPanel.transform.FindChild("PageCorpGift").GetComponent<CorpSubGiftPanel>(); 
        subCorpActivePanel  = goMainPanel.transform.FindChild("PageCorpActive").GetComponent<CorpSubActivePanel>();
        subCorpTaskPanel    = goMainPanel.transform.FindChild("PageCorpTask").GetComponent<CorpSubTaskPanel>();
        subCorpAuctionPanel = goMainPanel.transform.FindChild("PageAuctionInfo").GetComponent<CorpSubAuctionInfoPanel>();
        subCorpRedPacketPanel = goMainPanel.transform.FindChild("PageCorpRedPacket").GetComponent<CorpSubRedPacketPanel>();

        // The info page starts visible and the others hidden, until ChangeDisplayPage picks one.
        subCorpInfoPanel.gameObject.SetActive(true);
        subCorpGiftPanel.gameObject.SetActive(false);
        subCorpActivePanel.gameObject.SetActive(false);
        subCorpTaskPanel.gameObject.SetActive(false);
        subCorpAuctionPanel.gameObject.SetActive(false);
        subCorpRedPacketPanel.gameObject.SetActive(false);

	    //------
        btnCorpList = transform.FindChild("Anchor-Left/ButtonList/BtnOtherCorp").GetComponent<ExButton>();
        btnCorpList.onClick.Add(new EventDelegate(OnBtnCorpListClick));

	    //------	
	    EventDispatcher.GameWorld.Regist("LoadUIComplete",OnLoadUICompleteEvent);
        // Each Regist below has a matching UnRegist in OnDestroy with the same event name and
        // handler; keep the two lists in step when adding or removing one.
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
	    EventDispatcher.GameWorld.Regist("ShowUIToScreen",OnShowUIToScreenEvent);
        //------
        EventDispatcher.GameWorld.Regist("strCorpQueryMemberDetail", onQueryMemberDetailSuccess); 
        // Quitting, being driven out and corps deletion all route to onQuitCorpSuccess, which pops
        // this panel.
        EventDispatcher.GameWorld.Regist("strCorpQuit", onQuitCorpSuccess); 
        EventDispatcher.GameWorld.Regist("strCorpDriveOutToTarget", onQuitCorpSuccess); 
        EventDispatcher.GameWorld.Regist("strCorpDeleteSuccess", onQuitCorpSuccess);

        //------
        EventDispatcher.GameWorld.Regist("strCorpGiftLuckDraw", OnGiftLuckDrawEvent);
        
        //------
        EventDispatcher.GameWorld.Regist("strCommonFunUsersSync", OnUpdateFunUserEvent);

        //------
        EventDispatcher.GameWorld.Regist("playerInfoAttribChange", onUpdateBaseDataEvent);
        //------
        EventDispatcher.GameWorld.Regist("actTaskListQuery", onUpdateTaskEvent);
        // A task list reply and a single task update both run onUpdateTaskEvent.
        EventDispatcher.GameWorld.Regist("actUpdateTask", onUpdateTaskEvent);

        //------
        EventDispatcher.GameWorld.Regist("strCorpAddDonate", OnCorpAddDonateSuccess);

        //------
        EventDispatcher.GameWorld.Regist("BuyShopItem", onUpdateBaseDataEvent);

        //------
        EventDispatcher.GameWorld.Regist("strCorpModifyOptionSuccess", OnCorpModifySuccess);

        //------
        EventDispatcher.GameWorld.Regist("strShowMainHUDMainTopPanel", OnHUDMainTopPanelShow);

        //----状态改变-----
        EventDispatcher.GameWorld.Regist("strCorpMemberChange", OnSyncCorpStateEvent);

        // A change in applications makes masters query the application detail, and that reply
        // (strCorpQueryApplyDetail) then refreshes the manage flag.
        EventDispatcher.GameWorld.Regist("strCorpApplyChange", OnCorpApplyChangeEvent);
        EventDispatcher.GameWorld.Regist("strCorpQueryApplyDetail", OnQueryCorpApplyDetailEvent); 
        EventDispatcher.GameWorld.Regist("strCorpDriveOut", OnDriveOutEvent);

        // Appoint and relieve share one handler, which picks its tip from the payload's ucOperate.
        EventDispatcher.GameWorld.Regist("strCorpDeputyMasterAppoint", OnUpdateListEvent);   
        EventDispatcher.GameWorld.Regist("strCorpDeputyMasterRelieve", OnUpdateListEvent);  

        EventDispatcher.GameWorld.Regist("strHideCorpPanel", HideCorpPanel);  

        EventDispatcher.GameWorld.Regist("strCorpChangeNameSuccess", OnCorpChangeNameSuccess);


        // The two red packet query replies fill different parts of the red packet page and both
        // recompute the tab dots.
        EventDispatcher.GameWorld.Regist("strCorpRedPacketQueryMineSuccess", OnQueryMineRedPacketSuccessEvent);  
        EventDispatcher.GameWorld.Regist("strCorpRedPacketQueryCorpsSuccess", OnQueryCorpsRedPacketSuccessEvent);  
        //拍卖相关消息
        EventDispatcher.GameWorld.Regist("strCorpAuctionItemList", OnQueryCorpsAuctionItemLstEvent);
        // A full item-list reply and a single-bid reply share one handler, which reads an auction
        // id from the first parameter.
        EventDispatcher.GameWorld.Regist("strCorpAuctionActAutionOnce", OnQueryCorpsAuctionItemLstEvent);
        EventDispatcher.GameWorld.Regist("strCorpAuctionActAuction", OnQueryCorpsAuctionActAuctionEvent);
        EventDispatcher.GameWorld.Regist("strCorpAuctionAuctionBonus", OnCorpsAuctionBonusUpdateEvent);
        //------
        EventDispatcher.GameWorld.Regist("strFamilyDelateDed", onQueryMemberDetailSuccess);
    }

    /// <summary>
    /// Mirrors Awake's registrations one for one, so no handler on this destroyed component stays
    /// registered with the dispatcher.
    /// </summary>
    void OnDestroy() {
	    //------	
	    EventDispatcher.GameWorld.UnRegist("LoadUIComplete",OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
	    EventDispatcher.GameWorld.UnRegist("ShowUIToScreen",OnShowUIToScreenEvent);
        //------
        EventDispatcher.GameWorld.UnRegist("strCorpQueryMemberDetail", onQueryMemberDetailSuccess); 
        EventDispatcher.GameWorld.UnRegist("strCorpQuit", onQuitCorpSuccess); 
        EventDispatcher.GameWorld.UnRegist("strCorpDriveOutToTarget", onQuitCorpSuccess); 
        EventDispatcher.GameWorld.UnRegist("strCorpDeleteSuccess", onQuitCorpSuccess);

        //------
        EventDispatcher.GameWorld.UnRegist("strCorpGiftLuckDraw", OnGiftLuckDrawEvent);
        //------
        EventDispatcher.GameWorld.UnRegist("strCommonFunUsersSync", OnUpdateFunUserEvent);

        //------
        EventDispatcher.GameWorld.UnRegist("playerInfoAttribChange", onUpdateBaseDataEvent);
        //------
        EventDispatcher.GameWorld.UnRegist("actTaskListQuery", onUpdateTaskEvent);
        EventDispatcher.GameWorld.UnRegist("actUpdateTask", onUpdateTaskEvent);

        //------
        EventDispatcher.GameWorld.UnRegist("strCorpAddDonate", OnCorpAddDonateSuccess);

        //------
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", onUpdateBaseDataEvent);

        //------
        EventDispatcher.GameWorld.UnRegist("strCorpModifyOptionSuccess", OnCorpModifySuccess);

        //------
        EventDispatcher.GameWorld.UnRegist("strShowMainHUDMainTopPanel", OnHUDMainTopPanelShow);
        //----状态改变----
        EventDispatcher.GameWorld.UnRegist("strCorpMemberChange", OnSyncCorpStateEvent);

        EventDispatcher.GameWorld.UnRegist("strCorpApplyChange", OnCorpApplyChangeEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpQueryApplyDetail", OnQueryCorpApplyDetailEvent); 
        EventDispatcher.GameWorld.UnRegist("strCorpDriveOut", OnDriveOutEvent);

        EventDispatcher.GameWorld.UnRegist("strCorpDeputyMasterAppoint", OnUpdateListEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpDeputyMasterRelieve", OnUpdateListEvent);

        EventDispatcher.GameWorld.UnRegist("strHideCorpPanel", HideCorpPanel); 

        EventDispatcher.GameWorld.UnRegist("strCorpChangeNameSuccess", OnCorpChangeNameSuccess);

        EventDispatcher.GameWorld.UnRegist("strCorpRedPacketQueryMineSuccess", OnQueryMineRedPacketSuccessEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpRedPacketQueryCorpsSuccess", OnQueryCorpsRedPacketSuccessEvent);
        //拍卖相关消息
        EventDispatcher.GameWorld.UnRegist("strCorpAuctionItemList", OnQueryCorpsAuctionItemLstEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpAuctionActAutionOnce", OnQueryCorpsAuctionItemLstEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpAuctionActAuction", OnQueryCorpsAuctionActAuctionEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpAuctionAuctionBonus", OnCorpsAuctionBonusUpdateEvent);
        //------
        EventDispatcher.GameWorld.UnRegist("strFamilyDelateDed", onQueryMemberDetailSuccess);
    }
    
    //-------------------------------------------------------------------------
    private object OnLoadUICompleteEvent(params object[] objs) {
        // The first parameter is a UI id; the event fires for every UI, so this panel reacts only
        // to its own id.
        int ID = EventDispatcher.GetParamValue<int>(0, objs);
        if (ID == CUIIDDefine.UI_CORP_MAIN_PANEL) {
            // Requests the corps task list, then InitScreen requests corps detail and boss status.
            CData.taskData.QueryTaskList(CTaskTemplateConfig.TYPE_CORP);
            InitScreen();
        }
        
        
        return null;
    }

    private object OnUpdateUI(params object[] objs)
    {
        int ID = EventDispatcher.GetParamValue<int>(0, objs);
        if (ID == CUIIDDefine.UI_CORP_MAIN_PANEL)
        {
            // Refresh only: the info page redraws without reselecting a tab or switching pages.
            ShowScreen(false);
        }
        return null;
    }

    //公会掺加人的时候如果已经打开界面会话新数据
    private object onQueryMemberDetailSuccess(params object[] objs)
    {
        // Ignored until onShowDone has run at least once.
        if (pageDisplayComplete == true)
        {
            CCorpsUnitData corpInfo = CData.corps.GetCorpInfoByID(CGlobalData.nowSearchCorpID);
            if (corpInfo != null)
            {
                // Redraws only when the corps being viewed is the player's own and its data is
                // cached.
                if (CGlobalData.nowSearchCorpID == CData.playerInfo.nCorpsID)
                {
                    subCorpInfoPanel.UpdateDisplay();
                }
            }
        }
        return null;
    }

    private object onQuitCorpSuccess(params object[] objs)
    {
        // Leaving the corps in any of the three ways closes the window.
        OnShowCorpList();
        return null;
    }
    
    //------------------------------------
    private object OnShowUIToScreenEvent(params object[] objs) {
        int ID = EventDispatcher.GetParamValue<int>(0, objs);
        if (ID == CUIIDDefine.UI_CORP_MAIN_PANEL) {
            // Clears isSelect on all five tabs before ShowScreen, so only the tab chosen in
            // onShowDone ends up selected.
            btnPageInfo.isSelect = false;
            btnPageActive.isSelect = false;
            btnPageTask.isSelect = false;
            btnPageAuction.isSelect = false;
            btnRedPacket.isSelect = false;
            ShowScreen();
            SetButtonFlag();
        }
        else if(ID == CUIIDDefine.UI_GUILD_WAR_PANEL)
        {
            // Opening the guild war UI deactivates this panel's GameObject.
            Utils.SetActiveSafety(this.gameObject, false);
        }
        return null;
    }

    //------
    void SetButtonFlag()
    {
        // Remaining tasks = the daily corps task count from config minus today's used count. For
        // example, 5 - 3 = 2 shows the dot, and 5 - 5 = 0 hides it.
        int leftTaskTimes = (CConfig.Config.corpTaskTimes - CData.playerInfo.GetFunUserTime((int)EFunctionType.dayCorpTask));
        Utils.SetActiveSafety(goFlagBtnPageTask, leftTaskTimes > 0);
        //活动红点
        CFunConfigUnitConfig config = Utils.GetHeroVipFunConfigUnit(FunConfigHeroVipType.CorpsBossMaxTime);
        int nUsedTimes = CData.playerInfo.GetFunUserTime((int)EFunctionType.DuplicateCorpBossMaxTime);
        if (config != null)
        {
            int leftTimes = config.nFunTimes - nUsedTimes;
            // Because && binds tighter than ||, the dot shows when (base fee <= the player's
            // donation and attempts remain) or the guild war activity is open. Example: fee 100,
            // donation 150, 3 attempts with 3 used gives leftTimes 0, so the dot shows only if the
            // guild war is open. A null config leaves this dot unchanged.
            Utils.SetActiveSafety(goFlagBtnPageActive, (config.nFunBaseFee <= CData.playerInfo.nCorpsDonate && leftTimes > 0 || CData.guildwar.CheckGuildWarActivityOpen()));
        }
        // The auction and red packet dots follow CData.corps' own checks, which the red packet
        // query replies call this method to recompute.
        Utils.SetActiveSafety(goFlagBtnPageAuction, CData.corps.IsCorpAuctionShowDot());
        Utils.SetActiveSafety(goFlagBtnRedPacket, CData.corps.IsRedPacketShowDot());
        subCorpGiftPanel.UpdateActivifyFlag();
    }

    //领取左右成功
    private object OnGiftLuckDrawEvent(params object[] objs)
    {
        // A null payload skips the award panel, but the dots are still recomputed below.
        Network.stLuckyDrawOpt optParam = EventDispatcher.GetParamValue<Network.stLuckyDrawOpt>(0, objs);
        if (optParam != null)
        {
            List<AwardInfo> awardInfoList = new List<AwardInfo>();
            foreach(Network.stLuckyDrawSub itemInfo in optParam.lstList)
            {
                // An entry whose draw id has no config is dropped; each kept entry pairs the
                // configured item type with the count from the reply.
                CLuckyDrawUnitConfig config = CConfig.LuckDraw.GetLuckDrawByID(itemInfo.nLuckDrawID);
                if (config != null)
                {
                    awardInfoList.Add(new AwardInfo(config.nItemTypeID, itemInfo.nNum));
                }
            }
            CUIPanelContral.ShowAwardPanelByCustom(awardInfoList, string.Empty);
        }
        SetButtonFlag();
        return null;
    }

    private object OnUpdateFunUserEvent(params object[] objs)
    {
        // Only a visible sub-page redraws; a hidden one refreshes when ChangeDisplayPage shows it.
        if (subCorpGiftPanel.gameObject.activeSelf == true)
        {
            subCorpGiftPanel.UpdateGiftInfo();
        }

        if (subCorpTaskPanel.gameObject.activeSelf == true)
        {
            subCorpTaskPanel.UpdateDisplay();
        }

        SetButtonFlag();
        return null;
    }

    private object onUpdateBaseDataEvent(params object[] objs)
    {
        // Redraws the info page with the current data, then requests fresh detail and boss status.
        subCorpInfoPanel.UpdateDisplay(false);
        UpdatePanelDisplayState();
        return null;
    }

    private object OnCorpModifySuccess(params object[] objs)
    {
        UpdatePanelDisplayState();
        return null;
    }

    private object onUpdateTaskEvent(params object[] objs)
    {
        UpdatePanelDisplayState();

        if (subCorpTaskPanel.gameObject.activeSelf == true)
        {
            subCorpTaskPanel.UpdateDisplay();
        }

        return null;
    }

    private object OnCorpAddDonateSuccess(params object[] objs)
    {
        // After a donation, the player's own corps detail is queried again so the shown figures
        // update.
        CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
        return null;
    }

    private object OnHUDMainTopPanelShow(params object[] objs)
    {
        int ID = EventDispatcher.GetParamValue<int>(0, objs);
        if (ID == CUIIDDefine.UI_CORP_MAIN_PANEL)
        {
            // Hooks the top HUD return button to OnBtnReturnClick, but only when the HUD is shown
            // for this panel.
            CUIPanelContral.RegistMainHUDMainTopPanelReturnEvent(OnBtnReturnClick);
        }

        return null;
    }

    private void OnBtnReturnClick()
    {
        // Resetting to 0 makes the next onShowDone fall back to page 1 instead of reopening the
        // last page.
        CGlobalData.nowCorpOpenPage = 0;

        CUIManager.singleton.PopUIPanel(this.gameObject);
    }

    //氏族成员数据变化
    private object OnSyncCorpStateEvent(params object[] objs)
    {
        // A member change redraws the info page and re-checks the manage flag.
        subCorpInfoPanel.UpdateDisplay();
        subCorpInfoPanel.CheckManageFlag();
        return null;
    }

    private object OnCorpApplyChangeEvent(params object[] objs)
    {
        // Only the master and deputy master query application detail; other members ignore the
        // change.
        int position = CData.corps.GetMyPosition();
        if (position == (int)ECorpPosition.Master || position == (int)ECorpPosition.DeputyMaster)
        {
            CData.corps.QueryCorpApplyDetail(CData.playerInfo.nCorpsID);
        }
        
        return null;
    }

    private object OnQueryCorpApplyDetailEvent(params object[] objs)
    {
        subCorpInfoPanel.CheckManageFlag();
        return null;
    }

    private object OnDriveOutEvent(params object[] objs)
    {
        CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
        return null;
    }

    private object OnUpdateListEvent(params object[] objs)
    {
        Network.stCorpsApplyOpt data = EventDispatcher.GetParamValue<Network.stCorpsApplyOpt>(0, objs);
        // ucOperate is compared as an int with the two operation values. Any other value shows no
        // tip but still queries detail again.
        if (data.ucOperate == (int)EFCorpRequestOp.AppointDeputyMaster)
        {
            CUIPanelContral.ShowTipByKey("str_corp_position_up");
        }
        else if (data.ucOperate == (int)EFCorpRequestOp.RelieveDepusMaster)
        {
            CUIPanelContral.ShowTipByKey("str_corp_position_down");
        }
        CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);

        return null;
    }

    //--------------------------------------------------------
    private void InitScreen()
    {
        UpdatePanelDisplayState();
    }
    //------
    private void ShowScreen(bool isFirst = true)
    {
        // true comes from ShowUIToScreen (full page selection); false comes from UpdateUIPanel
        // (info redraw only).
        if (isFirst)
        {
            onShowDone();
        }
        else
        {
            subCorpInfoPanel.UpdateDisplay(false);
        }
    }
    //------
    private void onShowDone()
    {
        // Allows onQueryMemberDetailSuccess to redraw from now on.
        pageDisplayComplete = true;

        //------
        if (CGlobalData.nowCorpOpenPage == 0)
        {
            // 0 means no page is remembered (set by OnBtnReturnClick), so it is treated as page 1.
            CGlobalData.nowCorpOpenPage = 1;
        }
        
        //------
        if (CGlobalData.nowCorpOpenPage == (int)EFunctionType.myGuildInfo)
        {
            // Only the info, active and task pages get a tab highlighted here; any other stored
            // page is still shown by ChangeDisplayPage below.
            ChangeSelectButton(btnPageInfo);
        }
	    else if(CGlobalData.nowCorpOpenPage == (int)EFunctionType.activity_4)
	    {
	        ChangeSelectButton(btnPageActive);
	    }
        else if(CGlobalData.nowCorpOpenPage == PageTask)
        {
            ChangeSelectButton(btnPageTask);
        }
       
        // Shows the stored page and writes it back to CGlobalData.nowCorpOpenPage.
        ChangeDisplayPage(CGlobalData.nowCorpOpenPage);
    }
    //-----
    private void OnBtnPageInfoClick()
    {
        ChangeSelectButton(btnPageInfo);
        ChangeDisplayPage((int)EFunctionType.myGuildInfo);
    }

    //-----
    private void OnBtnPageActiveClick()
    {
        // Two gates. First, whether the function is open for the player; then, if config sets
        // nUnlockCorpLevel > 0, the corps level. Example: unlock level 3 with corps level 2 shows
        // the tip and keeps the current page.
        if (CData.playerInfo.IsFunOpen((int)EFunOpenType.CorpDuplicate) == false)
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)EFunOpenType.CorpDuplicate);
            return;
        }
        CFunOpenUnitConfig funOpenConfig = CConfig.FunOpen.GetFunOpenConfigUnit((int)EFunOpenType.CorpDuplicate);
        if (funOpenConfig != null && funOpenConfig.nUnlockCorpLevel > 0)
        {
            if (CData.playerInfo.nCorpLevel < funOpenConfig.nUnlockCorpLevel)
            {
                CUIPanelContral.ShowFunOpenTipPanel((int)EFunOpenType.CorpDuplicate);
                return;
            }
        }


        ChangeSelectButton(btnPageActive);
        ChangeDisplayPage((int)EFunctionType.activity_4);
    }

    private void OnBtnPageTaskClick()
    {
        // Same two gates as the active tab, using the task function id.
        if (CData.playerInfo.IsFunOpen((int)EFunOpenType.CorpMissionUnLockTask) == false)
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)EFunOpenType.CorpMissionUnLockTask);
            return;
        }
        CFunOpenUnitConfig funOpenConfig = CConfig.FunOpen.GetFunOpenConfigUnit((int)EFunOpenType.CorpMissionUnLockTask);
        if (funOpenConfig !=null && funOpenConfig.nUnlockCorpLevel > 0)
        {
            if (CData.playerInfo.nCorpLevel < funOpenConfig.nUnlockCorpLevel)
            {
                CUIPanelContral.ShowFunOpenTipPanel((int)EFunOpenType.CorpMissionUnLockTask);
                return;
            }
        }
        ChangeSelectButton(btnPageTask);
        ChangeDisplayPage(PageTask);
    }

    private void OnBtnPageAuction()
    {
        // The list request goes out before the switch; its reply reaches
        // OnQueryCorpsAuctionItemLstEvent, which fills the page.
        CData.corps.QueryAuctionItemLst();
        ChangeSelectButton(btnPageAuction);
        ChangeDisplayPage((int)EFunctionType.kindAction);
    }

    private void OnBtnPageRedPacket()
    {
        // Both red packet lists are requested; their replies fill the center and right parts
        // through the two query-success handlers.
        CData.corps.QueryMyRedPacket(); 
        CData.corps.QueryCorpRedPacket();
        ChangeSelectButton(btnRedPacket);
        ChangeDisplayPage((int)EFunctionType.redCorpPacket);
    }


    //-----
    private void OnBtnCorpListClick()
    {
        CUIPanelContral.ShowCorpListPanel();
    }

    //-----
    private void ChangeSelectButton(UITabMenuButton exButton)
    {
        // The previous tab is deselected and re-enabled. The new one is selected and disabled, so
        // clicking the open tab again does nothing. exButton must not be null, because it is
        // dereferenced.
        if (m_nowSelectButton != null)
        {
            m_nowSelectButton.isSelect = false;
            m_nowSelectButton.isEnabled = true;
        }

        m_nowSelectButton = exButton;
        m_nowSelectButton.isSelect = true;
        m_nowSelectButton.isEnabled = false;
    }

    //-----
    private void ChangeDisplayPage(int nPageIndex)
    {
        // Stored globally so that reopening the window returns to this page through onShowDone.
        CGlobalData.nowCorpOpenPage = nPageIndex;

        // Each sub-page is active only when the index matches its page; an index that matches none
        // hides all five.
        subCorpInfoPanel.gameObject.SetActive(nPageIndex == (int)EFunctionType.myGuildInfo);
        subCorpGiftPanel.gameObject.SetActive(nPageIndex == (int)EFunctionType.activity_4);
        subCorpTaskPanel.gameObject.SetActive(nPageIndex == PageTask);
        subCorpAuctionPanel.gameObject.SetActive(nPageIndex == (int)EFunctionType.kindAction);
        subCorpRedPacketPanel.gameObject.SetActive(nPageIndex == (int)EFunctionType.redCorpPacket);
        if (nPageIndex == (int)EFunctionType.myGuildInfo)
        {
            // The info page requests corps detail from the server instead of redrawing from cached
            // data.
            CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
        }
        else if (nPageIndex == (int)EFunctionType.activity_4)
        {
            subCorpGiftPanel.UpdateDisplay();
        }
        else if (nPageIndex == PageTask)
        {
            subCorpTaskPanel.UpdateDisplay();
        }
        else if (nPageIndex == (int)EFunctionType.kindAction)
        {
            subCorpAuctionPanel.UpdateDisplay();
        }
        else if (nPageIndex == (int)EFunctionType.redCorpPacket)
        {
            subCorpRedPacketPanel.UpdateDisplay();
        }
    }

    private void OnShowCorpList()
    {        
        // Pops this panel off the UI stack; the corps list itself is not opened here.
        CUIManager.singleton.PopUIPanel(this.gameObject);        
    }

    private void UpdatePanelDisplayState()
    {
        // Only for a player in a corps (id > 0). It also sets nowSearchCorpID, which
        // onQueryMemberDetailSuccess compares with the player's corps id.
        if (CData.playerInfo.nCorpsID > 0)
        {
            CGlobalData.nowSearchCorpID = CData.playerInfo.nCorpsID;
            CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
            CData.duplicate.QueryCorpBossStatus();
        }
    }

    private object HideCorpPanel(params object[] objs)
    {
        // Deactivates the whole panel when another part of the game sends strHideCorpPanel.
        gameObject.SetActive(false);
        return null;
    }

    private object OnCorpChangeNameSuccess(params object[] objs)
    {
        subCorpInfoPanel.CorpChangeNameSuccess();

        // Re-evaluates the info dot, since a successful rename may clear the repeated-name flag.
        Utils.SetActiveSafety(goFlagBtnPageInfo, CData.corps.IsRepeatCorpsName());
        return null;
    }

    private object OnQueryMineRedPacketSuccessEvent(params object[] objs)
    {
        // Dots are recomputed first; the center data is set only if the red packet sub-page was
        // found.
        SetButtonFlag();
        if (subCorpRedPacketPanel != null)
        {
            subCorpRedPacketPanel.SetCenterData();
        }
        return null;
    }

    private object OnQueryCorpsRedPacketSuccessEvent(params object[] objs)
    {
        SetButtonFlag();
        if (subCorpRedPacketPanel != null)
        {
            subCorpRedPacketPanel.SetRightData();
        }
        return null;
    }

    private object OnQueryCorpsAuctionItemLstEvent(params object[] objs)
    {
        // The first parameter is an auction id. When it is positive, the limit count is updated
        // with both flags false; SetAuctionData runs either way, including for 0.
        Int64 auctionID = EventDispatcher.GetParamValue<Int64>(0, objs);
        if(auctionID > 0)
        {
            subCorpAuctionPanel.UpdateLmtNum(auctionID, false, false);
        }
        subCorpAuctionPanel.SetAuctionData(auctionID);
        return null;
    }

    private object OnQueryCorpsAuctionActAuctionEvent(params object[] objs)
    {
        //竞拍相关消息
        Network.stCorpAuction dataStruct = EventDispatcher.GetParamValue<Network.stCorpAuction>(0, objs);
        // Parameters 1 and 2 are flags passed through unchanged to UpdateAuction and UpdateLmtNum.
        bool minusLmtNum = EventDispatcher.GetParamValue<bool>(1, objs);
        bool zeroLmtNum = EventDispatcher.GetParamValue<bool>(2, objs);
        if(dataStruct == null)
        {
            return null;
        }
        int dataInt = dataStruct.nData;
        // A time action whose result is "limited" forces dataInt to 0, so the auction data refresh
        // below runs even if nData was not 0.
        if (dataStruct.ucAction == (int)EFACorpsAuctionAction.corpsAuctionAction_Time && dataStruct.ucRes == (int)EFACorpsAuctionRes.corpsAuctionRes_Lmtd)
        {
            dataInt = 0;
        }
        bool getBonus = false;
        // getBonus is set only for a successful bonus action with a positive nData.
        if (dataStruct.ucAction == (int)EFACorpsAuctionAction.corpsAuctionAction_Bonus && dataStruct.ucRes == (int)EFACorpsAuctionRes.corpsAuctionRes_Success && dataStruct.nData > 0)
        {
            getBonus = true;
        }
        //界面更新
        subCorpAuctionPanel.UpdateAuction(dataStruct.n64Data, dataInt, minusLmtNum);
        // n64Data identifies the auction in all three sub-page calls.
        subCorpAuctionPanel.UpdateLmtNum(dataStruct.n64Data, minusLmtNum, zeroLmtNum, getBonus);
        if (dataInt == 0) //当剩余时间为0的时候才去刷新奖励
        {            
            subCorpAuctionPanel.SetAuctionData(dataStruct.n64Data);
        }
        return null;
    }

    private object OnCorpsAuctionBonusUpdateEvent(params object[] objs)
    {
        // A bonus update event tells the auction page to reload its bonus data.
        subCorpAuctionPanel.SetBonusData(true);
        return null;
    }
}  
