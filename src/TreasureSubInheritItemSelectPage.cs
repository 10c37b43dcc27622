/*
 * Lists the player's treasures as candidates for one slot of an inheritance and reports the chosen
 * one back. Show fixes the open mode (1 picks the base item, 2 picks the next item) and both
 * current IDs. It then clicks the rank-0 filter button, which builds m_lstDisplay through
 * GetDisplayList and rewinds the wrap scroll view. OnInitializeItem fills pooled rows of three
 * cells from that list. A cell click goes through UpdateSelectItem, which moves m_nNowSelectItemID
 * and the detail panel, and OK dispatches strTreasureInheritChangeSelect with the mode and that
 * ID, then hides.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TreasureSubInheritItemSelectPage : MonoBehaviour
{
    /// <summary>
    /// Pooled cells created once by InitChilds in CreateUI and reused for every list, so their
    /// highlight is refreshed in UpdateSelectItem rather than rebuilt.
    /// </summary>
    List<TreasureInheritSelectItemCell> m_itemList = new List<TreasureInheritSelectItemCell>();
    /// <summary>
    /// Ten rank filter buttons whose data is their index 0 to 9, filled once in CreateUI.
    /// </summary>
    List<TreasureTypeSelectButton> m_lstButtons = new List<TreasureTypeSelectButton>();

    UILabel m_labelPanelTopTitle;

    UIScrollView m_scTreasureList;
    GameObject m_goTreasureCell;
    ScrollViewWrapContent m_scWrap;

    /// <summary>
    /// Currently highlighted filter button; GetDisplayList reads its data as the rank, so it must
    /// be set before that call.
    /// </summary>
    TreasureTypeSelectButton m_btnSelect;

    UILabel m_labelSelectModel;
    UITreasureItemObject m_treasureSelect;
    UILabel m_labelSelectTreasureName;
    UILabel m_labelSelectTreasureQuality;
    UILabel m_labelSelectTreasureWashTimes;
    UILabel m_labelListNoneTip;

    UILabel m_labelModelTip;
    ExButton m_btnOK;

    ExButton m_btnClose;

    /// <summary>
    /// Guards CreateUI, which both Awake and Show may call, so paths are resolved and handlers
    /// attached only once.
    /// </summary>
    bool m_bCreateUI = false;
    /// <summary>
    /// 1 or 2 as passed to Show; it picks the labels, the filter rules, which item is excluded, the
    /// sort direction and the mode sent back on OK. ClearScreen does not reset it.
    /// </summary>
    int m_nOpenModel = 0;
    long m_nSaveBaseItemID = 0;
    long m_nSaveNextItemID = 0;

    /// <summary>
    /// Item currently shown in the detail panel; 0 means none, and OK does nothing while it is not
    /// positive.
    /// </summary>
    long m_nNowSelectItemID = 0;
    /// <summary>
    /// Filtered, sorted items for the active rank; rows map onto it three items per row.
    /// </summary>
    List<CItemUnitData> m_lstDisplay = new List<CItemUnitData>();

    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    /// <summary>
    /// Order matters: ClearScreen zeroes the saved IDs, so they are stored after it, and they and
    /// the mode must be in place before the rank-0 button click runs GetDisplayList. Setting
    /// m_nNowSelectItemID before that click lets the rebuilt list mark the current item as
    /// selected.
    /// </summary>
    public void Show(int nModel, long nBaseItemID, long nNextItemID)
    {
        gameObject.SetActive(true);

        if (!m_bCreateUI)
        {
            CreateUI();
        }

        ClearScreen();

        m_nOpenModel = nModel;
        m_nSaveBaseItemID = nBaseItemID;
        m_nSaveNextItemID = nNextItemID;

        if (m_nOpenModel == 1)
        {
            m_nNowSelectItemID = m_nSaveBaseItemID;
            m_labelPanelTopTitle.text = CConfig.CString.GetStr("item_inherit_select_panel_title_base");
            m_labelModelTip.text = CConfig.CString.GetStr("tips_treasure_inherit_desc_base");
            m_labelSelectModel.text = CConfig.CString.GetStr("item_inherit_select_base_title");
        }
        else if (m_nOpenModel == 2)
        {
            m_nNowSelectItemID = m_nSaveNextItemID;
            m_labelPanelTopTitle.text = CConfig.CString.GetStr("item_inherit_select_panel_title_next");
            m_labelModelTip.text = CConfig.CString.GetStr("tips_treasure_inherit_desc_next");
            m_labelSelectModel.text = CConfig.CString.GetStr("item_inherit_select_next_title");
        }

        // With the previous selection dropped, the rank-0 click below has no button to
        // unhighlight, and every other button is reset, so each Show starts on rank 0.
        m_btnSelect = null;
        for (int i=0;i<m_lstButtons.Count;i++)
        {
            if (m_lstButtons[i].data == 0)
            {
                OnClickButtonEvent(m_lstButtons[i].gameObject);
            }
            else
            {
                m_lstButtons[i].isSelect = false;
            }
        }

        // Fills the detail panel for the preselected item; if the lookup fails the panel stays
        // empty and the ID stays as set above.
        UpdateSelectItem(m_nNowSelectItemID);
    }

    public void Hidden()
    {
        ClearScreen();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the saved IDs and the detail panel and hides every pooled cell; the open mode and the
    /// filter buttons are left for Show to set.
    /// </summary>
    void ClearScreen()
    {
        m_nSaveBaseItemID = 0;
        m_nSaveNextItemID = 0;
        m_nNowSelectItemID = 0;

        for (int i = 0; i < m_itemList.Count; i++)
        {
            Utils.SetActiveSafety(m_itemList[i], false);
        }

        m_treasureSelect.ClearDisplay();
        m_labelSelectTreasureName.text = string.Empty;
        m_labelSelectTreasureQuality.text = string.Empty;
        m_labelSelectTreasureWashTimes.text = string.Empty;
        m_labelModelTip.text = string.Empty;

        Utils.SetActiveSafety(m_labelListNoneTip, false);
    }

    void CreateUI()
    {
        // Set before any lookup, so a later Awake or Show skips setup even when some paths are not
        // found.
        m_bCreateUI = true;

        if (Utils.AttachComponentByPath(ref m_labelPanelTopTitle, transform, "PanelMain/sprTitle/title"))
        {
            m_labelPanelTopTitle.text = string.Empty;
        }

        Utils.AttachComponentByPath(ref m_scTreasureList, transform, "PanelMain/TreasureList/Scroll View");
        if (Utils.AttachGameObjectByPath(ref m_goTreasureCell, transform, "PanelMain/TreasureList/TreasureCell"))
        {
            m_goTreasureCell.SetActive(false);
        }
        if (Utils.AttachComponentByPath(ref m_scWrap, transform, "PanelMain/TreasureList/Scroll View/GameObject"))
        {
            m_scWrap.onInitializeItem = OnInitializeItem;
        }
        // Cells are built only once, and only when both the template and the wrap content were
        // found; each cell's click goes to OnTreasureItemClick.
        if (m_itemList.Count == 0 && m_scWrap != null && m_goTreasureCell != null)
        {
            m_itemList = m_scWrap.InitChilds<TreasureInheritSelectItemCell>(m_goTreasureCell,3,6,310,125);
            for (int i = 0; i < m_itemList.Count; i++)
            {
                UIEventListener.Get(m_itemList[i].gameObject).onClick = OnTreasureItemClick;
            }
            m_scWrap.InitWrapInfo(125);
            m_goTreasureCell.gameObject.SetActive(false);
        }

        if (m_lstButtons.Count == 0)
        {
            // The button's data is the loop index, which GetDisplayList later uses as the quality
            // rank.
            for (int i = 0; i <= 9; i++)
            {
                string strPath = "PanelMain/ButtonList/ClassRank_" + i;

                TreasureTypeSelectButton btn = transform.FindChild(strPath).GetComponent<TreasureTypeSelectButton>();
                btn.data = i;
                btn.isSelect = false;
                UIEventListener.Get(btn.gameObject).onClick = OnClickButtonEvent;

                m_lstButtons.Add(btn);
            }
        }

        if (m_btnClose == null)
        {
            m_btnClose = transform.FindChild("PanelMain/sprTitle/btnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClickEvent));
        }

        Utils.AttachComponentByPath(ref m_treasureSelect, transform, "PanelMain/ActionInfo/UITreasureItemObject");
        if(Utils.AttachComponentByPath(ref m_labelSelectModel, transform, "PanelMain/ActionInfo/txtTitle"))
        {
            m_labelSelectModel.text = string.Empty;
        }
        if (Utils.AttachComponentByPath(ref m_labelSelectTreasureName, transform, "PanelMain/ActionInfo/txtName"))
        {
            m_labelSelectTreasureName.text = string.Empty;
        }
        if (Utils.AttachComponentByPath(ref m_labelSelectTreasureQuality, transform, "PanelMain/ActionInfo/txtQuality"))
        {
            m_labelSelectTreasureQuality.text = string.Empty;
        }
        if (Utils.AttachComponentByPath(ref m_labelSelectTreasureWashTimes, transform, "PanelMain/ActionInfo/txtWashTimes"))
        {
            m_labelSelectTreasureWashTimes.text = string.Empty;
        }
        if (Utils.AttachComponentByPath(ref m_btnOK, transform, "PanelMain/ActionInfo/BtnOK"))
        {
            m_btnOK.onClick.Add(new EventDelegate(OnBtnOKClickEvent));
        }

        if (Utils.AttachComponentByPath(ref m_labelListNoneTip, transform, "PanelMain/TreasureList/txtNoTip"))
        {
            Utils.SetActiveSafety(m_labelListNoneTip, false);
        }
        if (Utils.AttachComponentByPath(ref m_labelModelTip, transform, "PanelMain/sprLine/txtDesc"))
        {
            m_labelModelTip.text = string.Empty;
        }
    }

    void OnBtnCloseClickEvent()
    {
        Hidden();
    }

    /// <summary>
    /// Only a positive selection is reported; the inherit page's OnChangeSelectEvent reads the mode
    /// as parameter 0 and the ID as parameter 1. Hidden then clears this page's state.
    /// </summary>
    void OnBtnOKClickEvent()
    {
        if (m_nNowSelectItemID > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("strTreasureInheritChangeSelect", m_nOpenModel, m_nNowSelectItemID);
            Hidden();
        }
    }


    /// <summary>
    /// Rewinds the list to the top for a new data set: removing any SpringPanel stops a running
    /// spring motion from pulling the view back, then position and clip offset are zeroed. maxIndex
    /// is the row count rounded up, e.g. 7 items give 7 / 3 = 2 plus 1 for the remainder, so 3,
    /// while 6 items give 2.
    /// </summary>
    void InitScrollViewWrapInfo()
    {
        SpringPanel sp = m_scTreasureList.GetComponent<SpringPanel>();
        if (sp != null)
        {
            Destroy(sp);
        }
        m_scTreasureList.transform.localPosition = Vector3.zero;
        UIPanel panel = m_scTreasureList.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        m_scWrap.maxIndex = m_lstDisplay.Count / 3;

        if (m_lstDisplay.Count % 3 > 0)
        {
            m_scWrap.maxIndex++;
        }

        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Fills one pooled row: go is the row and realIndex the data row, so realIndex 2 covers items
    /// 6, 7 and 8. Child names come from nItemIndex % 3, which equals i, so a row's children are
    /// looked up as 0, 1 and 2. Slots past the end are cleared and hidden, and when the first slot
    /// is already past the end the whole row is hidden too.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);

            // A negative data row is left active but not filled.
            if (realIndex < 0)
            {
                return;
            }

            int nBaseIndex = realIndex * 3;

            for (int i = 0; i < 3; i++)
            {
                int nItemIndex = nBaseIndex + i;

                Transform child = go.transform.FindChild((nItemIndex % 3).ToString());

                if (child != null)
                {
                    TreasureInheritSelectItemCell goItemCell = child.GetComponent<TreasureInheritSelectItemCell>();

                    if (null != goItemCell)
                    {
                        goItemCell.gameObject.SetActive(true);

                        if (nItemIndex < m_lstDisplay.Count && nItemIndex >= 0)
                        {
                            goItemCell.gameObject.SetActive(true);
                            goItemCell.SetData(m_lstDisplay[nItemIndex]);
                            goItemCell.isSelect = CheckItemSelect(m_lstDisplay[nItemIndex]);
                        }
                        else
                        {
                            goItemCell.ClearDisplay();
                            goItemCell.gameObject.SetActive(false);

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
    /// A null item never counts as selected.
    /// </summary>
    bool CheckItemSelect(CItemUnitData itemData)
    {
        if (itemData != null)
        {
            return CheckItemSelect(itemData.nItemID);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Only cells whose item ID equals m_nNowSelectItemID are highlighted.
    /// </summary>
    bool CheckItemSelect(long nItemID)
    {
        return (nItemID == m_nNowSelectItemID);
    }

    /// <summary>
    /// The cell's data is an item ID, which UpdateSelectItem looks up again.
    /// </summary>
    void OnTreasureItemClick(GameObject go)
    {
        TreasureInheritSelectItemCell TreasureCell = go.GetComponent<TreasureInheritSelectItemCell>();

        if (TreasureCell != null)
        {
            long nClickItemID = TreasureCell.GetData();

            UpdateSelectItem(nClickItemID);
        }
    }

    /// <summary>
    /// Looks the ID up in the item data; only a found item replaces m_nNowSelectItemID, re-marks
    /// every pooled cell and fills name, quality, wash count and icon. When the lookup returns null
    /// the detail panel is blanked, but m_nNowSelectItemID and the cell highlights keep their
    /// previous values.
    /// </summary>
    void UpdateSelectItem(long nItemID)
    {
        CItemUnitData itemData = CData.item.GetItemByID(nItemID);

        if (itemData != null)
        {
            m_nNowSelectItemID = itemData.nItemID;

            for (int i = 0; i < m_itemList.Count; i++)
            {
                m_itemList[i].isSelect = CheckItemSelect(m_itemList[i].GetData());
            }

            string qualityName = CConfig.CString.FormatStr("treasure_quality_title", CStringUtils.GetTreasureQualityName(itemData.nQuality));
            string rankName = CStringUtils.GetTreasureRankName(itemData.nBreakThroughLev);

            m_labelSelectTreasureName.text = itemData.GetItemName();
            m_labelSelectTreasureQuality.text = qualityName;
            string strWashInfo = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("item_wash_times_title", itemData.nRefineCnt));
            m_labelSelectTreasureWashTimes.text = strWashInfo;
            m_treasureSelect.SetData(itemData.nItemTypeID, itemData.nItemID, false);
        }
        else
        {
            m_treasureSelect.ClearDisplay();
            m_labelSelectTreasureName.text = string.Empty;
            m_labelSelectTreasureQuality.text = string.Empty;
            m_labelSelectTreasureWashTimes.text = string.Empty;
        }
    }

    /// <summary>
    /// Moves the highlight to the clicked filter, rebuilds m_lstDisplay for that rank, shows the
    /// empty-list tip when nothing matches and rewinds the scroll view.
    /// </summary>
    void OnClickButtonEvent(GameObject go)
    {
        TreasureTypeSelectButton btn = go.GetComponent<TreasureTypeSelectButton>();
        if (btn != null)
        {
            if (m_btnSelect != null)
            {
                m_btnSelect.isSelect = false;
            }

            m_btnSelect = btn;
            m_btnSelect.isSelect = true;

            m_lstDisplay = GetDisplayList();

            if (m_lstDisplay.Count == 0)
            {
                Utils.SetActiveSafety(m_labelListNoneTip, true);
                m_labelListNoneTip.text = CConfig.CString.GetStr("tips_treasure_inherit_nothing_desc");
            }
            else
            {
                Utils.SetActiveSafety(m_labelListNoneTip, false);
            }
            InitScrollViewWrapInfo();
        }
    }
    
    /// <summary>
    /// Builds the candidate list from the rank in m_btnSelect and the item already in the other
    /// slot; any case not matched below leaves the list empty.
    /// </summary>
    List<CItemUnitData> GetDisplayList()
    {
        List<CItemUnitData> lstDisplay = new List<CItemUnitData>();

        CItemUnitData itemNextData = CData.item.GetItemByID(m_nSaveNextItemID);
        CItemUnitData itemBaseData = CData.item.GetItemByID(m_nSaveBaseItemID);

        int nRank = m_btnSelect.data;
        // Mode 1: with no next item every rank lists treasures of that quality. Otherwise a rank
        // at or above the next item's quality lists that quality, rank 0 lists through
        // GetTreasuresBelowQuality, and ranks in between list nothing. E.g. next quality 3: rank 0
        // passes 4, rank 2 gives an empty list, rank 5 lists quality 5.
        if (m_nOpenModel == 1)
        {
            if (itemNextData == null)
            {
                lstDisplay = CData.item.GetTreasuresByQuality(nRank, false, true);
            }
            else
            {
                if (nRank >= itemNextData.nQuality)
                {
                    lstDisplay = CData.item.GetTreasuresByQuality(m_btnSelect.data, false, true);
                }
                else if (nRank == 0)
                {
                    // Quality 0 is passed unchanged; any higher quality is raised by one, so 3
                    // becomes 4.
                    int nQuality = itemNextData.nQuality >= 1 ? itemNextData.nQuality + 1 : itemNextData.nQuality;
                    lstDisplay = CData.item.GetTreasuresBelowQuality(nQuality, false, true);
                }
            }
        }
        else if (m_nOpenModel == 2)
        {
            // Mode 2: with no base item each rank lists that quality. With a base item only rank 0
            // lists anything: quality 0 when the base quality is 0 or below, or else
            // GetTreasuresSuperQuality with the base quality lowered by one, e.g. 4 becomes 3.
            // Ranks 1 to 9 then give an empty list.
            if (itemBaseData == null)
            {
                lstDisplay = CData.item.GetTreasuresByQuality(m_btnSelect.data, false, false);
            }
            else
            {
                if (nRank == 0)
                {
                    if (nRank >= itemBaseData.nQuality)
                    {
                        lstDisplay = CData.item.GetTreasuresByQuality(m_btnSelect.data, false, false);
                    }
                    else
                    {
                        int nQuality = itemBaseData.nQuality >= 1 ? itemBaseData.nQuality - 1 : itemBaseData.nQuality;

                        lstDisplay = CData.item.GetTreasuresSuperQuality(nQuality,false,false,true);
                    }
                }
            }
        }

        // Removes the first entry equal to the item in the other slot, so that item is not offered
        // here; break stops after one removal.
        for (int i = 0; i < lstDisplay.Count; i++)
        {
            if (m_nOpenModel == 1 && lstDisplay[i].nItemID == m_nSaveNextItemID)
            {
                lstDisplay.RemoveAt(i);
                break;
            }
            else if (m_nOpenModel == 2 && lstDisplay[i].nItemID == m_nSaveBaseItemID)
            {
                lstDisplay.RemoveAt(i);
                break;
            }
        }

        // Mode 1 lists lowest quality first and mode 2 highest first. List.Sort is not stable, so
        // items of equal quality may come in any order.
        if (m_nOpenModel == 1)
        {
            lstDisplay.Sort(SortByLow);
        }
        else
        {
            lstDisplay.Sort(SortByHeight);
        }

        return lstDisplay;
    }

    /// <summary>
    /// Ascending by nQuality; equal qualities compare as 0.
    /// </summary>
    int SortByLow(CItemUnitData itemData1, CItemUnitData itemData2)
    {
        if (itemData1.nQuality < itemData2.nQuality)
        {
            return -1;
        }
        else if(itemData1.nQuality > itemData2.nQuality)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Descending by nQuality, the mirror of SortByLow.
    /// </summary>
    int SortByHeight(CItemUnitData itemData1, CItemUnitData itemData2)
    {
        if (itemData1.nQuality < itemData2.nQuality)
        {
            return 1;
        }
        else if (itemData1.nQuality > itemData2.nQuality)
        {
            return -1;
        }
        return 0;
    }
}
