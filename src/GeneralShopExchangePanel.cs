/*
 * Shows one shop item that is exchanged for a general's fragments, with its icon, name,
 * description, price and an exchange button. The rest of the program drives it through the
 * GameWorld events registered in Awake: one hands in the item config and triggers a refresh, one
 * shows or hides the panel, and a purchase notice refreshes it while visible. SetExchangeInfo
 * fills the item fields and shows the upgrade-star page when the player already owns the role, or
 * the activation page otherwise. UpdateCostUnit then writes the price and greys the button using
 * IsCanBuy. Clicking the button repeats those checks and either opens a top-up panel or sends the
 * purchase.
 */
using UnityEngine;

public class GeneralShopExchangePanel : MonoBehaviour
{
    private ItemIconObject m_itemFragment;
    private UILabel m_labelFragmentName;
    private UILabel m_labelDesc;
    private ExDragButton m_exdragbtnExchange;
    private ExButton m_btnClose;
    private GeneralShopExchangeSubUpgradeStarPage m_subUpgradeStarPage;
    private GeneralShopExchangeSubActiveInfoPage m_subActiveInfoPage;
    private ShopCurrencyUnitItem currencyUnit;
    private int m_nGeneralTypeID = 0;
    //保存购买的道具信息
    private CShopItemUnitConfig saveItemConfig;
    /// <summary>
    /// Null when the player does not own the item's role; that result decides which sub page
    /// SetExchangeInfo shows.
    /// </summary>
    private CRoleUnitData m_dataRole = null;
    bool m_isCanBuy = true;

    void Awake()
    {
        m_itemFragment = transform.FindChild("UIItemIcon").GetComponent<ItemIconObject>();
        m_labelFragmentName = transform.FindChild("FragmentNameLabel").GetComponent<UILabel>();
        m_labelDesc = transform.FindChild("DescLabel").GetComponent<UILabel>();
        m_exdragbtnExchange = transform.FindChild("ExchangeBtn").GetComponent<ExDragButton>();

        m_subUpgradeStarPage = transform.FindChild("UpgradeStarPage").GetComponent<GeneralShopExchangeSubUpgradeStarPage>();
        // Both sub pages start hidden; SetExchangeInfo turns on one of them once an item config
        // has been set.
        m_subUpgradeStarPage.gameObject.SetActive(false);
        m_subActiveInfoPage = transform.FindChild("ActiveInfoPage").GetComponent<GeneralShopExchangeSubActiveInfoPage>();
        m_subActiveInfoPage.gameObject.SetActive(false);


        GameObject goMask = transform.FindChild("MaskSprite").gameObject;
        // The mask and the close button both just hide the panel; the event registrations stay in
        // place until OnDestroy.
        UIEventListener.Get(goMask).onClick = onClose;
        m_btnClose = transform.FindChild("btnClose").GetComponent<ExButton>();
        m_btnClose.onClick.Add(new EventDelegate(onBtnClose));

        UIEventListener.Get(m_exdragbtnExchange.gameObject).onClick = OnClickExchangeBtn;
        currencyUnit = transform.FindChild("CurrencyUnit").GetComponent<ShopCurrencyUnitItem>();

        // These are registered in Awake and removed in OnDestroy rather than on enable and
        // disable, so the panel keeps receiving them while hidden;
        // ShowOrHideShopRightExchangePanel depends on that to bring it back.
        EventDispatcher.GameWorld.Regist("ChangeGeneralShopExchangeInfo", ChangeGeneralShopExchangeInfo);
		EventDispatcher.GameWorld.Regist("BuyShopItem", BuyShopSuccess);
		EventDispatcher.GameWorld.Regist("ShowOrHideShopRightExchangePanel", ShowOrHideShopRightExchangePanel);
    }
	// Use this for initialization
	void Start ()
    {
        // Hides the panel on its first frame, after Awake has wired everything, so it stays
        // invisible until a show event arrives.
        gameObject.SetActive(false);
	}

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("ChangeGeneralShopExchangeInfo", ChangeGeneralShopExchangeInfo);
		EventDispatcher.GameWorld.UnRegist("BuyShopItem", BuyShopSuccess);
		EventDispatcher.GameWorld.UnRegist("ShowOrHideShopRightExchangePanel", ShowOrHideShopRightExchangePanel);
    }
    /// <summary>
    /// The first event argument is the config to display. The button is ungreyed first; if the
    /// config is null, or its item type is unknown, nothing else changes, so the button stays
    /// ungreyed over the old contents.
    /// </summary>
    private object ChangeGeneralShopExchangeInfo(params object[] objs)
    {

        saveItemConfig = EventDispatcher.GetParamValue<CShopItemUnitConfig>(0, objs);

        m_exdragbtnExchange.isGrayModel = false;

        if (saveItemConfig != null)
        {
            SetExchangeInfo();
        }

        return null;
    }

    /// <summary>
    /// Requires saveItemConfig to be set. If the item type lookup fails, the method does nothing
    /// and the previous item stays on screen.
    /// </summary>
    private void SetExchangeInfo()
    {
        CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(saveItemConfig.nItemTypeID);
         
        if (itemTypeConfig != null)
        {         
            m_itemFragment.SetData(itemTypeConfig.nID,0,saveItemConfig.nAmount,false,true,0,false,false);
            m_itemFragment.isEnabled = false;
            m_labelFragmentName.text = CStringUtils.GetStringByItemQuality(itemTypeConfig.strName, itemTypeConfig.quality);
            m_labelDesc.text = itemTypeConfig.strDesc;

            m_nGeneralTypeID = itemTypeConfig.nRoleTypeID;
            // Ownership picks the sub page. If the player already has the role this fragment
            // belongs to, the upgrade-star page shows progress toward the next star; if not, the
            // activation page shows progress toward unlocking it.
            m_dataRole = CData.role.GetRoleByTypeID(itemTypeConfig.nRoleTypeID);
            if (m_dataRole != null)
            {
               m_subActiveInfoPage.gameObject.SetActive(false);
               m_subUpgradeStarPage.gameObject.SetActive(true);
               m_subUpgradeStarPage.SetData(itemTypeConfig.nRoleTypeID);
            }
            else
            {
               m_subUpgradeStarPage.gameObject.SetActive(false);
               m_subActiveInfoPage.gameObject.SetActive(true);
               m_subActiveInfoPage.SetData(itemTypeConfig.nRoleTypeID);
            }

            UpdateCostUnit();
        }
    }

    /// <summary>
    /// One currency widget shows one price, and the checks below run in sequence with no else, so
    /// when several match, the last one wins: an item with both nMoney and nEMoney above zero ends
    /// up showing the EMoney price. Each block uses the first colour tag when the player holds at
    /// least the price and the second when short.
    /// </summary>
    void UpdateCostUnit()
    {
        currencyUnit.gameObject.SetActive(true);
        //现需要的金币
        if (saveItemConfig.nMoney > 0)
        {
            currencyUnit.SetUnitType((int)enGameCurrencyType.GoldCoins);
            currencyUnit.SetUnitAmount(saveItemConfig.nMoney);
            currencyUnit.SetTextColor(CData.playerInfo.nMoney >= saveItemConfig.nMoney ? "[e7e7e7]" : "[ff3131]");
        }
        
        //演武场需要的威望
        if (saveItemConfig.nShopType == (int)enShopClassify.ArenaShop && saveItemConfig.nActivePoint > 0)
        {
            currencyUnit.SetUnitType((int)enGameCurrencyType.ArenaScore);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nArenaScore >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }

        //聚宝阁需要的聚宝点
        if (saveItemConfig.nShopType == (int)enShopClassify.FateTreasureShop && saveItemConfig.nActivePoint > 0)
        {
            currencyUnit.SetUnitType((int)enGameCurrencyType.TreasureActivePoint);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.duplicate.treasureActivePoint >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        //帮派商店需要的帮派贡献
        if (saveItemConfig.nShopType == (int)enShopClassify.GuildShop && saveItemConfig.nActivePoint > 0)
        {
            currencyUnit.SetUnitType((int)enGameCurrencyType.CorpsDonate);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nCorpsDonate >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        //寻访商店需要的铸兵之玺
        if (saveItemConfig.nShopType == (int)enShopClassify.FindShop)
        {
            // FindShop and SoulStone count the player's stock by passing the currency enum value
            // to CData.item as an item type id, and take the price from nConsumeAmount1 rather
            // than nActivePoint.
            currencyUnit.SetUnitType((int)enGameCurrencyType.BigForgeActiveStone);
            currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
            currencyUnit.SetTextColor(CData.item.GetAmountByTypeID(((int)enGameCurrencyType.BigForgeActiveStone)) >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]");
        }
        //魂石商店需要的魂石
        if (saveItemConfig.nShopType == (int)enShopClassify.SoulStone)
        {
            currencyUnit.SetUnitType((int)enGameCurrencyType.SoulStone);
            currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
            currencyUnit.SetTextColor(CData.item.GetAmountByTypeID(((int)enGameCurrencyType.SoulStone)) >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]");
        }
        //远征商店需要的远征积分
        if (saveItemConfig.nShopType == (int)enShopClassify.ExpeditionShop)
        {
            // Unlike the arena, treasure and guild blocks, the expedition and official-rank blocks
            // apply even when nActivePoint is zero.
            currencyUnit.SetUnitType((int)enGameCurrencyType.ExpeditionScore);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nExpeditionScore >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        //官职商店需要的战功
        if (saveItemConfig.nShopType == (int)enShopClassify.BuildShop)
        {
            currencyUnit.SetUnitType((int)enGameCurrencyType.OfficialMoney);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nOfficalMoney >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }

        if (saveItemConfig.nEMoney > 0)
        {
            currencyUnit.SetUnitType((int)enGameCurrencyType.EMoney);
            currencyUnit.SetUnitAmount(saveItemConfig.nEMoney);
            currencyUnit.SetTextColor(CData.playerInfo.nEMoney >= saveItemConfig.nEMoney ? "[e7e7e7]" : "[ff3131]");
        }
        //特殊道具消耗
        if (saveItemConfig.nConsumeItem1 > 0)
        {
            // count is the holding of the consumed item itself. For all three super items the
            // widget is set to the SuperForgeStone unit type, while the colour follows that actual
            // item. Any other consumed item id leaves the widget as the earlier blocks set it.
            int count = CData.item.GetAmountByTypeID(saveItemConfig.nConsumeItem1);
            if (saveItemConfig.nConsumeItem1 == (int)enGameCurrencyType.SuperForgeStone || saveItemConfig.nConsumeItem1 == (int)enGameCurrencyType.SuperPower ||
                saveItemConfig.nConsumeItem1 == (int)enGameCurrencyType.SuperStunt)
            {
                currencyUnit.SetUnitType((int)enGameCurrencyType.SuperForgeStone);
                currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
                currencyUnit.SetTextColor(count >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]");
            }
            else if(saveItemConfig.nConsumeItem1 == (int)enGameCurrencyType.UnidentifiedStone)
            {
                currencyUnit.SetUnitType((int)enGameCurrencyType.UnidentifiedStone);
                currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
                currencyUnit.SetTextColor(count >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]");
            }
        }
        
        // Greying is only visual here; OnClickExchangeBtn still runs on click and repeats the
        // checks.
        m_exdragbtnExchange.isGrayModel = !IsCanBuy();
    }

	void onClose(GameObject go)
	{
		gameObject.SetActive(false);
	}

    void onBtnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks the same things as IsCanBuy, but on a shortage it opens the gold or top-up panel
    /// instead of failing silently. As in IsCanBuy, the purchase limit counts only when
    /// nBuyLimitType is positive.
    /// </summary>
    void OnClickExchangeBtn(GameObject go)
    {
        int nBuyTimes = CData.shop.GetShopItemBuyTimes(saveItemConfig.nShopType, saveItemConfig.nID);
        if (saveItemConfig.nBuyLimitType > 0 && nBuyTimes >= saveItemConfig.nUseLimitNum)
        {
            return;
        }
        if (saveItemConfig.nMoney > CData.playerInfo.nMoney)
        {
            //需要到购买金币的界面
            CUIPanelContral.ShowMoneyBuyPanel();
            return;
        }
        if (saveItemConfig.nEMoney > CData.playerInfo.nEMoney)
        {
            //需要的钻石不足
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }

        // Any further check is left to CData.item.CheckSpecialShopSuccess, called here with true
        // where IsCanBuy passes false; the purchase request goes out only if it succeeds.
        if (CData.item.CheckSpecialShopSuccess(saveItemConfig, true))
        {
            CData.item.BuyShopItem(saveItemConfig.nShopType, saveItemConfig.nID, 0, 1);
        }
    }

    /// <summary>
    /// Returns false at the first failed rule. The rules are, in order: the purchase limit, counted
    /// only when nBuyLimitType is positive (for example nUseLimitNum 3 with 3 buys so far), too
    /// little gold, and too little EMoney. Otherwise the special check decides. UpdateCostUnit uses
    /// the result for the button's grey state.
    /// </summary>
    public bool IsCanBuy()
    {
        int nBuyTimes = CData.shop.GetShopItemBuyTimes(saveItemConfig.nShopType, saveItemConfig.nID);
        //限购
        if (saveItemConfig.nBuyLimitType > 0)
        {
            if (nBuyTimes >= saveItemConfig.nUseLimitNum)
            {
                return false;
            }
        }
        //对自己的钱是否足够
        if (saveItemConfig.nMoney > CData.playerInfo.nMoney)
        {
            return false;
        }
        if (saveItemConfig.nEMoney > CData.playerInfo.nEMoney)
        {
            return false;
        }
        return CData.item.CheckSpecialShopSuccess(saveItemConfig, false);
    }

	private object BuyShopSuccess(params object[] objs)
    {
       // While hidden, the panel is not refreshed after a purchase. Showing it again through
       // ShowOrHideShopRightExchangePanel does not refresh it either; only the next
       // ChangeGeneralShopExchangeInfo does.
       if(!gameObject.activeSelf)
       {
          return null;
       }
       SetExchangeInfo();
       return null;
    }

	private object ShowOrHideShopRightExchangePanel(params object[] objs)
	{
	    // A first argument of true shows the panel and false hides it; nothing is redrawn.
	    bool bIsSHow =  EventDispatcher.GetParamValue<bool>(0, objs);
		gameObject.SetActive(bIsSHow);
		return null;
	}
}
