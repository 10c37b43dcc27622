/*
 * Runs a panel for exchanging fragments for the selected role. A "LoadUIComplete" event for this
 * panel records the role's fragment type and draws the display. A "BuyShopItem" event redraws it
 * with the stored type. The display compares the fragment count with the last one seen and spawns
 * floating "+N" labels, which Update moves up and then destroys. The once and ten buttons buy from
 * the fragment's shop entry using item 300004. When that item runs short, they fall back to a
 * shop-type-23 entry paid with nEMoney, if that function is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleFragmentExchangePanel : MonoBehaviour
{
    GameObject m_goMask = null;
    GameObject m_goPanel = null;

    ExButton m_btnClose = null;

    UIImageItemObject m_imgItemIcon = null;
    UILabel m_labelTotalAmount = null;

    ItemIconObject m_itemIconSoul = null;
    UIShadeProgressBar m_expSoul = null;
    UILabel m_labelSoulName = null;
    ExButton m_btnExchange = null;

    UIImageItemObject m_costOnce = null;
    UIImageItemObject m_costTen = null;
    UILabel m_labelAddValue = null;
    ExButton m_btnChangeOnce = null;
    ExButton m_btnChangeTen = null;


    /// <summary>
    /// Holds the floating "+N" labels. Update moves them each frame and removes them once they have
    /// risen far enough. OnBtnCloseClick destroys whatever is left.
    /// </summary>
    private List<UILabel> m_lstAddValue = new List<UILabel>();
    /// <summary>
    /// Set only by UpdateUI from the selected role. It stays 0 until then, so the display and buy
    /// handlers find no shop entry if they run before the load event.
    /// </summary>
    private int m_saveFragMentTypeID;
    /// <summary>
    /// Set to -1 to mean no count has been seen yet. The first UpdateDisplay stores the count as a
    /// baseline without spawning a label. Closing sets it back to -1, so the next opening starts
    /// over.
    /// </summary>
    private int m_saveAmount = -1;
    /// <summary>
    /// CreateUI runs before the listeners are registered, so the widget references exist when the
    /// first event arrives.
    /// </summary>
    void Awake()
    {
        CreateUI();

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("BuyShopItem", OnShopBuySuccess);
    }

    /// <summary>
    /// Removes the same three handlers registered in Awake, so the dispatcher no longer calls into
    /// a destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", OnShopBuySuccess);
    }

    /// <summary>
    /// Reacts only when the loaded panel's ID is this panel's ID; events for other panels are
    /// ignored.
    /// </summary>
    object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_ROLE_FRAGMENT_EXCHANGE_PANEL)
        {
            UpdateUI();
        }
        return null;
    }

    object OnUpdateUI(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

        // When this panel updates, it also opens the role info panel if that panel is not already
        // visible.
        if (nPanelID == CUIIDDefine.UI_ROLE_FRAGMENT_EXCHANGE_PANEL && !CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_ROLE_INFO_PANEL_ID))
        {
            CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_ROLE_INFO_PANEL_ID);
        }
        return null;
    }

    /// <summary>
    /// Redraws with the stored fragment type and does not read the selected role again.
    /// </summary>
    object OnShopBuySuccess(params object[] objs)
    {
        UpdateDisplay();
        return null;
    }

    void UpdateUI()
    {
        // Reads the currently selected role. If no role matches, nothing is drawn and the stored
        // fragment type keeps its old value.
        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            m_saveFragMentTypeID = roleData.FragMentTypeID;

            UpdateDisplay();
        }
    }

    void UpdateDisplay()
    {
        // Called again here in case widgets are still unbound. Each lookup in CreateUI is guarded
        // by a null check, so click listeners are added only once.
        CreateUI();

        bool bShopItemOpend = (CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_VIP_SHOP_ITEM_FRAGMENT) == false && CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_VIP_SHOP_ITEM_FRAGMENT));

        int dwItemIcon = CConfig.ItemType.GetItemLookFaceByID(300004);
        int dwItemAmount = CData.item.GetAmountByTypeID(300004L);

        string strName = CConfig.ItemType.GetItemQulityName(300004, false);
        m_imgItemIcon.SetItemType(300004, 0, string.Empty);
        m_labelTotalAmount.text = CConfig.CString.FormatStr("str_soul_exchange_tital_amount", strName, dwItemAmount);

        CShopItemUnitConfig unitConfig = CConfig.ShopItem.GetShopItemByFragMentTypeID(m_saveFragMentTypeID);
        if (unitConfig != null)
        {
            int nAmount = Utils.GetItemTotalAmount(unitConfig.nItemTypeID);
            // Example: the first call sees 5 and stores 5. A later call sees 8, spawns "+3" at the
            // template label's position, and stores 8. A count that stays the same or drops spawns
            // nothing and leaves the baseline unchanged.
            if (m_saveAmount < 0)
            {
                m_saveAmount = nAmount;
            }
            else
            {
                //创建提示消息，碎片数量增加了
                int nIncreaseValue = nAmount - m_saveAmount;
                if (nIncreaseValue > 0)
                {
                    UILabel labelNum = NGUITools.AddChild(m_goPanel, m_labelAddValue.gameObject).GetComponent<UILabel>();
                    if (labelNum != null)
                    {
                        labelNum.transform.localPosition = m_labelAddValue.transform.localPosition;
                        labelNum.text = Utils.FormatString("+", nIncreaseValue);

                        m_lstAddValue.Add(labelNum);
                    }
                    m_saveAmount = nAmount;
                }
            }

            // The shop-type-23 entry for the same item allows buying with currency. The cost icons
            // switch to it only if both the function check above passed and this entry exists.
            CShopItemUnitConfig shopItemConfig = CConfig.ShopItem.GetShopItemConfigByItemType(unitConfig.nItemTypeID, 23);
            bool bYuanbaoOpened = false;
            if (bShopItemOpend && shopItemConfig != null)
            {
                bYuanbaoOpened = true;
            }

            //兑换材料和货币
            if (m_costOnce != null)
            {
                m_costOnce.SetItemType(300004, unitConfig.nConsumeAmount1, string.Empty);
                m_costOnce.SetAmountColor(CommonDefine.COL_FONT_NORMAL);

                // The cost first shows item 300004 in normal colour. If the player has too little,
                // it shows the warning colour when no currency entry exists; otherwise it switches
                // to item type 2 priced at nEMoney, in warning colour only if the player's nEMoney
                // is lower.
                if (dwItemAmount < unitConfig.nConsumeAmount1)
                {
                    if (bYuanbaoOpened == false)
                    {
                        m_costOnce.SetAmountColor(CommonDefine.COL_FONT_WARRING);
                    }
                    else
                    {
                        m_costOnce.SetItemType(2, shopItemConfig.nEMoney, string.Empty);
                        m_costOnce.SetAmountColor(CommonDefine.COL_FONT_NORMAL);
                        if (CData.playerInfo.nEMoney < shopItemConfig.nEMoney)
                        {
                            m_costOnce.SetAmountColor(CommonDefine.COL_FONT_WARRING);
                        }
                    }
                }
            }

            if (m_costTen != null)
            {
                // Same rule as the single cost with every amount multiplied by 10. For example,
                // nConsumeAmount1 = 5 shows 50, and a currency price of 3 shows 30.
                m_costTen.SetItemType(300004, unitConfig.nConsumeAmount1 * 10, string.Empty);
                m_costTen.SetAmountColor(CommonDefine.COL_FONT_NORMAL);

                if (dwItemAmount < unitConfig.nConsumeAmount1 * 10)
                {
                    if (bYuanbaoOpened == false)
                    {
                        m_costTen.SetAmountColor(CommonDefine.COL_FONT_WARRING);
                    }
                    else
                    {
                        m_costTen.SetItemType(2, shopItemConfig.nEMoney * 10, string.Empty);
                        m_costTen.SetAmountColor(CommonDefine.COL_FONT_NORMAL);
                        if (CData.playerInfo.nEMoney < shopItemConfig.nEMoney * 10)
                        {
                            m_costTen.SetAmountColor(CommonDefine.COL_FONT_WARRING);
                        }
                    }
                }
            }

            //兑换奖章
            m_itemIconSoul.SetData(unitConfig.nItemTypeID, 0L, unitConfig.nAmount, false, false, 0, false, false);
            m_itemIconSoul.isShowDragPanel = true;

            CRoleUnitData curRoleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
            if (curRoleData != null)
            {
                CRoleTypeUnitConfig roleTypeConfig = CConfig.RoleType.GetRoleTypeByID(curRoleData.nTypeID);
                if (roleTypeConfig != null)
                {
                    // Adds up nFragmentAmount for every star config whose nID is above the role's
                    // current type nID, which gives the fragments still needed for the remaining
                    // stars. Configs with no upgrade entry add nothing.
                    List<CRoleTypeUnitConfig> lstRoleTypeUnitConfig = CConfig.RoleType.GetAllStarConfigListByID(curRoleData.nTypeID);
                    int nLastAmount = 0;
                    for (int i = 0; i < lstRoleTypeUnitConfig.Count; ++i)
                    {
                        if (lstRoleTypeUnitConfig[i].nID > roleTypeConfig.nID)
                        {
                            CRoleUpgradeStarUnitConfig starConfig = CConfig.RoleUpgradeStar.GetRoleUpgradeStarConfig(lstRoleTypeUnitConfig[i].nID);
                            if (starConfig != null)
                            {
                                nLastAmount += starConfig.nFragmentAmount;
                            }                        
                        }
                    }

                    if (nLastAmount > 0)
                    {
                        //兑换进度
                        float fProgress = (nAmount * 1.0f / nLastAmount) * 1.0f;
                        m_expSoul.gameObject.SetActive(true);
                        m_expSoul.value = fProgress;
                        m_expSoul.label = Utils.FormatString(nAmount, "/", nLastAmount);
                    }
                    else
                    {
                        // With nothing left to collect, the bar is set full and shows only the
                        // count. It is not activated in this branch, and CreateUI hides it when it
                        // first binds it.
                        m_expSoul.value = 1.0f;
                        m_expSoul.label = nAmount.ToString();
                    }

                    m_labelSoulName.text = CConfig.ItemType.GetItemQulityName(unitConfig.nItemTypeID, true);
                }
            }
        }
    }

    void CreateUI()
    {
        // Each widget is bound on first use by its child path under this transform. A path that
        // does not exist fails on the first call.
        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }

        if (m_goPanel == null)
        {
            m_goPanel = transform.FindChild("MainPanel").gameObject;
        }

        //关闭按钮
        if (m_btnClose == null)
        {
            m_btnClose = transform.FindChild("MainPanel/btnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClick));
        }

        if (m_imgItemIcon == null)
        {
            m_imgItemIcon = transform.FindChild("MainPanel/SoulInfo/UIImageItemObject").GetComponent<UIImageItemObject>();
        }

        if (m_labelTotalAmount == null)
        {
            m_labelTotalAmount = transform.FindChild("MainPanel/SoulInfo/txtAmount").GetComponent<UILabel>();
            m_labelTotalAmount.text = string.Empty;
        }

        //兑换按钮
        if (m_btnExchange == null)
        {
            m_btnExchange = transform.FindChild("MainPanel/SoulInfo/BtnExchange").GetComponent<ExButton>();
            m_btnExchange.onClick.Add(new EventDelegate(OnBtnExchangeClickEvent));
            // Bound and given a click handler but hidden at bind time; nothing in this class shows
            // it again.
            m_btnExchange.gameObject.SetActive(false);
        }

        //兑换奖章显示
        if (m_itemIconSoul == null)
        {
            m_itemIconSoul = transform.FindChild("MainPanel/ExchangeInfo/UIItemIconRight").GetComponent<ItemIconObject>();
        }

        if (m_expSoul == null)
        {
            m_expSoul = transform.FindChild("MainPanel/ExchangeInfo/UIShadeProgressBar").GetComponent<UIShadeProgressBar>();
            m_expSoul.gameObject.SetActive(false);
        }

        if (m_labelSoulName == null)
        {
            m_labelSoulName = transform.FindChild("MainPanel/ExchangeInfo/txtSoulName").GetComponent<UILabel>();
            m_labelSoulName.text = string.Empty;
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
        }

        if (m_labelAddValue == null)
        {
            m_labelAddValue = transform.FindChild("MainPanel/txtAddValue").GetComponent<UILabel>();
            m_labelAddValue.text = string.Empty;
        }

        if (m_costOnce == null)
        {
            m_costOnce = transform.FindChild("MainPanel/btnOnce/UIImageItemObject").GetComponent<UIImageItemObject>();
        }

        if (m_costTen == null)
        {
            m_costTen = transform.FindChild("MainPanel/btnTen/UIImageItemObject").GetComponent<UIImageItemObject>();
        }
    }

    void OnClickMaskEvent(GameObject go)
    {

    }

    void OnBtnCloseClick()
    {
        // Resets the baseline and clears the floating labels before the panel is destroyed through
        // the UI manager.
        m_saveAmount = -1;
        for (int i = 0; i < m_lstAddValue.Count; ++i)
        {
            if (m_lstAddValue[i] != null)
            {
                Destroy(m_lstAddValue[i].gameObject);
            }
        }

        m_lstAddValue.Clear();
        CUIManager.singleton.DestroyUI(this.gameObject, false);
    }

    void OnBtnChangeOnceClick()
    {
        CShopItemUnitConfig shopItemConfig = CConfig.ShopItem.GetShopItemByFragMentTypeID(m_saveFragMentTypeID);
        if (shopItemConfig != null)
        {
            // This checks the total of the entry's nConsumeItem1 through Utils.GetItemTotalAmount.
            // The display instead reads item 300004 from CData.item, so the two checks can differ.
            int nAmount = Utils.GetItemTotalAmount(shopItemConfig.nConsumeItem1);
            if (nAmount >= shopItemConfig.nConsumeAmount1)
            {
                CData.item.BuyShopItem(shopItemConfig.nShopType, shopItemConfig.nID, 0, 1);
            }
            else
            {
                bool bShop = false;
                // The currency fallback is gated on function 8000 here, while the display uses the
                // VIP shop fragment function constant. Its price check uses nConsumeAmount1 of the
                // type-23 entry, while the display shows nEMoney.
                if (CConfig.FunOpen.IsLocked(8000) == false && CData.playerInfo.IsFunOpen(8000))
                {
                    //材料不足时使用钻石购买
                    CShopItemUnitConfig temConfig = CConfig.ShopItem.GetShopItemConfigByItemType(shopItemConfig.nItemTypeID, 23);
                    if (temConfig != null)
                    {
                        bShop = true;
                        if (CData.playerInfo.nEMoney >= temConfig.nConsumeAmount1)
                        {
                            CData.item.BuyShopItem(temConfig.nShopType, temConfig.nID, 0, 1);
                        }
                        else
                        {
                            // The currency entry exists but the player cannot afford it, so the
                            // pay tips panel is shown instead of buying.
                            CUIPanelContral.ShowPayTipsPanel(string.Empty);
                        }
                    }
                }

                // Reached when the fallback is locked or has no type-23 entry. The item tips for
                // 300004 are shown.
                if (bShop == false)
                {
                    //弹出界面说明材料个数不够
                    CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0L, 300004, 0, -1, 0, 0, 0, 1), true, true, true);
                }
            }
        }
    }

    void OnBtnChangeTenClick()
    {
        CShopItemUnitConfig shopItemConfig = CConfig.ShopItem.GetShopItemByFragMentTypeID(m_saveFragMentTypeID);
        if (shopItemConfig != null)
        {
            // Same flow as the single exchange with the required amount and purchase count
            // multiplied by 10. For example, a cost of 5 needs 50 in stock.
            int nTen = 10;
            int nAmount = Utils.GetItemTotalAmount(shopItemConfig.nConsumeItem1);
            if (nAmount >= shopItemConfig.nConsumeAmount1 * nTen)
            {
                CData.item.BuyShopItem(shopItemConfig.nShopType, shopItemConfig.nID, 0, nTen);
            }
            else
            {
                bool bShop = false;
                if (CConfig.FunOpen.IsLocked(8000) == false && CData.playerInfo.IsFunOpen(8000))
                {
                    //材料不足时使用钻石购买
                    CShopItemUnitConfig temConfig = CConfig.ShopItem.GetShopItemConfigByItemType(shopItemConfig.nItemTypeID, 23);
                    if (temConfig != null)
                    {
                        bShop = true;
                        if (CData.playerInfo.nEMoney >= temConfig.nConsumeAmount1 * 10)
                        {
                            CData.item.BuyShopItem(temConfig.nShopType, temConfig.nID, 0, 10);
                        }
                        else
                        {
                            CUIPanelContral.ShowPayTipsPanel(string.Empty);
                        }
                    }
                }

                if (bShop == false)
                {
                    //弹出界面说明材料个数不够
                    CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0L, 300004, 0, -1, 0, 0, 0, 1), true, true, true);
                }
            }
        }
    }

    void OnBtnExchangeClickEvent()
    {
        // Looks up the role-fragment item in shop type 23. The multiple-buy panel opens only when
        // the entry's shop level is at most the player's level; otherwise the required level is
        // shown as a tip.
        CShopItemUnitConfig shopItemConfig = CConfig.ShopItem.GetShopItemConfigByItemType(CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT, 23);
        if (shopItemConfig != null)
        {
            if (shopItemConfig.nShopLev <= CData.playerInfo.nLev)
            {
                CUIPanelContral.ShowCommonMultipleBuyPanel(shopItemConfig.nID);
            }
            else
            {
                CUIPanelContral.ShowTipByKey("tips_player_level_need", shopItemConfig.nShopLev);
            }
        }
    }

    void Update()
    {
        if (m_lstAddValue.Count > 0)
        {
            for (int i = 0; i < m_lstAddValue.Count; ++i)
            {
                if (m_lstAddValue[i] != null)
                {
                    Vector3 vecPos = m_lstAddValue[i].transform.localPosition;
                    // Moves each label up 1 unit per frame, so the speed depends on frame rate.
                    // The distance check uses the position from before this frame's move. A label
                    // starting at the template's y is destroyed on its 22nd frame, when that
                    // earlier position is 21 above.
                    m_lstAddValue[i].transform.localPosition = new Vector3(vecPos.x, vecPos.y + 1.00f, vecPos.z);
                    if (vecPos.y - m_labelAddValue.transform.localPosition.y > 20)
                    {
                        Destroy(m_lstAddValue[i].gameObject);
                        m_lstAddValue.RemoveAt(i);
                        // Steps the index back after RemoveAt, so the element that moved into slot
                        // i is not skipped.
                        --i;
                    }
                }
            }
        }
    }
}
