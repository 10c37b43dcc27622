/*
 * Drives a world-monster minimap panel: the player marker and monster markers are placed on a map
 * texture, checkboxes filter monsters by classification, one label counts down a CD time and
 * another shows time to the next refresh. Awake builds the UI lazily through CreateUI and
 * subscribes to game-world events, and OnDestroy removes the same handlers. When this window
 * finishes loading, the CD time is queried and UpdateUI selects every classification and rebuilds
 * the markers. Markers come from a reusable pool: ResetMapCells hides them and rewinds
 * m_nCellIndex, GetCell hands them out again or clones a hidden template. LateUpdate repositions
 * the player and all markers every frame through GetPos and refreshes both timers every
 * m_nMaxFrame frames.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMonsterMapPanel : MonoBehaviour
{
    /// <summary>
    /// Its local position, scaled by m_nX and m_nY, is added to every map position GetPos returns.
    /// </summary>
    private GameObject m_goMapPoint;
    /// <summary>
    /// Width and height of this texture set the pixel size that world coordinates are scaled to in
    /// GetPos.
    /// </summary>
    private UITexture m_imgMapLayer;
    private GameObject m_goMapLayers;
    private GameObject m_goMePoint;
    private GameObject m_goMapCell;

    private UICheckBoxObject m_checkClassifyFull;
    private UICheckBoxObject m_checkClassify_1;
    private UICheckBoxObject m_checkClassify_2;
    private UICheckBoxObject m_checkClassify_3;

    private WorldMonsterMapSubAwardItem m_awardClassify_1;
    private WorldMonsterMapSubAwardItem m_awardClassify_2;
    private WorldMonsterMapSubAwardItem m_awardClassify_3;

    //CD
    private UILabel m_labelDelay;
    /// <summary>
    /// Found under the delay label's path; clicking it opens the paid clear-CD confirmation.
    /// </summary>
    private ExButton m_btnClearCDTime;
    //遮罩
    private GameObject m_goMask;
    //关闭按钮
    private ExButton m_btnClose;

    private GameObject m_goLastRefreshTime;
    private UILabel m_labelLastRefreshTime;

    /// <summary>
    /// Divisors in GetPos: coordinates arrive in thousandths, are multiplied by 0.001 and then
    /// divided by these, so X maps over 90 world units and Y over 60.
    /// </summary>
    private const float SMALL_MAP_TERRAIN_SIZE_X = 90;
    private const float SMALL_MAP_TERRAIN_SIZE_Y = 60;


    /// <summary>
    /// Set at the start of CreateUI so Awake and UpdateUI don't build the UI twice.
    /// </summary>
    private bool m_bCreateUI = false;

    /// <summary>
    /// Marker pool; after a rebuild only the first m_nCellIndex entries are active, the rest stay
    /// hidden and parked at zero.
    /// </summary>
    private List<WorldMonsterMapSubMonsterFlag> m_lstCells = new List<WorldMonsterMapSubMonsterFlag>();

    /// <summary>
    /// Scale and offset factors used by GetPos; Awake reassigns all four, so values set in the
    /// Inspector are replaced by these defaults.
    /// </summary>
    public float m_ScaleX = 1.28f;
    public float m_ScaleY = 1.28f;
    public float m_nX = 8.7f;
    public float m_nY = 7.8f;

    private Vector3 m_posPointLayer = Vector3.zero;
    /// <summary>
    /// Timer labels are refreshed once every this many LateUpdate calls, not every frame.
    /// </summary>
    private int m_nMaxFrame = 5;

    //服务器CD计时
    private int m_nCDServerTime = 0;

    /// <summary>
    /// 刷新
    /// </summary>
    private int m_nFrame = 0;

    /// <summary>
    /// Server timestamp of the last refresh-time update; a smaller timestamp later makes
    /// UpdateLastRefreshTime skip that update.
    /// </summary>
    private int nPrevServerTime = 0;

    #region 函数
    //--------------------------------------------------------
    //函数
    //--------------------------------------------------------
    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        // Forces the GetPos factors back to their defaults on every Awake.
        m_ScaleX = 1.28f;
        m_ScaleY = 1.28f;
        m_nX = 8.7f;
        m_nY = 7.8f;

        // Each handler registered here has to be unregistered with the same delegate in OnDestroy.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIScreenEvent);

        EventDispatcher.GameWorld.Regist("strWorldMonsterGoComplete", OnWorldMosterGoCompleteEvent);

        EventDispatcher.GameWorld.Regist("strWorldMonsterNpcUpdateList", OnUpdateMonsterListEvent);
        EventDispatcher.GameWorld.Regist("strWorldMonsterNpcStateSync", OnMonsterStateSyncEvent);
        EventDispatcher.GameWorld.Regist("strWorldMonsterNpcRemove", OnMonsterDeadEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIScreenEvent);

        EventDispatcher.GameWorld.UnRegist("strWorldMonsterGoComplete", OnWorldMosterGoCompleteEvent);

        EventDispatcher.GameWorld.UnRegist("strWorldMonsterNpcUpdateList", OnUpdateMonsterListEvent);
        EventDispatcher.GameWorld.UnRegist("strWorldMonsterNpcStateSync", OnMonsterStateSyncEvent);
        EventDispatcher.GameWorld.UnRegist("strWorldMonsterNpcRemove", OnMonsterDeadEvent);
    }

    /// <summary>
    /// Parameter 0 is a window ID; the panel reacts only when its own window has loaded.
    /// </summary>
    object OnLoadUIComplete(params object[] objs)
    {
        int res = EventDispatcher.GetParamValue<int>(0, objs);

        if (res == (int)ENUM_WINDOW.ENUM_WINDOW_WORLD_MONSTER)
        {
            CData.worldMonster.QueryWorldMonsterCDTime();
            UpdateUI();
        }

        return null;
    }

    /// <summary>
    /// Hides this panel whenever the server-list window is shown.
    /// </summary>
    object OnShowUIScreenEvent(params object[] objs)
    {
        int res = EventDispatcher.GetParamValue<int>(0, objs);

        if (res == (int)ENUM_WINDOW.ENUM_WINDOW_SELECT_SERVERLIST)
        {
            CUIManager.singleton.HideUI(this.gameObject);
        }
        return null;
    }

    /// <summary>
    /// Sets the "all" checkbox and calls its handler directly, so the three class boxes follow it
    /// and the markers are rebuilt.
    /// </summary>
    void UpdateUI()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        m_checkClassifyFull.isSelect = true;
        OnSelectFullEvent();
        
    }

    /// <summary>
    /// Maps world coordinates in thousandths to local map coordinates: scaled coordinate plus the
    /// map point's scaled offset. Example with width 512, ScaleX 1.28, map point x 10, m_nX 8.7 and
    /// baseX 45000: 45000 × 0.001 / 90 = 0.5, × 512 × 1.28 = 327.68, plus 10 × 8.7 = 87, gives x
    /// 414.68. The Vector3 result is returned as a Vector2, so z is dropped.
    /// </summary>
    Vector2 GetPos(float baseX, float baseY, bool isScale = true)
    {
        float nWidth = m_imgMapLayer.width;
        float nHeight = m_imgMapLayer.height;

        float nX = baseX * 0.001f / SMALL_MAP_TERRAIN_SIZE_X * nWidth * m_ScaleX;
        float nY = baseY * 0.001f / SMALL_MAP_TERRAIN_SIZE_Y * nHeight * m_ScaleY;

        float nX2 = m_goMapPoint.transform.localPosition.x * m_nX;
        float nY2 = m_goMapPoint.transform.localPosition.y * m_nY;
        return new Vector3(nX + nX2, nY + nY2, 0);
    }

    /// <summary>
    /// Auto-pathing has finished, so the panel hides itself.
    /// </summary>
    object OnWorldMosterGoCompleteEvent(params object[] objs)
    {
        //自动寻路 关闭界面
        CUIManager.singleton.HideUI(this.gameObject);
        return null;
    }

    /// <summary>
    /// 刷新怪物的显示
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object OnUpdateMonsterListEvent(params object[] objs)
    {
        UpdateMonsterList(true);
        return null;
    }

    /// <summary>
    /// 刷新怪物的状态
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object OnMonsterStateSyncEvent(params object[] objs)
    {
        int nMonsterID = EventDispatcher.GetParamValue<int>(0, objs);
        UpdateMonsterState(nMonsterID);
        return null;
    }

    /// <summary>
    /// 刷新怪物的死亡
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object OnMonsterDeadEvent(params object[] objs)
    {
        int nMonsterID = EventDispatcher.GetParamValue<int>(0, objs);
        UpdateMonsterState(nMonsterID);
        return null;
    }

    /// <summary>
    /// IDs of 0 or less are ignored; otherwise the search stops at the first pooled marker whose
    /// stored ID matches.
    /// </summary>
    void UpdateMonsterState(int nMonsterID)
    {
        if (nMonsterID > 0)
        {
            for (int i = 0; i < m_lstCells.Count; i++)
            {
                if (m_lstCells[i].data == nMonsterID)
                {
                    m_lstCells[i].UpdateState();
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Runs after Update so the player position read here is the one for this frame.
    /// </summary>
    void LateUpdate()
    {
        if (null != CSocialRole.controlRole)
        {
            //刷新虚拟人物的位置
            Transform transRole = m_goMePoint.transform;
            // The player's world x and z are multiplied by 1000 to match the thousandths unit that
            // monster coordinates use in GetPos.
            transRole.localPosition = GetPos(CSocialRole.controlRole.transform.position.x * 1000, CSocialRole.controlRole.transform.position.z * 1000);
        }

        // Markers are repositioned every frame from their stored base positions because GetPos
        // depends on the map point's current position.
        RefreshMonsterPos();

        if (++m_nFrame >= m_nMaxFrame)
        {
            m_nFrame = 0;

            // With no CD left, the label is hidden and the countdown start is cleared so the next
            // CD starts counting from a fresh timestamp.
            if (CData.worldMonster.GetCDTime() > 0)
            {
                UpdateCDTime();
            }
            else
            {
                Utils.SetActiveSafety(m_labelDelay, false);
                m_nCDServerTime = 0;
            }

            UpdateLastRefreshTime();
        }

    }


    /// <summary>
    /// 刷新CD倒计时
    /// </summary>
    void UpdateCDTime()
    {
        // m_nCDServerTime marks when this countdown started being shown; the remaining time is the
        // stored CD minus the seconds elapsed since then. Example: CD 120, started at 1000, now
        // 1030, gives 90.
        if (m_nCDServerTime == 0)
        {
            m_nCDServerTime = Utils.GetServerTimeStamp();
        }

        int nCurServerTimeStamp = Utils.GetServerTimeStamp();
        int nRealServerTimeCD = CData.worldMonster.GetCDTime() - (nCurServerTimeStamp - m_nCDServerTime);
        // On expiry, 0 is written back to the data, so LateUpdate stops calling this method.
        if (nRealServerTimeCD <= 0)
        {
            Utils.SetActiveSafety(m_labelDelay, false);
            CData.worldMonster.SetCDTime(0);
            m_nCDServerTime = 0;
            return;
        }

        // More than an hour left sets the bHasMinute flag passed to the formatter; for example
        // 3700 s gives hour 1 and true, while 90 s gives false.
        int nCDHour = nRealServerTimeCD / 3600;

        bool bHasMinute = false;
        if (nCDHour > 0)
        {
            bHasMinute = true;
        }

        Utils.SetActiveSafety(m_labelDelay, true);
        // Prefixes the formatted time with an NGUI color tag.
        string strSecond = Utils.FormatString(new object[] { "[a2ff00]", Utils.FormatTimeBySec(nRealServerTimeCD, ":", bHasMinute, false, true) });
        m_labelDelay.text = strSecond;
    }

    /// <summary>
    /// 更新上次刷新时间
    /// </summary>
    void UpdateLastRefreshTime()
    {
        // The next refresh time is an absolute server timestamp; the label shows the seconds
        // remaining, clamped at 0. Example: next 5000 and now 4990 shows 10.
        int nLastRefreshTime = CData.worldMonster.GetNextRefreshTime();
        if (nLastRefreshTime > 0)
        {
            int nServerTime = Utils.GetServerTimeStamp();
            int nRealTime = nLastRefreshTime - nServerTime;
            // Skips the update if the server time went backwards since the last update.
            if (nServerTime < nPrevServerTime)
            {
                return;
            }
            nPrevServerTime = nServerTime;
            nRealTime = nRealTime < 0 ? 0 : nRealTime;

            Utils.SetActiveSafety(m_goLastRefreshTime, true);
            m_labelLastRefreshTime.text = Utils.FormatTimeBySec(nRealTime, ":", false, false, false);
        }
        else
        {
            Utils.SetActiveSafety(m_goLastRefreshTime, false);
        }
    }

    #endregion

    #region UI生成
    //--------------------------------------------------------
    //UI生成
    //--------------------------------------------------------
    /// <summary>
    /// 打开当前页面
    /// </summary>
    void CreateUI()
    {
        // Every lookup below is guarded by a null check, so a repeated call doesn't add listeners
        // twice.
        m_bCreateUI = true;
        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }

        if (m_goMapPoint == null)
        {
            m_goMapPoint = transform.FindChild("MainPanel/MapPoint").gameObject;
        }

        if (m_imgMapLayer == null)
        {
            m_imgMapLayer = transform.FindChild("MainPanel/MapPoint/imageMap").GetComponent<UITexture>();
        }

        if (m_goMapLayers == null)
        {
            m_goMapLayers = transform.FindChild("MainPanel/MapPoint/MapCells").gameObject;
            //全屏点
            m_posPointLayer = m_goMapLayers.transform.localPosition;
        }

        if (m_goMapCell == null)
        {
            m_goMapCell = transform.FindChild("MainPanel/MapPoint/MapCells/MonsterInfo").gameObject;
            // The monster marker is a hidden template; visible markers are clones made by GetCell.
            m_goMapCell.SetActive(false);
        }

        if (m_goMePoint == null)
        {
            m_goMePoint = transform.FindChild("MainPanel/MapPoint/MapCells/MeFlag").gameObject;
        }

        if (m_btnClose == null)
        {
            m_btnClose = transform.FindChild("MainPanel/PanelBackground/btnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClickEvent));
        }

        if (m_checkClassifyFull == null)
        {
            m_checkClassifyFull = transform.FindChild("MainPanel/MapDesc/MonsterSelectInfo/CheckBox_All").GetComponent<UICheckBoxObject>();
            // Name index 0 is the "all" entry; indexes 1 to 3 label the class checkboxes below.
            m_checkClassifyFull.label = CStringUtils.GetWorldMonsterClassifyName(0, true);
            m_checkClassifyFull.OnClickEvent = OnSelectFullEvent;
        }
        if (m_checkClassify_1 == null)
        {
            m_checkClassify_1 = transform.FindChild("MainPanel/MapDesc/MonsterSelectInfo/CheckBox_Model_1").GetComponent<UICheckBoxObject>();
            //normal
            m_checkClassify_1.label = CStringUtils.GetWorldMonsterClassifyName(1, false);
            m_checkClassify_1.OnClickEvent = OnSelectNormalEvent;
        }
        if (m_checkClassify_2 == null)
        {
            m_checkClassify_2 = transform.FindChild("MainPanel/MapDesc/MonsterSelectInfo/CheckBox_Model_2").GetComponent<UICheckBoxObject>();
            //essence
            m_checkClassify_2.label = CStringUtils.GetWorldMonsterClassifyName(2, false);
            m_checkClassify_2.OnClickEvent = OnSelectEssenceEvent;
        }
        if (m_checkClassify_3 == null)
        {
            m_checkClassify_3 = transform.FindChild("MainPanel/MapDesc/MonsterSelectInfo/CheckBox_Model_3").GetComponent<UICheckBoxObject>();
            m_checkClassify_3.label = CStringUtils.GetWorldMonsterClassifyName(3, false);
            m_checkClassify_3.OnClickEvent = OnSelectBossEvent;
        }

        // Setting classify makes each award item fill its own title and reward icon.
        if (m_awardClassify_1 == null)
        {
            m_awardClassify_1 = transform.FindChild("MainPanel/MapDesc/MonsterAwardInfo/AwardInfo_1").GetComponent<WorldMonsterMapSubAwardItem>();
            m_awardClassify_1.classify = (int)ENUM_WORLD_MONSTER_CLASSIFY_TYPE.ENUM_WORLD_MONSTER_CLASSIFY_NORMAL;
        }

        if (m_awardClassify_2 == null)
        {
            m_awardClassify_2 = transform.FindChild("MainPanel/MapDesc/MonsterAwardInfo/AwardInfo_2").GetComponent<WorldMonsterMapSubAwardItem>();
            m_awardClassify_2.classify = (int)ENUM_WORLD_MONSTER_CLASSIFY_TYPE.ENUM_WORLD_MONSTER_CLASSIFY_ESSENCE;
        }

        if (m_awardClassify_3 == null)
        {
            m_awardClassify_3 = transform.FindChild("MainPanel/MapDesc/MonsterAwardInfo/AwardInfo_3").GetComponent<WorldMonsterMapSubAwardItem>();
            m_awardClassify_3.classify = (int)ENUM_WORLD_MONSTER_CLASSIFY_TYPE.ENUM_WORLD_MONSTER_CLASSIFY_BOSS;
        }

        if (m_labelDelay == null)
        {
            m_labelDelay = transform.FindChild("MainPanel/MapPoint/txtDelayTime").GetComponent<UILabel>();
            m_labelDelay.text = string.Empty;
            m_labelDelay.gameObject.SetActive(false);
        }

        if (m_btnClearCDTime == null)
        {
            m_btnClearCDTime = transform.FindChild("MainPanel/MapPoint/txtDelayTime/BtnClearCDTime").GetComponent<ExButton>();
            m_btnClearCDTime.onClick.Add(new EventDelegate(OnBtnClearCDClickEvent));
        }

        // The refresh-time group starts hidden and is shown only once a refresh timestamp exists.
        Utils.AttachGameObjectByPath(ref m_goLastRefreshTime, this.transform, "MainPanel/LastTimeInfo", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelLastRefreshTime, this.transform, "MainPanel/LastTimeInfo/txtLastTime", false, true);
        Utils.SetActiveSafety(m_goLastRefreshTime, false);
    }

    /// <summary>
    /// A click on the mask closes the panel the same way the close button does.
    /// </summary>
    void OnClickMaskEvent(GameObject go)
    {
        OnBtnCloseClickEvent();
    }

    void OnBtnCloseClickEvent()
    {
        //点击关闭按钮
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }

    /// <summary>
    /// The confirmation opens only while a CD remains; the cost comes from config and confirming
    /// clears the CD through the data layer.
    /// </summary>
    void OnBtnClearCDClickEvent()
    {
        if (CData.worldMonster.GetCDTime() > 0)
        {
            CUIPanelContral.ShowClearCDTimePanel(CConfig.Config.nClearWorldMonsterBattleCDTimeCost, ClearWorldMonsterCDTimeEvent);
        }
    }

    void ClearWorldMonsterCDTimeEvent()
    {
        CData.worldMonster.ClearWorldMonsterCDTime();
    }
    #endregion

    #region 事件监听
    //--------------------------------------------------------
    //事件监听
    //--------------------------------------------------------

    void OnSelectFullEvent()
    {
        // Copies the "all" state to the three class boxes, then rebuilds the markers.
        bool bSelected = m_checkClassifyFull.isSelect;
        m_checkClassify_1.isSelect = bSelected;
        m_checkClassify_2.isSelect = bSelected;
        m_checkClassify_3.isSelect = bSelected;
        UpdateMonsterList(true);
    }

    /// <summary>
    /// Each class box re-derives the "all" box from the three boxes, then rebuilds the markers.
    /// </summary>
    void OnSelectNormalEvent()
    {
        bool bSelected = m_checkClassify_1.isSelect;
        m_checkClassifyFull.isSelect = IsSelectFull();
        UpdateMonsterList(true);
    }

    void OnSelectEssenceEvent()
    {
        bool bSelected = m_checkClassify_2.isSelect;
        m_checkClassifyFull.isSelect = IsSelectFull();
        UpdateMonsterList(true);
    }

    void OnSelectBossEvent()
    {
        bool bSelected = m_checkClassify_3.isSelect;
        m_checkClassifyFull.isSelect = IsSelectFull();
        UpdateMonsterList(true);
    }

    /// <summary>
    /// True only when all three class boxes are selected.
    /// </summary>
    bool IsSelectFull()
    {
        if (m_checkClassify_1.isSelect && m_checkClassify_2.isSelect && m_checkClassify_3.isSelect)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// While the activity is open, isReset rebuilds the markers from data and false only refreshes
    /// their state; otherwise every marker is hidden. Every caller shown passes true.
    /// </summary>
    void UpdateMonsterList(bool isReset)
    {
        if (CData.worldMonster.GetActivifyState() == (int)ENUM_WORLD_MONSTER_ACTIVIFY_STATE.ENUM_WORLD_MONSTER_ACTIVIFY_STATE_OPEN)
        {
            if (isReset)
            {
                ResetMapCells();
                UpdateMapPos();
            }
            else
            {
                for (int i = 0; i < m_lstCells.Count; i++)
                {
                    m_lstCells[i].UpdateState();
                }
            }
        }
        else
        {
            for (int i = 0; i < m_lstCells.Count; i++)
            {
                Utils.SetActiveSafety(m_lstCells[i], false);
            }
        }
    }

    /// <summary>
    /// With "all" selected, every active monster gets a marker; otherwise CheckSelect filters by
    /// class. The raw x,z coordinates are stored as basePos so RefreshMonsterPos can recompute the
    /// position each frame. Setting data last triggers the marker's state refresh.
    /// </summary>
    void UpdateMapPos()
    {
        bool isSelectFull = m_checkClassifyFull.isSelect;

        List<CWorldMonsterUnitData> lstData = CData.worldMonster.GetAllActivifyMonster();
        for (int i = 0; i < lstData.Count; i++)
        {
            if (isSelectFull || CheckSelect(lstData[i].nClassifyType))
            {
                Vector2 lastPos = GetPos(lstData[i].nPosX, lstData[i].nPosZ);
                WorldMonsterMapSubMonsterFlag cell = GetCell();
                cell.basePos = new Vector2(lstData[i].nPosX, lstData[i].nPosZ);
                cell.transform.localPosition = new Vector3(lastPos.x, lastPos.y);
                cell.data = lstData[i].nID;
            }
        }
    }

    void RefreshMonsterPos()
    {
        for (int i = 0; i < m_lstCells.Count; i++)
        {
            Vector2 lastPos = GetPos(m_lstCells[i].basePos.x, m_lstCells[i].basePos.y);
            m_lstCells[i].transform.localPosition = new Vector3(lastPos.x, lastPos.y);
        }
    }

    /// <summary>
    /// Each known class is tied to one checkbox; any other class value returns false, so such a
    /// monster appears only when "all" is selected.
    /// </summary>
    bool CheckSelect(int nClassifyType)
    {
        if (nClassifyType == (int)ENUM_WORLD_MONSTER_CLASSIFY_TYPE.ENUM_WORLD_MONSTER_CLASSIFY_NORMAL && m_checkClassify_1.isSelect)
        {
            return true;
        }
        if (nClassifyType == (int)ENUM_WORLD_MONSTER_CLASSIFY_TYPE.ENUM_WORLD_MONSTER_CLASSIFY_ESSENCE && m_checkClassify_2.isSelect)
        {
            return true;
        }
        if (nClassifyType == (int)ENUM_WORLD_MONSTER_CLASSIFY_TYPE.ENUM_WORLD_MONSTER_CLASSIFY_BOSS && m_checkClassify_3.isSelect)
        {
            return true;

        }
        return false;
    }

    /// <summary>
    /// Next pool slot GetCell hands out; ResetMapCells sets it back to 0.
    /// </summary>
    int m_nCellIndex = 0;

    /// <summary>
    /// Markers are not destroyed: they are hidden and moved to the origin for reuse.
    /// </summary>
    void ResetMapCells()
    {
        m_nCellIndex = 0;

        for (int i = 0; i < m_lstCells.Count; i++)
        {
            Utils.SetActiveSafety(m_lstCells[i], false);
            m_lstCells[i].transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Reuses the pooled marker at m_nCellIndex or clones the template under MapCells, attaching
    /// the click handler only once, at creation. Example: with 3 pooled markers and 5 monsters, 3
    /// are reused and 2 are created.
    /// </summary>
    WorldMonsterMapSubMonsterFlag GetCell()
    {
        WorldMonsterMapSubMonsterFlag flag = null;
        if (m_nCellIndex < m_lstCells.Count)
        {
            flag = m_lstCells[m_nCellIndex];
        }
        else
        {
            flag = NGUITools.AddChild(m_goMapLayers, m_goMapCell).GetComponent<WorldMonsterMapSubMonsterFlag>();
            UIEventListener.Get(flag.gameObject).onClick = OnClickMapCellEvent;
            m_lstCells.Add(flag);
        }
        m_nCellIndex++;

        if (flag != null)
        {
            Utils.SetActiveSafety(flag, true);
        }

        return flag;
    }

    /// <summary>
    /// Asks for travel to a marker's monster only if it is not in battle; otherwise a tip is shown.
    /// The panel closes later, when the go-complete event arrives.
    /// </summary>
    void OnClickMapCellEvent(GameObject go)
    {
        WorldMonsterMapSubMonsterFlag flag = go.GetComponent<WorldMonsterMapSubMonsterFlag>();
        if (flag != null)
        {
            CWorldMonsterUnitData data = CData.worldMonster.GetMonsterByID(flag.data);
            if (data != null)
            {
                if (!data.isInBattle)
                {
                    EventDispatcher.GameWorld.DispatchEvent("strWorldMonsterGo", flag.data);
                }
                else
                {
                    CUIPanelContral.ShowTipByKey("tips_arean_fighting");
                }
            }
        }
    }
    #endregion

  
}
