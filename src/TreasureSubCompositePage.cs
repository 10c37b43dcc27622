/*
 * Drives a treasure fusion panel where the player picks same-quality treasures from a scrolling
 * list to fuse them into the next quality. The selection lives in five ID slots (m_disSelect,
 * where 0 means empty) plus a target quality (m_nowCompositeQuality, where 0 means none). List
 * clicks arrive through the "strTreasureCompositeSelect" event and material-slot clicks through
 * OnClickMateralsEvent, and both end in CheckSelectByID. Choosing the first treasure sets the
 * target to its quality plus one, after which UpdateDisplay narrows the list to that source
 * quality and UpdateMaterals lays out the required material slots and costs. The fast-add button
 * fills the slots from the lowest fusable config, and the fuse button checks counts and costs
 * before sending the request through CData.item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//宝物合成界面
public class TreasureSubCompositePage : MonoBehaviour
{
    //-------------------------------------------
    private const int CELL_HEIGHT = 105;           //Cell宽高
    //-------------------------------------------
    private UILabel m_labelCompositeQuality;       //合成品质

    private UILabel m_labelCompositeRate;          //合成概率

    private UITreasureItemObject m_itemSuccess;    //成功产物

    private GameObject m_goItemHelpFlag;           //成功产物帮助标志

    private GameObject m_goMeterialTitle;          //消耗材料文字标题

    private ItemIconObject m_itemMaterial_1;       //消耗材料1

    private ItemIconObject m_itemMaterial_2;       //消耗材料2

    /// <summary>
    /// Filled once in CreateUI from Material_1 to Material_5; cell i shows the ID held in
    /// m_disSelect[i].
    /// </summary>
    private List<TreasureCompositeMaterialCell> m_lstMaterials = new List<TreasureCompositeMaterialCell>();//5个合成材料列表

    private ExButton m_btnFastAdd;                 //快速添加材料按钮

    private ExButton m_btnComposite;               //开始合成按钮

    private UIScrollView m_scTreasureList;         //宝物列表ScrollView

    private GameObject m_goTreasureCell;           //宝物Cell

    private ScrollViewWrapContent m_scWrap;        //宝物列表WrapContent

    /// <summary>
    /// Pooled row cells created by the wrap content, not one per treasure; their data is rewritten
    /// as the list scrolls.
    /// </summary>
    private List<TreasureCompositeListCell> m_lstCells = new List<TreasureCompositeListCell>();    //宝物列表的所有Cell

    private ExButton m_btnFastComposite;           //一键合成按钮

    //-------------------------------------------
    private long m_nowSelectItemID = 0;                //当前选中的宝物ItemID

    /// <summary>
    /// Zero means no target has been chosen yet; any other value makes the list show treasures of
    /// this quality minus one and selects the matching compose config.
    /// </summary>
    private int m_nowCompositeQuality = 0;             //当前合成目标品质

    /// <summary>
    /// Rebuilt and sorted by UpdateDisplay; the wrap content's maxIndex equals its count, with one
    /// treasure per row.
    /// </summary>
    private List<CItemUnitData> m_lstDisplay = new List<CItemUnitData>();   //宝物列表的显示数据

    /// <summary>
    /// Slot array of chosen treasure item IDs where 0 marks an empty slot; slots are not compacted,
    /// so a deselection can leave a gap such as [7, 0, 9, 0, 0].
    /// </summary>
    private long[] m_disSelect = new long[5];          //已经5个选中的材料
    
    //-------------------------------------------
    private void Awake()
    {
        // Components are looked up before subscribing, so the handler never runs against unset
        // fields.
        CreateUI();

        EventDispatcher.GameWorld.Regist("strTreasureCompositeSelect", OnSelectTreasureEvent);//选中宝物
    }

    private void OnDestroy()
    {
        // Unregisters the same handler that Awake registered, so the event stops reaching this
        // page once it is destroyed.
        EventDispatcher.GameWorld.UnRegist("strTreasureCompositeSelect", OnSelectTreasureEvent);//选中宝物
    }
    //-------------------------------------------
    /// <summary>
    /// 显示页面
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);

        // Clearing the target and the slots before UpdateDisplay makes each opening start from the
        // unfiltered list, with the fast-add button showing and no material slots laid out.
        m_nowCompositeQuality = 0;
        for (int i = 0; i < m_disSelect.Length; i++)
        {
            m_disSelect[i] = 0;
        }

        UpdateDisplay();
    }
    /// <summary>
    /// 隐藏页面
    /// </summary>
    public void Hidden()
    {
        gameObject.SetActive(false);
    }
    //-------------------------------------------
    /// <summary>
    /// 创建UI
    /// </summary>
    private void CreateUI()
    {
        // Every lookup is guarded by a null or empty check, so CreateUI can run again from
        // UpdateDisplay without re-finding children or adding duplicate click handlers.
        if (m_labelCompositeQuality == null)
        {
            m_labelCompositeQuality = transform.FindChild("GroupInfo/txtGroupType").GetComponent<UILabel>();
            m_labelCompositeQuality.text = string.Empty;
        }

        if (m_labelCompositeRate == null)
        {
            m_labelCompositeRate = transform.FindChild("GroupInfo/txtRate").GetComponent<UILabel>();
            m_labelCompositeRate.text = string.Empty;
        }

        if (m_itemSuccess == null)
        {
            m_itemSuccess = transform.FindChild("GroupInfo/TreasureItemSuccess").GetComponent<UITreasureItemObject>();
            // Clicking the result icon opens the help page for the current target.
            UIEventListener.Get(m_itemSuccess.gameObject).onClick = OnClickHelpEvent;
        }

        if (m_goItemHelpFlag == null)
        {
            m_goItemHelpFlag = transform.FindChild("GroupInfo/TreasureItemSuccess/sprHelp").gameObject;
        }

        //5个材料
        if (m_lstMaterials.Count == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                string strPath = "GroupInfo/MaterialList/Material_" + (i + 1);
                TreasureCompositeMaterialCell cell = transform.FindChild(strPath).GetComponent<TreasureCompositeMaterialCell>();
                UIEventListener.Get(cell.gameObject).onClick = OnClickMateralsEvent;
                // Material cells start hidden; UpdateMaterals shows only as many as the config's
                // nSrcAmount.
                cell.gameObject.SetActive(false);
                m_lstMaterials.Add(cell);
            }
        }

        if (m_goMeterialTitle == null)
        {
            m_goMeterialTitle = transform.FindChild("Anchor-Bottom/GameObject/txtTitle").gameObject;
            m_goMeterialTitle.SetActive(false);
        }

        if (m_itemMaterial_1 == null)
        {
            m_itemMaterial_1 = transform.FindChild("Anchor-Bottom/GameObject/UIItemIcon_1").GetComponent<ItemIconObject>();
            m_itemMaterial_1.gameObject.SetActive(false);
        }

        if (m_itemMaterial_2 == null)
        {
            m_itemMaterial_2 = transform.FindChild("Anchor-Bottom/GameObject/UIItemIcon_2").GetComponent<ItemIconObject>();
            m_itemMaterial_2.gameObject.SetActive(false);
        }

        if (m_btnFastAdd == null)
        {
            m_btnFastAdd = transform.FindChild("Anchor-Bottom/GameObject/BtnFastAdd").GetComponent<ExButton>();
            m_btnFastAdd.onClick.Add(new EventDelegate(OnBtnFastAddClick));
            m_btnFastAdd.gameObject.SetActive(false);
        }

        if (m_btnComposite == null)
        {
            m_btnComposite = transform.FindChild("Anchor-Bottom/GameObject/BtnComposite").GetComponent<ExButton>();
            m_btnComposite.onClick.Add(new EventDelegate(OnBtnCompositeClick));
            m_btnComposite.gameObject.SetActive(false);
        }

        //宝物列表
        if (m_scTreasureList == null)
        {
            m_scTreasureList = transform.FindChild("Anchor-Right/GameObject/TreasureList/Scroll View").GetComponent<UIScrollView>();
        }

        if(m_goTreasureCell == null)
        {
            m_goTreasureCell = transform.FindChild("Anchor-Right/GameObject/TreasureList/Scroll View/TreasureCell").gameObject;
            m_goTreasureCell.SetActive(false);
        }

        if (m_scWrap == null)
        {
            m_scWrap = transform.FindChild("Anchor-Right/GameObject/TreasureList/Scroll View/GameObject").GetComponent<ScrollViewWrapContent>();
            m_scWrap.onInitializeItem = OnInitializeItem;
            // The cell list returned here is what UpdateTreasureListSelect walks to refresh
            // selection state without rebuilding the list.
            m_lstCells = m_scWrap.InitChilds<TreasureCompositeListCell>(m_goTreasureCell, 1, 15, 0, CELL_HEIGHT, false);
            m_scWrap.InitWrapInfo(CELL_HEIGHT, string.Empty);
        }

        if (m_btnFastComposite == null)
        {
            m_btnFastComposite = transform.FindChild("Anchor-Right/GameObject/BtnFastComposite").GetComponent<ExButton>();
            m_btnFastComposite.onClick.Add(new EventDelegate(OnBtnFastCompositeClickEvent));
        }
    }

    /// <summary>
    /// 点击帮助按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnClickHelpEvent(GameObject go)
    {
        // Sends the target quality, or 0 when no target is set, as the help page's parameter.
        if (m_nowCompositeQuality == 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("strTreasureShowCompositeHelpPage", 0);
        }
        else
        {
            EventDispatcher.GameWorld.DispatchEvent("strTreasureShowCompositeHelpPage", m_nowCompositeQuality);
        }
    }

    /// <summary>
    /// 点击素材
    /// </summary>
    /// <param name="go"></param>
    private void OnClickMateralsEvent(GameObject go)
    {
        // Only filled slots react: a slot with data 0 is ignored, and a filled one goes to
        // CheckSelectByID, which clears it because its ID is already selected.
        TreasureCompositeMaterialCell cell = go.GetComponent<TreasureCompositeMaterialCell>();
        if (cell != null && cell.data > 0)
        {
            //反选
            CheckSelectByID(cell.data);
        }
    }

    /// <summary>
    /// 点击快速加入素材按钮
    /// </summary>
    private void OnBtnFastAddClick()
    {
        bool isselected = false;

        // Configs are sorted by target quality, lowest first, so the lowest fusion the inventory
        // can cover is chosen first.
        List<CTreasureComposeUnitConfig> lstFastSelect = CConfig.TreasureCompose.GetAllConfig();//从低品质开始
        lstFastSelect.Sort(SortByQuality);
        for (int i = 0; i < lstFastSelect.Count; i++)
        {
            List<CItemUnitData> lstSources = CData.item.GetTreasuresByQuality(lstFastSelect[i].nSrcQuality, true, false);//所有可以合成的

            // The first config whose source quality has at least nSrcAmount candidates wins; later
            // configs are not examined after the break.
            if (lstSources.Count >= lstFastSelect[i].nSrcAmount)
            {
                m_nowCompositeQuality = lstFastSelect[i].nTargetQuality;

                // Fills the first nSrcAmount slots with the first candidates in returned order and
                // zeroes the rest; for example, nSrcAmount 3 with candidates a, b, c and d gives
                // [a, b, c, 0, 0].
                for (int j = 0; j < m_disSelect.Length; j++)
                {
                    if (j < (lstFastSelect[i].nSrcAmount))
                    {
                        m_disSelect[j] = lstSources[j].nItemID;
                    }
                    else
                    {
                        m_disSelect[j] = 0;
                    }
                }
                isselected = true;

                // UpdateDisplay rebuilds the list for the new target before UpdateMateralsIcon
                // copies the slot IDs into the material cells.
                UpdateDisplay();
                UpdateMateralsIcon();
                break;
            }
        }

        if (isselected == false)
        {
            // Reached only when no config had enough source treasures.
            CUIPanelContral.ShowTipByKey("treasure_composite_no_materls");
        }
    }

    /// <summary>
    /// 按品质排序，从低开始
    /// </summary>
    /// <param name="cfg1"></param>
    /// <param name="cfg2"></param>
    /// <returns></returns>
    private int SortByQuality(CTreasureComposeUnitConfig cfg1, CTreasureComposeUnitConfig cfg2)
    {
        // Comparison for List.Sort: ascending by nTargetQuality, with equal qualities comparing as
        // 0.
        if (cfg1.nTargetQuality > cfg2.nTargetQuality)
        {
            return 1;
        }
        else if (cfg1.nTargetQuality < cfg2.nTargetQuality)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// 点击合成按钮
    /// </summary>
    private void OnBtnCompositeClick()
    {
        // Nothing happens without a target; otherwise the config must exist, enough slots must be
        // filled, and both optional cost items must be covered.
        if (m_nowCompositeQuality > 0)
        {
            CTreasureComposeUnitConfig cfg = CConfig.TreasureCompose.GetConfigByQuality(m_nowCompositeQuality);

            if (cfg != null)
            {
                if (GetSelectMaterls().Count >= cfg.nSrcAmount)
                {
                    bool canBuy = true;
                    // A cost entry whose type or amount is 0 is skipped, so a config may use one,
                    // two or no extra cost items.
                    if (cfg.nConsumeItemType1 > 0 && cfg.nConsumeItemAmount1 > 0 && Utils.GetItemTotalAmount(cfg.nConsumeItemType1) < cfg.nConsumeItemAmount1)
                    {
                        canBuy = false;
                    }
                    if (cfg.nConsumeItemType2 > 0 && cfg.nConsumeItemAmount2 > 0 && Utils.GetItemTotalAmount(cfg.nConsumeItemType2) < cfg.nConsumeItemAmount2)
                    {
                        canBuy = false;
                    }

                    if (canBuy)
                    {
                        // The selected IDs are passed in slot order, with empty slots dropped by
                        // GetSelectMaterls.
                        CData.item.SendTreasureComposite(m_nowCompositeQuality, GetSelectMaterls());
                    }
                    else
                    {
                        CUIPanelContral.ShowTipByKey("itemNotEnough");
                    }
                }
                else
                {
                    CUIPanelContral.ShowTipByKey("treasure_item_not_enough");
                }
            }
        }
    }

    /// <summary>
    /// 快速合成功能
    /// </summary>
    private void OnBtnFastCompositeClickEvent()
    {
        EventDispatcher.GameWorld.DispatchEvent("strTreasureShowFastCompositePage");
    }

    /// <summary>
    /// 重置宝物列表的Wrap信息
    /// </summary>
    private void InitScrollViewWrapInfo()
    {
        // Destroying a leftover SpringPanel keeps an unfinished scroll spring from moving the
        // panel after it is reset.
        SpringPanel comp = m_scTreasureList.GetComponent<SpringPanel>();

        if (comp != null)
        {
            GameObject.Destroy(comp);
        }

        UIPanel panel = m_scTreasureList.GetComponent<UIPanel>();

        if (panel != null)
        {
            panel.clipOffset = new Vector2(0, 0);
        }

        m_scWrap.minIndex = 0;
        // Each row holds one treasure, so the row range is exactly the display count.
        m_scWrap.maxIndex = m_lstDisplay.Count;

        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// 刷新列表项数据
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);

            // A negative realIndex returns early and leaves the row active with its previous
            // content.
            if (realIndex < 0)
            {
                return;
            }

            // Single-column layout: each row holds one treasure, read from child "0", so the data
            // index equals realIndex.
            int globalIndex = realIndex * 1;

            for (int i = 0; i < 1; ++i)
            {
                int index = globalIndex + i;

                Transform child = go.transform.FindChild("0");

                if (child != null)
                {
                    TreasureCompositeListCell Cell = child.GetComponent<TreasureCompositeListCell>();

                    if (null != Cell)
                    {
                        Cell.gameObject.SetActive(true);

                        if (index < m_lstDisplay.Count && index >= 0)
                        {
                            long nItemID = m_lstDisplay[index].nItemID;

                            bool isSelect = CheckSelectFlag(nItemID);

                            Cell.gameObject.SetActive(true);
                            Cell.data = nItemID;
                            // The divider line is hidden on the last entry only.
                            Cell.showLine = (index < m_lstDisplay.Count - 1);
                            Cell.isSelected = isSelect;
                            // A selected entry is never masked; unselected entries are masked once
                            // the selection is full, as decided by CheckMaskModel.
                            Cell.isMaskModel = isSelect == false ? CheckMaskModel(nItemID) : false;
                        }
                        else
                        {
                            // Rows past the end of the data are cleared and the whole row is
                            // hidden, so a short list leaves no empty rows visible.
                            Cell.ClearDisplay();
                            Cell.gameObject.SetActive(false);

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
    /// 检查当前宝物是否被选中
    /// </summary>
    /// <param name="nItemID"></param>
    /// <returns></returns>
    private bool CheckSelectFlag(long nItemID)
    {
        // Linear scan of the five slots; an ID of 0 matches any empty slot, so it returns true
        // while a slot is free.
        for (int i = 0; i < m_disSelect.Length; i++)
        {
            if (m_disSelect[i] == nItemID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 检查指定宝物是否应该被Mask
    /// </summary>
    /// <param name="nItemID"></param>
    /// <returns></returns>
    private bool CheckMaskModel(long nItemID)
    {
        // Returns true only when a target exists, its config is found, the slots already hold
        // nSrcAmount IDs and this item is not among them; for example, with nSrcAmount 3 and slots
        // [4, 5, 6, 0, 0], item 8 is masked and item 5 is not.
        if (m_nowCompositeQuality > 0)
        {
            CTreasureComposeUnitConfig cfg = CConfig.TreasureCompose.GetConfigByQuality(m_nowCompositeQuality);

            if (cfg != null)
            {
                if (GetSelectMaterls().Count >= cfg.nSrcAmount)
                {
                    if (CheckSelectFlag(nItemID) == false)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 点选宝物后触发列表中选中动作
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnSelectTreasureEvent(params object[] objs)
    {
        // The event's first parameter is the clicked treasure's item ID.
        long nItemID = EventDispatcher.GetParamValue<long>(0, objs);

        CheckSelectByID(nItemID);

        return null;
    }

    /// <summary>
    /// 检查指定宝物ID，点选后的变化
    /// </summary>
    /// <param name="nItemID"></param>
    private void CheckSelectByID(long nItemID)
    {
        // Unknown IDs are ignored, leaving the slots and the display unchanged.
        CItemUnitData item = CData.item.GetItemByID(nItemID);

        if (item != null)
        {
            bool isReplace = false;

            //选择的是另选中的材料，只是反选，不做特殊处理
            for (int i = 0; i < m_disSelect.Length; i++)
            {
                if (m_disSelect[i] == nItemID)
                {
                    m_disSelect[i] = 0;

                    isReplace = true;
                    break;
                }
            }

            if (isReplace == false)
            {
                //当前已经合成的材料足够，在未减少前的特殊过滤
                if (m_nowCompositeQuality > 0)
                {
                    CTreasureComposeUnitConfig cfg = CConfig.TreasureCompose.GetConfigByQuality(m_nowCompositeQuality);

                    if (cfg != null)
                    {
                        if (GetSelectMaterls().Count >= cfg.nSrcAmount)
                        {
                            return;
                        }
                    }
                }

                // A new ID takes the first empty slot; if all five slots are filled, it is not
                // added.
                for (int i = 0; i < m_disSelect.Length; i++)
                {
                    if (m_disSelect[i] == 0)
                    {
                        m_disSelect[i] = nItemID;
                        isReplace = true;
                        break;
                    }
                }
            }

            // The count is taken after the change. When it is 1, the target becomes the clicked
            // item's quality plus one, but only if a config for that quality exists; otherwise the
            // target stays as it was.
            if (GetSelectMaterls().Count == 1)//第一次选中
            {
                m_nowSelectItemID = nItemID;
                CTreasureComposeUnitConfig cfg = CConfig.TreasureCompose.GetConfigByQuality(item.nQuality + 1);
                if (cfg != null)
                {
                    m_nowCompositeQuality = item.nQuality + 1;
                    UpdateDisplay();
                }
            }
            else if (GetSelectMaterls().Count == 0)//取消了选中的
            {
                m_nowSelectItemID = 0;
                m_nowCompositeQuality = 0;
                UpdateDisplay();
            }

            UpdateMateralsIcon();

            // Refreshes the selected and masked flags on the pooled rows without rebuilding the
            // list.
            UpdateTreasureListSelect(nItemID);
        }
    }

    /// <summary>
    /// 获取当前选中的合成材料
    /// </summary>
    /// <returns></returns>
    private List<long> GetSelectMaterls()
    {
        // Collects the non-zero slots in slot order; for example, [7, 0, 9, 0, 0] yields [7, 9].
        List<long> nLstSelect = new List<long>();

        for (int i = 0; i < m_disSelect.Length; i++)
        {
            if (m_disSelect[i] > 0)
            {
                nLstSelect.Add(m_disSelect[i]);
            }
        }

        return nLstSelect;
    }

    /// <summary>
    /// 更新界面显示
    /// </summary>
    private void UpdateDisplay()
    {
        CreateUI();

        if (m_nowCompositeQuality == 0)
        {
            // With no target the list comes from GetTreasuresSuperQuality with quality 0; with a
            // target it holds only treasures one quality below it, which are the possible
            // ingredients.
            m_lstDisplay = CData.item.GetTreasuresSuperQuality(m_nowCompositeQuality, true, false, false);
        }
        else
        {
            m_lstDisplay = CData.item.GetTreasuresByQuality(m_nowCompositeQuality - 1, true, false);
        }

        m_lstDisplay.Sort(SortTreasure);

        // Resets the scroll position and the row range so the new list starts from the top.
        InitScrollViewWrapInfo();

        UpdateMaterals();
    }
    /// <summary>
    /// 更新消耗、材料，成功部分
    /// </summary>
    private void UpdateMaterals()
    {
        // Cost widgets are hidden first and shown again only for the cost entries the config
        // defines.
        m_goMeterialTitle.SetActive(false);
        m_itemMaterial_1.gameObject.SetActive(false);
        m_itemMaterial_2.gameObject.SetActive(false);

        if (m_nowCompositeQuality > 0)
        {
            m_btnFastAdd.gameObject.SetActive(false);
            m_btnComposite.gameObject.SetActive(true);

            CTreasureComposeUnitConfig cfg = CConfig.TreasureCompose.GetConfigByQuality(m_nowCompositeQuality);

            if (cfg != null)
            {
                m_labelCompositeQuality.text = CConfig.CString.FormatStr("treasure_fast_composite_title", CStringUtils.GetTreasureQualityName(m_nowCompositeQuality));
                // The rate is shown as nRate divided by 10; for example, a config value of 800 is
                // shown as 80.
                m_labelCompositeRate.text = CConfig.CString.FormatStr("treasure_composite_rate", cfg.nRate / 10);
                //消耗
                int ntotal = 0;
                if (cfg.nConsumeItemType1 > 0 && cfg.nConsumeItemAmount1 > 0)
                {
                    m_goMeterialTitle.SetActive(true);
                    m_itemMaterial_1.gameObject.SetActive(true);
                    m_itemMaterial_1.SetData(cfg.nConsumeItemType1, 0, 0, false, false);
                    ntotal = CData.item.GetAmountByTypeID(cfg.nConsumeItemType1);
                    // The amount label reads owned/needed, in green when the owned amount covers
                    // the need and in red when it does not.
                    if (ntotal >= cfg.nConsumeItemAmount1)
                    {
                        m_itemMaterial_1.amountLabel = Utils.FormatString("[a2ff00]", Utils.NumberToString(ntotal,true), "/", Utils.NumberToString(cfg.nConsumeItemAmount1,true));
                    }
                    else
                    {
                        m_itemMaterial_1.amountLabel = Utils.FormatString("[ff3131]", Utils.NumberToString(ntotal,true), "/", Utils.NumberToString(cfg.nConsumeItemAmount1,true));
                    }
                }
                if (cfg.nConsumeItemType2 > 0 && cfg.nConsumeItemAmount2 > 0)
                {
                    m_itemMaterial_2.gameObject.SetActive(true);
                    m_itemMaterial_2.SetData(cfg.nConsumeItemType2, 0, 0, false, false);
                    ntotal = CData.item.GetAmountByTypeID(cfg.nConsumeItemType2);
                    if (ntotal >= cfg.nConsumeItemAmount2)
                    {
                        m_itemMaterial_2.amountLabel = Utils.FormatString("[a2ff00]", Utils.NumberToString(ntotal,true), "/", Utils.NumberToString(cfg.nConsumeItemAmount2,true));
                    }
                    else
                    {
                        m_itemMaterial_2.amountLabel = Utils.FormatString("[ff3131]", Utils.NumberToString(ntotal,true), "/", Utils.NumberToString(cfg.nConsumeItemAmount2,true));
                    }
                }

                //Radius
                int nradius = 160;

                for (int i = 0; i < m_lstMaterials.Count; i++)
                {
                    //angle
                    int angle = 360 / cfg.nSrcAmount * i + 90;

                    float sin = Mathf.Cos(Mathf.PI * angle / 180) * nradius;
                    float cos = Mathf.Sin(Mathf.PI * angle / 180) * nradius;

                    // Slots beyond nSrcAmount are hidden, so at most five materials can be shown.
                    if (i < cfg.nSrcAmount)
                    {
                        m_lstMaterials[i].gameObject.SetActive(true);
                        m_lstMaterials[i].transform.localPosition = new Vector3(sin, cos, 0);
                    }
                    else
                    {
                        m_lstMaterials[i].gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // With no target, the costs are cleared, the fast-add button replaces the fuse button,
            // the labels are emptied, and all material cells are moved to the centre and hidden.
            m_itemMaterial_1.ClearDisplay();
            m_itemMaterial_2.gameObject.SetActive(false);
            m_itemMaterial_2.ClearDisplay();

            m_btnFastAdd.gameObject.SetActive(true);
            m_btnComposite.gameObject.SetActive(false);

            m_labelCompositeQuality.text = string.Empty;    //合成品质
            m_labelCompositeRate.text = string.Empty;       //合成概率
            //消耗
            m_itemMaterial_1.ClearDisplay();
            m_itemMaterial_2.ClearDisplay();
            m_itemMaterial_2.gameObject.SetActive(false);

            for (int i = 0; i < m_lstMaterials.Count; i++)
            {
                m_lstMaterials[i].transform.localPosition = Vector3.zero;
                m_lstMaterials[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Orders treasures ascending by their item type's nQuery, then star, then strengthening level,
    /// then item ID; if either item is null, the two compare as equal.
    /// </summary>
    private int SortTreasure(CItemUnitData itemData1, CItemUnitData itemData2)
    {
        if (itemData1 != null && itemData2 != null)
        {
            CItemTypeUnitConfig itemType1 = CConfig.ItemType.GetItemTypeByID(itemData1.nItemTypeID);
            CItemTypeUnitConfig itemType2 = CConfig.ItemType.GetItemTypeByID(itemData2.nItemTypeID);

            if (itemType1.nQuery < itemType2.nQuery)
            {
                return -1;
            }
            else if (itemType1.nQuery > itemType2.nQuery)
            {
                return 1;
            }

            if (itemData1.nStar < itemData2.nStar)
            {
                return -1;
            }
            else if (itemData1.nStar > itemData2.nStar)
            {
                return 1;
            }

            if (itemData1.nStrengthLev < itemData2.nStrengthLev)
            {
                return -1;
            }
            else if (itemData1.nStrengthLev > itemData2.nStrengthLev)
            {
                return 1;
            }

            if (itemData1.nItemID < itemData2.nItemID)
            {
                return -1;
            }
            else if (itemData1.nItemID > itemData2.nItemID)
            {
                return 1;
            }
        }
        return 0;
    }

    private void UpdateMateralsIcon()
    {
        // Copies slot i into material cell i; the else branch zeroes any cell beyond the five
        // slots.
        for (int i = 0; i < m_lstMaterials.Count; i++)
        {

            if (i < m_disSelect.Length)
            {
                m_lstMaterials[i].data = m_disSelect[i];
            }
            else
            {
                m_lstMaterials[i].data = 0;
            }
        }
    }

    private void UpdateTreasureListSelect(long nNowSelectItemID)
    {
        // Walks every pooled row cell; cells with data 0 hold no treasure and are reset to
        // unselected and unmasked.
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
}
