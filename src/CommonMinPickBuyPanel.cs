/*
 * Purchase popup for one shop item, whose ID comes from CGlobalData.nCommMultipleBuyShopItemID. On
 * load it shows the item icon, name and description, then prices the purchase from a VIP function
 * config whose fee depends on how many times the player has already bought. Buying checks the
 * purchase limit and the nEMoney balance before sending the request through CData.item. The
 * BuyShopItem event shows a success tip and recomputes the price, which can change or reach the
 * limit after each purchase. m_isTop and m_nCost are only meaningful after UpdateTotalCost has
 * run.
 */
using UnityEngine;
using Network;

public class CommonMinPickBuyPanel : MonoBehaviour
{
	private GameObject m_goMask;
	private ItemIconObject m_itemIcon;
	private UILabel m_labelItemName;
	private UILabel m_labelItemDesc;
	private UIImageItemObject m_itemCost;
	private ExButton m_btnClose;
	private ExButton m_btnBuy;
	private int m_saveShopItemID;
	/// <summary>
	/// Set from the function config's times limit and blocks buying once that limit is reached.
	/// </summary>
	private bool m_isTop;
	private int m_nCost;
    /// <summary>
    /// Quantity per purchase; it is reset to 1 on each load and clamped to at least 1 before
    /// pricing.
    /// </summary>
    private int m_saveAmount = 1;
	
	void Awake()
	{
		CreateUI();
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
		EventDispatcher.GameWorld.Regist("BuyShopItem", OnShopBuySuccess);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
		EventDispatcher.GameWorld.UnRegist("BuyShopItem", OnShopBuySuccess);
	}

	private object OnLoadUIComplete(params object[] objs)
	{
		int nID = EventDispatcher.GetParamValue<int>(0, objs);
		if (nID == CUIIDDefine.UI_COMMON_MIN_PICK_BUY_PANEL)
		{
			UpdateUI();
		}
		
		return null;
	}

	/// <summary>
	/// Any BuyShopItem event refreshes the cost, even when it is for a different item; the tip
	/// needs both the event payload and both configs to be found.
	/// </summary>
	private object OnShopBuySuccess(params object[] objs)
	{
		stShopItemOpt tmpMinBuyConfig = EventDispatcher.GetParamValue<stShopItemOpt>(0, objs);
		if (tmpMinBuyConfig != null)
		{
			CShopItemUnitConfig shopConfig = CConfig.ShopItem.GetShopItemByID(tmpMinBuyConfig.nShopItemID);
			if (shopConfig != null)
			{
				CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(shopConfig.nItemTypeID);
				if (itemConfig != null)
				{
					// The tip shows the item name with an x and the bought count, coloured by the
					// item's quality.
					string tmpName = Utils.FormatString(itemConfig.strName, "x", tmpMinBuyConfig.nBuyTimes);
					CUIPanelContral.ShowTipByKey("MinBuySuccess", CStringUtils.GetStringByItemQuality(tmpName, itemConfig.nQuery));
				}
			}
		}
		UpdateTotalCost();
		return null;
	}
	
	private void UpdateUI()
	{
		CreateUI();
		m_saveShopItemID = CGlobalData.nCommMultipleBuyShopItemID;
		CShopItemUnitConfig shopConfig = CConfig.ShopItem.GetShopItemByID(m_saveShopItemID);
		if (shopConfig != null)
		{
			CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(shopConfig.nItemTypeID);
			if (itemConfig != null)
			{
				m_itemIcon.SetData(shopConfig.nItemTypeID, 0, 1, false, false);
				m_labelItemName.text = itemConfig.GetColorName();
				m_labelItemDesc.text = itemConfig.strDesc;
				m_saveAmount = 1;
				UpdateTotalCost();
			}
		}
	}

	private void CreateUI()
	{
		if (m_goMask == null)
		{
			m_goMask = this.transform.FindChild("sprMask").gameObject;
			UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
		}
		if (m_itemIcon == null)
		{
			m_itemIcon = this.transform.FindChild("PanelMain/ShopItemInfo/UIItemIcon").GetComponent<ItemIconObject>();
		}
		if (m_labelItemName == null)
		{
			m_labelItemName = this.transform.FindChild("PanelMain/ShopItemInfo/txtItemName").GetComponent<UILabel>();
			m_labelItemName.text = string.Empty;
		}
		if (m_labelItemDesc == null)
		{
			m_labelItemDesc = this.transform.FindChild("PanelMain/ShopItemInfo/txtItemDesc").GetComponent<UILabel>();
			m_labelItemDesc.text = string.Empty;
		}
		if (m_itemCost == null)
		{
			m_itemCost = this.transform.FindChild("PanelMain/ShopCostInfo/UIImageItemObject").GetComponent<UIImageItemObject>();
		}
		if (m_btnClose == null)
		{
			m_btnClose = this.transform.FindChild("PanelMain/btnClose").GetComponent<ExButton>();
			m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClick));
		}
		if (m_btnBuy == null)
		{
			m_btnBuy = this.transform.FindChild("PanelMain/btnBuy").GetComponent<ExButton>();
			m_btnBuy.onClick.Add(new EventDelegate(OnBtnBuyClick));
		}
	}

	private void OnClickMaskEvent(GameObject go)
	{
		OnBtnCloseClick();
	}

	private void OnBtnCloseClick()
	{
		CUIManager.singleton.PopUIPanel(gameObject);
	}

	private void OnBtnBuyClick()
	{
		// At the limit, only a tip is shown and no purchase request is sent.
		if (m_isTop)
		{
			CUIPanelContral.ShowTipByKey("MinBuyLimit");
			return;
		}
        CShopItemUnitConfig shopConfig = CConfig.ShopItem.GetShopItemByID(m_saveShopItemID);
        if (shopConfig != null)
        {
            // The balance check uses m_nCost from the last UpdateTotalCost instead of recomputing
            // it.
            if (CData.playerInfo.nEMoney < m_nCost)
            {
                CUIPanelContral.ShowPayTipsPanel(string.Empty);
                return;
            }
            CData.item.BuyShopItem(shopConfig.nShopType, shopConfig.nID, 0, m_saveAmount);
        }
	}

	private void UpdateTotalCost()
	{
		m_saveAmount = m_saveAmount < 1 ? 1 : m_saveAmount;
		CShopItemUnitConfig shopConfig = CConfig.ShopItem.GetShopItemByID(m_saveShopItemID);
		if (shopConfig != null)
		{
			m_nCost = GetMinPickCost(shopConfig);
            m_itemCost.SetItemType(2, m_nCost, string.Empty);
			// A balance equal to the cost counts as affordable and shows the normal colour.
			if (CData.playerInfo.nEMoney >= m_nCost)
			{
                m_itemCost.SetAmountColor(CommonDefine.COL_FONT_NORMAL);
			}
			else
			{
                m_itemCost.SetAmountColor(CommonDefine.COL_FONT_WARRING);
			}
		}
	}

	private int GetMinPickCost(CShopItemUnitConfig shopConfig)
	{
		int nResult = 0;
		int commBuyType = 0;
		int buyTimes = 0;
		// Three item type IDs each map to their own function config type and per-player usage
		// counter. Any other item leaves both at 0.
		if (shopConfig.nItemTypeID == 400001)
		{
			commBuyType = 3029;
			buyTimes = CData.playerInfo.GetFunUserTime(84);
		}
		else if (shopConfig.nItemTypeID == 400002)
		{
			commBuyType = 3030;
			buyTimes = CData.playerInfo.GetFunUserTime(85);
		}
		else if (shopConfig.nItemTypeID == 400003)
		{
			commBuyType = 3031;
			buyTimes = CData.playerInfo.GetFunUserTime(86);
		}
		// With no config found the cost is 0, and m_isTop and the button state keep their previous
		// values.
		CFunConfigUnitConfig funConfig = Utils.GetHeroVipFunConfigUnit(commBuyType);
		if (funConfig != null)
		{
			nResult = funConfig.GetFunFeeByTimes(buyTimes);
			// The limit is reached once the used count reaches nFunTimes; for example, nFunTimes 5
			// and buyTimes 5 mark it reached and grey out the buy button.
			m_isTop = funConfig.nFunTimes <= buyTimes;
			m_btnBuy.isGrayModel = funConfig.nFunTimes <= buyTimes;
		}
		// The fee for the current buy count is multiplied by the quantity; a fee of 50 with amount
		// 1 gives 50.
		return nResult * m_saveAmount;
	}
}
