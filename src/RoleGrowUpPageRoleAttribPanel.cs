/*
 * Shows the selected role's seven equipment slots and four treasure slots, and handles the one-key
 * equip, unequip and strengthen buttons. CreateUI finds the child widgets lazily, and every public
 * entry point calls it first, so the lists and buttons are filled exactly once whether or not
 * Awake has run. UpdateDisplay reads the role and each slot's item from CData, refreshes the slot
 * widgets, the fast-equip flag and the god weapon lock label, then dispatches the current
 * selection's event again. Slot clicks dispatch game-world events carrying the item id and slot
 * index. The fast buttons build item-id-to-slot maps and send them through CData.item, and all
 * three skip the god weapon slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleGrowUpPageRoleAttribPanel : MonoBehaviour
{
    /// <summary>
    /// Slot index compared against each widget's posIndex. That slot is shown only once function
    /// POSITION_1 is open, and it is left out of every fast action.
    /// </summary>
    private const int GOD_WEAPON_SLOT = (int)CItemUnitData.POSITION_TYPE.GOD_WEAPON;

    private ExButton m_btnFastEquip;
    private ExButton m_btnFastUnEquip;
    private ExButton m_btnFastStrength;

    private UILabel m_labelGodWeaponLock;

    private GameObject m_goFastEquipFlag;

    /// <summary>
    /// Filled by CreateUI in child order EquipmentItem1..7. An empty list is the signal that it
    /// still has to be built.
    /// </summary>
    List<UIEquipmentItem> m_roleEquipList = new List<UIEquipmentItem>();
    /// <summary>
    /// Filled by CreateUI from SoulIcon_1..4, with the same empty-means-unbuilt rule.
    /// </summary>
    List<RoleGrowUpSubTreasureItemIcon> m_roleZYList = new List<RoleGrowUpSubTreasureItemIcon>();

    /// <summary>
    /// Equipment slot last chosen by a click. UpdateDisplay highlights it again and re-sends its
    /// event, and ClearEquipmentSelect forgets it.
    /// </summary>
    private UIEquipmentItem m_nowSelect = null;

    private void Awake()
    {
        CreateUI();
    }

    public void UpdateDisplay()
    {
        // Lets the panel be refreshed even before Awake has run; CreateUI only builds the parts
        // that are still empty.
        CreateUI();

        // The flag is hidden first so that it stays hidden when no role matches nowSelectRoleID.
        m_goFastEquipFlag.SetActive(false);
        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            bool isGodWeaponUnlock = CData.playerInfo.IsFunOpen((int)CFunOpenUnitConfig.SYSTEM.POSITION_1);

            // The label is emptied first and gets the peerage name only when the config has a
            // positive unlock title level. Its visibility is set after the slot loops.
            m_labelGodWeaponLock.text = string.Empty;
            CFunOpenUnitConfig funOpenConfig = CConfig.FunOpen.GetFunOpenConfigUnit((int)CFunOpenUnitConfig.SYSTEM.POSITION_1);
            if (funOpenConfig != null && funOpenConfig.nUnlockTitleLevel > 0)
            {
                m_labelGodWeaponLock.text = CConfig.PeerageType.GetPeerageNameByID(funOpenConfig.nUnlockTitleLevel);
            }

            // Becomes true when a non-god-weapon slot holds an item whose IsCanChange is true, or
            // when any empty slot, the god weapon slot included, passes IsCanChangeEquitment. It
            // drives the flag on the fast-equip button.
            bool hasRoleEm = false;
            for (int i = 0; i < m_roleEquipList.Count; ++i)
            {
                CItemUnitData itemdata = CData.item.GetRoleEqumentByPos(CGlobalData.nowSelectRoleID, m_roleEquipList[i].posIndex);
                if (itemdata != null)
                {
                    // An equipped god weapon is shown normally once unlocked. Otherwise the slot
                    // is cleared and drawn gray, so a locked item is never displayed.
                    if (m_roleEquipList[i].posIndex == GOD_WEAPON_SLOT)
                    {
                        if (isGodWeaponUnlock)
                        {
                            m_roleEquipList[i].SetData(itemdata);
                            m_roleEquipList[i].isGrayModel = false;
                        }
                        else
                        {
                            m_roleEquipList[i].ClearDisplay();
                            m_roleEquipList[i].isGrayModel = true;
                        }
                    }
                    else
                    {
                        if (!hasRoleEm && itemdata.IsCanChange())
                        {
                            hasRoleEm = true;
                        }
                        m_roleEquipList[i].SetData(itemdata);
                    }
                }
                else
                {
                    // The per-slot query runs only until some earlier slot has already set the
                    // flag.
                    if (!hasRoleEm)
                    {
                        bool ret = CData.item.IsCanChangeEquitment(m_roleEquipList[i].posIndex, 0);
                        if (ret)
                        {
                            hasRoleEm = true;
                        }
                    }
                    m_roleEquipList[i].ClearDisplay();
                }
            }

            m_goFastEquipFlag.SetActive(hasRoleEm);

            // Each treasure slot opens at a configured star count. For example, a role with
            // RoleStar 3 and a slot limit of 4 gives isStarOk false. An empty slot passes 0 for
            // both the type id and the item id.
            for (int i = 0; i < m_roleZYList.Count; i++)
            {
                int starLimit = CConfig.Config.GetTreasurePositionOpenStar(
                    m_roleZYList[i].posIndex);
                bool isStarOk = roleData.RoleStar >= starLimit;

                CItemUnitData itemdata = CData.item.GetRoleEqumentByPos(
                    CGlobalData.nowSelectRoleID, m_roleZYList[i].posIndex);
                if (itemdata != null)
                {
                    m_roleZYList[i].SetData(itemdata.nItemTypeID, isStarOk, itemdata.nItemID, starLimit);
                }
                else
                {
                    m_roleZYList[i].SetData(0, isStarOk, 0, starLimit);
                }
            }

            // The lock label is visible only while POSITION_1 is closed.
            Utils.SetActiveSafety(m_labelGodWeaponLock, !isGodWeaponUnlock);
        }

        // Runs even when the role lookup failed. It re-sends the same event a click would, so a
        // positive GetData value selects that item and anything else opens the equipment list for
        // the slot.
        if (m_nowSelect != null)
        {
            m_nowSelect.isSelect = true;
            long itemid = m_nowSelect.GetData();
            if (itemid > 0)
            {
                EventDispatcher.GameWorld.DispatchEvent(EventName.RoleInfoSelectEquipment,
                    itemid, m_nowSelect.posIndex);
            }
            else
            {
                EventDispatcher.GameWorld.DispatchEvent(EventName.EquipSHowEquipmentListPanel,
                    0, m_nowSelect.posIndex);
            }
        }
    }

    /// <summary>
    /// Forgets the selection, so the next UpdateDisplay dispatches no selection event.
    /// </summary>
    public void ClearEquipmentSelect()
    {
        CreateUI();
        for (int i = 0; i < m_roleEquipList.Count; ++i)
        {
            m_roleEquipList[i].isSelect = false;
        }
        m_nowSelect = null;
    }

    /// <summary>
    /// Clears only the highlight and leaves isEnabled as it is. CancelTreasureSelectFlag also
    /// re-enables the icon that OnClickZYItemEvent disabled.
    /// </summary>
    public void ClearTreasureSelect()
    {
        CreateUI();
        for (int i = 0; i < m_roleZYList.Count; i++)
        {
            m_roleZYList[i].isSelect = false;
        }
    }

    public void CancelTreasureSelectFlag()
    {
        CreateUI();
        for (int i = 0; i < m_roleZYList.Count; i++)
        {
            m_roleZYList[i].isSelect = false;
            m_roleZYList[i].isEnabled = true;
        }
    }

    #region Logic
    /// <summary>
    /// Each list is built only while it is empty, and each widget reference is looked up only while
    /// it is null. Repeated calls therefore never add a slot twice or attach a second click
    /// handler.
    /// </summary>
    private void CreateUI()
    {
        if (m_roleEquipList.Count == 0)
        {
            // Child numbers 1..7 map to WEAPON, DRESS, SHOES, HAT, NECKLACE, BELT and GOD_WEAPON.
            // A child without a UIEquipmentItem is left out of the list.
            for (int i = 1; i <= 7; ++i)
            {
                string pathe = "EquipInfo/EquipmentItem" + i;
                UIEquipmentItem script = transform.FindChild(pathe).GetComponent<UIEquipmentItem>();
                if (script != null)
                {
                    if (i == 1)
                    {
                        script.posIndex = (int)CItemUnitData.POSITION_TYPE.WEAPON;
                    }
                    if (i == 2)
                    {
                        script.posIndex = (int)CItemUnitData.POSITION_TYPE.DRESS;
                    }
                    if (i == 3)
                    {
                        script.posIndex = (int)CItemUnitData.POSITION_TYPE.SHOES;
                    }
                    if (i == 4)
                    {
                        script.posIndex = (int)CItemUnitData.POSITION_TYPE.HAT;
                    }
                    if (i == 5)
                    {
                        script.posIndex = (int)CItemUnitData.POSITION_TYPE.NECKLACE;
                    }
                    if (i == 6)
                    {
                        script.posIndex = (int)CItemUnitData.POSITION_TYPE.BELT;
                    }
					if (i == 7)
					{
						script.posIndex = (int)CItemUnitData.POSITION_TYPE.GOD_WEAPON;
					}

                    // Assigning onClick replaces any earlier listener on the object rather than
                    // adding one.
                    UIEventListener.Get(script.gameObject).onClick = OnClickEquipmentEvent;
                    m_roleEquipList.Add(script);
                }
            }
        }

        if (m_roleZYList.Count == 0)
        {
            // Icons 1..4 map to FAIRY, MAGIC, TREASURE and INHONOUR.
            for (int i = 1; i <= 4; i++)
            {
                string path = "RoleTreasures/SoulIcon_" + i;
                RoleGrowUpSubTreasureItemIcon script
                    = transform.FindChild(path).GetComponent<RoleGrowUpSubTreasureItemIcon>();
                if (script != null)
                {
                    if (i == 1)
                    {
                        script.posIndex = (int)CItemUnitData.POSITION_TYPE.FAIRY;
                    }
                    if (i == 2)
                    {
                        script.posIndex = (int)CItemUnitData.POSITION_TYPE.MAGIC;
                    }
                    if (i == 3)
                    {
                        script.posIndex = (int)CItemUnitData.POSITION_TYPE.TREASURE;
                    }
                    if (i == 4)
                    {
                        script.posIndex = (int)CItemUnitData.POSITION_TYPE.INHONOUR;
                    }
                    
                    UIEventListener.Get(script.gameObject).onClick = OnClickZYItemEvent;
                    m_roleZYList.Add(script);
                }
            }
        }

        // The null guards keep each EventDelegate from being added again, since onClick.Add would
        // otherwise stack a duplicate handler on every refresh.
        if (m_btnFastEquip == null)
        {
            m_btnFastEquip = transform.FindChild("EquipInfo/BtnFastEquip").GetComponent<ExButton>();
            m_btnFastEquip.onClick.Add(new EventDelegate(this.OnBtnFastEquipClick));
        }
        if (m_btnFastUnEquip == null)
        {
            m_btnFastUnEquip = transform.FindChild("EquipInfo/BtnFastUnEquip").GetComponent<ExButton>();
            m_btnFastUnEquip.onClick.Add(new EventDelegate(this.OnBtnFastUnEquipClick));
        }
        if (m_btnFastStrength == null)
        {
            m_btnFastStrength = transform.FindChild("EquipInfo/BtnFastStrengthen").GetComponent<ExButton>();
            m_btnFastStrength.onClick.Add(new EventDelegate(this.OnBtnFastStrengthClick));
        }
        if (m_goFastEquipFlag == null)
        {
            m_goFastEquipFlag = transform.FindChild("EquipInfo/BtnFastEquip/sprFlag").gameObject;
            m_goFastEquipFlag.SetActive(false);
        }

        // When the lookup reports success, the label starts hidden, and UpdateDisplay shows it
        // only while the god weapon is locked.
        if (Utils.AttachComponentByPath(ref m_labelGodWeaponLock, transform, "EquipInfo/LabelGodWeaponLock", false))
        {
            Utils.SetActiveSafety(m_labelGodWeaponLock, false);
        }
    }

    private void OnClickEquipmentEvent(GameObject go)
    {
        UIEquipmentItem script = go.GetComponent<UIEquipmentItem>();
        if (script != null)
        {
            // Clicking a locked god weapon slot only shows the unlock tip and leaves the current
            // selection untouched.
            if (script.posIndex == GOD_WEAPON_SLOT && !CData.playerInfo.IsFunOpen((int)CFunOpenUnitConfig.SYSTEM.POSITION_1))
            {
                CUIPanelContral.ShowFunOpenTipPanel((int)CFunOpenUnitConfig.SYSTEM.POSITION_1);
                return;
            }

            // The highlight moves from the previous slot to this one before the event goes out, so
            // only one equipment slot is ever marked.
            if (m_nowSelect != null)
            {
                m_nowSelect.isSelect = false;
            }
            m_nowSelect = script;
            m_nowSelect.isSelect = true;

            // This is the same GetData value that UpdateDisplay calls an item id. A positive value
            // selects that item, while 0 or less opens the equipment list for the slot.
            long typeid = script.GetData();
            if (typeid > 0)
            {
                EventDispatcher.GameWorld.DispatchEvent(EventName.RoleInfoSelectEquipment,
                    typeid, script.posIndex);
            }
            else
            {
                EventDispatcher.GameWorld.DispatchEvent(EventName.EquipSHowEquipmentListPanel,
                    0, script.posIndex);
            }
        }
    }

    private void OnClickZYItemEvent(GameObject go)
    {
        RoleGrowUpSubTreasureItemIcon script = go.GetComponent<RoleGrowUpSubTreasureItemIcon>();
        if (script != null)
        {
            int starLimit = CConfig.Config.GetTreasurePositionOpenStar(
                script.posIndex);
            CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
            // The star check is skipped when the role is not found. A role below the slot's star
            // limit gets a tip naming the treasure group, and the selection does not change.
            if (roleData != null && roleData.RoleStar < starLimit)
            {
                int groupType = CConfig.RoleOriginal.GetTreasureGroupTypeByPos(
                    roleData.nTypeID, script.posIndex);
                string groupName = CStringUtils.GetTreasureGroupName(groupType);
                CUIPanelContral.ShowTip(CConfig.CString.FormatStr("treasure_equip_title", groupName));
                return;
            }
            // The clicked icon becomes selected and disabled, while every other icon is deselected
            // and re-enabled.
            for (int i = 0; i < m_roleZYList.Count; i++)
            {
                bool isSelect = (script == m_roleZYList[i]);
                m_roleZYList[i].isSelect = isSelect;
                m_roleZYList[i].isEnabled = !isSelect;
            }

            EventDispatcher.GameWorld.DispatchEvent("strChangeTreasureItem",
                script.GetItemID(), script.posIndex);
        }
    }

    /// <summary>
    /// One-key strengthen: the god weapon slot is skipped, and each equipped item is checked. Any
    /// item for which IsCanStrength is true sends the request. Otherwise one tip is shown, chosen
    /// in priority order.
    /// </summary>
    private void OnBtnFastStrengthClick()
    {
        if (!CData.playerInfo.IsFunOpen((int)CFunOpenUnitConfig.SYSTEM.EQUIP_STRENGTH))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)CFunOpenUnitConfig.SYSTEM.EQUIP_STRENGTH);
            return;
        }
        bool hasCanStrengthEm = false;
        bool isMax = true;
        bool moneyLimit = false;
        int itemCount = 0;
        for (int i = 0; i < m_roleEquipList.Count; ++i)
        {
            if (m_roleEquipList[i].posIndex == GOD_WEAPON_SLOT)
            {
                continue;
            }
            CItemUnitData itemdata = CData.item.GetRoleEqumentByPos(
                CGlobalData.nowSelectRoleID, m_roleEquipList[i].posIndex);
            if (itemdata != null)
            {
                itemCount++;
                if (itemdata.IsCanStrength())
                {
                    hasCanStrengthEm = true;
                    isMax = false;
                }
                else
                {
                    // Items that need a breach add nothing except to itemCount.
                    if (itemdata.IsNeedBreach())
                    {
                        continue;
                    }
                    else
                    {
                        // An item that cannot be strengthened, needs no breach and sits below the
                        // player level sets moneyLimit. For example, with two items, one at
                        // strength 50 with the player at level 50 and one needing a breach,
                        // nothing is set, so the max tip is shown.
                        if (itemdata.nStrengthLev < CData.playerInfo.nLev)
                        {
                            moneyLimit = true;
                        }
                    }
                }
            }
        }

        if (!hasCanStrengthEm)
        {
            if (itemCount == 0)
            {
                CUIPanelContral.ShowTipByKey("tips_fast_strength_role_no_equitment");
            }
            else if (moneyLimit)
            {
                CUIPanelContral.ShowTipByKey("moneyNotEnough");
            }
            else if (isMax)
            {
                CUIPanelContral.ShowTipByKey("tips_strength_max");
            }
            else
            {
                CUIPanelContral.ShowTipByKey("tips_strength_money_not_enouth");
            }
        }
        else
        {
            // The global isFastEquipAction flag is raised before the one-key request is sent for
            // the current role.
            CGlobalData.isFastEquipAction = true;
            CData.item.StrengthEquipmentOneKey(CGlobalData.nowSelectRoleID);
        }
    }

    /// <summary>
    /// Builds downEms, which maps an item id to its target slot, with -1 marking a worn item that
    /// stays in place. Only entries of 0 or more are sent. When no slot changes, a tip is shown
    /// instead.
    /// </summary>
    private void OnBtnFastEquipClick()
    {
        long curRoleID = CGlobalData.nowSelectRoleID;
        if (curRoleID > 0)
        {
            // Starts true and turns false once any empty slot has at least one free candidate.
            // This picks between the two tips at the end.
            bool hasFreeEquiment = true;

            bool hasRoleEm = false;
            Dictionary<long, int> downEms = new Dictionary<long, int>();
            for (int i = 0; i < m_roleEquipList.Count; ++i)
            {
                if (m_roleEquipList[i].posIndex == GOD_WEAPON_SLOT)
                {
                    continue;
                }
                CItemUnitData itemdata = CData.item.GetRoleEqumentByPos(curRoleID, m_roleEquipList[i].posIndex);
                if (itemdata == null)
                {
                    // For an empty slot, the free items for that position are sorted by
                    // SortItemData, and the first one that is not already assigned and whose
                    // nSaverID differs from the role is taken.
                    List<CItemUnitData> freeequipment = CData.item.GetFreeEqumentList(m_roleEquipList[i].posIndex);
                    freeequipment.Sort(CData.item.SortItemData);
                    if (freeequipment.Count > 0)
                    {
                        hasFreeEquiment = false;
                    }

                    for (int j = 0; j < freeequipment.Count; ++j)
                    {
                        long tempid = freeequipment[j].nItemID;
                        // The ContainsKey check stops one item from being put into two slots
                        // within the same request.
                        if (!downEms.ContainsKey(tempid) && freeequipment[j].nSaverID != curRoleID)
                        {
                            hasRoleEm = true;
                            downEms.Add(tempid, m_roleEquipList[i].posIndex);
                            break;
                        }
                    }
                }
            }

            for (int i = 0; i < m_roleEquipList.Count; ++i)
            {
                if (m_roleEquipList[i].posIndex == GOD_WEAPON_SLOT)
                {
                    continue;
                }
                CItemUnitData itemdata = CData.item.GetRoleEqumentByPos(curRoleID, m_roleEquipList[i].posIndex);
                if (itemdata != null)
                {
                    // For a filled slot, the worn item joins the candidates and the list is
                    // sorted. The walk stops at the first entry, which either keeps the worn item
                    // or swaps in an unassigned candidate that sorts ahead of it. For example, if
                    // the worn item sorts first, it is recorded as -1 and nothing changes.
                    List<CItemUnitData> equipment = CData.item.GetEqumentBySpecificType(itemdata.nPosition, false);
                    //有一个已装备的判断
                    equipment.Add(itemdata);
                    equipment.Sort(CData.item.SortItemData);
                    for (int j = 0; j < equipment.Count; ++j)
                    {
                        
                        if (equipment[j].nItemID == itemdata.nItemID)
                        {
                            downEms.Add(equipment[j].nItemID, -1);//已装备的有帮上判定
                            break;
                        }
                        else
                        {
                            if (!downEms.ContainsKey(equipment[j].nItemID))
                            {
                                hasRoleEm = true;
                                downEms.Add(equipment[j].nItemID, m_roleEquipList[i].posIndex);
                                break;
                            }
                        }
                    }
                }
            }

            // Drops the -1 keep-markers so that only real moves reach the server.
            Dictionary<long, int> needSync=new Dictionary<long, int>();
            foreach (KeyValuePair<long,int> pair in downEms)
            {
                if (pair.Value >= 0)
                {
                    needSync.Add(pair.Key, pair.Value);
                }
            }
            if (needSync.Count>0)
                CData.item.SendRoleFastEquip(curRoleID, needSync);

            if (!hasRoleEm)
            {
                if (!hasFreeEquiment)
                    CUIPanelContral.ShowTipByKey("tips_fast_equip_no_items");
                else
                    CUIPanelContral.ShowTipByKey("tips_fast_strength_not_equitment");
            }
        }
    }

    /// <summary>
    /// One-key unequip: every equipped item except the god weapon is sent with its slot index. When
    /// the role wears nothing, the no-equipment tip is shown instead.
    /// </summary>
    private void OnBtnFastUnEquipClick()
    {
        long curRoleID = CGlobalData.nowSelectRoleID;
        if (curRoleID > 0)
        {
            int nHasRoleEm = 0;
            Dictionary<long, int> downEms = new Dictionary<long, int>();
            for (int i = 0; i < m_roleEquipList.Count; ++i)
            {
                if (m_roleEquipList[i].posIndex == GOD_WEAPON_SLOT)
                {
                    continue;
                }
                CItemUnitData itemdata = CData.item.GetRoleEqumentByPos(curRoleID, m_roleEquipList[i].posIndex);
                if (itemdata != null)
                {
                    nHasRoleEm++;
                    downEms.Add(itemdata.nItemID, m_roleEquipList[i].posIndex);
                }
            }

            if (downEms.Count > 0)
            {
                CData.item.SendRoleFastUnEquip(curRoleID, downEms);
            }
            else
            {
                CUIPanelContral.ShowTipByKey("tips_fast_strength_role_no_equitment");
            }
        }
    }
    #endregion
}
