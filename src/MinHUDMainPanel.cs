/*
 * Drives the heads-up display of the dig scene. It binds its child widgets once in Awake, then
 * reacts to game-world events and button clicks to refresh player stats, open the rob, revenge and
 * bag panels, and run a timed dig progress bar. A dig starts when a dig-button event stores the
 * chosen pick type and item type, selects that button and shows the progress bar, which locks hero
 * movement. Update then advances the bar each frame and, once the configured time has elapsed,
 * hides it, broadcasts the end event and uses one item of the stored type. The countdown label's
 * active state gates digging and robbing: while it is inactive, those actions show a time-up tip
 * and any running progress is cancelled. Handlers registered in Awake are removed again in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class MinHUDMainPanel : MonoBehaviour
{
    private GameObject m_goTop;
    private GameObject m_goTopLeft;
    private GameObject m_goBottom;
    private GameObject m_goBottomLeft;
    private GameObject m_goBottomRight;
    private GameObject m_goNamePlate;
    private GameObject m_goProgress;
    private UIProgressBar uiProLoading;
    private UILabel uiLabelProValue;
    /// <summary>
    /// Seconds elapsed in the current dig progress. OnClickDigBtnEvent resets it to 0, and Update
    /// adds the frame time while the progress container is active.
    /// </summary>
    private float nowValue = 0;
    private float speed = 0.025f;

    private GameObject m_goSP;
    private GameObject m_goMP;

    private UILabel m_labelLevel;
    private UILabel m_labelPlayerName;
    private UILabel m_labelMoney;
    private UILabel m_labelEMoney;
    private UILabel m_labelSPValue;
    private UILabel m_labelMPValue;
    private UILabel m_labelPlayerFight;
    private UILabel m_labelVIPLevel;

    private UITexture m_imgPlayerFace;

    private ExButton m_btnPlayer;
    private ExButton m_btnVIP;
    private GameObject m_flagVIP;

    private ExButton m_btnHelp;

    private CTimeCountDown m_txtLeftTime;

    private MainHUDMainPanelSubJoystick m_uiSubJoystick;

    private UIChatModel m_chatModel;

    private ExButton m_btnRob;
    private ExButton m_btnRevenge;
    private GameObject m_goBtnRevengeFlag;

    private ExButton m_btnBag;
    private GameObject m_goBtnBagFlag;

    private ExButton m_btnLeave;

    /// <summary>
    /// Item type consumed once when the progress bar completes, taken from the second parameter of
    /// the dig-button event.
    /// </summary>
    private int nMinPickItemTypeID = 0;
    /// <summary>
    /// Index of the selected dig button, also sent as the payload of the progress begin and end
    /// events. It goes back to 0 only after an end event is dispatched.
    /// </summary>
    private int nMinPickType = 0;

    /// <summary>
    /// Filled in Awake from DigBtn1, DigBtn2 and DigBtn3 in that order. Other methods address index
    /// 0 as copper, 1 as silver and 2 as gold picks, so this order must match the prefab.
    /// </summary>
    private List<DigBtn> m_lstBtnDig = new List<DigBtn>();

    /// <summary>
    /// ID of the last dig panel requested from the bottom-right buttons. It is cleared when a
    /// ShowUIToScreen event reports that same ID.
    /// </summary>
    private int nUIPanelIDOpenLast = 0;

    private void Awake()
    {
        // Each lookup dereferences its result directly, so every path used here must exist in the
        // prefab hierarchy or Awake throws a NullReferenceException.
        m_goTop = transform.FindChild("MainPanel/TopContainer").gameObject;
        m_goTopLeft = transform.FindChild("MainPanel/TopLeftContainer").gameObject;
        m_goBottom = transform.FindChild("MainPanel/BottomContainer").gameObject;
        m_goBottomLeft = transform.FindChild("MainPanel/BottomLeftContainer").gameObject;
        m_goBottomRight = transform.FindChild("MainPanel/BottomRightContainer").gameObject;

        m_goProgress = transform.FindChild("MainPanel/Container").gameObject;
        uiProLoading = m_goProgress.transform.FindChild("Progress Bar").GetComponent<UIProgressBar>();
        uiLabelProValue = m_goProgress.transform.FindChild("ProValue").GetComponent<UILabel>();
        // Hides the progress bar without sending events, so no spurious end event fires at startup
        // and nMinPickType keeps its initial 0.
        SetProgressShowOrHide(false, false);

        Utils.AttachGameObjectByPath(ref m_goNamePlate, gameObject.transform, "MainPanel/NamePlatePanel", false, true);

        m_goSP = m_goTop.transform.FindChild("SP").gameObject;
        m_goMP = m_goTop.transform.FindChild("MP").gameObject;

        m_labelLevel = m_goTop.transform.FindChild("bgLine/Lev").GetComponent<UILabel>();
        m_labelPlayerName = m_goTop.transform.FindChild("bgLine/PlayerName").GetComponent<UILabel>();
        m_labelPlayerFight = m_goTop.transform.FindChild("bgLine/FightValue").GetComponent<UILabel>();
        m_labelSPValue = m_goTop.transform.FindChild("SP/Value").GetComponent<UILabel>();
        m_labelMPValue = m_goTop.transform.FindChild("MP/Value").GetComponent<UILabel>();
        m_labelMoney = m_goTop.transform.FindChild("Money/Value").GetComponent<UILabel>();
        m_labelEMoney = m_goTop.transform.FindChild("EMoney/Value").GetComponent<UILabel>();

        ExButton btnSPAdd = m_goTop.transform.FindChild("SP/BtnAdd").GetComponent<ExButton>();
        btnSPAdd.onClick.Add(new EventDelegate(OnBtnSPAddClick));

        ExButton btnMPAdd = m_goTop.transform.FindChild("MP/BtnAdd").GetComponent<ExButton>();
        btnMPAdd.onClick.Add(new EventDelegate(OnBtnMPAddClick));

        ExButton btnMoneyAdd = m_goTop.transform.FindChild("Money/BtnAdd").GetComponent<ExButton>();
        btnMoneyAdd.onClick.Add(new EventDelegate(OnBtnMoneyAddClick));

        ExButton btnEMoneyAdd = m_goTop.transform.FindChild("EMoney/BtnAdd").GetComponent<ExButton>();
        btnEMoneyAdd.onClick.Add(new EventDelegate(OnBtnEMoneyAddClick));

        m_btnPlayer = m_goTop.transform.FindChild("Buttons/btnPlayer").GetComponent<ExButton>();
        m_btnPlayer.onClick.Add(new EventDelegate(OnBtnPlayerClick));

        m_btnVIP = m_goTop.transform.FindChild("Buttons/btnVIP").GetComponent<ExButton>();
        m_flagVIP = m_goTop.transform.FindChild("Buttons/btnVIP/flag").gameObject;
        // The VIP dot starts hidden until CheckVipFlag decides, and the whole VIP button is hidden
        // when the config locks VIP.
        m_flagVIP.SetActive(false);
        m_btnVIP.gameObject.SetActive(!CConfig.Config.isLockedVIP);
        m_btnVIP.onClick.Add(new EventDelegate(OnBtnVIPClick));
        m_labelVIPLevel = m_btnVIP.transform.FindChild("value").GetComponent<UILabel>();
        m_imgPlayerFace = m_btnPlayer.transform.FindChild("iconFace").GetComponent<UITexture>();

        GameObject money = m_goTop.transform.FindChild("Tips/tipMoney").gameObject;
        // Assigning onClick replaces any handler already on the listener, unlike the ExButton
        // lists above, which are appended to.
        UIEventListener.Get(money).onClick = OnMoneyTipClick;
        GameObject eMoney = m_goTop.transform.FindChild("Tips/tipEMoney").gameObject;
        UIEventListener.Get(eMoney).onClick = OnEMoneyTipClick;
        GameObject strength = m_goTop.transform.FindChild("Tips/tipStrength").gameObject;
        UIEventListener.Get(strength).onClick = OnStrengthTipClick;

        m_btnHelp = m_goTopLeft.transform.FindChild("btnHelp").GetComponent<ExButton>();
        m_btnHelp.onClick.Add(new EventDelegate(OnBtnHelpClick));
        m_txtLeftTime = m_goTopLeft.transform.FindChild("LabelTime").GetComponent<CTimeCountDown>();

        m_uiSubJoystick = m_goBottomLeft.transform.FindChild("Joystick").GetComponent<MainHUDMainPanelSubJoystick>();
        m_chatModel = m_goBottomLeft.transform.FindChild("UIChatModel").GetComponent<UIChatModel>();

        m_btnRob = m_goBottomRight.transform.FindChild("btnRob").GetComponent<ExButton>();
        m_btnRob.onClick.Add(new EventDelegate(OnBtnRobClick));

        m_btnRevenge = m_goBottomRight.transform.FindChild("btnRevenge").GetComponent<ExButton>();
        m_btnRevenge.onClick.Add(new EventDelegate(OnBtnRevengeClick));
        m_goBtnRevengeFlag = m_btnRevenge.transform.FindChild("dot").gameObject;
        // Both dots start hidden. The revenge dot is lit by ActMinAttackEd, and the bag dot by a
        // non-empty award sync or by ShowScreen when the attack-success flag is set.
        Utils.SetActiveSafety(m_goBtnRevengeFlag, false);

        m_btnBag = m_goBottomRight.transform.FindChild("btnBag").GetComponent<ExButton>();
        m_btnBag.onClick.Add(new EventDelegate(OnBtnBagClick));
        m_goBtnBagFlag = m_btnBag.transform.FindChild("dot").gameObject;
        Utils.SetActiveSafety(m_goBtnBagFlag, false);

        m_btnLeave = m_goBottomRight.transform.FindChild("BtnLeave").GetComponent<ExButton>();
        m_btnLeave.onClick.Add(new EventDelegate(OnBtnLeaveClick));

        // Runs for i = 1, 2, 3, so the children are DigBtn1 to DigBtn3. A child without a DigBtn
        // component is skipped, which would shift the later buttons to lower indexes.
        for (int i = 1; i < 4; i++)
        {
            DigBtn btnDig = m_goBottom.transform.FindChild("DigBtn" + i).GetComponent<DigBtn>();
            if (btnDig != null)
            {
                m_lstBtnDig.Add(btnDig);
            }
        }

        // Every name and handler pair registered here has a matching UnRegist in OnDestroy. Adding
        // an event means adding it in both places, or the dispatcher keeps calling a destroyed
        // panel.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("PreLoadUICompleteDone", OnPreLoadUICompleteDone);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("strShowMinHUDMainPanel", OnShowHUDPanelEvent);
        EventDispatcher.GameWorld.Regist("strHideMinHUDMainPanel", OnHiddenHUDPanelEvent);
        EventDispatcher.GameWorld.Regist("strMainHUDMainPanelHideSocialStageDisaplay", OnHideSocialStageDisaplay);
        EventDispatcher.GameWorld.Regist("strMainHUDMainPanelShowSocialStageDisaplay", OnShowSocialStageDisaplay);
        EventDispatcher.GameWorld.Regist("playerInfoAttribChange", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.Regist("strGetRoleForce", OnUpdateRoleForceEvent);
        EventDispatcher.GameWorld.Regist("strSocialRoleClick", OnSocialRoleClick);
        EventDispatcher.GameWorld.Regist("strDigClickDigBtn", OnClickDigBtnEvent);
        EventDispatcher.GameWorld.Regist("strDigRobCDTime", OnDigRobCDTimeEvent);
        EventDispatcher.GameWorld.Regist("BuyShopItem", OnShopBuySuccess);
        EventDispatcher.GameWorld.Regist("strSocialMoveUnreachable", OnEventSocialMoveUnreachable);

        // The defense and attack battle events share one handler and show the same tip.
        EventDispatcher.GameWorld.Regist("ActMinAttackBattleingDefense", OnMinDefenseBattleing);
        EventDispatcher.GameWorld.Regist("ActMinAttackBattleingAttack", OnMinDefenseBattleing);
        EventDispatcher.GameWorld.Regist("ActMinAttackNoInMap", OnMinNoInMapEvent);
        EventDispatcher.GameWorld.Regist("ActMinAttackNoPassiveTimes", OnMinAttackNoPassiveTimesEvent);
        EventDispatcher.GameWorld.Regist("ActMinAttackNoItemType", OnMinAttackNoItemTypeEvent);
        EventDispatcher.GameWorld.Regist("ActMinDigSuccessRefreshPick", OnMinPickRefreshEvent);
        EventDispatcher.GameWorld.Regist("ActMinAttackEd", OnMinAttackEdEvent);
        EventDispatcher.GameWorld.Regist("backAwardPrizeSync", OnBackRoomAwardPraizeSync);
    }

    void OnDestroy()
    {
        // Mirrors the registrations in Awake one for one, with the same handler instances.
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("PreLoadUICompleteDone", OnPreLoadUICompleteDone);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("strShowMinHUDMainPanel", OnShowHUDPanelEvent);
        EventDispatcher.GameWorld.UnRegist("strHideMinHUDMainPanel", OnHiddenHUDPanelEvent);
        EventDispatcher.GameWorld.UnRegist("strMainHUDMainPanelHideSocialStageDisaplay", OnHideSocialStageDisaplay);
        EventDispatcher.GameWorld.UnRegist("strMainHUDMainPanelShowSocialStageDisaplay", OnShowSocialStageDisaplay);
        EventDispatcher.GameWorld.UnRegist("playerInfoAttribChange", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.UnRegist("strGetRoleForce", OnUpdateRoleForceEvent);
        EventDispatcher.GameWorld.UnRegist("strSocialRoleClick", OnSocialRoleClick);
        EventDispatcher.GameWorld.UnRegist("strDigClickDigBtn", OnClickDigBtnEvent);
        EventDispatcher.GameWorld.UnRegist("strDigRobCDTime", OnDigRobCDTimeEvent);
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", OnShopBuySuccess);
        EventDispatcher.GameWorld.UnRegist("strSocialMoveUnreachable", OnEventSocialMoveUnreachable);

        EventDispatcher.GameWorld.UnRegist("ActMinAttackBattleingDefense", OnMinDefenseBattleing);
        EventDispatcher.GameWorld.UnRegist("ActMinAttackBattleingAttack", OnMinDefenseBattleing);
        EventDispatcher.GameWorld.UnRegist("ActMinAttackNoInMap", OnMinNoInMapEvent);
        EventDispatcher.GameWorld.UnRegist("ActMinAttackNoPassiveTimes", OnMinAttackNoPassiveTimesEvent);
        EventDispatcher.GameWorld.UnRegist("ActMinAttackNoItemType", OnMinAttackNoItemTypeEvent);
        EventDispatcher.GameWorld.UnRegist("ActMinDigSuccessRefreshPick", OnMinPickRefreshEvent);
        EventDispatcher.GameWorld.UnRegist("ActMinAttackEd", OnMinAttackEdEvent);
        EventDispatcher.GameWorld.UnRegist("backAwardPrizeSync", OnBackRoomAwardPraizeSync);
    }

    void OnDisabel()
    {
        nUIPanelIDOpenLast = 0;
    }

    /// <summary>
    /// A panel ID of 0 is ignored, so a failed or suppressed open leaves the earlier record in
    /// place.
    /// </summary>
    private void RecordOpenLastPanelID(int nUIPanelID)
    {
        if (0 == nUIPanelID)
        {
            return;
        }

        nUIPanelIDOpenLast = nUIPanelID;
    }

    void Update()
    {
        // The dig progress advances only while the countdown label is active. The second block
        // below handles the case where it is not.
        if (m_txtLeftTime.gameObject.activeSelf)
        {
            if (m_goProgress.activeSelf)
            {
                // Example: with nMinCountTime = 4, after 1 s nowValue is 1, fValue is 0.25 and the
                // label gets 25. A value of 0 or less completes on the first frame.
                nowValue += Time.deltaTime;
                if (nowValue < CConfig.Config.nMinCountTime)
                {
                    float fValue = nowValue / CConfig.Config.nMinCountTime;
                    uiProLoading.value = fValue;
                    // The percent is truncated by the int cast, so 0.999 shows 99 rather than
                    // rounding up to 100.
                    uiLabelProValue.text = "" + CConfig.CString.FormatStr("action_task_collect_tips", (int)(fValue * 100));
                }
                else
                {
                    // Completion hides the bar and sends the end event before the item is used.
                    // The end event still carries nMinPickType, because it is reset to 0 only
                    // after dispatch.
                    SetProgressShowOrHide(false, true);
                    // Only the first inventory entry of the stored type is used, once. If none is
                    // found, the dig ends without using anything.
                    CItemUnitData itemData = CData.item.GetFirstItemByItemTypeID(nMinPickItemTypeID);
                    if (null != itemData)
                    {
                        CData.item.UseItem(0, itemData.nItemID, 1);
                    }
                }
            }
        }

        if (!m_txtLeftTime.gameObject.activeSelf)
        {
            // When time runs out mid-dig, the bar is hidden with the end event but no item is
            // used.
            if (m_goProgress.activeSelf)
            {
                SetProgressShowOrHide(false, true);
            }
        }
    }

    public void ShowScreen()
    {
        // ShowScreen is reached from both OnShowUIEvent and OnShowHUDPanelEvent. It activates the
        // panel and then refreshes every displayed value.
        CGameApp.singleton.OptimizeMemory(false);

        if (gameObject.transform.localPosition != Vector3.zero)
        {
            gameObject.transform.localPosition = Vector3.zero;
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        UpdateBaseInfo();
        m_chatModel.UpdateChatInfo();
        OnShowScreenDone();
        SetCountDownTime();
        // Rebuilds the dig-button counts from inventory and clears any selection.
        SetBottomDigBtn(false);

        // Re-lights the bag dot while the success flag is still set. OnBtnBagClick clears both the
        // dot and the flag.
        if(CData.social.isMinAttackSuccess)
        {
            Utils.SetActiveSafety(m_goBtnBagFlag, true);
        }
    }

    private void OnShowScreenDone()
    {
        Singleton<CSceneManager>.singleton.PlayCurSceneMusic();

        UpdateFlag();
    }

    private void SetCountDownTime()
    {       
        // The remaining dig time from social data is handed to the countdown label, whose active
        // state is what the dig and rob gates check.
        int nTime = CData.social.GetMinLeftTimes();
        m_txtLeftTime.SetValue(nTime);
    }

    private object OnEventSocialMoveUnreachable(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("str_map_event_move_unreachable");
        return null;
    }

    private object OnClickDigBtnEvent(params object[] objs)
    {
        // Digging is refused with a tip while the countdown label is inactive.
        if (!m_txtLeftTime.gameObject.activeSelf)
        {
            CUIPanelContral.ShowTipByKey("MinTimeIsUp");
            return null;
        }

        // Parameter 0 is used as the button index to select and as the progress event payload.
        // Parameter 1 is the item type consumed on completion.
        nMinPickType = EventDispatcher.GetParamValue<int>(0, objs);
        nMinPickItemTypeID = EventDispatcher.GetParamValue<int>(1, objs);
        SetBottomDigBtn(true, nMinPickType);

        // Elapsed time is reset before the bar is shown, so Update always starts from 0.
        nowValue = 0;
        SetProgressShowOrHide(true, true);

        return null;
    }

    private object OnShopBuySuccess(params object[] objs)
    {
        // Adds purchased picks to the local button counts without rereading inventory. Shop items
        // of any other type leave the buttons unchanged.
        Network.stShopItemOpt data = EventDispatcher.GetParamValue<Network.stShopItemOpt>(0, objs);
        CShopItemUnitConfig shopConfig = CConfig.ShopItem.GetShopItemByID(data.nShopItemID);
        if(null != shopConfig)
        {
            // Example: a shop entry with nAmount 5 bought 3 times adds 15 to the matching button.
            int nAddNum = shopConfig.nAmount * data.nBuyTimes;
            if(CItemTypeConfig.ITEM_MIN_PICK_COPPER == shopConfig.nItemTypeID)
            {
                m_lstBtnDig[0].nNum += nAddNum;
            }
            else if(CItemTypeConfig.ITEM_MIN_PICK_SILVER == shopConfig.nItemTypeID)
            {
                m_lstBtnDig[1].nNum += nAddNum;
            }
            else if(CItemTypeConfig.ITEM_MIN_PICK_GOLD == shopConfig.nItemTypeID)
            {
                m_lstBtnDig[2].nNum += nAddNum;
            }
        }

        return null;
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

    private void OnMoneyTipClick(GameObject go)
    {
        // Each tip opens at the tapped widget's local position shifted by a shared offset. The
        // first argument picks which tip is shown.
        Vector3 pos = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;
        CUIPanelContral.ShowSimpleTipPanel(3, pos);
    }

    private void OnEMoneyTipClick(GameObject go)
    {
        Vector3 pos = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;
        CUIPanelContral.ShowSimpleTipPanel(4, pos);
    }

    private void OnStrengthTipClick(GameObject go)
    {
        Vector3 pos = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;
        // Strength tip 2 is used in the world HUD model and tip 1 in any other HUD model.
        if (CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD == Singleton<CSceneManager>.singleton.GetHUDModelType())
        {
            CUIPanelContral.ShowSimpleTipPanel(2, pos);
        }
        else
        {
            CUIPanelContral.ShowSimpleTipPanel(1, pos);
        }
    }

    private void OnBtnRobClick()
    {
        // Robbing is gated on the countdown label, like digging.
        if (!m_txtLeftTime.gameObject.activeSelf)
        {
            CUIPanelContral.ShowTipByKey("MinTimeIsUp");
            return;
        }

        // Records the panel ID returned by the open call, so a 0 result leaves the record
        // unchanged.
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_MIN_ROB_PANEL));
    }

    private void OnBtnRevengeClick()
    {
        // The revenge dot is cleared as soon as the button is pressed, before the panel opens.
        Utils.SetActiveSafety(m_goBtnRevengeFlag, false);

        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_MIN_REVENGE_PANEL));
    }

    private void OnBtnBagClick()
    {
        Utils.SetActiveSafety(m_goBtnBagFlag, false);
        // Clearing the data flag as well stops ShowScreen from re-lighting the dot on the next
        // show.
        CData.social.isMinAttackSuccess = false;

        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_MIN_BAG_PANEL));
    }

    private void OnBtnLeaveClick()
    {
        // Nothing happens when there is no hero map player.
        CMapPlayerUnitData player = CData.social.GetHeroMapPlayer();
        if (null == player)
        {
            return;
        }

        CMapUnitConfig currMapConfig = CConfig.Map.GetData(CData.social.GetCurrentMapID());
        // Leaving only does something when the current map's config exists and its type is 2. The
        // hero then enters the default world map using the map's first link ID, narrowed to short.
        if (null != currMapConfig && 2 == currMapConfig.nType)
        {
            CData.social.EnterMap(CSocialData.DEFAULT_WORLD_MAP_ID, (short)currMapConfig.nLinkID1);
        }
    }

    //点击帮助
    private void OnBtnHelpClick()
    {
        CUIPanelContral.ShowHelpPanel(1015);
    }

    #region comfun

    /// <summary>
    /// toggleButton按钮点击 更改选中状态 
    /// </summary>
    /// <param name="isClick">按钮初始化设置为false</param>
    /// <param name="nIndex">按钮被点击</param>
    private void SetBottomDigBtn(bool isClick = true, int nIndex = 0)
    { 
        // Click mode only changes which button is selected. Init mode resets the counts and
        // reloads them from inventory.
        if(isClick) //按钮点击
        {
            for (int i = 0; i < m_lstBtnDig.Count; i++)
            {
                // Exactly one button is selected when nIndex is within range; an out-of-range
                // index leaves none selected.
                m_lstBtnDig[i].select = (i == nIndex);
            }
        }
        else       //按钮初始化状态
        {
            // Counts are zeroed first, so a pick type missing from inventory shows 0 instead of a
            // stale value.
            for (int i = 0; i < m_lstBtnDig.Count; i++)
            {
                m_lstBtnDig[i].nNum = 0;
                m_lstBtnDig[i].btnFlagIndex = i;
                m_lstBtnDig[i].select = false;
            }

            // Sorted by descending item type ID before the counts are assigned.
            List<CItemUnitData> lstMinPicks = CData.item.GetAllMinPickItems();
            lstMinPicks.Sort(SortMinPickByItemTypeID);
            
            //这里就不用循环了，如果采集按钮个数 or itemTypeID的值改变了，就需要循环了
            for (int i = 0; i < lstMinPicks.Count; i++)
            {
                // Each pick type writes to a fixed index: copper to 0, silver to 1 and gold to 2.
                // Other item types are ignored.
                if (CItemTypeConfig.ITEM_MIN_PICK_COPPER == lstMinPicks[i].nItemTypeID)
                {
                    if (null != m_lstBtnDig[0])
                        m_lstBtnDig[0].nNum = lstMinPicks[i].nAmount;
                }
                else if (CItemTypeConfig.ITEM_MIN_PICK_SILVER == lstMinPicks[i].nItemTypeID)
                {
                    if (null != m_lstBtnDig[1])
                        m_lstBtnDig[1].nNum =lstMinPicks[i].nAmount;
                }
                else if (CItemTypeConfig.ITEM_MIN_PICK_GOLD == lstMinPicks[i].nItemTypeID)
                {
                    if (null != m_lstBtnDig[2])
                        m_lstBtnDig[2].nNum = lstMinPicks[i].nAmount;
                }
            }
        }
    }

    int SortMinPickByItemTypeID(CItemUnitData a, CItemUnitData b)
    {
        // Comparer for descending order: type IDs 3, 1, 2 sort to 3, 2, 1.
        if (a.nItemTypeID > b.nItemTypeID)
        {
            return -1;
        }

        if (a.nItemTypeID < b.nItemTypeID)
        {
            return 1;
        }

        return 0;
    }
    #endregion


    #region DigMainHUD

    private object OnMinDefenseBattleing(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("MinAttackDefenseBattleing");

        return null;
    }

    private object OnMinNoInMapEvent(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("MinNoInMap");

        return null;
    }

    private object OnMinAttackNoPassiveTimesEvent(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("MinNoPassiveTimes");

        return null;
    }

    private object OnMinAttackNoItemTypeEvent(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("MinNoItemType");

        return null;
    }

    private object OnMinPickRefreshEvent(params object[] objs)
    {
        // After a successful dig the pick counts are rebuilt from inventory, which also clears the
        // selected button.
        SetBottomDigBtn(false);

        return null;
    }

    private object OnBackRoomAwardPraizeSync(params object[] objs)
    {
        // An empty prize list shows a no-item tip and leaves the bag dot unchanged.
        Network.stAwardPrize msg = EventDispatcher.GetParamValue<Network.stAwardPrize>(0, objs);
        if(0 == msg.lstAwardPrize.Count)
        {
            CUIPanelContral.ShowTipByKey("MinDigSuccessNoItem");
            return null;
        }

        Utils.SetActiveSafety(m_goBtnBagFlag, true);
        string tip = string.Empty;
        string split = CConfig.CString.FormatStr("roleFatePanelActiveSplit");
        for (int i = 0; i < msg.lstAwardPrize.Count; i++)
        {
            CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(msg.lstAwardPrize[i].nPrizeType);
            if(null != itemConfig)
            {
                // Joins prize names with the configured separator after every name except the last
                // index. Example: A, B, C gives "A<sep>B<sep>C". A prize type without config adds
                // nothing.
                tip += i == msg.lstAwardPrize.Count - 1 ? itemConfig.strName : (itemConfig.strName + split);
            }
        }

        CUIPanelContral.ShowTipByKey("MinGetSomething", tip);
        return null;
    }

    private object OnMinAttackEdEvent(params object[] objs)
    {
        // Lights the revenge dot. OnBtnRevengeClick clears it.
        Utils.SetActiveSafety(m_goBtnRevengeFlag, true);

        return null;
    }

    private object OnDigRobCDTimeEvent(params object[] objs)
    {
        // Cancels any running countdown chain before storing the new value, so two once-per-second
        // chains never decrement the same counter.
        CancelInvoke("SetMinRobPanelRefreshCDTime");
        CData.social.nRefreshLeftCDTime = EventDispatcher.GetParamValue<int>(0, objs);
        SetMinRobPanelRefreshCDTime();

        return null;
    }

    #endregion

    #region InterfaceEvent

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // Reacts only to this panel's own load. It refreshes the labels, applies the HUD model and
        // queries the dig player info.
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIPanelID == CUIIDDefine.UI_MIN_HUD_MAIN_PANEL_ID)
        {
            UpdateBaseInfo();
            UpdateHUDModel();

            CData.social.QueryMinPlayerInfo();
        }

        return null;
    }

    private object OnShowUIEvent(params object[] objs)
    {
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIPanelID == CUIIDDefine.UI_MIN_HUD_MAIN_PANEL_ID)
        {
            //防止以前MainPanel里面的MiniMapPanel的子物体，dis掉了之后，出现位置偏移
            m_goTop.GetComponent<UIWidget>().UpdateAnchors();
            m_goBottom.GetComponent<UIWidget>().UpdateAnchors();
            m_goBottomLeft.GetComponent<UIWidget>().UpdateAnchors();
            m_goBottomRight.GetComponent<UIWidget>().UpdateAnchors();

            ShowScreen();
        }

        // A shown panel matching the recorded dig panel clears the record, whatever panel this
        // event was for.
        if (nUIPanelID == nUIPanelIDOpenLast)
        {
            nUIPanelIDOpenLast = 0;
        }

        return null;
    }

    private object OnShowHUDPanelEvent(params object[] objs)
    {
        // Anchors are refreshed before ShowScreen runs, as OnShowUIEvent does for its containers.
        CUIManager.singleton.UpdateAnchors(gameObject);
        ShowScreen();

        return null;
    }

    private object OnHiddenHUDPanelEvent(params object[] objs)
    {
        gameObject.SetActive(false);

        return null;
    }

    private object OnHideSocialStageDisaplay(params object[] objs)
    {
        HideSocialStageDisaplay();
        return null;
    }

    private object OnShowSocialStageDisaplay(params object[] objs)
    {
        ShowSocialStageDisaplay();

        return null;
    }

    private object OnPreLoadUICompleteDone(params object[] objs)
    {
        // Once one of the three dig panels finishes preloading, it is shown. Other panel IDs are
        // ignored.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_MIN_BAG_PANEL)
        {
            ShowDigBagPanel();
        }
        else if (nPanelID == CUIIDDefine.UI_MIN_REVENGE_PANEL)
        {
            ShowDigRevengePanel();
        }
        else if (nPanelID == CUIIDDefine.UI_MIN_ROB_PANEL)
        {
            ShowDigRobPanel();
        }

        return null;
    }

    private object OnSocialRoleClick(params object[] objs)
    {
        long roleId = EventDispatcher.GetParamValue<long>(0, objs);

        // Clicks on the player's own role open nothing.
        if (roleId == CData.playerInfo.nAccountID)
            return null;

        // A role ID that the stage cannot resolve opens no operation panel.
        CSocialRole role = CSocialStage.singleton.GetRole(roleId);
        if (null != role)
        {
            CUIPanelContral.ShowPlayerOperaPanel(roleId, role.roleName, CommonDefine.PLAYER_OPERA_TYPE.PLAYER_OPERA_TYPE_WORLD);
        }

        return null;
    }

    private object OnUpdateBaseDataEvent(params object[] objs)
    {
        UpdateBaseInfo();
        return null;
    }

    private object OnUpdateRoleForceEvent(params object[] objs)
    {
        // Updates only the force label, unlike the full refresh done by UpdateBaseInfo.
        m_labelPlayerFight.text = CData.role.saveTotalForce.ToString();
        return null;
    }

    private void ShowDigBagPanel()
    {
        CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_MIN_BAG_PANEL);
    }
    private void ShowDigRevengePanel()
    {
        CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_MIN_REVENGE_PANEL);
    }
    private void ShowDigRobPanel()
    {
        CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_MIN_ROB_PANEL);
    }

    #endregion
    private void UpdateBaseInfo()
    {
        // Fills every top-bar label from player data on each call. Money values go through
        // Utils.NumberToString.
        m_labelLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", CData.playerInfo.nLev.ToString());
        m_labelMoney.text = Utils.NumberToString(CData.playerInfo.nMoney);
        m_labelEMoney.text = Utils.NumberToString(CData.playerInfo.nEMoney);
        m_labelVIPLevel.text = CData.playerInfo.nVip.ToString();
        m_labelPlayerFight.text = CData.role.saveTotalForce.ToString();

        // Values are built as floats, so 30 strength with a limit of 100 shows "30/100".
        float spCurrVal = CData.playerInfo.nStrength * 1.0f;
        float spTotalVal = CConfig.Config.strengthBaseLimit * 1.0f;
        m_labelSPValue.text = spCurrVal + "/" + spTotalVal;

        float mpCurrVal = CData.playerInfo.nProactivePoint * 1.0f;
        float mpTotalVal = CConfig.Config.proactiveBaseLimit * 1.0f;
        m_labelMPValue.text = mpCurrVal + "/" + mpTotalVal;

        // Name and face are shown only once the newbie guide's name step reports true. Otherwise
        // both are cleared.
        if (CNewbieGuideManager.singleton.IsNewbieGuideChooseName())
        {
            m_labelPlayerName.text = CData.playerInfo.strPlayerName;
            CResManager.singleton.LoadRoleFaceUIRes(m_imgPlayerFace, CData.playerInfo.nFace);
        }
        else
        {
            m_labelPlayerName.text = string.Empty;
            m_imgPlayerFace.mainTexture = null;
        }

        //属性界面显示与 战力自动重新计算 需冲突

        UpdateFlag();

        // The force recompute is skipped while the role info panel is visible.
        if (!CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_ROLE_INFO_PANEL_ID))
        {
            UpdateForce();
        }
    }

    private void HiddenPanel()
    {
        Utils.SetActiveSafety(gameObject, false);
    }

    private void UpdateHUDModel()
    {
        // Shows the joystick, strength bar and name plate, hides the MP bar, asks to receive
        // big-world messages, then resets the social camera.
        Utils.SetActiveSafety<MainHUDMainPanelSubJoystick>(m_uiSubJoystick, true);
        Utils.SetActiveSafety(m_goSP, true);
        Utils.SetActiveSafety(m_goMP, false);
        Utils.SetActiveSafety(m_goNamePlate, true);

        CData.social.QuerySyncRecvBigWorldMsg(true);
        ShowSocialStageDisaplay();
    }

    private void HideSocialStageDisaplay()
    {
        // Each step is null-guarded, so hiding works even when no stage or controlled role exists.
        if (null != CSocialStage.singleton)
        {
            CSocialStage.singleton.HideSocialStageDisaplay();
        }

        if (null != CSocialRole.controlRole)
        {
            // The controlled role is forced to stop and stand when the stage display is hidden.
            CSocialRole.controlRole.ConstraintStopToStand();
        }
    }

    private void ShowSocialStageDisaplay()
    {
        if (null != CSocialStage.singleton)
        {
            // Showing the stage display only resets the social camera.
            CSocialStage.singleton.ResetSocialCamera();
        }
    }

    private void UpdateFlag()
    {
        CheckVipFlag();
    }

    private void CheckVipFlag()
    {
        //比如每个月有5天的vip礼遇，但是只有2天领取了，剩下3天还可以领取,需要有标记
        bool isFlag = CData.playerInfo.IsHasVIPReward() || CData.playerInfo.CanBuyGift();
        m_flagVIP.SetActive(isFlag);
    }

    private void UpdateForce()
    {
        // Debounces force updates: repeated calls within 0.5 s leave a single scheduled
        // SendForceChange call. Nothing is scheduled while the fast-equip flag is set.
        if (!CGlobalData.isFastEquipAction)
        {
            CancelInvoke("SendForceChange");
            Invoke("SendForceChange", 0.5f);
        }
    }
	
    /// <summary>
    /// Decrements the shared cooldown once per second through re-invocation until it reaches 0. A
    /// new OnDigRobCDTimeEvent cancels a running chain before starting its own, so only one chain
    /// runs at a time.
    /// </summary>
    private void SetMinRobPanelRefreshCDTime()
    {
        // Example: starting at 3, the value becomes 2, 1 and then 0 over about three seconds,
        // after which the else branch stops the chain.
        if(CData.social.nRefreshLeftCDTime > 0)
        {
            CData.social.nRefreshLeftCDTime--;
            Invoke("SetMinRobPanelRefreshCDTime", 1);
        }
        else
        {
            CancelInvoke("SetMinRobPanelRefreshCDTime");
        }
    }

    private void SetProgressShowOrHide(bool isShow = false, bool isSendEvent = false)
    {
        if (isShow)
        {
            // Showing stops and locks the controlled role so it cannot move during the dig.
            Utils.SetActiveSafety(m_goProgress, true);
            if (null != CSocialRole.controlRole)
            {
                CSocialRole.controlRole.StopToStand();
                CSocialRole.controlRole.SetLockMove(true);
            }
            //开始进度条
            if (isSendEvent)
            {
                EventDispatcher.GameWorld.DispatchEvent("strMinProgressBegin", nMinPickType);
            }
        }
        else
        {
            if (null != CSocialRole.controlRole)
            {
                // Movement is unlocked before the container is hidden, and that unlock also runs
                // on the silent hide in Awake.
                CSocialRole.controlRole.SetLockMove(false);
            }
            Utils.SetActiveSafety(m_goProgress, false);

            //进度条结束
            if (isSendEvent)
            {
                // The end event carries the pick type before it is reset to 0. A silent hide keeps
                // the current value.
                EventDispatcher.GameWorld.DispatchEvent("strMinProgressEnd", nMinPickType);
                nMinPickType = 0;
            }
        }
    }
}
