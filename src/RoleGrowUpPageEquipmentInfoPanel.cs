/*
 * Shows one equipped item in detail: its icon, name, strength level, slot name, star row,
 * attribute lines and any suit bonus text, plus action buttons whose visibility and attention
 * flags depend on the item. Callers pass an item ID and slot through SetData. UpdateDisplay looks
 * the item up in CData.item, fills every widget and then calls UpdateState, which also reruns
 * whenever the "strChannelSync" game-world event fires. Widgets are found lazily by child path in
 * CreateUI, which both Awake and UpdateDisplay call, so UpdateDisplay works even if it runs before
 * Awake. Attribute rows come from a pool of cells that ResetAttribList rewinds and GetCell hands
 * out from top to bottom.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleGrowUpPageEquipmentInfoPanel: MonoBehaviour
{
    ItemIconObject m_itemIcon;
    UILabel m_labelItemName = null;
    UILabel m_labelStrengthLevel = null;
    UILabel m_labelItemClass = null;
    /// <summary>
    /// Ten star sprites, Star1 to Star10, collected once by CreateUI; no more stars can be shown
    /// than this list holds.
    /// </summary>
    List<UISprite> m_starList = new List<UISprite>();
    UIScrollView m_scAttribList = null;
    GameObject m_goAttribCell = null;
    /// <summary>
    /// Pool of attribute row cells cloned from m_goAttribCell and reused for every item shown; the
    /// shown code only adds to it.
    /// </summary>
    List<UIAttribLineCell> m_attList = new List<UIAttribLineCell>();

    //---- suit ----
    GameObject m_goSuitDesc = null;
    UILabel m_labelSuitName = null;
    /// <summary>
    /// The three labels txtSuitInfo1 to txtSuitInfo3; they receive entries 1 onward of the suit
    /// description list, because entry 0 goes to m_labelSuitName.
    /// </summary>
    List<UILabel> m_lstSuitDesc = new List<UILabel>();

    ExButton m_btnStrength = null;          // 强化
    ExButton m_btnUpgradeStar = null;       // 升星 
    ExButton m_btnBreach = null;            // 突破
    ExButton m_btnChange = null;            // 更换
    ExButton m_btnUnEquip = null;           // 卸下
    ExButton m_btnArtifactStrength;         // 宝物强化
    ExButton m_btnArtifactBreach;           // 宝物破境 
    ExButton m_btnArtifactUpgradeStar;      // 宝物升星
    ExButton m_btnClose = null;

    /// <summary>
    /// Each flag object is the child named "flag" under its button and is found by that path in
    /// CreateUI.
    /// </summary>
    GameObject m_goStrengthFlag = null; // 强化按钮注意
    GameObject m_goUpgradeStarFlag = null;  // 升星按钮注意
    GameObject m_goBreachFlag = null;  // 突破按钮注意
    GameObject m_goChangeFlag = null;   // 更换按钮注意
    GameObject m_goArtifactStrengthFlag;        // 宝物强化按钮注意
    GameObject m_goArtifactBreachFlag;          // 宝物破境按钮注意
    GameObject m_goArtifactUpgradeStarFlag;     // 宝物升星按钮注意

    /// <summary>
    /// Zero means nothing is shown: ClearDisplay sets both fields back to 0, and the change and
    /// unequip handlers act only when both are above 0.
    /// </summary>
    int m_nowEquipPos = 0;          // 当前装备位置
    long m_nowEquipItemID = 0;      // 当前装备ID

    /// <summary>
    /// The listener registered here is removed in OnDestroy, so the dispatcher stops calling
    /// UpdateState on this panel once it is destroyed.
    /// </summary>
    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("strChannelSync", OnChannelSyncEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strChannelSync", OnChannelSyncEvent);
    }

    /// <summary>
    /// Returns null only to match the dispatcher's handler signature; the panel just refreshes its
    /// button state.
    /// </summary>
    object OnChannelSyncEvent(object[] objs)
    {
        UpdateState();
        return null;
    }

    /// <summary>
    /// Stores the item and slot that every later refresh and click handler reads, then redraws at
    /// once.
    /// </summary>
    public void SetData(long nItemID, int nPos)
    {
        m_nowEquipItemID = nItemID;
        m_nowEquipPos = nPos;
        UpdateDisplay();
    }

    /// <summary>
    /// Hides all buttons and flags first, so that UpdateState only has to switch on the ones that
    /// apply to this item.
    /// </summary>
    public void UpdateDisplay()
    {
        CreateUI();
        ResetButtonAndFlag();
        CItemUnitData tempItemData = CData.item.GetItemByID(m_nowEquipItemID);
        if (tempItemData != null)
        {
            m_itemIcon.SetData(tempItemData.nItemTypeID, tempItemData.nItemID, 0);
            CItemTypeUnitConfig tempTypeData = CConfig.ItemType.GetItemTypeByID(tempItemData.nItemTypeID);
            if (tempTypeData != null)
            {
                m_labelItemName.text = tempItemData.GetItemName();
                // Fills the "str_equip_strength_level" format string with the current strength
                // level and the item's maximum.
                m_labelStrengthLevel.text = CConfig.CString.FormatStr("str_equip_strength_level", tempItemData.nStrengthLev, tempItemData.GetMaxStrengthLevel());
                m_labelItemClass.text = tempTypeData.GetPositionName();
                // For example, with nStar 3 the stars at indices 0 to 2 get sprite "xx" and
                // indices 3 to 9 get "xx2".
                for (int i = 0; i < m_starList.Count; ++i)
                {
                    m_starList[i].spriteName = i < tempItemData.nStar ? "xx" : "xx2";
                }
                
                CAttribUnitData tempEquipAttrib = CAttribData.GetEquipAttribData(tempItemData);
                // Compares the item's attributes against an empty CAttribUnitData, so the list
                // describes the item's own values alone.
                List<CAttribChangeInfoData> tempAttribShowList = CAttribData.CompAttribData(tempEquipAttrib, new CAttribUnitData(), false);
                // Every nDataChange is zeroed before any row is built from these entries.
                for (int i = 0; i < tempAttribShowList.Count; ++i)
                {
                    tempAttribShowList[i].nDataChange = 0;
                }

                // Must run before the first GetCell, which places rows from the cursor and pool
                // index that this call rewinds.
                ResetAttribList();
                for(int i = 0; i < tempAttribShowList.Count; ++i)
                {
                    UIAttribLineCell tempCell = GetCell();
                    tempCell.SetData(tempAttribShowList[i], string.Empty, "[5fd1ff]");
                }
                // ResetAttribList hid the scroll view, so it is shown again only after all rows
                // are filled.
                m_scAttribList.gameObject.SetActive(true);

                // 检测是否显示套装描述
                List<int> roleEquipList = CData.item.GetRoleEquipTypeList(CGlobalData.nowSelectRoleID);
                // A null result hides the suit block; otherwise entry 0 is the suit title and
                // later entries are description lines.
                List<string> tempSuitDescList = Utils.GetSuitAttribDesc(tempItemData.nItemTypeID, roleEquipList);
                if (tempSuitDescList != null)
                {
                    m_goSuitDesc.SetActive(true);
                    m_labelSuitName.text = tempSuitDescList[0];
                    Vector3 titleLocalV3 = m_labelSuitName.transform.localPosition;
                    float offset = -30f;
                    // Only three description labels exist, so any description beyond the third is
                    // not shown; labels with no matching entry are emptied and keep their earlier
                    // position.
                    for (int i = 0; i < m_lstSuitDesc.Count; ++i)
                    {
                        if (i + 1 < tempSuitDescList.Count)
                        {
                            m_lstSuitDesc[i].text = tempSuitDescList[i+1];

                            // Lines stack below the title: the first sits 15 to the right and 30
                            // down; with a 20-high first label the next offset is -30 - 20 - 5 =
                            // -55.
                            m_lstSuitDesc[i].transform.localPosition = titleLocalV3 + new Vector3(15f, offset, 0);
                            offset = offset - m_lstSuitDesc[i].height - 5f;
                        }
                        else
                        {
                            m_lstSuitDesc[i].text = string.Empty;
                        }
                    }
                }
                else
                {
                    m_goSuitDesc.SetActive(false);
                }

                // Runs after the reset at the top of this method, so only the buttons UpdateState
                // switches on end up visible.
                UpdateState();
            }
        }
        else
        {
            // An unknown ID resets the stored IDs and clears the header labels and buttons.
            ClearDisplay();
        }
    }

    // 更新按钮状态
    void UpdateState()
    {
        CItemUnitData tempItemData = CData.item.GetItemByID(m_nowEquipItemID);
        if (tempItemData != null)
        {
            // Items in slot 7 use the separate artifact buttons; breach replaces strength when
            // IsNeedBreach is true, and upgrade star is always offered.
            if (tempItemData.nPosition == 7)        // 宝物
            {
                if (tempItemData.IsNeedBreach())
                {
                    m_btnArtifactBreach.gameObject.SetActive(true);
                    bool bCanBreach = tempItemData.IsCanBreach();        
                    bool bSweepFlag = tempItemData.IsHasSweepBreachMaterals();
                    // The flag appears when the breach can be done now or when breach materials
                    // can be obtained by sweeping.
                    if(bCanBreach || bSweepFlag)
                    {
                        m_goArtifactBreachFlag.SetActive(true);
                    }
                    else
                    {
                        m_goArtifactBreachFlag.SetActive(false);
                    }                  
                }
                else
                {
                    m_btnArtifactStrength.gameObject.SetActive(true);
                    m_goArtifactBreachFlag.SetActive(tempItemData.IsCanStrength());
                }

                m_btnArtifactUpgradeStar.gameObject.SetActive(true);
                m_goArtifactUpgradeStarFlag.SetActive(tempItemData.IsCanUpgradeStar());
                m_goArtifactStrengthFlag.SetActive(tempItemData.IsCanStrength());
            }
            else
            {
                // For other slots, unequip, change and upgrade star are always offered, while
                // exactly one of strength or breach is shown depending on IsNeedBreach.
                m_btnUnEquip.gameObject.SetActive(true);
                m_btnChange.gameObject.SetActive(true);
                m_btnUpgradeStar.gameObject.SetActive(true);

                bool bFlag = false;
                // The change flag depends on CData.item.IsCanSweepBatterEquip for the stored slot
                // and item.
                bool bSweepFlag = CData.item.IsCanSweepBatterEquip(m_nowEquipPos, m_nowEquipItemID);
                m_goUpgradeStarFlag.SetActive(tempItemData.IsCanUpgradeStar());
                m_goStrengthFlag.SetActive(tempItemData.IsCanStrength());
                m_goChangeFlag.SetActive(bFlag || bSweepFlag);
                if (tempItemData.IsNeedBreach())
                {
                    m_btnStrength.gameObject.SetActive(false);
                    m_btnBreach.gameObject.SetActive(true);
                    bool bBreachFlag = tempItemData.IsCanBreach();
                    bool bSweepBreachFlag = tempItemData.IsHasSweepBreachMaterals();

                    // As in the artifact branch, the breach flag shows if the breach can be done
                    // or if sweepable materials exist.
                    if (bBreachFlag || bSweepBreachFlag)
                    {
                        m_goBreachFlag.SetActive(true);
                    }
                    else
                    {
                        m_goBreachFlag.SetActive(false);
                    }
                }
                else
                {
                    m_btnStrength.gameObject.SetActive(true);
                    m_btnBreach.gameObject.SetActive(false);
                    m_goStrengthFlag.SetActive(tempItemData.IsCanStrength());
                }
            }
        }
    }

    // 清楚显示
    void ClearDisplay()
    {
        m_nowEquipItemID = 0;
        m_nowEquipPos = 0;
        m_itemIcon.ClearDisplay();
        m_labelItemName.text = string.Empty;
        m_labelStrengthLevel.text = string.Empty;
        m_labelItemClass.text = string.Empty;

        ResetButtonAndFlag();
    }

    // 重置按钮标识
    void ResetButtonAndFlag()
    {
        m_goUpgradeStarFlag.SetActive(false);
        m_goStrengthFlag.SetActive(false);
        m_goChangeFlag.SetActive(false);
        m_goBreachFlag.SetActive(false);
        m_goArtifactBreachFlag.SetActive(false);
        m_goArtifactStrengthFlag.SetActive(false);
        m_goArtifactUpgradeStarFlag.SetActive(false);

        m_btnUnEquip.gameObject.SetActive(false);
        m_btnChange.gameObject.SetActive(false);
        m_btnUpgradeStar.gameObject.SetActive(false);
        m_btnStrength.gameObject.SetActive(false);
        m_btnBreach.gameObject.SetActive(false);
        m_btnArtifactBreach.gameObject.SetActive(false);
        m_btnArtifactStrength.gameObject.SetActive(false);
        m_btnArtifactUpgradeStar.gameObject.SetActive(false);
    }

    // create UI
    void CreateUI()
    {
        if (null == m_itemIcon)
        {
            m_itemIcon = this.transform.FindChild("ItemInfo/UIItemIcon").GetComponent<ItemIconObject>();
        }

        if (null == m_labelItemName)
        {
            m_labelItemName = this.transform.FindChild("ItemInfo/txtName").GetComponent<UILabel>();
            m_labelItemName.text = string.Empty;
        }

        if (null == m_labelStrengthLevel)
        {
            m_labelStrengthLevel = this.transform.FindChild("ItemInfo/txtLevel").GetComponent<UILabel>();
            m_labelStrengthLevel.text = string.Empty;
        }

        if (null == m_labelItemClass)
        {
            m_labelItemClass = this.transform.FindChild("ItemInfo/txtClass").GetComponent<UILabel>();
            m_labelItemClass.text = string.Empty;
        }

        if (m_starList.Count == 0)
        {
            for (int i = 1; i <= 10; ++i)
            {
                string strKey = "ItemInfo/StarList/Star" + i;
                UISprite forSprite = this.transform.FindChild(strKey).GetComponent<UISprite>();
                forSprite.spriteName = "xx2";
                m_starList.Add(forSprite);
            }
        }

        if (null == m_scAttribList)
        {
            m_scAttribList = this.transform.FindChild("AttribInfo/AttScrollView").GetComponent<UIScrollView>();
        }

        if (null == m_goAttribCell)
        {
            // The template cell stays hidden; GetCell shows clones of it, never the template
            // itself.
            m_goAttribCell = this.transform.FindChild("AttribInfo/AttScrollView/attribCell").gameObject;
            m_goAttribCell.SetActive(false);
        }

        // 按钮控件
        if (null == m_btnStrength)
        {
            m_btnStrength = this.transform.FindChild("ActionButtons/btnStrength").GetComponent<ExButton>();
            m_btnStrength.onClick.Add(new EventDelegate(OnBtnStrengthClick));
            m_btnStrength.gameObject.SetActive(false);
        }

        if (null == m_btnUpgradeStar)
        {
            m_btnUpgradeStar = this.transform.FindChild("ActionButtons/btnUpgradeStar").GetComponent<ExButton>();
            m_btnUpgradeStar.onClick.Add(new EventDelegate(OnBtnUpgradeStarClick));
            m_btnUpgradeStar.gameObject.SetActive(false);
        }

        if (null == m_btnBreach)
        {
            m_btnBreach = this.transform.FindChild("ActionButtons/btnBreach").GetComponent<ExButton>();
            m_btnBreach.onClick.Add(new EventDelegate(OnBtnBreakClick));
            m_btnBreach.gameObject.SetActive(false);
        }

        if (null == m_btnChange)
        {
            m_btnChange = this.transform.FindChild("ActionButtons/btnChange").GetComponent<ExButton>();
            m_btnChange.onClick.Add(new EventDelegate(OnBtnChangeClick));
            m_btnChange.gameObject.SetActive(false);
        }

        if (null == m_btnUnEquip)
        {
            m_btnUnEquip = this.transform.FindChild("ActionButtons/btnUnEquipment").GetComponent<ExButton>();
            m_btnUnEquip.onClick.Add(new EventDelegate(OnBtnUnEquipClick));
            m_btnUnEquip.gameObject.SetActive(false);
        }
                  
        if (null == m_btnArtifactStrength)
        {
            // The artifact buttons share handlers with the normal strength, upgrade star and
            // breach buttons; OnBtnUpgradeStarClick checks the slot where the two cases differ.
            m_btnArtifactStrength = this.transform.FindChild("ActionButtons/btnArtifactStrength").GetComponent<ExButton>();
            m_btnArtifactStrength.onClick.Add(new EventDelegate(OnBtnStrengthClick));
            m_btnArtifactStrength.gameObject.SetActive(false);
        }
     
        if (null == m_btnArtifactUpgradeStar)
        {
            m_btnArtifactUpgradeStar = this.transform.FindChild("ActionButtons/btnArtifactUpgradeStar").GetComponent<ExButton>();
            m_btnArtifactUpgradeStar.onClick.Add(new EventDelegate(OnBtnUpgradeStarClick));
            m_btnArtifactUpgradeStar.gameObject.SetActive(false);
        }

        if (null == m_btnArtifactBreach)
        {
            m_btnArtifactBreach = this.transform.FindChild("ActionButtons/btnArtifactBreach").GetComponent<ExButton>();
            m_btnArtifactBreach.onClick.Add(new EventDelegate(OnBtnBreakClick));
            m_btnArtifactBreach.gameObject.SetActive(false);
        }


        // flag
        if (null == m_goStrengthFlag)
        {
            m_goStrengthFlag = this.transform.FindChild("ActionButtons/btnStrength/flag").gameObject;
            m_goStrengthFlag.SetActive(false);
        }

        if (null == m_goUpgradeStarFlag)
        {
            m_goUpgradeStarFlag = this.transform.FindChild("ActionButtons/btnUpgradeStar/flag").gameObject;
            m_goUpgradeStarFlag.SetActive(false);
        }

        if (null == m_goBreachFlag)
        {
            m_goBreachFlag = this.transform.FindChild("ActionButtons/btnBreach/flag").gameObject;
            m_goBreachFlag.SetActive(false);
        }

        if (null == m_goChangeFlag)
        {
            m_goChangeFlag = this.transform.FindChild("ActionButtons/btnChange/flag").gameObject;
            m_goChangeFlag.SetActive(false);
        }

        if (null == m_btnClose)
        {
            // The close button is not in ResetButtonAndFlag, so it stays visible in every state.
            m_btnClose = this.transform.FindChild("PanelTitle/btnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClickEvent));
        }

        if (null == m_goArtifactStrengthFlag)
        {
            m_goArtifactStrengthFlag = this.transform.FindChild("ActionButtons/btnArtifactStrength/flag").gameObject;
            m_goArtifactStrengthFlag.SetActive(false);
        }
        
        if (null == m_goArtifactUpgradeStarFlag)
        {
            m_goArtifactUpgradeStarFlag = this.transform.FindChild("ActionButtons/btnArtifactUpgradeStar/flag").gameObject;
            m_goArtifactUpgradeStarFlag.SetActive(false);
        }
            
        if (null == m_goArtifactBreachFlag)
        {
            m_goArtifactBreachFlag = this.transform.FindChild("ActionButtons/btnArtifactBreach/flag").gameObject;
            m_goArtifactBreachFlag.SetActive(false);
        }

        // suit
        if (null == m_goSuitDesc)
        {
            m_goSuitDesc = this.transform.FindChild("SuitAttribInfo").gameObject;
            m_goSuitDesc.SetActive(false);
        }

        if (null == m_labelSuitName)
        {
            m_labelSuitName = this.transform.FindChild("SuitAttribInfo/txtTitle").GetComponent<UILabel>();
            m_labelSuitName.text = string.Empty;
        }

        // Exactly three suit labels are collected, which caps the number of suit description lines
        // shown.
        if (m_lstSuitDesc.Count == 0)
        {
            for (int i = 1; i <= 3; ++i)
            {
                string strKey = "SuitAttribInfo/txtSuitInfo" + i;
                UILabel forLabel = this.transform.FindChild(strKey).GetComponent<UILabel>();
                forLabel.text = string.Empty;
                m_lstSuitDesc.Add(forLabel);
            }
        }
    }

    //-----------------------Click Event------------------

    void OnBtnStrengthClick()
    {
        if (!CData.playerInfo.IsFunOpen(FunOpenConfig.FUN_ID_2007_EQUIP_STRENGTHEN))
        {
            CUIPanelContral.ShowFunOpenTipPanel(FunOpenConfig.FUN_ID_2007_EQUIP_STRENGTHEN);
            return;
        }

        CItemUnitData tempData = CData.item.GetItemByID(m_nowEquipItemID);
        if (tempData != null)
        {
            CUIPanelContral.ShowEquipStrengthenPanel(m_nowEquipItemID);
        }
    }

    /// <summary>
    /// Slot 7 items are gated by the artifact upgrade-star unlock and all others by the equipment
    /// star unlock; both then open the same upgrade-star panel.
    /// </summary>
    void OnBtnUpgradeStarClick()
    {
        CItemUnitData tempData = CData.item.GetItemByID(m_nowEquipItemID);
        if (tempData != null)
        {
            if (tempData.nPosition == 7)
            {
                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARTIFACY_UPGRADE_STAR))
                {
                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ARTIFACY_UPGRADE_STAR);
                    return;
                }
            }
            else
            {
                if (!CData.playerInfo.IsFunOpen(FunOpenConfig.FUN_ID_2008_EQUIP_STAR))
                {
                    CUIPanelContral.ShowFunOpenTipPanel(FunOpenConfig.FUN_ID_2008_EQUIP_STAR);
                    return;
                }
            }

            CUIPanelContral.ShowEquipUpgradeStarPanel(m_nowEquipItemID);
        }
    }

    /// <summary>
    /// Uses the same unlock check and opens the same strengthen panel as OnBtnStrengthClick.
    /// </summary>
    void OnBtnBreakClick()
    {
        if (!CData.playerInfo.IsFunOpen(FunOpenConfig.FUN_ID_2007_EQUIP_STRENGTHEN))
        {
            CUIPanelContral.ShowFunOpenTipPanel(FunOpenConfig.FUN_ID_2007_EQUIP_STRENGTHEN);
            return;
        }

        CItemUnitData tempData = CData.item.GetItemByID(m_nowEquipItemID);
        if (tempData != null)
        {
            CUIPanelContral.ShowEquipStrengthenPanel(m_nowEquipItemID);
        }
    }

    void OnBtnChangeClick()
    {
        if (m_nowEquipPos > 0 && m_nowEquipItemID > 0)
        {
            // Dispatches the stored item ID and slot to listeners of
            // "strEquipShowEquipmentListPanel".
            EventDispatcher.GameWorld.DispatchEvent("strEquipShowEquipmentListPanel", m_nowEquipItemID, m_nowEquipPos);
        }
    }

    void OnBtnUnEquipClick()
    {
        if (m_nowEquipPos > 0 && m_nowEquipItemID > 0)
        {
            // Unequips from the currently selected role, using the stored item ID and slot.
            CData.item.UnEquipItem(CGlobalData.nowSelectRoleID, m_nowEquipItemID, m_nowEquipPos);
        }
    }

    void OnBtnCloseClickEvent()
    {
        // Passes this panel's gameObject to listeners of "strRoleInfoClearMaskScreen".
        EventDispatcher.GameWorld.DispatchEvent("strRoleInfoClearMaskScreen", gameObject);
    }

    // ------ show Attrib -----
    int nHeight = 26;
    int nowIndex;
    int xNow;
    int yNow;
    /// <summary>
    /// Moves the row cursor back to the template cell's position, hides and scrolls the list back,
    /// and clears, hides and repositions every pooled cell.
    /// </summary>
    void ResetAttribList()
    {
        Vector3 tempPos = m_goAttribCell.transform.localPosition;
        xNow = (int)tempPos.x;
        yNow = (int)tempPos.y;
        nowIndex = 0;
        m_scAttribList.gameObject.SetActive(false);
        m_scAttribList.ResetPosition();
        for (int i = 0; i < m_attList.Count; ++i)
        {
            m_attList[i].SetData(null, string.Empty, string.Empty);
            m_attList[i].gameObject.SetActive(false);
            m_attList[i].transform.localPosition = tempPos;
        }
    }

    /// <summary>
    /// Reuses the pooled cell at nowIndex or clones the template into the scroll view when the pool
    /// is too short. For example, with the template at y = 0 the third row lands at y = -52.
    /// </summary>
    UIAttribLineCell GetCell()
    {
        UIAttribLineCell tempCell = null;
        if (m_attList.Count > nowIndex)
        {
            tempCell = m_attList[nowIndex];
        }
        else
        {
            tempCell = NGUITools.AddChild(m_scAttribList.gameObject, m_goAttribCell).GetComponent<UIAttribLineCell>();
            m_attList.Add(tempCell);
        }

        // The index advances even when the clone has no UIAttribLineCell, and in that case a null
        // cell is returned.
        nowIndex += 1;
        if (null != tempCell)
        {
            tempCell.IsCompModel = false;
            tempCell.transform.localPosition = new Vector3(xNow, yNow, 0f);
            tempCell.gameObject.SetActive(true);


            yNow -= nHeight;
        }
        return tempCell;
    }
}
