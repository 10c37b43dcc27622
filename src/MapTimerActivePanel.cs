/*
 * Shows a scrollable list of fixed-time activities next to a detail pane for the selected one, and
 * refreshes both when the nearest activity starts or ends. On its first ShowAcitvePanel call,
 * MapTimerActivePanel builds one MapTimerActiveItem row per shown activity, in the order
 * SetAndSortFixActivity produces. Clicking a row dispatches "strTimerActivityDetail" with that
 * row's config. The panel listens for that event, fills the detail pane through UpdateDetail and
 * moves the highlight with SetSelect. SetUpdateTime arms a CTimer, and when it runs out Update
 * calls UpdateAcitvePanel, which re-sorts, re-fills the existing rows and arms the timer again.
 */
using System;
using System.Collections.Generic;
using Network;
using UnityEngine;

/// <summary>
/// One list row. Awake caches the child widgets by name and must run before ShowActiveInfo uses
/// them. ShowActiveInfo fills them from a config and greys the row once the activity has ended. A
/// click forwards the row's config to the panel through the event dispatcher.
/// </summary>
public class MapTimerActiveItem : MonoBehaviour 
{
    UILabel     m_labelName = null;
    UILabel     m_labelTime = null;
    UILabel     m_labelDesc = null;
    UISprite    m_spriteState = null;
    UITexture   m_imgIcon = null;
    GameObject  m_goSelect = null;
    ExButton    m_selfItem = null;
    /// <summary>
    /// Read from the prefab in Awake so SetGray can restore the time and description colours after
    /// a greyed state; the name label has no saved colour and goes back to white.
    /// </summary>
    Color       m_timeColor = Color.white;
    Color       m_descColor = Color.white;
    CFixAcitivityUnitConfig m_config = null;

    void Awake()
    {
        // The ExButton on this same object; SetGray switches its isGrayModel on for ended
        // activities and off otherwise.
        m_selfItem = gameObject.GetComponent<ExButton>();

        m_labelName = transform.FindChild("name").GetComponent<UILabel>();

        m_labelTime = transform.FindChild("time").GetComponent<UILabel>();
        m_timeColor = m_labelTime.color;

        m_labelDesc = transform.FindChild("desc").GetComponent<UILabel>();
        m_descColor = m_labelDesc.color;

        m_spriteState = transform.FindChild("State").GetComponent<UISprite>();
        m_imgIcon = transform.FindChild("Icon").GetComponent<UITexture>();

        m_goSelect = transform.FindChild("select").gameObject;
        // The selection highlight starts hidden, and SetSelect alone turns it on or off
        // afterwards.
        m_goSelect.SetActive(false);

        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }

    /// <summary>
    /// A null config returns at once and leaves every widget as it was. Otherwise the row is shown,
    /// so rows that UpdateAcitvePanel reuses appear again even if they were hidden.
    /// </summary>
    public void ShowActiveInfo(CFixAcitivityUnitConfig config)
    {
        if (config == null)
        {
            return;
        }

        Utils.SetActiveSafety(gameObject, true);

        m_config = config;

        CResManager.singleton.LoadSpecialFixActivityIconUIRes(m_imgIcon, m_config.nIcon);
        m_labelName.text = m_config.strName;
        m_labelDesc.text = m_config.strDesc_1;
        m_labelTime.text = m_config.strTimeDesc;
        // Places the time label 10 units past the name label's width, measured after the name text
        // is set, so it follows names of any length. For example, a name at x = 20 with width 100
        // puts the time at x = 130, on the name's y.
        m_labelTime.transform.localPosition = new Vector3(m_labelName.transform.localPosition.x + m_labelName.width + 10f, m_labelName.transform.localPosition.y);
        // The sprite is named after the numeric state from GetState, so state 2 looks for a sprite
        // named "2". MakePixelPerfect resizes the sprite to match it.
        m_spriteState.spriteName = m_config.GetState().ToString();
        m_spriteState.MakePixelPerfect();

        // Runs before the world-boss check, so the boss case only swaps the state sprite and keeps
        // the colours SetGray chose.
        SetGray();
        // 世界boss:活动进行中，但是已经被击杀
        if (config.nFunOpen == GameFunctionType.GFT_WORLDBOSS)
        {
            // A running world boss that is already killed shows the "jisha" sprite in place of the
            // state number. MakePixelPerfect runs again below so the size fits whichever sprite
            // ends up set.
            if (m_config.GetState() == (int)ActivityState.ACT_START
                && CData.duplicate.GetWorldBossStatus() == (int)world_boss_state.WBS_KILLED)
            {
                m_spriteState.spriteName = "jisha";
            }
        }
        m_spriteState.MakePixelPerfect();
    }

    void OnClickItem(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("strTimerActivityDetail", new object[]{m_config});
    }

    public void SetSelect(bool isSelect)
    {
        Utils.SetActiveSafety(m_goSelect, isSelect);
    }

    /// <summary>
    /// Returns 0 for a row that never received a config, so SetSelect matches such a row only
    /// against a config whose nID is 0.
    /// </summary>
    public int GetCurID()
    {
        if (m_config != null)
        {
            return m_config.nID;
        }

        return 0;
    }

    /// <summary>
    /// Both branches set every widget, the icon tint and the gradient flag. A reused row therefore
    /// never keeps the look of its previous config. An ended activity gets grey labels, a black
    /// icon and no name gradient.
    /// </summary>
    void SetGray()
    {
        if(m_config == null)
        {
            return;
        }
        //活动已过
        if(m_config.GetState() == (int)ActivityState.ACT_END)
        {
            m_selfItem.isGrayModel = true;
            m_labelTime.color = Color.gray;
            m_labelDesc.color = Color.gray;
            m_labelName.color = Color.gray;
            m_imgIcon.color = Color.black;
            m_labelName.applyGradient = false;

            return;
        }

        m_selfItem.isGrayModel = false;
        m_labelTime.color = m_timeColor;
        m_labelDesc.color = m_descColor;
        m_labelName.color = Color.white;
        m_labelName.applyGradient = true;

        m_imgIcon.color = Color.white;

    }
}



/// <summary>
/// The activity list together with its detail pane. Rows are created once and then only re-filled.
/// The detail pane always shows m_curConfig, and the list highlights the row with the same ID.
/// </summary>
public class MapTimerActivePanel : MonoBehaviour 
{
    UIScrollView    m_ScrollView = null;
    GameObject      m_Item = null;
    List<MapTimerActiveItem> m_lstItem = new List<MapTimerActiveItem>();
    List<CFixAcitivityUnitConfig> m_lstFixAcitivity = new List<CFixAcitivityUnitConfig>();

    GameObject      m_goBossKilled = null;
    GameObject      m_goDetail = null;
    UITexture       m_imgIcon = null;
    UILabel         m_labelName = null;
    UILabel         m_labelTime = null;
    UILabel         m_labelDesc = null;
    CommonAward     m_awardItem_1 = null;
    CommonAward     m_awardItem_2 = null;
    CommonAward     m_awardItem_3 = null;
    UILabel         m_labelFunOpen = null;
    ExButton        m_btnJoin = null;
    /// <summary>
    /// ID of the config in the detail pane. OnUpdateDetail ignores events for this ID, so clicking
    /// the row that is already selected reloads nothing.
    /// </summary>
    int             nCurDetailID = 0;
    CFixAcitivityUnitConfig m_curConfig = null;
    /// <summary>
    /// Set at the end of ShowAcitvePanel so rows are built only once. Later changes go through
    /// UpdateAcitvePanel.
    /// </summary>
    bool            m_bInit = false;

    /// <summary>
    /// Armed by SetUpdateTime with the seconds left until the nearest activity starts or ends. It
    /// drives the refresh in Update.
    /// </summary>
    CTimer          m_timerLeft = new CTimer();

    void Awake()
    {
        m_ScrollView = transform.FindChild("ScrollView").GetComponent<UIScrollView>();
        // Template row, hidden in Awake and cloned by ShowAcitvePanel for each shown activity.
        m_Item = transform.FindChild("ScrollView/Item").gameObject;
        m_goDetail = transform.FindChild("Detail").gameObject;

        m_imgIcon = transform.FindChild("Detail/Icon").GetComponent<UITexture>();
        m_labelName = transform.FindChild("Detail/name").GetComponent<UILabel>();
        m_labelTime = transform.FindChild("Detail/time").GetComponent<UILabel>();
        m_labelDesc = transform.FindChild("Detail/desc").GetComponent<UILabel>();
        m_awardItem_1 =  transform.FindChild("Detail/Award").GetComponent<CommonAward>();
        m_awardItem_2 = transform.FindChild("Detail/Award2").GetComponent<CommonAward>();
        m_awardItem_3 = transform.FindChild("Detail/Award3").GetComponent<CommonAward>();

        m_btnJoin = transform.FindChild("Detail/btnJoin").GetComponent<ExButton>();
        m_btnJoin.onClick.Add(new EventDelegate(OnBtnJoin));
        m_btnJoin.gameObject.SetActive(false);

        m_goBossKilled = transform.FindChild("Detail/BossKilled").gameObject;
        m_goBossKilled.SetActive(false);

        m_labelFunOpen = transform.FindChild("Detail/LabelOpenCondition").GetComponent<UILabel>();
        m_labelFunOpen.text = string.Empty;

        m_Item.gameObject.SetActive(false);

        // Only the first award slot is hidden here. UpdateDetail hides and re-shows all three
        // slots for each config.
        m_awardItem_1.gameObject.SetActive(false);

        // Paired with UnRegist in OnDestroy. The rows dispatch this event from their click
        // handler.
        EventDispatcher.GameWorld.Regist("strTimerActivityDetail", OnUpdateDetail);

    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strTimerActivityDetail", OnUpdateDetail);
    }

    void Update()
    {
        // Polled each frame. UpdateAcitvePanel ends by calling SetUpdateTime, which arms the timer
        // again for the next boundary.
        if (m_timerLeft.TimeOver())
        {
            UpdateAcitvePanel();
        }
    }

    

    object OnUpdateDetail(params object[] objs)
    {
        CFixAcitivityUnitConfig config = EventDispatcher.GetParamValue<CFixAcitivityUnitConfig>(0, objs);
        // A repeat event for the config already in the detail pane changes neither the pane nor
        // the highlight.
        if (nCurDetailID == config.nID)
        {
            return null;
        }

        UpdateDetail(config);

        SetSelect(config);

        return null;
    }
    #region 创建
    /// <summary>
    /// Builds the rows and the first detail view, and does so only on the first call.
    /// </summary>
    public void ShowAcitvePanel()
    {
        if (m_bInit)
        {
            return;
        }

        SetAndSortFixActivity();

        List<CFixAcitivityUnitConfig> lstAcitivity = m_lstFixAcitivity;

        int nCount = 0;
        for (int i = 0; i < lstAcitivity.Count; i++)
        {
            // Activities with nShowFlag 0 get no row, so the row count can be less than the
            // activity count. UpdateAcitvePanel skips them the same way.
            if (lstAcitivity[i].nShowFlag == 0)
            {
                continue;
            }
            MapTimerActiveItem item = NGUITools.AddChild(m_ScrollView.gameObject, m_Item).GetComponent<MapTimerActiveItem>();
            // Rows stack downward 113 units apart from the template. nCount counts only the rows
            // made, so skipped activities leave no gap. For example, the third shown row sits at
            // template y − 226.
            item.transform.localPosition = new Vector3(m_Item.transform.localPosition.x, m_Item.transform.localPosition.y - nCount * 113);
            item.ShowActiveInfo(lstAcitivity[i]);

            m_lstItem.Add(item);
            nCount++;
        }

        // The detail pane starts on the activity GetMostCloseAcitivity returns. If that is null,
        // UpdateDetail and SetSelect both return without changing anything.
        if (lstAcitivity.Count > 0)
        {
            CFixAcitivityUnitConfig fixAcitivity = CConfig.fixActivity.GetMostCloseAcitivity();
            UpdateDetail(fixAcitivity);
            SetSelect(fixAcitivity);
        }

        // Arms the refresh timer for the first time.
        SetUpdateTime();
        
        m_bInit = true;
    }
    #endregion

    /// <summary>
    /// Re-sorts the activities and writes them into the existing rows in order. It then restores
    /// the highlight and arms the timer again.
    /// </summary>
    void UpdateAcitvePanel()
    {
        SetAndSortFixActivity();

        List<CFixAcitivityUnitConfig> lstFixAcitivity = m_lstFixAcitivity;

        // Rows are only re-filled and never added or removed. Row i takes the i-th shown sorted
        // entry, so it stays right only while the visible set and count stay the same.
        int nIndex = 0;
        for (int i = 0; i < m_lstItem.Count; i++)
        {
            // Skips entries with nShowFlag 0, in the same way ShowAcitvePanel does, so row i again
            // takes the i-th shown entry.
            while (nIndex < lstFixAcitivity.Count && lstFixAcitivity[nIndex].nShowFlag == 0)
            {
                nIndex++;
            }
            if (nIndex < lstFixAcitivity.Count)
            {
                m_lstItem[i].ShowActiveInfo(lstFixAcitivity[nIndex]);
                nIndex++;
            }
            else
            {
                //活动数量已经改变，数据不对了
                break;
            }
        }

        // The rows may hold different configs after the re-sort, so the highlight is moved to
        // whichever row now carries the detail config's ID.
        if (m_curConfig != null)
        {
            SetSelect(m_curConfig);

        }

        SetUpdateTime();
    }

    /// <summary>
    /// Fills the detail pane and records the config as current. A null config returns before any
    /// state changes.
    /// </summary>
    void UpdateDetail(CFixAcitivityUnitConfig config)
    {
        if (config == null)
        {
            return;
        }

        // The boss-killed marker is cleared first and turned back on only by the world-boss check
        // at the end.
        Utils.SetActiveSafety(m_goBossKilled, false);

        nCurDetailID = config.nID;
        m_curConfig = config;

        CResManager.singleton.LoadSpecialFixActivitySIconUIRes(m_imgIcon, config.nIcon);
        m_labelName.text = config.strName;

        string strDesc = config.strDesc_2;
        // The config text holds a backslash followed by n as two characters; these are replaced
        // with a real line break so the label wraps there.
        strDesc = strDesc.Replace("\\n", "\n");
        m_labelDesc.text = strDesc;

        m_labelTime.text = config.GetStringTime();

        // All three award slots are hidden first, and each is shown only when its item ID is
        // nonzero. This way no slot from the previous config lingers.
        m_awardItem_1.gameObject.SetActive(false);
        m_awardItem_2.gameObject.SetActive(false);
        m_awardItem_3.gameObject.SetActive(false);

        if (config.nAwardItem_1 != 0)
        {
            m_awardItem_1.gameObject.SetActive(true);
            m_awardItem_1.InitAward(config.nAwardItem_1, 1);
        }
        if (config.nAwardItem_2 != 0)
        {
            m_awardItem_2.gameObject.SetActive(true);
            m_awardItem_2.InitAward(config.nAwardItem_2, 1);
        }
        if (config.nAwardItem_3 != 0)
        {
            m_awardItem_3.gameObject.SetActive(true);
            m_awardItem_3.InitAward(config.nAwardItem_3, 1);
        }

        // The open-condition text is cleared and filled again only when the function is still
        // locked for the player.
        m_labelFunOpen.text = string.Empty;
        // 判断功能开启
        if (CData.playerInfo.IsFunOpen(config.nFunOpen))
        {
            // The join button shows only when the function is open and the activity is running.
            if (config.GetState() == (int)ActivityState.ACT_START)
            {
                Utils.SetActiveSafety(m_btnJoin.gameObject, true);
            }
            else
            {
                Utils.SetActiveSafety(m_btnJoin.gameObject, false);
            }
        }
        else
        {
            Utils.SetActiveSafety(m_btnJoin.gameObject, false);
            m_labelFunOpen.text = CStringUtils.GetFunOpenShortDesc(config.nFunOpen);
        }

        // 世界boss:活动进行中，但是已经被击杀
        if (config.nFunOpen == GameFunctionType.GFT_WORLDBOSS)
        {
            // Applied last, so it overrides the button state set above. A running world boss that
            // is already killed hides the join button and shows the marker.
            if (config.GetState() == (int)ActivityState.ACT_START 
                && CData.duplicate.GetWorldBossStatus() == (int)world_boss_state.WBS_KILLED)
            {
                Utils.SetActiveSafety(m_btnJoin.gameObject, false);
                Utils.SetActiveSafety(m_goBossKilled, true);
            }
        }
    }

    /// <summary>
    /// Jumps to the panel for the detail config's function. Nothing happens before any detail has
    /// been shown.
    /// </summary>
    void OnBtnJoin()
    {
        if (m_curConfig == null)
        {
            return;
        }

        Utils.JumpPanelByFunOpen(m_curConfig.nFunOpen);
    }

    /// <summary>
    /// Highlights every row whose ID equals the config's nID and clears all the others. A null
    /// config leaves the highlights unchanged.
    /// </summary>
    void SetSelect(CFixAcitivityUnitConfig config)
    {
        if (config == null)
        {
            return;
        }

        for (int i = 0; i < m_lstItem.Count; i++)
        {
            if (m_lstItem[i].GetCurID() == config.nID)
            {
                m_lstItem[i].SetSelect(true);
            }
            else
            {
                m_lstItem[i].SetSelect(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds m_lstFixAcitivity from every configured activity and drops those whose function is
    /// locked. The order is: running, waiting to open today, ended, not opening today. Within each
    /// group the source order is kept.
    /// </summary>
    void SetAndSortFixActivity()
    {
        m_lstFixAcitivity.Clear();
        List<CFixAcitivityUnitConfig> lstFixAcitivity = CConfig.fixActivity.GetAllAcitivity();

        List<CFixAcitivityUnitConfig>   lstOverAcitivity = new List<CFixAcitivityUnitConfig>();
        List<CFixAcitivityUnitConfig>   lstNormalAcitivity = new List<CFixAcitivityUnitConfig>();
        List<CFixAcitivityUnitConfig>   lstNoActivity = new List<CFixAcitivityUnitConfig>();
        List<CFixAcitivityUnitConfig>   lstWaitActivity = new List<CFixAcitivityUnitConfig>();
        for (int i = 0; i < lstFixAcitivity.Count; i++)
        {
            // 功能未开启，不显示
            if (CConfig.FunOpen.IsLocked(lstFixAcitivity[i].nFunOpen))
            {
                continue;
            }

            // The tests run in order, and an activity lands in the first group whose test it
            // passes. An ended activity is therefore never checked with IsOpenToday.
            if (lstFixAcitivity[i].GetState() == (int)ActivityState.ACT_END)
            {
                lstOverAcitivity.Add(lstFixAcitivity[i]);
            }
            else if (!lstFixAcitivity[i].IsOpenToday()) // 今天内不会开启
            {
                lstNoActivity.Add(lstFixAcitivity[i]);
            }
            else if (lstFixAcitivity[i].GetState() == (int)ActivityState.ACT_START) // 开启中
            {
                lstNormalAcitivity.Add(lstFixAcitivity[i]);
            }
            else // 还在倒计时开启中
            {
                // Reached only by activities that have not ended, open today and are not running
                // yet.
                lstWaitActivity.Add(lstFixAcitivity[i]);
            }
        }
        // The order of these AddRange calls sets the row order on screen.
        m_lstFixAcitivity.AddRange(lstNormalAcitivity);
        m_lstFixAcitivity.AddRange(lstWaitActivity);
        m_lstFixAcitivity.AddRange(lstOverAcitivity);
        m_lstFixAcitivity.AddRange(lstNoActivity);
    }

    /// <summary>
    /// Arms m_timerLeft from the nearest activity. CurStamp is the number of seconds since
    /// midnight, server time. For example, an activity running until nEndTime 43200 at 11:59:00
    /// (43140) gives 43200 − 43140 + 2 = 62 seconds. The extra 2 seconds put the refresh just past
    /// the boundary. An ended or null activity makes no new Startup call.
    /// </summary>
    void SetUpdateTime()
    {
        CFixAcitivityUnitConfig fixAcitivity = CConfig.fixActivity.GetMostCloseAcitivity();
        if (fixAcitivity == null)
        {
            return;
        }

        if (fixAcitivity.GetState() == (int)ActivityState.ACT_START)
        {
            DateTime curtimer = Utils.GetServerTime();
            int nCurStamp = curtimer.Hour * 3600 + curtimer.Minute * 60 + curtimer.Second;
            float fDis = fixAcitivity.nEndTime - nCurStamp + 2.0f;
            m_timerLeft.Startup(fDis);
        }
        else if (fixAcitivity.GetState() == (int)ActivityState.ACT_END)
        {

        }
        else
        {
            DateTime curtimer = Utils.GetServerTime();
            int nCurStamp = curtimer.Hour * 3600 + curtimer.Minute * 60 + curtimer.Second;
            float fDis = fixAcitivity.nStartTime - nCurStamp + 2.0f;
            m_timerLeft.Startup(fDis);
        }
    }
}
