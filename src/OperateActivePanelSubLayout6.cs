/*
 * Shows one operations-activity page: an award list built from a pool of reusable rows in an NGUI
 * scroll view, an activity picture, a remaining-time label, and a character model requested
 * through the event dispatcher. UpdateUI stores the activity data and asks for the model.
 * UpdateActive loads the picture, refreshes the countdown and rebuilds the rows: ClearCell parks
 * every pooled cell and GetCell hands them out again in sorted order. Query and claim events
 * re-sort and refill the existing rows. Scroll callbacks, and a check on every frame while
 * dragging, turn a row's effects on only near the visible band.
 */
using System.Collections.Generic;
using UnityEngine;

public class OperateActivePanelSubLayout6 : OperateActivePanelSubLayout
{
    private UITexture m_iconPicture;
    private GameObject goAwardPrefab;
    private GameObject m_preview;
    private UIScrollView scrollView;
    private UILabel m_labelLeftTime;
    /// <summary>
    /// Next free slot in lstAward; ClearCell resets it to 0 and GetCell advances it once per cell
    /// handed out.
    /// </summary>
    private int m_nCellIndex = 0;
    /// <summary>
    /// Vertical spacing between rows: row i sits i times this far below the template cell, e.g. y
    /// 0, -120, -240 when the template is at y 0.
    /// </summary>
    private const int ITEM_HEIGHT = 120;

    /// <summary>
    /// Pool of row cells created under the scroll view; entries are reused across rebuilds, not
    /// destroyed.
    /// </summary>
    private List<OperateActivePanelSubLayoutItem6> lstAward = new List<OperateActivePanelSubLayoutItem6>();

    private CActiveUnitData m_data = new CActiveUnitData();
    CTimer m_timerLeft = new CTimer();
    /// <summary>
    /// True only between drag start and drag end, so LateUpdate rechecks effect visibility every
    /// frame while the user drags.
    /// </summary>
    private bool m_bCheckEffectInArea = false;

    void Awake()
    {
        m_iconPicture = transform.FindChild("Texture").GetComponent<UITexture>();
        m_preview = transform.FindChild("OnClickPreview").gameObject;

        scrollView = transform.FindChild("AwardScrollView").GetComponent<UIScrollView>();
        goAwardPrefab = scrollView.transform.FindChild("AwardItemCell").gameObject;
        // The template cell stays in the scroll view as the clone source, so it is marked inactive
        // here.
        goAwardPrefab.GetComponent<OperateActivePanelSubLayoutItem6>().bActive = false;

        m_labelLeftTime = transform.FindChild("LeftTimeLabel").GetComponent<UILabel>();

        // Drag start and end switch the per-frame check on and off; momentum and stop events each
        // run a single check.
        scrollView.onDragStarted = OnCheckEffectInAreaBegin;
        scrollView.onDragFinished = OnCheckEffectInAreaEnd;
        scrollView.onMomentumMove = OnCheckEffectInArea;
        scrollView.onStoppedMoving = OnCheckEffectInArea;

        UIEventListener.Get(m_preview).onClick = OnShowView;

        // Both query and claim results refresh the rows; the handlers are removed again in
        // OnDestroy.
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("strGetActiveAwardSuccess", OnUpdateActiveState);

        EventDispatcher.GameWorld.Regist("LoadUIEffectComplete", OnUpdateEffect);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("strGetActiveAwardSuccess", OnUpdateActiveState);

        EventDispatcher.GameWorld.UnRegist("LoadUIEffectComplete", OnUpdateEffect);
    }

    void Update()
    {
        // CalLeftTime restarts this timer with 1 each time it runs for a countdown activity, which
        // gives a repeating refresh of the label.
        if (m_timerLeft.TimeOver())
        {
            UpdateActiveTime();
        }
    }

    public override void UpdateUI(CActiveUnitData active)
    {
        if (active == null)
        {
            return;
        }

        // Only non-null data replaces m_data, so a null call keeps the previous activity.
        m_data = active;
        nActiveID = active.nActiveID;

        ShowModel();
    }

    void OnEnable()
    {
        ShowModel();
    }

    void OnDisable()
    {
        // Pairs with the show event in ShowModel, so the model is hidden whenever the page is
        // disabled.
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle");
    }

    private void ShowModel()
    {
        if (m_data == null)
        {
            return;
        }
        CActivityTypeUnitConfig csv = m_data.config;
        if (csv == null)
        {
            return;
        }

        // nData is used here as a role type ID and again as the jump argument in OnShowView; no
        // model is requested when no role config matches.
        CRoleTypeUnitConfig roleCSV = CConfig.RoleType.GetRoleTypeByID(csv.nData);
        if (roleCSV != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("showRoleAvatarSingleAccumulationPay", csv.nData, roleCSV.nRoleVisualID);
        }
    }

    private void UpdateActiveTime()
    {
        CalLeftTime();
    }
    private void CalLeftTime()
    {
        CActivityTypeUnitConfig csv = m_data.config;
        // Without config the label reads as ended and the timer is cleared.
        if (csv == null)
        {
            m_labelLeftTime.text = CConfig.CString.FormatStr("active_over");
            m_timerLeft.Clear();
            return;
        }

        bool bActive = false;
        int nStartUnixTime = 0;
        int nEndUnixTime = 0;
        int nLeftTimeSec = 0;
        // GetActivityInfo fills the four values by reference for this activity ID; only bActive
        // and nLeftTimeSec are read.
        CData.active.GetActivityInfo(nActiveID, ref bActive, ref nStartUnixTime, ref nEndUnixTime, ref nLeftTimeSec);

        if (bActive)
        {
            // A left time of -1 marks an activity with no end; it gets the permanent text and no
            // timer.
            if (nLeftTimeSec == -1)
            {
                m_labelLeftTime.text = CConfig.CString.GetStr("activeTimeTypePermanent");
                m_timerLeft.Clear();
            }
            else
            {
                // The prefix is an NGUI colour tag. The timer is restarted with 1 so that Update
                // calls back here and the countdown text is rebuilt.
                m_labelLeftTime.text = "[a2ff00]" + Utils.FormatTimeBySec(nLeftTimeSec);
                m_timerLeft.Startup(1);
            }
        }
        else
        {
            m_labelLeftTime.text = CConfig.CString.FormatStr("active_over");
            m_timerLeft.Clear();
        }
    }

    public override void UpdateActive()
    {
        CActiveUnitData activeUnit = m_data;
        if (activeUnit == null)
        {
            return;
        }
        CActivityTypeUnitConfig csv = m_data.config;
        if (csv == null)
        {
            return;
        }

        CResManager.singleton.LoadSpecialActiveUIRes(m_iconPicture, csv.nPicture, string.Empty);
        UpdateActiveTime();
        scrollView.ResetPosition();

        // Parks every pooled cell and resets the slot index so GetCell hands them out again from
        // the first one.
        ClearCell();

        List<CAwardUnitConfig> awardConfig = CConfig.Award.GetAwardByTypeID(csv.nAwardType0);
        // Sorting puts unclaimed awards first; see SortAward.
        awardConfig.Sort(SortAward);
        for (int i = 0; i < awardConfig.Count; i++)
        {
            OperateActivePanelSubLayoutItem6 layoutCell = GetCell();
            if (layoutCell != null)
            {
                // Rows go straight down from the template: x and z are copied, and y is reduced by
                // i times ITEM_HEIGHT.
                layoutCell.transform.localPosition = new Vector3(goAwardPrefab.transform.localPosition.x, goAwardPrefab.transform.localPosition.y - i * ITEM_HEIGHT, goAwardPrefab.transform.localPosition.z);
                layoutCell.UpdateUI(activeUnit, csv, awardConfig[i]);
                // Only the last row hides its separator; with 3 awards, rows 0 and 1 show it and
                // row 2 does not.
                layoutCell.showEndLine = i < awardConfig.Count - 1;
            }
        }

        // The rows were just moved, so effect visibility is recomputed for their new positions.
        OnCheckEffectInArea();
    }

    private void ClearCell()
    {
        for (int i = 0; i < lstAward.Count; i++)
        {
            OperateActivePanelSubLayoutItem6 layout = lstAward[i];
            if (layout == null)
            {
                continue;
            }
            // Parked cells go back to the template position and are flagged inactive, but they
            // stay in lstAward for reuse.
            layout.transform.localPosition = goAwardPrefab.transform.localPosition;
            layout.bActive = false;
        }

        m_nCellIndex = 0;
    }

    private OperateActivePanelSubLayoutItem6 GetCell()
    {
        OperateActivePanelSubLayoutItem6 layout = null;
        // Reuses the next pooled cell when one exists; otherwise clones the template under the
        // scroll view and appends it to the pool.
        if (m_nCellIndex < lstAward.Count && lstAward[m_nCellIndex] != null)
        {
            layout = lstAward[m_nCellIndex];
        }
        else
        {
            layout = NGUITools.AddChild(scrollView.gameObject, goAwardPrefab).GetComponent<OperateActivePanelSubLayoutItem6>();
            lstAward.Add(layout);
        }

        if (layout != null)
        {
            // Only a cell that is actually handed out is flagged active and advances the slot
            // index.
            layout.bActive = true;
            ++m_nCellIndex;
        }

        return layout;
    }

    private void ResetScrollView()
    {
        CActiveUnitData activeUnit = m_data;
        if (activeUnit == null)
        {
            return;
        }
        CActivityTypeUnitConfig csv = m_data.config;
        if (csv == null)
        {
            return;
        }

        // Unlike UpdateActive, this neither clears nor creates cells. It re-sorts the awards and
        // refreshes only indexes below lstAward.Count, so a newly claimed award moves toward the
        // end in place.
        List<CAwardUnitConfig> awardConfig = CConfig.Award.GetAwardByTypeID(csv.nAwardType0);
        awardConfig.Sort(SortAward);
        for (int i = 0; i < awardConfig.Count; i++)
        {
            if (i < lstAward.Count)
            {
                lstAward[i].gameObject.SetActive(true);
                lstAward[i].transform.localPosition = new Vector3(goAwardPrefab.transform.localPosition.x, goAwardPrefab.transform.localPosition.y - i * ITEM_HEIGHT, goAwardPrefab.transform.localPosition.z);
                lstAward[i].UpdateUI(activeUnit, csv, awardConfig[i]);
                lstAward[i].showEndLine = i < awardConfig.Count - 1;
            }
        }

        OnCheckEffectInArea();
    }

    private object OnUpdateActiveState(params object[] objs)
    {
        // activeSelf looks only at this object's own flag, not at its parents.
        if (this.gameObject.activeSelf)
        {
            ResetScrollView();
        }

        return null;
    }

    private object OnUpdateEffect(params object[] objs)
    {
        // Effects that finish loading later, signalled by LoadUIEffectComplete, get the current
        // visibility applied.
        OnCheckEffectInArea();

        return null;
    }

    /// <summary>
    /// award1 排在 award2 前面
    /// </summary>
    private int SortAward(CAwardUnitConfig award1, CAwardUnitConfig award2)
    {
        // Unclaimed awards come before claimed ones, and ties go by ascending id; ids 3 (claimed),
        // 5 and 7 (unclaimed) sort as 5, 7, 3. Without data the method returns 0.
        CActiveUnitData activeUnit = m_data;
        if (activeUnit != null)
        {
            bool bAward1 = activeUnit.IsAward(award1.data0);
            bool bAward2 = activeUnit.IsAward(award2.data0);

            if (bAward1 && !bAward2) //award1已领取, award2未领取
            {
                return 1;
            }
            else if (!bAward1 && bAward2)
            {
                return -1;
            }
            else
            {
                return award1.id < award2.id ? -1 : 1;
            }
        }

        return 0;
    }

    private void OnShowView(GameObject go)
    {
        if (m_data == null)
        {
            return;
        }
        CActivityTypeUnitConfig csv = m_data.config;
        if (csv == null)
        {
            return;
        }

        // Opens the WingMain panel with the same nData that ShowModel uses as a role type ID.
        Utils.JumpPanel((int)EPanelStartType.WingMain, csv.nData);
    }

    /// <summary>
    /// Item是否播放特效
    /// </summary>
    private void OnCheckEffectInAreaBegin()
    {
        m_bCheckEffectInArea = true;
    }

    private void OnCheckEffectInAreaEnd()
    {
        m_bCheckEffectInArea = false;

        OnCheckEffectInArea();
    }

    private void OnCheckEffectInArea()
    {
        // Null entries are skipped; every other pooled cell, parked ones included, gets an effect
        // update.
        for (int i = 0; i < lstAward.Count; ++i)
        {
            OperateActivePanelSubLayoutItem6 item = lstAward[i];
            if (null != item)
            {
                // Only the cell's y position affects the visibility test.
                bool bShow = IsInVisiableArea(item.transform.localPosition.x, item.transform.localPosition.y);
                item.UpdateEffect(bShow);
            }
        }
    }

    private void LateUpdate()
    {
        if (m_bCheckEffectInArea)
        {
            OnCheckEffectInArea();
        }
    }

    private bool IsInVisiableArea(float nPosX, float nPosY)
    {
        UIScrollView sv = scrollView;
        if (null == scrollView)
        {
            return false;
        }

        int scrollHeight = 340;    //滚动列表可视区域高度
        int iconHeight = 128;       //图标高度

        Vector3[] cornersScroll = sv.panel.worldCorners;
        // Corners 0 and 2 are opposite corners of the panel, so their midpoint is its centre; in
        // the panel's local space its y follows how far the list has scrolled.
        Vector3 centerScroll = (cornersScroll[2] + cornersScroll[0]) * 0.5f;
        Transform t = sv.panel.cachedTransform;
        Vector3 localCenterScroll = t.InverseTransformPoint(centerScroll);
        int centerOffsetY = (int)localCenterScroll.y;

        // Example with a centre offset of 0: the band starts at -170..170 and shrinks by half an
        // icon (64) to -106..106. The margins in the final test widen it to -121..141, so a row at
        // y -120 is shown and one at -240 is not.
        int visiableMinY = -scrollHeight / 2;
        int visiableMaxY = scrollHeight / 2;

        visiableMinY += iconHeight / 2;         //下半个图标显示出来可触发特效
        visiableMaxY -= iconHeight / 2;         //上半个图标显示出来可触发特效

        visiableMinY += centerOffsetY;
        visiableMaxY += centerOffsetY;

        //当item隐藏了一般时就开始播放特效才比较柔和
        bool bShow = false;
        if (nPosY >= visiableMinY - 15 && nPosY <= visiableMaxY + 35)
        {
            bShow = true;
        }

        return bShow;
    }
}
