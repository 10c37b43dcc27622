/*
 * Shows an item exchange for the shop item whose ID is in CGlobalData.nowExchangeShopItemID: the
 * item consumed, how many the player holds, and the item gained. CreateUI looks up widgets lazily
 * and is called from Awake and from every UpdateDisplay. The load-complete event for this panel
 * and each purchase event trigger UpdateDisplay. The once and ten buttons send buy requests when
 * enough of the consumed item is held; otherwise they open the item's info panel. The exchange
 * button opens a buy panel for the consumed item from a separate shop type.
 */
using UnityEngine;

/// <summary>
/// 道具兑换面板
/// </summary>
public class ItemExchangePanel : MonoBehaviour
{
    const int EXCHANGE_FUN_ID = CFunOpenConfig.FUN_TYPE_VIP_SHOP_ITEM_EQUIP;//兑换功能id
    /// <summary>
    /// Shop type searched for a config that sells the consumed item, used by
    /// OnBtnExchangeClickEvent.
    /// </summary>
    const int EXCHANGE_SOURCE_SHOP_TYPE = 23;//消耗道具购买商店类型

    GameObject m_goMask;//遮罩
    GameObject m_goPanel;//主面板
    ExButton m_btnClose;//关闭按钮
    UITexture m_imgItemIcon;//消耗道具图标
    UILabel m_labelTotalAmount;//消耗道具拥有数量
    UILabel m_labelTipsDesc;
    ItemIconObject m_itemIconItem;//消耗道具
    ItemIconObject m_itemIconSoul;//兑换所得道具
    ExButton m_btnExchange;//购买消耗道具按钮
    ExButton m_btnChangeOnce;//兑换一次
    ExButton m_btnChangeTen;//兑换十次

    void Awake()
    {
        // CreateUI is also called again from UpdateDisplay; each lookup runs once because it is
        // guarded by a null check.
        CreateUI();

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("BuyShopItem", OnShopBuySuccess);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", OnShopBuySuccess);
    }

    //加载成功
    object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == (int)ENUM_UIPanel.UIPanel_ItemExchangePanel)
        {
            UpdateDisplay();
        }

        return null;
    }

    //购买成功
    object OnShopBuySuccess(params object[] objs)
    {
        Network.stShopItemOpt opt = EventDispatcher.GetParamValue<Network.stShopItemOpt>(0, objs);
        // The tip shows only when the purchase is for the current exchange item; the display
        // refreshes for any purchase.
        if (opt != null && opt.nShopItemID == CGlobalData.nowExchangeShopItemID)
        {
            CShopItemUnitConfig shopItem = CConfig.ShopItem.GetShopItemByID(opt.nShopItemID);
            if (shopItem != null)
            {
                CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(shopItem.nItemTypeID);
                if (itemType != null)
                {
                    // The amount gained is buy times times the pack amount: 10 buys of a pack of 5
                    // gives "name x 50", colored by quality.
                    string strItem = Utils.FormatString(new object[] { itemType.strName, "x", opt.nBuyTimes * shopItem.nAmount });
                    CUIPanelContral.ShowTipByKey("exchange_buy_item_tips", new object[] { CStringUtils.GetStringByItemQuality(strItem, itemType.nQuery) });
                }
            }
        }

        UpdateDisplay();

        return null;
    }

    //更新显示
    void UpdateDisplay()
    {
        CreateUI();

        // Shows the exchange button only when the function is unlocked in config and open for the
        // player; this method only switches it on.
        if (!CConfig.FunOpen.IsLocked(EXCHANGE_FUN_ID) && CData.playerInfo.IsFunOpen(EXCHANGE_FUN_ID))
        {
            m_btnExchange.gameObject.SetActive(true);
        }

        CShopItemUnitConfig pData = CConfig.ShopItem.GetShopItemByID(CGlobalData.nowExchangeShopItemID);
        if (pData != null)
        {
            int nLookFace = CConfig.ItemType.GetItemLookFaceByID(pData.nConsumeItem1);
            int nHaveAmount = CData.item.GetAmountByTypeID(pData.nConsumeItem1);
            string strName = CConfig.ItemType.GetItemQulityName(pData.nConsumeItem1, true);

            // The icon is loaded by the item's look-face ID rather than its type ID.
            CResManager.singleton.LoadItemUIRes(m_imgItemIcon, nLookFace, string.Empty);
            m_labelTotalAmount.text = CConfig.CString.FormatStr("tips_item_max_amount", new object[] { strName, nHaveAmount });

            m_itemIconItem.SetData(pData.nConsumeItem1, 0, pData.nConsumeAmount1, false, false);
            // Short of the cost, the held count shows in red with NGUI color markup: holding 3 of
            // 5 shows a red 3 followed by "/5".
            if (nHaveAmount < pData.nConsumeAmount1)
            {
                m_itemIconItem.amountLabel = Utils.FormatString(new object[] { "[ff3131]", nHaveAmount, "[-]", "/", pData.nConsumeAmount1 });
            }
            else
            {
                m_itemIconItem.amountLabel = Utils.FormatString(new object[] { nHaveAmount, "/", pData.nConsumeAmount1 });
            }
            m_itemIconItem.isShowDragPanel = true;

            m_itemIconSoul.SetData(pData.nItemTypeID, 0, pData.nAmount, false, false);
            m_itemIconSoul.isShowDragPanel = true;
        }
    }

    //创建界面
    void CreateUI()
    {
        // Each widget is found and its handler attached only when the field is null, so repeated
        // calls never add duplicate handlers.
        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }

        if (m_goPanel == null)
        {
            m_goPanel = transform.FindChild("MainPanel").gameObject;
        }

        if (m_btnClose == null)
        {
            m_btnClose = transform.FindChild("MainPanel/btnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClick));
        }

        if (m_imgItemIcon == null)
        {
            m_imgItemIcon = transform.FindChild("MainPanel/SoulInfo/imgSoul").GetComponent<UITexture>();
            // Starts empty until UpdateDisplay loads the icon.
            m_imgItemIcon.mainTexture = null;
        }

        if (m_labelTotalAmount == null)
        {
            m_labelTotalAmount = transform.FindChild("MainPanel/SoulInfo/txtAmount").GetComponent<UILabel>();
            m_labelTotalAmount.text = string.Empty;
        }

        if (m_btnExchange == null)
        {
            m_btnExchange = transform.FindChild("MainPanel/SoulInfo/BtnExchange").GetComponent<ExButton>();
            m_btnExchange.onClick.Add(new EventDelegate(OnBtnExchangeClickEvent));
            // Hidden until UpdateDisplay finds the exchange function open.
            m_btnExchange.gameObject.SetActive(false);
        }

        if (m_itemIconItem == null)
        {
            m_itemIconItem = transform.FindChild("MainPanel/ExchangeInfo/UIItemIconLeft").GetComponent<ItemIconObject>();
        }

        if (m_itemIconSoul == null)
        {
            m_itemIconSoul = transform.FindChild("MainPanel/ExchangeInfo/UIItemIconRight").GetComponent<ItemIconObject>();
        }

        if (m_btnChangeOnce == null)
        {
            m_btnChangeOnce = transform.FindChild("MainPanel/btnOnce").GetComponent<ExButton>();
            m_btnChangeOnce.onClick.Add(new EventDelegate(OnBtnChangeOnceClick));
        }

        if (m_btnChangeTen == null)
        {
            m_btnChangeTen = transform.FindChild("MainPanel/btnTen").GetComponent<ExButton>();
            m_btnChangeTen.onClick.Add(new EventDelegate(OnBtnChangeTenClick));
            // The ten-times button starts hidden.
            m_btnChangeTen.gameObject.SetActive(false);
        }
    }

    //点击遮罩
    void OnClickMaskEvent(GameObject go)
    {
    }

    //关闭
    void OnBtnCloseClick()
    {
        // Destroys the panel object; OnDestroy then unregisters the events.
        CUIManager.singleton.DestroyUI(gameObject, false);
    }

    //兑换一次
    void OnBtnChangeOnceClick()
    {
        CShopItemUnitConfig pData = CConfig.ShopItem.GetShopItemByID(CGlobalData.nowExchangeShopItemID);
        if (pData != null)
        {
            // Compares the held total with one exchange's cost and requests quantity 1 from the
            // config's own shop type.
            int nTotal = Utils.GetItemTotalAmount(pData.nConsumeItem1);
            if (nTotal >= pData.nConsumeAmount1)
            {
                CData.item.BuyShopItem(pData.nShopType, pData.nID, 0, 1);
            }
            else
            {
                CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0, pData.nConsumeItem1, 0, -1, 0, 0, 0, 1), true, true, true);
            }
        }
    }

    //兑换十次
    void OnBtnChangeTenClick()
    {
        CShopItemUnitConfig pData = CConfig.ShopItem.GetShopItemByID(CGlobalData.nowExchangeShopItemID);
        if (pData != null)
        {
            int nTotal = Utils.GetItemTotalAmount(pData.nConsumeItem1);
            // Needs ten times the cost: with a cost of 5, at least 50 must be held before quantity
            // 10 is requested.
            if (nTotal >= pData.nConsumeAmount1 * 10)
            {
                CData.item.BuyShopItem(pData.nShopType, pData.nID, 0, 10);
            }
            else
            {
                CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0, pData.nConsumeItem1, 0, -1, 0, 0, 0, 1), true, true, true);
            }
        }
    }

    //购买消耗道具
    void OnBtnExchangeClickEvent()
    {
        CShopItemUnitConfig pData = CConfig.ShopItem.GetShopItemByID(CGlobalData.nowExchangeShopItemID);
        if (pData != null)
        {
            // Finds the config in shop type 23 that sells the consumed item. With none found, the
            // click does nothing.
            CShopItemUnitConfig buyData = CConfig.ShopItem.GetShopItemConfigByItemType(pData.nConsumeItem1, EXCHANGE_SOURCE_SHOP_TYPE);
            if (buyData != null)
            {
                // The player's level must reach the buy config's shop level to open the buy panel;
                // otherwise a level-need tip is shown.
                if (buyData.nShopLev <= CData.playerInfo.nLev)
                {
                    CUIPanelContral.ShowCommonMultipleBuyPanel(buyData.nID);
                    return;
                }

                CUIPanelContral.ShowTipByKey("tips_player_level_need", new object[] { pData.nShopLev });
            }
        }
    }
}
