/*
 * Drives the middle grid of the bag screen. It reads the bag item list, sizes a wrapping scroll
 * view at four cells per row, and fills recycled rows on demand in OnInitializeItem. It keeps two
 * item IDs: the current selection and a neighbour to fall back on. When the selected item vanishes
 * after a sale or use, RefreshBag can then move the highlight without asking the server again.
 * Selection changes come in as "BagCenterChildChangeSelect" from the cells and go out as
 * "BagChangeRightInfo" with the chosen ID, which BagPanelRight listens for. InitBag resets
 * scrolling and seeds both IDs, so it runs before any refresh.
 */
using System.Collections.Generic;
using UnityEngine;

//背包界面，中间信息区
public class BagPanelCenter : MonoBehaviour
{
    /// <summary>
    /// Item count above which the number of rows is computed from the data. At or below it, the row
    /// range stays fixed.
    /// </summary>
    private const int LIMIT_SHOW_AMOUNT = 20;
    /// <summary>
    /// Cells per row. It is used both for row/item index math and for the cell child names "0" to
    /// "3" looked up in OnInitializeItem.
    /// </summary>
    private const int EVERY_ROW_AMOUNT = 4;
    private const int CHILD_INIT_POS_X = 0;
    private const int CHILD_INIT_POS_Y = 0;
    private const int ROW_SPACE = 107;
    private const int COL_SPACE = 120;
    private const int TOTAL_COMPONENT_AMOUNT = 36;
    /// <summary>
    /// Cell size handed to the wrap content in Awake.
    /// </summary>
    private const int CHILD_ITEM_SIZE = 100;

    private readonly Vector3 INIT_SCROLL_VIEW_POS = Vector3.zero;

    private UIScrollView m_scrollviewParent;
    private GameObject m_goItemCell;
    private ScrollViewWrapContent m_wrapBag;
    private List<CItemUnitData> m_listItem = new List<CItemUnitData>();
    private List<BagPanelCenterChild> m_listChilds = new List<BagPanelCenterChild>();

    /// <summary>
    /// Instance ID of the highlighted item. Zero means nothing is selected.
    /// </summary>
    private long m_nSelectItemID;
    /// <summary>
    /// Neighbour of the selection, kept ready so RefreshBag can promote it when the selected item
    /// disappears.
    /// </summary>
    private long m_nNextSelectItemID;

    void Awake()
    {
        m_scrollviewParent = transform.FindChild("GameObject/ScrollView").GetComponent<UIScrollView>();
        m_goItemCell = transform.FindChild("GameObject/ItemCell").gameObject;
        // The template cell is hidden so only the clones built from it by InitChilds appear in the
        // grid.
        m_goItemCell.SetActive(false);
        m_wrapBag = m_scrollviewParent.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        m_wrapBag.onInitializeItem = OnInitializeItem;
        // The returned cells are the list ChangeBagCenterChildSelect walks to move the highlight.
        // It only covers the rows currently instantiated.
        m_listChilds = m_wrapBag.InitChilds<BagPanelCenterChild>(m_goItemCell, 4, 12, ROW_SPACE, COL_SPACE, false);
        m_wrapBag.InitWrapInfo(CHILD_ITEM_SIZE, string.Empty);
       
        // The last four events all lead to RefreshBag. OnDestroy removes each handler with the
        // same delegate so no callback reaches a destroyed panel.
        EventDispatcher.GameWorld.Regist("BagCenterChildChangeSelect", ChangeBagCenterChildSelect);
        EventDispatcher.GameWorld.Regist("SellItemBatch", SellItemBatch);
        EventDispatcher.GameWorld.Regist("itemUseSuccess", UseItem);
        EventDispatcher.GameWorld.Regist("syncNewbieGuideChangeNameSuccess", UseItem);
        EventDispatcher.GameWorld.Regist("eventGuizhenRoleSuccess", UseItem);
        EventDispatcher.GameWorld.Regist("eventGuizhenWeaponSuccess", UseItem);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("BagCenterChildChangeSelect", ChangeBagCenterChildSelect);
        EventDispatcher.GameWorld.UnRegist("SellItemBatch", SellItemBatch);
        EventDispatcher.GameWorld.UnRegist("itemUseSuccess", UseItem);
        EventDispatcher.GameWorld.UnRegist("syncNewbieGuideChangeNameSuccess", UseItem);
        EventDispatcher.GameWorld.UnRegist("eventGuizhenRoleSuccess", UseItem);
        EventDispatcher.GameWorld.UnRegist("eventGuizhenWeaponSuccess", UseItem);
    }

    //初始化背包界面wrapContent信息
    private void InitWrapBagInfo()
    {
        // Sets the row range. Above the limit, rows are rounded up: 23 items gives 23 / 4 = 5,
        // plus 1 for the remainder, so maxIndex is 6. For small bags maxIndex is fixed at 4, and
        // OnInitializeItem shows the cells past the list end as empty.
        m_wrapBag.minIndex = 0;
        
        if (m_listItem.Count > LIMIT_SHOW_AMOUNT)
        {
            m_wrapBag.maxIndex = m_listItem.Count / EVERY_ROW_AMOUNT;
            if (m_listItem.Count % EVERY_ROW_AMOUNT != 0)
            {
                m_wrapBag.maxIndex++;
            }
        }
        else
        {
            m_wrapBag.maxIndex = EVERY_ROW_AMOUNT;
        }
        m_wrapBag.SortBasedOnScrollMovement();
    }

    //初始化背包信息
    public void InitBag()
    {
        // Resets the view to the top. Any spring left by RefreshBag is destroyed first so it can't
        // pull the view away again. Position and clipOffset are zeroed together so the clipping
        // matches the moved panel.
        CResManager.singleton.ClearUIResLoad();
        SpringPanel scroll = m_scrollviewParent.GetComponent<SpringPanel>();
        if (scroll != null)
        {
            GameObject.Destroy(scroll);
        }
        m_scrollviewParent.transform.localPosition = Vector3.zero;
        UIPanel targetPanel = m_scrollviewParent.GetComponent<UIPanel>();
        if (targetPanel != null)
        {
            targetPanel.clipOffset = Vector2.zero;
        }
        m_nSelectItemID = 0;
        m_nNextSelectItemID = 0;
        // Selection defaults to the first item and the fallback to the second. An empty bag leaves
        // both at 0.
        m_listItem = CData.item.GetBagItemList();
        if (m_listItem.Count != 0)
        {
            m_nSelectItemID = m_listItem[0].nItemID;
            if (m_listItem.Count > 1)
            {
                m_nNextSelectItemID = m_listItem[1].nItemID;
            }
        }
       
        // Rereads the list and recomputes the fallback before the wrap content uses m_listItem to
        // draw rows.
        UpdateNextSelectItem();
        InitWrapBagInfo();
        EventDispatcher.GameWorld.DispatchEvent("BagChangeRightInfo", m_nSelectItemID);
    }

    /// <summary>
    /// Rereads the bag into m_listItem, then picks the fallback. It prefers the item after the
    /// selection, else the one before. For A, B, C with C selected, the fallback is B. If the
    /// selected ID is not in the list, the old fallback is left unchanged.
    /// </summary>
    private void UpdateNextSelectItem()
    {
        m_listItem = CData.item.GetBagItemList();
        // With no selection, or at most one item, there is no neighbour to fall back on.
        if (m_nSelectItemID == 0 || m_listItem.Count <= 1)
        {
            m_nNextSelectItemID = 0;
            return;
        }

        for (int i = 0; i < m_listItem.Count; i++)
        {
            if (m_listItem[i].nItemID == m_nSelectItemID)
            {
                if (i + 1 < m_listItem.Count)
                {
                    m_nNextSelectItemID = m_listItem[i + 1].nItemID;
                }
                else if (i - 1 >= 0)
                {
                    m_nNextSelectItemID = m_listItem[i - 1].nItemID;
                }
                else
                {
                    m_nNextSelectItemID = 0;
                }
            }
        }
    }

    //刷新背包(删除物品时少调用服务器接口)
    private void RefreshBag()
    {
        // Checks against the server-side bag data whether the selected item still exists. If it is
        // gone (sold or fully used), the stored neighbour becomes the selection and a new
        // neighbour is computed from the updated list.
        bool bExist = false;
        List<CItemUnitData> listCItemUnitData = CData.item.GetBagItemList();
        for (int i = 0; i < listCItemUnitData.Count; i++)
        {
            if (listCItemUnitData[i].nItemID == m_nSelectItemID)
            {
                bExist = true;
                break;
            }
        }

        if (bExist == false)
        {
            m_nSelectItemID = m_nNextSelectItemID;
            UpdateNextSelectItem();
        }
        EventDispatcher.GameWorld.DispatchEvent("BagChangeRightInfo", m_nSelectItemID);
        // Redraws the visible rows from the refreshed list.
        m_wrapBag.SortBasedOnScrollMovement();

        // Springs the scroll view toward one unit below its current y, with strength 1, reusing an
        // existing SpringPanel if there is one.
        SpringPanel scroll = m_scrollviewParent.GetComponent<SpringPanel>();
        if (scroll == null)
        {
            scroll = m_scrollviewParent.gameObject.AddComponent<SpringPanel>();
        }

        scroll.target = new Vector3(0, m_scrollviewParent.transform.localPosition.y - 1, 0);
        scroll.strength = 1.0f;
        scroll.enabled = true;
    }

    /// <summary>
    /// Handles a cell click. Clicking the already selected item does nothing. Every instantiated
    /// cell is re-highlighted, and the right panel is told only if the clicked ID is found among
    /// them. A non-positive ID clears the highlights but keeps the stored selection.
    /// </summary>
    private object ChangeBagCenterChildSelect(params object[] objs)
    {
        long nItemID = EventDispatcher.GetParamValue<long>(0, objs);

        if (m_nSelectItemID != nItemID)
        {
            for (int i = 0; i < m_listChilds.Count; i++)
            {
                if (m_listChilds[i].GetItemID() == nItemID)
                {
                    m_listChilds[i].SetSelectStatus(true);
                    EventDispatcher.GameWorld.DispatchEvent("BagChangeRightInfo", m_listChilds[i].GetItemID());
                }
                else
                {
                    m_listChilds[i].SetSelectStatus(false);
                }
            }
            if (nItemID > 0)
            {
                m_nSelectItemID = nItemID;
            }
            UpdateNextSelectItem();
        }
        return null;
    }

    private object SellItemBatch(params object[] objs)
    {
        RefreshBag();
        return null;
    }

    private object UseItem(params object[] objs)
    {
        RefreshBag();
        return null;
    }

    //初始化每一行信息 realIndex行数
    public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);

            if (realIndex < 0)
            {
                return;
            }

            int start = realIndex * EVERY_ROW_AMOUNT;
            for (int i = start; i < start + EVERY_ROW_AMOUNT; i++)
            {
                BagPanelCenterChild childCell = go.transform.FindChild((i % EVERY_ROW_AMOUNT).ToString()).GetComponent<BagPanelCenterChild>();
                if (null != childCell)
                {
                    childCell.gameObject.SetActive(true);
                    childCell.ClearDisplay();
                    childCell.SetSelectStatus(false);
                    if (i < m_listItem.Count && i >= 0)
                    {
                        childCell.SetItemInfo(m_listItem[i].nItemTypeID, m_listItem[i].nAmount, m_listItem[i].nItemID);
                        // Re-highlights the selection when its row scrolls back into view.
                        if (childCell.GetItemID() == m_nSelectItemID)
			            {
				            childCell.SetSelectStatus(true);
			            }
                    }
                }
            }
        }
    }
}
