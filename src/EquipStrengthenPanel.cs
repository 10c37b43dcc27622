/*
 * Shows and drives the strengthen, breakthrough and quality-upgrade screen for whichever item
 * CGlobalData.nowSelectItemID names. Awake caches every widget through CreateUI and subscribes to
 * game events, and each of those events ends in UpdateUI, which re-reads the item and picks a
 * view. Items in the artifact slot get an EXP-item view: exp events add to m_nowAddEXP, and Update
 * then animates the shown level and exp bar toward the stored values. Other items get a money-cost
 * strengthen view or a breakthrough material view. Both views fill an attribute comparison list
 * from a pool of rows handed out by ResetAttribList and GetCell. A material shortfall can be
 * priced in EMoney and bought from the VIP shop before the breakthrough request is sent.
 */
using UnityEngine;
using System.Collections.Generic;
public class EquipStrengthenPanel : MonoBehaviour
{
    private GameObject m_goMask = null;
    private ItemIconObject m_itemIcon = null;
    private UILabel m_labelItemName = null;
    private UILabel m_labelStrengthLevel = null;
    private UIScrollView m_scAttribList = null;
    /// <summary>
    /// Pool of attribute rows. GetCell adds to it and ResetAttribList hides and clears entries, but
    /// no entry is ever removed.
    /// </summary>
    private List<UIAttribLineCell> m_attList = new List<UIAttribLineCell>();
    /// <summary>
    /// Vertical step in local units between attribute rows. GetCell moves yNow down by this much
    /// after placing each row.
    /// </summary>
    private int nHeight = 24;
    private GameObject m_goAttribCell = null;
    private GameObject m_goEffectStrengthen = null;
    private GameObject m_goEffectBreach = null;
    private GameObject m_goBaseStrengthen = null;
    private UILabel m_labelMoneyCost = null;
    private GameObject m_goMaxTips = null;
    private ExButton m_btnStrengthenOnce = null;
    private ExButton m_btnStrengthenTop = null;
    private GameObject m_goExtendStrengthen = null;
    private UIShadeProgressBar m_sliderExpStrengthen = null;
    private UILabel m_labelEXPAddValue = null;
    private GameObject m_goBreachInfo = null;
    private UILabel m_labelBreachTip = null;
    private ExButton m_btnBreach = null;
    /// <summary>
    /// Button and tip positions are captured from the prefab in CreateUI. ShowBreachData puts them
    /// back here after it has moved them to x=60 for an empty material list.
    /// </summary>
    private Vector3 m_posBtnBreachBase = Vector3.zero;
    private Vector3 m_posTipBreachBase = Vector3.zero;
    private ExButton m_btnExBreach = null;
    private UILabel m_labelExBreachCost = null;

    /// <summary>
    /// The four EXP item slots found by CreateUI. UpdateExpItemState fills them from config.
    /// </summary>
    private List<EquipStrengthenSubArtifactEXPItem> m_metails = new List<EquipStrengthenSubArtifactEXPItem>();
    /// <summary>
    /// The four breakthrough material slots. ShowBreachData fills them from a cost list.
    /// </summary>
    private List<UIMetailItemObject> m_breachMetails = new List<UIMetailItemObject>();

    /// <summary>
    /// The artifact level and exp currently drawn. While animating they trail the stored values.
    /// </summary>
    private int m_nowEquipLev = 0;
    private int m_nowEquipExp = 0;
    /// <summary>
    /// Exp from used items that has not been animated into the bar yet. UpdateState adds to it and
    /// UpdateEXPAdd spends it.
    /// </summary>
    private int m_nowAddEXP = 0;

    /// <summary>
    /// The last level and exp read from the item. The -1 start value means nothing has been read
    /// yet, so the level-up check at the first display can't fire.
    /// </summary>
    private int m_saveEquipLev = -1;
    private int m_saveEquipEXP = -1;

    /// <summary>
    /// Set to false by UpdateUI for artifact-slot items. Update only animates while it is false.
    /// </summary>
    private bool m_isEquipmentModel = true;

    //挂载脚本的初始化函数
    void Awake()
    {
        // Widgets are cached before any handler is registered, because every handler reaches
        // UpdateUI, which dereferences these fields.
        CreateUI();

        // LoadUIComplete carries a panel ID, and the handler refreshes only when that ID is this
        // panel's.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("itemStrengthSuccess", OnEquipStrengthSuccess);
        EventDispatcher.GameWorld.Regist("itemStrengthToTop", OnEquipStrengthSuccess);
        EventDispatcher.GameWorld.Regist("strItemBreachSuccess", OnItemBreachSuccess);
        EventDispatcher.GameWorld.Regist("itemUpgradeQualitySuccess", OnItemBreachSuccess);

        // strUseArtifactEXPItem carries the exp amount and starts the fly text and the bar
        // animation. itemUseSuccess later re-reads the stored values through UpdateUI.
        EventDispatcher.GameWorld.Regist("strUseArtifactEXPItem", OnUseExpItemEvent);        
        EventDispatcher.GameWorld.Regist("itemUseSuccess", OnUseExpItemSuccess);

        // Purchases and item list syncs change owned material counts, and those counts set the
        // cost colors and choose between the breach buttons.
        EventDispatcher.GameWorld.Regist("BuyShopItem", OnShopBuySuccess);
        EventDispatcher.GameWorld.Regist("itemListSync", OnShopBuySuccess);

        // Changes to the player's money, EMoney or level recolor the costs and tips, so the whole
        // view is rebuilt.
        EventDispatcher.GameWorld.Regist("playerInfoAttribChange", OnUpdateButtonStateEvent);
    }

    //删除事件侦听
    void OnDestroy()
    {
        // Removes the same event and handler pairs that Awake registered, so the dispatcher stops
        // calling into a destroyed panel.
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("itemStrengthSuccess", OnEquipStrengthSuccess);
        EventDispatcher.GameWorld.UnRegist("itemStrengthToTop", OnEquipStrengthSuccess);
        EventDispatcher.GameWorld.UnRegist("strItemBreachSuccess", OnItemBreachSuccess);
        EventDispatcher.GameWorld.UnRegist("itemUpgradeQualitySuccess", OnItemBreachSuccess);

        EventDispatcher.GameWorld.UnRegist("strUseArtifactEXPItem", OnUseExpItemEvent);
        EventDispatcher.GameWorld.UnRegist("itemUseSuccess", OnUseExpItemSuccess);

        EventDispatcher.GameWorld.UnRegist("BuyShopItem", OnShopBuySuccess);
        EventDispatcher.GameWorld.UnRegist("itemListSync", OnShopBuySuccess);

        EventDispatcher.GameWorld.UnRegist("playerInfoAttribChange", OnUpdateButtonStateEvent);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // The panel ID is read from parameter index 0.
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIPanelID == CUIIDDefine.UI_EQUIP_STRENGTHEN_PANEL)
        {
            UpdateUI();
        }

        return null;
    }

    private object OnEquipStrengthSuccess(params object[] objs)
    {
        // Both effects are hidden first so only the strengthen effect plays. The view is refreshed
        // next, and the timer that hides the effect is started last.
        HiddenAllEffect();
        m_goEffectStrengthen.SetActive(true);
        UpdateUI();
        StartHiddenEffectDelay();
        return null;
    }

    private object OnItemBreachSuccess(params object[] objs)
    {
        // Same sequence as the strengthen handler, but it plays the breach effect. Breakthrough
        // and artifact quality upgrade both land here.
        HiddenAllEffect();
        m_goEffectBreach.SetActive(true);
        UpdateUI();
        StartHiddenEffectDelay();
        return null;
    }

    private void StartHiddenEffectDelay()
    {
        // CancelInvoke drops every pending Invoke on this component. A second success inside the
        // window therefore restarts the one-second timer instead of letting the earlier timer cut
        // the new effect short.
        CancelInvoke();
        // The method is named by a string here, so renaming HiddenAllEffect breaks this call
        // without a compile error.
        Invoke("HiddenAllEffect",1.0f);
    }

    private object OnUseExpItemSuccess(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    private object OnShopBuySuccess(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    private object OnUpdateButtonStateEvent(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    private void HiddenAllEffect()
    {
        m_goEffectBreach.SetActive(false);
        m_goEffectStrengthen.SetActive(false);
    }

    private void UpdateExpItemState()
    {
        // Slot i shows the i-th configured EXP item type and the leftover slots get 0. For
        // example, three configured types and four slots give slot 3 SetData(0). Config entries
        // past the fourth are not shown.
        List<int> mItemList = CConfig.ItemType.GetEquipArtifactEXPItems();
        for (int i = 0; i < m_metails.Count; i++)
        {
            if (i < mItemList.Count)
            {
                m_metails[i].SetData(mItemList[i]);
            }
            else
            {
                m_metails[i].SetData(0);
            }
        }
    }

    //刷新界面
    private void UpdateUI()
    {
        // When the ID does not resolve to an item, nothing is redrawn and the previous contents
        // stay on screen.
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);

        if (item != null)
        {
            m_itemIcon.SetData(item.nItemTypeID, item.nItemID);
            m_labelItemName.text = item.GetItemName();

            // The equipment slot alone picks the mode. m_isEquipmentModel also switches the
            // per-frame animation in Update on or off.
            if (item.nPosition == (int)EquipmentPosition.ePOSITION_ARTIFACT)
            {
                m_isEquipmentModel = false;
                ShowArtifactStrengthInfo();
            }
            else
            {
                m_isEquipmentModel = true;
                ShowEquipmentStrengthInfo();
            }
        }
    }

    private void ShowArtifactStrengthInfo()
    {
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null)
        {
            // The strengthen effect plays only when the stored level has risen since the last
            // read. For example, saved 5 and now 6 plays it, while the first read, with saved at
            // -1, does not.
            if (m_saveEquipLev >= 0 &&
                item.nStrengthLev > m_saveEquipLev)
            {
                HiddenAllEffect();
                m_goEffectStrengthen.SetActive(true);
                StartHiddenEffectDelay();
            }

            // Setting the drawn values to the stored ones and clearing the pending exp ends any
            // animation in progress. Update then stays idle until new exp arrives.
            m_saveEquipLev = item.nStrengthLev;
            m_nowEquipLev = m_saveEquipLev;
            m_nowAddEXP = 0;
            
            m_saveEquipEXP = item.nStrengthExp;
            m_nowEquipExp = m_saveEquipEXP;

            UpdateArfactyStrengthInfo(m_nowEquipLev,m_nowEquipExp);
            UpdateExpItemState();
        }
    }

    /// <summary>
    /// Level and exp come in as parameters so UpdateEXPAdd can draw intermediate animation frames.
    /// The quality cap test and the base label still use the item's real nStrengthLev.
    /// </summary>
    private void UpdateArfactyStrengthInfo(int nStrengthLevel, int nStrengthEXP)
    {
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null)
        {
            // When no strength config exists for the given level, the method returns without
            // touching any widget.
            CItemStrengthUnitConfig strengthInfo = CConfig.ItemStrength.GetItemStrength(item.nItemTypeID, nStrengthLevel);
            if (strengthInfo != null)
            {
                int nQualityLimitLevel = CConfig.Config.GetEquipStrengthLevelLimit(item.nQuality);
                // Quality caps the strength level. Below the cap, and with a next-level config
                // present, the exp-bar view is drawn and the method returns early.
                if (item.nStrengthLev < nQualityLimitLevel)
                {
                    //强化信息
                    CItemStrengthUnitConfig nextStrengthInfo = CConfig.ItemStrength.GetItemStrength(item.nItemTypeID, nStrengthLevel + 1);
                    if (nextStrengthInfo != null)
                    {
                        m_goMaxTips.SetActive(false);
                        m_goBaseStrengthen.gameObject.SetActive(false);
                        m_goExtendStrengthen.gameObject.SetActive(true);
                        m_goBreachInfo.gameObject.SetActive(false);

                        UpdateAttribList(nStrengthLevel, item.nQuality, item.nBreakThroughLev,
                                        nStrengthLevel + 1, item.nQuality, item.nBreakThroughLev);

                        m_labelStrengthLevel.text = CConfig.CString.FormatStr("str_equip_strength_level",
                                                                            nStrengthLevel,
                                                                            item.GetMaxStrengthLevel());

                        // The bar fill is current exp divided by the exp needed for the next
                        // level, clamped to 0..1. For example, 30 of 120 gives 0.25 and the label
                        // "30/120".
                        float fValue = (nStrengthEXP * 1.0f / nextStrengthInfo.nStrengthExp) * 1.0f;
                        fValue = (fValue < 0) ? 0 : ((fValue > 1) ? 1 : fValue);
                        m_sliderExpStrengthen.value = fValue;
                        m_sliderExpStrengthen.label = Utils.FormatString(nStrengthEXP,
                                                                        "/",
                                                                        nextStrengthInfo.nStrengthExp);
                        return;
                    }
                }
                //设置基础信息
                m_labelStrengthLevel.text = CConfig.CString.FormatStr("str_equip_strength_level",
                                                                            item.nStrengthLev,
                                                                            item.GetMaxStrengthLevel());
                m_goBaseStrengthen.gameObject.SetActive(false);
                m_goExtendStrengthen.gameObject.SetActive(false);

                //进阶信息
                CItemUpgradeQualityUnitConfig nextBreakInfo = CConfig.ItemUpgradeQuality.GetItemUpgradeQualityConfig(item.nItemTypeID, item.nQuality + 1);
                if (nextBreakInfo != null)
                {
                    m_goMaxTips.SetActive(false);

                    int nLimitLevel = CConfig.Config.GetEquipUpgradeQualityNeedLevel(item.nQuality);
                    string strTip = CConfig.CString.FormatStr("str_equip_upgrade_quality_need_lev", nLimitLevel);
                    // When the player is below the required level, the requirement tip gets a
                    // color tag prefix.
                    if (CData.playerInfo.nLev >= nLimitLevel)
                    {
                        m_labelBreachTip.text = strTip;
                    }
                    else
                    {
                        m_labelBreachTip.text = Utils.FormatString("[ff3131]", strTip);
                    }

                    ShowBreachData(nextBreakInfo.GetMaterials());
                    // The preview compares the current quality with quality + 1 at the same
                    // strength and breakthrough levels.
                    UpdateAttribList(item.nStrengthLev , item.nQuality , item.nBreakThroughLev,
                                    item.nStrengthLev, item.nQuality + 1, item.nBreakThroughLev);

                    bool bHasVIPShopMaterials = false;

                    // The quick-buy button replaces the normal breach button and tip only when the
                    // item can't breach yet, quick buy is unlocked and the priced shortfall is
                    // above 0. Its cost is colored by comparing EMoney with that cost.
                    if (!item.IsCanBreach()
                        && CData.playerInfo.IsFunOpen((int)FunctionOpenIds.FUNCTION_ID_QUICKBUY))
                    {
                        int nEMCost = this.GetVIPShopEMoneyCost();
                        if (nEMCost > 0)
                        {
                            bHasVIPShopMaterials = true;
                            m_labelExBreachCost.text = CData.playerInfo.nEMoney >= nEMCost ? Utils.FormatString("[e7e7e7]",nEMCost) : Utils.FormatString("[ff3131]",nEMCost);
                        }
                    }

                    Utils.SetActiveSafety(m_btnBreach , !bHasVIPShopMaterials);
                    Utils.SetActiveSafety(m_labelBreachTip , !bHasVIPShopMaterials);
                    Utils.SetActiveSafety(m_btnExBreach, bHasVIPShopMaterials);
                }
                else
                {
                    m_goBreachInfo.SetActive(false);
                    m_goMaxTips.SetActive(true);

                    // There is no further step, so the item is compared with itself and every row
                    // shows no change.
                    UpdateAttribList(item.nStrengthLev, item.nQuality, item.nBreakThroughLev,
                                    item.nStrengthLev, item.nQuality, item.nBreakThroughLev);
                }
            }
        }
    }

    /// <summary>
    /// Money-based strengthening for items outside the artifact slot. When the item reports that it
    /// needs a breakthrough, the breakthrough view is shown instead of the strengthen controls.
    /// </summary>
    private void ShowEquipmentStrengthInfo()
    {
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null)
        {
            m_labelStrengthLevel.text = CConfig.CString.FormatStr("str_equip_strength_level",
                                                                item.nStrengthLev,
                                                                item.GetMaxStrengthLevel());

            //突破
            if (item.IsNeedBreach())
            {
                // Uses the config for the current breakthrough level, or the item type's base
                // config when that level has none.
                CItemBreakThroughUnitConfig breakInfo = CConfig.ItemBreakThrough.GetData(item.nItemTypeID, item.nBreakThroughLev);
                if (breakInfo == null)
                {
                    breakInfo = CConfig.ItemBreakThrough.GetBaseConfig(item.nItemTypeID);
                }

                if (breakInfo != null)
                {
                    ShowBreachData(breakInfo.GetConsumes());
                }

                //突破后层数信息
                CItemBreakThroughUnitConfig nextBreakInfo = CConfig.ItemBreakThrough.GetNextLvData(item.nItemTypeID,item.nBreakThroughLev);
                if (nextBreakInfo != null)
                {
                    UpdateAttribList(item.nStrengthLev,item.nQuality, item.nBreakThroughLev,
                                    item.nStrengthLev, item.nQuality, nextBreakInfo.lev);
                }
                else
                {
                    UpdateAttribList(item.nStrengthLev, item.nQuality, item.nBreakThroughLev,
                                        item.nStrengthLev, item.nQuality, item.nBreakThroughLev);
                }

                // Same quick-buy decision as in the artifact path.
                bool bHasVIPShopMaterials = false;

                if (!item.IsCanBreach()
                    && CData.playerInfo.IsFunOpen((int)FunctionOpenIds.FUNCTION_ID_QUICKBUY))
                {
                    int nEMCost = this.GetVIPShopEMoneyCost();
                    if (nEMCost > 0)
                    {
                        bHasVIPShopMaterials = true;
                        m_labelExBreachCost.text = CData.playerInfo.nEMoney >= nEMCost ? Utils.FormatString("[e7e7e7]", nEMCost) : Utils.FormatString("[ff3131]", nEMCost);
                    }
                }

                Utils.SetActiveSafety(m_btnBreach, !bHasVIPShopMaterials);
                Utils.SetActiveSafety(m_labelBreachTip, !bHasVIPShopMaterials);
                Utils.SetActiveSafety(m_btnExBreach, bHasVIPShopMaterials);
            }
            else
            {
                m_goBreachInfo.SetActive(false);

                //强化信息
                CItemStrengthUnitConfig nextStrengthInfo = CConfig.ItemStrength.GetItemStrength(item.nItemTypeID, item.nStrengthLev + 1);
                if (nextStrengthInfo != null)
                {
                    m_goMaxTips.SetActive(false);

                    m_goBaseStrengthen.gameObject.SetActive(true);
                    m_goExtendStrengthen.gameObject.SetActive(false);

                    // The cost label gets one color tag when affordable and another when short.
                    if (CData.playerInfo.nMoney >= nextStrengthInfo.nMoneyCost)
                    {
                        m_labelMoneyCost.text = Utils.FormatString("[e7e7e7]",nextStrengthInfo.nMoneyCost);
                    }
                    else
                    {
                        m_labelMoneyCost.text = Utils.FormatString("[ff3131]", nextStrengthInfo.nMoneyCost);
                    }

                    UpdateAttribList(item.nStrengthLev, item.nQuality, item.nBreakThroughLev,
                                    item.nStrengthLev + 1, item.nQuality, item.nBreakThroughLev);
                }
                else
                {
                    m_goMaxTips.SetActive(true);

                    m_goBaseStrengthen.gameObject.SetActive(false);
                    m_goExtendStrengthen.gameObject.SetActive(false);

                    UpdateAttribList(item.nStrengthLev, item.nQuality, item.nBreakThroughLev,
                                    item.nStrengthLev, item.nQuality, item.nBreakThroughLev);
                }
            }
        }
    }

    /// <summary>
    /// Builds the comparison rows by computing attributes for the "now" and "next" parameter sets
    /// and diffing them. Whether a next state exists is judged only by the strength config for
    /// nNextStrengthLev, not by quality or breakthrough level.
    /// </summary>
    private void UpdateAttribList(int nNowStrengthLev , int nNowQuality , int nNowBreachLev ,int nNextStrengthLev,int nNextQuality,int nNextBreachLev)
    {
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null)
        {
            CAttribUnitData attribData = CAttribData.GetEquipAttribData(item,nNowQuality,item.nStar ,nNowStrengthLev, nNowBreachLev);

            List<CAttribChangeInfoData> mAttribList = new List<CAttribChangeInfoData>();
            CItemStrengthUnitConfig nextStrengthInfo = CConfig.ItemStrength.GetItemStrength(item.nItemTypeID, nNextStrengthLev);
            if (nextStrengthInfo != null)
            {
                CAttribUnitData nextAttribData = CAttribData.GetEquipAttribData(item,nNextQuality,item.nStar , nNextStrengthLev, nNextBreachLev);

                mAttribList = CAttribData.CompAttribData(attribData, nextAttribData, false);
            }
            else
            {
                // Without a next config the current attributes are diffed against an empty set,
                // and each change is then zeroed, so the rows list current values with no delta.
                mAttribList = CAttribData.CompAttribData(attribData,new CAttribUnitData(), false);

                for (int i = 0; i < mAttribList.Count; i++)
                {
                    mAttribList[i].nDataChange = 0;
                }
            }

            ResetAttribList();

            for (int i = 0; i < mAttribList.Count; i++)
            {
                UIAttribLineCell cell = GetCell();
                cell.SetData(mAttribList[i], string.Empty, "[5fd1ff]", true);
            }
            m_scAttribList.gameObject.SetActive(true);
        }
    }

    private void ShowBreachData(List<AwardInfo> mList)
    {
        // Switches to the breakthrough view by hiding both strengthen groups.
        m_goBaseStrengthen.SetActive(false);
        m_goExtendStrengthen.SetActive(false);
        m_goBreachInfo.SetActive(true);

        // Loops over the four slots, not the cost list, so materials after the fourth are not
        // shown. For example, two materials fill slots 0 and 1, and slots 2 and 3 are hidden and
        // cleared.
        for (int i = 0; i < m_breachMetails.Count; i++)
        {
            if (i < mList.Count)
            {
                m_breachMetails[i].gameObject.SetActive(true);
                m_breachMetails[i].SetData(mList[i].awardTypeID , mList[i].awardValue);
            }
            else
            {
                m_breachMetails[i].gameObject.SetActive(false);
                m_breachMetails[i].ClearData();
            }
        }

        // For an empty list the button and tip move to x=60 and keep their y and z. Otherwise they
        // return to the positions captured in CreateUI.
        if (mList.Count > 0)
        {
            m_btnBreach.transform.localPosition = m_posBtnBreachBase;
            m_labelBreachTip.transform.localPosition = m_posTipBreachBase;
        }
        else
        {
            m_btnBreach.transform.localPosition = new Vector3(60, m_posBtnBreachBase.y, m_posBtnBreachBase.z);
            m_labelBreachTip.transform.localPosition = new Vector3(60, m_posTipBreachBase.y, m_posTipBreachBase.z);
        }
    }

    #region LerpAddEXP / 弹出数值

    //点击增加文本
    private float lastDisplayTimie = 0.0f;
    private float delayTime = 0.1f;
    private long lastTotal = 0;

    private object OnUseExpItemEvent(params object[] objs)
    {
        // Exp amount from parameter 0. It feeds both the fly text and the pending bar animation.
        int nEXP = EventDispatcher.GetParamValue<int>(0, objs);
        
        UseEXPItem(nEXP);
        UpdateState(nEXP);

        return null;
    }

    /// <summary>
    /// Collects exp into lastTotal and shows at most one fly text per 0.1 s. For example, events of
    /// 10, 20 and 30 at t=1.0, 1.05 and 1.2 show "+10" and then "+50". A collected sum appears only
    /// when a later event arrives after the gap.
    /// </summary>
    private void UseEXPItem(long nEXP)
    {
        float nowTime = Time.time;
        lastTotal += nEXP;

        if (nowTime - lastDisplayTimie >= delayTime)
        {
            // Clones the template label under the exp group and places the clone at the template's
            // position.
            GameObject go = NGUITools.AddChild(m_goExtendStrengthen, m_labelEXPAddValue.gameObject);
            go.transform.localPosition = m_labelEXPAddValue.transform.localPosition;

            UIFlyText ft = go.GetComponent<UIFlyText>();
            if (ft == null)
            {
                ft = go.AddComponent<UIFlyText>();
            }

            if (ft != null)
            {
                ft.gameObject.SetActive(true);
                ft.Play(Utils.FormatString("+", lastTotal));
                lastTotal = 0;
                lastDisplayTimie = nowTime;
                isWait = false;
            }
        }
        else
        {
            if (nEXP > 0)
            {
                isWait = true;
            }
        }
    }

    /// <summary>
    /// Adds to the pending exp that Update spends frame by frame.
    /// </summary>
    private void UpdateState(int nEXP)
    {
        m_nowAddEXP += nEXP;
    }

    void Update()
    {
        // Animation runs only in artifact mode, and only while the drawn level or exp differs from
        // the stored values or pending exp remains.
        if (!m_isEquipmentModel)
        {
            if (m_nowEquipLev != m_saveEquipLev
                || m_nowEquipExp != m_saveEquipEXP ||
                m_nowAddEXP > 0 )
            {
                UpdateEXPAdd();
            }
        }
    }

    //强化
    private bool isWait = false;
    /// <summary>
    /// One animation step. nExtendEXP is the exp needed to reach the level after the drawn one.
    /// Pending exp moves in steps of 5% of what remains, at least 1. For example, 200 pending moves
    /// the bar from 50 to 60 and leaves 190. With nothing pending, the bar fills 10% of the
    /// threshold per frame while the drawn level is behind the stored one, then climbs 5% per frame
    /// up to the stored exp.
    /// </summary>
    private void UpdateEXPAdd()
    {   
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null)
        {
            int nExtendEXP = CConfig.ItemStrength.GetStrengthEXP(item.nItemTypeID, m_nowEquipLev + 1);
            
            if (m_nowAddEXP > 0)
            {
                int speed = (int)(m_nowAddEXP * 0.05f);
                speed = (speed < 1) ? 1 : speed;

                if (m_nowEquipExp + speed >= nExtendEXP)
                {
                    // At the threshold, the step is replaced by the amount that passes the
                    // threshold, and that amount is taken off the pending exp, floored at 0. For
                    // example, exp 115, step 10 and threshold 120 give 5.
                    speed = m_nowEquipExp + speed - nExtendEXP;
                    m_nowAddEXP -= speed;
                    m_nowAddEXP = m_nowAddEXP < 0 ? 0 : m_nowAddEXP;

                    m_nowEquipExp = 0;
                    m_nowEquipLev = m_nowEquipLev + 1;

                    // After the level goes up, the method calls itself at once to take the next
                    // step in the same frame, then redraws at the new level.
                    UpdateEXPAdd();
                    UpdateArfactyStrengthInfo(m_nowEquipLev, m_nowEquipExp);
                    return;
                }
                else
                {
                    m_nowEquipExp += speed;
                    m_nowAddEXP -= speed;
                }
            }
            else
            {
                if (m_nowEquipLev < m_saveEquipLev)
                {
                    if (m_nowEquipExp >= nExtendEXP)
                    {
                        m_nowEquipExp = 0;
                        m_nowEquipLev = m_nowEquipLev + 1;

                        UpdateEXPAdd();
                        UpdateArfactyStrengthInfo(m_nowEquipLev, m_nowEquipExp);
                        return ;
                    }
                    else
                    {
                        int speed = (int)(nExtendEXP * 0.1f);

                        m_nowEquipExp += speed;
                        m_nowEquipExp = m_nowEquipExp < 1 ? 1 : m_nowEquipExp;

                        if (m_nowEquipExp > nExtendEXP)
                        {
                            m_nowEquipExp = nExtendEXP;
                        }
                    }
                }
                else
                {
                    int speed = (int)(nExtendEXP * 0.05f);
                    m_nowEquipExp += speed;
                    m_nowEquipExp = m_nowEquipExp < 1 ? 1 : m_nowEquipExp;

                    // The cap stops the climb at the stored exp so the bar settles on the real
                    // value.
                    if (m_nowEquipExp > m_saveEquipEXP)
                    {
                        m_nowEquipExp = m_saveEquipEXP;
                    }
                }
            }

            UpdateArfactyStrengthInfo(m_nowEquipLev, m_nowEquipExp);
        }

        // Redraws once more when the drawn values have caught up. This check runs even when the
        // item lookup returned null.
        if (m_nowEquipLev >= m_saveEquipLev
            && m_nowEquipExp >= m_saveEquipEXP
            && m_nowAddEXP <= 0 )
        {
            UpdateArfactyStrengthInfo(m_nowEquipLev, m_nowEquipExp);
        }
    }

    #endregion

    //创建界面元素
    private void CreateUI()
    {
        // Each lookup is guarded by a null or count check, so calling CreateUI again adds no
        // second click delegate and no duplicate slots. The FindChild paths must match the prefab,
        // or the chained member access throws.
        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("BGPanel/sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }

        if (m_itemIcon == null)
        {
            m_itemIcon = transform.FindChild("MainPanel/UIItemIcon").GetComponent<ItemIconObject>();
        }

        if (m_labelItemName == null)
        {
            m_labelItemName = transform.FindChild("MainPanel/txtItemName").GetComponent<UILabel>();
            m_labelItemName.text = string.Empty;
        }
          
        if (m_labelStrengthLevel == null)
        {
            m_labelStrengthLevel = transform.FindChild("MainPanel/txtStrengthenLevel").GetComponent<UILabel>();
            m_labelStrengthLevel.text = string.Empty;
        }

        if (m_scAttribList == null)
        {
            m_scAttribList = transform.FindChild("MainPanel/AttribInfo/AttScrollView").GetComponent<UIScrollView>();
        }

        if (m_goAttribCell == null)
        {
            m_goAttribCell = transform.FindChild("MainPanel/AttribInfo/AttScrollView/attribCell").gameObject;
            // The template row stays hidden. GetCell clones it, and ResetAttribList reads its
            // position as the first row's position.
            m_goAttribCell.SetActive(false);
        }

        if (m_goMaxTips == null)
        {
            m_goMaxTips = transform.FindChild("MainPanel/txtTip").gameObject;
            m_goMaxTips.SetActive(false);
        }

        if (m_goEffectStrengthen == null)
        {
            m_goEffectStrengthen = transform.FindChild("EffectPanel/UI_QiangHuaChengGong").gameObject;
            m_goEffectStrengthen.SetActive(false);
        }

        if (m_goEffectBreach == null)
        {
            m_goEffectBreach = transform.FindChild("EffectPanel/UI_TuPoChengGong").gameObject;
            m_goEffectBreach.SetActive(false);
        }

        //初始化强化界面
        if (m_goBaseStrengthen == null)
        {
            m_goBaseStrengthen = transform.FindChild("MainPanel/BaseInfo").gameObject;
            m_goBaseStrengthen.gameObject.SetActive(false);
        }

        if (m_labelMoneyCost == null)
        {
            m_labelMoneyCost = transform.FindChild("MainPanel/BaseInfo/txtCost").GetComponent<UILabel>();
            m_labelMoneyCost.text = string.Empty;
        }

        if (m_btnStrengthenOnce == null)
        {
            m_btnStrengthenOnce = transform.FindChild("MainPanel/BaseInfo/BtnStrengthOnce").GetComponent<ExButton>();
            m_btnStrengthenOnce.onClick.Add(new EventDelegate(OnBtnStrengthenOnceClick));
        }

        if (m_btnStrengthenTop == null)
        {
            m_btnStrengthenTop = transform.FindChild("MainPanel/BaseInfo/BtnStrengthTop").GetComponent<ExButton>();
            m_btnStrengthenTop.onClick.Add(new EventDelegate(OnBtnStrengthenTopClick));
        }

        if (m_goExtendStrengthen == null)
        {
            m_goExtendStrengthen = transform.FindChild("MainPanel/ExendInfo").gameObject;
            m_goExtendStrengthen.gameObject.SetActive(false);
        }

        if (m_sliderExpStrengthen == null)
        {
            m_sliderExpStrengthen = transform.FindChild("MainPanel/ExendInfo/EXPBar").GetComponent<UIShadeProgressBar>();
            m_sliderExpStrengthen.value = 0;
        }

        if (m_labelEXPAddValue == null)
        {
            m_labelEXPAddValue = transform.FindChild("MainPanel/ExendInfo/txtValue").GetComponent<UILabel>();
            m_labelEXPAddValue.text = string.Empty;
        }

        if (m_metails.Count == 0)
        {
            // Exactly four EXP slots, at paths numbered 1 to 4.
            for (int i = 1; i <= 4; i++)
            {
                string strPath = "MainPanel/ExendInfo/ItemList/ExpItem_" + i;
                EquipStrengthenSubArtifactEXPItem item = transform.FindChild(strPath).GetComponent<EquipStrengthenSubArtifactEXPItem>();
                m_metails.Add(item);
            }
        }

        //初始化突破界面
        if (m_goBreachInfo == null)
        {
            m_goBreachInfo = transform.FindChild("MainPanel/BreachInfo").gameObject;
            m_goBreachInfo.SetActive(false);
        }

        if (m_labelBreachTip == null)
        {
            m_labelBreachTip = transform.FindChild("MainPanel/BreachInfo/txtState").GetComponent<UILabel>();
            m_labelBreachTip.text = string.Empty;
            // The base tip position is captured here, before ShowBreachData can move the tip.
            m_posTipBreachBase = m_labelBreachTip.transform.localPosition;
        }

        if (m_breachMetails.Count == 0)
        {
            for (int i = 1; i <= 4; i++)
            {
                string strPath = "MainPanel/BreachInfo/ItemList/UIMetailItem_" + i;
                UIMetailItemObject item = transform.FindChild(strPath).GetComponent<UIMetailItemObject>();
                m_breachMetails.Add(item);
            }
        }

        if (m_btnBreach == null)
        {
            m_btnBreach = transform.FindChild("MainPanel/BreachInfo/btnBreach").GetComponent<ExButton>();
            m_btnBreach.onClick.Add(new EventDelegate(OnBtnBreachClick));
            // The base button position is captured here for the same reason.
            m_posBtnBreachBase = m_btnBreach.transform.localPosition;
        }

        if (m_btnExBreach == null)
        {
            m_btnExBreach = transform.FindChild("MainPanel/BreachInfo/btnExBreach").GetComponent<ExButton>();
            m_btnExBreach.onClick.Add(new EventDelegate(OnBtnExBreachClick));
            m_btnExBreach.gameObject.SetActive(false);
        }

        if (m_labelExBreachCost == null)
        {
            m_labelExBreachCost = transform.FindChild("MainPanel/BreachInfo/btnExBreach/txtCostValue").GetComponent<UILabel>();
            m_labelExBreachCost.text = string.Empty;
        }
    }

    private void OnClickMaskEvent(GameObject go)
    {
        // Clicking the background mask asks the UI manager to pop this panel.
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    private void OnBtnStrengthenOnceClick()
    {
        // Both strengthen buttons run the same checks in the same order: the function is unlocked,
        // the item level is not equal to the player level, a next-level config exists, and the
        // money covers its cost.
        if (!CData.playerInfo.IsFunOpen((int)FunctionOpenIds.FUNCTION_ID_EQUIPSTRENGTH))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)FunctionOpenIds.FUNCTION_ID_EQUIPSTRENGTH);
            return;
        }

        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null)
        {
            if (item.nStrengthLev == CData.playerInfo.nLev)
            {
                CUIPanelContral.ShowTipByKey("err_strength_is_player_level");
                return;
            }

            //计算强化价格
            CItemStrengthUnitConfig nextStrengthInfo = CConfig.ItemStrength.GetItemStrength(item.nItemTypeID, item.nStrengthLev + 1);
            if (nextStrengthInfo != null)
            {
                //金钱不足
                if (CData.playerInfo.nMoney < nextStrengthInfo.nMoneyCost)
                {
                    CUIPanelContral.ShowMoneyBuyPanel();
                    return;
                }

                // Only sends the request. The view updates when itemStrengthSuccess arrives.
                CData.item.UpgradeStrengthItem(CGlobalData.nowSelectRoleID, item.nItemID);

            }
        }
    }

    private void OnBtnStrengthenTopClick()
    {
        if (!CData.playerInfo.IsFunOpen((int)FunctionOpenIds.FUNCTION_ID_EQUIPSTRENGTH))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)FunctionOpenIds.FUNCTION_ID_EQUIPSTRENGTH);
            return;
        }

        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null)
        {
            if (item.nStrengthLev == CData.playerInfo.nLev)
            {
                CUIPanelContral.ShowTipByKey("err_strength_is_player_level");
                return;
            }

            //计算强化价格
            CItemStrengthUnitConfig nextStrengthInfo = CConfig.ItemStrength.GetItemStrength(item.nItemTypeID, item.nStrengthLev + 1);
            if (nextStrengthInfo != null)
            {
                //金钱不足
                if (CData.playerInfo.nMoney < nextStrengthInfo.nMoneyCost)
                {
                    CUIPanelContral.ShowMoneyBuyPanel();
                    return;
                }

                // Same checks as the single strengthen, but it sends the to-top request, whose
                // success event is itemStrengthToTop.
                CData.item.UpgradeStrengthItemToTop(CGlobalData.nowSelectRoleID, item.nItemID);
            }
        }
    }

    private void OnBtnBreachClick()
    {
        //根据物品类型
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null)
        {
            // Artifact-slot items go through a quality upgrade and all other items through a
            // breakthrough. Without enough materials a tip is shown instead.
            if (item.IsCanBreach())
            {
                if (item.nPosition == (int)EquipmentPosition.ePOSITION_ARTIFACT)
                {   //法宝 - 进阶
                    CData.item.UpgradeEquipQuality(CGlobalData.nowSelectRoleID, item.nItemID);
                }
                else
                {   //其他物品或者装备 - 突破
                    CData.item.BreakThroughItem(item.nItemID);
                }
            }
            else
            {
                CUIPanelContral.ShowTipByKey("itemNotEnough");
            }
        }
    }

    void OnBtnExBreachClick()
    {
        if(CData.playerInfo.IsFunOpen((int)FunctionOpenIds.FUNCTION_ID_QUICKBUY))
        {
            // Reprices on click and buys only when something purchasable is short.
            int nEMCost = this.GetVIPShopEMoneyCost();
            if (nEMCost > 0)
            {
                OnFastBuyMaterials();
            }
        }
    }

    /// <summary>
    /// Adds up the EMoney needed to buy each material shortfall from the VIP shop. A material
    /// counts only when the VIP shop lists it and both duplicate progress gates are met, and the
    /// shortfall is rounded up to whole shop units. For example, need 10, own 3 and unit 5 give
    /// ceil(7/5) = 2 purchases, which at 20 EMoney each cost 40. A result of 0 hides the quick-buy
    /// button.
    /// </summary>
    private int GetVIPShopEMoneyCost()
    {
        int nEMCost = 0;
        //根据物品类型
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null && item.IsNeedBreach())
        {
            if (item.nPosition == (int)EquipmentPosition.ePOSITION_ARTIFACT)
            {   
                //法宝进阶
                CItemUpgradeQualityUnitConfig nextBreakInfo = CConfig.ItemUpgradeQuality.GetItemUpgradeQualityConfig(item.nItemTypeID, item.nQuality + 1);
                if (nextBreakInfo != null)
                {
                    int nLimitLevel = CConfig.Config.GetEquipUpgradeQualityNeedLevel(item.nQuality);

                    // On the artifact path the player must also meet the quality-upgrade level
                    // requirement, or the cost stays 0.
                    if (nLimitLevel <= CData.playerInfo.nLev)
                    {
                        List<AwardInfo> mCostList = nextBreakInfo.GetMaterials();
                        for (int i = 0; i < mCostList.Count; i++)
                        {
                            CShopItemUnitConfig shopconfig = CConfig.ShopItem.GetShopItemConfigByItemType(mCostList[i].awardTypeID, (int)ShopType.ST_VIPShop);
                            if (shopconfig != null
                                && shopconfig.nFactor <= CData.duplicate.nNormalDuplicateStep
                                && shopconfig.nFactor2 <= CData.duplicate.nEssenceDuplicateStep)
                            {
                                int nItemCnt = Utils.GetItemTotalAmount(mCostList[i].awardTypeID);
                                if (nItemCnt < mCostList[i].awardValue)
                                {
                                    int nBuyAmount = Mathf.CeilToInt((mCostList[i].awardValue - nItemCnt) * 1.0f / shopconfig.nAmount);
                                    nEMCost += nBuyAmount * shopconfig.nEMoney;
                                }
                            }
                        }
                    }
                }
            }
            else
            {   //其他物品或者装备 - 突破
                // Uses the same config fallback as ShowEquipmentStrengthInfo, so the priced list
                // matches the materials on screen.
                CItemBreakThroughUnitConfig breakInfo = CConfig.ItemBreakThrough.GetData(item.nItemTypeID, item.nBreakThroughLev);
                if (breakInfo == null)
                {
                    breakInfo = CConfig.ItemBreakThrough.GetBaseConfig(item.nItemTypeID);
                }
                if (breakInfo != null)
                {
                    List<AwardInfo> mCostList = breakInfo.GetConsumes();
                    for (int i = 0; i < mCostList.Count; i++)
                    {
                        CShopItemUnitConfig shopconfig = CConfig.ShopItem.GetShopItemConfigByItemType(mCostList[i].awardTypeID, (int)ShopType.ST_VIPShop);
                        if (shopconfig != null
                            && shopconfig.nFactor <= CData.duplicate.nNormalDuplicateStep
                            && shopconfig.nFactor2 <= CData.duplicate.nEssenceDuplicateStep)
                        {
                            int nItemCnt = Utils.GetItemTotalAmount(mCostList[i].awardTypeID);
                            if (nItemCnt < mCostList[i].awardValue)
                            {
                                int nBuyAmount = Mathf.CeilToInt((mCostList[i].awardValue - nItemCnt) * 1.0f / shopconfig.nAmount);
                                nEMCost += nBuyAmount * shopconfig.nEMoney;
                            }
                        }
                    }
                }
            }
        }

        return nEMCost;
    }

    /// <summary>
    /// Repeats GetVIPShopEMoneyCost's per-material loop, but sends a purchase request for each
    /// shortfall instead of summing costs. The upgrade or breakthrough request follows in the same
    /// call.
    /// </summary>
    private void OnFastBuyMaterials()
    {
        //根据物品类型
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null && item.IsNeedBreach())
        {
            if (item.nPosition == (int)EquipmentPosition.ePOSITION_ARTIFACT)
            {   //法宝 - 进阶
                CItemUpgradeQualityUnitConfig nextBreakInfo = CConfig.ItemUpgradeQuality.GetItemUpgradeQualityConfig(item.nItemTypeID, item.nQuality + 1);
                if (nextBreakInfo != null)
                {
                    int nLimitLevel = CConfig.Config.GetEquipUpgradeQualityNeedLevel(item.nQuality);

                    if (nLimitLevel <= CData.playerInfo.nLev)
                    {
                        List<AwardInfo> mCostList = nextBreakInfo.GetMaterials();
                        for (int i = 0; i < mCostList.Count; i++)
                        {
                            CShopItemUnitConfig shopconfig = CConfig.ShopItem.GetShopItemConfigByItemType(mCostList[i].awardTypeID, (int)ShopType.ST_VIPShop);
                            if (shopconfig != null
                                && shopconfig.nFactor <= CData.duplicate.nNormalDuplicateStep
                                && shopconfig.nFactor2 <= CData.duplicate.nEssenceDuplicateStep)
                            {
                                int nItemCnt = Utils.GetItemTotalAmount(mCostList[i].awardTypeID);
                                if (nItemCnt < mCostList[i].awardValue)
                                {
                                    int nBuyAmount = Mathf.CeilToInt((mCostList[i].awardValue - nItemCnt) * 1.0f / shopconfig.nAmount);
                                    CData.item.BuyShopItem(shopconfig.nShopType, shopconfig.nID, 0, nBuyAmount);
                                }
                            }
                        }
                    }
                }

                // The quality upgrade request sits outside the config and level checks above, so
                // it is sent after the purchase loop in every case.
                CData.item.UpgradeEquipQuality(CGlobalData.nowSelectRoleID, item.nItemID);
            }
            else
            {   //其他物品或者装备 - 突破
                CItemBreakThroughUnitConfig breakInfo = CConfig.ItemBreakThrough.GetData(item.nItemTypeID, item.nBreakThroughLev);
                if (breakInfo == null)
                {
                    breakInfo = CConfig.ItemBreakThrough.GetBaseConfig(item.nItemTypeID);
                }

                if (breakInfo != null)
                {
                    List<AwardInfo> mCostList = breakInfo.GetConsumes();
                    for (int i = 0; i < mCostList.Count; i++)
                    {
                        CShopItemUnitConfig shopconfig = CConfig.ShopItem.GetShopItemConfigByItemType(mCostList[i].awardTypeID, (int)ShopType.ST_VIPShop);
                        if (shopconfig != null
                            && shopconfig.nFactor <= CData.duplicate.nNormalDuplicateStep
                            && shopconfig.nFactor2 <= CData.duplicate.nEssenceDuplicateStep)
                        {
                            int nItemCnt = Utils.GetItemTotalAmount(mCostList[i].awardTypeID);
                            if (nItemCnt < mCostList[i].awardValue)
                            {
                                int nBuyAmount = Mathf.CeilToInt((mCostList[i].awardValue - nItemCnt) * 1.0f / shopconfig.nAmount);
                                CData.item.BuyShopItem(shopconfig.nShopType, shopconfig.nID, 0, nBuyAmount);
                            }
                        }
                    }
                }

                // The breakthrough request is sent after the purchase loop in this call.
                CData.item.BreakThroughItem(item.nItemID);
            }
        }
    }

    /// <summary>
    /// Moves the cursor back to the template's position, resets the scroll view and hides it. Every
    /// pooled row is then cleared, hidden and moved back to that position.
    /// </summary>
    void ResetAttribList()
    {
        Vector3 vLocal = m_goAttribCell.transform.localPosition;
        xNow = (int)vLocal.x;
        yNow = (int)vLocal.y;
        nowIndex = 0;

        m_scAttribList.ResetPosition();
        m_scAttribList.gameObject.SetActive(false);

        for (int i = 0; i < m_attList.Count; i++)
        {
            m_attList[i].SetData(null, string.Empty, string.Empty, true);
            m_attList[i].gameObject.SetActive(false);
            m_attList[i].transform.localPosition = vLocal;
        }
    }

    /// <summary>
    /// Index of the next pooled row to hand out, and the local position where it will be placed.
    /// </summary>
    int nowIndex = 0;
    int xNow = 0;
    int yNow = 0;

    /// <summary>
    /// Reuses the next pooled row, or clones the template under the scroll view when the pool is
    /// used up. The row is placed at the cursor and the cursor then moves down nHeight. For
    /// example, a template at y=0 gives rows at 0, -24 and -48. When the component is missing, the
    /// index still advances but the position does not.
    /// </summary>
    UIAttribLineCell GetCell()
    {
        UIAttribLineCell c;

        if (m_attList.Count > nowIndex)
        {
            c = m_attList[nowIndex];
        }
        else
        {
            c = NGUITools.AddChild(m_scAttribList.gameObject, m_goAttribCell).GetComponent<UIAttribLineCell>();
            m_attList.Add(c);
        }

        nowIndex++;
        if (c != null)
        {
            c.transform.localPosition = new Vector3(xNow, yNow, 0);
            c.gameObject.SetActive(true);
            yNow -= nHeight;
        }

        return c;
    }
}
