/*
 * Drives the big map panel, which has two tabs sharing one city filter. The map tab places city
 * markers, the player and the world boss by converting world coordinates into map-widget pixels.
 * The governor tab lists cities sorted by level and prefect. Events registered in Awake and
 * removed in OnDestroy feed the panel: showing it runs InitScreen, which builds the markers once
 * and issues data queries, and events such as WorldBossInfo and strOccupyCityRoleQuery refresh the
 * view afterwards. UpdateUI also runs every LateUpdate while a control role exists, and filter
 * changes set a flag so the governor list is laid out again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BigMapPanel : MonoBehaviour
{
    private const int CITY_FILTER_ALL = 0;
    private const string SPRITE_TAG_NORMAL = "btnBg2";
    private const string SPRITE_TAG_SELECT = "btnBg1";
    private const int FONT_SIZE_NORMAL = 20;
    private const int FONT_SIZE_SELECT = 25;
    /// <summary>
    /// When the UI with this ID (the city main panel) finishes loading, the big map closes itself;
    /// see OnLoadUICompleteEvent.
    /// </summary>
    private const int LOAD_UI_ID_CLOSE_BIG_MAP = CUIIDDefine.UI_CITY_MAIN_PANEL;
    
    // 平砖区的大地图 和客户端的坐标转换
    private const float SMALL_MAP_TERRAIN_SIZE_X = 80.0f;
    /// <summary>
    /// GetPos scales a position by 0.001 and then divides it by these sizes, so a value of 80 on X
    /// or 50 on Y lands at one full map width or height before the scale factors apply.
    /// </summary>
    private const float SMALL_MAP_TERRAIN_SIZE_Y = 50.0f;

    /// <summary>
    /// Scale and offset multipliers read by GetPos; Awake overwrites these serialized defaults, so
    /// inspector values are replaced at start-up.
    /// </summary>
    public float m_ScaleX = 1.28f;
    public float m_ScaleY = 1.28f;
    public float m_nX = 10.3f;
    public float m_nY = 9.9f;

    private GameObject m_goPlayer;//玩家自身
    private GameObject m_goBoss;//世界boss
    private UIWidget m_widgetMap;//地图节点
    private Transform m_transMap;//地图坐标位置
    private GameObject m_goCitys;//城市节点
    private UIWidget m_widgetGovernor;//主管切换
    private GameObject m_goCityListItem;//城市列表
    private GameObject m_goBtnCityOwn;//只看自己城市按钮
    private Transform m_transSwitchBtns;//切换按钮节点
    private Transform m_transSelect;//选中标记
    private UITable m_table;//城市列表
    private UIWidget m_widgetDragCollider;
    /// <summary>
    /// One marker per city, built once in InitCity and kept for the panel's lifetime; index order
    /// follows the config list.
    /// </summary>
    private List<BigMapSubCityItem> m_lstCityItems = new List<BigMapSubCityItem>();
    /// <summary>
    /// Governor list rows in sorted order, built once in InitCityList.
    /// </summary>
    private List<BigMapSubCityListItem> m_lstCityListItem = new List<BigMapSubCityListItem>();

    private UITexture m_textureMap;//一张纹理图片
    private UISprite m_spriteBtnWorldMap;//切换世界地图按钮
    private UILabel m_labelBtnWorldMap;//切换世界地图未选中
    private UILabel m_labelBtnWorldMapSelect;//切换世界地图选中
    private UISprite m_spriteBtnGovernor;//切换主管系统按钮
    private UILabel m_labelBtnGovernor;
    private UILabel m_labelBtnGovernorSelect;
    private UISprite m_spriteBtnGuildWar;
    private UILabel m_labelBtnGuildWar;
    private UILabel m_labelBtnGuildWarSelect;
    private BigMapSubCityFilter m_cityFilter;//城市筛选
    private BigMapSubCityItem m_cityItem;//单个城市

    /// <summary>
    /// Cities holding a stationed role, keyed by city ID; only the presence of a key is read.
    /// </summary>
    private Dictionary<int, int> m_dictStationedCity;
    /// <summary>
    /// Set when the filter changes or the list is first built; UpdateGovernorList lays the rows out
    /// only while it is true, then clears it.
    /// </summary>
    private bool m_bForceUpdateGovernor;


    void Awake()
    {
        CreateUI();

        // These replace both the field initializers and any inspector values before GetPos first
        // reads them.
        m_ScaleX = 1.25f;
        m_ScaleY = 1.25f;
        m_nX = 9.98f;
        m_nY = 9.64f;

        // Every registration here has a matching UnRegist in OnDestroy; keep the two lists in step
        // when adding an event.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("strOccupyCityRoleQuery", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("str_big_map_panel_update_ui", OnEventChangeFilter);
        EventDispatcher.GameWorld.Regist("WorldBossInfo", OnQueryWorldBoss);
        EventDispatcher.GameWorld.Regist("WorldBossStatus", OnQueryWorldBoss);
        EventDispatcher.GameWorld.Regist("event_big_map_show_city_filter", OnEventShowCityFilter);
        EventDispatcher.GameWorld.Regist("event_big_map_show_select_city_info", OnEventShowSelectCityInfo);
        EventDispatcher.GameWorld.Regist("strSocialMoveToCity", OnEventSocialMoveToCity);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("strOccupyCityRoleQuery", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("str_big_map_panel_update_ui", OnEventChangeFilter);
        EventDispatcher.GameWorld.UnRegist("WorldBossInfo", OnQueryWorldBoss);
        EventDispatcher.GameWorld.UnRegist("WorldBossStatus", OnQueryWorldBoss);
        EventDispatcher.GameWorld.UnRegist("event_big_map_show_city_filter", OnEventShowCityFilter);
        EventDispatcher.GameWorld.UnRegist("event_big_map_show_select_city_info", OnEventShowSelectCityInfo);
        EventDispatcher.GameWorld.UnRegist("strSocialMoveToCity", OnEventSocialMoveToCity);
    }

    /// <summary>
    /// Refreshes the active tab every frame, then places the player marker. The role's world X and
    /// Z are multiplied by 1000 because GetPos expects thousandths: X = 40 becomes 40000, which is
    /// 0.5 of the map width before scaling.
    /// </summary>
    void LateUpdate()
    {
        if (CSocialRole.controlRole != null && m_goPlayer != null)
        {
            UpdateUI();

            Utils.SetActiveSafety(m_goPlayer, true);

            m_goPlayer.transform.localPosition = GetPos(CSocialRole.controlRole.transform.position.x * 1000f,
                CSocialRole.controlRole.transform.position.z * 1000f);
        }
    }

    /// <summary>
    /// Places each city marker from its config position via GetCityPos; a marker with a
    /// non-positive ID or no config keeps its old position.
    /// </summary>
    private void UpdateCityPos()
    {
        if (m_lstCityItems != null && m_lstCityItems.Count > 0)
        {
            for (int i = 0; i < m_lstCityItems.Count; i++)
            {
                int nCityID = m_lstCityItems[i].cityID;
                if (nCityID <= 0)
                {
                    continue;
                }

                CCityTypeUnitConfig config = CConfig.CityType.GetCityByID(nCityID);
                if (config == null)
                {
                    continue;
                }

                Vector2 posCity = GetCityPos(config);
                m_lstCityItems[i].transform.localPosition = new Vector3(posCity.x, posCity.y);
            }
        }
    }

    #region CreateUI
    /// <summary>
    /// 创建UI
    /// </summary>
    private void CreateUI()
    {
        // The same GoMap node supplies both the widget, whose size GetPos uses, and the transform,
        // whose local position GetPos uses as an offset.
        Utils.AttachComponentByPath(ref m_widgetMap, transform, "GoMap", false, true);
        Utils.AttachComponentByPath(ref m_transMap, transform, "GoMap", false, true);

        Utils.AttachGameObjectByPath(ref m_goCitys, transform, "GoMap/Citys", false, true);
        Utils.AttachGameObjectByPath(ref m_goPlayer, transform, "GoMap/Citys/Player", false, true);

        Utils.AttachGameObjectByPath(ref m_goBoss, transform, "GoMap/Citys/Boss", false, true);
        Utils.SetActiveSafety(m_goBoss, false);

        // m_cityItem and m_goCityListItem are templates: hidden here and cloned in InitCity and
        // InitCityList.
        Utils.AttachComponentByPath(ref m_cityItem, transform, "GoMap/CityItem", false, true);
        Utils.SetActiveSafety(m_cityItem, false);

        Utils.AttachComponentByPath(ref m_textureMap, transform, "TextureMap", false, true);

        Utils.AttachComponentByPath(ref m_cityFilter, transform, "AnchorTopRight/CityFilter", false, true);
        Utils.AttachGameObjectByPath(ref m_goBtnCityOwn, transform, "AnchorTopRight/CityFilter/BtnCityOwn", false, true);

        Utils.AttachComponentByPath(ref m_spriteBtnWorldMap, transform, "AnchorBottomRight/GoSwitchBtns/BtnWorldMap", false, true);
        Utils.AttachComponentByPath(ref m_labelBtnWorldMap, transform, "AnchorBottomRight/GoSwitchBtns/BtnWorldMap/Label", false, true);
        Utils.AttachComponentByPath(ref m_labelBtnWorldMapSelect, transform, "AnchorBottomRight/GoSwitchBtns/BtnWorldMap/LabelSelect", false, true);

        Utils.AttachComponentByPath(ref m_spriteBtnGovernor, transform, "AnchorBottomRight/GoSwitchBtns/BtnGovernor", false, true);
        Utils.AttachComponentByPath(ref m_labelBtnGovernor, transform, "AnchorBottomRight/GoSwitchBtns/BtnGovernor/Label", false, true);
        Utils.AttachComponentByPath(ref m_labelBtnGovernorSelect, transform, "AnchorBottomRight/GoSwitchBtns/BtnGovernor/LabelSelect", false, true);

        Utils.AttachComponentByPath(ref m_spriteBtnGuildWar, transform, "AnchorBottomRight/GoSwitchBtns/BtnGuildWar", false, true);
        Utils.AttachComponentByPath(ref m_labelBtnGuildWar, transform, "AnchorBottomRight/GoSwitchBtns/BtnGuildWar/Label", false, true);
        Utils.AttachComponentByPath(ref m_labelBtnGuildWarSelect, transform, "AnchorBottomRight/GoSwitchBtns/BtnGuildWar/LabelSelect", false, true);

        Utils.AttachComponentByPath(ref m_transSwitchBtns, transform, "AnchorBottomRight/GoSwitchBtns", false, true);

        Utils.AttachComponentByPath(ref m_widgetGovernor, transform, "GoGovernor", false, true);
        Utils.AttachComponentByPath(ref m_table, transform, "GoGovernor/GoCityList/Scroll View/Table", false, true);
        Utils.AttachGameObjectByPath(ref m_goCityListItem, transform, "GoGovernor/GoCityList/Scroll View/Table/CityListItem", false, true);
        Utils.SetActiveSafety(m_goCityListItem, false);

        Utils.AttachComponentByPath(ref m_transSelect, transform, "GoMap/Citys/Select", false, true);

        Utils.AttachComponentByPath(ref m_widgetDragCollider, transform, "GoGovernor/GoCityList/DragCollider", false, true);

        // No city markers exist yet, so this parks the select marker.
        SetSelectPosByCityID(CITY_FILTER_ALL);

        Utils.UIOnClick(m_spriteBtnWorldMap.gameObject, OnClickBtnWorldMap, true);
        Utils.UIOnClick(m_spriteBtnGovernor.gameObject, OnClickBtnGovernor, true);
        Utils.UIOnClick(m_spriteBtnGuildWar.gameObject, OnClickBtnGuildWar, true);
    }
    #endregion

    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nType = EventDispatcher.GetParamValue<int>(0, objs);
        if (nType == LOAD_UI_ID_CLOSE_BIG_MAP)
        {
            CUIManager.singleton.PopUIPanel(gameObject);
        }
        return null;
    }


    /// <summary>
    /// 初始化UI
    /// </summary>
    private void InitScreen()
    {
        // Markers must exist before UpdateUI and the tab handlers run, since both walk
        // m_lstCityItems.
        InitCity();
        UpdateUI();

        // The tab is chosen by CGlobalData.nBigMapOpenModel; any value other than the city-list
        // model opens the map tab.
        if(CGlobalData.nBigMapOpenModel == CommonDefine.BIG_MAP_OPEN_MODEL_MAP)
        {
            OnClickBtnWorldMap(null);
        }
        else if (CGlobalData.nBigMapOpenModel == CommonDefine.BIG_MAP_OPEN_MODEL_CITY_LIST)
        {
            OnClickBtnGovernor(null);
        }
        else
        {
            OnClickBtnWorldMap(null);
        }

        // The queries run after the tab is shown, so the first draw uses the current CData values
        // and the events registered in Awake refresh it later.
        CData.taskData.QueryTaskList(0);
        CData.duplicate.QueryWorldBossStatus();
        CData.duplicate.QueryWorldBossInfo();
        CData.cityInfo.QueryDrunkeryInfo();
        CData.cityInfo.QueryCityTradeInfo();
        CData.cityInfo.QueryCityInfoList();
        CData.cityInfo.QueryCityGuardRoles();
    }

    object OnQueryWorldBoss(params object[] objs)
    {
        UpdateBoss();

        return null;
    }

    /// <summary>
    /// 更新ui
    /// </summary>
    private void UpdateUI()
    {
        // The tab handlers set one of these widgets to alpha 1 and the other to 0, so alpha
        // doubles as the current-tab flag.
        if (m_widgetMap.alpha == 1f)
        {
            UpdateCity();
            UpdateCityPos();
            UpdateFame();
        }
        else if (m_widgetGovernor.alpha == 1f)
        {
            UpdateGovernorList();
        }
    }

    #region InitCity
    /// <summary>
    /// 初始化城市列表
    /// </summary>
    private void InitCity()
    {
        //过滤器优化
        if( CData.social.bigMapFilterCityLevel == (int)BigMapFilter.CityFilter.All )
        {
            m_cityFilter.SetAllFilterOn();
        }
        else
        {
            if (CData.social.bigMapFilterCityLevel > (int)BigMapFilter.CityFilter.Lv4)
            {
                CData.social.bigMapFilterCityLevel = (int)BigMapFilter.CityFilter.Lv4;
            }

            // Turns on the stored slot, every level slot below it and slot 5, then resets the
            // stored value to All so the preset applies to this opening only. For example, a
            // stored 3 turns on slots 3, 2, 1 and 5.
            m_cityFilter.SetOneFilterOn(CData.social.bigMapFilterCityLevel);
            CData.social.bigMapFilterCityLevel = (int)BigMapFilter.CityFilter.All;
        }

        // Markers are built only once; later openings reuse them, and UpdateCity refreshes their
        // state.
        if (m_lstCityItems.Count <= 0)
        {
            List<CCityTypeUnitConfig> lstCityConfig = CConfig.CityType.GetCityListByLevel(0, true);

            for (int i = 0; i < lstCityConfig.Count; i++)
            {
                if (lstCityConfig[i] == null)
                {
                    continue;
                }

                BigMapSubCityItem item = NGUITools.AddChild(m_goCitys, m_cityItem.gameObject).GetComponent<BigMapSubCityItem>();
                item.gameObject.SetActive(true);
                item.cityID = lstCityConfig[i].nID;
                // isShow comes from the checkbox slot equal to the city level; IsFilter returns
                // false for levels outside 0 to 5, which hides such cities.
                item.isShow = m_cityFilter.IsFilter(lstCityConfig[i].nLevel);
                // Slot 5 is the BtnCityOwn checkbox in BigMapSubCityFilter and drives the own-city
                // flag on every marker.
                item.isShowMyCityFlag = m_cityFilter.IsFilter(5);
                item.gameObject.name = lstCityConfig[i].nID.ToString();
                m_lstCityItems.Add(item);
            }
        }
    }

    /// <summary>
    /// 更新城市
    /// </summary>
    private void UpdateCity()
    {
        //1006 商路 派送 任务
        List<CTaskUnitData> lstTask = CData.taskData.GetAllMapEvent();
        // Both city IDs stay 0 unless a condition below picks a city, which leaves the matching
        // event off for every marker with a non-zero ID.
        int nBuinessTimes = 0;//商路
        int nTavernTimes = 0;//酒馆
        int nBuinessCityID = 0;//城市
        int nTavernCityID = 0;//城市
        // Reads the daily counts from map-event tasks; if several tasks share a type, the last one
        // in the list wins, because each match overwrites the count.
        for (int i = 0; i < lstTask.Count; i++)
        {
            if (lstTask[i] == null)
            {
                continue;
            }

            CTaskTemplateUnitConfig task = CConfig.Task.GetTaskByID(lstTask[i].nTaskTemplateID);
            if (task == null)
            {
                continue;
            }

            if (task.nRequireType == (int)EDuplicateType.E_JIU_GUAN)
            {
                nTavernTimes = task.nData11;//酒馆检查
            }
            else if (task.nRequireType == (int)EDuplicateType.E_SHANG_LU)
            {
                nBuinessTimes = task.nData11; //派送次数检查
            }
        }

        if (CData.cityInfo.nowTradeInfo != null)
        {
            CCityTradeInfo trade = CData.cityInfo.nowTradeInfo;
            // A trade city is marked while buys stay under the task count or goods are held.
            // Holding goods (nGoodsID > 0) selects the sale city, otherwise the buy city; for
            // example, 1 buy out of 3 with no goods marks the buy city.
            if (trade.nTradeBuyTimes < nBuinessTimes || trade.nGoodsID > 0)//执行任务
            {
                if (trade.nGoodsID > 0)
                {
                    nBuinessCityID = trade.nSaleCityID;//销售城市
                }
                else
                {
                    nBuinessCityID = trade.nBuyCityID;//采购城市
                }
            }
        }

        if (CData.cityInfo.nowPubInfo != null)
        {
            // The pub city is marked only while nBigTimes is below the tavern task's count; with
            // no tavern task the count is 0, so no city is marked.
            if (CData.cityInfo.nowPubInfo.nBigTimes < nTavernTimes)//当天大酒次数限制
            {
                nTavernCityID = CData.cityInfo.nowPubInfo.nCityID;//城市
            }
        }

        // Filled only while null, so occupation changes after the first refresh are not read again
        // by this panel instance.
        if (m_dictStationedCity == null)
        {
            m_dictStationedCity = CData.cityInfo.GetTotalOccupationCity();//统领角色
        }

        for (int i = 0; i < m_lstCityItems.Count; i++)
        {
            if (m_lstCityItems[i] == null)
            {
                continue;
            }

            BigMapSubCityItem item = m_lstCityItems[i];
            int nCityID = item.cityID;

            item.SetEvent(BigMapFilter.EventFilter.Buiness, nCityID == nBuinessCityID);//商路派送
            item.SetEvent(BigMapFilter.EventFilter.Tavern, nCityID == nTavernCityID);//酒馆
            // Escort and shop events are always cleared here.
            item.SetEvent(BigMapFilter.EventFilter.Escort, false);//护送
            item.SetEvent(BigMapFilter.EventFilter.Shop, false);//店铺
            
            item.SetStationed(m_dictStationedCity.ContainsKey(nCityID));//统领角色
            // Visibility is re-read from the filter on each refresh, so filter clicks take effect
            // on the next UpdateUI.
            item.isShow = m_cityFilter.IsFilter(item.nLevel);
            item.isShowMyCityFlag = m_cityFilter.IsFilter(5);
            item.UpdateUI();
        }
    }
    #endregion

    private void UpdateFame()
    {
        UpdateBoss();
    }

    /// <summary>
    /// The boss marker is hidden first and shown again only when the world-boss feature is open and
    /// the status is running. Its X and Z go to GetPos as returned, without the ×1000 applied to
    /// the player's position.
    /// </summary>
    private void UpdateBoss()
    {
        m_goBoss.SetActive(false);
        if (CData.playerInfo.IsFunOpen((int)EOperationEntryType.E_WORLD_BOSS_CITY))
        {
            int nWorldBossStatus = CData.duplicate.GetWorldBossStatus();
            if (nWorldBossStatus == (int)EWorldBossStatus.EWBS_RUNNING)
            {
                Vector3 posBoss = CData.duplicate.GetWorldBossPos();
                m_goBoss.transform.localPosition = GetPos(posBoss.x, posBoss.z);
                m_goBoss.SetActive(true);
            }
        }
    }

    /// <summary>
    /// A null config yields Vector2.zero; the Z from GetPos is dropped.
    /// </summary>
    private Vector2 GetCityPos(CCityTypeUnitConfig config)
    {
        Vector2 posCity = Vector2.zero;
        if (config != null)
        {
            Vector3 pos = GetPos(config.nPosX, config.nPosZ);
            posCity = new Vector2(pos.x, pos.y);
        }
        return posCity;
    }

    /// <summary>
    /// Maps a position in thousandths to map-local pixels. It scales by 0.001, divides by the
    /// terrain size to get a fraction, multiplies by the widget size and m_ScaleX/Y, then adds the
    /// GoMap local position times m_nX/m_nY. For example, baseX 40000 on a widget 1000 wide with
    /// scale 1.25 gives 40 / 80 × 1000 × 1.25 = 625, plus the offset.
    /// </summary>
    private Vector3 GetPos(float baseX, float baseY)
    {
        float mapWidth = m_widgetMap.width;
        float mapHeight = m_widgetMap.height;
        float ratioX = baseX * 0.001f / SMALL_MAP_TERRAIN_SIZE_X * mapWidth * m_ScaleX;
        float ratioY = baseY * 0.001f / SMALL_MAP_TERRAIN_SIZE_Y * mapHeight * m_ScaleY;
        float offsetX = m_transMap.localPosition.x * m_nX;
        float offsetY = m_transMap.localPosition.y * m_nY;
        return new Vector3(ratioX + offsetX, ratioY + offsetY, 0);
    }

    object OnUpdateUI(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    /// <summary>
    /// The flag stays set while the map tab is showing, so the governor list is laid out the next
    /// time that tab refreshes.
    /// </summary>
    object OnEventChangeFilter(params object[] objs)
    {
        m_bForceUpdateGovernor = true;
        UpdateUI();
        return null;
    }

    /// <summary>
    /// The three tab buttons are restyled together, and only the chosen one gets the select sprite
    /// and select label.
    /// </summary>
    private void OnClickBtnWorldMap(GameObject go)
    {
        m_spriteBtnWorldMap.spriteName = SPRITE_TAG_SELECT;
        m_labelBtnWorldMap.alpha = 0;
        m_labelBtnWorldMapSelect.alpha = 1;

        m_spriteBtnGovernor.spriteName = SPRITE_TAG_NORMAL;
        m_labelBtnGovernor.alpha = 1;
        m_labelBtnGovernorSelect.alpha = 0;

        m_spriteBtnGuildWar.spriteName = SPRITE_TAG_NORMAL;
        m_labelBtnGuildWar.alpha = 1;
        m_labelBtnGuildWarSelect.alpha = 0;

        m_widgetMap.alpha = 1;
        m_widgetGovernor.alpha = 0;
        // The own-city checkbox is shown only on the map tab; the governor tab hides it.
        Utils.SetActiveSafety(m_goBtnCityOwn, true);
        UpdateUI();
    }

    private void OnClickBtnGovernor(GameObject go)
    {
        m_spriteBtnWorldMap.spriteName = SPRITE_TAG_NORMAL;
        m_labelBtnWorldMap.alpha = 1;
        m_labelBtnWorldMapSelect.alpha = 0;

        m_spriteBtnGovernor.spriteName = SPRITE_TAG_SELECT;
        m_labelBtnGovernor.alpha = 0;
        m_labelBtnGovernorSelect.alpha = 1;

        m_spriteBtnGuildWar.spriteName = SPRITE_TAG_NORMAL;
        m_labelBtnGuildWar.alpha = 1;
        m_labelBtnGuildWarSelect.alpha = 0;

        m_widgetMap.alpha = 0;
        m_widgetGovernor.alpha = 1;
        Utils.SetActiveSafety(m_goBtnCityOwn, false);
        UpdateUI();
    }

    /// <summary>
    /// The guild war tab never switches views; it only shows a tip.
    /// </summary>
    private void OnClickBtnGuildWar(GameObject go)
    {
        CUIPanelContral.ShowTipByKey("tips_fun_open_is_none");
    }

    object OnEventShowCityFilter(params object[] objs)
    {
        SetSelectPosByCityID(CITY_FILTER_ALL);
        Utils.SetActiveSafety(m_cityFilter, true);
        Utils.SetActiveSafety(m_transSwitchBtns, true);
        return null;
    }

    /// <summary>
    /// Moves the select marker to the given city and hides the filter and tab buttons;
    /// OnEventShowCityFilter reverses both and parks the marker.
    /// </summary>
    object OnEventShowSelectCityInfo(params object[] objs)
    {
        int nCityID = EventDispatcher.GetParamValue<int>(0, objs);
        SetSelectPosByCityID(nCityID);
        Utils.SetActiveSafety(m_cityFilter, false);
        Utils.SetActiveSafety(m_transSwitchBtns, false);
        return null;
    }

    #region Governor List
    private void InitCityList()
    {
        // The configs are sorted before the rows are cloned, so this order fixes the list layout;
        // the rows are not re-sorted later.
        List<CCityTypeUnitConfig> lstCityConfig = CConfig.CityType.GetCityListByLevel(0, false);
        lstCityConfig.Sort(SortByCityLevel);
        for (int i = 0; i < lstCityConfig.Count; i++)
        {
            if (lstCityConfig[i] == null)
            {
                continue;
            }

            BigMapSubCityListItem item = NGUITools.AddChild(m_table.gameObject, m_goCityListItem).GetComponent<BigMapSubCityListItem>();
            item.SetData(lstCityConfig[i].nID);
            Utils.SetActiveSafety(item, true);
            m_lstCityListItem.Add(item);
        }
    }

    private void UpdateGovernorList()
    {
        // The first call builds the rows and forces a layout pass.
        if (m_lstCityListItem.Count <= 0)
        {
            m_bForceUpdateGovernor = true;
            InitCityList();
        }

        if(m_bForceUpdateGovernor)
        {
            // Shown rows are stacked from the template position, one row height apart along Y,
            // counting only shown rows so hidden levels leave no gaps. With height 60, the third
            // shown row sits at origin y + 120.
            int nRealIndex = 0;
            Vector3 vecOriginPos = m_goCityListItem.transform.localPosition;//位置
            float nHeight = m_goCityListItem.GetComponent<UIWidget>().height;//项目高度
            for (int i = 0; i < m_lstCityListItem.Count; i++)
            {
                if (m_lstCityListItem[i] == null)
                {
                    continue;
                }

                BigMapSubCityListItem item = m_lstCityListItem[i];

                if (item.GetConfig() != null)
                {
                    if (m_cityFilter.IsFilter(item.GetConfig().nLevel))
                    {
                        Utils.SetActiveSafety(item, true);
                        item.transform.localPosition = new Vector3(vecOriginPos.x, vecOriginPos.y + nRealIndex * nHeight, vecOriginPos.z);
                        nRealIndex++;
                    }
                    else
                    {
                        Utils.SetActiveSafety(item, false);
                    }
                }
            }

            m_bForceUpdateGovernor = false;
            // The UITable is then flagged to reposition.
            m_table.repositionNow = true;
        }
    }
    #endregion

    object OnShowUIEvent(params object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
        // Only the BigMap panel ID triggers InitScreen.
        if (nUIID == (int)EUIPanelID.BigMap)
        {
            InitScreen();
        }
        return null;
    }

    /// <summary>
    /// Puts the select marker on the first marker with this city ID; CITY_FILTER_ALL, an unknown ID
    /// or an empty list moves it to POS_PANEL_DISABLE_LOAD instead.
    /// </summary>
    private void SetSelectPosByCityID(int nCityID)
    {
        if (m_transSelect == null)
        {
            return;
        }

        if (nCityID != CITY_FILTER_ALL && m_lstCityItems != null)
        {
            for (int i = 0; i < m_lstCityItems.Count; i++)
            {
                BigMapSubCityItem item = m_lstCityItems[i];
                if (item == null)
                {
                    continue;
                }

                if (item.cityID == nCityID)
                {
                    m_transSelect.localPosition = item.transform.localPosition;
                    return;
                }
            }
        }

        m_transSelect.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
    }

    /// <summary>
    /// Comparer for List.Sort that puts higher levels first (city2 is compared to city1) and sends
    /// ties to SortByCityHasMaster. Levels 3 and 2 give 2.CompareTo(3) = -1, so the level 3 city
    /// comes first.
    /// </summary>
    private int SortByCityLevel(CCityTypeUnitConfig city1, CCityTypeUnitConfig city2)
    {
        if (city1.nLevel == city2.nLevel)
        {
            return SortByCityHasMaster(city1, city2);
        }
        return city2.nLevel.CompareTo(city1.nLevel);
    }

    private int SortByCityHasMaster(CCityTypeUnitConfig city1, CCityTypeUnitConfig city2)
    {
        CCityInfoUnitData city1Data = CData.cityInfo.GetCityInfoByID(city1.nID);
        CCityInfoUnitData city2Data = CData.cityInfo.GetCityInfoByID(city2.nID);
        // A city without info data sorts before the other one. When both lack data, they are
        // ordered by descending city ID.
        if (city1Data == null)
        {
            return city2Data == null ? SortByCityID(city1.nID, city2.nID) : -1;
        }
        if (city2Data == null)
        {
            return 1;
        }

        // A city without a prefect (ID 0) sorts before one with a prefect. When both have one,
        // higher nPrefectEMoney comes first, and equal money falls back to descending ID.
        if (city1Data.n64PrefectID != 0 && city2Data.n64PrefectID == 0)
        {
            return 1;
        }
        else if (city1Data.n64PrefectID == 0 && city2Data.n64PrefectID != 0)
        {
            return -1;
        }
        else if (city1Data.n64PrefectID == 0 && city2Data.n64PrefectID == 0)
        {
            return SortByCityID(city1.nID, city2.nID);
        }
        else if (city1Data.n64PrefectID != 0 && city2Data.n64PrefectID != 0)
        {
            if (city1Data.nPrefectEMoney == city2Data.nPrefectEMoney)
            {
                return SortByCityID(city1.nID, city2.nID);
            }

            return city2Data.nPrefectEMoney.CompareTo(city1Data.nPrefectEMoney);
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Descending ID order: returns a negative value when nID1 is larger.
    /// </summary>
    private int SortByCityID(int nID1, int nID2)
    {
        return nID2.CompareTo(nID1);
    }

    /// <summary>
    /// A social move-to-city event closes the panel.
    /// </summary>
    object OnEventSocialMoveToCity(params object[] objs)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
        return null;
    }
}
