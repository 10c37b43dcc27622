/*
 * Runs the honor shop screen: six war-area tabs at the top, a two-column grid of shop entries for
 * the selected area, the exchange item at the bottom and the selected area's rank and progress
 * bar. Awake caches the child widgets and registers five game-world events, and OnDestroy
 * unregisters the same five. The load-complete event for this panel fills the tabs, builds the
 * grid and shows the item and honor info. Later area-change, exchange and purchase events refresh
 * only the parts they touch. m_nSelectHonorAreaID is the shared state that picks the item list,
 * the shop type given to each entry and the honor figures shown.
 */
using UnityEngine;

/// <summary>
/// 荣誉商店
/// </summary>
public class HonorPanel : MonoBehaviour
{
    /// <summary>
    /// Indexed by area ID minus one when the selection changes, but filled in dictionary order on
    /// load, so the honor dictionary must hold at most six areas, with the first one being area 1.
    /// </summary>
    HonorAreaInfo[] m_listHonorAreaInfo = new HonorAreaInfo[MAX_HONOR_AREA_AMOUNT];//战区信息
    const int MAX_HONOR_AREA_AMOUNT = 6;//战区最大数量
    const int SHOP_TYPE_BASE = 28;//荣誉商店类型基值

    /// <summary>
    /// Pool of grid entries. RefreshShopScrollView reuses entries by index, adds new ones only past
    /// the end and hides the surplus, so the pool grows but never shrinks.
    /// </summary>
    System.Collections.Generic.List<HonorShopChild> listShopChild = new System.Collections.Generic.List<HonorShopChild>();//商店子项列表
    /// <summary>
    /// Template cloned for each new grid entry; hidden at the end of Awake so it never shows as an
    /// item itself.
    /// </summary>
    HonorShopChild m_childHonorShop;//商店子项模板
    UIScrollView m_scrollviewHonorShop;//滚动条
    UIPanel m_panelScrollView;//滚动条UIPanel
    /// <summary>
    /// Restored by ChangeSelectHonorArea so a newly chosen area's list starts at its first row.
    /// </summary>
    readonly Vector3 INIT_SCROLL_VIEW_POS = new Vector3(-20, -50, 0);//滚动条初始局部位置

    UITexture m_iconUseItem;//道具图标
    UILabel m_labelUseItemAmount;//道具拥有数量

    UILabel m_txtAreaName;//战区
    UILabel m_txtHonorName;//阶位名
    UISlider m_honorSlider;//阶位条
    GameObject m_Jindutiao; //进度条转动图片
    ExButton m_btnAddHonor;//增加荣誉按钮

    /// <summary>
    /// One-based area ID; subtract one before indexing m_listHonorAreaInfo.
    /// </summary>
    int m_nSelectHonorAreaID = 1;//选中的战区 （默认1）

    /// <summary>
    /// Set only by UpdateHonorInfo when the progress label is found, and read by OnClickAddHonorBtn
    /// to block adding honor to a full rank.
    /// </summary>
    bool m_isMax = false;//荣誉是否满了

    void Awake()
    {
        Transform traTop = this.transform.FindChild("Top");
        Transform traCenter = this.transform.FindChild("Center");
        Transform traBottom = this.transform.FindChild("Bottom");

        for (int i = 0; i < MAX_HONOR_AREA_AMOUNT; i++)
        {
            m_listHonorAreaInfo[i] = traTop.FindChild("AreaInfo" + i).GetComponent<HonorAreaInfo>();
        }

        m_childHonorShop = traCenter.FindChild("HonorShopChild").GetComponent<HonorShopChild>();
        m_scrollviewHonorShop = traCenter.FindChild("ScrollView").GetComponent<UIScrollView>();
        m_panelScrollView = m_scrollviewHonorShop.transform.GetComponent<UIPanel>();
        m_iconUseItem = traBottom.FindChild("Texture").GetComponent<UITexture>();
        m_labelUseItemAmount = traBottom.FindChild("HaveAmountLabel").GetComponent<UILabel>();
        m_txtAreaName = this.transform.FindChild("HonorInfo/AreaName").GetComponent<UILabel>();
        m_txtHonorName = this.transform.FindChild("HonorInfo/HonorName").GetComponent<UILabel>();
        m_honorSlider = this.transform.FindChild("HonorInfo/Slider").GetComponent<UISlider>();
        m_Jindutiao = this.transform.FindChild("HonorInfo/Slider/Thumb/UI_Jindutiao").gameObject;
        m_btnAddHonor = this.transform.FindChild("HonorInfo/BtnAddHonor").GetComponent<ExButton>();
        m_btnAddHonor.onClick.Add(new EventDelegate(OnClickAddHonorBtn));

        UIEventListener.Get(m_iconUseItem.gameObject).onClick = ClickUseItem;//绑定道具点击事件
        UIEventListener.Get(this.transform.FindChild("HonorInfo/HelpBtn").gameObject).onClick = ClickHelpBtn;
        UIEventListener.Get(traBottom.FindChild("RankBtn").gameObject).onClick = ClickRankBtn;

        // Each handler registered here is removed in OnDestroy; keep the two lists in step, or a
        // destroyed panel keeps receiving events.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadeUICompelte);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", ShowUIToScreen);
        EventDispatcher.GameWorld.Regist("ExchangeHonor", ExchangeHonorResult);
        EventDispatcher.GameWorld.Regist("ChangeSelectHonorArea", ChangeSelectHonorArea);
        EventDispatcher.GameWorld.Regist("BuyShopItem", BuyShopItemSucc);

        // Clones are switched back on with SetActive(true) right after AddChild in
        // RefreshShopScrollView.
        m_childHonorShop.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadeUICompelte);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", ShowUIToScreen);
        EventDispatcher.GameWorld.UnRegist("ExchangeHonor", ExchangeHonorResult);
        EventDispatcher.GameWorld.UnRegist("ChangeSelectHonorArea", ChangeSelectHonorArea);
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", BuyShopItemSucc);
    }

    // 关闭按钮回调事件
    void ClickCloseBtn(GameObject go)
    {
    }

    //加载成功
    object OnLoadeUICompelte(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // The load event fires for every panel, so only this panel's ID triggers the first fill.
        if (nPanelID == (int)ENUM_UIPanel.UIPanel_HonorShopPanel)
        {
            System.Collections.Generic.Dictionary<int, CHonorUnitConfig> dicHonor = CConfig.Honor.GetHonorDic();
            int i = 0;
            foreach (var item in dicHonor)
            {
                m_listHonorAreaInfo[i].SetHonorAreaInfo(item.Key);

                // Only the first tab is marked selected and every other tab is cleared, which
                // matches the default area ID of 1.
                if (i == 0)
                {
                    m_listHonorAreaInfo[i].SetSelectStatus(true);
                }
                else
                {
                    m_listHonorAreaInfo[i].SetSelectStatus(false);
                }

                i++;
            }

            RefreshShopScrollView();

            //设置交换道具信息
            SetUseItem();

            //信息更新
            UpdateHonorInfo();
        }

        return null;
    }

    //显示UIPanel
    object ShowUIToScreen(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // Opening the boss main panel hides this panel instead of destroying it, so its event
        // handlers stay registered.
        if (nPanelID == (int)ENUM_UIPanel.UIPanel_BossMainPanel)
        {
            // 该面板显示时，关闭荣誉商店
            gameObject.SetActive(false);
        }

        return null;
    }

    //兑换荣誉点结果
    object ExchangeHonorResult(params object[] objs)
    {
        int nArea = EventDispatcher.GetParamValue<int>(0, objs)/*战区id*/;
        int n = EventDispatcher.GetParamValue<int>(1, objs)/*增加多少点（-1 兑换失败）*/;

        // A failed exchange (-1) or an area outside 1..6 skips the tip, but the item amount and
        // honor info below are still refreshed.
        if (n > 0 && nArea >= 1 && nArea <= MAX_HONOR_AREA_AMOUNT)
        {//兑换成功

            //减少的战区id
            int nDelPow = 0;//减少的百份比
            // Returns the opposing area that loses honor and fills nDelPow as a per-mille rate.
            int nDelArea = CConfig.HonorAgainst.GetAgainstID(nArea, ref nDelPow);

            if (nDelArea >= 1 && nDelArea <= MAX_HONOR_AREA_AMOUNT)
            {
                //道具信息
                CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(CConfig.Config.nAddHonorItemTypeID);
                if (null != itemType)
                {
                    CHonorUnitConfig honorInfoAdd = CConfig.Honor.GetData(nArea);
                    CHonorUnitConfig honorInfoDel = CConfig.Honor.GetData(nDelArea);
                    if (null != honorInfoAdd && null != honorInfoDel)
                    {
                        //增加的荣誉点
                        int nAddHononr = n * itemType.nEXP/*兑换比例*/;
                        // Builds up to three tip lines: honor gained, honor lost by the opposing
                        // area and story value gained. A newline is added only when an earlier
                        // line exists.
                        string strTips = string.Empty;
                        bool bHaveLW = false;
                        if (nAddHononr > 0)
                        {
                            strTips += CConfig.CString.FormatStr("honor_exchange_add_tips", new object[] { honorInfoAdd.strName, nAddHononr });
                            bHaveLW = true;
                        }

                        // Per-mille loss: with n 2, nEXP 50 and nDelPow 200, nAddHononr is 100 and
                        // nDel is 100 * 200 / 1000 = 20.
                        int nDel = nAddHononr * nDelPow / 1000;
                        if (nDel > 0)
                        {
                            if (bHaveLW)
                            { strTips += "\n"; }
                            strTips += CConfig.CString.FormatStr("honor_exchange_del_tips", new object[] { honorInfoDel.strName, nDel });
                            bHaveLW = true;
                        }

                        // Also per mille: with 100 honor and a rate of 300, the story value gained
                        // is 30.
                        int nAddStori = nAddHononr * CConfig.Config.nHonorAndStoryChangeRate / 1000;//增加的故事值
                        if (nAddStori > 0)
                        {
                            if (bHaveLW)
                            { strTips += "\n"; }
                            strTips += CConfig.CString.FormatStr("honor_exchange_stroy_add_tips", new object[] { nAddStori });
                        }

                        CUIPanelContral.ShowTip(strTips);
                    }
                }
            }
            
        }

        // Runs whatever the outcome, because the exchange always consumes or checks the item.
        UpdateUseItemAmount();

        //信息更新
        UpdateHonorInfo();

        return null;
    }

    // 帮助
    void ClickHelpBtn(GameObject go)
    {
        CUIPanelContral.ShowHelpPanel(1009);
    }

    //刷新商店滚动条
    void RefreshShopScrollView()
    {
        // The item list type is the base plus the area ID, so area 1 reads list type 29.
        System.Collections.Generic.List<CShopItemUnitConfig> listItemConfig = CConfig.ShopItem.GetShopItems(SHOP_TYPE_BASE + m_nSelectHonorAreaID);

        int nListAmount = listShopChild.Count;

        if (null != listItemConfig && listItemConfig.Count > 0)
        {
            for (int i = 0; i < listItemConfig.Count; i++)
            {
                // Past the pool's end: clone the template, place it in the grid and add it to the
                // pool. Otherwise reuse the pooled entry.
                if (i >= nListAmount)
                {
                    GameObject item = NGUITools.AddChild(m_scrollviewHonorShop.gameObject, m_childHonorShop.gameObject) as GameObject;
                    if (null != item)
                    {
                        item.SetActive(true);

                        item.transform.localPosition = GetChildPos(i);
                        HonorShopChild script = item.GetComponent<HonorShopChild>();
                        if (null != script)
                        {
                            // The shop type counts up from ENUM_SHOP_HONOR by area (area 1 gives
                            // ENUM_SHOP_HONOR). HonorShopChild.ClickExchangeBtn reverses this to
                            // recover the area ID.
                            script.SetHonorShopChildInfo(listItemConfig[i].nID, (int)ENUM_Shop.ENUM_SHOP_HONOR + m_nSelectHonorAreaID - 1 /*物品商店实际类型*/);
                            listShopChild.Add(script);

                            // Counts only entries that were created and added, so the hiding loop
                            // below never indexes past the pool.
                            nListAmount++;
                        }
                    }
                }
                else
                {
                    listShopChild[i].gameObject.SetActive(true);
                    listShopChild[i].SetHonorShopChildInfo(listItemConfig[i].nID, (int)ENUM_Shop.ENUM_SHOP_HONOR + m_nSelectHonorAreaID - 1 /*物品商店实际类型*/);
                }
            }
        }


        // Hides pooled entries the current list does not use. With a pool of 8 and 5 items,
        // entries 5, 6 and 7 are hidden.
        for (int i = listItemConfig.Count; i < nListAmount; i++)
        {
            listShopChild[i].gameObject.SetActive(false);
        }
    }

    //获取子项的位置
    Vector3 GetChildPos(int nListAmount)
    {
        // Two columns, 390 apart and 100 per row: index 3 gives row 1, column 1, which places it
        // at (201, 10).
        int nRow = nListAmount / 2;
        int nColumn = nListAmount % 2;
        return new Vector3(-189 + nColumn * 390f, 110 - nRow * 100, 0);
    }

    //改变战区
    object ChangeSelectHonorArea(params object[] objs)
    {
        int nArea = EventDispatcher.GetParamValue<int>(0, objs);
        // Ignores the area already shown and any ID outside 1..6.
        if (nArea != m_nSelectHonorAreaID && nArea - 1 >= 0 && nArea - 1 < MAX_HONOR_AREA_AMOUNT)
        {
            m_listHonorAreaInfo[m_nSelectHonorAreaID - 1].SetSelectStatus(false);
            m_listHonorAreaInfo[nArea - 1].SetSelectStatus(true);
            m_nSelectHonorAreaID = nArea;

            //刷新滚动条
            m_scrollviewHonorShop.transform.localPosition = INIT_SCROLL_VIEW_POS;
            // Together with the transform reset above, zeroing the clip offset puts the scroll
            // view back at its starting view.
            m_panelScrollView.clipOffset = Vector2.zero;
            RefreshShopScrollView();
            UpdateHonorInfo();
        }

        return null;
    }

    //购买item成功
    object BuyShopItemSucc(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("buySuccess");
        // Re-runs the entry setup so buy counts and the gray "exchanged" state reflect the
        // purchase.
        RefreshShopScrollView();

        UpdateUseItemAmount();

        return null;
    }

    void SetUseItem()
    {
        // Loads the icon for the configured honor item, then shows how many the player holds.
        CResManager.singleton.LoadItemUIRes(m_iconUseItem, CConfig.Config.nAddHonorItemTypeID, string.Empty);

        UpdateUseItemAmount();
    }

    //更新使用道具数量
    void UpdateUseItemAmount()
    {
        m_labelUseItemAmount.text = CData.item.GetAmountByTypeID(CConfig.Config.nAddHonorItemTypeID).ToString();
    }

    //荣誉排名
    void ClickRankBtn(GameObject go)
    {
        CUIPanelContral.ShowHonorRankPanel();
    }

    // 点击道具
    void ClickUseItem(GameObject go)
    {
        int nID = CConfig.Config.nAddHonorItemTypeID;
        CItemTypeUnitConfig pData = CConfig.ItemType.GetItemTypeByID(nID);
        if (pData != null)
        {
            CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0, nID, 0,-1,0,0,0, 1), false, false, true);
        }
    }

    //更新信息
    void UpdateHonorInfo()
    {
        System.Collections.Generic.Dictionary<int, CHonorUnitConfig> dicHonor = CConfig.Honor.GetHonorDic();

        // Looks up keys 1..Count, which assumes area IDs are consecutive from 1, and stops at the
        // selected area.
        for (int i = 1; i <= dicHonor.Count; i++)
        {
            if (dicHonor[i].nID == m_nSelectHonorAreaID)
            {
                m_txtAreaName.text = dicHonor[i].strName;

                int nCurHonor = 0;
                int nNextHonor = 0;

                // Returns the rank name for the player's honor in this area and fills the current
                // and next thresholds through the ref arguments.
                m_txtHonorName.text = CConfig.HonorLvl.GetHonorLevName(CData.playerInfo.GetHonorByAreaID(m_nSelectHonorAreaID), ref nCurHonor, ref nNextHonor);

                // Fraction of the way to the next threshold: 30 of 120 gives 0.25.
                m_honorSlider.value = (nCurHonor * 1f) / nNextHonor;

                UILabel labelSliderValue = m_honorSlider.transform.FindChild("Value").GetComponent<UILabel>();
                if (labelSliderValue != null)
                {
                    // Current at or above next counts as full. This sets m_isMax and shows the
                    // full text instead of "cur/next".
                    if (nCurHonor >= nNextHonor)
                    {
                        m_isMax = true;
                        labelSliderValue.text = CConfig.CString.FormatStr("honor_is_full");
                    }
                    else
                    {
                        m_isMax = false;
                        labelSliderValue.text = nCurHonor + "/" + nNextHonor;
                    }
                }
                //进度条转动,荣誉为0时不转动
                if (nCurHonor == 0)
                {
                    m_Jindutiao.SetActive(false);
                }
                else
                {
                    m_Jindutiao.SetActive(true);
                }

                break;
            }
        }
    }

    void OnClickAddHonorBtn()
    {
        // A full rank shows a tip and stops before the item check.
        if (m_isMax)
        {
            CUIPanelContral.ShowTipByKey("honor_max_add_tips");
            return;
        }

        int nAmount = CData.item.GetAmountByTypeID(CConfig.Config.nAddHonorItemTypeID);
        if (nAmount <= 0)
        {
            CItemTypeUnitConfig itemtype = CConfig.ItemType.GetItemTypeByID(CConfig.Config.nAddHonorItemTypeID);
            if (null != itemtype)
            {
                CUIPanelContral.ShowTipByKey("honor_use_item_not_enough", new object[] { itemtype.strName });
            }
        }
        else
        {
            // Stores the selected area in global data before loading the amount panel.
            CGlobalData.nHonorAreaID = m_nSelectHonorAreaID;
            CUIManager.singleton.LoadUIPanelToScene((int)ENUM_UIPanel.UIPanel_EquipAmountPanel);
        }
    }
}
