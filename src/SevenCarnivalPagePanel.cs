/*
 * Shows one non-final seven-carnival activity: title texture, remaining-time label, a row of tab
 * toggles and a wrapping scroll list of award rows. A page-select event stores the chosen config,
 * rebuilds the toggles and dispatches "strSevenCanivalPanelSelectToggle", whose handler here sets
 * nActiveID and runs UpdateActive: time label, title, awards sorted as claimable, pending,
 * claimed, then a reset of the wrap list. The wrap content calls OnInitializeItem to bind each
 * recycled row to an award by real index. Scroll callbacks and LateUpdate switch row effects by
 * vertical position, and a time-up event pops the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class SevenCarnivalPagePanel : MonoBehaviour
{
    /// <summary>
    /// Row height in local units, used both to build the pooled cells and as the wrap spacing.
    /// </summary>
    private const int ITEM_HEIGHT = 120;
	
	private List<SevenCarnivalAwardItem> lstAward = new List<SevenCarnivalAwardItem>();
	private List<CAwardUnitConfig> awConfigList = new List<CAwardUnitConfig>();
	private List<SevenCarnivalpageToggle> lstToggle = new List<SevenCarnivalpageToggle>();

    private UITexture imgTitle;
	private UILabel m_labelTime;
    private UIScrollView scrollView;
	private GameObject m_goAwardCell = null;
	private ScrollViewWrapContent m_scWrap = null;
    private UIScrollView tagScrollView;
    private GameObject goToggle;

	private int m_nAwardCellIndex = 0;
	/// <summary>
	/// Holds the config nID, not the activity type, and keys the data lookups in CalLeftTime and
	/// SortAward.
	/// </summary>
	protected int nActiveID = 0;
    private CActivityTypeUnitConfig m_activityType;
    private bool m_bCheckEffectInArea = false;

    /// <summary>
    /// Polled in Update; CalLeftTime restarts it for one second only while a finite countdown
    /// remains, and clears it otherwise.
    /// </summary>
    private CTimer m_timerLeft = new CTimer();

    void Awake()
    {
		imgTitle = transform.FindChild("ActiveTitleImage/image").GetComponent<UITexture>();
		imgTitle.gameObject.SetActive(false);
		m_labelTime = transform.FindChild("Time/txtTime").GetComponent<UILabel>();
		scrollView = transform.FindChild("AwardList/AwardScrollView").GetComponent<UIScrollView>();

		Utils.AttachGameObjectByPath(ref m_goAwardCell, transform, "AwardList/AwardItemCell");
		Utils.AttachComponentByPath<ScrollViewWrapContent>(ref m_scWrap, transform, "AwardList/AwardScrollView/GameObject");
		m_scWrap.onInitializeItem = OnInitializeItem;
		// lstAward receives the pooled award cells cloned from the template; rows are recycled
		// rather than one per award.
		lstAward = m_scWrap.InitChilds<SevenCarnivalAwardItem>(m_goAwardCell, 1, 5, 0, ITEM_HEIGHT);
		m_scWrap.InitWrapInfo(ITEM_HEIGHT);
		// The template is hidden after cloning so only the pooled copies are seen.
		Utils.SetActiveSafety(m_goAwardCell, false);

		tagScrollView = transform.FindChild("TagScrollView").GetComponent<UIScrollView>();
		goToggle = tagScrollView.transform.FindChild("btnToggle").gameObject;
		goToggle.gameObject.SetActive(false);

        // Dragging turns on a check every frame in LateUpdate; ending the drag turns it off and
        // runs one last check, and momentum and stopping also check.
        scrollView.onDragStarted = OnCheckEffectInAreaBegin;
        scrollView.onDragFinished = OnCheckEffectInAreaEnd;
        scrollView.onMomentumMove = OnCheckEffectInArea;
        scrollView.onStoppedMoving = OnCheckEffectInArea;

        EventDispatcher.GameWorld.Regist("strSevenCanivalPanelSelectPage", OnUpdatePage);
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
		EventDispatcher.GameWorld.Regist("strGetActiveAwardSuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("strSevenCanivalPanelSelectToggle", OnUpdateToggleState);
        EventDispatcher.GameWorld.Regist("strSevenCanivalTimeUp", OnTimeUp);
        EventDispatcher.GameWorld.Regist("LoadUIEffectComplete", OnUpdateEffect);
    }

	 void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strSevenCanivalPanelSelectPage", OnUpdatePage);
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("strGetActiveAwardSuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("strSevenCanivalPanelSelectToggle", OnUpdateToggleState);
        EventDispatcher.GameWorld.UnRegist("strSevenCanivalTimeUp", OnTimeUp);
        EventDispatcher.GameWorld.UnRegist("LoadUIEffectComplete", OnUpdateEffect);
    }

    void Update()
    {
		if (m_timerLeft.TimeOver())
        {
			CalLeftTime();
        }
    }

	/// <summary>
	/// Three outcomes: a missing config or an ended activity shows "active_over" and stops the
	/// timer; a left time of -1 shows the permanent text and stops the timer; any other value is
	/// formatted and the timer restarts so the label refreshes each second.
	/// </summary>
	private void CalLeftTime()
    {
        CActivityTypeUnitConfig config = CConfig.ActivityType.GetActivityConfigByID(nActiveID);
        if (config == null)
        {
            m_labelTime.text = CConfig.CString.FormatStr("active_over");
			m_timerLeft.Clear();
            return;
        }

        bool isDateOver = false;
        int nMinLevel = 0;
        int nMaxLevel = 0;
        int nLeftTime = 0;
        CData.active.GetActivityInfo(nActiveID, ref isDateOver, ref nMinLevel, ref nMaxLevel, ref nLeftTime);

        // Here true means the activity is still within its dates; false falls through to the ended
        // text.
        if (isDateOver)
        {
            if (nLeftTime == -1)
            {
                m_labelTime.text = CConfig.CString.GetStr("activeTimeTypePermanent");
				m_timerLeft.Clear();
            }
            else
            {
                m_labelTime.text = Utils.FormatTimeBySec(nLeftTime, "");

				m_timerLeft.Startup(1f);
            }
        }
        else
        {
			m_labelTime.text = CConfig.CString.FormatStr("active_over");
			m_timerLeft.Clear();
        }
    }

    private object OnUpdatePage(params object[] objs)
    {
        int index = EventDispatcher.GetParamValue<int>(0, objs);
        m_activityType = EventDispatcher.GetParamValue<CActivityTypeUnitConfig>(1, objs);

        if (m_activityType != null)
        {
            // The final type is shown by the separate final page, so this panel hides and returns
            // before changing nActiveID, though m_activityType already holds that config.
            if (m_activityType.nActivityType == (int)VActiveType.SEVEN_CARNIVAL_FINAL)
            {
                gameObject.SetActive(false);
                return null;
            }
            else
            {
                gameObject.SetActive(true);
            }
            nActiveID = m_activityType.nID;
            ShowTag();
			// This panel also listens for this event, so OnUpdateToggleState runs and calls
			// UpdateActive with the same config.
			EventDispatcher.GameWorld.DispatchEvent("strSevenCanivalPanelSelectToggle", m_activityType);
        }

        return null;
    }

    /// <summary>
    /// nActiveID must be set before this runs, since SortAward reads it; InitScrollViewWrapInfo
    /// then sizes the list from the sorted awConfigList.
    /// </summary>
    public void UpdateActive()
    {
        if (m_activityType == null)
        {
            return;
        }

        CalLeftTime();
		CResManager.singleton.LoadSpecialActiveUIRes(imgTitle, m_activityType.nPicture);
        awConfigList = CConfig.Award.GetAwardByTypeID(m_activityType.nAwardType0);
		awConfigList = SortAward(awConfigList);
		InitScrollViewWrapInfo();
    }

    //更新图片和时间
    private object OnUpdateActiveState(params object[] objs)
    {
        // A hidden panel ignores query and claim results; it refreshes when a page is selected
        // again.
        if(gameObject.activeSelf)
        {
            ShowTag();
            EventDispatcher.GameWorld.DispatchEvent("strSevenCanivalPanelSelectToggle", m_activityType);
            UpdateActive();
            UpdateAwrad();
        }
        
        return null;
    }

    //更新Toggle状态
    private object OnUpdateToggleState(params object[] objs)
    {
        m_activityType = EventDispatcher.GetParamValue<CActivityTypeUnitConfig>(0, objs);
        if (m_activityType != null)
        {
            nActiveID = m_activityType.nID;
            UpdateActive();
        }

        return null;
    }

    //当活动结束
    private object OnTimeUp(params object[] objs)
    {
        // Closes the whole panel this component sits on when the countdown on the final page ends.
        CUIManager.singleton.PopUIPanel(this.gameObject);
        return null;
    }

    private object OnUpdateEffect(params object[] objs)
    {
        OnCheckEffectInArea();

        return null;
    }

    private void UpdateAwrad()
    {
        for (int i = 0; i < lstAward.Count; ++i)
        {
            if (i >= m_nAwardCellIndex)
            {
                continue;
            }
            lstAward[i].UpdateAwardState();
        }
    }

    /// <summary>
    /// Splits awards into three groups and keeps their order within each: claimed (data0 passes
    /// IsAward) last, claimable (data1 passes IsCanAward) first, the rest between. [A claimed, B
    /// claimable, C neither] becomes [B, C, A]. With no active data the list is returned unsorted.
    /// </summary>
    private List<CAwardUnitConfig> SortAward(List<CAwardUnitConfig> awList)
    {
        CActiveUnitData data = CData.active.GetActiveDataByID(nActiveID);
        if (data == null)
        {
            return awList;
        }

        List<CAwardUnitConfig> awardListCanGet = new List<CAwardUnitConfig>();
        List<CAwardUnitConfig> awardListEnd= new List<CAwardUnitConfig>();
        List<CAwardUnitConfig> awardListOver = new List<CAwardUnitConfig>();
        List<CAwardUnitConfig> awards = new List<CAwardUnitConfig>();
        for (int i = 0; i < awList.Count; ++i)
        {
            if (data.IsAward(awList[i].data0))
            {
                awardListEnd.Add(awList[i]);
            }
            else if (data.IsCanAward(awList[i].data1))
            {
                awardListCanGet.Add(awList[i]);
            }
            else
            {
                awardListOver.Add(awList[i]);
            }
        }

        // The claimable list itself becomes the result, and the other groups are appended to it.
        awards = awardListCanGet;
        awards.AddRange(awardListOver);
        awards.AddRange(awardListEnd);

        return awards;
    }

    /// <summary>
    /// Reuses existing toggles for the first activities in the layout, hides unused ones and clones
    /// more from the hidden template when the layout has more activities than toggles.
    /// </summary>
    private void ShowTag()
    {
        if (m_activityType == null)
        {
            return;
        }

        List<CActivityTypeUnitConfig> activityTypeList = CConfig.ActivityType.GetSevenCarnivalActivityByLayout(m_activityType.nLayoutType);
		for (int i = 0; i < lstToggle.Count; i++)
        {
            if (i < activityTypeList.Count)
            {
                lstToggle[i].Show(activityTypeList[i]);
                lstToggle[i].gameObject.SetActive(true);
            }
            else
            {
                lstToggle[i].gameObject.SetActive(false);
            }
        }

        if (activityTypeList.Count > lstToggle.Count)
        {
            for (int i = lstToggle.Count; i < activityTypeList.Count; i++)
            {
                var lableObject = NGUITools.AddChild(tagScrollView.gameObject, goToggle);
                SevenCarnivalpageToggle lable = lableObject.GetComponent<SevenCarnivalpageToggle>();
                if (lable != null)
                {
                    lable.gameObject.SetActive(true);
                    // Each new toggle sits 142 units right per index: the toggle at i = 3 is 426
                    // right of the template; z is 0.
                    lable.transform.localPosition = new Vector3(goToggle.transform.localPosition.x + 142 * i, goToggle.transform.localPosition.y);
                    lable.Show(activityTypeList[i]);
                    lstToggle.Add(lable);
                }
            }
        }
        // Resets the tag scroll so the toggle row starts from its first entry after a rebuild.
        tagScrollView.ResetPosition();
    }

    void OnCheckEffectInAreaBegin()
    {
        m_bCheckEffectInArea = true;
    }

    void OnCheckEffectInAreaEnd()
    {
        m_bCheckEffectInArea = false;
        OnCheckEffectInArea();
    }

    /// <summary>
    /// Only the parent cell's local y is tested, as the position relative to the scroll content;
    /// every pooled item is checked.
    /// </summary>
    void OnCheckEffectInArea()
    {
        for (int i = 0; i < lstAward.Count; ++i)
        {
            SevenCarnivalAwardItem awardItem = lstAward[i];
            if (null != awardItem && awardItem.transform.parent != null)
            {
                Vector3 worldPos = awardItem.transform.parent.localPosition;
                bool isVisible = IsInVisiableArea(worldPos.x, worldPos.y);

                awardItem.UpdateEffect(isVisible);
            }
        }
    }

    void LateUpdate()
    {
        if (m_bCheckEffectInArea)
        {
            OnCheckEffectInArea();
        }
    }

    /// <summary>
    /// nPosX is not used. With integer halves, the band starts at -170 + 64 = -106 and ends at 170
    /// - 64 = 106, both shifted by the panel center's y. The test then accepts y from nMinY - 85 to
    /// nMaxY - 35: with the center at 0, from -191 to 71.
    /// </summary>
    bool IsInVisiableArea(float nPosX, float nPosY)
    {
        UIScrollView scrollViewLocal = scrollView;
        if (null == scrollView)
        {
            return false;
        }

        const int c_nWidth = 340;   //Scord区域固定为340
        const int c_nHeigth = 128;  //Scord区域固定为128
        Vector3[] corners = scrollViewLocal.panel.worldCorners;

        // Corners 0 and 2 are opposite corners of the panel, so their midpoint is its center, then
        // moved into the panel's local space.
        Vector3 center = (corners[2] + corners[0]) * 0.5f;
        Transform cachedTransform = scrollViewLocal.panel.cachedTransform;
        center = cachedTransform.InverseTransformPoint(center);

        int nMinY = -c_nWidth / 2;
        int nMaxY = c_nWidth / 2;

        nMinY += c_nHeigth / 2;
        nMaxY -= c_nHeigth / 2;

        nMinY += (int)center.y;
        nMaxY += (int)center.y;
		
		int nWidthDelta = 15;
        int nPosXDelta = 70;
		
		bool bRes = false;
		if(nPosY >= (nMinY - nWidthDelta - nPosXDelta) && nPosY <= (nMaxY+35 - nPosXDelta))
		{
			bRes = true;
		}

        return bRes;
    }

	/// <summary>
	/// 初始化运动ScrollViewWrap信息
	/// </summary>
	private void InitScrollViewWrapInfo()
	{
		// The spring component is removed so any easing in progress does not pull the view away
		// from the reset position set next.
		SpringPanel springPanel = scrollView.GetComponent<SpringPanel>();   //缓动
		if(null != springPanel)
		{
			GameObject.Destroy(springPanel);
		}

		// Moving the view and zeroing the clip offset together return the list to its start.
		scrollView.transform.localPosition = Vector3.zero;
		UIPanel panel = scrollView.GetComponent<UIPanel>();
		if(null != panel)
		{
			panel.clipOffset = Vector2.zero;
		}

		m_scWrap.minIndex = 0;
		// Bounds the real indices the wrap content may ask for; indices outside awConfigList are
		// hidden in OnInitializeItem.
		m_scWrap.maxIndex = awConfigList.Count;
		m_scWrap.SortBasedOnScrollMovement();
	}

	/// <summary>
	/// Item实例化时候的回调
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="wrapIndex">Wrap index.</param>
	/// <param name="realIndex">Real index.</param>
	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// Each pooled row holds one award item under child "0", so the inner loop runs only for i
		// = 0. A negative real index returns with the row active but not rebound; an index past
		// the award list hides the item and the whole row.
		if (null != go)
		{
			go.SetActive(true);
			if (realIndex < 0)
			{
				return;
			}
			
			int nRealIndex = realIndex;
			for (int i = 0; i < 1; i++)
			{
				int nRealRealIndex = nRealIndex + i;
				
				Transform begin = go.transform.FindChild("0");
				if (begin != null)
				{
					SevenCarnivalAwardItem cell = begin.GetComponent<SevenCarnivalAwardItem>();
					
					if (null != cell)
					{
						cell.gameObject.SetActive(true);
						if (nRealRealIndex < awConfigList.Count && nRealRealIndex >= 0)
						{
						    CActiveUnitData data = CData.active.GetActiveData(nActiveID);
                            cell.UpdateUI(data, m_activityType, awConfigList[nRealRealIndex]);
							// Only the last award hides its end line: with 5 awards, index 4 gets
							// false.
							cell.showEndLine = nRealRealIndex < awConfigList.Count - 1;

                            // Rechecks effects so a newly bound row shows or hides its effect at
                            // once.
                            OnCheckEffectInArea();
						}
						else
						{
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
}
