/*
 * Shows a scrollable list of the treasure items that fit one equipment slot of the selected role,
 * and lets the player select one or open the tips for an entry that has no item ID. UpdateSelect
 * stores the slot, group type and item ID, then UpdateDisplay queries the matching treasures,
 * sorts them and resets the wrap-content scroll view. The scroll view then calls OnInitializeItem
 * for each visible row to bind data. Clicking a cell either marks it selected and broadcasts its
 * item ID on the GameWorld dispatcher, or opens an item-type tip panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleGrowUpPageTreasureListPanel : MonoBehaviour
{
    /// <summary>
    /// Row height in pixels; it is used both to lay out the pooled cells and as the wrap spacing,
    /// so the two stay in step.
    /// </summary>
    private const int CELL_HEIGHT = 95;

    private UIScrollView m_scEquipList;
    private GameObject m_goEquipCell;
    private ScrollViewWrapContent m_scWrap;
    private UILabel m_labelTreasureClass;
    private ExButton m_btnClose;
    private GameObject m_goNoItemsTip;
    /// <summary>
    /// Pooled row cells built once in CreateUI; the wrap content recycles these cells rather than
    /// creating one per item.
    /// </summary>
    private List<RoleGrowUpSubTreasureItemCell> m_itemList = new List<RoleGrowUpSubTreasureItemCell>();
    /// <summary>
    /// Sorted data behind the list; OnInitializeItem indexes it by the scroll view's real row
    /// index.
    /// </summary>
    private List<CItemUnitData> m_dispDataList = new List<CItemUnitData>();
    /// <summary>
    /// ID of the highlighted item, or 0 for none; OnInitializeItem compares it against each row so
    /// the highlight survives recycling.
    /// </summary>
    private long m_nowSelectItemID;
    private int m_savePos = 0;
    private int m_saveGroupType = 0;
    private long m_saveItemID = 0;

    void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// CreateUI runs first so this works even if it is called before Awake. The stored values drive
    /// every later UpdateDisplay.
    /// </summary>
    public void UpdateSelect(int nPos, int nGroupType, long nItemID = 0)
    {
        CreateUI();
        m_savePos = nPos;
        m_saveItemID = nItemID;
        m_saveGroupType = nGroupType;
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        string strName = CStringUtils.GetTreasureGroupName(m_saveGroupType);

        m_labelTreasureClass.text = CConfig.CString.FormatStr("treasure_equip_title",
                                                                   strName);

        int equipClass = (int)(Enum_ItemClass.EIC_Treasure);
        // Treasure types the selected role may equip in the stored slot; they filter the group
        // query below.
        List<int> treasureTypes = CData.item.GetRoleTreasureTypeList(CGlobalData.nowSelectRoleID, m_savePos);
        // Clears the selection because the list contents are replaced.
        m_nowSelectItemID = 0;
        m_dispDataList = CData.item.GetTreasuresByGroup(equipClass, m_saveGroupType, treasureTypes);

        // Sorts with SortByItems, so the highest quality comes first and ties are broken by
        // ascending item ID.
        m_dispDataList.Sort(SortByItems);

        if (m_dispDataList.Count > 0)
        {
            m_goNoItemsTip.SetActive(false);
        }
        else
        {
            m_goNoItemsTip.SetActive(true);
        }

        // Must run after m_dispDataList is replaced, because the wrap range is taken from its
        // count.
        InitScrollViewWrapInfo();
    }

    /// <summary>
    /// Comparison with non-null entries before null, then quality descending, then item ID
    /// ascending. For example, qualities 5 and 3 give -1, so quality 5 is listed first; with equal
    /// quality, IDs 7 and 10 give -1, so 7 comes first.
    /// </summary>
    private int SortByItems(CItemUnitData itemData1, CItemUnitData itemData2)
    {
        if (itemData1 != null && itemData2 == null)
        {
            return -1;
        }
        if (itemData1 == null && itemData2 != null)
        {
            return 1;
        }
        if (itemData1.nQuality > itemData2.nQuality)
        {
            return -1;
        }
        if (itemData1.nQuality < itemData2.nQuality)
        {
            return 1;
        }
        if (itemData1.nItemID < itemData2.nItemID)
        {
            return -1;
        }
        if (itemData1.nItemID > itemData2.nItemID)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Looks up each child once and caches it; each guard makes repeat calls from Awake and
    /// UpdateSelect cheap and prevents handlers being added twice.
    /// </summary>
    private void CreateUI()
    {
        if (m_scEquipList == null)
        {
            m_scEquipList = transform.FindChild("ListObject/EQListScrollView").GetComponent<UIScrollView>();
        }
        if (m_goEquipCell == null)
        {
            m_goEquipCell = transform.FindChild("ListObject/ItemCell").gameObject;
            m_goEquipCell.SetActive(false);
        }
        if (m_labelTreasureClass == null)
        {
            m_labelTreasureClass = transform.FindChild("txtTypeList").GetComponent<UILabel>();
            m_labelTreasureClass.text = string.Empty;
        }
        if (m_scWrap == null)
        {
            m_scWrap = transform.FindChild("ListObject/EQListScrollView/GameObject").GetComponent<ScrollViewWrapContent>();
            m_scWrap.onInitializeItem = OnInitializeItem;
            // Clones the hidden template into the pooled cells and gives each one the same click
            // handler; the wrap calls OnInitializeItem to fill them.
            m_itemList = m_scWrap.InitChilds<RoleGrowUpSubTreasureItemCell>(m_goEquipCell, 1, 12, 0, CELL_HEIGHT);
            for (int i = 0; i < m_itemList.Count; i++)
            {
                UIEventListener.Get(m_itemList[i].gameObject).onClick = OnTreasureCellClickEvent;
            }
            m_scWrap.InitWrapInfo(CELL_HEIGHT, string.Empty);
        }
        if (m_btnClose == null)
        {
            m_btnClose = transform.FindChild("PanelTitle/btnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClickEvent));
        }

        if (m_goNoItemsTip == null)
        {
            m_goNoItemsTip = transform.FindChild("txtTips").gameObject;
            m_goNoItemsTip.SetActive(false);
        }
    }

    /// <summary>
    /// Cells with an item ID above 0 are owned items: all pooled cells are deselected before the
    /// clicked one is marked. Any other cell falls back to its treasure type ID and shows a tip for
    /// that type if the config exists.
    /// </summary>
    private void OnTreasureCellClickEvent(GameObject go)
    {
        RoleGrowUpSubTreasureItemCell cell = go.GetComponent<RoleGrowUpSubTreasureItemCell>();
        if (cell != null)
        {
            long nItemID = cell.GetData();
            if (nItemID > 0)
            {
                m_nowSelectItemID = nItemID;
                for (int i = 0; i < m_itemList.Count; i++)
                {
                    m_itemList[i].isSelect = false;
                }
                cell.isSelect = true;
                EventDispatcher.GameWorld.DispatchEvent("strChangeTreasureListSelectItem", m_nowSelectItemID);
            }
            else
            {
                int nTypeID = cell.GetTreasureTypeID();
                CItemTypeUnitConfig config = CConfig.ItemType.GetItemTypeByID(nTypeID);
                if (config != null)
                {
                    CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0,
                                                                           nTypeID,
                                                                           0,
                                                                           -1,
                                                                           0,
                                                                           0,
                                                                           0, 
                                                                           1));
                }
            }
        }
    }

    private void OnBtnCloseClickEvent()
    {
        EventDispatcher.GameWorld.DispatchEvent("strRoleInfoClearMaskScreen", gameObject);
    }

    /// <summary>
    /// Removing any SpringPanel stops an in-progress scroll animation. Zeroing the position and
    /// clip offset then puts the new list back at the top.
    /// </summary>
    private void InitScrollViewWrapInfo()
    {
        SpringPanel panel = m_scEquipList.GetComponent<SpringPanel>();
        if (panel != null)
        {
            Destroy(panel);
        }
        m_scEquipList.transform.localPosition = Vector3.zero;
        UIPanel parent = m_scEquipList.GetComponent<UIPanel>();
        if (parent != null)
        {
            parent.clipOffset = Vector2.zero;
        }

        int dataCount = m_dispDataList.Count;
        m_scWrap.minIndex = 0;
        // The range is [0, count]; rows whose index reaches the count are hidden in
        // OnInitializeItem. For example, 3 items means index 3 is hidden.
        m_scWrap.maxIndex = dataCount;
        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Wrap callback that binds a pooled row to the data at realIndex. A negative realIndex leaves
    /// the row active but unbound.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null == go)
        {
            return;
        }

        go.SetActive(true);

        if (realIndex < 0)
        {
            return;
        }

        int nIndex = realIndex;
        // Runs once: each row holds a single cell under the child named "0".
        for (int n = 0; n < 1; n++)
        {
            int index = nIndex + n;
            Transform tf = go.transform.FindChild("0");
            if (tf != null)
            {
                RoleGrowUpSubTreasureItemCell cell = tf.GetComponent<RoleGrowUpSubTreasureItemCell>();
                if (null != cell)
                {
                    cell.gameObject.SetActive(true);
                    if (index < m_dispDataList.Count && index >= 0)
                    {
                        cell.gameObject.SetActive(true);
                        cell.SetData(m_dispDataList[index]);
                        // Restores the highlight when a recycled row shows the selected item
                        // again.
                        cell.isSelect = m_dispDataList[index].nItemID == m_nowSelectItemID;
                    }
                    else
                    {
                        cell.ClearDisplay();
                        cell.gameObject.SetActive(false);

                        // When the row's only cell has no data, the whole row is hidden so no
                        // empty slot shows past the end of the list.
                        if (n == 0)
                        {
                            go.SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
