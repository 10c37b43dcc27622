/*
 * Runs the extreme equipment draw screen. A single or ten-draw click is allowed only when
 * m_bCanLottery is set, neither result panel is open and the player has enough EMoney. The draw
 * then hides the main view, plays an effect and sends the request two seconds later. The reply
 * comes through the luckyDrawOpt event, which clears the eight-second timeout, allows drawing
 * again and passes the results to the One or Ten result component. Those components raise
 * ShowLotteryEquipMain or the Again events, which return here. If no reply arrives, Update
 * restores the main view once the timeout expires.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;

public class LotteryEquipExtremePanel : MonoBehaviour
{
    /// <summary>
    /// Seconds the main view stays hidden waiting for a draw reply before Update restores it; the
    /// timer starts before the 2-second send delay, so the delay is counted inside it.
    /// </summary>
    private const int LOTTERY_TIME_OUT_SECOND = 8;

    // UI
    private GameObject                   m_goMain;                    //主界面

    private UILabel                      m_labelMainOnePrice;         //单次抽取所需仙玉
    private UILabel                      m_labelMainTenPrice;         //10次抽取所需仙玉
    private GameObject                   m_goExchange;                //兑换窗口
    private UILabel                      m_labelEquipFragmentAmount;  //装备置换道具数量

    private LotteryEquipExtremePanelOne  m_scriptLotteryOne;          //抽装备道具结果1
    private LotteryEquipExtremePanelTen  m_scriptLotteryTen;          //抽装备道具结果2

    private GameObject                   m_goLotteryEffect;           // 抽取时的特效

    const  int                           MAX_DROP_COUNT = 5;
    /// <summary>
    /// Preview icons for possible drops, found as Drop/UIItemIcon0 to UIItemIcon4 in Awake and
    /// filled in OnLoadUIComplete.
    /// </summary>
    private List<ItemIconObject>         m_listMayDrop = new List<ItemIconObject>();

    /// <summary>
    /// Started when a draw begins and cleared when the reply arrives, so Update treats its expiry
    /// as a reply that never came.
    /// </summary>
    private CTimer m_timerTimeOut = new CTimer();

    /// <summary>
    /// Cleared when a draw starts and set again by the reply, the timeout or the Again handlers, so
    /// repeated clicks while the effect plays send only one request.
    /// </summary>
    private bool m_bCanLottery = true;

    private ExButton m_btnPlus;

    private UILabel m_lableTenDesc;

    // - EVENT -
    private void Awake()
    {
        m_goMain                  = transform.FindChild("Main").gameObject;

        m_labelMainOnePrice       = m_goMain.transform.FindChild("One/NoFree/PriceLabel").GetComponent<UILabel>();
        m_labelMainTenPrice       = m_goMain.transform.FindChild("Ten/PriceLabel").GetComponent<UILabel>();
        m_lableTenDesc = m_goMain.transform.FindChild("Ten/Desc").GetComponent<UILabel>();
        m_goExchange              = m_goMain.transform.FindChild("Exchange").gameObject;
        m_labelEquipFragmentAmount = m_goMain.transform.FindChild("Exchange/GeneralFragmentAmountLabel").GetComponent<UILabel>();

        m_scriptLotteryOne  = transform.FindChild("One").GetComponent<LotteryEquipExtremePanelOne>();
        m_scriptLotteryTen  = transform.FindChild("Ten").GetComponent<LotteryEquipExtremePanelTen>();

        Transform tfDrop = m_goMain.transform.FindChild("Drop");
        for (int i = 0; i < MAX_DROP_COUNT; ++i)
        {
            m_listMayDrop.Add(tfDrop.FindChild("UIItemIcon" + i.ToString()).GetComponent<ItemIconObject>());
        }

        m_goLotteryEffect = transform.FindChild("UI_ChouWuPin").gameObject;

        // The exchange block is shown only when the equipment replace function is not locked in
        // config.
        bool isLocked = CConfig.FunOpen.IsLocked((int)EFunctionOpen.EFO_EquipmentReplace);
        if (isLocked)
        {
            m_goExchange.SetActive(false);
        }
        else 
        {
            m_goExchange.SetActive(true);
        }

        UIEventListener.Get(transform.FindChild("Main/Exchange/Exchange").gameObject).onClick = OnClickExchange;
        UIEventListener.Get(m_goExchange.transform.FindChild("IconSprite").gameObject).onClick = OnClickFragemnt;

        UIEventListener.Get(transform.FindChild("Main/One").gameObject).onClick       = OnClickOne;
        UIEventListener.Get(transform.FindChild("Main/Ten").gameObject).onClick       = OnClickTen;
        UIEventListener.Get(transform.FindChild("Main/btnPreview").gameObject).onClick = OnClickPreview;

        UIEventListener.Get(transform.FindChild("Main/BtnLotteryEquip").gameObject).onClick = OnBtnLotteryEquipClick;
        m_btnPlus = transform.FindChild("Main/Exchange/BtnPlus").GetComponent<ExButton>();
        m_btnPlus.onClick.Add(new EventDelegate(OnBtnPlusClickEvent));
        // Hidden until OnLoadUIComplete checks whether multi quick buy is open.
        m_btnPlus.gameObject.SetActive(false);
            

        // 特效根节点
        NGUITools.RegisterUIEffect(m_goLotteryEffect);

        // Each registration here has a matching UnRegist in OnDestroy, because the dispatcher is
        // global and would otherwise keep calling this destroyed panel.
        EventDispatcher.GameWorld.Regist("luckyDrawOpt", OnLuckyDraw);
        EventDispatcher.GameWorld.Regist("LoadUIComplete",    OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen",    OnShowUI);
        EventDispatcher.GameWorld.Regist("ShowLotteryEquipMain",        ShowLotteryEquipMain);
        EventDispatcher.GameWorld.Regist("LotteryEquipOneAgain",        LotteryEquipOneAgain);
        EventDispatcher.GameWorld.Regist("LotteryEquipTenAgain",        LotteryEquipTenAgain);
        EventDispatcher.GameWorld.Regist("BuyShopItem", UpdateExchangeInfo);

        m_labelMainOnePrice.text = CConfig.Config.luckDrawSingleCost.ToString();
        m_labelMainTenPrice.text = CConfig.Config.luckDrawMultiCost.ToString();
        m_lableTenDesc.text = CConfig.CString.GetStr("lottery_equip_extreme_ten_desc");


        m_bCanLottery = true;

        // 隐藏抽取特效
        m_goLotteryEffect.SetActive(false);

        // 折扣图标
        NGUITools.RegisterUIEffect(m_goMain.transform.FindChild("UI_ChouWuPin01").gameObject);

        // The discount widgets are only used after Awake, by SetLotteryTenPrice and
        // UpdateTenDiscountStatus.
        m_goDiscount = m_goMain.transform.FindChild("Ten/DiscountSprite").gameObject;

        m_labelDiscount = m_goDiscount.transform.FindChild("DiscountLabel").GetComponent<UILabel>();
        m_labelTimeLeft = m_goDiscount.transform.FindChild("TimeLabel").GetComponent<UILabel>();
        m_labelDiscountPrice = m_goDiscount.transform.FindChild("DiscountPriceLabel").GetComponent<UILabel>();
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("luckyDrawOpt", OnLuckyDraw);
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete",    OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen",    OnShowUI);
        EventDispatcher.GameWorld.UnRegist("ShowLotteryEquipMain",        ShowLotteryEquipMain);
        EventDispatcher.GameWorld.UnRegist("LotteryEquipOneAgain",        LotteryEquipOneAgain);
        EventDispatcher.GameWorld.UnRegist("LotteryEquipTenAgain",        LotteryEquipTenAgain);
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", UpdateExchangeInfo);
    }

    void Update()
    {
        // Fires only when a request got no luckyDrawOpt reply in time, because OnLuckyDraw clears
        // the timer first; it lifts the click shield and lets the player draw again.
        if (m_timerTimeOut.TimeOver())
        {
            EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick",false);
            m_goMain.SetActive(true);

            m_bCanLottery = true;
        }
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int uiid = EventDispatcher.GetParamValue<int>(0, objs);
        // The event is raised for every UI, so other IDs are ignored.
        if (uiid != (int)ENUM_UIID.ENUM_LOTTERY_EQUIP_EXTREME_PANEL)
        {
            return null;
        }

        UpdateEquipFragmentAmount();

        for (int i = 0; i < MAX_DROP_COUNT; ++i)
        {
            // Slot i is shown only if the config list has an entry at i and that entry is
            // non-zero; with a list {a, 0, b}, slots 0 and 2 show and slots 1, 3 and 4 are hidden.
            if (i < CConfig.Config.listLotteryMayDropExtreme.Count && CConfig.Config.listLotteryMayDropExtreme[i] != 0)
            {
                m_listMayDrop[i].gameObject.SetActive(true);
                m_listMayDrop[i].SetData(CConfig.Config.listLotteryMayDropExtreme[i]);
            
            }
            else
            {
                m_listMayDrop[i].gameObject.SetActive(false);
            }
        }

        //显示折扣
        SetLotteryTenPrice();

        // 显示折扣时间
        UpdateTenDiscountStatus();

        m_btnPlus.gameObject.SetActive(false);
        // The plus button needs the function both unlocked in config and open for this player.
        if(!CConfig.FunOpen.IsLocked((int)EFunctionOpen.EFO_QuickBuySphereMulti) && CData.playerInfo.IsFunOpen((int)EFunctionOpen.EFO_QuickBuySphereMulti))
        {
            m_btnPlus.gameObject.SetActive(true);
        }

        // Puts the full ten-draw cost back on the main label; the discounted price is shown on its
        // own label inside the discount badge.
        m_labelMainTenPrice.text = CConfig.Config.luckDrawMultiCost.ToString();
        return null;
    }

    object OnShowUI(object[] objs )
    {
        int uiid = EventDispatcher.GetParamValue<int>(0, objs);

        if ( uiid != (int)ENUM_UIID.ENUM_LOTTERY_EQUIP_EXTREME_PANEL ) 
        {

            return null;
        }

        // Opening this panel closes the plain equipment lottery panel.
        CUIManager.singleton.DestroyUIByID((int)ENUM_UIID.ENUM_LOTTERY_EQUIP_PANEL,false);


        return null;
    }

    // 更新置换道具数量
    private void UpdateEquipFragmentAmount()
    {
        // Formats the held amount of the equipment fragment item with the equip_exchange_tips
        // string; it runs on load, after each draw reply and after a shop purchase.
        m_labelEquipFragmentAmount.text = CConfig.CString.FormatStr("equip_exchange_tips",CData.item.GetAmountByTypeID(Constants.EItemID_EquipFragment));
    }

    // 点击兑换按钮
    private void OnClickExchange(GameObject go)
    {
        Utils.JumpPanel((int)ENUM_UIID.ENUM_SHOP, (int)ENUM_SHOP_TYPE.ENUM_SHOP_MYSTERY);
    }

    // 点击开始抽取按钮
    private void OnClickOneReady()
    {
        // Blocks a second click while a draw is pending.
        if (!m_bCanLottery)
        {
            return;
        }
        // An open result panel means the last result was not closed yet; the Again handlers hide
        // it before calling here.
        if (m_scriptLotteryOne.gameObject.activeSelf || m_scriptLotteryTen.gameObject.activeSelf)
        {
            return;
        }

        // When the player is short of the single cost, the pay tips panel opens and no state
        // changes.
        if (CData.playerInfo.nEMoney < CConfig.Config.luckDrawSingleCost)  // 抽取一次所需仙玉
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }

        m_bCanLottery = false;
        LotteryOne();
    }

    private void OnBtnPlusClickEvent()
    {
        // Finds the Yuanbao shop entry for the fragment item. Nothing happens if there is none,
        // and the buy panel opens only when the player's level reaches the entry's shop level.
        CShopItemUnitConfig cfgShopItem = CConfig.ShopItem.GetShopItemConfigByItemType(Constants.EItemID_EquipFragment, (int)EShopSubType.ESST_Yuanbao);
        if(cfgShopItem != null)
        {
            if (cfgShopItem.nShopLev <= CData.playerInfo.nLev)
            {
                CUIPanelContral.ShowCommonMultipleBuyPanel(cfgShopItem.nID);
            }
            else
            {
                CUIPanelContral.ShowTipByKey("tips_player_level_need",cfgShopItem.nShopLev);
            }
        }
    }

    // 点击单次抽取
    private void OnClickOne(GameObject go)
    {
        OnClickOneReady();
    }
    
    public void LotteryOne()
    {
        m_goLotteryEffect.SetActive(true);
        // 隐藏主界面
        m_goMain.SetActive(false);

        m_timerTimeOut.Startup(LOTTERY_TIME_OUT_SECOND);

        // Shields clicks on the top HUD while the draw runs; OnLuckyDraw and the timeout in Update
        // lift it again.
        EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick",true);

        // 延迟发起网络请求
        CancelInvoke();
        // CancelInvoke with no arguments drops every pending Invoke on this component. That
        // includes an earlier queued send and the once-a-second UpdateTenDiscountStatus chain,
        // which resumes when ShowLotteryEquipMain calls it again. The two-second delay lets the
        // effect play before the request goes out.
        Invoke("SendLotteryOne", 2.0f);
    }

    private void OnClickTenReady()
    {
        if (!m_bCanLottery)
        {
            return;
        }
        if (m_scriptLotteryOne.gameObject.activeSelf || m_scriptLotteryTen.gameObject.activeSelf)
        {
            return;
        }

        // Same gate as the single draw, checked against the full ten-draw cost.
        if (CData.playerInfo.nEMoney < CConfig.Config.luckDrawMultiCost)  // 抽取十次所需仙玉
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }
        m_bCanLottery = false;
        LotteryTen();
    }
    // 点击十次连抽
    private void OnClickTen(GameObject go)
    {
        OnClickTenReady();
    }

    private GameObject m_goDiscount;
    private UILabel m_labelDiscount;
    private UILabel m_labelTimeLeft;
    private UILabel m_labelDiscountPrice;

    /// <summary>
    /// Discounted ten-draw price from the activity config, reset to 0 at the start of
    /// SetLotteryTenPrice.
    /// </summary>
    private int m_disPrice = 0;

    // 点击预览按钮
    private void OnClickPreview(GameObject go)
    {
        CUIPanelContral.ShowPreviewPanel((int)EEquipQuality.EEQ_Gold);
    }

    // 点击'购买道具'按钮
    private void OnBtnLotteryEquipClick(GameObject go)
    {
        CUIPanelContral.ShowLotteryEquipPanel();
    }

    public void LotteryTen()
    {
        m_goLotteryEffect.SetActive(true);
        // 隐藏主界面
        m_goMain.SetActive(false);

        m_timerTimeOut.Startup(LOTTERY_TIME_OUT_SECOND);

        EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick",true);

        // 延迟发起网络请求
        CancelInvoke();
        Invoke("SendLotteryTen", 2.0f);
    }

    // 发起单次网络请求
    private void SendLotteryOne()
    {
        // 隐藏抽取特效
        m_goLotteryEffect.SetActive(false);

        // The balance is checked again after the delay. When it is short, no request is sent, and
        // the main view stays hidden and drawing stays blocked until the timeout in Update
        // restores them.
        if (CData.playerInfo.nEMoney < CConfig.Config.luckDrawSingleCost)  // 抽一次所需仙玉
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }

        CData.playerInfo.LuckyDrawOpt((int)ELuckyDrawType.ELDT_Extreme_One, 0);
    }

    // 发起十连抽网络请求
    private void SendLotteryTen()
    {
        // 隐藏抽取特效
        m_goLotteryEffect.SetActive(false);

        CData.playerInfo.LuckyDrawOpt((int)ELuckyDrawType.ELDT_Extreme_Ten, 0);
    }

    // 抽取返回
    private object OnLuckyDraw(params object[] objs)
    {
        // Undoes what LotteryOne or LotteryTen set up: it unshields the HUD, stops the timeout so
        // Update does not fire, and allows the next draw.
        EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick",false);
        m_timerTimeOut.Clear();
        m_bCanLottery = true;

        // 隐藏主界面
        m_goMain.SetActive(false);

        // The single-draw fragment amount is the default and only the ten-draw case replaces it,
        // so a reply of another type still shows the single-draw tip.
        int fragment = CConfig.Config.luckDrawSingleFragment;
        Network.stLuckyDrawOpt stLuckyDrawOpt = EventDispatcher.GetParamValue<Network.stLuckyDrawOpt>(0, objs);
        List<Network.stLuckyDrawSub> listResult = stLuckyDrawOpt.lstList;

        switch (stLuckyDrawOpt.nLuckyDrawType)
        {
            case (int)ELuckyDrawType.ELDT_Extreme_One:  // 单次抽取
            {
                //刷新充值界面需要的仙玉消费
                CSDKInterface.singleton.SyncEMoneyConsumeByLotteryItemExtreme(CConfig.Config.luckDrawSingleCost);
                // A single draw uses only the first entry of the list.
                ShowOne(listResult[0]);
            }
            break;
            case (int)ELuckyDrawType.ELDT_Extreme_Ten:  // 十连抽
            {
                //刷新充值界面需要的仙玉消费
                CSDKInterface.singleton.SyncEMoneyConsumeByLotteryItemExtreme(CConfig.Config.luckDrawMultiCost);
                // The whole list is passed on; ShowTen keeps placeholders when its length is not
                // the ten-draw count.
                ShowTen(listResult);
                fragment = CConfig.Config.luckDrawMultiFragment;
            }
            break;
        }
        UpdateEquipFragmentAmount();

        // 弹出可兑换数量
        if (fragment != 0)
        {
            // The tip is shown only when the configured fragment amount is non-zero.
            CUIPanelContral.ShowTipByKey("lottery_equip_get_exchange_money", fragment);
        }

        return null;
    }

    // 显示单次抽取结果
    private void ShowOne(Network.stLuckyDrawSub stSub)
    {
        // 抽装备道具结束
        CLuckyDrawUnitConfig cLuckyDrawUnitConfig = CConfig.LuckDraw.GetLuckDrawByID(stSub.nLuckDrawID);
        // With no config for the drawn ID, the result panel is not opened.
        if (cLuckyDrawUnitConfig == null)
        {
            return;
        }

        CSoundManager.singleton.PlayDuplicateStarEffect();

        m_scriptLotteryOne.gameObject.SetActive(true);
        m_scriptLotteryOne.SetItemData(cLuckyDrawUnitConfig.nItemTypeID, stSub.nNum);
    }

    // 显示十次抽取结果
    private void ShowTen(List<Network.stLuckyDrawSub> listResult)
    {
        // InitData fills every slot with placeholder data first, so the grid is complete even when
        // the reply is short.
        m_scriptLotteryTen.gameObject.SetActive(true);
        m_scriptLotteryTen.InitData();
        // A list whose length differs from the ten-draw count is left as placeholders.
        if (listResult.Count != (int)ELotteryTenMaxCount.ELTMC_MaxCount)
        {
            return;
        }

        for (int i = 0; i < (int)ELotteryTenMaxCount.ELTMC_MaxCount && i < listResult.Count; ++i)
        {
            CLuckyDrawUnitConfig cLuckyDrawUnitConfig = CConfig.LuckDraw.GetLuckDrawByID(listResult[i].nLuckDrawID);
            if (cLuckyDrawUnitConfig == null)
            {
                // An unknown draw ID leaves a placeholder in that slot and the loop goes on to the
                // next entry.
                m_scriptLotteryTen.SetExceptionData(i);
                continue;
            }
            m_scriptLotteryTen.SetItemData(i, cLuckyDrawUnitConfig.nItemTypeID, listResult[i].nNum);
        }
    }

    // 抽装备道具结果界面点击确定
    private object ShowLotteryEquipMain(params object[] objs)
    {
        // Runs when a result panel's confirm button is pressed; it also restarts the discount
        // refresh that CancelInvoke stopped when the draw began.
        m_goMain.SetActive(true);

        // 折扣
        UpdateTenDiscountStatus();

        return null;
    }

    // 点击置换装备道具icon
    private void OnClickFragemnt(GameObject go)
    {
        ItemTipsInfo itemTipsInfo = new ItemTipsInfo(0, Constants.EItemID_EquipFragment, 0, -1, 0, 0, 0, 1);
        CUIPanelContral.ShowItemInfoTipsPanel(itemTipsInfo, false, false, true);
    }

    // 抽装备道具结果界面点击再来一次
    private object LotteryEquipOneAgain(params object[] objs)
    {
        // The result panel must be hidden first because OnClickOneReady refuses while either
        // result panel is active; m_bCanLottery is forced true for the same reason.
        if (m_scriptLotteryOne.gameObject.activeSelf)
        {
            m_scriptLotteryOne.gameObject.SetActive(false);
        }
        m_bCanLottery = true;
        OnClickOneReady();

        return null;
    }

    // 抽装备道具结果界面点击再来一次
    private object LotteryEquipTenAgain(params object[] objs)
    {

        // Same steps as the single Again path, applied to the ten-draw panel.
        if (m_scriptLotteryTen.gameObject.activeSelf)
        {
            m_scriptLotteryTen.gameObject.SetActive(false);
        }
        m_bCanLottery = true;
        OnClickTenReady();

        return null;
    }

    // 购买后刷新兑换道具显示
    private object UpdateExchangeInfo(params object[] objs)
    {
        // Runs on the BuyShopItem event so the fragment count reflects a purchase.
        UpdateEquipFragmentAmount();
        return null;
    }


    // 设置十连抽所需价格
    private void SetLotteryTenPrice ()
    {
        // Starts from the full price with no discount, then uses the activity price when the
        // ENUM_ACTIVE_Active_50 activity has data.
        m_disPrice = 0;
        m_labelMainTenPrice.text = CConfig.Config.luckDrawMultiCost.ToString();

        CActiveUnitData actData = CData.active.GetActiveData((int)ENUM_ACTIVE_TYPE.ENUM_ACTIVE_Active_50);
        if (null == actData)
        {
            m_labelMainTenPrice.text = CConfig.Config.luckDrawMultiCost.ToString();
            m_goDiscount.SetActive(false);

            return;
        }

        CActivityTypeUnitConfig unitConfig = CConfig.ActivityType.GetActiveConfigByTypeID((int)ENUM_ACTIVE_TYPE.ENUM_ACTIVE_Active_50);
        if (null != unitConfig)
        {
            m_labelDiscountPrice.text = unitConfig.nData.ToString();
            m_disPrice = unitConfig.nData;
            m_goDiscount.SetActive(true);
            // The discount label is the activity price in tenths of the full cost, truncated: a
            // price of 2400 against a full cost of 3000 gives 2400 * 10 / 3000 = 8.
            m_labelDiscount.text = ((int)(unitConfig.nData * 10.0f / CConfig.Config.luckDrawMultiCost)).ToString();
        }
        else
        {
            m_goDiscount.SetActive(false);
        }
    }

    // 显示折扣信息
    private void UpdateTenDiscountStatus ()
    {
        // Re-queues itself every second through the Invoke at the end, whichever branch it takes,
        // so the countdown keeps updating while the main view is shown.
        CActiveUnitData actData = CData.active.GetActiveData((int)ENUM_ACTIVE_TYPE.ENUM_ACTIVE_Active_50);
        if (null != actData)
        {
            if (!m_goDiscount.activeSelf)
            {
                m_goDiscount.SetActive(true);
            }
            m_labelMainTenPrice.text = CConfig.Config.luckDrawMultiCost.ToString();
            bool bPlaying = false;
            int beginTime = 0;
            int endTime = 0;
            int nLeftTime = 0;
            // Fills bPlaying and nLeftTime for the activity; a nLeftTime of -1 is shown as the
            // permanent text.
            CData.active.GetActivityInfo(actData.nActiveID, ref bPlaying, ref beginTime, ref endTime, ref nLeftTime);
            if (bPlaying)
            {
                if (nLeftTime == -1)
                {
                    m_labelTimeLeft.text = CConfig.CString.GetStr("activeTimeTypePermanent");
                }
                else
                {
                    // Otherwise nLeftTime is a count of seconds, formatted by
                    // Utils.FormatTimeBySec with ':' as separator.
                    m_labelTimeLeft.text = Utils.FormatTimeBySec(nLeftTime, ":", true, false, false);
                }
            }
            else
            {
                // Hides the badge when the activity has data but is not running.
                m_goDiscount.SetActive(false);
            }
        }
        else
        {  
            m_goDiscount.SetActive(false);
        }
        Invoke("UpdateTenDiscountStatus", 1.0f);
    }
}
