/*
 * Builds the item picker on the first UpdateUI. It gathers equipment, then bag items, clones the
 * template icon for up to 30 of them in rows of 6, and sets the WrapViewContent to one row per 6
 * items. Clicking an icon looks up the item by ID and dispatches it as strChatPanelSelectItem. The
 * wrap callback rebinds recycled cells to the item at their computed index.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class ChatPanelSubItem : MonoBehaviour
{
    private UIScrollView m_scrollView;

    private ItemIconObject m_itemIcon;

    private WrapViewContent m_wrap;

    private bool isUpdate = false;

    private Vector3 pos = Vector3.zero;

    private List<CItemUnitData> itemDataList = new List<CItemUnitData>();

    void Awake()
    {
        m_scrollView = transform.FindChild("ItemList").GetComponent<UIScrollView>();
        m_itemIcon = m_scrollView.transform.FindChild("ItemIcon").GetComponent<ItemIconObject>();
        pos = m_itemIcon.transform.localPosition;

        m_wrap = transform.FindChild("ItemList/Wrap").GetComponent<WrapViewContent>();
    }

    public void UpdateUI()
    {
        // The list is built once; later calls return here and do not pick up changes to equipment
        // or bag.
        if (isUpdate) return;
        isUpdate = true;

        itemDataList = CData.item.GetAllEquipment();
        itemDataList.AddRange(CData.item.GetBagItemList());


        int nMaxCount = itemDataList.Count > 30 ? 30 : itemDataList.Count;
        for (int i = 0; i < nMaxCount; i++)
        {
            ItemIconObject obj = NGUITools.AddChild(m_wrap.gameObject, m_itemIcon.gameObject).GetComponent<ItemIconObject>();
            obj.SetData(itemDataList[i].nItemTypeID, itemDataList[i].nItemID);
            // For i = 8 the icon goes to column 2, row 1, at pos.x + 180 and pos.y - 80.
            obj.transform.localPosition = new Vector3(pos.x + (i % 6) * 90, pos.y - (i / 6) * 80);
            obj.transform.localScale = m_itemIcon.transform.localScale;
            obj.autoShowTips = false;
            obj.gameObject.name = i.ToString();
            UIEventListener.Get(obj.gameObject).onClick = this.OnItem;
        }
        m_itemIcon.gameObject.SetActive(false);

        m_wrap.itemSize = 80;
        // Row count rounds up, so 13 items give 13 / 6 + 1 = 3 rows.
        if (itemDataList.Count % 6 == 0)
        {
            m_wrap.dataCount = itemDataList.Count / 6;
        }
        else
        {
            m_wrap.dataCount = (itemDataList.Count / 6) + 1;
        }

        m_wrap.onInitializeItem = this.UpdateItem;
    }

    private void OnItem(GameObject go)
    {
        ItemIconObject item = go.GetComponent<ItemIconObject>();
        CItemUnitData unit = CData.item.GetItemByID(item.itemID);

        // When the lookup returns null, nothing is dispatched.
        if (unit != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("strChatPanelSelectItem", new object[] { unit });
        }
    }

    private void UpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        ItemIconObject item = go.GetComponent<ItemIconObject>();
        if (item == null) return;

        // This maps a cell to an item with 6 per row. For example, wrapIndex 7 with realIndex 2
        // gives 7 % 6 + 12 = 13.
        int nIndex = wrapIndex % 6 + realIndex * 6;
        go.gameObject.name = nIndex.ToString();
        // An index past the data hides the cell; a negative index leaves it as it was.
        if (nIndex < itemDataList.Count && nIndex > -1)
        {
            Utils.SetActiveSafety(go, true);
            item.SetData(itemDataList[nIndex].nItemTypeID, itemDataList[nIndex].nItemID);
        }
        else
        {
            if (nIndex >= itemDataList.Count)
            {
                go.SetActive(false);
            }
        }
    }
}
