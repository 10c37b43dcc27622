/*
 * Three UI components for equipment strengthening screens that all act on the equipment whose id
 * is in CGlobalData.nowSelectItemID. EquipStrengthenSubArtifactEXPItem turns a press-and-hold on
 * an EXP item into a stream of locally counted uses. Each use lowers the shown count and
 * dispatches an event. The counted total is then sent as strengthen requests, split across the
 * item's stacks, when the press ends, stock runs out or the hold's EXP reaches the equipment's
 * cap. EquipStrengthenSubMaterialCell shows one material slot, greyed with an add marker when none
 * is owned. EquipUpgradeQualityPanel shows stars, level, attribute changes and up to four
 * materials for the next quality, and requests the upgrade once level and materials allow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipStrengthenSubArtifactEXPItem : MonoBehaviour
{
    /// <summary>
    /// Hold timing in seconds: the first repeat comes after MAX_WAIT_TIME, then intervals start at
    /// DELAY_TIME and shrink by DELAY_SPEED per use, never below MIN_DELAY_TIME.
    /// </summary>
    private const float MAX_WAIT_TIME = 0.5f;
    private const float DELAY_TIME = 0.35f;
    private const float MIN_DELAY_TIME = 0.03f;
    private const float DELAY_SPEED = 0.05f;
    /// <summary>
    /// Set to false when none are owned; Update does no auto-repeat while it is false.
    /// </summary>
    private bool m_isCanSend = true;
    private ItemIconObject m_itemIcon;
    private GameObject m_goAddFlag;
    private UILabel m_labelName;
    private ExButton m_exButton;
    private int saveItemTypeID;
    private bool m_isPress;
    /// <summary>
    /// Time.time of the press start or the last repeated use; Update measures intervals from it.
    /// </summary>
    private float m_baseTime;
    /// <summary>
    /// A value above zero means the hold is still in its initial wait phase.
    /// </summary>
    private float m_waitTime = 0.5f;
    private float m_delayTime = 0.35f;
    /// <summary>
    /// Cleared after a batch is sent with isClear and set again only by SetData, so presses are
    /// ignored until the view is refreshed.
    /// </summary>
    private bool m_isEnabledClick = true;
    /// <summary>
    /// Owned count captured at the last SetData outside a hold; it caps how many uses one hold can
    /// count.
    /// </summary>
    private int m_maxAmount;
    /// <summary>
    /// Uses counted in the current hold that have not been sent yet.
    /// </summary>
    private int m_useAmount;
    /// <summary>
    /// Subtracted from m_useAmount to get the amount sent at the end of a hold.
    /// </summary>
    private int m_successAmount;
    private int m_totalEXP;
    /// <summary>
    /// True from press until the batch is sent; while it is set, SetData leaves the count, label
    /// and button state untouched so a refresh mid-hold does not overwrite the local count.
    /// </summary>
    private bool m_isWork;
    /// <summary>
    /// Equipment being strengthened, fetched again on every press from CGlobalData.nowSelectItemID.
    /// </summary>
    private CItemUnitData m_saveItemData;

    private void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// Rebuilds the label, icon count and button state from inventory and config unless a hold is
    /// in progress, and always re-enables presses.
    /// </summary>
    public void SetData(int nItemTypeID)
    {
        saveItemTypeID = nItemTypeID;
        CreateUI();
        if (!m_isWork)
        {
            m_maxAmount = CData.item.GetAmountByTypeID(nItemTypeID);
            m_isCanSend = m_maxAmount > 0;
            CItemTypeUnitConfig config = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
            if (config != null)
            {
                // The privilege score is in thousandths: a score of 200 gives a multiplier of 1.2,
                // so an item with nEXP 500 shows exp+600, truncated by the int cast.
                float score = 1.0f + (CData.playerInfo.GetPrivilegeAddExpItemScore() * 0.001f);
                int nAddExp = (int)(config.nEXP * score);
                m_labelName.text = CStringUtils.GetStringByItemQuality(Utils.FormatString("exp+", nAddExp), config.nQuery);
            }
            else
                m_labelName.text = string.Empty;
            m_itemIcon.SetData(nItemTypeID, 0, m_maxAmount, true, false);
            if (m_exButton != null)
            {
                // With none owned the button is greyed and the add marker is shown.
                m_exButton.isGrayModel = !m_isCanSend;
                m_goAddFlag.SetActive(!m_isCanSend);
                // When none are owned and the shop entry needs a higher player level, the button
                // stays grey but the add marker is hidden.
                if (m_maxAmount == 0)
                {
                    CShopItemUnitConfig shopItem = CConfig.ShopItem.GetShopItemConfigByItemType(saveItemTypeID, (int)EMCurrencyType.EMMYSELFCURRENCYTYPE_MONEY);
                    if (shopItem != null && shopItem.nShopLev > CData.playerInfo.nLev)
                    {
                        m_exButton.isGrayModel = true;
                        m_goAddFlag.SetActive(false);
                    }
                }
            }
        }
        m_isEnabledClick = true;
    }

    /// <summary>
    /// A press starts a hold and counts one use right away; a release sends whatever was counted.
    /// With no equipment selected, the hold state is reset and nothing is sent.
    /// </summary>
    private void OnPress(bool press)
    {
        if (!m_isEnabledClick)
            return;
        if (CGlobalData.nowSelectItemID > 0)
        {
            m_saveItemData = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
            if (m_saveItemData != null)
            {
                if (press)
                {
                    m_isPress = true;
                    m_waitTime = MAX_WAIT_TIME;
                    m_baseTime = Time.time;
                    m_delayTime = DELAY_TIME;
                    m_isWork = true;
                    // This first use happens at press time; Update adds more only after
                    // MAX_WAIT_TIME has passed.
                    UseOnce();
                }
                else
                {
                    m_isPress = false;
                    if (m_isWork)
                    {
                        int nRemain = m_useAmount - m_successAmount;
                        SendUseMessage(nRemain, true);
                    }
                    m_isWork = false;
                }
            }
        }
        else
        {
            m_isPress = false;
            m_isWork = false;
        }
    }

    /// <summary>
    /// Acts only when nothing is owned and an earlier press has recorded equipment. It opens the
    /// buy panel if the shop sells the item at the player's level, shows a level tip if it does
    /// not, or shows item info when there is no shop entry.
    /// </summary>
    private void OnClick()
    {
        if (m_saveItemData != null && m_maxAmount == 0)
        {
            CShopItemUnitConfig shopItem = CConfig.ShopItem.GetShopItemConfigByItemType(saveItemTypeID, (int)EMCurrencyType.EMMYSELFCURRENCYTYPE_MONEY);
            if (shopItem != null)
            {
                if (shopItem.nShopLev <= CData.playerInfo.nLev)
                    CUIPanelContral.ShowCommonMultipleBuyPanel(shopItem.nID);
                else
                    CUIPanelContral.ShowTipByKey("tips_player_level_need", shopItem.nShopLev);
            }
            else
            {
                CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(saveItemTypeID);
                if (itemType != null)
                    CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0, saveItemTypeID, 0, -1, 0, 0, 0, 1), true, true, true);
            }
        }
    }

    /// <summary>
    /// Drives auto-repeat while the button is held and stock is available, in two phases that both
    /// restart the interval from the current time.
    /// </summary>
    private void Update()
    {
        if (m_isPress && m_isCanSend)
        {
            float nTimeNow = Time.time;
            if (m_waitTime > 0.0f)
            {
                // Wait phase: one use after holding for MAX_WAIT_TIME, then zeroing m_waitTime
                // switches to the shrinking-interval phase.
                if (nTimeNow - m_baseTime >= m_waitTime)
                {
                    m_waitTime = 0.0f;
                    m_baseTime = nTimeNow;
                    UseOnce();
                }
            }
            else
            {
                if (nTimeNow - m_baseTime > m_delayTime)
                {
                    m_baseTime = nTimeNow;
                    // Successive intervals run 0.35, 0.30, 0.25, 0.20, 0.15, 0.10, 0.05; the next
                    // step reaches 0, is clamped, and every later interval is 0.03.
                    m_delayTime -= DELAY_SPEED;
                    m_delayTime = m_delayTime < MIN_DELAY_TIME ? MIN_DELAY_TIME : m_delayTime;
                    UseOnce();
                }
            }
        }
    }

    /// <summary>
    /// Counts one use locally without sending anything. The batch is sent only when stock runs out,
    /// the hold's EXP reaches the cap, or the press is released.
    /// </summary>
    private void UseOnce()
    {
        if (m_saveItemData != null)
        {
            if (m_useAmount < m_maxAmount)
            {
                int nAddExp = CConfig.ItemType.GetItemAddEXP(saveItemTypeID);
                int nMaxExp = m_saveItemData.GetMaxStrengthenEXP();
                // When the equipment's strength level equals the player level and this use would
                // push its EXP past the maximum, the use is skipped silently and the hold
                // continues.
                if (m_saveItemData.nStrengthLev == CData.playerInfo.nLev && (m_saveItemData.nStrengthExp + nAddExp > nMaxExp))
                    return;
                m_useAmount++;
                m_totalEXP += nAddExp;
                // The icon shows owned minus counted, e.g. 10 owned with 3 counted shows "7".
                int nAmount = m_maxAmount - m_useAmount;
                m_itemIcon.amountLabel = nAmount.ToString();
                // Reaching max strengthen EXP ends the hold and sends the batch; the comparison
                // uses only EXP counted in this hold, not nStrengthExp.
                if (m_totalEXP >= nMaxExp)
                {
                    m_isPress = false;
                    if (m_isWork)
                    {
                        int nRemain = m_useAmount - m_successAmount;
                        SendUseMessage(nRemain, true);
                    }
                    m_isWork = false;
                }
                else
                {
                    // Below the cap, each use broadcasts its EXP under strUseArtifactEXPItem.
                    EventDispatcher.GameWorld.DispatchEvent("strUseArtifactEXPItem", nAddExp);
                }
            }
            else
            {
                // Stock exhausted: the hold ends and whatever was counted is sent.
                m_isPress = false;
                if (m_isWork)
                {
                    int nRemain = m_useAmount - m_successAmount;
                    SendUseMessage(nRemain, true);
                }
                m_isWork = false;
            }
        }
    }

    /// <summary>
    /// Spends nUseAmount units of the item type across its stacks in list order, one
    /// StrengthEquipmentByEXP call per stack. Example: stacks of 3 and 5 with nUseAmount 4; the
    /// first call uses all 3, nTempAmount becomes 1, the second call uses 1 and the loop breaks.
    /// </summary>
    private void SendUseMessage(int nUseAmount = 1, bool isClear = false)
    {
        if (m_saveItemData != null)
        {
            // With nothing owned and a type config present, this returns before sending and
            // without clearing the hold counters.
            if (m_maxAmount == 0)
            {
                CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(saveItemTypeID);
                if (itemType != null)
                {
                    return;
                }
            }
            int nAddExp = CConfig.ItemType.GetItemAddEXP(saveItemTypeID);
            int nMaxExp = m_saveItemData.GetMaxStrengthenEXP();
            // Same level-cap check as UseOnce, but here it shows a tip and nothing is sent or
            // cleared.
            if (m_saveItemData.nStrengthLev == CData.playerInfo.nLev && (m_saveItemData.nStrengthExp + nAddExp > nMaxExp))
            {
                CUIPanelContral.ShowTipByKey("err_strength_is_player_level");
                return;
            }

            List<CItemUnitData> items = CData.item.GetItemByItemTypeID(saveItemTypeID);
            if (items.Count > 0)
            {
                // With nUseAmount 0, the first non-empty stack still takes the else branch and
                // gets a request for 0 units.
                int nTempAmount = nUseAmount;
                Dictionary<long, int> uses = new Dictionary<long, int>();
                for (int i = 0; i < items.Count; ++i)
                {
                    if (items[i].nAmount > 0)
                    {
                        // The strict < sends a stack holding exactly the remaining amount to the
                        // else branch, which ends the loop.
                        if (items[i].nAmount < nTempAmount)
                        {
                            nTempAmount -= items[i].nAmount;
                            // Clearing before each add keeps every request to a single stack.
                            uses.Clear();
                            uses.Add(items[i].nItemID, items[i].nAmount);
                            CData.item.StrengthEquipmentByEXP(CGlobalData.nowSelectItemID, uses);
                        }
                        else
                        {
                            uses.Clear();
                            uses.Add(items[i].nItemID, nTempAmount);
                            CData.item.StrengthEquipmentByEXP(CGlobalData.nowSelectItemID, uses);
                            break;
                        }
                    }
                }
            }
            // isClear resets the hold counters and blocks presses until SetData runs again.
            if (isClear)
            {
                m_useAmount = 0;
                m_successAmount = 0;
                m_totalEXP = 0;
                m_isEnabledClick = false;
            }
        }
    }

    /// <summary>
    /// Looks up the child objects and caches them; any field already cached is skipped, so calls
    /// from both Awake and SetData are harmless. The button starts greyed, and SetNotIncludeSprite
    /// is given the add marker's name.
    /// </summary>
    private void CreateUI()
    {
        if (m_itemIcon == null)
        {
            m_itemIcon = transform.FindChild("ItemIcon").GetComponent<ItemIconObject>();
            m_itemIcon.isEnabled = false;
            m_itemIcon.isShowDragPanel = true;
            m_itemIcon.isShowDropJumpButton = true;
        }
        if (m_goAddFlag == null)
        {
            m_goAddFlag = transform.FindChild("sprADD").gameObject;
            m_goAddFlag.SetActive(false);
        }
        if (m_labelName == null)
        {
            m_labelName = transform.FindChild("txtLabel").GetComponent<UILabel>();
            m_labelName.text = string.Empty;
        }
        if (m_exButton == null)
        {
            m_exButton = base.GetComponent<ExButton>();
            m_exButton.SetNotIncludeSprite("sprADD");
            m_exButton.isGrayModel = true;
        }
    }
}

/// <summary>
/// One material slot in the strengthen view. It records the shown item's id, and its grey state and
/// add marker depend on how many of the type are owned.
/// </summary>
public class EquipStrengthenSubMaterialCell : MonoBehaviour
{
    private ItemIconObject m_itemIcon;
    private GameObject m_goADDFlag;
    private long m_saveItemID;

    private void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// Caches the icon with automatic tips turned off, and the add marker hidden at first.
    /// </summary>
    private void CreateUI()
    {
        if (m_itemIcon == null)
        {
            m_itemIcon = transform.Find("UIItemIcon").GetComponent<ItemIconObject>();
            m_itemIcon.autoShowTips = false;
        }
        if (m_goADDFlag == null)
        {
            m_goADDFlag = transform.Find("sprADD").gameObject;
            m_goADDFlag.SetActive(false);
        }
    }

    /// <summary>
    /// For an item, the grey state and add marker follow the total owned of its type from
    /// Utils.GetItemTotalAmount, not this instance's amount. For null, the slot is cleared, the
    /// stored id becomes 0 and the add marker is shown.
    /// </summary>
    public void SetData(CItemUnitData itemData)
    {
        CreateUI();
        if (itemData != null)
        {
            m_saveItemID = itemData.nItemID;
            m_itemIcon.SetData(itemData.nItemTypeID, itemData.nItemID, 0);
            if (m_goADDFlag != null)
            {
                int nAmount = Utils.GetItemTotalAmount(itemData.nItemTypeID);
                if (nAmount > 0)
                {
                    m_itemIcon.isGrayModel = false;
                    m_goADDFlag.SetActive(false);
                }
                else
                {
                    m_itemIcon.isGrayModel = true;
                    m_goADDFlag.SetActive(true);
                }
            }
        }
        else
        {
            m_saveItemID = 0;
            m_itemIcon.ClearDisplay();
            if (m_goADDFlag != null)
                m_goADDFlag.SetActive(true);
        }
    }

    /// <summary>
    /// Returns 0 when the slot was last set with null.
    /// </summary>
    public long GetItemID()
    {
        return m_saveItemID;
    }
}

/// <summary>
/// Popup for raising equipment quality, redrawn whenever its panel finishes loading or an upgrade
/// succeeds.
/// </summary>
public class EquipUpgradeQualityPanel : MonoBehaviour
{
    private GameObject m_goMask;
    private ItemIconObject m_itemIcon;
    private UILabel m_labelStrengthLevel;
    private List<UISprite> m_starList = new List<UISprite>();
    private UIScrollView m_scAttribList;
    private GameObject m_goAttribCell;
    private List<UIAttribLineCell> m_attList = new List<UIAttribLineCell>();
    private GameObject m_goEffectEquipUpgradeQuality;
    private UILabel m_labelTips;
    private GameObject m_goExtendStrengthen;
    private List<UIMetailItemObject> m_metails = new List<UIMetailItemObject>();
    private UILabel m_labelUpgradeTip;
    private ExButton m_btnUpgrade;

    /// <summary>
    /// The same two handlers are unregistered in OnDestroy, so the dispatcher keeps no reference
    /// after this object is destroyed.
    /// </summary>
    private void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("itemUpgradeQualitySuccess", OnEquaipUpgradeQualitySuccess);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("itemUpgradeQualitySuccess", OnEquaipUpgradeQualitySuccess);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // The event is shared by all panels, so only this panel's id triggers a refresh.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == (int)UiID.ID_equip_quality_upgrade)
            UpdateUI();
        return null;
    }

    private object OnEquaipUpgradeQualitySuccess(params object[] objs)
    {
        // Turning the effect off and on restarts it even when it is already active.
        m_goEffectEquipUpgradeQuality.SetActive(false);
        m_goEffectEquipUpgradeQuality.SetActive(true);
        UpdateUI();
        return null;
    }

    /// <summary>
    /// Rebuilds the whole view from the selected equipment; it does nothing when no item matches
    /// the selection.
    /// </summary>
    private void UpdateUI()
    {
        CItemUnitData itemData = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (itemData != null)
        {
            m_itemIcon.SetData(itemData.nItemTypeID, itemData.nItemID, 0);
            for (int i = 0; i < m_starList.Count; ++i)
                m_starList[i].spriteName = (i < itemData.nStar) ? "xx" : "xx2";
            m_labelStrengthLevel.text = CConfig.CString.FormatStr("str_equip_strength_level", itemData.nStrengthLev, itemData.GetMaxStrengthLevel());
            List<CAttribChangeInfoData> attribs = new List<CAttribChangeInfoData>();
            CAttribUnitData oldAttribData = CAttribData.GetEquipAttribData(itemData);
            // A config for quality + 1 exists only when a further upgrade is possible; null takes
            // the max-quality branch.
            CItemUpgradeQualityUnitConfig upgradConfig = CConfig.ItemUpgradeQuality.GetItemUpgradeQualityConfig(itemData.nItemTypeID, itemData.nQuality + 1);
            if (upgradConfig != null)
            {
                m_goExtendStrengthen.SetActive(true);
                // A required level of zero or less shows no tip; a level above the player's shows
                // a red tip.
                int nLv = CConfig.Config.GetEquipUpgradeQualityNeedLevel(itemData.nQuality);
                if (nLv > 0)
                {
                    if (nLv <= CData.playerInfo.nLev)
                        m_labelUpgradeTip.text = string.Empty;
                    else
                        m_labelUpgradeTip.text = Utils.FormatString("[ff3131]", CConfig.CString.FormatStr("str_equip_upgrade_quality_need_lev", nLv));
                }
                else
                    m_labelUpgradeTip.text = string.Empty;
                // The new attributes differ from the current ones only by quality + 1, with star,
                // strength and breakthrough levels unchanged.
                CAttribUnitData attribData = CAttribData.GetEquipAttribData(itemData, itemData.nQuality + 1, itemData.nStar, itemData.nStrengthLev, itemData.nBreakThroughLev);
                attribs = CAttribData.CompAttribData(oldAttribData, attribData);
                m_labelTips.text = string.Empty;
                m_btnUpgrade.gameObject.SetActive(true);
                List<AwardInfo> lstAwards = upgradConfig.GetMaterials();
                // Fills the four slots from the material list; unused slots are hidden and
                // cleared, and materials past the fourth are not shown.
                for (int i = 0; i < m_metails.Count; ++i)
                {
                    if (i < lstAwards.Count)
                    {
                        m_metails[i].gameObject.SetActive(true);
                        m_metails[i].SetData(lstAwards[i].awardTypeID, lstAwards[i].awardValue);
                    }
                    else
                    {
                        m_metails[i].gameObject.SetActive(false);
                        m_metails[i].ClearData();
                    }
                }
            }
            else
            {
                m_goExtendStrengthen.SetActive(false);
                // At max quality the data is compared against an empty CAttribUnitData and every
                // nDataChange is zeroed, so no change is displayed.
                attribs = CAttribData.CompAttribData(oldAttribData, new CAttribUnitData());
                for (int i = 0; i < attribs.Count; ++i)
                    attribs[i].nDataChange = 0;
                m_labelTips.text = CConfig.CString.GetStr("str_equip_quality_max_tip");
                m_btnUpgrade.gameObject.SetActive(false);
            }
            // Resetting first rewinds the layout cursor so the cells are placed again from the
            // template's position.
            ResetAttribList();
            for (int i = 0; i < attribs.Count; ++i)
            {
                UIAttribLineCell attCell = GetCell();
                attCell.SetData(attribs[i], string.Empty, "[5fd1ff]");
            }
            // ResetAttribList hides the scroll view, so it is shown again only after all cells are
            // filled.
            m_scAttribList.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Expects children Star_1 to Star_10 and UIMetailItem_1 to UIMetailItem_4; the Count == 0
    /// checks fill these lists only once.
    /// </summary>
    private void CreateUI()
    {
        if (m_goMask == null)
        {
            m_goMask = transform.Find("BGPanel/sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }
        if (m_itemIcon == null)
        {
            m_itemIcon = transform.Find("MainPanel/UIItemIcon").GetComponent<ItemIconObject>();
        }
        if (m_labelStrengthLevel == null)
        {
            m_labelStrengthLevel = transform.Find("MainPanel/txtStrengthenLevel").GetComponent<UILabel>();
            m_labelStrengthLevel.text = string.Empty;
        }
        if (m_starList.Count == 0)
        {
            for (int i = 1; i <= 10; ++i)
            {
                string str = "MainPanel/StarList/Star_" + i;
                UISprite starSprite = transform.Find(str).GetComponent<UISprite>();
                starSprite.spriteName = "xx2";
                m_starList.Add(starSprite);
            }
        }
        if (m_scAttribList == null)
            m_scAttribList = transform.Find("MainPanel/AttribInfo/AttScrollView").GetComponent<UIScrollView>();
        if (m_goAttribCell == null)
        {
            m_goAttribCell = transform.Find("MainPanel/AttribInfo/AttScrollView/attribCell").gameObject;
            m_goAttribCell.SetActive(false);
        }
        if (m_labelTips == null)
        {
            m_labelTips = transform.Find("MainPanel/txtTip").GetComponent<UILabel>();
            m_labelTips.text = string.Empty;
        }
        if (m_goEffectEquipUpgradeQuality == null)
        {
            m_goEffectEquipUpgradeQuality = transform.Find("EffectPanel/UI_PinZhiTiSheng").gameObject;
            m_goEffectEquipUpgradeQuality.SetActive(false);
        }
        if (m_goExtendStrengthen == null)
        {
            m_goExtendStrengthen = transform.Find("MainPanel/ExendInfo").gameObject;
            m_goExtendStrengthen.gameObject.SetActive(false);
        }
        if (m_metails.Count == 0)
        {
            for (int i = 1; i <= 4; ++i)
            {
                string str = "MainPanel/ExendInfo/ItemList/UIMetailItem_" + i;
                UIMetailItemObject metaItem = transform.Find(str).GetComponent<UIMetailItemObject>();
                metaItem.isShowDrop = true;
                m_metails.Add(metaItem);
            }
        }
        if (m_btnUpgrade == null)
        {
            m_btnUpgrade = transform.Find("MainPanel/ExendInfo/btnUpgrade").GetComponent<ExButton>();
            m_btnUpgrade.onClick.Add(new EventDelegate(OnBtnUpgradeClick));
        }
        if (m_labelUpgradeTip == null)
        {
            m_labelUpgradeTip = transform.Find("MainPanel/ExendInfo/txtUpgradeTip").GetComponent<UILabel>();
            m_labelUpgradeTip.text = string.Empty;
        }
    }

    private void OnClickMaskEvent(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    /// <summary>
    /// Rechecks the next-quality config and the level requirement, then requires every visible
    /// material slot to report isSuccess before requesting the upgrade for nowSelectRoleID. The
    /// view refreshes when itemUpgradeQualitySuccess is dispatched.
    /// </summary>
    private void OnBtnUpgradeClick()
    {
        CItemUnitData itemData = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (itemData != null)
        {
            CItemUpgradeQualityUnitConfig upgradConfig = CConfig.ItemUpgradeQuality.GetItemUpgradeQualityConfig(itemData.nItemTypeID, itemData.nQuality + 1);
            if (upgradConfig != null)
            {
                int nLv = CConfig.Config.GetEquipUpgradeQualityNeedLevel(itemData.nQuality);
                if (nLv > CData.playerInfo.nLev)
                {
                    CUIPanelContral.ShowTipByKey("str_equip_upgrade_quality_need_lev", nLv);
                    return;
                }
                bool isCanUpgrade = true;
                for (int i = 0; i < m_metails.Count; ++i)
                {
                    if (m_metails[i].gameObject.activeSelf && !m_metails[i].isSuccess)
                    {
                        isCanUpgrade = false;
                        break;
                    }
                }
                if (isCanUpgrade)
                    CData.item.UpgradeEquipQuality(CGlobalData.nowSelectRoleID, itemData.nItemID);
                else
                    CUIPanelContral.ShowTipByKey("itemNotEnough");
            }
        }
    }
    /// <summary>
    /// Layout cursor for attribute cells: the index of the next pooled cell, the position of the
    /// next cell, and the vertical spacing between cells.
    /// </summary>
    int nowIndex = 0;
    int xNow = 0;
    int yNow = 0;
    int nHeight = 24;
    /// <summary>
    /// Moves the cursor back to the template cell's position and hides every pooled cell without
    /// destroying it.
    /// </summary>
    private void ResetAttribList()
    {
        UnityEngine.Vector3 oldPos = m_goAttribCell.transform.localPosition;
        xNow = (int)oldPos.x;
        yNow = (int)oldPos.y;
        nowIndex = 0;
        m_scAttribList.ResetPosition();
        m_scAttribList.gameObject.SetActive(false);
        for (int i = 0; i < m_attList.Count; ++i)
        {
            m_attList[i].SetData(null);
            m_attList[i].gameObject.SetActive(false);
            m_attList[i].transform.localPosition = oldPos;
        }
    }

    /// <summary>
    /// Hands out pooled cells in order and clones the template under the scroll view once the pool
    /// runs out. Each cell is placed nHeight below the previous one, e.g. with the template at y =
    /// 0 the cells sit at 0, -24, -48.
    /// </summary>
    private UIAttribLineCell GetCell()
    {
        UIAttribLineCell curData;
        if (m_attList.Count > nowIndex)
        {
            curData = m_attList[nowIndex];
        }
        else
        {
            curData = NGUITools.AddChild(m_scAttribList.gameObject, m_goAttribCell).GetComponent<UIAttribLineCell>();
            m_attList.Add(curData);
        }
        nowIndex++;
        // If the clone has no UIAttribLineCell, the index still advances but the position does
        // not, and null is returned.
        if (curData != null)
        {
            curData.transform.localPosition = new UnityEngine.Vector3(xNow, yNow, 0);
            curData.gameObject.SetActive(true);
            yNow -= nHeight;
        }
        return curData;
    }
}
