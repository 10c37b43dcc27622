/*
 * Drives one shop grid cell. A config assigned through data resolves its item type and fills icon,
 * name and amount, decides from the current shop level whether the goods are locked, shows the
 * price through a ShopCurrencyUnitItem, and shows the purchase-limit state. UpdateDisplay runs
 * these steps in a fixed order: lock text and visibility, cost unit, UpdateState, then
 * UpdateShopFlag. Later steps read the label visibility and flags that earlier ones set, and
 * UpdateState can withdraw the buy permission the lock check granted. A click either shows the
 * lock text as a tip or dispatches GameWorld events carrying the config.
 */
using UnityEngine;

public class ShopItemCell : MonoBehaviour {
    private GameObject goItemIcon;
    private ItemIconObject itemIcon;
    private UILabel txtItemName;
    private UILabel txtItemDesc;
    private UILabel txtItemAmount; 
    private UILabel txtNeedLevel;
    private UILabel txtLock;
    private UILabel txtNotObtain;
    private GameObject m_goLockFlag;

    private ExButton btnExchange;
    
    private GameObject goSellOut;
    
    private UISprite sprShopFlag;
    private ShopCurrencyUnitItem currencyUnit;

    private CShopItemUnitConfig saveItemConfig; 
 

    private bool m_isNotObtain = true;
    /// <summary>
    /// Set by the level checks in UpdateDisplay. UpdateState can clear it when the purchase limit
    /// is used up.
    /// </summary>
    private bool m_isCanBuy = true;
    /// <summary>
    /// True when the resolved item type has page type 3. Clicks on such items go to the general
    /// exchange events rather than ShowItemExchangeInfo.
    /// </summary>
    private bool m_isSoulStone;
    private UILabel m_limit;

    
    void Awake() {
        CreateUI();
        UIEventListener.Get(this.gameObject).onClick = OnClickCell;
    }

    /// <summary>
    /// Each child is looked up only while its field is still null, so this is cheap to repeat.
    /// ClearDisplay and UpdateDisplay call it first so their fields are filled even if they run
    /// before Awake.
    /// </summary>
    void CreateUI() {
        if (m_limit == null) {
            m_limit = this.transform.FindChild("Limit").GetComponent<UILabel>();
        }
        if (goItemIcon == null) {
            goItemIcon = this.transform.FindChild("ItemPrefab").gameObject;
        }
        if (itemIcon == null) {
            itemIcon = goItemIcon.GetComponent<ItemIconObject>();
        }
        if (txtItemAmount == null) {
            txtItemAmount = goItemIcon.transform.FindChild("value").GetComponent<UILabel>();
        }
        if (txtItemName == null) {
            txtItemName = this.transform.FindChild("txtItemName").GetComponent<UILabel>();
        }
        if (txtItemDesc == null) {
            txtItemDesc = this.transform.FindChild("txtItemDesc").GetComponent<UILabel>();
        }
        if (txtNeedLevel == null) {
            txtNeedLevel = transform.FindChild("txtLevel").GetComponent<UILabel>();
        }
        if (txtLock == null) {
            txtLock = transform.FindChild("txtLock").GetComponent<UILabel>();
            txtLock.gameObject.SetActive(false);
        }
        if (m_goLockFlag == null) {
            m_goLockFlag = this.transform.FindChild("txtLock/sprFlag").gameObject;
        }
        if (txtNotObtain == null) {
            txtNotObtain = transform.Find("NotObtain").GetComponent<UILabel>();
        }
        if (currencyUnit == null) {
            currencyUnit = this.transform.FindChild("CurrencyUnit").GetComponent<ShopCurrencyUnitItem>();
        }
        if (goSellOut == null) {
            goSellOut = this.transform.FindChild("goSellOut").gameObject;
            goSellOut.SetActive(false);
        }
        if (btnExchange == null) {
            btnExchange = this.transform.FindChild("btnExchange").GetComponent<ExButton>();
            // The exchange button and the cell itself share OnClickCell, so both clicks behave the
            // same.
            UIEventListener.Get(btnExchange.gameObject).onClick = OnClickCell;
        }
        if (sprShopFlag == null) {
            // The corner flag child is optional. When it is missing the field stays null, and
            // UpdateShopFlag checks for that before setting the flag sprite.
            Transform trans = this.transform.FindChild("sprShopFlag");
            if (trans != null) {
                sprShopFlag = trans.GetComponent<UISprite>();
                sprShopFlag.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 要显示的数据
    /// </summary>
    public CShopItemUnitConfig data
    {
        get { return saveItemConfig; }
        set
        {
            if (value != null)
            {
                bool reshowIcon = true;
                // Assigning a config with the same nID again keeps the current icon, so refreshing
                // a cell does not reload its icon. A null value clears the cell instead.
                if (saveItemConfig != null && saveItemConfig.nID == value.nID)
                {
                    reshowIcon = false;
                }
                saveItemConfig = value;
                CItemTypeUnitConfig itemTypeCfg = CConfig.ItemType.GetItemTypeByID(saveItemConfig.nItemTypeID);
                if (itemTypeCfg != null)
                {
                    if (itemTypeCfg.nPageType == 3)
                    {
                        m_isSoulStone = true;
                    }
                    else
                    {
                        m_isSoulStone = false;
                    }
                }
                else 
                {
                    m_isSoulStone = false;
                }
                UpdateDisplay(reshowIcon);
            }
            else
            {
                ClearDisplay();
            }
        }
    }

    private void ClearDisplay() {
        CreateUI();
        saveItemConfig = null;
        itemIcon.ClearDisplay();
        txtItemAmount.text = string.Empty;
        txtItemName.text = string.Empty;
        txtItemDesc.text = string.Empty;
        txtNeedLevel.text = string.Empty;
        txtNotObtain.text = string.Empty;
        currencyUnit.gameObject.SetActive(false);
        goSellOut.SetActive(false);
        txtLock.gameObject.SetActive(false);
    }

    public void UpdateDisplay(bool isReshowIcon = true) {
        CreateUI();
        if (saveItemConfig != null)
        {
            CItemTypeUnitConfig itemTypeCfg = CConfig.ItemType.GetItemTypeByID(saveItemConfig.nItemTypeID);
            if (itemTypeCfg == null) 
            {
                // If the id is not an item type, it is tried as a role type, and that role's
                // fragment item type is displayed instead.
                CRoleTypeUnitConfig roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(saveItemConfig.nItemTypeID);
                if (roleTypeCfg != null) 
                {
                    itemTypeCfg = CConfig.ItemType.GetItemTypeByID(roleTypeCfg.nFragMentTypeID);
                }
            }

            txtLock.gameObject.SetActive(false);
            // The stack count shows only when the amount is above 1. A single item hides the
            // amount label.
            if (saveItemConfig.nAmount > 1)
            {
                txtItemAmount.text = string.Empty + saveItemConfig.nAmount;
                txtItemAmount.cachedGameObject.SetActive(true);
            }
            else
            {
                txtItemAmount.cachedGameObject.SetActive(false);
            }
            if (itemTypeCfg != null)
            {
                if (isReshowIcon)
                {
                    itemIcon.SetData(itemTypeCfg.nID);
                }
 
                string strItemName = CStringUtils.GetStringByItemQuality(itemTypeCfg.strName, itemTypeCfg.quality);
                //处理合成碎片
                if (itemTypeCfg.nPageType == 5 ||
                    itemTypeCfg.nPageType == 13) 
                {
                    // For page types 5 and 13, the name gets a "(owned/needed)" suffix taken from
                    // the formula's first material amount. For example, owning 3 of 10 wraps the 3
                    // in the [ff3131] tag, while owning 12 of 10 keeps the whole suffix in
                    // [a2ff00].
                    CFormulaTypeUnitConfig fomulaData = CConfig.FormulaType.GetFormulaTypeUnitConfig(itemTypeCfg.nSuitTypeID);
                    if (fomulaData != null) 
                    {
                        int nCurrAmount = Utils.GetItemTotalAmount(itemTypeCfg.nID);
                        int nMaxAmount = fomulaData.nMaterialAmount_1;
                        if (nCurrAmount < nMaxAmount)
                        {
                            strItemName = Utils.FormatString(strItemName, "[a2ff00]", "(", "[ff3131]", nCurrAmount, "[a2ff00]", "/", nMaxAmount, ")");
                        }else 
                        {
                            strItemName = Utils.FormatString(strItemName, "[a2ff00]", "(", nCurrAmount, "/", nMaxAmount, ")");
                        }
                    }
                }
                txtItemName.text = strItemName;
            }else 
            {
                // When no item type resolves, only the amount label changes: it is hidden, and the
                // icon and name are not rewritten.
                txtItemAmount.cachedGameObject.SetActive(false);
            }
            // This chain writes only the lock text, for types 1, 8, 10, 7 and 18. Whether the
            // label is shown is decided by the next chain.
            if (saveItemConfig.nShopType == 1)//竞技场商店
            {
                txtLock.text = Utils.FormatString("[ff3131]", CConfig.CString.FormatStr("shop_unlock_arena", saveItemConfig.nShopLev));
            }
            else if (saveItemConfig.nShopType == 8) //精英副本
            {
                CDuplicateTypeUnitConfig dulicateCfg = CConfig.DuplicateType.GetDuplicateTypeByID(saveItemConfig.nShopLev);
                if(dulicateCfg != null)
                {
                    string strLck = CConfig.CString.FormatStr("shop_unlock_tips_treasure_active", dulicateCfg.strName);
                    string strOutput = CConfig.CString.FormatStr("gongxun_tip_unlocked_no_star", strLck);
                    txtLock.text = Utils.FormatString("[ff3131]", strOutput);
                }
            }
            else if (saveItemConfig.nShopType == 10) //官衔
            {
                CPeerageTypeUnitConfig data = CConfig.PeerageType.GetPeerageUnitConfig(saveItemConfig.nShopLev);
                if (data != null) {
                    string strLck = CConfig.CString.FormatStr("shop_unlock_tips_peerage_active", data.GetPeerageName(true));
                    txtLock.text = Utils.FormatString("[ff3131]", strLck);
                }
            }else if (saveItemConfig.nShopType == 7) //公司
            {
                string strLck = CConfig.CString.FormatStr("shop_unlock_tips_corp_level", saveItemConfig.nShopLev);
                string strOutput = strLck;
                txtLock.text = Utils.FormatString("[ff3131]", strOutput);
            }else if (saveItemConfig.nShopType == 18)//军团副本商店
            {
                    CDuplicateTypeUnitConfig duplicateCfg = CConfig.DuplicateType.GetDuplicateTypeByID(saveItemConfig.nShopLev);
                    if (duplicateCfg != null) 
                    {
                        string strLck = CConfig.CString.FormatStr("shop_unlock_militray_duplicate", duplicateCfg.strName);
                        string strOutput = CConfig.CString.FormatStr("gongxun_tip_unlocked_no_star", strLck);
                        txtLock.text = Utils.FormatString("[ff3131]", strOutput);
                    }
            }
            // A separate chain starts here. Type 21 builds and shows its own lock text when its
            // level is above the current shop level. Type 1 locks when its level is positive and
            // below the current shop level. Every other type locks when its level is above it. For
            // example, with nowShopLevel 5, an arena item at level 3 locks and one at 0 or 7 stays
            // open, while another shop's item at 7 locks.
            if (saveItemConfig.nShopType == 21) //远征商店
            {
                CDuplicateTypeUnitConfig dulicateCfg = CConfig.DuplicateType.GetDuplicateTypeByID(saveItemConfig.nShopLev);
                if (saveItemConfig.nShopLev > CGlobalData.nowShopLevel && dulicateCfg != null)
                {
                    m_isCanBuy = false;
                    string strLck = CConfig.CString.FormatStr("shop_unlock_expedition", dulicateCfg.strName);
                    txtLock.text = Utils.FormatString("[ff3131]", strLck);
                    txtLock.gameObject.SetActive(true);
                    itemIcon.autoShowTips = true;          
                }
                else 
                {
                    m_isCanBuy = true;
                    txtLock.gameObject.SetActive(false);
                    itemIcon.autoShowTips = false; 
                }
            }
            else if (saveItemConfig.nShopType == 1)//竞技场商店
            {
                if (saveItemConfig.nShopLev < CGlobalData.nowShopLevel && saveItemConfig.nShopLev > 0)
                {
                    m_isCanBuy = false;
                    txtLock.gameObject.SetActive(true);
                }
                else 
                {
                    m_isCanBuy = true;
                    txtLock.gameObject.SetActive(false);       
                }
            }
            else if (saveItemConfig.nShopLev > CGlobalData.nowShopLevel)//限制
            {
                m_isCanBuy = false;
                txtLock.gameObject.SetActive(true);
            }
            else 
            {
                m_isCanBuy = true;
                txtLock.gameObject.SetActive(false);
            }


            
            // The lock flag is placed left of the centred lock text. For example, a label 200 wide
            // puts it at x = -115.
            if (txtLock.gameObject.activeSelf)
            {
                m_goLockFlag.transform.localPosition = new Vector3(-txtLock.width / 2 - 15, 0, 0);
            }
            // Both branches refresh the price and clear the not-obtained text. Only the soul-stone
            // branch also clears m_isNotObtain.
            if (m_isSoulStone)
            {
                UpdateCostUnit();
                txtNotObtain.text = string.Empty;
                m_isNotObtain = false;
            }
            else
            {
                UpdateCostUnit();
                txtNotObtain.text = string.Empty;

            }
 
            
            itemIcon.isEnabled = txtLock.gameObject.activeInHierarchy;
            txtNeedLevel.text = string.Empty;  
            // UpdateState must follow the lock checks because it can only clear m_isCanBuy, never
            // set it. UpdateShopFlag runs last since it reads the final lock-label visibility to
            // place the name.
            UpdateState();
            UpdateShopFlag();
        }
        else
        {
            ClearDisplay();
        }
    }

 
    /// <summary>
    /// 更新支付单元信息
    /// </summary>
    private void UpdateCostUnit() {
        // Every matching block below overwrites the one currency unit, so when several apply the
        // last one wins. For example, an item with both nMoney and nEMoney above 0 shows only the
        // nEMoney price. The colour is [e7e7e7] when the player's balance covers the price and
        // [ff3131] otherwise.
        currencyUnit.gameObject.SetActive(true);
        if (saveItemConfig.nMoney > 0) {//现金
            currencyUnit.SetUnitType(1);
            currencyUnit.SetUnitAmount(saveItemConfig.nMoney);
            currencyUnit.SetTextColor(CData.playerInfo.nMoney >= saveItemConfig.nMoney ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nShopType == 1 && saveItemConfig.nActivePoint > 0) {//竞技场点数
            currencyUnit.SetUnitType(4);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nArenaScore >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nShopType == 8 && saveItemConfig.nActivePoint > 0) {//精锐铜雀台货币
            currencyUnit.SetUnitType(13);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.duplicate.treasureActivePoint >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nShopType == 7 && saveItemConfig.nActivePoint > 0) {//公会声望
            currencyUnit.SetUnitType(20);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nCorpsDonate >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        // Types 15 and 18 price in nConsumeAmount1 and compare it against the player's count of a
        // fixed item, not the config's nConsumeItem1.
        if (saveItemConfig.nShopType == 15 ) { //功勋兑换商店
            currencyUnit.SetUnitType(300004);
            currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
            currencyUnit.SetTextColor(CData.item.GetAmountByTypeID(CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT) >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nShopType == 18)  //军团副本兑换商店
        {
            currencyUnit.SetUnitType(200004);
            currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
            currencyUnit.SetTextColor(CData.item.GetAmountByTypeID(Constants.EItemID_EquipFragment) >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nShopType == 21) //远征商店
        {
            currencyUnit.SetUnitType(21);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nExpeditionScore >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nShopType == 10) //官衔积分
        {
            currencyUnit.SetUnitType(16);
            currencyUnit.SetUnitAmount(saveItemConfig.nActivePoint);
            currencyUnit.SetTextColor(CData.playerInfo.nOfficalMoney >= saveItemConfig.nActivePoint ? "[e7e7e7]" : "[ff3131]");
        }
        if (saveItemConfig.nEMoney > 0) {//元宝
            currencyUnit.SetUnitType(2);
            currencyUnit.SetUnitAmount(saveItemConfig.nEMoney);
            currencyUnit.SetTextColor(CData.playerInfo.nEMoney >= saveItemConfig.nEMoney ? "[e7e7e7]" : "[ff3131]");
        }

        // A consume item overrides all earlier blocks, but only the three ore ids and the
        // equipment-fragment id change the display. Any other consume id leaves the earlier price
        // showing.
        if (saveItemConfig.nConsumeItem1 > 0){
            int nextAmount = CData.item.GetAmountByTypeID(saveItemConfig.nConsumeItem1);
            if(saveItemConfig.nConsumeItem1 == CommonDefine.SPECIAL_TYPE_ORE_1 || 
               saveItemConfig.nConsumeItem1 == CommonDefine.SPECIAL_TYPE_ORE_2 ||
               saveItemConfig.nConsumeItem1 == CommonDefine.SPECIAL_TYPE_ORE_3)
            {
                currencyUnit.SetUnitType(400000);          
                currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
                currencyUnit.SetTextColor(nextAmount >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]");  
            }else if (saveItemConfig.nConsumeItem1 == Constants.EItemID_EquipFragment) 
            {
                currencyUnit.SetUnitType(200004);          
                currencyUnit.SetUnitAmount(saveItemConfig.nConsumeAmount1);
                currencyUnit.SetTextColor(nextAmount >= saveItemConfig.nConsumeAmount1 ? "[e7e7e7]" : "[ff3131]"); 
            }
        }
        //单次购买的碎片不要购买按钮
        if (saveItemConfig.nShopType == 15)//功勋兑换
        {
            // Only shop type 15 hides the exchange button. Every other type, 11 to 14 included,
            // shows it.
            btnExchange.gameObject.SetActive(false);
        }else if (saveItemConfig.nShopType >= 11 && saveItemConfig.nShopType <= 14) {
            btnExchange.gameObject.SetActive(true);
        } else 
        {
            btnExchange.gameObject.SetActive(true);
        }
    }

    public void UpdateState() {
        // The sold-out marker is reset first so a recycled cell doesn't keep it from its previous
        // item.
        goSellOut.SetActive(false);
        if (saveItemConfig != null) {
            //商品限购时间
            if (saveItemConfig.nBuyLimitType != 0) {
                // For example, with nUseLimitNum 5 and 3 buys, the description shows 2 left. At 5
                // or more buys it shows 0, turns on the sold-out marker and clears m_isCanBuy. The
                // button is greyed exactly when that marker is on.
                int nBuyTimes = CData.shop.GetShopItemBuyTimes(saveItemConfig.nShopType, saveItemConfig.nID);
                if (nBuyTimes >= saveItemConfig.nUseLimitNum) {
                    m_isCanBuy = false;
                    txtItemDesc.text = CConfig.CString.FormatStr("shop_buy_limit", 0);
                    goSellOut.SetActive(true);
                } else {
                    txtItemDesc.text = CConfig.CString.FormatStr("shop_buy_limit", saveItemConfig.nUseLimitNum - nBuyTimes);
                    goSellOut.SetActive(false);
                }
            } else {
                txtItemDesc.text = string.Empty;
                goSellOut.SetActive(false);
            }
            //按钮是否可用
            btnExchange.isGrayModel = goSellOut.activeSelf;
        }
    }

    /// <summary>
    /// 更新角标
    /// </summary>
    private void UpdateShopFlag() {
        if (saveItemConfig != null) {
            if (sprShopFlag != null) {
                // Flags 1 to 6 each select a sprite, and 0 hides the flag. Any other value leaves
                // the flag as it was.
                if (saveItemConfig.nShopFlag == 0) {
                    sprShopFlag.gameObject.SetActive(false);
                } else if (saveItemConfig.nShopFlag == 1) {
                    sprShopFlag.gameObject.SetActive(true);
                    sprShopFlag.spriteName = "j2";
                } else if (saveItemConfig.nShopFlag == 2) {
                    sprShopFlag.gameObject.SetActive(true);
                    sprShopFlag.spriteName = "j1";
                } else if (saveItemConfig.nShopFlag == 3) {
                    sprShopFlag.gameObject.SetActive(true);
                    sprShopFlag.spriteName = "j5";
                } else if (saveItemConfig.nShopFlag == 4) {
                    sprShopFlag.gameObject.SetActive(true);
                    sprShopFlag.spriteName = "j6";
                } else if (saveItemConfig.nShopFlag == 5) {
                    sprShopFlag.gameObject.SetActive(true);
                    sprShopFlag.spriteName = "j7";
                } else if (saveItemConfig.nShopFlag == 6) {
                    sprShopFlag.gameObject.SetActive(true);
                    sprShopFlag.spriteName = "j8";
                }
            }
            if (saveItemConfig.nBuyLimitType > 0) {
                m_limit.cachedGameObject.SetActive(true);
                int nBuyTimes = CData.shop.GetShopItemBuyTimes(saveItemConfig.nShopType, saveItemConfig.nID);
                // Once the limit is used up, nLeftTimes is zero or below, and those cases use
                // shop_limit_2. For example, limit 3 with 1 buy shows shop_limit_1 with 2 and 3,
                // while limit 3 with 3 buys shows shop_limit_2 with 0 and 3.
                int nLeftTimes = saveItemConfig.nUseLimitNum - nBuyTimes;
                if (nLeftTimes > 0) {
                    m_limit.text = CConfig.CString.FormatStr("shop_limit_1", nLeftTimes, saveItemConfig.nUseLimitNum);
                }
                else {
                    m_limit.text = CConfig.CString.FormatStr("shop_limit_2", nLeftTimes, saveItemConfig.nUseLimitNum);
                }
            }else 
            {
                m_limit.cachedGameObject.SetActive(false);
            }
        } else {
            sprShopFlag.gameObject.SetActive(false);
            m_limit.cachedGameObject.SetActive(false);
        }
        // A visible lock label takes the limit label's place, so the limit is hidden and the name
        // moves to y -126. The limit label alone also puts the name at -126. With neither showing,
        // the name sits at -145.
        if (txtLock.cachedGameObject.activeSelf)
        {
            txtItemName.cachedTransform.localPosition = new Vector3(95,-126);
            m_limit.gameObject.SetActive(false);
        }else if (m_limit.cachedGameObject.activeSelf)
        {
            txtItemName.cachedTransform.localPosition = new Vector3(95,-126);
 
        }  else
	    {
            txtItemName.cachedTransform.localPosition = new Vector3(95,-145);
	    }
       
    }

    void OnBtnExchangeClick() {
        if (saveItemConfig != null) {
            if (!m_isCanBuy) {
                if (saveItemConfig.nBuyLimitType != 0) {
                    int nBuyTimes = CData.shop.GetShopItemBuyTimes(saveItemConfig.nShopType, saveItemConfig.nID);
                    if (nBuyTimes >= saveItemConfig.nUseLimitNum) {
                        CUIPanelContral.ShowTipByKey("tips_buy_limit_not_enough");
                        return;
                    }
                }
                if (saveItemConfig.nShopType == 7) {
                    CUIPanelContral.ShowTipByKey("tips_corp_level_not_enough");
                } else if (saveItemConfig.nShopType == 8) {
                    CUIPanelContral.ShowTipByKey("tips_treasure_active_not_enough");
                } else if (saveItemConfig.nShopType == 1) {
                    CUIPanelContral.ShowTipByKey("tips_arena_group_not_enough");
                } else if (saveItemConfig.nShopType == 21) {
                    CUIPanelContral.ShowTipByKey("tips_arena_group_not_enough");
                }
                return;
            }
            if (saveItemConfig.nMoney > CData.playerInfo.nMoney) {
                CUIPanelContral.ShowMoneyBuyPanel();
                return;
            }
            if (saveItemConfig.nEMoney > CData.playerInfo.nEMoney) {
                CUIPanelContral.ShowPayTipsPanel(string.Empty);
                return;
            }
            if (CData.item.CheckSpecialShopSuccess(saveItemConfig, true)) {
                CData.item.BuyShopItem(saveItemConfig.nShopType, saveItemConfig.nID, 0, 1);
            }
        }
    }

    void OnClickCell(GameObject go) {
        // A lock label that is showing text turns the click into a tip with that text and stops,
        // so locked items never reach the exchange events.
        if (txtLock.gameObject.activeSelf)
        {
            if(txtLock.text.Length > 0)
            {
                CUIPanelContral.ShowTip(txtLock.text);
                return;
            }
        }
        // The two conditions are exact opposites, so each click takes one path. Type 15 or
        // soul-stone items raise the three general exchange events; other items send
        // ShowItemExchangeInfo. Both paths pass the config along with the lock state and lock
        // text.
        if (saveItemConfig.nShopType == 15 || m_isSoulStone)//功勋兑换商店或碎片仓库
        {
            EventDispatcher.GameWorld.DispatchEvent("ChangeGeneralShopExchangeInfo", saveItemConfig, txtLock.gameObject.activeSelf, txtLock.text);
            EventDispatcher.GameWorld.DispatchEvent("ShowOrHideShopRightExchangePanel", true);
            EventDispatcher.GameWorld.DispatchEvent("ShowGeneralShopExchangeInfo", true);
        }
        if (saveItemConfig.nShopType != 15 && !m_isSoulStone)
        {
            EventDispatcher.GameWorld.DispatchEvent("ShowItemExchangeInfo", saveItemConfig, txtLock.gameObject.activeSelf, txtLock.text);
        }
    }
}
