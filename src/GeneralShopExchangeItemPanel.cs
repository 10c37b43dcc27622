/*
 * Drives a purchase dialog for one shop entry: a "ShowItemExchangeInfo" event supplies the entry
 * config plus a lock flag and lock message, and the panel fills in the name, description, owned
 * count, icon and price, then shows itself. The exchange button checks the lock, then the player's
 * gold and diamond balances, then CData.item.CheckSpecialShopSuccess, before asking
 * CData.item.BuyShopItem to buy. A "BuyShopItem" event hides the panel again. saveItemConfig is
 * the state shared by all of these steps. It is null until the first info event, so the button and
 * IsCanBuy depend on that event arriving first.
 */
using UnityEngine;

public class GeneralShopExchangeItemPanel : MonoBehaviour
{
    private UILabel m_uiLabelName;
    private UILabel m_uiLabelDesc;
    private UILabel m_uiLabelCount;

    private ItemIconObject itemIcon;

    private ExButton m_btnClose;
    private ExDragButton m_exdragbtnExchange;

    /// <summary>
    /// Entry currently shown. Set only by ChangeGeneralShopExchangeInfo and read by every later
    /// step.
    /// </summary>
    private CShopItemUnitConfig saveItemConfig = null;
    private ShopCurrencyUnitItem currencyUnit;
    private bool m_isCanBuy = true;

    /// <summary>
    /// Lock flag and tip text from the info event. When the flag is set, the exchange button shows
    /// the text and does nothing else.
    /// </summary>
    private bool m_isLock = false;
    private string m_strLock = string.Empty;
    void Awake()
    {
        GameObject go = transform.FindChild("MaskSprite").gameObject;
        UIEventListener.Get(go).onClick = onClose;
        m_uiLabelName = transform.FindChild("NameLabel").GetComponent<UILabel>();
        m_uiLabelDesc = transform.FindChild("DescLabel").GetComponent<UILabel>();
        m_uiLabelCount = transform.FindChild("CountLabel").GetComponent<UILabel>();
        currencyUnit = transform.FindChild("CurrencyUnit").GetComponent<ShopCurrencyUnitItem>();
        itemIcon = transform.FindChild("UIItemIcon").GetComponent<ItemIconObject>();
        m_btnClose = transform.FindChild("btnClose").GetComponent<ExButton>();
        m_btnClose.onClick.Add(new EventDelegate(onBtnClose));
        m_exdragbtnExchange = transform.FindChild("ExchangeBtn").GetComponent<ExDragButton>();
        UIEventListener.Get(m_exdragbtnExchange.gameObject).onClick = OnClickExchangeBtn;

        UIEventListener.Get(transform.FindChild("MaskSprite").gameObject).onClick = ClickCloseBtn;

        // Listeners are registered on the global dispatcher in Awake, so they keep firing after
        // Start hides the object. That lets an event reopen the panel.
        EventDispatcher.GameWorld.Regist("BuyShopItem", onShopBuySuccess);
        EventDispatcher.GameWorld.Regist("ShowItemExchangeInfo", ChangeGeneralShopExchangeInfo);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", onShopBuySuccess);
        EventDispatcher.GameWorld.UnRegist("ShowItemExchangeInfo", ChangeGeneralShopExchangeInfo);
    }

    /// <summary>
    /// Hides the panel after Awake has wired its children and events, so it stays closed until an
    /// info event arrives.
    /// </summary>
    void Start()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Parameter 0 is the shop entry, 1 the lock flag and 2 the lock message. A null entry leaves
    /// the panel hidden, but the lock fields are still overwritten.
    /// </summary>
    object ChangeGeneralShopExchangeInfo(params object[] objs)
    {
        saveItemConfig = EventDispatcher.GetParamValue<CShopItemUnitConfig>(0, objs);
        m_isLock = EventDispatcher.GetParamValue<bool>(1, objs);
        m_strLock = EventDispatcher.GetParamValue<string>(2, objs);
        if (saveItemConfig != null)
        {
            SetExchangeInfo();
            gameObject.SetActive(true);
        }
        return null;
    }

    object onShopBuySuccess(params object[] objs)
    {
        // 兑换成功之后隐藏掉的兑换界面
        gameObject.SetActive(false);
        return null;
    }

    void onClose(GameObject go)
    {
        gameObject.SetActive(false);
    }

    void onBtnClose()
    {
        gameObject.SetActive(false);
    }

    void ClickCloseBtn(GameObject go)
    {
        gameObject.SetActive(false);
    }
    void OnClickExchangeBtn(GameObject go)
    {
        // Checks run in a fixed order: lock tip, then missing gold (opens the money purchase
        // panel), then missing diamonds (opens the pay tips panel), then the special-shop check.
        // Each one that fails stops the purchase.
        if(m_isLock)
        {
            CUIPanelContral.ShowTip(m_strLock);
            return;
        }

        if (saveItemConfig.nMoney > CData.playerInfo.nMoney)
        {
            // 如果缺少购买的游戏币就调用游戏币购买界面
            CUIPanelContral.ShowMoneyBuyPanel();
            return;
        }
        else if (saveItemConfig.nEMoney > CData.playerInfo.nEMoney)
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }

        // Passes true here, while IsCanBuy passes false for the same check, so the two calls can
        // differ in side effects. The panel closes when the "BuyShopItem" event arrives, not here.
        if (CData.item.CheckSpecialShopSuccess(saveItemConfig, true))
        {
            CData.item.BuyShopItem(saveItemConfig.nShopType, saveItemConfig.nID);
        }
    }

    void SetExchangeInfo()
    {
        // If the item type is not found in the config, nothing on the panel is refreshed and any
        // previous contents stay visible.
        CItemTypeUnitConfig item = CConfig.ItemType.GetItemTypeByID(saveItemConfig.nItemTypeID);
        if (item == null)
            return;
        m_isCanBuy = true;
        string itemName = item.GetColorName();
        // For page types 5 and 13, the name gets an owned-versus-required count taken from the
        // formula config's first material amount. For example, owning 3 of 10 appends "(3/10)"
        // with the owned figure wrapped in the shortage color tag.
        if (item.nPageType == 5 || item.nPageType == 13)
        {
            CFormulaTypeUnitConfig _con = CConfig.FormulaType.GetFormulaTypeUnitConfig(item.nSuitTypeID);
            if (_con != null)
            {
                int _haveAmount = Utils.GetItemTotalAmount(item.nID);
                int _needAmount = _con.nMaterialAmount_1;
                if (_haveAmount < _needAmount)
                {
                    itemName = Utils.FormatString(itemName, "[a2ff00]", "(", "[ff3131]", _haveAmount, "[a2ff00]", "/", _needAmount, ")");
                }
                else
                {
                    itemName = Utils.FormatString(itemName, "[a2ff00]", "(", _haveAmount, "/", _needAmount, ")");
                }
            }
        }

        m_uiLabelName.text = itemName;
        m_uiLabelDesc.text = item.strDesc;
        itemIcon.SetData(item.nID, 0, 0, false,false,0, false, true);
        itemIcon.isEnabled = false;
        // Shows how many of the purchased item type the player already holds, not the price.
        m_uiLabelCount.text = Utils.GetItemTotalAmount(saveItemConfig.nItemTypeID).ToString();

        UpdateCostUnit();

    }

    /// <summary>
    /// Only one currency widget exists. Each matching branch below overwrites its type, amount and
    /// color, so the last match wins. For example, an entry with both nMoney and nEMoney above zero
    /// ends up showing diamonds. In every branch the first color tag is used when the player's
    /// balance covers the cost, and the second when it does not.
    /// </summary>
    private void UpdateCostUnit()
    {
        currencyUnit.gameObject.SetActive(true);
        if (saveItemConfig.nMoney > 0)
        {
            currencyUnit.SetUnitType((int)ShopCurrencyUnitItem.eShopCurrencyType.gold);
            currencyUnit.SetUnitAmount(saveItemConfig.nMoney);
            currencyUnit.SetTextColor(CData.playerInfo.nMoney >= saveItemConfig.nMoney ? "[e7e7e7]" : "[ff3131]");
        }

        // For the arena, treasure, corps, combat and official shop types, the price comes from
        // nActivePoint. For the combat-merit and BingMay shops, it comes from nConsumeAmount1.
        if (saveItemConfig.nShopType == (int)CShopDataManager.eShopType.Arena && saveItemConfig.nActivePoint > 0)
        {
            currencyUnit.SetUnitType((int)ShopCurrencyUnitItem.eShopCurrencyType.honor_point);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nArenaScore >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nShopType == (int)CShopDataManager.eShopType.Treasure && saveItemConfig.nActivePoint > 0)
        {
            currencyUnit.SetUnitType((int)ShopCurrencyUnitItem.eShopCurrencyType.treasure_hunting_coin);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.duplicate.treasureActivePoint >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nShopType == (int)CShopDataManager.eShopType.CorpsMoney && saveItemConfig.nActivePoint > 0)
        {
            currencyUnit.SetUnitType((int)ShopCurrencyUnitItem.eShopCurrencyType.moneyActivePoint);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nCorpsDonate >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nShopType == (int)CShopDataManager.eShopType.CombatMeritShop)
        {
            currencyUnit.SetUnitType(300004);
            currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
            currencyUnit.SetTextColor(CData.item.GetAmountByTypeID(CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT) >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nShopType == (int)CShopDataManager.eShopType.BingMayShop)
        {
            currencyUnit.SetUnitType(200004);
            currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
            currencyUnit.SetTextColor(CData.item.GetAmountByTypeID(Constants.EItemID_EquipFragment) >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nShopType == (int)CShopDataManager.eShopType.CombatShop)
        {
            currencyUnit.SetUnitType(21);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nExpeditionScore >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        if(saveItemConfig.nShopType ==(int)CShopDataManager.eShopType.OfficalShop)
        {
            currencyUnit.SetUnitType(16);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nOfficalMoney >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }

        if (saveItemConfig.nEMoney > 0)
        {
            currencyUnit.SetUnitType((int)ShopCurrencyUnitItem.eShopCurrencyType.diamond);
            currencyUnit.SetUnitAmount(saveItemConfig.nEMoney);
            currencyUnit.SetTextColor(CData.playerInfo.nEMoney >= saveItemConfig.nEMoney ? "[e7e7e7]" : "[ff3131]");
        }

        // A consumed item shows the unit type chosen for ore or equipment fragments. Other
        // consumed item IDs leave the widget as set by the earlier branches.
        if (saveItemConfig.nConsumeItem1 > 0)
        {
            int haveAmount = CData.item.GetAmountByTypeID(saveItemConfig.nConsumeItem1);

            if (saveItemConfig.nConsumeItem1 == CommonDefine.SPECIAL_TYPE_ORE_1 || saveItemConfig.nConsumeItem1 == CommonDefine.SPECIAL_TYPE_ORE_2 || saveItemConfig.nConsumeItem1 == CommonDefine.SPECIAL_TYPE_ORE_3)
            {
                currencyUnit.SetUnitType(400000);
                currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
                currencyUnit.SetTextColor(haveAmount >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]");
            }
            else if (saveItemConfig.nConsumeItem1 == Constants.EItemID_EquipFragment)
            {
                currencyUnit.SetUnitType(200004);
                currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
                currencyUnit.SetTextColor(haveAmount >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]");
            }
        }

        // The button is grayed rather than disabled, so a click still runs OnClickExchangeBtn and
        // its checks.
        m_exdragbtnExchange.isGrayModel = !IsCanBuy();
    }

    /// <summary>
    /// Requires saveItemConfig to be set. Returns false when a positive limit type has been reached
    /// by the recorded buy count (for example, limit 5 after 5 buys), or when gold or diamonds are
    /// short. Otherwise it defers to the special-shop check.
    /// </summary>
    public bool IsCanBuy()
    {
        int nBuyTimes = CData.shop.GetShopItemBuyTimes(saveItemConfig.nShopType, saveItemConfig.nID);

        if (saveItemConfig.nBuyLimitType > 0 && nBuyTimes >= saveItemConfig.nUseLimitNum)
            return false;
        if (saveItemConfig.nMoney > CData.playerInfo.nMoney)
            return false;
        if (saveItemConfig.nEMoney > CData.playerInfo.nEMoney)
            return false;

        return CData.item.CheckSpecialShopSuccess(saveItemConfig, false);
    }
}
