/*
 * Drives an equipment comparison popup. It shows the selected item's icon, name, strength level,
 * position name and stars, lists its base attributes, and lists attribute changes against the item
 * currently equipped in a slot. Callers set the slot and equipped item with SetEquipItemID and the
 * candidate with SetSelectItem, and each setter refreshes the whole panel through UpdateDisplay.
 * CreateUI binds references lazily from both Awake and UpdateDisplay. The two attribute lists pool
 * their row cells but share one layout cursor, so each list is reset right before it is filled.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleGrowUpPageEquipmentComparePanel : MonoBehaviour
{
    private ItemIconObject m_itemIcon;
    private UILabel m_labelItemName;
    private UILabel m_labelStrengthLevel;
    private UILabel m_labelItemClass;
    private List<UISprite> m_starList = new List<UISprite>();

    private UIScrollView m_scAttribList;
    private List<UIAttribLineCell> m_attList = new List<UIAttribLineCell>();
    private GameObject m_goAttribCell;
    private UIScrollView m_scBaseAttribList;
    private List<UIAttribLineCell> m_baseAttList = new List<UIAttribLineCell>();
    private GameObject m_goBaseAttribCell;

    private ExButton m_btnEquip;
    private ExButton m_btnClose;
    /// <summary>
    /// Slot position; the equip button acts only when this and m_saveItemID are both positive.
    /// </summary>
    private int m_nowEquipPos;
    /// <summary>
    /// ID of the item already in the slot, used to disable equipping the same item and as the
    /// comparison baseline.
    /// </summary>
    private long m_nowEquipItemID;
    /// <summary>
    /// ID of the candidate item; ClearDisplay sets it back to 0.
    /// </summary>
    private long m_saveItemID;

    /// <summary>
    /// Vertical spacing between rows; each GetCell or GetBaseCell call moves the cursor down by
    /// this amount.
    /// </summary>
    private int nHeight = 26;
    /// <summary>
    /// Layout cursor shared by both attribute lists; ResetAttribList and ResetBaseAttribList each
    /// rewind it to their own template cell's position.
    /// </summary>
    private int nowIndex;
    private int xNow;
    private int yNow;

    private void Awake()
    {
        CreateUI();
    }

    /// <summary> 设置装备位置索引和装备ID </summary>
    public void SetEquipItemID(int nPos, long nItemID = 0)
    {
        m_nowEquipPos = nPos;
        m_nowEquipItemID = nItemID;
        // Refreshes with the current selection, so setting the slot re-runs the comparison against
        // the previously chosen candidate.
        UpdateDisplay();
    }
    /// <summary> 设置选择道具数据 </summary>
    public void SetSelectItem(long nItemID)
    {
        // Only the candidate changes; the slot and equipped item from the last SetEquipItemID
        // stay.
        m_saveItemID = nItemID;

        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        // Binding first lets this run even if Awake has not happened yet, because every lookup in
        // CreateUI is guarded by a null or count check.
        CreateUI();

        // If the candidate is not found, ClearDisplay hides the equip button and zeroes
        // m_saveItemID, so a click cannot act on a stale ID.
        CItemUnitData itemData = CData.item.GetItemByID(m_saveItemID);
        if (itemData != null)
        {
            // The button starts visible and enabled and is disabled when candidate and equipped
            // item share an ID; the same rule is applied again below once the item type is found.
            m_btnEquip.gameObject.SetActive(true);
            m_btnEquip.isGrayModel = false;
            m_btnEquip.isEnabled = true;
            m_itemIcon.SetData(itemData.nItemTypeID, itemData.nItemID, 0, false, false, 0, false, false);
            CItemUnitData equipItemData = CData.item.GetItemByID(m_nowEquipItemID);
            if (equipItemData != null)
            {
                if (itemData.nItemID == equipItemData.nItemID)
                {
                    m_btnEquip.isGrayModel = true;
                    m_btnEquip.isEnabled = false;
                }
            }

            // Base attributes are shown as soon as the item exists, even when its type config is
            // missing and the header stays unfilled.
            ShowEquipmentBaseAttrib(itemData);

            CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(itemData.nItemTypeID);
            if (itemType != null)
            {
                m_labelItemName.text = itemData.GetItemName(true);
                m_labelStrengthLevel.text = CConfig.CString.FormatStr("str_equip_strength_level", itemData.nStrengthLev, itemData.GetMaxStrengthLevel());
                m_labelItemClass.text = itemType.GetPositionName();
                for (int i = 0; i < m_starList.Count; ++i)
                {
                    // Stars are lit by index. With nStar 3 and ten sprites, indices 0 to 2 get
                    // "xx" and 3 to 9 get "xx2"; a count above ten lights all of them.
                    m_starList[i].spriteName = i < itemData.nStar ? "xx" : "xx2";
                }

                // Compares against the stored equipped ID directly, so the button state holds even
                // if the equipped item lookup failed.
                if (itemData.nItemID != m_nowEquipItemID)
                {
                    m_btnEquip.isGrayModel = false;
                    m_btnEquip.isEnabled = true;
                }
                else
                {
                    m_btnEquip.isGrayModel = true;
                    m_btnEquip.isEnabled = false;
                }

                //total
                ResetAttribList();
                // ResetAttribList just above rewinds the shared cursor that
                // ShowEquipmentBaseAttrib advanced, so change rows start again at the top of their
                // own list.
                List<CAttribChangeInfoData> attList = new List<CAttribChangeInfoData>();
                if (equipItemData != null)
                {
                    // Both items are evaluated at the higher strength level, star count and
                    // break-through level of the pair, each keeping its own quality, so upgrade
                    // levels are equal on both sides. Example: a candidate at strength 5 with 2
                    // stars against an equipped item at strength 8 with 4 stars computes both at
                    // strength 8 with 4 stars.
                    int tempStrengthLev = itemData.nStrengthLev > equipItemData.nStrengthLev ? itemData.nStrengthLev : equipItemData.nStrengthLev;
                    int tempStar = itemData.nStar > equipItemData.nStar ? itemData.nStar : equipItemData.nStar;
                    int tempBreakThroughLev = itemData.nBreakThroughLev > equipItemData.nBreakThroughLev ? itemData.nBreakThroughLev : equipItemData.nBreakThroughLev;
                    CAttribUnitData attribDataOne = CAttribData.GetEquipAttribData(equipItemData, equipItemData.nQuality, tempStar, tempStrengthLev, tempBreakThroughLev);
                    CAttribUnitData attribDataTwo = CAttribData.GetEquipAttribData(itemData, itemData.nQuality, tempStar, tempStrengthLev, tempBreakThroughLev);
                    attList = CAttribData.CompAttribData(attribDataOne, attribDataTwo);
                }
                else
                {
                    // With nothing equipped, the candidate's default attribute data is passed as
                    // both sides of the comparison.
                    CAttribUnitData attribDataTwo = CAttribData.GetEquipAttribData(itemData);
                    attList = CAttribData.CompAttribData(attribDataTwo, attribDataTwo);
                }

                for (int i = 0; i < attList.Count; ++i)
                {
                    var cell = GetCell();
                    // GetCell leaves IsCompModel false, so setting it true here puts change rows
                    // in comparison mode, while base rows keep the false set by GetBaseCell.
                    cell.IsCompModel = true;
                    cell.SetData(attList[i], string.Empty, "[5fd1ff]");
                }
                m_scAttribList.gameObject.SetActive(true);
            }
        }
        else
        {
            ClearDisplay();
        }
    }

    /// <summary>
    /// Empties the header, sets all stars to "xx2", hides the equip button and rewinds both lists,
    /// which hides every pooled row.
    /// </summary>
    private void ClearDisplay()
    {
        m_saveItemID = 0;
        m_itemIcon.ClearDisplay();
        m_labelItemName.text = string.Empty;
        m_labelStrengthLevel.text = string.Empty;
        m_labelItemClass.text = string.Empty;
        for (int i = 0; i < m_starList.Count; ++i)
        {
            m_starList[i].spriteName = "xx2";
        }
        m_btnEquip.gameObject.SetActive(false);

        ResetBaseAttribList();
        ResetAttribList();
    }

    private void CreateUI()
    {
        // Each reference is bound only while still null, so repeated calls do no extra lookups and
        // the first call can come from either Awake or UpdateDisplay.
        if (m_itemIcon == null)
        {
            m_itemIcon = transform.FindChild("ItemInfo/UIItemIcon").GetComponent<ItemIconObject>();
        }
        if (m_labelItemName == null)
        {
            m_labelItemName = transform.FindChild("ItemInfo/txtName").GetComponent<UILabel>();
            m_labelItemName.text = string.Empty;
        }
        if (m_labelStrengthLevel == null)
        {
            m_labelStrengthLevel = transform.FindChild("ItemInfo/txtLevel").GetComponent<UILabel>();
            m_labelStrengthLevel.text = string.Empty;
        }
        if (m_labelItemClass == null)
        {
            m_labelItemClass = transform.FindChild("ItemInfo/txtClass").GetComponent<UILabel>();
            m_labelItemClass.text = string.Empty;
        }
        if (m_starList.Count == 0)
        {
            // Expects exactly ten star sprites, Star1 to Star10; the list is filled only while it
            // is empty.
            for (int i = 1; i <= 10; ++i)
            {
                string strPath = string.Format("ItemInfo/StarList/Star{0}", i);
                UISprite sprite = transform.FindChild(strPath).GetComponent<UISprite>();
                sprite.spriteName = "xx2";
                m_starList.Add(sprite);
            }
        }

        if (m_scBaseAttribList == null)
        {
            m_scBaseAttribList = transform.FindChild("EquipBaseAttribInfo/AttScrollView").GetComponent<UIScrollView>();
        }

        if (m_goBaseAttribCell == null)
        {
            // Template cells are hidden at once; they serve only as clone sources and as the start
            // position for each list's layout.
            m_goBaseAttribCell = transform.FindChild("EquipBaseAttribInfo/AttScrollView/attribCell").gameObject;
            m_goBaseAttribCell.SetActive(false);
        }

        if (m_scAttribList == null)
        {
            m_scAttribList = transform.FindChild("AttribInfo/AttScrollView").GetComponent<UIScrollView>();
        }

        if (m_goAttribCell == null)
        {
            m_goAttribCell = transform.FindChild("AttribInfo/AttScrollView/attribCell").gameObject;
            m_goAttribCell.SetActive(false);
        }

        if (m_btnEquip == null)
        {
            m_btnEquip = transform.FindChild("btnEquipment").GetComponent<ExButton>();
            // Click handlers are added inside the null guard, so repeated CreateUI calls do not
            // register them again.
            m_btnEquip.onClick.Add(new EventDelegate(OnBtnEquipClick));
            m_btnEquip.gameObject.SetActive(false);
        }
        if (m_btnClose == null)
        {
            m_btnClose = transform.FindChild("PanelTitle/btnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClickEvent));
        }
    }

    private void OnBtnEquipClick()
    {
        if (m_nowEquipPos > 0 && m_saveItemID > 0)
        {
            // Equips the candidate into the stored slot for the globally selected role.
            CData.item.EquipItem(CGlobalData.nowSelectRoleID, m_saveItemID, m_nowEquipPos);
        }
    }

    private void OnBtnCloseClickEvent()
    {
        // Closing dispatches a named event carrying this panel's GameObject rather than
        // deactivating the panel itself.
        EventDispatcher.GameWorld.DispatchEvent("strRoleInfoClearMaskScreen", gameObject);
    }

    private void ResetAttribList()
    {
        // The cursor returns to the template's position. Pooled rows are emptied, hidden and
        // stacked back there, and the list stays hidden until filling finishes.
        Vector3 v3 = m_goAttribCell.transform.localPosition;
        xNow = (int)v3.x;
        yNow = (int)v3.y;
        nowIndex = 0;
        m_scAttribList.gameObject.SetActive(false);
        m_scAttribList.ResetPosition();

        for (int i = 0; i < m_attList.Count; ++i)
        {
            m_attList[i].SetData(null, string.Empty, string.Empty);
            m_attList[i].gameObject.SetActive(false);
            m_attList[i].transform.localPosition = v3;
        }
    }

    private UIAttribLineCell GetCell()
    {
        UIAttribLineCell cell;
        // Reuses the pooled row at the cursor index or clones the template under the scroll view,
        // then places it at the cursor and moves the cursor down by nHeight. Example: a template
        // at y 0 gives rows at 0, -26, -52.
        if (m_attList.Count > nowIndex)
        {
            cell = m_attList[nowIndex];
        }
        else
        {
            cell =
                NGUITools.AddChild(m_scAttribList.gameObject, m_goAttribCell).GetComponent<UIAttribLineCell>();
            cell.IsCompModel = true;
            m_attList.Add(cell);
        }

        ++nowIndex;

        if (cell != null)
        {
            cell.IsCompModel = false;
            cell.transform.localPosition = new Vector3(xNow, yNow, 0);
            cell.gameObject.SetActive(true);
            yNow -= nHeight;
        }

        return cell;
    }

    private void ShowEquipmentBaseAttrib(CItemUnitData itemData)
    {
        // Compares the item's attributes against an empty CAttribUnitData to get display entries,
        // then zeroes each nDataChange so the rows show values with no change.
        CAttribUnitData attrib = CAttribData.GetEquipAttribData(itemData);
        var attList = CAttribData.CompAttribData(attrib, new CAttribUnitData());
        for (int i = 0; i < attList.Count; ++i)
        {
            attList[i].nDataChange = 0;
        }
        // The reset comes after the entries are built and before rows are taken, moving the shared
        // cursor to this list's template.
        ResetBaseAttribList();
        for (int i = 0; i < attList.Count; ++i)
        {
            var cell = GetBaseCell();
            cell.SetData(attList[i], string.Empty, "[5fd1ff]");
        }
        m_scBaseAttribList.gameObject.SetActive(true);
    }

    private void ResetBaseAttribList()
    {
        // Mirrors ResetAttribList for the base list, rewinding the same shared cursor to the base
        // template's position.
        Vector3 v3 = m_goBaseAttribCell.transform.localPosition;
        xNow = (int)v3.x;
        yNow = (int)v3.y;
        nowIndex = 0;
        m_scBaseAttribList.gameObject.SetActive(false);
        m_scBaseAttribList.ResetPosition();

        for (int i = 0; i < m_baseAttList.Count; ++i)
        {
            m_baseAttList[i].SetData(null, string.Empty, string.Empty);
            m_baseAttList[i].gameObject.SetActive(false);
            m_baseAttList[i].transform.localPosition = v3;
        }
    }
    private UIAttribLineCell GetBaseCell()
    {
        UIAttribLineCell cell;
        // Uses the same pooling and layout as GetCell, drawing from m_baseAttList and the base
        // template.
        if (m_baseAttList.Count > nowIndex)
        {
            cell = m_baseAttList[nowIndex];
        }
        else
        {
            cell =
                NGUITools.AddChild(m_scBaseAttribList.gameObject, m_goBaseAttribCell).GetComponent<UIAttribLineCell>();
            cell.IsCompModel = true;
            m_baseAttList.Add(cell);
        }

        ++nowIndex;

        if (cell != null)
        {
            cell.IsCompModel = false;
            cell.transform.localPosition = new Vector3(xNow, yNow, 0);
            cell.gameObject.SetActive(true);
            yNow -= nHeight;
        }

        return cell;
    }
}
