/*
 * Runs the shop panel's tabs, currency display and mystery-shop refresh area. Awake binds these to
 * child objects by fixed paths and registers handlers on EventDispatcher.GameWorld, and OnDestroy
 * unregisters the same handlers. When the LoadUIComplete event names the shop panel, InitScreen
 * hides tabs whose features are closed, stacks the visible tabs and replays the click handler for
 * the stored CGlobalData.nowShopType. Each tab handler stores its shop type, selects its button,
 * sends any server query it needs and recomputes level and currency; replies come back as events
 * that redraw the ShopItemList. The mystery tab also runs a one-second CTimer that Update uses to
 * tick a countdown and re-query items once the server end time has passed.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;


/// <summary>
/// 文件：ShopMainPanel.cs
/// 描述：商店主面板
/// </summary>
public class ShopMainPanel : MonoBehaviour
{
    /// <summary>
    /// Vertical gap in local units between stacked tabs: SortButtonsPosition puts the visible tab
    /// at index i at y = -i * 72, so the third visible tab sits at -144.
    /// </summary>
    private const int BUTTON_Y_SPACE = 72;
    /// <summary>
    /// Minimum seconds of Time.time between automatic item re-queries after the mystery shop end
    /// time has passed, so the once-per-second countdown does not send a query on every tick.
    /// </summary>
    private const float AUTO_REFRESH_DELAY_SEC = 5.0f;      //秘密商店自动刷新间隔
    private GameObject goMainPanel;
    /// <summary>
    /// List component under ShopInfo/ItemList that draws the items; every redraw in this class goes
    /// through UpdateShopPanel or UpdateMysteriousShopList on it.
    /// </summary>
    private ShopItemList subShopItemList;
    // left tabs
    private UITabMenuButton btnArenaShop;
    private UITabMenuButton btnMineShop;
    private UITabMenuButton btnTreasureShop;
    private UITabMenuButton btnCorpShop;
    private UITabMenuButton btnGongXun;
    private UITabMenuButton btnGeneral;             //将才碎片商店
    private UITabMenuButton btnEqupment;            //装备碎片
    private UITabMenuButton btnExpedition;          //远征商店
    private UITabMenuButton btnBlackMarket;         //神秘商店
      
    /// <summary>
    /// UpdateCurrencyUnit hides all three units and then fills and shows only the first one for a
    /// non-mystery shop.
    /// </summary>
    private ShopCurrencyUnitItem currencyUnit1;
    private ShopCurrencyUnitItem currencyUnit2;
    private ShopCurrencyUnitItem currencyUnit3;
    /// <summary>
    /// The Label child of CurrencyUnit1; it shows the currency name that UpdateCurrencyUnit sets
    /// for the selected shop.
    /// </summary>
    private UILabel labelCurrencyName;  //货币名字

    /// <summary>
    /// Tab that is currently selected. ChangeSelectButton sets it selected with isEnabled false,
    /// and InitButtons marks it selected again after clearing every tab. It is null until the first
    /// tab handler runs.
    /// </summary>
    private UITabMenuButton nowSelectButton = null;
    /// <summary>
    /// Pairs a visible tab with the shop type it opens, so SortButtonsPosition can place the
    /// buttons and also take the first pair's type as the default shop.
    /// </summary>
    private struct BtnData
    {
        public int shopType;
        public UITabMenuButton button;

        public BtnData(int type, UITabMenuButton btn)
        {
            shopType = type;
            button = btn;
        }
    }

    //货币单位列表
    private GameObject m_goCurrencyUnitList;

    //神秘商店
    private GameObject m_goFresh;   //刷新显示区域
    private ExButton m_btnRefresh;  //刷新按钮
    private UILabel m_labelNextFresh;
    private UILabel m_labelLeftFreshTimes;
    private UILabel m_labelFreshPrice;
    /// <summary>
    /// Set only by UpdateCost, as the configured limit minus the used count. It starts at 0, so a
    /// refresh click before the first item reply reaches UpdateCost opens the buy-refresh-times tip
    /// instead of refreshing.
    /// </summary>
    private int m_nLeftFreshTimes = 0;
    /// <summary>
    /// One-second timer started by the mystery tab and by each countdown update; every other tab
    /// handler calls Clear on it, so Update stops ticking the countdown.
    /// </summary>
    private CTimer m_timerFreshTime = new CTimer();
    /// <summary>
    /// Time.time of the last automatic re-query. It starts at 0, so the first automatic re-query
    /// needs Time.time above 5 seconds.
    /// </summary>
    private float m_nLastAutoRefreshtime;       //最新刷新时间


    private void Awake()
    {
       // Every lookup in Awake uses a fixed child path, so the prefab hierarchy must keep these
       // names for the fields to be found.
       this.goMainPanel = Utils.FindChildByPath(this.gameObject, "MainPanel");
       this.subShopItemList = this.goMainPanel.transform.FindChild("ShopInfo/ItemList").GetComponent<ShopItemList>();
       // left tabs
       this.btnArenaShop = Utils.FindChildComponentByPath<UITabMenuButton>(this.goMainPanel.gameObject, "ButtonList/BtnArenaShop");
       // Most tabs attach EventDelegates to onClick. The expedition and black market tabs use
       // Utils.UIOnClick instead, and their handlers take a GameObject that defaults to null so
       // that InitScreen can call them with no argument.
       this.btnArenaShop.onClick.Add(new EventDelegate(this.OnBtnArenaShopClick));
       btnMineShop = Utils.FindChildComponentByPath<UITabMenuButton>(this.goMainPanel.gameObject, "ButtonList/BtnMineShop");
       this.btnMineShop.onClick.Add(new EventDelegate(this.OnBtnMiniShopClick));
       btnMineShop.gameObject.SetActive(false);
       this.btnTreasureShop = Utils.FindChildComponentByPath<UITabMenuButton>(this.goMainPanel.gameObject, "ButtonList/BtnTreasureShop");
       this.btnTreasureShop.onClick.Add(new EventDelegate(this.OnBtnTreasureShopClick));
       this.btnCorpShop = Utils.FindChildComponentByPath<UITabMenuButton>(this.goMainPanel.gameObject, "ButtonList/BtnCorpShop");
       this.btnCorpShop.onClick.Add(new EventDelegate(this.OnBtnCorpShopClick));
       // Starts hidden; LockButton shows it only for a player with a corps id above 0.
       btnCorpShop.gameObject.SetActive(false);
       //军功商店
       this.btnGongXun = Utils.FindChildComponentByPath<UITabMenuButton>(this.goMainPanel.gameObject, "ButtonList/BtnPeerageShop");
       this.btnGongXun.onClick.Add(new EventDelegate(this.OnBtnGongXunShopClick));
        //将才碎片商店
       this.btnGeneral = Utils.FindChildComponentByPath<UITabMenuButton>(this.goMainPanel.gameObject, "ButtonList/BtnGeneralShop");
       this.btnGeneral.onClick.Add(new EventDelegate(this.OnBtnGeneralShopClick));

       //装备碎片
       this.btnEqupment = Utils.FindChildComponentByPath<UITabMenuButton>(this.goMainPanel.gameObject, "ButtonList/BtnEquipmentShop");
       this.btnEqupment.onClick.Add(new EventDelegate(this.OnBtnEquipmentShopClick));

       this.btnExpedition = Utils.FindChildComponentByPath<UITabMenuButton>(this.goMainPanel.gameObject, "ButtonList/BtnExpeditionShop");
       Utils.UIOnClick(this.btnExpedition.gameObject, OnBtnExpeditionShopClick);

       this.btnBlackMarket = Utils.FindChildComponentByPath<UITabMenuButton>(this.goMainPanel.gameObject, "ButtonList/BtnBlackMarketShop");
       Utils.UIOnClick(this.btnBlackMarket.gameObject, OnBtnBlackMarketClick); 
       //货币单位
       Transform tTarget = this.goMainPanel.transform.FindChild("ShopInfo");
       m_goCurrencyUnitList = tTarget.FindChild("CurrencyUnitList").gameObject;
       this.currencyUnit1 = m_goCurrencyUnitList.transform.FindChild("CurrencyUnit1").GetComponent<ShopCurrencyUnitItem>();
       this.currencyUnit2 = m_goCurrencyUnitList.transform.FindChild("CurrencyUnit2").GetComponent<ShopCurrencyUnitItem>();
       this.currencyUnit3 = m_goCurrencyUnitList.transform.FindChild("CurrencyUnit3").GetComponent<ShopCurrencyUnitItem>();
       this.labelCurrencyName = m_goCurrencyUnitList.transform.FindChild("CurrencyUnit1/Label").GetComponent<UILabel>();
       // All currency units start hidden until UpdateCurrencyUnit picks the one to show for the
       // selected shop.
       this.currencyUnit1.gameObject.SetActive(false);
       this.currencyUnit2.gameObject.SetActive(false);
       this.currencyUnit3.gameObject.SetActive(false);

       //神秘商店
       m_goFresh = tTarget.FindChild("Fresh").gameObject;
       m_labelNextFresh = m_goFresh.transform.FindChild("NextFreshLabel").GetComponent<UILabel>();
       m_labelLeftFreshTimes = m_goFresh.transform.FindChild("FreshTimesLabel").GetComponent<UILabel>();
       m_labelFreshPrice = m_goFresh.transform.FindChild("RefreshButton/PirceLabel").GetComponent<UILabel>();
       // The refresh area stays hidden until the mystery tab or UpdateCost turns it on.
       m_goFresh.SetActive(false);
       m_btnRefresh = m_goFresh.transform.FindChild("RefreshButton").GetComponent<ExButton>();
       m_btnRefresh.onClick.Add(new EventDelegate(this.OnClickBlackMarketRefreshBtn));
       //注册事件
       EventDispatcher.GameWorld.Regist("LoadUIComplete", this.OnLoadUICompleteEvent);
       EventDispatcher.GameWorld.Regist("QueryShopItem", this.onUpdateShopItemEvent);
       EventDispatcher.GameWorld.Regist("BuyShopItem", this.onShopBuySuccess);
       // Several different server replies share onRefreshDisplayEvent. It recomputes the level for
       // whichever tab is current and redraws the list with a reset.
       EventDispatcher.GameWorld.Regist("strTypeQueryTreasureChallengeScore", this.onRefreshDisplayEvent);
       EventDispatcher.GameWorld.Regist("strTypeQueryTreasureChallengeDuplicate", this.onRefreshDisplayEvent);
       EventDispatcher.GameWorld.Regist("UpdateArenaRankInfo", this.onRefreshDisplayEvent);       
       EventDispatcher.GameWorld.Regist("QueryMinInfo", this.onRefreshDisplayEvent);
       EventDispatcher.GameWorld.Regist("strCorpQueryMemberDetail", this.onRefreshDisplayEvent);      
       EventDispatcher.GameWorld.Regist("QueryUserBuyItemSuccess", this.OnQueryBuyTimesSuccess);
       EventDispatcher.GameWorld.Regist("ShowGeneralShopExchangeInfo", ShowGeneralShopExchangeInfo);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", this.OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("QueryShopItem", this.onUpdateShopItemEvent);
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", this.onShopBuySuccess);
        EventDispatcher.GameWorld.UnRegist("strTypeQueryTreasureChallengeScore", this.onRefreshDisplayEvent);
        EventDispatcher.GameWorld.UnRegist("strTypeQueryTreasureChallengeDuplicate", this.onRefreshDisplayEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateArenaRankInfo", this.onRefreshDisplayEvent);        
        
        EventDispatcher.GameWorld.UnRegist("QueryMinInfo", this.onRefreshDisplayEvent);
        
        EventDispatcher.GameWorld.UnRegist("strCorpQueryMemberDetail", this.onRefreshDisplayEvent);        
       
        EventDispatcher.GameWorld.UnRegist("QueryUserBuyItemSuccess", this.OnQueryBuyTimesSuccess);
        EventDispatcher.GameWorld.UnRegist("ShowGeneralShopExchangeInfo", ShowGeneralShopExchangeInfo);
    }

    private void Update()
    {
        // The countdown advances only when the timer reports TimeOver. UpdateNextRefreshTime
        // restarts the timer, so the label updates about once a second while a mystery type stays
        // current.
        if (m_timerFreshTime.TimeOver())
        {
            // The mystery types are tested as the inclusive range SHOP_MYSTERY_NORMAL to
            // SHOP_MYSTERY_GOLD; InitScreen, UpdateCurrencyUnit and UpdateShopList use the same
            // range test.
            if (CGlobalData.nowShopType >= (int)stShopOpt.TYPE.SHOP_MYSTERY_NORMAL
            && CGlobalData.nowShopType <= (int)stShopOpt.TYPE.SHOP_MYSTERY_GOLD)
            {
                UpdateNextRefreshTime();
            }
        }
    }

    /// <summary>
    /// Clears the selection on every tab and then selects the remembered tab again, so after a
    /// reload the highlight matches nowSelectButton. The isEnabled flags are left as they were.
    /// </summary>
    private void InitButtons()
    {
        this.btnArenaShop.isSelect = false;

        this.btnCorpShop.isSelect = false;
        this.btnGongXun.isSelect = false;
        this.btnTreasureShop.isSelect = false;
        this.btnEqupment.isSelect = false;
        this.btnMineShop.isSelect = false;
        this.btnGeneral.isSelect = false;
        btnBlackMarket.isSelect = false;
        btnExpedition.isSelect = false;

        if (nowSelectButton != null)
        {
            nowSelectButton.isSelect = true;
        }
    }


    /// <summary>
    /// Non-mystery tab handlers follow one order: hide the refresh area and clear the timer, store
    /// the shop type, send the tab's own query, select the tab, then call UpdateShopList. This tab
    /// does not redraw the list itself; the list is drawn when one of the events bound to
    /// onRefreshDisplayEvent arrives.
    /// </summary>
    private void OnBtnArenaShopClick()
    {
        m_goFresh.SetActive(false);
        m_timerFreshTime.Clear();
        // nowShopType must be set before UpdateShopList, because UpdateShopList and
        // UpdateCurrencyUnit branch on it.
        CGlobalData.nowShopType = (int)stShopOpt.TYPE.SHOP_ARENA;
        CData.arena.SendArenaAsk(stArenaRankOpt.TYPE.ACT_TYPE_QUERY, 0, 0, 0);

        ChangeSelectButton(btnArenaShop);
        this.UpdateShopList();
        return;
    }

    private void OnBtnMiniShopClick()
    {
        m_goFresh.SetActive(false);
        m_timerFreshTime.Clear();
        CGlobalData.nowShopType = (int)stShopOpt.TYPE.SHOP_MINE;
        CData.social.QueryMinInfo();
        ChangeSelectButton(btnMineShop);
        this.UpdateShopList();
    }

    private void OnBtnTreasureShopClick()
    {
        m_goFresh.SetActive(false);
        m_timerFreshTime.Clear();
        CGlobalData.nowShopType = (int)stShopOpt.TYPE.SHOP_TREASURE_CHALLENGE;
        // Like the arena tab, this tab relies on the score reply event to redraw the list.
        CData.duplicate.QueryTreasureActiveScore();
        ChangeSelectButton(btnTreasureShop);
        this.UpdateShopList();
    }

    private void OnBtnCorpShopClick()
    {
        m_goFresh.SetActive(false);
        m_timerFreshTime.Clear();
        CGlobalData.nowShopType = (int)stShopOpt.TYPE.SHOP_CORPS;
        // Queries the player's own corps by nCorpsID; the list redraw waits for the
        // strCorpQueryMemberDetail event.
        CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
        ChangeSelectButton(btnCorpShop);
        this.UpdateShopList();
    }

    /// <summary>
    /// Tabs that need no server data redraw at once with RefreshShopListDisplay(true), after
    /// UpdateShopList has set the level.
    /// </summary>
    private void OnBtnGongXunShopClick()
    { 
        m_goFresh.SetActive(false);
        m_timerFreshTime.Clear();
        CGlobalData.nowShopType = (int)stShopOpt.TYPE.SHOP_OFFICAL_MONEY;
        ChangeSelectButton(btnGongXun);
        this.UpdateShopList();
        RefreshShopListDisplay(true);
    }

    private void OnBtnGeneralShopClick()
    { 
        m_goFresh.SetActive(false);
        m_timerFreshTime.Clear();
        CGlobalData.nowShopType = (int)stShopOpt.TYPE.SHOP_FRAGMENT_MAIE;
        ChangeSelectButton(btnGeneral);
        this.UpdateShopList();
        RefreshShopListDisplay(true);
        // UpdateShopList has just reset nowShopDisplayLevel to 0, so this looks up the items at
        // display level 0. The first item is sent as the initial exchange selection, and nothing
        // is dispatched when the list is empty.
        List<CShopItemUnitConfig> cshopUnitConfig = CConfig.ShopItem.GetShopItems(CGlobalData.nowShopType, CGlobalData.nowShopDisplayLevel);
        if (cshopUnitConfig.Count != 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("ShowGeneralShopExchangeInfo");
            EventDispatcher.GameWorld.DispatchEvent("ChangeGeneralShopExchangeInfo", cshopUnitConfig[0]);
        }
    }

    private void OnBtnEquipmentShopClick()
    {
        m_goFresh.SetActive(false);
        m_timerFreshTime.Clear();
        CGlobalData.nowShopType = (int)stShopOpt.TYPE.SHOP_FRAGMENT_EQUIPMENT;
        ChangeSelectButton(btnEqupment);
        this.UpdateShopList();
        RefreshShopListDisplay(true);
    }

    private void OnBtnExpeditionShopClick(GameObject go = null)
    { 
        m_goFresh.SetActive(false);
        m_timerFreshTime.Clear();
        CGlobalData.nowShopType = (int)stShopOpt.TYPE.SHOP_EXPEDITION;
        ChangeSelectButton(btnExpedition);
        this.UpdateShopList();
        RefreshShopListDisplay(true);
    }

    /// <summary>
    /// Shows the refresh area and starts the countdown before storing the type. nowShopType becomes
    /// the player's current mystery type from CData.shop rather than a fixed enum value, and
    /// UpdateCurrencyUnit then hides the currency list for that range.
    /// </summary>
    private void OnBtnBlackMarketClick(GameObject go = null)
    {
        m_goFresh.SetActive(true);
        // Runs once right away so the label has a value before the first timer tick.
        UpdateNextRefreshTime();
        m_timerFreshTime.Startup(1.0f);   
        CGlobalData.nowShopType = CData.shop.nMySteryShopType;
        ChangeSelectButton(btnBlackMarket);
        UpdateCurrencyUnit();
        // Sends three queries: shop info, the item list for this type (accepted by
        // onUpdateShopItemEvent only if the type matches), and per-user purchase data.
        CData.shop.QueryMysteryShopInfo();
        CData.item.QueryShopItem((byte)CData.shop.nMySteryShopType);
        CData.shop.QueryShopUsers((byte)CData.shop.nMySteryShopType);
    }

    //---------------------------------------变更选择按钮-----------------------------------------
    private void ChangeSelectButton(UITabMenuButton exButton)
    {
        // Re-enables the previous tab before disabling the new one. If the same tab is passed
        // again, it ends up selected and disabled, as it was.
        if (this.nowSelectButton != null)
        {
            this.nowSelectButton.isSelect = false;
            this.nowSelectButton.isEnabled = true;
        }
        this.nowSelectButton = exButton;
        this.nowSelectButton.isSelect = true;
        this.nowSelectButton.isEnabled = false;
    }


    //--------------------------加载完成--------------------------
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // This handler fires for every panel load; only the Shop panel id goes on.
        int panelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (panelID == (int)EPanelID.Shop)
        {
            this.InitButtons();
            // InitScreen may replace a zero nowShopType with the top visible tab's type and has
            // already run that tab's handler, so the check below sees the final type.
            this.InitScreen();
            //打开的界面是将才碎片商店
            if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_FRAGMENT_MAIE)
            {
                List<CShopItemUnitConfig> cshopUnitConfig = CConfig.ShopItem.GetShopItems(CGlobalData.nowShopType, CGlobalData.nowShopDisplayLevel);
                if (cshopUnitConfig.Count != 0)
                {
                    EventDispatcher.GameWorld.DispatchEvent("ShowGeneralShopExchangeInfo");
                    EventDispatcher.GameWorld.DispatchEvent("ChangeGeneralShopExchangeInfo", cshopUnitConfig[0]);
                }
            }    
        }
        return null;
    }

    /// <summary>
    /// Shows or hides each tab. Most tabs have two gates: IsFunOpen on the player's function-open
    /// state and a fixed id checked with CConfig.FunOpen.IsLocked. The black market also needs a
    /// positive nMySteryShopType, and the corps tab needs nCorpsID above 0. The treasure tab checks
    /// only IsLocked, and the general tab checks only the config flag IsGeneralShopOpen. The mine
    /// tab is not touched here.
    /// </summary>
    private void LockButton()
    {
        //神秘商店开启
        if (CData.playerInfo.IsFunOpen((int)CONST_FUNCTION_OPEN_ID.FUNC_RES_MISTORY_SHOP) == true)
        {
            if (CData.shop.nMySteryShopType > 0)
            {
                btnBlackMarket.gameObject.SetActive(true);
            }
            else
            { 
                btnBlackMarket.gameObject.SetActive(false);
            }
        }
        else
        { 
            btnBlackMarket.gameObject.SetActive(false);
        }
        //竞技场大奖赛功能开启
        if (CData.playerInfo.IsFunOpen((int)CONST_FUNCTION_OPEN_ID.FUNC_ENTRANCE_ARENA) == true)
        {
            if (!CConfig.FunOpen.IsLocked(4019))
            {
                btnArenaShop.gameObject.SetActive(true);
            }
            else
            { 
                btnArenaShop.gameObject.SetActive(false);
            }
        }
        else
        { 
            btnArenaShop.gameObject.SetActive(false);
            
        }

        //秘境功能开启
        if (!CConfig.FunOpen.IsLocked(4016))
        {
            btnTreasureShop.gameObject.SetActive(true);
        }
        else
        { 
            btnTreasureShop.gameObject.SetActive(false);
        }
        
        //联盟副本功能开启
        if (CData.playerInfo.IsFunOpen((int)CONST_FUNCTION_OPEN_ID.FUNC_RES_CORPS) == true)
        {
            if (!CConfig.FunOpen.IsLocked(4018) && CData.playerInfo.nCorpsID > 0)
            {
                btnCorpShop.gameObject.SetActive(true);
                // Also cleared, so a newly shown corps tab does not start highlighted.
                btnCorpShop.isSelect = false;
            }
            else
            { 
                btnCorpShop.gameObject.SetActive(false);
            }
        }
        else
        { 
            btnCorpShop.gameObject.SetActive(false);
        }
        
        //将才碎片商店
        if (CConfig.Config.IsGeneralShopOpen)
        {
            btnGeneral.gameObject.SetActive(true);
        }
        else
        { 
            btnGeneral.gameObject.SetActive(false);
        }

        //军功币商店
        if (!CConfig.FunOpen.IsLocked(4020))
        {
            if (CData.playerInfo.IsFunOpen((int)CONST_FUNCTION_OPEN_ID.FUNC_RES_POT))
            {
                btnGongXun.gameObject.SetActive(true);
            }
            else
            { 
                btnGongXun.gameObject.SetActive(false);
            }
        }
        else
        { 
            btnGongXun.gameObject.SetActive(false);
        }
        //装备碎片
        if (!CConfig.FunOpen.IsLocked(4021))
        {
            if (CData.playerInfo.IsFunOpen((int)CONST_FUNCTION_OPEN_ID.FUNC_RES_EQUIPMENT_MVALUE))
            {
                btnEqupment.gameObject.SetActive(true);
            }
            else
            { 
                btnEqupment.gameObject.SetActive(false);
            }
        }
        else
        { 
            btnEqupment.gameObject.SetActive(false);
        }

        //远征商店
        if (CData.playerInfo.IsFunOpen((int)CONST_FUNCTION_OPEN_ID.FUNC_ENTRANCE_WARTORY))
        {
            if (!CConfig.FunOpen.IsLocked(4017))
            {
                btnExpedition.gameObject.SetActive(true);
            }
            else
            { 
                btnExpedition.gameObject.SetActive(false);
            }
        }
        else
        {
            btnExpedition.gameObject.SetActive(false);
        }
    }

    // 初始化界面时立即调用
    private void InitScreen()
    {
        // Order matters: LockButton sets visibility, SortButtonsPosition places only the visible
        // tabs and may fill a zero nowShopType, and only then is a handler chosen. The handler is
        // chosen from nowShopType alone, even if LockButton hid that tab. A type that matches no
        // branch, such as the mine shop, opens no tab.
        LockButton();
        SortButtonsPosition();
        if (CGlobalData.nowShopType >= (int)stShopOpt.TYPE.SHOP_MYSTERY_NORMAL
            && CGlobalData.nowShopType <= (int)stShopOpt.TYPE.SHOP_MYSTERY_GOLD)
        {
            OnBtnBlackMarketClick();
        }
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_ARENA)
        {
            this.OnBtnArenaShopClick();
        }
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_TREASURE_CHALLENGE)
        {
            this.OnBtnTreasureShopClick();
        }
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_CORPS)
        {
            this.OnBtnCorpShopClick();
        }
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_OFFICAL_MONEY)
        {
            this.OnBtnGongXunShopClick();
        }
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_FRAGMENT_MAIE)
        { 
            this.OnBtnGeneralShopClick();
        }
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_FRAGMENT_EQUIPMENT)
        {
            this.OnBtnEquipmentShopClick();
        }
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_EXPEDITION)
        {
            this.OnBtnExpeditionShopClick();
        }
        // Sent with the final nowShopType even when no branch matched.
        CData.shop.QueryShopUsers((byte)CGlobalData.nowShopType);
    }

    // 按顺序重新排序按钮
    private void SortButtonsPosition()
    {
        // 获取显示的按钮
        List<BtnData> valid = new List<BtnData>();
        // The order of these checks is the top-to-bottom order of the tabs, and hidden tabs are
        // skipped so there are no gaps. For example, with the black market and arena hidden, the
        // treasure tab goes to y 0 and the next visible tab to -72.
        if (btnBlackMarket.gameObject.activeSelf)
        {
            // Stored as SHOP_MYSTERY_NORMAL, the low end of the mystery range, so choosing it as
            // the default lands inside the range InitScreen tests for the black market.
            valid.Add(new BtnData((int)stShopOpt.TYPE.SHOP_MYSTERY_NORMAL, btnBlackMarket));
        }
        //竞技场大奖赛
        if (btnArenaShop.gameObject.activeSelf)
        {
            valid.Add(new BtnData((int)stShopOpt.TYPE.SHOP_ARENA, btnArenaShop));
        }
        //机巧秘境
        if (btnTreasureShop.gameObject.activeSelf)
        {
            valid.Add(new BtnData((int)stShopOpt.TYPE.SHOP_TREASURE_CHALLENGE, btnTreasureShop));
        }
        //联盟
        if (btnCorpShop.gameObject.activeSelf)
        {
            valid.Add(new BtnData((int)stShopOpt.TYPE.SHOP_CORPS, btnCorpShop));
        }
        //军功
        if (btnGongXun.gameObject.activeSelf)
        {
            valid.Add(new BtnData((int)stShopOpt.TYPE.SHOP_OFFICAL_MONEY, btnGongXun));
        }
        if (btnGeneral.gameObject.activeSelf)
        {
            valid.Add(new BtnData((int)stShopOpt.TYPE.SHOP_FRAGMENT_MAIE, btnGeneral));
        }
        if (btnEqupment.gameObject.activeSelf)
        {
            valid.Add(new BtnData((int)stShopOpt.TYPE.SHOP_FRAGMENT_EQUIPMENT, btnEqupment));
        }
        if (btnExpedition.gameObject.activeSelf)
        {
            valid.Add(new BtnData((int)stShopOpt.TYPE.SHOP_EXPEDITION, btnExpedition));
        }

        for (int i = 0; i < valid.Count; ++i)
        {
            valid[i].button.transform.localPosition = new Vector3(0.0f, -i * BUTTON_Y_SPACE , 0.0f);
        }

        // if nowShopType is 0, set the shop to the leftmost tab
        if (CGlobalData.nowShopType == 0 && valid.Count > 0)
        {
            CGlobalData.nowShopType = valid[0].shopType;
        }
    }

    //--------------------------关闭面版--------------------------
    void OnHiddenDone()
    {
        // Pops this panel's GameObject off the CUIManager panel stack.
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }


    //-------------------------------- 更新货币单位 ------------------------------
    private void UpdateCurrencyUnit()
    {
        //神秘商店,有自己的货币类型
        if (CGlobalData.nowShopType >= (int)stShopOpt.TYPE.SHOP_MYSTERY_NORMAL
            && CGlobalData.nowShopType <= (int)stShopOpt.TYPE.SHOP_MYSTERY_GOLD)
        {
            m_goCurrencyUnitList.SetActive(false);
            return;
        }
        else
        { 
            m_goCurrencyUnitList.SetActive(true);
        }
       
       
        this.currencyUnit1.gameObject.SetActive(false);
        this.currencyUnit2.gameObject.SetActive(false);
        this.currencyUnit3.gameObject.SetActive(false);

        // 竞技场大奖赛
        if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_ARENA)
        {
            this.currencyUnit1.gameObject.SetActive(true);
            this.currencyUnit1.SetUnitType((int)stShopOpt.PRICE_UINT.PRICE_UINT_ARENA);
            this.labelCurrencyName.text = CConfig.CString.GetStr("shop_award_arena");
            this.currencyUnit1.SetUnitAmount(CData.playerInfo.nArenaScore);
        }
            // 机巧秘境
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_TREASURE_CHALLENGE)
        {
            this.currencyUnit1.gameObject.SetActive(true);
            this.currencyUnit1.SetUnitType((int)stShopOpt.PRICE_UINT.PRICE_UINT_TREASURE_CHALLENGE);
            this.labelCurrencyName.text = CConfig.CString.GetStr("shop_award_treasure_challenge");
            this.currencyUnit1.SetUnitAmount(CData.duplicate.treasureActivePoint); 
        }
            // 联盟
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_CORPS)
        {
            this.currencyUnit1.gameObject.SetActive(true);
            this.currencyUnit1.SetUnitType((int)stShopOpt.PRICE_UINT.PRICE_UINT_CORPS_DONATE);
            this.labelCurrencyName.text = CConfig.CString.GetStr("shop_award_corps_donate");
            this.currencyUnit1.SetUnitAmount(CData.playerInfo.nCorpsDonate); 
        }
        //将魂碎片
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_FRAGMENT_MAIE)
        {
            this.currencyUnit1.gameObject.SetActive(true);
            this.currencyUnit1.SetUnitType((int)stShopOpt.PRICE_UINT.PRICE_UINT_FRAGMENT_MAIE);
            this.labelCurrencyName.text = CConfig.CString.GetStr("shop_award_role_fracmaie");
            // The fragment shops show an inventory item count through CData.item, while the other
            // shops read a score field on the player or duplicate data.
            this.currencyUnit1.SetUnitAmount(CData.item.GetAmountByTypeID(CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT));
        }
        //装备碎片
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_FRAGMENT_EQUIPMENT)
        {
            this.currencyUnit1.gameObject.SetActive(true);
            this.currencyUnit1.SetUnitType((int)stShopOpt.PRICE_UINT.PRICE_UINT_FRAGMENT_EQUIPMENT);
            this.labelCurrencyName.text = CConfig.CString.GetStr("shop_award_item_fravemnt");
            this.currencyUnit1.SetUnitAmount(CData.item.GetAmountByTypeID(Constants.EItemID_EquipFragment));
        }
        //远征商店
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_EXPEDITION)
        {
            this.currencyUnit1.gameObject.SetActive(true);
            this.currencyUnit1.SetUnitType((int)stShopOpt.PRICE_UINT.PRICE_UINT_EXPEDITION);
            this.labelCurrencyName.text = CConfig.CString.GetStr("shop_award_expediiion_money");
            this.currencyUnit1.SetUnitAmount(CData.playerInfo.nExpeditionScore);
        }
        //军功商店
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_OFFICAL_MONEY)
        {
            this.currencyUnit1.gameObject.SetActive(true);
            this.currencyUnit1.SetUnitType((int)stShopOpt.PRICE_UINT.PRICE_UINT_OFFICAL_MONEY);
            this.labelCurrencyName.text = CConfig.CString.GetStr("shop_award_offical_money");
            this.currencyUnit1.SetUnitAmount(CData.playerInfo.nOfficalMoney);            
        }
    }

    #region  //神秘商店
    //更新神秘商店列表
    object onUpdateShopItemEvent(params object[] objs)
    {
        // Ignores a null payload and any reply for a shop type other than the player's current
        // mystery type, so item queries for other shops do not reach the mystery list.
        Network.stQueryShopItemOpt stQueryShopItemOpt = EventDispatcher.GetParamValue<Network.stQueryShopItemOpt>(0, objs);
        if (stQueryShopItemOpt != null)
        {
            if (stQueryShopItemOpt.ucShopType == (byte)CData.shop.nMySteryShopType)
            {
                this.subShopItemList.UpdateMysteriousShopList(stQueryShopItemOpt);
                // Runs after each accepted reply, so the price and remaining count follow the
                // latest used-refresh count.
                UpdateCost();
            }
        }

        return null;
    }
    object onShopBuySuccess(params object[] objs)
    {
        // On a successful purchase, shows a tip for the item, re-queries the treasure score when
        // that shop is open (the purchase changes it), then refreshes the currency, recomputes the
        // level and redraws with isReset false, unlike the tab handlers.
        Network.stShopItemOpt stShopItemOpt = EventDispatcher.GetParamValue<Network.stShopItemOpt>(0, objs);
        //机巧秘境
        if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_TREASURE_CHALLENGE)
        {
            CData.duplicate.QueryTreasureActiveScore();
        }
        if (stShopItemOpt != null)
        {
            CShopItemUnitConfig cShopItem = CConfig.ShopItem.GetShopItemByID(stShopItemOpt.nShopItemID);
            if (cShopItem != null)
            {
                CItemTypeUnitConfig cItemType = CConfig.ItemType.GetItemTypeByID(cShopItem.nItemTypeID);
                if (cItemType != null)
                {
                    // The total shown is buy times multiplied by the per-purchase amount; for
                    // example, 3 buys of an item with nAmount 10 reads as the name then x30,
                    // colored by nQuery through GetStringByItemQuality.
                    string buyAll = Utils.FormatString(cItemType.strName, "x", stShopItemOpt.nBuyTimes * cShopItem.nAmount);
                    CUIPanelContral.ShowTipByKey("exchange_buy_item_tips", CStringUtils.GetStringByItemQuality(buyAll, cItemType.nQuery));
                }
            }
        }
        UpdateCurrencyUnit();
        this.UpdateShopList();
        RefreshShopListDisplay(false);
        return null;
    }
    object onRefreshDisplayEvent(params object[] objs)
    {
        // Recomputes the level before the redraw, so the reply data that arrived with the event,
        // such as rank or score, is applied to the list.
        UpdateShopList();
        RefreshShopListDisplay(true);
        return null;
    }
    //查询购买次数回来
    object OnQueryBuyTimesSuccess(params object[] objs)
    {
        // Purchase counts have arrived, so the panel redraws with isReset false.
        this.subShopItemList.UpdateShopPanel(false);
        return null;
    }
    //查询当前类型的混沌石和将魂石
    private void UpdateShopList()
    {
        // UpdateCurrencyUnit runs first, so the balance shown matches the type being leveled.
        UpdateCurrencyUnit();
        //竞技场大奖赛
        if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_ARENA)
        {
            CGlobalData.nowShopLevel = CData.arena.rankData.nRank;
        }
        //机巧秘境
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_TREASURE_CHALLENGE)
        {
            int level = CData.duplicate.nMilitrayDuplicateHighestLevelID > CData.duplicate.nMilitrayDuplicateStep ? CData.duplicate.nMilitrayDuplicateHighestLevelID : CData.duplicate.nMilitrayDuplicateStep;
            CGlobalData.nowShopLevel = level;
        }
            // 联盟
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_CORPS)
        {
            CGlobalData.nowShopLevel = CData.corps.GetMyCorpLevel();
        }
        //军功商店
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_OFFICAL_MONEY)
        {
            CGlobalData.nowShopLevel = CData.playerInfo.nTitle;
        }
        //将才碎片商店
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_FRAGMENT_MAIE)
        { 
            CGlobalData.nowShopLevel = 999;
        }
        //装备碎片
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_FRAGMENT_EQUIPMENT)
        {
            CGlobalData.nowShopLevel = 999;
        }
        //远征商店
        else if (CGlobalData.nowShopType == (int)stShopOpt.TYPE.SHOP_EXPEDITION)
        {
            int level = CData.duplicate.nExpeditionHighestID > CData.duplicate.nExpeditionDuplicateStep ? CData.duplicate.nExpeditionHighestID : CData.duplicate.nExpeditionDuplicateStep;
            CGlobalData.nowShopLevel = level;
        }
        //神秘商店
        else if (CGlobalData.nowShopType >= (int)stShopOpt.TYPE.SHOP_MYSTERY_NORMAL
            && CGlobalData.nowShopType <= (int)stShopOpt.TYPE.SHOP_MYSTERY_GOLD) 
        {
            CGlobalData.nowShopLevel = 999;
        }

        CData.shop.QueryShopUsers((byte)CGlobalData.nowShopType);
        // Runs on every call, so anything that reads the display level after UpdateShopList, such
        // as the general shop's exchange lookup, sees 0.
        CGlobalData.nowShopDisplayLevel = 0;
    }
    private void RefreshShopListDisplay(bool isReset)
    {
        // Activates the list before UpdateShopPanel, passes isReset through, and calls
        // ShowGeneralExchangeInfo for every shop type.
        this.subShopItemList.gameObject.SetActive(true);
        this.subShopItemList.UpdateShopPanel(isReset);

        this.subShopItemList.ShowGeneralExchangeInfo();
    }

    private object ShowGeneralShopExchangeInfo(params object[] objs)
    {
        return null;
    }

    //--------------------------------- 神秘商店 ---------------------------------
    //更新消费
    private void UpdateCost()
    {
        // Uses exact equality with nMySteryShopType rather than the mystery range, and hides the
        // refresh area otherwise.
        if (CGlobalData.nowShopType == CData.shop.nMySteryShopType)
        {
            m_goFresh.SetActive(true);
            
            int nTimes = CData.playerInfo.GetFunUserTime((int)CommonConst.FUN_TIMES_TYPE.FUN_TIMES_TYPE_SMYSTER_REFRUSH);
            CFunConfigUnitConfig cFunConfigUnitConfig = Utils.GetHeroVipFunConfigUnit((int)CONST_FUNCTION_OPEN_ID.FUNC_RES_MISTORY_SHOP_VIP);

            if (cFunConfigUnitConfig != null)
            {
                // The price is the fee for index nTimes, the used count, and remaining is
                // nFunTimes minus nTimes. For example, nFunTimes 5 with 2 used shows fee(2) and 3
                // left. If no VIP config is found, the labels and m_nLeftFreshTimes keep their
                // previous values.
                m_labelFreshPrice.text = cFunConfigUnitConfig.GetFunFeeByTimes(nTimes).ToString();
                m_nLeftFreshTimes = cFunConfigUnitConfig.nFunTimes - nTimes;
                m_labelLeftFreshTimes.text = m_nLeftFreshTimes.ToString();

                // When none are left, the price label instead shows fee(nTimes - 1), the fee of
                // the last refresh used. The nTimes > 0 test keeps the index from going below 0.
                if (m_nLeftFreshTimes == 0 && nTimes > 0)
                {
                    m_labelFreshPrice.text = cFunConfigUnitConfig.GetFunFeeByTimes(nTimes - 1).ToString();
                }

                // The button goes grey exactly when no refreshes are left;
                // OnClickBlackMarketRefreshBtn makes the same zero check.
                m_btnRefresh.isGrayModel = (m_nLeftFreshTimes == 0);
            }
        }
        else
        { 
            m_goFresh.SetActive(false);
        }
    }

    //刷新下次刷新时间
    private void UpdateNextRefreshTime()
    {
        float nTime = Time.time;
        // Seconds left is the server-sent end time minus the current server timestamp; for
        // example, end 1000 and now 1003 gives -3.
        int nNextFreshTimeStamp = CData.shop.nMySteryShopEndTime - Utils.GetServerTimeStamp();
        // Once the time runs out, the label is clamped to 0 and the item list is re-queried, at
        // most once per AUTO_REFRESH_DELAY_SEC of Time.time. While the end time stays in the past,
        // the re-query repeats on that spacing.
        if (nNextFreshTimeStamp <= 0 && (nTime - m_nLastAutoRefreshtime) > AUTO_REFRESH_DELAY_SEC)
        {
            nNextFreshTimeStamp = 0;
            m_nLastAutoRefreshtime = nTime;
            CData.item.QueryShopItem((byte)CData.shop.nMySteryShopType);
        }

        m_labelNextFresh.text = CConfig.CString.FormatStr("shop_next_fresh_time", Utils.FormatTimeBySec(nNextFreshTimeStamp));
        // Restarting the timer here is what keeps Update calling back each second; without it the
        // countdown would stop after one tick.
        m_timerFreshTime.Startup(1.0f);
    }

    //点击刷新按钮
    private void OnClickBlackMarketRefreshBtn()
    {
        // Depends on m_nLeftFreshTimes from the last UpdateCost. With refreshes left, it compares
        // nEMoney with the fee for the current used count, the same fee UpdateCost shows, and
        // either asks the server to refresh or opens the pay tips panel. With none left, it offers
        // to buy more refresh times. A missing VIP config does nothing.
        int nTimes = CData.playerInfo.GetFunUserTime((int)CommonConst.FUN_TIMES_TYPE.FUN_TIMES_TYPE_SMYSTER_REFRUSH);
        if (m_nLeftFreshTimes > 0)
        {
            CFunConfigUnitConfig cFunConfigUnitConfig = Utils.GetHeroVipFunConfigUnit((int)CONST_FUNCTION_OPEN_ID.FUNC_RES_MISTORY_SHOP_VIP);
            if (null != cFunConfigUnitConfig)
            {
                if (CData.playerInfo.nEMoney >= cFunConfigUnitConfig.GetFunFeeByTimes(nTimes))
                {
                    CData.item.RefreshShopItem((byte)CData.shop.nMySteryShopType);
                }
                else
                {
                    CUIPanelContral.ShowPayTipsPanel(string.Empty);
                }
            }
        }
        else
        {
            CUIPanelContral.ShowMysteryShopRefreshTimeBuyTipPanel();
        }
    }
    #endregion
}
