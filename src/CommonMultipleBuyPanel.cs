/*
 * Shows a shop item with a quantity picker and sends a purchase request for that quantity. When
 * the load-complete event arrives with this panel's ID, it reads the selected shop item ID from
 * CGlobalData, fills the icon, name and description, and resets the quantity to 1. The minus,
 * plus-one and plus-ten buttons change m_saveAmount, and each change goes through UpdateTotalCost,
 * which clamps the quantity and recolours the total cost against the player's EMoney. Buying
 * checks the total against that balance before sending the request, and the BuyShopItem event
 * shows a result tip and refreshes the cost.
 */
using UnityEngine;
public class CommonMultipleBuyPanel : MonoBehaviour
{
	private GameObject m_goMask;
	private ItemIconObject m_itemIcon;
	private UILabel m_labelItemName = null;
	private UILabel m_labelItemDesc = null;
	private UILabel m_labelItemAmount = null;
	private UIImageItemObject m_itemCost = null;
	private ExButton m_btnClose = null;
	private ExButton m_btnDelOnce = null;
	private ExButton m_btnAddOnce = null;
	private ExButton m_btnAddTen = null;
	private ExButton m_btnBuy = null;

	/// <summary>
	/// Copied from CGlobalData.nCommMultipleBuyShopItemID in UpdateUI; the buy and cost lookups
	/// both read this copy, not the global.
	/// </summary>
	private int m_saveShopItemID;
	/// <summary>
	/// Quantity to buy; UpdateTotalCost raises any value below 1 back to 1.
	/// </summary>
	private int m_saveAmount = 1;

	private void Awake()
	{
		// Binding the widgets before registering means the handlers never find unset fields.
		CreateUI();
		
		EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));
		EventDispatcher.GameWorld.Regist("BuyShopItem", new MyEventHandler(OnShopBuySuccess));
	}

	private void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));
		EventDispatcher.GameWorld.UnRegist("BuyShopItem", new MyEventHandler(OnShopBuySuccess));
	}

	private object OnLoadUIComplete(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
		// LoadUIComplete fires for every panel, so the content is filled only when the ID is this
		// panel's own.
		if (nPanelID == CUIIDDefine.UI_COMMON_MULTIPLE_BUY_PANEL)
		{
			UpdateUI();
		}
		return null;
	}

    private object OnShopBuySuccess(params object[] objs)
    {
		Network.stShopItemOpt rev = EventDispatcher.GetParamValue<Network.stShopItemOpt>(0, objs);
		if (rev != null)
		{
			CShopItemUnitConfig shopItem = CConfig.ShopItem.GetShopItemByID(rev.nShopItemID);
			if (shopItem != null)
			{
				CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(shopItem.nItemTypeID);
				if (itemType != null)
				{
					// The shown count is times bought multiplied by the stack size, e.g. 3
					// purchases of a stack of 5 gives "x" 15.
					string itemName = Utils.FormatString(itemType.strName, "x", rev.nBuyTimes * shopItem.nAmount);
					CUIPanelContral.ShowTipByKey("exchange_buy_item_tips", CStringUtils.GetStringByItemQuality(itemName, itemType.nQuery));
				}
			}
		}
		// Runs even when rev or a config is null, so the cost colour follows the balance after the
		// purchase.
		UpdateTotalCost();
        return null;
    }

	void UpdateUI()
	{
		// Called again here so the widgets are bound even if the event arrives before Awake
		// finished binding them.
		CreateUI();
		m_saveShopItemID = CGlobalData.nCommMultipleBuyShopItemID;
		CShopItemUnitConfig shopItem = CConfig.ShopItem.GetShopItemByID(m_saveShopItemID);
		if (shopItem != null)
		{
			CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(shopItem.nItemTypeID);
			if (itemType != null)
			{
				// If either config lookup fails, the labels and quantity keep whatever they showed
				// before.
				m_itemIcon.SetData(shopItem.nItemTypeID, 0, shopItem.nAmount, false, false);
                m_itemIcon.isShowDragPanel = true;
				m_labelItemName.text = itemType.GetColorName();
				m_labelItemDesc.text = itemType.strDesc;
				m_saveAmount = 1;
				UpdateTotalCost();
			}
		}
	}

	/// <summary>
	/// Each widget is looked up only while its field is null, so repeated calls from Awake and
	/// UpdateUI bind once and add each click delegate once.
	/// </summary>
	void CreateUI()
	{
		if (m_goMask == null)
		{
			m_goMask = transform.FindChild("sprMask").gameObject;
			UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
		}
		
		if (m_itemIcon == null)
		{
            m_itemIcon = transform.FindChild("PanelMain/ShopItemInfo/UIItemIcon").GetComponent<ItemIconObject>();
		}

		if (m_labelItemName == null)
		{
			m_labelItemName = transform.FindChild("PanelMain/ShopItemInfo/txtItemName").GetComponent<UILabel>();
			m_labelItemName.text = string.Empty;
		}
		
		if (m_labelItemDesc == null)
		{
			m_labelItemDesc = transform.FindChild("PanelMain/ShopItemInfo/txtItemDesc").GetComponent<UILabel>();
			m_labelItemDesc.text = string.Empty;
		}
		
		if (m_labelItemAmount == null)
		{
			m_labelItemAmount = transform.FindChild("PanelMain/ShopCostInfo/txtAmount").GetComponent<UILabel>();
			m_labelItemAmount.text = string.Empty;
		}

		if (m_itemCost == null)
		{
			m_itemCost = transform.FindChild("PanelMain/ShopCostInfo/UIImageItemObject").GetComponent<UIImageItemObject>();
		}
			
		if( m_btnClose == null )
		{
			m_btnClose = transform.FindChild("PanelMain/btnClose").GetComponent<ExButton>();
			m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClick));
		}

		if( m_btnBuy == null )
		{
			m_btnBuy = transform.FindChild("PanelMain/btnBuy").GetComponent<ExButton>();
			m_btnBuy.onClick.Add(new EventDelegate(OnBtnBuyClick));
		}

		if( m_btnDelOnce == null )
		{
			m_btnDelOnce = transform.FindChild("PanelMain/ShopCostInfo/BtnDelOnce").GetComponent<ExButton>();
			m_btnDelOnce.onClick.Add(new EventDelegate(OnBtnDeleteOnceClick));
		}
		
		if( m_btnAddOnce == null )
		{
			m_btnAddOnce = transform.FindChild("PanelMain/ShopCostInfo/BtnAddOnce").GetComponent<ExButton>();
			m_btnAddOnce.onClick.Add(new EventDelegate(OnBtnAddOnceClick));
		}
		
		if( m_btnAddTen == null )
		{
			m_btnAddTen = transform.FindChild("PanelMain/ShopCostInfo/BtnAddTen").GetComponent<ExButton>();
			m_btnAddTen.onClick.Add(new EventDelegate(OnBtnAddTeneClick));
		}
	}
	#region 用户事件处理函数
	void OnClickMaskEvent(GameObject go)
	{
		// Clicking the dark mask closes the panel the same way as the close button.
		OnBtnCloseClick();
	}
	void OnBtnCloseClick()
	{
		CUIManager.singleton.PopUIPanel(gameObject);
	}
	void OnBtnDeleteOnceClick()
	{
		// May reach 0; UpdateTotalCost clamps it back to 1 before it is shown.
		m_saveAmount --;
		UpdateTotalCost();
	}
	void OnBtnAddOnceClick()
	{
		m_saveAmount ++;
		UpdateTotalCost();
	}
	void OnBtnAddTeneClick()
	{
		m_saveAmount+= 10;
		UpdateTotalCost();
	}
	void OnBtnBuyClick()
    {
		CShopItemUnitConfig shopItem = CConfig.ShopItem.GetShopItemByID(m_saveShopItemID);
		if (shopItem != null) 
		{
			// Same product as in UpdateTotalCost, e.g. 3 × 50 = 150; with 120 EMoney the pay tips
			// panel opens and no request is sent.
			int sumCost = m_saveAmount * shopItem.nEMoney;
			if (sumCost > CData.playerInfo.nEMoney)
			{
				CUIPanelContral.ShowPayTipsPanel (string.Empty);
				return;
			}

			// The quantity is sent as the count argument; the panel stays open and waits for the
			// BuyShopItem event.
			CData.item.BuyShopItem(shopItem.nShopType, shopItem.nID, 0, m_saveAmount);
        }
    }
	#endregion

	void UpdateTotalCost()
	{
		// Every button path ends here, so this clamp is what keeps the quantity at 1 or more.
		m_saveAmount = m_saveAmount < 1 ? 1 : m_saveAmount;
		m_labelItemAmount.text = m_saveAmount.ToString();

		CShopItemUnitConfig shopItem = CConfig.ShopItem.GetShopItemByID(m_saveShopItemID);
		if (shopItem != null) 
		{
			int sumCost = m_saveAmount * shopItem.nEMoney;
			m_itemCost.SetItemType(2, sumCost, string.Empty);
			// A balance equal to the cost still counts as affordable and uses the normal colour.
			if (CData.playerInfo.nEMoney >= sumCost)
			{
				m_itemCost.SetAmountColor(CommonDefine.COL_FONT_NORMAL);
			}
			else
			{
				m_itemCost.SetAmountColor(CommonDefine.COL_FONT_WARRING);
			}
		}
	}

}
