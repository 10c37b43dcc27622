/*
 * Drives the city trade panel from the player's current trade record in
 * CData.cityInfo.nowTradeInfo. Awake wires the child widgets and subscribes to game-world events.
 * The load-complete event for this panel's ID runs InitScreen, which requests the record if none
 * is cached and then redraws. UpdateUI is the single redraw path, re-entered from the query, buy
 * and sale result events. It sets the refresh cost, the remaining trade count, the goto text and
 * the description, then picks the common, purchase or sale page by comparing the selected city
 * with the record's buy and sale city IDs. Button clicks call into CData.cityInfo. The sale result
 * opens the reward sub-panel, using the base reward that UpdateSalePage cached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CityTradePanel : MonoBehaviour
{
    #region 成员
    private GameObject m_goCommonPage;//常规界面
    private GameObject m_goPurchasePage;//汇聚界面
    private GameObject m_goSalePage;//卖出界面
    private GameObject m_goBtnGoto;//前往
    private GameObject m_goBtnReset;//刷新
    private GameObject m_goBtnSale;//销售按钮
    private UILabel m_labelLeftTime;//剩余经商次数
    private UILabel m_labelBtnGoto;//前往按钮描述
    private UILabel m_labelBtnResetCost;//刷新按钮消耗
    private UILabel m_labelTips;//刷新货物Tips
    private UILabel m_labelCommonDesc;//描绘
    private UILabel m_labelPurchaseDesc;
    private UILabel m_labelSaleDesc;
    private GameObject m_fxBtnGOto;//前往按钮特效
    private CityTradeSubGoodTipPanel m_subTipPanel;//Tips界面
    private CityTradeSubSalePanel m_subSalePanel;//开销面板
    private CityTradeItemObject m_cityTradeSellitem;//需要出售的商品
    /// <summary>
    /// Filled by CreateUI in slot order; the purchase page indexes it by position.
    /// </summary>
    private List<CityTradeItemObject> m_lstPurchaseitem = new List<CityTradeItemObject>();//需要采购的商品

    private const int kMaxPurchaseGoods = 3;//最大购买数

    /// <summary>
    /// Recomputed by every UpdateUI that finds the function config, and compared against nEMoney
    /// when the refresh button is clicked.
    /// </summary>
    private int nRefreshCost;//刷新需要的寰宇币
    /// <summary>
    /// Cached by UpdateSalePage so that OnTradeSaleSuccess can split the money it receives into
    /// base and extra parts.
    /// </summary>
    private int nBaseSaleMoney;
    private int nBaseSaleHonor;
    /// <summary>
    /// Last award multiplier drawn. Starts at 0, so the first nonzero multiplier is stored without
    /// the unchanged tip.
    /// </summary>
    private float m_lastRate;
    private GameObject m_goResetEffect;
    /// <summary>
    /// Set by a refresh request and consumed by the next UpdateUI, which then plays the reset
    /// effect.
    /// </summary>
    private bool isRewset;
    #endregion

    #region 继承接口
    #region CreateUI
    /// <summary>
    /// Resolves every widget by fixed child paths under this object. The pages and the goto button
    /// start hidden until UpdateUI chooses what to show.
    /// </summary>
    private void CreateUI()
    {
        m_goCommonPage = Utils.FindChildByPath(gameObject, "PanelMain/CommonPage"); m_goCommonPage.SetActive(false);
        m_goPurchasePage = Utils.FindChildByPath(gameObject, "PanelMain/PurchasePage"); m_goPurchasePage.SetActive(false);
        m_goSalePage = Utils.FindChildByPath(gameObject, "PanelMain/SalePage"); m_goSalePage.SetActive(false);
        m_goBtnGoto = Utils.FindChildByPath(gameObject, "PanelMain/BtnGoto"); m_goBtnGoto.SetActive(false);
        m_goBtnReset = Utils.FindChildByPath(gameObject, "PanelMain/BtnReset");
        m_goBtnSale = Utils.FindChildByPath(gameObject, "PanelMain/BtnSale");
        m_labelLeftTime = Utils.FindChildComponentByPath<UILabel>(gameObject, "PanelMain/LabelLeftTimes");
        m_fxBtnGOto = Utils.FindChildByPath(m_goBtnGoto, "UI_ShouChong_02");m_fxBtnGOto.SetActive(false);
        m_labelBtnGoto = Utils.FindChildComponentByPath<UILabel>(m_goBtnGoto, "Label"); m_labelBtnGoto.text = string.Empty;
        m_labelBtnResetCost = Utils.FindChildComponentByPath<UILabel>(m_goBtnReset, "LabelCost");
        m_labelTips = Utils.FindChildComponentByPath<UILabel>(gameObject, "PanelMain/LabelTips"); m_labelTips.text = string.Empty;
        m_cityTradeSellitem = Utils.FindChildComponentByPath<CityTradeItemObject>(gameObject, "PanelMain/SalePage/GoodsItem");
        m_labelCommonDesc = Utils.FindChildComponentByPath<UILabel>(gameObject, "PanelMain/CommonPage/LabelDesc");
        // The reset effect is a child of the common page description label and stays hidden until
        // a refresh has been requested.
        m_goResetEffect = m_labelCommonDesc.transform.FindChild("UI_ShuaXin").gameObject;
        m_goResetEffect.SetActive(false);
        m_labelPurchaseDesc = Utils.FindChildComponentByPath<UILabel>(gameObject, "PanelMain/PurchasePage/LabelDesc");
        m_labelSaleDesc = Utils.FindChildComponentByPath<UILabel>(gameObject, "PanelMain/SalePage/LabelDesc");
        m_subTipPanel = Utils.FindChildComponentByPath<CityTradeSubGoodTipPanel>(gameObject, "GoodsTipsPanel");
        m_subSalePanel = Utils.FindChildComponentByPath<CityTradeSubSalePanel>(gameObject, "TradeSalePanel");

        // Looks for GoodsItem_0 to GoodsItem_2. A missing slot is skipped rather than added as
        // null, so later slots shift down; if GoodsItem_1 is absent, list index 1 holds
        // GoodsItem_2.
        for (int i = 0; i < kMaxPurchaseGoods; ++i)
        {
            string goPath1 = "PanelMain/PurchasePage/GoodsItem_" + i;
            CityTradeItemObject obj = Utils.FindChildComponentByPath<CityTradeItemObject>(gameObject, goPath1);
            if (obj != null)
            {
                m_lstPurchaseitem.Add(obj);
            }
        }


        Utils.UIOnClick(m_goBtnGoto, OnBtnGotoClick);//前往按钮
        Utils.UIOnClick(m_goBtnReset, OnBtnRefreshClick);//刷新按钮
        Utils.UIOnClick(m_goBtnSale, OnBtnSaleClickEvent);//销售按钮
    }
    #endregion

    #region Awake
    void Awake()
    {
        // Must run before the next two lines, which use the sub-panel references CreateUI fills.
        CreateUI();
        m_subTipPanel.gameObject.SetActive(false);
        m_subSalePanel.gameObject.SetActive(false);

        // Each event registered here has a matching UnRegist in OnDestroy with the same handler.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("strQueryUserTradeInfo", OnQueryUserTradeInfoEvent);
        EventDispatcher.GameWorld.Regist("strTradeBuy", OnTradeBuySuccess);
        EventDispatcher.GameWorld.Regist("strTradeSale", OnTradeSaleSuccess);
        EventDispatcher.GameWorld.Regist("strCityTradeShowInfo", OnShowTipsEvent);
    } 
    #endregion

    #region OnDestroy
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strQueryUserTradeInfo", OnQueryUserTradeInfoEvent);
        EventDispatcher.GameWorld.UnRegist("strTradeBuy", OnTradeBuySuccess);
        EventDispatcher.GameWorld.UnRegist("strTradeSale", OnTradeSaleSuccess);
        EventDispatcher.GameWorld.UnRegist("strCityTradeShowInfo", OnShowTipsEvent);
    } 
    #endregion
    #endregion

    #region func
    private void OnClickMaskEvent(GameObject go)
    {
        OnHiddenDone();
    }
    private void OnHiddenDone()
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    /// <summary>
    /// Load events for other panels are ignored; only this panel's ID starts the initial draw.
    /// </summary>
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_CITY_TRADE_PANEL)
        {
            InitScreen();
        }

        return null;
    }



    private object OnQueryUserTradeInfoEvent(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    /// <summary>
    /// Passing true keeps UpdateUI from showing the rate-unchanged tip when it redraws after a
    /// purchase with the same multiplier.
    /// </summary>
    private object OnTradeBuySuccess(params object[] objs)
    {
        UpdateUI(true); 
        return null;
    }

    /// <summary>
    /// Parameter 0 is the total money, 1 the extra EMoney and 2 the extra GongXun. Extra money is
    /// the total minus the cached base, e.g. 1500 received with nBaseSaleMoney 1200 shows 1200 base
    /// and 300 extra. If the sale page was never drawn, the base stays 0 and the whole amount
    /// counts as extra.
    /// </summary>
    private object OnTradeSaleSuccess(params object[] objs)
    {
        int moneyCount = EventDispatcher.GetParamValue<int>(0, objs);
        int exEMoneyCount= EventDispatcher.GetParamValue<int>(1, objs);
        int exGongXunCount= EventDispatcher.GetParamValue<int>(2, objs);

        m_subSalePanel.Show(nBaseSaleMoney, nBaseSaleHonor, moneyCount - nBaseSaleMoney,exEMoneyCount,exGongXunCount);
        return null;
    }

    private object OnShowTipsEvent(params object[] objs)
    {
        int nGoodTypeID = EventDispatcher.GetParamValue<int>(0, objs);
        m_subTipPanel.Show(nGoodTypeID);
        return null;
    }

    
    /// <summary>
    /// 界面复位
    /// </summary>
    private void InitScreen()
    {
        // With no cached record, UpdateUI below only hides the pages. The full draw comes later
        // from the strQueryUserTradeInfo handler.
        if (CData.cityInfo.nowTradeInfo == null)
        {
            CData.cityInfo.QueryCityTradeInfo();
        }

        UpdateUI();
    }


    /// <summary>
    /// 刷新按钮事件
    /// </summary>
    private void OnBtnRefreshClick(GameObject go)
    {
        // Refreshing is only possible while no goods are held (nGoodsID 0). News level 5 is
        // refused with the max-rate tip. Otherwise the cached cost is checked against the player's
        // EMoney, and a shortfall opens the pay tips panel instead.
        if (CData.cityInfo.nowTradeInfo != null)
        {
            if (CData.cityInfo.nowTradeInfo.nGoodsID == 0)
            {
                if (CData.cityInfo.nowTradeInfo.nNewsLev == 5)
                {
                    CUIPanelContral.ShowTipByKey("city_trade_coin_rate_max");
                    return;
                }
                // nRefreshCost is the value from the last UpdateUI, so it reflects the refresh
                // count at that draw.
                if (nRefreshCost <= CData.playerInfo.nEMoney)
                {
                    isRewset = true;
                    CData.cityInfo.TradeInfoRefresh();
                }
                else
                {
                    CUIPanelContral.ShowPayTipsPanel(string.Empty);
                }
            }
            else
            {
                CUIPanelContral.ShowTipByKey("city_trade_can_not_refresh");
            }
        }
    }

    /// <summary>
    /// 前往按钮事件
    /// </summary>
    private void OnBtnGotoClick(GameObject go)
    {
        if (CData.cityInfo.nowTradeInfo != null)
        {
            CCityTradeInfo info = CData.cityInfo.nowTradeInfo;
            // With goods held the destination is the sale city; without goods it is the buy city.
            // The jump happens only when no city is selected or a different one is selected, so
            // clicking while already in the destination does nothing.
            if (info.nGoodsID > 0 && (CGlobalData.nowSelectCity == null || CGlobalData.nowSelectCity.nID != info.nSaleCityID))
            {
                Utils.JumpPanel(6, 5);
            }
            else if (info.nGoodsID == 0 && (CGlobalData.nowSelectCity == null || CGlobalData.nowSelectCity.nID != info.nBuyCityID))
            {
                Utils.JumpPanel(6, 5);
            }
        }

    }

    /// <summary>
    /// 界面更新
    /// </summary>
    private void UpdateUI(bool isBuySuccess = false)
    {
        // Everything is hidden first, so a null record, a missing config or an empty task list
        // leaves no stale page on screen.
        m_goCommonPage.SetActive(false);
        m_goPurchasePage.SetActive(false);
        m_goSalePage.SetActive(false);
        m_goBtnGoto.SetActive(false);
        m_goBtnSale.SetActive(false);

        CCityTradeInfo info = CData.cityInfo.nowTradeInfo;

        if (info != null)
        {
            CFunConfigUnitConfig cityInfoUnitConfig = Utils.GetHeroVipFunConfigUnit(300600);
            if (cityInfoUnitConfig != null)
            {
                // Cost grows linearly with refreshes already made, e.g. base fee 10, grow fee 5
                // and 2 refreshes give 20.
                nRefreshCost = cityInfoUnitConfig.nFunBaseFee + cityInfoUnitConfig.nFunGrowFee * info.nTradeRefreshTimes;
                m_labelBtnResetCost.text = nRefreshCost.ToString();
            }
            #region 剩余经商次数显示
            // Only the first task of the trade requirement type is used. Remaining trades are its
            // nData11 minus nTradeBuyTimes, e.g. 5 - 3 = 2 shows the last-times text, and 0 or
            // less shows no_times. If the task entry is null, lastTimes stays 0 and taskName stays
            // empty.
            List<CTaskTemplateUnitConfig> taskList = CConfig.Task.GetTaskByRequireType(CTaskTemplateConfig.MAP_EVENT_TRADE);//取得剩余经商次数
            if (taskList != null && taskList.Count > 0)
            {
                int lastTimes = 0;
                string taskName=string.Empty;
                CTaskTemplateUnitConfig task = taskList[0];
                if (task != null)
                {
                    lastTimes = task.nData11 - info.nTradeBuyTimes;
                    taskName = task.strName;
                    if (lastTimes > 0)
                    {
                        m_labelLeftTime.text = CConfig.CString.FormatStr("city_trade_last_times", lastTimes);
                    }
                    else
                    {
                        m_labelLeftTime.text = CConfig.CString.GetStr("city_trade_no_times");
                    }
                }
                #region 前往按钮文本
                // City names are wrapped in NGUI colour tags. The goto text names the buy city
                // until goods are held, then the sale city.
                string sellCityName = "[ffd97d]" + CConfig.CityType.GetCityName(info.nSaleCityID) + "[-]";
                string buyCityName = "[ffd97d]" + CConfig.CityType.GetCityName(info.nBuyCityID) + "[-]";
                //前往按钮文本
                if (info.nGoodsID == 0)
                {
                    m_labelBtnGoto.text = CConfig.CString.FormatStr("city_trade_goto_city", buyCityName);
                }
                else
                {
                    m_labelBtnGoto.text = CConfig.CString.FormatStr("city_trade_goto_city", sellCityName);
                }
                #endregion
                //界面文本信息
                CCityTypeUnitConfig buyCityTypeCfg = CConfig.CityType.GetCityByID(info.nBuyCityID);
                // The description and the page choice below both depend on the buy city's config;
                // without it the panel stays blank.
                if (buyCityTypeCfg != null)
                {
                    CTradeMessageUnitConfig tradeMessage = CConfig.TradeMessage.GetTradeMessageConfigByID(buyCityTypeCfg.nGoodType);
                    if (tradeMessage != null)
                    {
                        // The multiplier depends only on the news level, which is the level a
                        // refresh changes.
                        float timers = CConfig.Config.GetTradeAwardTimes(info.nNewsLev);
                        if (isRewset)
                        {
                            m_goResetEffect.SetActive(true);
                            isRewset = false;
                        }
                        
                        // A redraw with the same multiplier as the previous one shows the
                        // unchanged tip, unless it follows a purchase.
                        if (m_lastRate != timers)
                        {
                            m_lastRate = timers;
                        }
                        else 
                        {
                            if (!isBuySuccess)
                            {
                                CUIPanelContral.ShowTipByKey("city_trade_coin_rate_unchanged");
                            }
                        }

                        string title = CConfig.CString.FormatStr("city_trade_title", taskName,CConfig.TradeMessage.GetTradeAwardColor(info.nNewsLev), timers);
                        string content = tradeMessage.GetMessageByLevel(info.nNewsLev);
                        // With no goods and exactly 0 trades left, the description becomes the
                        // no-times text and the count label is hidden. Otherwise it is the title,
                        // a blank line and the blue-tagged content, where content placeholder {0}
                        // gets the sale city and {1} the buy city.
                        if (info.nGoodsID == 0 && lastTimes == 0)
                        {
                            SetDesc(CConfig.CString.GetStr("city_trade_no_times"));
                            m_labelLeftTime.gameObject.SetActive(false);
                        }
                        else
                        {
                            SetDesc(
                                 String.Format("{0}\n\n{1}{2}",
                                     title,
                                     "[5fd1ff]",//格式标记
                                     String.Format(content, sellCityName, buyCityName)
                                 ));
                            m_labelLeftTime.gameObject.SetActive(true);
                        }
                        
                    }
                #endregion
                    // Page choice: at the buy city, the common page if lastTimes is exactly 0,
                    // else the purchase page. At the sale city, the sale page only while goods are
                    // held. Anywhere else, the common page.
                    if (CGlobalData.nowSelectCity != null &&  CGlobalData.nowSelectCity.nID == info.nBuyCityID)
                    {
                        if (lastTimes == 0)
                        {
                            UpdateCommonPage(lastTimes);
                        }
                        else
                        {
                            UpdatePurchasePage();
                        }

                    }
                    //界面更新
                    else if (CGlobalData.nowSelectCity != null && CGlobalData.nowSelectCity.nID == info.nSaleCityID)
                    {
                        if (info.nGoodsID == 0)
                        {
                            UpdateCommonPage(lastTimes);
                        }
                        else
                        {
                            UpdateSalePage();
                        }
                    }
                    else
                    {
                        UpdateCommonPage(lastTimes);
                    }
                }
            }
        }
    }

    #region 不同面板的显示
    /// <summary>
    /// 常规界面
    /// </summary>
    private void UpdateCommonPage(int lastTimes)
    {
        // Button states: with no goods and 0 trades left, reset and goto are hidden. With no
        // goods, both are shown. With goods held, only goto is shown. A null record leaves reset
        // shown and goto as UpdateUI left it.
        CCityTradeInfo info = CData.cityInfo.nowTradeInfo;
        Utils.SetActiveSafety(m_goCommonPage, true);
        Utils.SetActiveSafety(m_goPurchasePage, false);
        Utils.SetActiveSafety(m_goSalePage, false);

        m_goBtnReset.gameObject.SetActive(true);

        if (info != null)
        {
            if (lastTimes == 0 && info.nGoodsID == 0)
            {
                m_goBtnReset.SetActive(false);
                m_goBtnGoto.SetActive(false);
            }
            else
            {
                if (info.nGoodsID == 0)
                {
                    m_goBtnReset.SetActive(true);
                }
                else
                {
                    m_goBtnReset.SetActive(false);
                }
                m_goBtnGoto.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 汇聚界面
    /// </summary>
    private void UpdatePurchasePage()
    {
        // Slot i shows goods index i of the buy city's goods type. The held good is marked bought
        // and disabled. With nothing held, every filled slot is selectable. While another good is
        // held, the other slots are disabled and reset is hidden.
        CCityTradeInfo info = CData.cityInfo.nowTradeInfo;
        if (info == null)
            return;
        Utils.SetActiveSafety(m_goCommonPage, false);
        Utils.SetActiveSafety(m_goPurchasePage, true);
        Utils.SetActiveSafety(m_goSalePage, false);

        m_goBtnReset.gameObject.SetActive(true);

        CCityTypeUnitConfig buyCityTypeCfg = CConfig.CityType.GetCityByID(info.nBuyCityID);
        if (buyCityTypeCfg != null)
        {
            for (int i = 0; i < m_lstPurchaseitem.Count; i++)
            {

                if (m_lstPurchaseitem[i] == null)
                    continue;
                CTradeGoodsUnitConfig goods = CConfig.TradeGoods.GetGoodInfoByGoodType(buyCityTypeCfg.nGoodType, i);
                if (goods == null)
                    continue;
                m_lstPurchaseitem[i].SetData(goods, true);
                int goodID = goods.nGoodID;
                if (goodID == info.nGoodsID)
                {
                    m_lstPurchaseitem[i].isBuy = true;
                    m_lstPurchaseitem[i].isEnabled = false;
                }
                else
                {
                    if (info.nGoodsID == 0)
                    {
                        m_lstPurchaseitem[i].isBuy = false;
                        m_lstPurchaseitem[i].isEnabled = true;
                    }
                    else
                    {
                        m_lstPurchaseitem[i].isBuy = false;
                        m_lstPurchaseitem[i].isEnabled = false;
                        m_goBtnReset.gameObject.SetActive(false);
                    }
                }
            }
        }
        #region 购买货物 和 寻找货物
        // Once goods are held, goto leads on to the sale city.
        if (info.nGoodsID > 0)
        {
            m_goBtnGoto.SetActive(true);
        }
        #endregion
    }

    /// <summary>
    /// 卖出界面
    /// </summary>
    private void UpdateSalePage()
    {
        CCityTradeInfo info = CData.cityInfo.nowTradeInfo;
        if (info == null)
            return;
        Utils.SetActiveSafety(m_goCommonPage, false);
        Utils.SetActiveSafety(m_goPurchasePage, false);
        Utils.SetActiveSafety(m_goSalePage, true);
        m_goBtnReset.gameObject.SetActive(false);
        // Shows the held good on the sale page in non-purchase mode.
        CTradeGoodsUnitConfig goods = CConfig.TradeGoods.GetGoodInfoByID(info.nGoodsID);
        m_cityTradeSellitem.SetData(goods, false);
        #region 出售货物
        if (info.nGoodsID > 0)
        {
            m_goBtnSale.SetActive(true);
        }
        CTradeGoodsUnitConfig tradeGoods = CConfig.TradeGoods.GetGoodInfoByID(CData.cityInfo.nowTradeInfo.nGoodsID);
        if (tradeGoods != null)
        {
            float timers = CConfig.Config.GetTradeAwardTimes(info.nNewsLev);
            // Base reward is the sell value times the news multiplier, truncated, e.g. 800 money
            // at 1.5 gives 1200. It is updated only when nSellMoney is positive; otherwise the
            // earlier cached values remain.
            if (tradeGoods.nSellMoney > 0)
            {
                nBaseSaleMoney = (int)(tradeGoods.nSellMoney * timers);
                nBaseSaleHonor = (int)(tradeGoods.nSellHonor * timers);
            }
        }
        #endregion
    } 
    #endregion

    /// <summary>
    /// The same text goes to all three page labels, so whichever page UpdateUI activates shows it.
    /// </summary>
    private void SetDesc(string desc)
    {
        m_labelCommonDesc.text = desc;
        m_labelPurchaseDesc.text = desc;
        m_labelSaleDesc.text = desc;
    }
    #region 出售按钮事件
    /// <summary>
    /// The result arrives through the strTradeSale event, handled by OnTradeSaleSuccess.
    /// </summary>
    private void OnBtnSaleClickEvent(GameObject go)
    {
        CData.cityInfo.TradeSale();
    } 
    #endregion

    #endregion
}
