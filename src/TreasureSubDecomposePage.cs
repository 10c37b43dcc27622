/*
 * Drives a decompose panel in which the player picks up to six treasures from a scrolling list and
 * breaks them down in one batch request. The selection lives in the fixed array m_disSelect, where
 * 0 marks an empty slot. Slot clicks and item IDs arriving through the
 * strTreasureDeCompositeSelect event both go through CheckSelectByID. That method toggles the ID,
 * then repaints the slot icons and the pooled list rows. Show clears the selection, reloads and
 * sorts the treasure list, and resets the scroll view. The decompose button asks for confirmation
 * only when a chosen item has quality 7 or more.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TreasureSubDecomposePage : MonoBehaviour
{

    /// <summary>
    /// Row cells built once by the wrap content in CreateUI; UpdateTreasureListSelect walks these
    /// to repaint selection state without rebuilding rows.
    /// </summary>
    private List<TreasureDeComposeListCell> m_lstCells = new List<TreasureDeComposeListCell>();

    /// <summary>
    /// The six slot widgets ItemCell_1 to ItemCell_6 in order, so entry i shows m_disSelect[i]; its
    /// count is the selection limit that CheckSelectByID and fast select compare against.
    /// </summary>
    private List<UITreasureItemObject> m_lstSelectItems = new List<UITreasureItemObject>();



    /// <summary>
    /// Treasures shown in the list, sorted by SortTreasure; OnInitializeItem uses a row's realIndex
    /// directly as an index into it.
    /// </summary>
    private List<CItemUnitData> m_lstDisplay = new List<CItemUnitData>();

    /// <summary>
    /// 选中的宝物
    /// </summary>
    private long[] m_disSelect = new long[6];

    /// <summary>
    /// 宝物列表
    /// </summary>
    private UIScrollView m_scTreasureList;
    /// <summary>
    /// 宝物列表Cell预设物体
    /// </summary>
    private GameObject m_goTreasureCell;
    /// <summary>
    /// Set up once in CreateUI; its minIndex and maxIndex bound the realIndex values handed to
    /// OnInitializeItem.
    /// </summary>
    private ScrollViewWrapContent m_scWrap = null;
    /// <summary>
    /// CELL高度
    /// </summary>
    private const int CELL_HEIGHT = 110;

    /// <summary>
    /// 分解按钮
    /// </summary>
    private ExButton m_btnDecompose;

    /// <summary>
    /// 快速选择按钮
    /// </summary>
    private ExButton m_btnFaseSelect;

    #region 初始化
    //播放一次Awake，则播放一次OnDestroy
    private void Awake()
    {
        // The UI is built before subscribing, so the event handler finds the slot widgets already
        // collected.
        CreateUI();
        // Paired with the UnRegist in OnDestroy; parameter 0 of the event is the item ID to
        // toggle.
        EventDispatcher.GameWorld.Regist("strTreasureDeCompositeSelect", OnSelectTreasureEvent);
    }
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strTreasureDeCompositeSelect", OnSelectTreasureEvent);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Every slot is reset to 0 (empty), so each opening starts with nothing chosen;
        // UpdateDisplay then blanks the slot icons.
        for (int i = 0; i < m_disSelect.Length; i++)
        {
            m_disSelect[i] = 0;
        }
        UpdateDisplay();
    }

    public void Hidden()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Each block is guarded by a null or empty check, so repeated calls from Awake and every
    /// UpdateDisplay look up children and attach handlers only the first time.
    /// </summary>
    private void CreateUI()
    {
        if (m_scTreasureList == null)
        {
            m_scTreasureList = this.transform.FindChild("FullTreasureList/TreasureList/Scroll View").GetComponent<UIScrollView>();
        }
        if (m_goTreasureCell == null)
        {
            m_goTreasureCell = this.transform.FindChild("FullTreasureList/TreasureList/Scroll View/TreasureCell").gameObject;
            // The template cell stays hidden; the visible rows are built from it by InitChilds.
            m_goTreasureCell.SetActive(false);
        }
        if (m_scWrap == null)
        {
            m_scWrap = this.transform.FindChild("FullTreasureList/TreasureList/Scroll View/GameObject").GetComponent<ScrollViewWrapContent>();
            m_scWrap.onInitializeItem = OnInitializeItem;
            // Builds the row pool from the template with CELL_HEIGHT spacing; the returned cells
            // are the ones UpdateTreasureListSelect repaints.
            m_lstCells = m_scWrap.InitChilds<TreasureDeComposeListCell>(m_goTreasureCell, 1, 15, 0, CELL_HEIGHT, false);
            m_scWrap.InitWrapInfo(CELL_HEIGHT, string.Empty);
        }

        if (m_lstSelectItems.Count == 0)
        {
            // Slots are looked up as ItemCell_1 to ItemCell_6, so list index i-1 lines up with
            // m_disSelect[i-1].
            for (int i = 1; i <= 6; i++)
            {
                string path = "SelectTreasures/ItemsSelect/ItemCell_" + i;
                var item = this.transform.FindChild(path).GetComponent<UITreasureItemObject>();
                UIEventListener.Get(item.gameObject).onClick = OnClickSelectTreasureEvent;
                item.ClearDisplay();
                m_lstSelectItems.Add(item);
            }
        }
        if (m_btnDecompose == null)
        {
            m_btnDecompose = this.transform.FindChild("SelectTreasures/BtnDecompose").GetComponent<ExButton>();
            m_btnDecompose.onClick.Add(new EventDelegate(OnBtnDecomposeClick));
        }
        if (m_btnFaseSelect == null)
        {
            m_btnFaseSelect = this.transform.FindChild("SelectTreasures/BtnFastAdd").GetComponent<ExButton>();
            m_btnFaseSelect.onClick.Add(new EventDelegate(OnBtnFaseSelectClick));
        }
    }

    /// <summary>
    /// A filled slot holds an ID already in m_disSelect, so CheckSelectByID toggles it off; a slot
    /// with no ID (0 or less) is ignored.
    /// </summary>
    private void OnClickSelectTreasureEvent(GameObject go)
    {
        var temp = go.GetComponent<UITreasureItemObject>();
        if (temp != null)
        {
            var itemID = temp.GetItemID();
            if (itemID > 0)
            {
                CheckSelectByID(temp.GetItemID());
            }
        }
    }

    /// <summary>
    /// With a selection it starts the send path with the warning enabled; otherwise it picks a tip
    /// based on whether any treasures exist at all.
    /// </summary>
    private void OnBtnDecomposeClick()
    {
        var arrMatelids = GetSelectMaterls();
        if (arrMatelids.Count > 0)
        {
            CheckMsgSend(true);
        }
        else
        {
            var all = CData.item.GetAllTreasures(true);
            if (all.Count > 0)///所有的宝物里有普通的
            {
                CUIPanelContral.ShowTipByKey("tips_treasure_decompose_no_select");
            }
            else///没有普通的
            {
                CUIPanelContral.ShowTipByKey("tips_treasure_decompose_no_items");
            }

        }
    }

    /// <summary>
    /// 分解提示
    /// </summary>
    /// <param name="isShowTip"></param>
    private void CheckMsgSend(bool isShowTip)
    {
        // One selected item of quality 7 or above is enough to require confirmation, so the scan
        // stops at the first hit.
        var arrItems = GetSelectMaterls();
        bool mark = false;
        for (int i = 0; i < arrItems.Count; i++)
        {
            var temp = CData.item.GetItemByID(arrItems[i]);
            if (temp != null && temp.nQuality >= 7)
            {
                mark = true;
                break;
            }
        }

        // With isShowTip true and a high-quality item selected, only the dialog is shown, and OK
        // re-enters through SendDisassemblyMessage with false. For example, items of quality 5 and
        // 8 show the dialog, while two of quality 5 are sent at once.
        if (isShowTip && mark)
        {
            var title = CConfig.CString.GetStr("comm_prompt");
            var content = CConfig.CString.GetStr("tips_treasure_disassembly_warring");
            CUIPanelContral.ShowConfirmDialogWithOKCancel(title, content, SendDisassemblyMessage, null);
        }
        else
        {
            // Each selected ID maps to a count of 1 in the batch request.
            Dictionary<long, int> dic = new Dictionary<long, int>();
            for (int i = 0; i < arrItems.Count; i++)
            {
                dic.Add(arrItems[i], 1);
            }
            //统一通知
            CData.item.BatchDisassemblyItem(dic);
        }
    }


    /// <summary>
    /// OK callback of the confirmation dialog; passing false skips the quality warning so the
    /// request is sent.
    /// </summary>
    private void SendDisassemblyMessage()
    {
        CheckMsgSend(false);
    }



    /// <summary>
    /// 快速选择
    /// </summary>
    private void OnBtnFaseSelectClick()
    {
        // This refreshes m_lstDisplay while the scroll view still indexes it, so it is sorted the
        // same way as in UpdateDisplay to keep rows matching their items.
        m_lstDisplay = CData.item.GetAllTreasures(true);
        m_lstDisplay.Sort(SortTreasure);
        if (m_lstDisplay.Count > 0)
        {
            // Walks the sorted list in order, so free slots fill with the first entries: unwashed
            // treasures of lowest quality, star and strengthen level. Existing selections are
            // kept, already selected IDs are skipped, and the loop stops once the selected count
            // reaches the slot count.
            for (int i = 0; i < m_lstDisplay.Count; i++)
            {
                if (GetSelectMaterls().Count < m_lstSelectItems.Count)
                {
                    if (!CheckSelectFlag(m_lstDisplay[i].nItemID))
                    {
                        AddSelectItem(m_lstDisplay[i].nItemID);
                    }
                }
                else
                {
                    break;
                }
            }
            // Repaints both the slots and the visible rows, since the rows now need new selected
            // and mask flags.
            UpdateSelectIcon();
            UpdateTreasureListSelect();
        }
        else
        {
            CUIPanelContral.ShowTipByKey("tips_treasure_decompose_no_items");
        }
    }

    /// <summary>
    /// 添加选中物品
    /// </summary>
    /// <param name="nItemID"></param>
    private void AddSelectItem(long nItemID)
    {
        // Puts the ID into the first empty slot; with all six taken it does nothing, so callers
        // check the count beforehand.
        for (int i = 0; i < m_disSelect.Length; i++)
        {
            if (m_disSelect[i] == 0)
            {
                m_disSelect[i] = nItemID;
                break;
            }
        }
    }


    /// <summary>
    /// 刷新Icon显示
    /// </summary>
    private void UpdateSelectIcon()
    {
        // Slot i shows m_disSelect[i]; any ID for which GetItemByID finds no item, empty slots
        // included, is set to 0 here, which also drops it from the selection.
        for (int i = 0; i < m_lstSelectItems.Count; i++)
        {
            if (i < m_disSelect.Length)
            {
                var temp = CData.item.GetItemByID(m_disSelect[i]);
                if (temp != null)
                {
                    m_lstSelectItems[i].SetData(temp.nItemTypeID, temp.nItemID, false);
                }
                else
                {
                    m_disSelect[i] = 0;
                    m_lstSelectItems[i].ClearDisplay();
                }
            }
            else
            {
                m_lstSelectItems[i].ClearDisplay();
            }
        }
    }
    #endregion


    #region ScrollView

    /// <summary>
    /// 刷新显示
    /// </summary>
    private void UpdateDisplay()
    {
        // Ensures the UI exists, blanks the slot icons, reloads and sorts the treasures, then
        // resets the scroll view for the new row count.
        CreateUI();
        for (int i = 0; i < m_lstSelectItems.Count; i++)
        {
            m_lstSelectItems[i].ClearDisplay();
        }
        m_lstDisplay = CData.item.GetAllTreasures(true);
        m_lstDisplay.Sort(SortTreasure);
        InitScrollViewWrapInfo();
    }

    //排序
    int SortTreasure(CItemUnitData itemData1, CItemUnitData itemData2)
    {
        // Treasures without wash attributes come before washed ones, then ascending by the type
        // config's nQuery, star, strengthen level and item ID. For example, two unwashed items
        // with equal nQuery and stars 2 and 3 put the 2-star first, and a washed 1-star goes after
        // both.
        if (itemData1 != null && itemData2 != null)
        {
            CItemTypeUnitConfig itemCfg1 = CConfig.ItemType.GetItemTypeByID(itemData1.nItemTypeID);
            CItemTypeUnitConfig itemCfg2 = CConfig.ItemType.GetItemTypeByID(itemData2.nItemTypeID);
            var washAttri1 = itemData1.GetWashAttribs(-1);
            var washAttri2 = itemData2.GetWashAttribs(-1);
            ///洗练的放到后面来
            if (washAttri1.Length > 0 && washAttri2.Length == 0)
            {
                return 1;
            }
            if (washAttri1.Length == 0 && washAttri2.Length > 0)
            {
                return -1;
            }
            //根据 品阶 星级 强化等级 ID 进行排序
            if (itemCfg1.nQuery < itemCfg2.nQuery)
            {
                return -1;
            }
            else if (itemCfg1.nQuery > itemCfg2.nQuery)
            {
                return 1;
            }
            else
            {
                if (itemData1.nStar < itemData2.nStar)
                {
                    return -1;
                }
                else if (itemData1.nStar > itemData2.nStar)
                {
                    return 1;
                }
                else
                {
                    if (itemData1.nStrengthLev < itemData2.nStrengthLev)
                    {
                        return -1;
                    }
                    else if (itemData1.nStrengthLev > itemData2.nStrengthLev)
                    {
                        return 1;
                    }
                    else
                    {
                        if (itemData1.nItemID < itemData2.nItemID)
                        {
                            return -1;
                        }
                        else if (itemData1.nItemID > itemData2.nItemID)
                        {
                            return 1;
                        }
                    }
                }
            }
        }
        // A null argument, or every key being equal, gives 0.
        return 0;
    }



    /// <summary>
    /// 构建ScrollView数据
    /// </summary>
    private void InitScrollViewWrapInfo()
    {
        //重置WRAP信息
        SpringPanel temp = m_scTreasureList.GetComponent<SpringPanel>();//停止滚动
        // Removing the SpringPanel stops any running scroll motion so it cannot undo the position
        // reset below.
        if (temp != null)
        {
            Destroy(temp);
        }
        // Position and clip offset are zeroed together so the list is shown from its first row.
        m_scTreasureList.transform.localPosition = Vector3.zero;
        UIPanel panel = m_scTreasureList.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }
        m_scWrap.minIndex = 0;
        // The index range is set to the new list length before SortBasedOnScrollMovement lays the
        // rows out again.
        m_scWrap.maxIndex = m_lstDisplay.Count;
        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Item初始化回调
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            // A negative realIndex leaves the row active but unfilled.
            if (realIndex < 0)
            {
                return;
            }
            int tempIndex = realIndex;
            // The loop runs once: each row holds one treasure, found as the child named "0".
            for (int i = 0; i < 1; i++)//每行data个数显示对应个数的cell
            {
                int index = tempIndex + i;

                Transform tf = go.transform.FindChild(System.Convert.ToString(0));
                if (tf != null)
                {
                    TreasureDeComposeListCell cell = tf.GetComponent<TreasureDeComposeListCell>();
                    if (null != cell)
                    {
                        cell.gameObject.SetActive(true);
                        // An index outside the list clears and hides both the cell and its row.
                        if (index < m_lstDisplay.Count && index >= 0)
                        {
                            //刷新数据
                            var item = m_lstDisplay[index];
                            long itemID = item.nItemID;
                            bool isSelected = CheckSelectFlag(itemID);

                            cell.gameObject.SetActive(true);
                            cell.data = itemID;
                            // The divider shows on every row but the last; with 5 items, rows 0 to
                            // 3 show it and row 4 does not.
                            cell.showLine = index < m_lstDisplay.Count - 1;
                            cell.isSelected = isSelected;
                            // An unselected cell is masked only when all six slots are full.
                            cell.isMaskModel = isSelected ? false : CheckMaskModel(itemID);
                        }
                        else
                        {
                            cell.ClearDisplay();
                            cell.gameObject.SetActive(false);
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

    /// <summary>
    /// 检测是否选中
    /// </summary>
    /// <param name="nItemID"></param>
    private bool CheckSelectFlag(long nItemID)
    {
        // Linear scan of the six slots; an argument of 0 matches any empty slot, so callers pass
        // real item IDs.
        for (int i = 0; i < m_disSelect.Length; i++)
        {
            if (m_disSelect[i] == nItemID)
            {
                return true;
            }
        }
        return false;
    }



    private bool CheckMaskModel(long nItemID)
    {
        // True when six IDs are selected and this one is not among them, meaning it cannot be
        // added.
        if (GetSelectMaterls().Count >= 6 && !CheckSelectFlag(nItemID))
        {
            return true;
        }
        return false;
    }





    /// <summary>
    /// 获取选中物品
    /// </summary>
    /// <returns></returns>
    private List<long> GetSelectMaterls()
    {
        // Returns the non-zero slot IDs in slot order as a new list, so its Count is the current
        // number selected.
        List<long> arrItems = new List<long>();
        for (int i = 0; i < m_disSelect.Length; i++)
        {
            if (m_disSelect[i] > 0)
            {
                arrItems.Add(m_disSelect[i]);
            }
        }
        return arrItems;
    }


    private object OnSelectTreasureEvent(params object[] objs)
    {
        // Reads the item ID from parameter 0 and toggles it; the handler's return value is always
        // null.
        long nItemID = EventDispatcher.GetParamValue<long>(0, objs);

        CheckSelectByID(nItemID);

        return null;
    }

    private void CheckSelectByID(long nItemID)
    {
        // An ID with no item is ignored completely, without a repaint.
        var temp = CData.item.GetItemByID(nItemID);
        if (temp != null)
        {
            bool isMask = false;
            // An ID already in a slot is cleared from it (deselect). The gap stays in place, and
            // later additions fill the first empty slot.
            for (int i = 0; i < m_disSelect.Length; i++)
            {
                if (m_disSelect[i] == nItemID)
                {
                    m_disSelect[i] = 0;
                    isMask = true;
                    break;
                }
            }

            if (!isMask)
            {
                // Adding while every slot is full returns early without repainting.
                if (GetSelectMaterls().Count >= m_lstSelectItems.Count)
                {
                    return;
                }
                for (int i = 0; i < m_disSelect.Length; i++)
                {
                    if (m_disSelect[i] == 0)
                    {
                        m_disSelect[i] = nItemID;
                        isMask = true;
                        break;
                    }
                }
            }

            UpdateSelectIcon();
            UpdateTreasureListSelect();
        }
    }

    /// <summary>
    /// 刷新选中宝物
    /// </summary>
    private void UpdateTreasureListSelect()
    {
        // Only the selected and mask flags of the pooled rows change; a row whose data is 0 or
        // less gets neither flag.
        for (int i = 0; i < m_lstCells.Count; i++)
        {
            if (m_lstCells[i].data > 0)
            {
                if (CheckSelectFlag(m_lstCells[i].data))
                {
                    m_lstCells[i].isSelected = true;
                    m_lstCells[i].isMaskModel = false;
                }
                else
                {
                    m_lstCells[i].isSelected = false;
                    m_lstCells[i].isMaskModel = CheckMaskModel(m_lstCells[i].data);
                }
            }
            else
            {
                m_lstCells[i].isSelected = false;
                m_lstCells[i].isMaskModel = false;
            }
        }
    }


    #endregion


}
