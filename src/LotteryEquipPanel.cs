/*
 * Runs the equipment lottery main panel: when its UI finishes loading it fills in the single-draw
 * state, the fragment count, the drop preview icons and the ten-draw price and discount. A click
 * goes through OnClickOneReady or OnClickTenReady, which check the busy flag, any open result view
 * and the player's currency. It then calls LotteryOne or LotteryTen, which hide the main view,
 * start an 8-second timeout and send the request 2 seconds later. The "luckyDrawOpt" event brings
 * the result back, clears the timeout, re-enables drawing and opens the one-item or ten-item
 * result view. Those views send "again" or "ShowLotteryEquipMain" events back here, and Update
 * restores the main view if the timeout runs out first.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryEquipPanel : MonoBehaviour
{
    /// <summary>
    /// Seconds the timeout runs once a draw starts; if OnLuckyDraw does not clear it first, Update
    /// shows the main view again and unlocks drawing.
    /// </summary>
    private const int LOTTERY_TIME_OUT_SECOND = 8;
    /// <summary>
    /// Number of drop preview icons, found as UIItemIcon0 to UIItemIcon4 under Main/Drop;
    /// OnLoadUIComplete hides any that the config list does not fill.
    /// </summary>
    private const int MAX_DROP_COUNT = 5;
    private GameObject m_goMain;//整个主界面
    private GameObject m_goMainOneFree;//单抽免费背景
    private GameObject m_goMainOneNoFree;//单抽收费背景
    private UILabel m_labelMainOnePrice;//单抽价钱
    private UILabel m_labelMainOneFreeTime;//单抽免费剩余时间
    private UILabel m_labelMainTenPrice;//抽10次价钱

    private GameObject m_goExchange;//抽卡券
    private UILabel m_labelEquipFragmentAmount;//碎片数量

    private LotteryEquipPanelOne m_scriptLotteryOne;
    private LotteryEquipPanelTen m_scriptLotteryTen;
    private UILabel m_labelLeftTime;
    private List<ItemIconObject> m_listMayDrop = new List<ItemIconObject>();

    private GameObject m_goLotteryEffect;//装备抽奖的特效
    private CTimer m_timerTimeOut = new CTimer();
    /// <summary>
    /// Busy flag, cleared just before a draw starts and set back when a result arrives, when the
    /// timeout fires or when an "again" event retries; both click paths return early while it is
    /// false.
    /// </summary>
    private bool m_bCanLottery = true;//判断是否可以抽奖
    private GameObject m_goUseItem;
    private UITexture m_iconUseItem;
    private GameObject m_goVipFree;
    private UILabel m_labVipFreeTime;
    private UILabel m_labUseItemProcess;
    private GameObject m_btnExtreme;

    private ExButton m_btnPlus;

    private UILabel m_tenDesc;
    //装备折扣
    private GameObject m_goDiscount;
    private UILabel m_labelDiscount;
    private UILabel m_labelTimeLeft;
    private UILabel m_labelDiscountPrice;

    /// <summary>
    /// Discounted ten-draw price taken from the activity config, or 0 when there is no discount;
    /// OnClickTenReady checks the balance against this value instead of the full cost whenever it
    /// is above 0.
    /// </summary>
    private int m_disPrice;

    /// <summary>
    /// Caches every widget by a fixed child path, so a renamed prefab node makes FindChild return
    /// null and the following .gameObject or GetComponent call throws; it also wires clicks and
    /// registers the global events.
    /// </summary>
    void Awake()
    {
        m_goMain = transform.FindChild("Main").gameObject;
        m_goMainOneFree = m_goMain.transform.FindChild("One/Free").gameObject;
        m_goMainOneNoFree = m_goMain.transform.FindChild("One/NoFree").gameObject;
        m_labelMainOnePrice = m_goMain.transform.FindChild("One/NoFree/PriceLabel").GetComponent<UILabel>();
        m_labelMainOneFreeTime = m_goMain.transform.FindChild("One/NoFree/TimeLabel").GetComponent<UILabel>();

        m_labelMainTenPrice = m_goMain.transform.FindChild("Ten/PriceLabel").GetComponent<UILabel>();
        m_goExchange = m_goMain.transform.FindChild("Exchange").gameObject;
        m_labelEquipFragmentAmount = m_goMain.transform.FindChild("Exchange/GeneralFragmentAmountLabel").GetComponent<UILabel>();
        m_scriptLotteryOne = transform.FindChild("One").GetComponent<LotteryEquipPanelOne>();
        m_scriptLotteryTen = transform.FindChild("Ten").GetComponent<LotteryEquipPanelTen>();
        m_tenDesc = transform.FindChild("Main/Ten/Desc").GetComponent<UILabel>();

        m_labelLeftTime = m_goMain.transform.FindChild("LeftTimeLabel").GetComponent<UILabel>();
        Transform tfDrop = m_goMain.transform.FindChild("Drop");
        // Icons are looked up by index suffix, so the prefab must contain exactly these names for
        // every index below MAX_DROP_COUNT.
        for (int i = 0; i < MAX_DROP_COUNT; i++)
        {
            m_listMayDrop.Add(tfDrop.FindChild("UIItemIcon" + i.ToString()).GetComponent<ItemIconObject>());
        }

        m_goLotteryEffect = transform.FindChild("UI_ChouWuPin").gameObject;
        m_goUseItem = transform.FindChild("Main/One/UseItem").gameObject;
        m_labUseItemProcess = m_goUseItem.transform.FindChild("ProcessLabel").GetComponent<UILabel>();        
        m_iconUseItem = m_goUseItem.transform.FindChild("ItemTexture").GetComponent<UITexture>();
        m_goVipFree = transform.FindChild("Main/One/VipFree").gameObject;
        m_labVipFreeTime = m_goVipFree.transform.FindChild("VipFreeTimeLabel").GetComponent<UILabel>();

        //if 消耗品未解锁
        if (CConfig.FunOpen.IsLocked(4021))
        {
            m_goExchange.SetActive(false);
        }
        else
        {
            m_goExchange.SetActive(true);
        }

        //10抽打折
        m_goDiscount = m_goMain.transform.FindChild("Ten/DiscountSprite").gameObject;
        m_labelDiscount = m_goDiscount.transform.FindChild("DiscountLabel").GetComponent<UILabel>();
        m_labelTimeLeft = m_goDiscount.transform.FindChild("TimeLabel").GetComponent<UILabel>();
        m_labelDiscountPrice = m_goDiscount.transform.FindChild("DiscountPriceLabel").GetComponent<UILabel>();


        UIEventListener.Get(transform.FindChild("Main/Exchange/Exchange").gameObject).onClick = this.OnClickExchange;
        UIEventListener.Get(m_goExchange.transform.FindChild("IconSprite").gameObject).onClick = this.OnClickFragemnt;
        UIEventListener.Get(transform.FindChild("Main/One").gameObject).onClick = this.OnClickOne;
        UIEventListener.Get(transform.FindChild("Main/Ten").gameObject).onClick = this.OnClickTen;
        UIEventListener.Get(transform.FindChild("Main/btnPreview").gameObject).onClick = this.OnClickPreview;

        m_btnExtreme = transform.Find("Main/btnExtreme").gameObject;
        Utils.UIOnClick(m_btnExtreme, OnBtnExtremeClick);

        // The extreme button shows only when the function-open config does not lock it and the
        // player also has the matching function open.
        if (!CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_LOTTERY_EQUIP_EXTREME) && CData.playerInfo.IsFunOpen(FunType.FUN_EQUIP_DRAW_EXTREME))
        {
            m_btnExtreme.SetActive(true);
        }
        else
        {
            m_btnExtreme.SetActive(false);
        }


        m_btnPlus = transform.FindChild("Main/Exchange/BtnPlus").GetComponent<ExButton>();
        m_btnPlus.onClick.Add(new EventDelegate(OnBtnPlusClickEvent));
        // Hidden here and again on every UI load; OnLoadUIComplete shows it only when both the
        // config and the player unlock the shop function.
        m_btnPlus.gameObject.SetActive(false);
        NGUITools.RegisterUIEffect(m_goLotteryEffect);

        // Each registration here is matched by an UnRegist in OnDestroy with the same delegate, so
        // the global dispatcher never calls into a destroyed panel.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUI);
        EventDispatcher.GameWorld.Regist("luckyDrawOpt", OnLuckyDraw);
        EventDispatcher.GameWorld.Regist("ShowLotteryEquipMain", ShowLotteryEquipMain);
        EventDispatcher.GameWorld.Regist("LotteryEquipOneAgain", LotteryEquipOneAgain);
        EventDispatcher.GameWorld.Regist("LotteryEquipTenAgain", LotteryEquipTenAgain);
        EventDispatcher.GameWorld.Regist("BuyShopItem", this.UpdateExchangeInfo);

        m_labelMainOnePrice.text = CConfig.Config.luckDrawItemSingleCost.ToString();
        // Provisional value; SetLotteryTenPrice rewrites this label on every UI load.
        m_labelMainTenPrice.text = CConfig.Config.luckDrawItemMultiCost.ToString();
        m_bCanLottery = true;
        m_goLotteryEffect.SetActive(false);

        NGUITools.RegisterUIEffect(m_goMain.transform.FindChild("UI_ChouWuPin01").gameObject);
    }

    void OnBtnExtremeClick(GameObject go)
    {
        CUIPanelContral.ShowLotteryEquipExtremePanel();
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUI);
        EventDispatcher.GameWorld.UnRegist("luckyDrawOpt", OnLuckyDraw);
        EventDispatcher.GameWorld.UnRegist("ShowLotteryEquipMain", ShowLotteryEquipMain);
        EventDispatcher.GameWorld.UnRegist("LotteryEquipOneAgain", LotteryEquipOneAgain);
        EventDispatcher.GameWorld.UnRegist("LotteryEquipTenAgain", LotteryEquipTenAgain);
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", this.UpdateExchangeInfo);
    }

    /// <summary>
    /// Polls the timeout every frame; on expiry it shows the main view again, allows drawing and
    /// lifts the HUD click shield that LotteryOne and LotteryTen turned on.
    /// </summary>
    void Update()
    {
        if (m_timerTimeOut.TimeOver())
        {
            m_goMain.SetActive(true);
            m_bCanLottery = true;
            EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick", false);
        }
    }

    /// <summary>
    /// Returns hours and minutes when there is at least an hour left, otherwise minutes and
    /// seconds, both through the same format key; for example 5400 gives 1 and 30, and 125 gives 2
    /// and 5.
    /// </summary>
    private string GetLeftTimeFormat(int nLeftTime)
    {
        string strLeftTime = string.Empty;

        //if > 1h
        if (nLeftTime >= 3600)
        {
            //min
            int nHour = nLeftTime / 3600;
            int nMinutes = (nLeftTime - nHour * 3600 ) / 60;
            strLeftTime = CConfig.CString.FormatStr("common_left_time_format", nHour, nMinutes);
        }
        else
        {
            int nSeconds = nLeftTime / 60;
            strLeftTime = CConfig.CString.FormatStr("common_left_time_format", nSeconds, nLeftTime % 60);
        }

        return strLeftTime;
    }

    /// <summary>
    /// Reacts only to this panel's UI id and refreshes every part of the main view from config and
    /// player data.
    /// </summary>
    private object OnLoadUIComplete(params object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIID != CUIIDDefine.UI_LOTTERY_EQUIP_PANEL_ID)
        {
            return null;
        }
        
        // Skips loading the icon when the configured item id is 0.
        if (CConfig.Config.nLotteryEquipFreeItem != 0)
        {
            CResManager.singleton.LoadItemUIRes(m_iconUseItem, CConfig.Config.nLotteryEquipFreeItem);
        }

        UpdateMainOneStatus();
        UpdateEquipFragmentAmount();

        for (int nIndex = 0; nIndex < MAX_DROP_COUNT; nIndex++)
        {
            // Example: a config list of 3 entries shows icons 0 to 2 and hides 3 and 4; an entry
            // of 0 also hides its icon.
            if (nIndex < CConfig.Config.listLotteryMayDrop.Count && CConfig.Config.listLotteryMayDrop[nIndex] != 0)
            {
                m_listMayDrop[nIndex].gameObject.SetActive(true);
                m_listMayDrop[nIndex].SetData(CConfig.Config.listLotteryMayDrop[nIndex], 0, 0);
            }
            else
            {
                m_listMayDrop[nIndex].gameObject.SetActive(false);
            }
        }
        
        m_tenDesc.text = CConfig.CString.GetStr("lottery_equip_ten_desc");

        SetLotteryTenPrice();
        UpdateTenDiscountStatus();

        SetUseItemProcess();
        m_btnPlus.gameObject.SetActive(false);

        if (!CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_VIP_SHOP_ITEM_EQUIP) && CData.playerInfo.IsFunOpen(FunType.FUN_EQUIP_DRAW_PLUS))
        {
            m_btnPlus.gameObject.SetActive(true);
        }

        return null;
    }

    /// <summary>
    /// Reacts only to this panel's id; OnLuckyDraw and the two again handlers skip their work while
    /// the extreme panel is visible.
    /// </summary>
    private object OnShowUI(object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIID != CUIIDDefine.UI_LOTTERY_EQUIP_PANEL_ID)
        {
            return null;
        }

        //Close loading ui.
        CUIManager.singleton.DestroyUIByID(CUIIDDefine.UI_LOTTERY_EQUIP_EXTREME_PANEL_ID);

        return null;
    }

    private void UpdateEquipFragmentAmount()
    {
        m_labelEquipFragmentAmount.text = CConfig.CString.FormatStr("equip_exchange_tips", CData.item.GetAmountByTypeID(Constants.EItemID_EquipFragment));
    }
    
    /// <summary>
    /// Shows exactly one of the four single-draw states for the status code: free, item, VIP free,
    /// or paid. In the paid case it shows the free-draw countdown and calls itself again through
    /// CheckOne a second later, so the countdown ticks for as long as the status stays paid.
    /// </summary>
    private void UpdateMainOneStatus()
    {
        int nLeftTime = 0;
        int nResLotteryStatus = CData.playerInfo.GetLotteryEquipStatus(ref nLeftTime);
        if (nResLotteryStatus == 1/*优先使用免费*/)
        {
            m_goMainOneFree.SetActive(true);
            m_goVipFree.SetActive(false);
            m_goMainOneNoFree.SetActive(false);
            m_goUseItem.SetActive(false);
        }
        else if (nResLotteryStatus == 2/*使用道具*/)
        {            
            m_goMainOneFree.SetActive(false);
            m_goVipFree.SetActive(false);
            m_goMainOneNoFree.SetActive(false);
            m_goUseItem.SetActive(true);            
        }
        else if (nResLotteryStatus == 3/*VIP不计免费*/)
        {
            m_goMainOneFree.SetActive(false);
            m_goVipFree.SetActive(true);
            m_goMainOneNoFree.SetActive(false);
            m_goUseItem.SetActive(false);
            m_labVipFreeTime.text = CConfig.CString.FormatStr("lottery_vip_free_time", nLeftTime);
        }
        else
        {
            m_goMainOneFree.SetActive(false);
            m_goVipFree.SetActive(false);
            m_goMainOneNoFree.SetActive(true);
            m_goUseItem.SetActive(false);
            UpdateOneFreeLeftTime(GetOneFreeLeftTime());
            Invoke("CheckOne", 1.0f);
        }
    }

    private void CheckOne()
    {
        UpdateMainOneStatus();
    }

    private int GetOneFreeLeftTime()
    {
        // Seconds until the next free draw, worked out from server timestamps; returns 0 once that
        // time has passed, so the label never shows a negative value.
        if (CData.playerInfo.nDrawItemFreeTime > Utils.GetServerTimeStamp())
        {
            return (int)(CData.playerInfo.nDrawItemFreeTime - Utils.GetServerTimeStamp());
        }
        return 0;        
    }

    /// <summary>
    /// Splits seconds into parts; for example 3725 gives 1 hour, 2 minutes and 5 seconds.
    /// </summary>
    private void UpdateOneFreeLeftTime(int iLeftTime)
    {
        int iHour = iLeftTime / 3600;
        int iMinute = (iLeftTime - iHour * 3600) / 60;
        int iSecond = iLeftTime % 60;

        m_labelMainOneFreeTime.text = CConfig.CString.FormatStr("after_free", iHour, iMinute, iSecond);
    }
    
    private void OnClickExchange(GameObject go)
    {
        Utils.JumpPanel(7, 4);
    }

    private object OnPanelLeftClick(params object[] objs)
    {
        OnClickOneReady();
        return null;
    }

    /// <summary>
    /// The checks run in order: busy flag, an open result view, then currency for the paid status
    /// only. The busy flag is cleared before LotteryOne, so further clicks during the 2-second
    /// delay are ignored.
    /// </summary>
    private void OnClickOneReady()
    {
        if (!m_bCanLottery)
        {
            return;
        }
        
        if (m_scriptLotteryOne.gameObject.activeSelf ||
            m_scriptLotteryTen.gameObject.activeSelf)
        {
            return;
        }

        int nLeftTime = 0;
        int nResLotteryStatus = CData.playerInfo.GetLotteryEquipStatus(ref nLeftTime);
        // Statuses 1 to 3 cost no currency, so the balance check only applies to any other status.
        if (nResLotteryStatus == 1/*优先使用免费*/
            || nResLotteryStatus == 2/*使用道具*/
            || nResLotteryStatus == 3/*VIP不计免费*/)
        {
        }
        else
        {   
            //Exchange stone enough?
            if (CData.playerInfo.nEMoney < CConfig.Config.luckDrawItemSingleCost)
            {
                CUIPanelContral.ShowPayTipsPanel();
                return;
            }
        }

        m_bCanLottery = false;
        LotteryOne();
    }

    private void OnClickOne(GameObject go)
    {
        OnClickOneReady();
    }

    /// <summary>
    /// Public, and it does not check or set the busy flag itself. CancelInvoke with no arguments
    /// stops every pending Invoke on this component, including the CheckOne countdown loop and the
    /// UpdateTenDiscountStatus loop, until something schedules them again.
    /// </summary>
    public void LotteryOne()
    {
        m_goLotteryEffect.SetActive(true);
        m_goMain.SetActive(false);
        m_timerTimeOut.Startup(LOTTERY_TIME_OUT_SECOND);
        EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick", true);
        CancelInvoke();
        Invoke("SendLotteryOne", 2.0f);
    }

    private object OnPanelRigthClick(params object[] objs)
    {
        OnClickTenReady();
        return null;
    }

    private void OnClickTenReady()
    {
        if (!m_bCanLottery)
        {
            return;
        }
        
        if (m_scriptLotteryOne.gameObject.activeSelf ||
            m_scriptLotteryTen.gameObject.activeSelf)
        {
            return;
        }

        //Exchange stone enough?
        if ((CData.playerInfo.nEMoney < CConfig.Config.luckDrawItemMultiCost && m_disPrice == 0) ||
            (CData.playerInfo.nEMoney < m_disPrice && m_disPrice > 0))
        {
            CUIPanelContral.ShowPayTipsPanel();
            return;
        }

        m_bCanLottery = false;
        LotteryTen();
    }

    private void OnClickTen(GameObject go)
    {
        OnClickTenReady();
    }

    private void OnClickPreview(GameObject go)
    {
        CUIPanelContral.ShowPreviewPanel(2);
    }

    /// <summary>
    /// Opens the multiple-buy panel for the fragment shop item only if the player's level reaches
    /// the item's shop level; without a shop config it does nothing.
    /// </summary>
    void OnBtnPlusClickEvent()
    {
        CShopItemUnitConfig config = CConfig.ShopItem.GetShopItemConfigByItemType(Constants.EItemID_EquipFragment);
        if (null != config)
        {
            //等级足够
            if (config.nShopLev <= CData.playerInfo.nLev)
            {
                CUIPanelContral.ShowCommonMultipleBuyPanel(config.nID);
            }
            else
            {
                CUIPanelContral.ShowTipByKey("tips_player_level_need", config.nShopLev);
            }
        }
    }

    public void LotteryTen()
    {
        m_goLotteryEffect.SetActive(true);
        m_goMain.SetActive(false);
        m_timerTimeOut.Startup(LOTTERY_TIME_OUT_SECOND);
        EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick", true);
        CancelInvoke();
        Invoke("SendLotteryTen", 2.0f);
    }

    /// <summary>
    /// Reads the status again at send time, because it can change during the 2-second delay. If the
    /// currency check fails here, the flag stays false and the main view stays hidden until the
    /// timeout in Update restores them.
    /// </summary>
    private void SendLotteryOne()
    {
        m_goLotteryEffect.SetActive(false);

        int nLeftTime = 0;
        int nResLotteryStatus = CData.playerInfo.GetLotteryEquipStatus(ref nLeftTime);
        if (nResLotteryStatus == 1/*优先使用免费*/)
        {
            CData.playerInfo.LuckyDrawOpt(1, 0);
        }
        else if (nResLotteryStatus == 2/*使用道具*/)
        {
            CData.playerInfo.LuckyDrawOpt(2, 1);
        }
        else if (nResLotteryStatus == 3/*VIP不计免费*/)
        {
            CData.playerInfo.LuckyDrawOpt(1, 0);
        }
        else
        {
            if (CData.playerInfo.nEMoney < CConfig.Config.luckDrawItemSingleCost)
            {
                CUIPanelContral.ShowPayTipsPanel();
                return;
            }

            CData.playerInfo.LuckyDrawOpt(2, 0);
        }
    }

    /// <summary>
    /// Always sends type 3, relying on the balance check already done in OnClickTenReady.
    /// </summary>
    private void SendLotteryTen()
    {
        m_goLotteryEffect.SetActive(false);
        CData.playerInfo.LuckyDrawOpt(3, 0);
    }

    /// <summary>
    /// Ignores results while the extreme panel is visible. Otherwise it clears the timeout,
    /// re-enables drawing and opens the matching result view. Types 1, 19 and 2 read listResult[0],
    /// so the server must send at least one entry for them.
    /// </summary>
    private object OnLuckyDraw(params object[] objs)
    {
        if (CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_LOTTERY_EQUIP_EXTREME_PANEL_ID))
        {
            return null;
        }

        EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick", false);

        m_timerTimeOut.Clear();
        m_bCanLottery = true;

        // The main view stays hidden behind the result view; the result view's sure button sends
        // "ShowLotteryEquipMain" to bring it back.
        m_goMain.SetActive(false);

        // The single-draw fragment count is the default, and type 3 replaces it with the multi
        // count; for any other type the single value still drives the tip, which is skipped only
        // when the count is 0.
        int iFragment = CConfig.Config.luckDrawItemSingleFragment;
        Network.stLuckyDrawOpt rlt = EventDispatcher.GetParamValue<Network.stLuckyDrawOpt>(0, objs);
        List<Network.stLuckyDrawSub> listResult = rlt.lstList;
        switch (rlt.nLuckyDrawType)
        {
            case 1://免费低等级
            case 19:
                ShowOne(listResult[0]);
                UpdateMainOneStatus();
                SetUseItemProcess();
                break;
            case 2://收费
                CSDKInterface.singleton.SyncEMoneyConsumeByLotteryItem(CConfig.Config.luckDrawItemSingleCost);
                ShowOne(listResult[0]);
                UpdateMainOneStatus();
                SetUseItemProcess();
                break;
            case 3://收费10次
                CSDKInterface.singleton.SyncEMoneyConsumeByLotteryItem(CConfig.Config.luckDrawItemMultiCost);
                ShowTen(listResult);
                iFragment = CConfig.Config.luckDrawItemMultiFragment;
                break;
            default:
                break;
        }

        UpdateEquipFragmentAmount();
        if (iFragment != 0)
        {
            CUIPanelContral.ShowTipByKey("lottery_equip_get_exchange_money", iFragment);
        }

        return null;
    }
    /// <summary>
    /// If the draw id has no config, it returns without opening the result view.
    /// </summary>
    private void ShowOne(Network.stLuckyDrawSub stSub)
    {
        CLuckyDrawUnitConfig stConfig = CConfig.LuckDraw.GetLuckDrawByID(stSub.nLuckDrawID);
        if (stConfig == null)
        {
            return;
        }

        CSoundManager.singleton.PlayDuplicateStarEffect();
        m_scriptLotteryOne.gameObject.SetActive(true);
        m_scriptLotteryOne.SetItemData(stConfig.nItemTypeID, stSub.nNum);
    }

    /// <summary>
    /// Opens and resets the view before checking the size, so any count other than 10 leaves an
    /// empty view open; a slot whose draw id has no config is marked through SetExceptionData and
    /// the loop continues.
    /// </summary>
    private void ShowTen(List<Network.stLuckyDrawSub> listResult)
    {   
        m_scriptLotteryTen.gameObject.SetActive(true);
        m_scriptLotteryTen.InitData();

        if (listResult.Count != 10)
        {
            return;
        }
        for (int i = 0; i < 10 && i < listResult.Count; i++)
        {
            CLuckyDrawUnitConfig stConfig = CConfig.LuckDraw.GetLuckDrawByID(listResult[i].nLuckDrawID);
            if (stConfig == null)
            {
                m_scriptLotteryTen.SetExceptionData(i);
                continue;
            }

            m_scriptLotteryTen.SetItemData(i, stConfig.nItemTypeID, listResult[i].nNum);
        }        
    }

    /// <summary>
    /// Also restarts the discount countdown loop, which CancelInvoke in LotteryOne and LotteryTen
    /// stopped.
    /// </summary>
    private object ShowLotteryEquipMain(params object[] objs)
    {
        m_goMain.SetActive(true);
        UpdateTenDiscountStatus();
        return null;
    }

    private void OnClickFragemnt(GameObject go)
    {
        CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0, Constants.EItemID_EquipFragment, 0, -1, 0, 0, 0, 1));
    }

    private object LotteryEquipOneAgain(params object[] objs)
    {
        if (CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_LOTTERY_EQUIP_EXTREME_PANEL_ID))
        {
            return null;
        }

        // The result view must be hidden before OnClickOneReady, because that method refuses to
        // start while either result view is active.
        if (m_scriptLotteryOne.gameObject.activeSelf)
        {
            m_scriptLotteryOne.gameObject.SetActive(false);
        }

        m_bCanLottery = true;
        OnClickOneReady();
        return null;
    }

    private object LotteryEquipTenAgain(params object[] objs)
    {
        if (CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_LOTTERY_EQUIP_EXTREME_PANEL_ID))
        {
            return null;
        }

        if (m_scriptLotteryTen.gameObject.activeSelf)
        {
            m_scriptLotteryTen.gameObject.SetActive(false);
        }

        m_bCanLottery = true;
        OnClickTenReady();
        return null;
    }

    object UpdateExchangeInfo(params object[] objs)
    {
        UpdateEquipFragmentAmount();
        return null;
    }

    //设置10次抽奖的价钱
    private void SetLotteryTenPrice()
    {
        m_disPrice = 0;
        m_labelMainTenPrice.text = CConfig.Config.luckDrawItemMultiCost.ToString();
        CActiveUnitData nData = CData.active.GetActiveData((int)AT.equip_draw);
        if (nData == null)
        {
            m_labelMainTenPrice.text = CConfig.Config.luckDrawItemMultiCost.ToString();
            m_goDiscount.SetActive(false);
        }
        else
        {
            CActivityTypeUnitConfig config = CConfig.ActivityType.GetActiveConfigByTypeID((int)AT.equip_draw);
            if (null != config)
            {
                m_labelDiscountPrice.text = config.nData.ToString();
                m_disPrice = config.nData;
                m_goDiscount.SetActive(true);
                m_labelDiscount.text = ((int)(config.nData * 10 / (float)CConfig.Config.luckDrawItemMultiCost)).ToString();
            }
            else
            {
                m_goDiscount.SetActive(false);
            }
        }
    }

    //更新折扣剩余时间
    void UpdateTenDiscountStatus()
    {
        CActiveUnitData activeData = CData.active.GetActiveData((int)AT.equip_draw);
        if (activeData != null)
        {
            if (!m_goDiscount.activeSelf)
            {
                m_goDiscount.SetActive(true);
            }

            m_labelMainTenPrice.text = CConfig.Config.luckDrawItemMultiCost.ToString();

            bool bIsOpen = false;
            int nBegtime = 0;
            int nEndTime = 0;
            int nLeftTime = 0;
            CData.active.GetActivityInfo(activeData.nActiveID, ref bIsOpen, ref nBegtime, ref nEndTime, ref nLeftTime);

            if (bIsOpen)
            {
                if (nLeftTime == -1)
                {
                    m_labelTimeLeft.text = CConfig.CString.GetStr("activeTimeTypePermanent");
                }
                else
                {
                    m_labelTimeLeft.text = Utils.FormatTimeBySec(nLeftTime, ":");
                }
            }
            else
            {
                m_goDiscount.SetActive(false);
            }
        }
        else
        {
            m_goDiscount.SetActive(false);
        }

        Invoke("UpdateTenDiscountStatus", 1f);
    }

    void SetUseItemProcess()
    {
        // Shows how many of the free-draw item the player owns, out of 1.
        m_labUseItemProcess.text = CConfig.CString.FormatStr("task_status", CData.item.GetAmountByTypeID(CConfig.Config.nLotteryEquipFreeItem), 1);
    }
}
