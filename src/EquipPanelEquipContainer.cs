/*
 * Drives the equipment detail panel. It fills an icon, name, level, type, star row, attribute
 * text, attribute point markers and suit text for one item, and shows the buttons that fit the
 * current display mode. Data arrives through dispatcher events: ChangeRightEquipContainer stores
 * the mode (equipment or fragment) and the item. SetEquipData then resolves the item's type config
 * and calls the level, attribute and star refreshers, which all read the shared m_dataEquip and
 * m_nShowModel. Strength, break-through and star-upgrade result events replace m_dataEquip with
 * the item they carry and redraw only the parts that operation can change.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipPanelEquipContainer : MonoBehaviour
{
    #region Button Response Callback
    #endregion

    #region MonoBehaviour Method
    /// <summary>
    /// Number of attribute point markers looked up under "Point", and the upper bound of every
    /// attribute loop, so an item with more attributes than this still lights at most six markers.
    /// </summary>
    private const int MAX_ATTR_COUNT = 6;
    private ItemIconObject m_itemscriptEquip;
    private UILabel m_labelEquipName;
    private UILabel m_labelEquipLev;
    private UILabel m_labelEquipType;
    private UILabel m_labelEquipAttr;
    private UILabel m_labelSuitAttr;
    /// <summary>
    /// The item on display. It is set only after SetEquipData passes its config checks, and each
    /// result event replaces it wholesale. ClearEquipContainer leaves it unchanged, so the button
    /// callbacks still act on the last item shown.
    /// </summary>
    private CItemUnitData m_dataEquip;
    /// <summary>
    /// Display mode read from parameter 0 of EquipChangeRightEquipContainer. Only kShowEquip (0)
    /// and kShowFragment (2) set the buttons and the level label. Any other value leaves those as
    /// they were and blanks the attribute and suit text.
    /// </summary>
    private int m_nShowModel;
    /// <summary>
    /// Five star sprites, found as Star0 to Star4 in Awake; ChangeEquipStar indexes them by star
    /// position.
    /// </summary>
    private UISprite[] m_listEquipStar = new UISprite[5];
    private GameObject[] m_listPoint = new GameObject[MAX_ATTR_COUNT];

    private GameObject m_goStrengthBtn;
    private GameObject m_goUpgradeBtn;
    private GameObject m_goGetFragmentMethodBtn;

    private const int kShowEquip = 0;
    private const int kShowFragment = 2;

    /// <summary>
    /// Resolves every child widget by a fixed path, so renaming or removing any of these children
    /// breaks the lookup chain here. It then wires the button clicks and registers the dispatcher
    /// events. OnDestroy removes the same nine registrations, so no handler is called on a
    /// destroyed panel.
    /// </summary>
    private void Awake()
    {
        Transform transformTop = transform.FindChild("Top");
        Transform transformBottom = transform.FindChild("Bottom");
        m_itemscriptEquip = transformTop.FindChild("Equip").GetComponent<ItemIconObject>();
        m_labelEquipName = transformTop.FindChild("EquipNameLabel").GetComponent<UILabel>();
        m_labelEquipLev = transformTop.FindChild("EquipLevLabel").GetComponent<UILabel>();
        m_labelEquipType = transformTop.FindChild("EquipTypeLabel").GetComponent<UILabel>();
        Transform transformStar = transformTop.FindChild("Star");

        for (int i = 0; i < m_listEquipStar.Length; ++i)
        {
            m_listEquipStar[i] = transformStar.FindChild("Star" + i.ToString()).GetComponent<UISprite>();
        }

        m_labelEquipAttr = transformBottom.FindChild("AttrLabel").GetComponent<UILabel>();
        m_labelSuitAttr = transformBottom.FindChild("SuitAttrLabel").GetComponent<UILabel>();

        m_goStrengthBtn = transformBottom.FindChild("StrengthButton").gameObject;
        m_goUpgradeBtn = transformBottom.FindChild("UpgradeButton").gameObject;
        m_goGetFragmentMethodBtn = transformBottom.FindChild("GetFragmentMethodButton").gameObject;

        Transform transformPoint = transformBottom.FindChild("Point");
        for (int i = 0; i < MAX_ATTR_COUNT; ++i)
        {
            m_listPoint[i] = transformPoint.FindChild("PointSprite" + i.ToString()).gameObject;
        }

        UIEventListener.Get(m_goStrengthBtn).onClick = OnClickStrengthBtn;
        UIEventListener.Get(m_goUpgradeBtn).onClick = OnClickUpgradeBtn;
        UIEventListener.Get(m_goGetFragmentMethodBtn).onClick = OnClickGetFragmentMethodBtn;

        // Event Regist
        EventDispatcher.GameWorld.Regist("EquipShowEquipContainer", ShowEquipContainer);
        EventDispatcher.GameWorld.Regist("EquipHideEquipContainer", HideEquipContainer);
        EventDispatcher.GameWorld.Regist("EquipChangeRightEquipContainer", ChangeRightEquipContainer);
        // Break-through success and reaching top strength share one handler, which refreshes
        // level, attributes and the strength button text.
        EventDispatcher.GameWorld.Regist("itemBreakThroughSuccess", OnEquipStrengthLevToTopSuccess);
        EventDispatcher.GameWorld.Regist("itemStrengthSuccess", OnEquipStrengthLevSuccess);
        EventDispatcher.GameWorld.Regist("itemUpgradeStarSuccess", OnEquipUpgradeStarSuccess);
        EventDispatcher.GameWorld.Regist("itemUpgradeStarFail", OnEquipUpgradeStarFail);
        EventDispatcher.GameWorld.Regist("itemStrengthToTop", OnEquipStrengthLevToTopSuccess);
        EventDispatcher.GameWorld.Regist("EquipClearRightEquipContainer", ClearRightEquipContainer);
        // Starts in equipment mode until ChangeRightEquipContainer supplies a mode.
        m_nShowModel = 0;
    }

    private void OnDestroy()
    {
        // Event Unregist
        EventDispatcher.GameWorld.UnRegist("EquipShowEquipContainer", ShowEquipContainer);
        EventDispatcher.GameWorld.UnRegist("EquipHideEquipContainer", HideEquipContainer);
        EventDispatcher.GameWorld.UnRegist("EquipChangeRightEquipContainer", ChangeRightEquipContainer);
        EventDispatcher.GameWorld.UnRegist("itemBreakThroughSuccess", OnEquipStrengthLevToTopSuccess);
        EventDispatcher.GameWorld.UnRegist("itemStrengthSuccess", OnEquipStrengthLevSuccess);
        EventDispatcher.GameWorld.UnRegist("itemUpgradeStarSuccess", OnEquipUpgradeStarSuccess);
        EventDispatcher.GameWorld.UnRegist("itemUpgradeStarFail", OnEquipUpgradeStarFail);
        EventDispatcher.GameWorld.UnRegist("itemStrengthToTop", OnEquipStrengthLevToTopSuccess);
        EventDispatcher.GameWorld.UnRegist("EquipClearRightEquipContainer", ClearRightEquipContainer);
    }

    private object ShowEquipContainer(params object[] objs)
    {
        gameObject.SetActive(true);

        return null;
    }

    private object HideEquipContainer(params object[] objs)
    {
        gameObject.SetActive(false);

        return null;
    }

    /// <summary>
    /// Expects the mode at parameter 0 and the item at parameter 1. A null item clears the panel,
    /// but the new mode is still kept for the next item.
    /// </summary>
    private object ChangeRightEquipContainer(params object[] objs)
    {
        m_nShowModel = EventDispatcher.GetParamValue<int>(0, objs);
        CItemUnitData dataEquip = EventDispatcher.GetParamValue<CItemUnitData>(1, objs);

        if (dataEquip !=null)
        {
            SetEquipData(dataEquip);
        }
        else
        {
            ClearEquipContainer();
        }
        return null;
    }
    #endregion

    #region Method
    /// <summary>
    /// Blanks every label, hides stars, buttons and point markers, and passes zero IDs to the icon.
    /// m_dataEquip and m_nShowModel keep their values.
    /// </summary>
    public void ClearEquipContainer()
    {
        m_itemscriptEquip.SetData(0, 0, 0, false, false, 0, false, false);
        m_labelEquipName.text = string.Empty;
        m_labelEquipLev.text = string.Empty;
        m_labelEquipType.text = string.Empty;
        m_labelEquipAttr.text = string.Empty;
        m_labelSuitAttr.text = string.Empty;

        for (int i = 0; i < m_listEquipStar.Length; ++i)
        {
            m_listEquipStar[i].gameObject.SetActive(false);
        }

        m_goStrengthBtn.SetActive(false);
        m_goUpgradeBtn.SetActive(false);
        m_goGetFragmentMethodBtn.SetActive(false);

        for (int i = 0; i < MAX_ATTR_COUNT; ++i)
        {
            m_listPoint[i].SetActive(false);
        }
    }

    /// <summary>
    /// Any missing config clears the panel and returns before m_dataEquip is assigned, so the
    /// refreshers below never run for an item whose type could not be resolved. In fragment mode
    /// the config found first serves only as a check and is replaced by the config of the equipment
    /// the fragment points to.
    /// </summary>
    private void SetEquipData(CItemUnitData dataEquip)
    {
        if (dataEquip == null)
        {
            ClearEquipContainer();
            return;
        }

        CItemTypeUnitConfig configEquipType = CConfig.ItemType.GetItemTypeByID(dataEquip.nItemTypeID);
        if (configEquipType == null)
        {
            ClearEquipContainer();
            return;
        }

        if(m_nShowModel == kShowFragment)
        {
            configEquipType = GetEquipTypeConfigByFrigmentItemTypeID(dataEquip.nItemTypeID);
            if (configEquipType == null)
            {
                ClearEquipContainer();
                return;
            }
        }

        m_dataEquip = dataEquip;
        // Icon, name and type come from the resolved config, so a fragment is shown as its
        // equipment, while the item ID passed stays the fragment's own.
        m_itemscriptEquip.SetData(configEquipType.nID, m_dataEquip.nItemID, 0, false, false, 0, false, false);
        m_labelEquipName.text = CStringUtils.GetStringByItemQuality(configEquipType.strName, configEquipType.quality);
        m_labelEquipType.text = Utils.FormatString(configEquipType.GetPositionName());
        
        
        // These must run after m_dataEquip is assigned above, since each one reads it.
        ChangeEquipLev();
     
        ChangeEquipAttr();
        ChangeEquipStar();

        // Equipment mode offers strength and upgrade. Fragment mode offers only the acquisition
        // button, and only when the equipment's type ID has a drop config.
        if (m_nShowModel == kShowEquip)
        {
            m_goStrengthBtn.SetActive(true);
            m_goUpgradeBtn.SetActive(true);
            m_goGetFragmentMethodBtn.SetActive(false);
            UpdateBtnText();
        }
        else if(m_nShowModel == kShowFragment)
        {
            m_goStrengthBtn.SetActive(false);
            m_goUpgradeBtn.SetActive(false);

            CItemDropUnitConfig configItemDrop = CConfig.ItemDrop.GetItemDropConfig(configEquipType.nID);
            if (configItemDrop == null)
            {
                m_goGetFragmentMethodBtn.SetActive(false);
            }
            else
            {
                m_goGetFragmentMethodBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Chooses the strength button caption. When the item type, break-through level and strength
    /// level allow a break-through, the label uses string key item_break_through5; otherwise it
    /// uses item_break_through4.
    /// </summary>
    private void UpdateBtnText()
    {
        bool bCanBreakThrough = CConfig.ItemBreakThrough.CanBreakThrough(m_dataEquip.nItemTypeID, m_dataEquip.nBreakThroughLev, m_dataEquip.nStrengthLev);
        m_goStrengthBtn.GetComponent<ExButton>().label = CConfig.CString.GetStr(bCanBreakThrough ? "item_break_through5" : "item_break_through4");
    }

    /// <summary>
    /// Opens the strengthen panel for the shown item only when that function is unlocked for the
    /// player; otherwise a tip panel for the locked function opens instead.
    /// </summary>
    private void OnClickStrengthBtn(GameObject go)
    {
        if(CData.playerInfo.IsFunOpen((int)e_FunOpendType.EquipStren) == false)
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)e_FunOpendType.EquipStren);
            return;
        }
        CUIPanelContral.ShowEquipStrengthenPanel(m_dataEquip.nItemID);
    }

    private void OnClickUpgradeBtn(GameObject go)
    {
        if (CData.playerInfo.IsFunOpen((int)e_FunOpendType.EquipAdvance) == false)
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)e_FunOpendType.EquipAdvance);
            return;
        }

        CUIPanelContral.ShowEquipUpgradeStarPanel(m_dataEquip.nItemID);
    }

    /// <summary>
    /// Looks up the formula for the equipment the fragment belongs to, and does nothing when there
    /// is none. Otherwise it announces the selected fragment's item ID and opens an item tips panel
    /// with the fragment's IDs and the formula's first material amount.
    /// </summary>
    private void OnClickGetFragmentMethodBtn(GameObject go)
    {
        CItemTypeUnitConfig configItemType = GetEquipTypeConfigByFrigmentItemTypeID(m_dataEquip.nItemTypeID);
        if (configItemType == null)
            return;

        CFormulaTypeUnitConfig configFormulaType = CConfig.FormulaType.GetFormulaTypeUnitConfig(configItemType.nID);
        if(configFormulaType != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("ChangeSelectEquipFragment", m_dataEquip.nItemID);
            CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(m_dataEquip.nItemID, m_dataEquip.nItemTypeID, configFormulaType.nMaterialAmount_1), true, true, true);
        }
    }

    /// <summary>
    /// Each result handler takes the updated item from parameter 0 and redraws only what that
    /// operation can change. Strength results touch level, attributes and button text; star results
    /// touch attributes and stars.
    /// </summary>
    private object OnEquipStrengthLevSuccess(params object[] objs)
    {
        m_dataEquip = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);
        ChangeEquipLev();
        ChangeEquipAttr();
        UpdateBtnText();
        
        return null;
    }

    private object OnEquipUpgradeStarSuccess(params object[] objs)
    {
        m_dataEquip = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);

        ChangeEquipAttr();
        ChangeEquipStar();

        return null;
    }

    /// <summary>
    /// A failed star upgrade still redraws attributes and stars from the item it carries, the same
    /// way a success does.
    /// </summary>
    private object OnEquipUpgradeStarFail(params object[] objs)
    {
        m_dataEquip = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);

        ChangeEquipAttr();
        ChangeEquipStar();

        return null;
    }

    private object OnEquipStrengthLevToTopSuccess(params object[] objs)
    {
        m_dataEquip = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);

        ChangeEquipLev();
        ChangeEquipAttr();
        UpdateBtnText();

        return null;
    }

    /// <summary>
    /// Shows up to nStarMax sprites, where nStarMax comes from the quality of the item's own type
    /// (no fragment-to-equipment lookup here); within that limit only the first nStar are visible.
    /// Once nStar passes five, the lowest nStar - 5 sprites use "xx1" and the rest "xx". Example
    /// with five sprites allowed: nStar 7 gives sprites 0 and 1 "xx1" and sprites 2 to 4 "xx";
    /// nStar 3 shows sprites 0 to 2 as "xx" and hides 3 and 4.
    /// </summary>
    private void ChangeEquipStar()
    {
        CItemTypeUnitConfig configItemType = CConfig.ItemType.GetItemTypeByID(m_dataEquip.nItemTypeID);
        if (configItemType == null)
        {
            return;
        }

        int nStarMax = CConfig.Config.GetMaxStarByQuery(CConfig.Config.GetItemQualityType(configItemType.quality));

        for (int i = 0; i < m_listEquipStar.Length; ++i)
        {
            if(i < nStarMax)
            {
                m_listEquipStar[i].gameObject.SetActive(true);
                if (i >= m_dataEquip.nStar)
                {
                    m_listEquipStar[i].gameObject.SetActive(false);
                }
                else
                {
                    m_listEquipStar[i].gameObject.SetActive(true);
                    m_listEquipStar[i].spriteName = i < (m_dataEquip.nStar - 5) ? "xx1" : "xx";
                }
            }
            else
            {
                m_listEquipStar[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// In equipment mode, attributes and suit text come from the real item. In fragment mode, a new
    /// item holding only the equipment's type ID and quality is built so its attributes can be
    /// computed, and the suit text is requested with a second argument of 1. Any other mode leaves
    /// both empty.
    /// </summary>
    private void ChangeEquipAttr()
    {
        if (m_dataEquip != null)
        {
            CAttribUnitData dataAttr = null;
            List<string> listSuitDesc = new List<string>();
            if(m_nShowModel == kShowEquip)
            {
                dataAttr = CAttribData.GetEquipAttribData(m_dataEquip);
                listSuitDesc = Utils.GetSuitAttribDesc(m_dataEquip.nItemID);
            }
            else if(m_nShowModel == kShowFragment)
            {
                CItemTypeUnitConfig configItemType = GetEquipTypeConfigByFrigmentItemTypeID(m_dataEquip.nItemTypeID);
                if (configItemType != null)
                {
                    listSuitDesc = Utils.GetSuitAttribDesc(configItemType.nID, 1);
                    CItemUnitData dataFragmentEquip = new CItemUnitData();
                    dataFragmentEquip.nItemTypeID = configItemType.nID;
                    dataFragmentEquip.nQuality = configItemType.nQuery;
                    dataAttr = CAttribData.GetEquipAttribData(dataFragmentEquip);
                }
            }

            // Suit lines are joined with newlines; a null or empty list leaves the label blank.
            m_labelSuitAttr.text = string.Empty;
            if(listSuitDesc != null)
            {
                for (int i = 0; i < listSuitDesc.Count; ++i)
                {
                    if(i != 0)
                        m_labelSuitAttr.text += "\n";

                    m_labelSuitAttr.text += listSuitDesc[i];
                }
            }

            if (dataAttr != null)
            {
                // Lights one marker per attribute, up to MAX_ATTR_COUNT. With 4 attributes,
                // markers 0 to 3 show and 4 and 5 hide.
                int nAttrCount = dataAttr.GetAdditionAmount();
                m_labelEquipAttr.text = dataAttr.GetAdditionDesc("[5fd1ff]", " : [-]");
                for (int i = 0; i < MAX_ATTR_COUNT; ++i)
                {
                    if (i >= nAttrCount)
                    {
                        m_listPoint[i].SetActive(false);
                    }
                    else
                    {
                        m_listPoint[i].SetActive(true);
                    }
                }
            }
            else
            {
                m_labelEquipAttr.text = string.Empty;
                for (int i = 0; i < MAX_ATTR_COUNT; ++i)
                {
                    m_listPoint[i].SetActive(false);
                }
            }


        }
    }

    /// <summary>
    /// Fragment mode hides the level label entirely. Equipment mode shows the strength level
    /// through the comm_streng_level string.
    /// </summary>
    private void ChangeEquipLev()
    {
        if(m_nShowModel == kShowEquip)
        {
            m_labelEquipLev.gameObject.SetActive(true);
            m_labelEquipLev.text = Utils.FormatString("[ffd97d]", CConfig.CString.FormatStr("comm_streng_level", m_dataEquip.nStrengthLev));
        }
        else if(m_nShowModel == kShowFragment)
        {
            m_labelEquipLev.gameObject.SetActive(false);
        }

    }

    private object ClearRightEquipContainer(params object[] objs)
    {
        ClearEquipContainer();

        return null;
    }

    /// <summary>
    /// Returns the config of the equipment a fragment belongs to, following nSuitTypeID once when
    /// the type's page type is Fragment. Any other type ID returns its own config, and an unknown
    /// one returns null.
    /// </summary>
    private CItemTypeUnitConfig GetEquipTypeConfigByFrigmentItemTypeID(int typeID)
    {
        CItemTypeUnitConfig configRet = CConfig.ItemType.GetItemTypeByID(typeID);
        if(configRet != null && configRet.nPageType == (int)ItemParentType.Fragment)
        {
            configRet = CConfig.ItemType.GetItemTypeByID(configRet.nSuitTypeID);
        }
        return configRet;
    }
    #endregion
}
