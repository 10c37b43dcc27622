/*
 * Lists treasures filtered by type and quality, sorted, and shown in a wrapping scroll view whose
 * rows each hold two cells. The filter state is a rank plus a big type and a sub type, and it
 * changes through dispatcher events sent by the selection panels and by the class buttons' reset.
 * Each change calls UpdateDisplay, which rebuilds m_lstDisplay and resets the scroll view, and the
 * wrap then calls OnInitializeItem to fill each visible row. A star upgrade only redraws the
 * existing cells. Every handler registered in Awake is unregistered again in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreasureSubTreasureListPage : MonoBehaviour
{
    /// <summary>
    /// The display list is padded with empty items up to this length, so the page always shows at
    /// least this many slots.
    /// </summary>
    private const int MAX_PAGE_DISPLAY_TIMES = 10;

    private TreasureClassButton m_rankClassButton = null;
    private TreasureClassButton m_typeClassButton = null;
    private UIScrollView m_scTreasureList = null;
    private GameObject m_goTreasureCell = null;
    private ScrollViewWrapContent m_scWrap = null;

    /// <summary>
    /// 0 is the reset value that OnResetSelectEvent restores; a rank of 0 applies no quality
    /// filter.
    /// </summary>
    private int m_displayRank = 0;
    private int m_displayBigType = 0;
    private int m_displaySubType = 0;

    /// <summary>
    /// m_itemList holds the cells created by InitChilds, and m_lstDisplay holds the data they
    /// currently show.
    /// </summary>
    private List<TreasureItemListCell> m_itemList = new List<TreasureItemListCell>();
    private List<CItemUnitData> m_lstDisplay = new List<CItemUnitData>();

    private void Awake()
    {
        CreateUI();

        // Each event name and handler here must match an UnRegist call in OnDestroy.
        EventDispatcher.GameWorld.Regist("strTreasureChangeRank", this.OnChangeRankEvent);
        EventDispatcher.GameWorld.Regist("strTreasureChangeType", this.OnChangeTypeEvent);
        EventDispatcher.GameWorld.Regist("strTreasureSyncDisplayList", this.OnResetSelectEvent);
        EventDispatcher.GameWorld.Regist("strActiveTreasureSuccess", this.OnActiveSuccess);
        EventDispatcher.GameWorld.Regist("itemListSync", this.OnItemListSyncEvent);
        EventDispatcher.GameWorld.Regist("strUpgradeTreasureStarSuccess", this.OnTreasureUpgradeSuccess);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strTreasureChangeRank", this.OnChangeRankEvent);
        EventDispatcher.GameWorld.UnRegist("strTreasureChangeType", this.OnChangeTypeEvent);
        EventDispatcher.GameWorld.UnRegist("strTreasureSyncDisplayList", this.OnResetSelectEvent);
        EventDispatcher.GameWorld.UnRegist("strActiveTreasureSuccess", this.OnActiveSuccess);
        EventDispatcher.GameWorld.UnRegist("itemListSync", this.OnItemListSyncEvent);
        EventDispatcher.GameWorld.UnRegist("strUpgradeTreasureStarSuccess", this.OnTreasureUpgradeSuccess);
    }

    /// <summary>
    /// The list is requeried and the scroll view reset every time the page is shown.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        this.UpdateDisplay();
    }

    public void Hidden()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Redraws the existing cells from the data they already hold, without requerying or
    /// reordering.
    /// </summary>
    public void UpdateState()
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            m_itemList[i].UpdateDisplay();
        }
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    private void CreateUI()
    {
        if (m_rankClassButton == null)
        {
            m_rankClassButton = transform.FindChild("Anchor-TopRight/GameObject/BtnQualitySelect").GetComponent<TreasureClassButton>();
            m_rankClassButton.SetData(0, string.Empty);
            // Clicking the button itself opens the selection panel, and its reset child is handled
            // inside TreasureClassButton.
            UIEventListener.Get(m_rankClassButton.gameObject).onClick = this.OnClickRankChangeEvent;
        }

        if (m_typeClassButton == null)
        {
            m_typeClassButton = transform.FindChild("Anchor-TopRight/GameObject/BtnTypeSelect").GetComponent<TreasureClassButton>();
            m_typeClassButton.SetData(0, string.Empty);
            UIEventListener.Get(m_typeClassButton.gameObject).onClick = this.OnClickTypeChangeEvent;
        }

        if (m_scTreasureList == null)
        {
            m_scTreasureList = transform.FindChild("ZYListObject/ZYListScrollView").GetComponent<UIScrollView>();
        }

        if (m_goTreasureCell == null)
        {
            m_goTreasureCell = transform.FindChild("ZYListObject/ZYListScrollView/ZYItemCell").gameObject;
            m_goTreasureCell.SetActive(false);
        }

        if  (m_scWrap == null)
        {
            m_scWrap = transform.FindChild("ZYListObject/ZYListScrollView/GameObject").GetComponent<ScrollViewWrapContent>();
            // The wrap calls OnInitializeItem for every row it positions.
            m_scWrap.onInitializeItem = this.OnInitializeItem;
        }

        // The cells are created only once, while the pool is still empty, and each returned cell
        // gets the click handler.
        if (m_itemList.Count == 0 && m_scWrap != null && m_goTreasureCell != null)
        {
            m_itemList = m_scWrap.InitChilds<TreasureItemListCell>(m_goTreasureCell, 10, 2, 190, 240, false);
            for (int i = 0; i < m_itemList.Count; i++)
            {
                UIEventListener.Get(m_itemList[i].gameObject).onClick = this.OnTreasureItemClick;
            }

            m_scWrap.InitWrapInfo(200);
            m_goTreasureCell.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 稀有度排序变化时
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnChangeRankEvent(params object[] objs)
    {
        // The new rank arrives as the first event parameter.
        m_displayRank = EventDispatcher.GetParamValue<int>(0, objs);

        // Rank 0 puts the button back in its base state, and any other rank shows that quality's
        // name.
        if (m_displayRank == 0)
        {
            m_rankClassButton.SetData(m_displayRank);
        }
        else
        {
            string strLabel = CStringUtils.GetTreasureQualityName(m_displayRank);
            m_rankClassButton.SetData(m_displayRank, strLabel);
        }

        this.UpdateDisplay();

        return null;
    }

    /// <summary>
    /// 类型排序变化时
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnChangeTypeEvent(params object[] objs)
    {

        // The event carries the big type first and the sub type second.
        m_displayBigType = EventDispatcher.GetParamValue<int>(0, objs);
        m_displaySubType = EventDispatcher.GetParamValue<int>(1, objs);

        // A non-zero sub type decides the label, whose key is built from its number, so sub type
        // 13 reads "treasure_specific_type_13". With sub type 0, only big types 0, 17 and 18
        // change the button, and any other big type leaves it as it was.
        if (m_displaySubType == 0)
        {
            if (m_displayBigType == 0)
            {
                m_typeClassButton.SetData(m_displayBigType);
            }
            else if (m_displayBigType == 17)
            {
                string strLabel = CConfig.CString.GetStr("treasure_page_type_active");
                m_typeClassButton.SetData(m_displayBigType, strLabel);
            }
            else if (m_displayBigType == 18)
            {
                string strLabel = CConfig.CString.GetStr("treasure_page_type_passive");
                m_typeClassButton.SetData(m_displayBigType, strLabel);
            }
        }
        else
        {
            string strConfigKey = "treasure_specific_type_" + m_displaySubType;
            string strLabel = CConfig.CString.GetStr(strConfigKey);
            m_typeClassButton.SetData(m_displaySubType, strLabel);
        }

        // The list is rebuilt even when the button label did not change.
        this.UpdateDisplay();

        return null;
    }

    /// <summary>
    /// 重置显示列表
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnResetSelectEvent(params object[] objs)
    {
        // The name of the button whose reset was clicked; that button has already put itself back
        // into state 0.
        string name = EventDispatcher.GetParamValue<string>(0, objs);

        if (name == m_rankClassButton.name)
        {
            m_displayRank = 0;
            this.UpdateDisplay();
        }
        else if (name == m_typeClassButton.name)
        {
            m_displayBigType = 0;
            m_displaySubType = 0;
            this.UpdateDisplay();
        }

        return null;
    }

    /// <summary>
    /// 激活崭新的圣物
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnActiveSuccess(params object[] objs)
    {
        this.UpdateDisplay();

        return null;
    }

    /// <summary>
    /// 服务器物品列表同步时
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnItemListSyncEvent(params object[] objs)
    {
        this.UpdateDisplay();
        return null;
    }

    private object OnTreasureUpgradeSuccess(params object[] objs)
    {
        // Passing false keeps the list order and scroll position and only redraws the cells.
        this.UpdateDisplay(false);
        return null;
    }

    /// <summary>
    /// 打开品质选择按钮时
    /// </summary>
    private void OnClickRankChangeEvent(GameObject go)
    {
        // The current filter is passed so the panel can mark it.
        EventDispatcher.GameWorld.DispatchEvent("strTreasureShowRankChangePanel", new object[] { m_displayRank });
    }

    /// <summary>
    /// 打开类型选择按钮时
    /// </summary>
    private void OnClickTypeChangeEvent(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("strTreasureShowTypeChangePanel", new object[] { m_displayBigType, m_displaySubType });
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    private void UpdateDisplay(bool isReset = true)
    {
        if (isReset)
        {
            // When the rank is 0, m_lstDisplay becomes this returned list object itself, so the
            // sort and padding below act on that object.
            List<CItemUnitData> lstConfigDatas = CData.item.GetTreasuresByType(m_displayBigType, m_displaySubType);

            if (m_displayRank == 0)
            {
                m_lstDisplay = lstConfigDatas;
            }
            else
            {
                m_lstDisplay.Clear();

                for (int i = 0; i < lstConfigDatas.Count; i++)
                {
                    if (lstConfigDatas[i].nQuality == m_displayRank)
                    {
                        m_lstDisplay.Add(lstConfigDatas[i]);
                    }
                }
            }

            // Sorting comes before padding, so the placeholders always end up after the real
            // items.
            m_lstDisplay.Sort(SortTreasure);

            // For example, 3 matching items get 7 empty placeholders for a total of 10, and a list
            // of 10 or more gets none.
            for (int i = m_lstDisplay.Count; i < MAX_PAGE_DISPLAY_TIMES; i++)
            {
                m_lstDisplay.Add(new CItemUnitData());
            }

            this.InitScrollViewWrapInfo();
        }
        else
        {
            this.UpdateState();
        }
    }

    /// <summary>
    /// Orders by the item type's nQuery, then by star, then by strength level, each from highest to
    /// lowest, and a full tie or a null item compares as equal. Every nItemTypeID must resolve in
    /// CConfig.ItemType, because the results are read without a null check.
    /// </summary>
    private int SortTreasure(CItemUnitData itemData1, CItemUnitData itemData2)
    {
        if (itemData1 != null && itemData2 != null)
        {
            CItemTypeUnitConfig item1 = CConfig.ItemType.GetItemTypeByID(itemData1.nItemTypeID);
            CItemTypeUnitConfig item2 = CConfig.ItemType.GetItemTypeByID(itemData2.nItemTypeID);

            if (item1.nQuery > item2.nQuery)
            {
                return -1;
            }
            else if (item1.nQuery < item2.nQuery)
            {
                return 1;
            }

            //星级
            if (itemData1.nStar > itemData2.nStar)
            {
                return -1;
            }
            else if (itemData1.nStar < itemData2.nStar)
            {
                return 1;
            }

            //强化等级
            if (itemData1.nStrengthLev > itemData2.nStrengthLev)
            {
                return -1;
            }
            else if (itemData1.nStrengthLev < itemData2.nStrengthLev)
            {
                return 1;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns true only when no item of this type is owned and the fragment count meets the
    /// requirement; for example, 30 fragments against a requirement of 30 returns true, and owning
    /// one item returns false whatever the fragment count.
    /// </summary>
    private bool IsCanActive(CItemTypeUnitConfig cfg)
    {
        CItemUnitData itemData = CData.item.GetFirstItemByItemTypeID(cfg.nID);

        if (itemData != null)
        {
            return false;
        }

        int nFragmentAmount = CData.item.GetAmountByTypeID(cfg.nItemFragmentTypeID);

        // The > 0 check stops a requirement of 0 from passing while no fragments are held.
        if (nFragmentAmount > 0 && nFragmentAmount >= cfg.nItemFragmentNum)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Opens the star-upgrade panel when that function is open and otherwise the wash panel. When
    /// neither is open, it shows the tip for whichever function has the smaller nPriority, and a
    /// tie shows the upgrade tip.
    /// </summary>
    private void OnTreasureItemClick(GameObject go)
    {
        TreasureItemListCell cell = go.GetComponent<TreasureItemListCell>();

        if (cell != null)
        {
            // Placeholder cells, or cells whose id matches no item, do nothing when clicked.
            long nId = cell.GetData();
            CItemUnitData item = CData.item.GetItemByID(nId);
            if (item != null)
            {
                if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE_UPGRADE_STAR))
                {
                    CUIPanelContral.ShowTreasureUpgradeStarPanel(nId);
                }
                else if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE_WASH))
                {
                    CUIPanelContral.ShowTreasureWashPanel(nId);
                }
                else
                {
                    CFunOpenUnitConfig washCfg = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_TREASURE_WASH);
                    CFunOpenUnitConfig upgradeCfg = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_TREASURE_UPGRADE_STAR);
                    if (washCfg != null && upgradeCfg != null)
                    {
                        if (washCfg.nPriority < upgradeCfg.nPriority)
                        {
                            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_TREASURE_WASH);
                        }
                        else
                        {
                            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_TREASURE_UPGRADE_STAR);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化ScrollView包裹数据
    /// </summary>
    private void InitScrollViewWrapInfo()
    {
        // Any running SpringPanel is removed so its animation cannot move the view after the reset
        // below.
        SpringPanel panel = this.m_scTreasureList.GetComponent<SpringPanel>();

        if (panel != null)
        {
            Destroy(panel);
        }

        // Zeroing the local position and the clip offset together puts the view back at its start.
        this.m_scTreasureList.transform.localPosition = Vector3.zero;

        UIPanel uiPanel = this.m_scTreasureList.GetComponent<UIPanel>();

        if (uiPanel != null)
        {
            uiPanel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        // Rows are the item count divided by two and rounded up, so 11 items give 5 and then 6.
        // Because of the padding there are always at least 5 rows.
        m_scWrap.maxIndex = this.m_lstDisplay.Count / 2;

        if (this.m_lstDisplay.Count % 2 > 0)
        {
            m_scWrap.maxIndex++;
        }

        // This makes the wrap call OnInitializeItem for the rows now in view.
        this.m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// 初始化Item数据
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Row realIndex holds items 2·realIndex and 2·realIndex + 1 in the children named "0" and
        // "1"; for example, row 3 holds items 6 and 7.
        if (null != go)
        {
            go.SetActive(true);

            // A row with a negative index stays active but is left unfilled.
            if (realIndex < 0)
            {
                return;
            }

            int baseIndex = realIndex * 2;

            for (int i = 0; i < 2; i++)
            {
                int itemIndex = baseIndex + i;
                Transform itemCell = go.transform.FindChild((itemIndex % 2).ToString());

                if (itemCell != null)
                {
                    TreasureItemListCell cellLogic = itemCell.GetComponent<TreasureItemListCell>();

                    if (null != cellLogic)
                    {
                        cellLogic.gameObject.SetActive(true);

                        // A slot past the end of the list is cleared and hidden, and when the
                        // first slot is already past the end the whole row is hidden.
                        if (itemIndex < this.m_lstDisplay.Count && itemIndex >= 0)
                        {
                            cellLogic.gameObject.SetActive(true);
                            cellLogic.SetData(this.m_lstDisplay[itemIndex]);
                        }

                        //空数据，就不给看到
                        else
                        {
                            cellLogic.ClearDisplay();
                            cellLogic.gameObject.SetActive(false);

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
