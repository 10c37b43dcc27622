/*
 * Lists the items that can go into one equipment slot, optionally headed by a recommended item
 * type, in a recycled scroll list. UpdateSelect stores the slot and a reference item ID, clears
 * the selection and rebuilds m_dispDataList. InitScrollViewWrapInfo then rewinds the scroll view
 * and sets the wrap's index range, and the wrap calls OnInitializeItem to bind each pooled row to
 * its entry. Clicking an owned item marks it selected and dispatches
 * "strEquipChangeEquipmentListSelect"; clicking the recommendation entry opens an item tips panel
 * for its type instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleGrowUpPageEquipmentListPanel : MonoBehaviour
{
    /// <summary>
    /// Row spacing used both to lay out the pooled rows and to set up wrapping.
    /// </summary>
    private const int CELL_HEIGHT = 95;

    List<RoleGrowUpSubEquipListCell> m_itemList = new List<RoleGrowUpSubEquipListCell>();
    UIScrollView m_scEquipList = null;
    GameObject m_goEquipCell = null;
    ScrollViewWrapContent m_scWrap = null;
    ExButton m_btnClose = null;
    GameObject m_goNoItemsTip = null;

    long m_nowSelectItemID = 0;     // 当前选择装备ID
    int m_savePos = 0;              // 存储的位置
    /// <summary>
    /// Passed to GetFirstRecommendEquipByPos when choosing the recommendation entry.
    /// </summary>
    long m_saveItemID = 0;          // 推荐装备ID


    /// <summary>
    /// Entries the rows bind to, in display order; index 0 holds the recommendation placeholder
    /// when one exists.
    /// </summary>
    List<CItemUnitData> m_dispDataList = new List<CItemUnitData>();

    void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// Calls CreateUI itself, so it also works before Awake has run.
    /// </summary>
    public void UpdateSelect(int nPos, long nItemID = 0)
    {
        CreateUI();
        m_savePos = nPos;
        m_saveItemID = nItemID;
        m_nowSelectItemID = 0;
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        m_dispDataList.Clear();
        List<CItemUnitData> itemList = CData.item.GetEqumentBySpecificType(m_savePos, true);
        // Owned items for the slot are sorted before being added, so they follow the
        // recommendation entry in sorted order.
        itemList.Sort(CData.item.SortItemData);

        // 增加推荐装备列表
        int tempEquipID = CData.item.GetFirstRecommendEquipByPos(m_savePos, m_saveItemID);
        if (tempEquipID > 0)
        {
            // The placeholder sets only nItemTypeID; the click handler tells it apart from owned
            // items because its nItemID is not above zero.
            CItemUnitData tempData = new CItemUnitData();
            tempData.nItemTypeID = tempEquipID;
            m_dispDataList.Add(tempData);
        }

        for (int i = 0; i < itemList.Count; ++i)
        {
            // Null entries are skipped, so they take up no row.
            if (null == itemList[i])
            {
                continue;
            }
            m_dispDataList.Add(itemList[i]);
        }

        if (m_dispDataList.Count > 0)
        {
            m_goNoItemsTip.SetActive(false);
        }
        else
        {
            m_goNoItemsTip.SetActive(true);
        }
        InitScrollViewWrapInfo();
    }

    void CreateUI()
    {
        if (null == m_scEquipList)
        {
            m_scEquipList = this.transform.FindChild("ListObject/EQListScrollView").GetComponent<UIScrollView>();
        }

        if (null == m_goEquipCell)
        {
            m_goEquipCell = this.transform.FindChild("ListObject/ItemCell").gameObject;
            m_goEquipCell.SetActive(false);
        }

        if (null == m_scWrap)
        {
            // The pool of row cells is built only once, and each pooled row gets this panel's
            // click listener.
            m_scWrap = this.transform.FindChild("ListObject/EQListScrollView/GameObject").GetComponent<ScrollViewWrapContent>();
            m_scWrap.onInitializeItem = OnInitializeItem;
            m_itemList = m_scWrap.InitChilds<RoleGrowUpSubEquipListCell>(m_goEquipCell, 1, 12, 0, CELL_HEIGHT, false);
            for (int i = 0; i < m_itemList.Count; ++i)
            {
                UIEventListener.Get(m_itemList[i].gameObject.gameObject).onClick = OnEquipmentCellClickEvent;
            }
            m_scWrap.InitWrapInfo(CELL_HEIGHT);
        }

        if (null == m_btnClose)
        {
            m_btnClose = this.transform.FindChild("PanelTitle/btnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClickEvent));
        }

        if(null == m_goNoItemsTip)
        {
            m_goNoItemsTip = this.transform.FindChild("txtTips").gameObject;
            m_goNoItemsTip.SetActive(false);
        }
    }

    void OnEquipmentCellClickEvent(GameObject go)
    {
        // Owned items clear the select mark on every pooled row, mark the clicked one and report
        // the item ID and slot; the recommendation entry opens a tips panel for its type if the
        // type exists in config.
        RoleGrowUpSubEquipListCell tempCell = go.GetComponent<RoleGrowUpSubEquipListCell>();
        if (null != tempCell)
        {
            CItemUnitData tempData = tempCell.GetData();
            if (tempData != null)
            {
                if (tempData.nItemID > 0)
                {
                    m_nowSelectItemID = tempData.nItemID;
                    for (int i = 0; i < m_itemList.Count; ++i)
                    {
                        m_itemList[i].isSelect = false;
                    }

                    tempCell.isSelect = true;

                    EventDispatcher.GameWorld.DispatchEvent("strEquipChangeEquipmentListSelect", m_nowSelectItemID, m_savePos);
                }
                else
                {
                    int nItemTypeID = tempData.nItemTypeID;
                    CItemTypeUnitConfig tempItemData = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
                    if (null != tempItemData)
                    {
                        ItemTipsInfo tempInfo = new ItemTipsInfo(0, nItemTypeID, 0, -1, 0, 0, 0, 1);
                        CUIPanelContral.ShowItemInfoTipsPanel(tempInfo);
                    }
                }
            }
        }
    }

    // -------------------- Util辅助函数 --------------------
    void OnBtnCloseClickEvent()
    {
        EventDispatcher.GameWorld.DispatchEvent("strRoleInfoClearMaskScreen", gameObject);
    }

    void InitScrollViewWrapInfo()
    {
        // Destroying any SpringPanel stops a running scroll spring, which would otherwise move the
        // list away from the reset position set below.
        SpringPanel tempSP = m_scEquipList.GetComponent<SpringPanel>();
        if (tempSP != null)
        {
            UnityEngine.Object.Destroy(tempSP);
        }

        // Moves the scroll view and its clip offset back to zero so the list starts at the top.
        m_scEquipList.transform.localPosition = Vector3.zero;
        UIPanel tempPanel = m_scEquipList.GetComponent<UIPanel>();
        if (null != tempPanel)
        {
            tempPanel.clipOffset = Vector2.zero;
        }
        m_scWrap.minIndex = 0;
        // Row indices beyond the list are hidden later in OnInitializeItem.
        m_scWrap.maxIndex = m_dispDataList.Count;

        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Each pooled row holds one cell child named "0". A negative realIndex leaves the row active
    /// and untouched; otherwise the cell binds its entry, or the row is hidden when the index falls
    /// past the list, e.g. realIndex 5 with five entries.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            if(realIndex<0)
            {
                return;
            }
            int rechargeIndex = realIndex;
            for (int i = 0; i < 1; i++)
            {
                int index = rechargeIndex + i;

                Transform childItem = go.transform.FindChild("" + i);
                if (null != childItem)
                {
                    RoleGrowUpSubEquipListCell tempItem = childItem.GetComponent<RoleGrowUpSubEquipListCell>();
                    if (null != tempItem)
                    {
                        tempItem.gameObject.SetActive(true);
                        if (index < m_dispDataList.Count && index >= 0)
                        {
                            tempItem.gameObject.SetActive(true);
                            tempItem.SetData(m_dispDataList[index]);
                            // A row is marked selected only when its entry's nItemID equals the
                            // one chosen by the last click.
                            tempItem.isSelect = m_dispDataList[index].nItemID == m_nowSelectItemID;
                        }
                        else
                        {
                            tempItem.ClearDisplay();
                            tempItem.gameObject.SetActive(false);
                            if (i == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
}
