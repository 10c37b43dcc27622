/*
 * Drives a multi-day charge activity panel: five day boxes, a final reward counted as day six, a
 * per-day award panel and up to three buttons that switch between related activities. UpdateUI
 * collects the activities and picks the button, and UpdateActive works out the current day from
 * the progress count and charged amount, then refreshes the time, tips, awards, final reward and
 * boxes. All of these read the shared m_data, m_nCurrentDay and m_nSelectDay. Box and claim clicks
 * change the selection or send award requests, and the success events refresh the award panel and
 * boxes again.
 */
using UnityEngine;
using System.Collections.Generic;

public class OperateActivePanelSubLayout105 : OperateActivePanelSubLayout
{
    private const int MAX_DAILY_AWARD_AMOUNT = 4;
    private const int CONTINUE_CHARGE_RUN_DAY = 5;
    /// <summary>
    /// Number of day boxes; the final reward is treated as day MAX_EFFECT_AMOUNT + 1, that is 6, in
    /// the award lookups and claim requests.
    /// </summary>
    private const int MAX_EFFECT_AMOUNT = 5;

    /// <summary>
    /// Inclusive bounds of the two activity type ranges, 101 to 103 and 105 to 107, whose
    /// activities UpdateUI puts behind the charge buttons.
    /// </summary>
    private static int ACTIVE_TYPE_101 = 101;
    private static int ACTIVE_TYPE_103 = 103;
    private static int ACTIVE_TYPE_105 = 105;
    private static int ACTIVE_TYPE_107 = 107;

    private UILabel m_money;
    private UITexture m_imgTitle;
    private UILabel m_labelLeftTime;         //剩余时间
    private UILabel m_labelDailyTips;        //今日打工提示信息
    /// <summary>
    /// Filled in Awake from btn1 to btn3; index i shows the activity at m_lstActivityConfig[i], so
    /// both lists must stay in the same order.
    /// </summary>
    private List<ExButton> m_btnChargeList = new List<ExButton>();
    private ExDragButton m_btnGetAward;      //领取当日奖励
    private UISlider m_sliderProcess;
    private ItemIconObject[] m_listDailyAward = new ItemIconObject[MAX_DAILY_AWARD_AMOUNT];
    private ItemIconObject m_awardFinal;     //最终奖励
    private ExDragButton m_btnAwardFinal;    //最终奖励按钮
    private GameObject m_goNotGetGrayLabel;
    private GameObject m_goNotGetLabel;
    private GameObject m_goGet;
    private UILabel m_labelTotalTips;        //累计打工提示信息
    private UISprite[] m_listBoxIcon = new UISprite[MAX_EFFECT_AMOUNT];        // 1 ~ 5
    private ExDragButton[] m_listBoxBtn = new ExDragButton[MAX_EFFECT_AMOUNT];
    private GameObject[] m_listSelectGo = new GameObject[MAX_EFFECT_AMOUNT];
    private GameObject[] m_listCanGetEffect = new GameObject[MAX_EFFECT_AMOUNT];
    private GameObject m_goFinalGet;
    private GameObject m_goFinalEffect;
    private GameObject m_goFirstCurrency;
    private GameObject m_goSecondCurrency;

    /// <summary>
    /// 1-based day whose awards the award panel shows; ClickBox changes it, and UpdateActive resets
    /// it to m_nCurrentDay.
    /// </summary>
    private int m_nSelectDay;
    /// <summary>
    /// 1-based progress day from UpdateActive, clamped to 1..MAX_EFFECT_AMOUNT; it decides which
    /// boxes are gray and which days may be claimed in the panel.
    /// </summary>
    private int m_nCurrentDay;

    /// <summary>
    /// Restarted for one second each time a finite remaining time is shown, so Update re-reads the
    /// remaining time once per second.
    /// </summary>
    private CTimer m_timerLeft = new CTimer();

    /// <summary>
    /// Activity whose progress the panel shows; UpdateUI and OnBtnClick replace it, and every
    /// refresh method reads it.
    /// </summary>
    private CActiveUnitData m_data = new CActiveUnitData();

    /// <summary>
    /// Configs of the current activities in the two type ranges, in the order GetAllActive returned
    /// them; rebuilt on each UpdateUI.
    /// </summary>
    private List<CActivityTypeUnitConfig> m_lstActivityConfig = new List<CActivityTypeUnitConfig>();

    void Awake()
    {
        // Looks up every child widget by path once; a renamed or missing child makes the chained
        // GetComponent or gameObject access throw here.
        m_imgTitle = transform.FindChild("BGTexture").GetComponent<UITexture>();
        m_labelLeftTime = transform.FindChild("LeftTimeLabel").GetComponent<UILabel>();
        m_labelDailyTips = transform.FindChild("DailyTipsLabel").GetComponent<UILabel>();
        m_goFirstCurrency = m_labelDailyTips.transform.FindChild("FirstCurrencySprite").gameObject;
        m_goSecondCurrency = m_labelDailyTips.transform.FindChild("SecondCurrencySprite").gameObject;

        for (int i = 0; i < MAX_DAILY_AWARD_AMOUNT; i++)
        {
            m_listDailyAward[i] = transform.FindChild("DailyAward/Award" + i.ToString()).GetComponent<ItemIconObject>();
        }

        m_btnGetAward = transform.FindChild("GetAwardBtn").GetComponent<ExDragButton>();
        m_goNotGetGrayLabel = m_btnGetAward.transform.FindChild("NotGetGrayLabel").gameObject;
        m_goNotGetLabel = m_btnGetAward.transform.FindChild("NotGetLabel").gameObject;
        m_goGet = transform.FindChild("GetSprite").gameObject;

        m_sliderProcess = transform.FindChild("ProgressBar").GetComponent<UISlider>();

        Transform tran = m_sliderProcess.transform.FindChild("Box");
        m_awardFinal = tran.FindChild("FinalAward").GetComponent<ItemIconObject>();
        m_btnAwardFinal = m_awardFinal.GetComponent<ExDragButton>();

        m_labelTotalTips = transform.FindChild("TotalTipsLabel").GetComponent<UILabel>();

        for (int i = 0; i < MAX_EFFECT_AMOUNT; i++)
        {
            // Box children are named "1" to "5", and ClickBox parses that name back into the day
            // number, so the names must stay numeric.
            m_listBoxIcon[i] = tran.FindChild((i + 1).ToString()).GetComponent<UISprite>();
            m_listBoxBtn[i] = m_listBoxIcon[i].GetComponent<ExDragButton>();
            UIEventListener.Get(m_listBoxIcon[i].gameObject).onClick = ClickBox;
            m_listSelectGo[i] = m_listBoxIcon[i].transform.FindChild("SelectSprite").gameObject;
            m_listCanGetEffect[i] = m_listBoxIcon[i].transform.FindChild("UI_BaoXiang_3").gameObject;
        }

        m_goFinalEffect = m_awardFinal.transform.FindChild("UI_LingQu").gameObject;
        m_goFinalGet = m_awardFinal.transform.FindChild("GetLabel").gameObject;

        // Only btn1, btn2 and btn3 are looked up; each starts hidden until UpdateUI knows how many
        // activities there are.
        for (int i = 1; i < 4; i++)
        {
            ExButton btn = transform.FindChild("ButtonList/btn" + i).GetComponent<ExButton>(); ;
            if (btn != null)
            {
                UIEventListener.Get(btn.gameObject).onClick = OnBtnClick;
                Utils.SetActiveSafety(btn.gameObject, false);
                m_btnChargeList.Add(btn);
            }
        }
        m_money = transform.FindChild("money").GetComponent<UILabel>();
        UIEventListener.Get(m_awardFinal.gameObject).onClick = ClickGetFinalAward;
        UIEventListener.Get(m_btnGetAward.gameObject).onClick = ClickGetAward;
        // Both a query result and a claim result refresh the award panel and boxes; the handlers
        // are removed again in OnDestroy.
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("strGetActiveAwardSuccess", OnUpdateActiveState);
        m_goFirstCurrency.SetActive(false);
        m_goSecondCurrency.SetActive(false);

        // The final reward effect stays off until SetBoxStatus finds the final reward claimable.
        m_goFinalEffect.SetActive(false);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("strGetActiveAwardSuccess", OnUpdateActiveState);
    }

    void Update()
    {
        // The timer is only started when a finite end time is shown, so this refresh runs once per
        // second only in that case.
        if (m_timerLeft.TimeOver())
        {
            UpdateActiveTime();
        }
    }

    private void OnBtnClick(GameObject go)
    {
        // The button's position among its siblings is used as the index into m_lstActivityConfig,
        // so the hierarchy order must match the order of the collected configs.
        int nIndex = go.transform.GetSiblingIndex();
        SetChargeBtnState(false, nIndex);
        // Swaps the shown activity and redraws it fully; the money labels are not rewritten
        // because the first argument is false.
        m_data = CData.active.GetActiveDataByID(m_lstActivityConfig[nIndex].nID);
        UpdateActive();
    }

    /// <summary>
    /// Highlights only the button at nIndex and points the inherited nActiveID at that activity,
    /// which the time lookup and claim requests use. With isClickLeft true it also writes each
    /// button's money label from the data1 of its activity's award config. A button without an
    /// activity looks up award type 0 and keeps its old text if nothing is found.
    /// </summary>
    public void SetChargeBtnState(bool isClickLeft = false, int nIndex = 0)
    {
        for (int i = 0; i < m_btnChargeList.Count; i++)
        {
            GameObject selectObj = m_btnChargeList[i].transform.FindChild("select").gameObject;
            if (selectObj != null)
            {
                Utils.SetActiveSafety(selectObj, i == nIndex ? true : false);
            }
        }
        if( m_lstActivityConfig.Count > nIndex )
        {
            nActiveID = m_lstActivityConfig[nIndex].nID;
        }
        if (isClickLeft)
        {
            for (int i = 0; i < m_btnChargeList.Count; i++)
            {
                int nTypeID = 0;
                if (m_lstActivityConfig.Count > i)
                {
                    nTypeID = m_lstActivityConfig[i].nAwardType0;
                }
                CAwardUnitConfig awardConfig = CConfig.Award.GetUniqueAwardByTypeID(nTypeID);
                if (awardConfig != null)
                {
                    UILabel label = m_btnChargeList[i].transform.FindChild("money").GetComponent<UILabel>();
                    if (label != null)
                    {
                        label.text = awardConfig.data1.ToString();
                    }
                }
            }
        }
    }
    
    public override void UpdateUI(CActiveUnitData active)
    {
        if (active == null)
        {
            return;
        }
        m_data = active;

        // Set before the list is rebuilt; SetChargeBtnState below may set it again from the
        // matched config.
        nActiveID = active.nActiveID;

        NGUITools.RegisterUIEffect(m_goFinalEffect);

        // Clears every "can claim" effect and highlight so that SetBoxStatus and UpdateActive
        // start from a blank state.
        for(int i = 0; i < MAX_EFFECT_AMOUNT; i++)
        {
            NGUITools.RegisterUIEffect(m_listCanGetEffect[i]);
            m_listCanGetEffect[i].SetActive(false);
            m_listSelectGo[i].SetActive(false);
        }

        m_lstActivityConfig.Clear();

        List<CActiveUnitData> today = CData.active.GetAllActive();

        foreach (var item in today)
        {
            if (item != null)
            {
                // An activity matches at most one of the two ranges, so each config is added no
                // more than once.
                if (ACTIVE_TYPE_101 <= item.nActiveTypeID && item.nActiveTypeID <= ACTIVE_TYPE_103)
                {
                    m_lstActivityConfig.Add(item.config);
                }
                if (ACTIVE_TYPE_105 <= item.nActiveTypeID && item.nActiveTypeID <= ACTIVE_TYPE_107)
                {
                    m_lstActivityConfig.Add(item.config);
                }
            }
        }
        for (int i = 0; i < m_btnChargeList.Count; i++)
        {
            // Shows as many buttons as activities were found; with four or more activities, only
            // the first three get a button.
            Utils.SetActiveSafety(m_btnChargeList[i].gameObject, (i < m_lstActivityConfig.Count) ? true : false);
        }
        // Falls back to the first button when m_data's activity is not in the list; if several
        // entries share the ID, the last one wins.
        int temp = 0;
        for (int i = 0; i < m_lstActivityConfig.Count; i++)
        {
            if (m_lstActivityConfig[i].nID == m_data.nActiveID)
            {
                //根据活动id刷新充值按钮索引位置
                temp = i;
            }
        }
        SetChargeBtnState(true, temp);
    }
    

    /// <summary>
    /// Works out the current day and refreshes the whole panel for m_data. If today's charge
    /// requirement for day nAdditonData + 1 is not met yet, the current day is that next day; if it
    /// is met, the current day stays at nAdditonData. For example, with nAdditonData 2 and a need
    /// of 100, a charged amount of 40 gives day 3 and a charged amount of 120 gives day 2. A count
    /// of 0 always gives day 1, and days above 5 are clamped to 5.
    /// </summary>
    public override void UpdateActive()
    {
        CActiveUnitData effectData = m_data;
        if (effectData == null)
        {
            return;
        }
        CActivityTypeUnitConfig activeConfig = effectData.config;
        if (activeConfig == null)
        {
            return;
        }
        if (!CheckSuccess())
        {
            m_nCurrentDay = effectData.nAdditonData + 1; // 真实打工天数
        }
        else
        {
            m_nCurrentDay = effectData.nAdditonData;
        }
        if (effectData.nAdditonData == 0)
        {
            m_nCurrentDay = 1;
        }
        if (m_nCurrentDay > MAX_EFFECT_AMOUNT)
        {
            m_nCurrentDay = MAX_EFFECT_AMOUNT;
        }
        m_nSelectDay = m_nCurrentDay;

        // The money label shows the first day's data1 times 10, while SetChargeBtnState writes
        // data1 without scaling on the buttons.
        CAwardUnitConfig awardConfig = CConfig.Award.GetUniqueAwardByTypeID(effectData.config.nAwardType0);
        if (awardConfig != null)
        {
            m_money.text = (awardConfig.data1 * 10).ToString();
        }

        CResManager.singleton.LoadSpecialActiveUIRes(m_imgTitle, activeConfig.nPicture);
        m_labelTotalTips.text = CConfig.CString.FormatStr("active_daily_tips");

        // The order matters: the day values must be set before the helpers below run, because
        // UpdateDailyAwardInfo reads m_nSelectDay and SetBoxStatus sets the box sprites that the
        // highlight offset below checks.
        UpdateActiveTime();

        UpdateDailyInfo();

        UpdateDailyAwardInfo();

        SetFinalAward();

        SetBoxStatus();

		if(m_nCurrentDay - 1 >= 0 && m_nCurrentDay - 1 < MAX_EFFECT_AMOUNT)
		{
	        m_listSelectGo[m_nCurrentDay - 1].SetActive(true);

	        for (int i = 0; i < MAX_EFFECT_AMOUNT; i++)
	        {
	            if (i == m_nCurrentDay - 1)
	            {
	                m_listSelectGo[i].SetActive(true);
	            }
	            else
	            {
	                m_listSelectGo[i].SetActive(false);
	            }
	        }

        // Moves the highlight to x 0 over an open box and to x -6 over a closed one; the y and z
        // values are kept.
        Vector3 v = m_listSelectGo[m_nCurrentDay - 1].transform.localPosition;
        if (m_listBoxIcon[m_nCurrentDay - 1].spriteName == "boxopen")
        {
            m_listSelectGo[m_nCurrentDay - 1].transform.localPosition = new Vector3(0, v.y, v.z);
        }
        else
        {
            m_listSelectGo[m_nCurrentDay - 1].transform.localPosition = new Vector3(-6, v.y, v.z);
        }
		}
        // Boxes at or after the current day are shown gray; for example, current day 3 grays the
        // fourth and fifth boxes.
        for (int i = 0; i < MAX_EFFECT_AMOUNT; i++)
        {
            if (i >= m_nCurrentDay)
            {
                m_listBoxBtn[i].isGrayModel = true;
            }
            else
            {
                m_listBoxBtn[i].isGrayModel = false;
            }
        }
    }

    /// <summary>
    /// True when the charged amount nData already meets the data1 requirement for day nAdditonData
    /// + 1. If no config exists for that day, nRest stays 0 and the result is also true.
    /// </summary>
    private bool CheckSuccess()
    {
        if (m_data == null)
        {
            return false;
        }

        CActivityTypeUnitConfig configActive = m_data.config;
        if (configActive == null)
        {
            return false;
        }

        CActiveUnitData effectData = m_data;
        if (effectData == null)
        {
            return false;
        }

        // 剩余的充值
        int nRest = 0;
        CAwardUnitConfig config = CConfig.Award.GetContinueChargeAwardByDay(configActive.nAwardType0, effectData.nAdditonData + 1);
        if (config != null)
        {
            nRest = config.data1 - effectData.nData;
        }

        if (nRest <= 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets the progress bar and every box from the award list of the activity's award type; each
    /// entry's data0 is treated as its day number. Entry i drives box i, and the last entry drives
    /// the final reward instead. A day before the current day shows an effect while unclaimed; the
    /// current day shows one only once nData reaches that day's data1; later days stay closed
    /// without an effect.
    /// </summary>
    private void SetBoxStatus()
    {
        if (m_data == null)
        {
            return;
        }

        CActivityTypeUnitConfig configActive = m_data.config;
        if (configActive == null)
        {
            return;
        }

        // 宝箱打开状态
        if (CanGetFinalAward())
        {
            m_sliderProcess.value = 1f;
        }
        else
        {
            // Progress is nAdditonData out of 6, for example 3 gives 0.5; a count of exactly 6
            // fills the bar in the branch above.
            m_sliderProcess.value = m_data.nAdditonData * 1.0f / (MAX_EFFECT_AMOUNT + 1);
        }

        List<CAwardUnitConfig> listConfig = CConfig.Award.GetAwardByTypeID(configActive.nAwardType0);
        // Runs six times, reading listConfig[i] for each i, so the award list is expected to hold
        // six entries, with the last one being the final reward.
        for (int i = 0; i < MAX_EFFECT_AMOUNT + 1; i++)
        {
            if (i == listConfig.Count - 1)
            {
                if (m_data.nAdditonData == listConfig[i].data0)
                {
                    if (!m_data.IsAward(listConfig[i].data0))
                    {
                        // showTips false marks the final reward as claimable; ClickGetFinalAward
                        // only sends a request in that state.
                        m_goFinalEffect.SetActive(true);
                        m_btnAwardFinal.showTips = false;
                        m_goFinalGet.SetActive(false);
                    }
                    else
                    {
                        m_goFinalEffect.SetActive(false);
                        m_btnAwardFinal.showTips = true;
                        m_goFinalGet.SetActive(true);
                    }
                }
                else
                {
                    m_goFinalEffect.SetActive(false);
                    m_btnAwardFinal.showTips = true;
                    m_goFinalGet.SetActive(false);
                }
            }
            else
            {
                // 宝箱状态
                // 显示为进度过去的天数
                if (m_nCurrentDay > listConfig[i].data0)
                {
                    if (!m_data.IsAward(listConfig[i].data0))
                    {
                        m_listBoxIcon[i].spriteName = "boxclose";
                        m_listCanGetEffect[i].SetActive(true);
                    }
                    else
                    {
                        m_listBoxIcon[i].spriteName = "boxopen";
                        m_listCanGetEffect[i].SetActive(false);
                    }
                }
                // 显示为进度当前天
                else if (m_nCurrentDay == listConfig[i].data0)
                {
                    if (!m_data.IsAward(listConfig[i].data0))
                    {
                        m_listBoxIcon[i].spriteName = "boxclose";
                        if (m_data.nData >= listConfig[i].data1)
                        {
                            m_listCanGetEffect[i].SetActive(true);
                        }
                        else
                        {
                            m_listCanGetEffect[i].SetActive(false);
                        }

                    }
                    else
                    {
                        m_listBoxIcon[i].spriteName = "boxopen";
                        m_listCanGetEffect[i].SetActive(false);
                    }

                }
                else // 如果m_nCurrentDay < listConfig[i].data0
                {
                    m_listBoxIcon[i].spriteName = "boxclose";
                    m_listCanGetEffect[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// True only when the progress count equals 6, that is, all five days plus the final step are
    /// done.
    /// </summary>
    private bool CanGetFinalAward()
    {
        CActiveUnitData effectData = m_data;
        if (effectData == null)
        {
            return false;
        }
        if (effectData.nAdditonData == (MAX_EFFECT_AMOUNT + 1))
        {
            return true;
        }
        return false;
    }

    private bool GetFinialAward()
    {
        CActiveUnitData effectData = m_data;
        if (effectData == null)
        {
            return true;
        }
        CActivityTypeUnitConfig configActive = effectData.config;
        if (configActive == null)
        {
            return true;
        }
        List<CAwardUnitConfig> listConfig = CConfig.Award.GetAwardByTypeID(configActive.nAwardType0);
        if (listConfig.Count != 0)
        {
            return effectData.IsAward(listConfig[listConfig.Count - 1].data0);
        }
        return true;
    }

    private void UpdateActiveTime()
    {
        CalLeftTime();
    }

    /// <summary>
    /// Fills the remaining-time label from the activity info for nActiveID, not from m_data. An end
    /// value of -1 means no end time and stops the timer. Any other end value is shown as a
    /// formatted time, and the one-second timer restarts. An activity that has not started, or
    /// m_data without a config, shows the over text and stops the timer.
    /// </summary>
    private void CalLeftTime()
    {
        if (m_data == null)
        {
            return;
        }

        CActivityTypeUnitConfig config = m_data.config;
        if (config == null)
        {
            m_labelLeftTime.text = CConfig.CString.FormatStr("active_over");
            m_timerLeft.Clear();
        }
        else
        {
            bool blStart = false;
            int nTimeType = 0;
            int nStart = 0;
            int nEnd = 0;

            CData.active.GetActivityInfo(nActiveID, ref blStart, ref nTimeType, ref nStart, ref nEnd);

            if (blStart)
            {
                if (nEnd == -1)
                {
                    m_labelLeftTime.text = CConfig.CString.GetStr("activeTimeTypePermanent");
                    m_timerLeft.Clear();
                }
                else
                {
                    m_labelLeftTime.text = CConfig.CString.FormatStr("active_left_time", Utils.FormatTimeBySec(nEnd));
                    m_timerLeft.Startup(1.0f);
                }
            }
            else
            {
                m_labelLeftTime.text = CConfig.CString.FormatStr("active_over");
                m_timerLeft.Clear();
            }
        }
    }

    /// <summary>
    /// Builds the tip from two parts: the amount charged so far, then either how much is still
    /// needed for day nAdditonData + 1 or a "can claim" text. Both amounts are shown times 10. The
    /// currency icons are shifted right as the numbers get longer.
    /// </summary>
    private void UpdateDailyInfo()
    {
        CActiveUnitData effectData = m_data;
        if (effectData == null)
        {
            m_labelDailyTips.text = string.Empty;
            return;
        }
        CActivityTypeUnitConfig configActive = effectData.config;
        if (configActive == null)
        {
            m_labelDailyTips.text = string.Empty;
            return;
        }

        int nRest = 0;
        CAwardUnitConfig config = CConfig.Award.GetContinueChargeAwardByDay(configActive.nAwardType0, effectData.nAdditonData + 1);
        if (config != null)
        {
            nRest = config.data1 - effectData.nData;
        }

        // 已经充值
        string strFirst = CConfig.CString.FormatStr("active_daily_charge_tips", effectData.nData * 10);
        // Moves the first icon 10 units right for each digit after the first; for example, nData
        // 25 has two digits, which gives x 146.
        m_goFirstCurrency.transform.localPosition = new Vector3(136 + (effectData.nData.ToString().Length - 1) * 10, 2, 0);
        m_goFirstCurrency.SetActive(true);

        string strSecond = string.Empty;
        // 还需充值
        if (nRest > 0)
        {

            strSecond = CConfig.CString.FormatStr("active_daily_still_charge_tips", nRest * 10);
            // Extra offset for the second icon, based on how long the first amount is: 0 when
            // nothing is charged, 15 for one digit, 25 for more. For example, nData 25 and nRest
            // 75 give 224 + 25 + 10 = 259.
            int temp = 0;
            if (effectData.nData != 0)
            {
                temp = 15;
                if (effectData.nData.ToString().Length > 1)
                {
                    temp = 25;
                }
            }
            m_goSecondCurrency.transform.localPosition = new Vector3(224 + temp + (nRest.ToString().Length - 1) * 10, 2, 0);
            m_goSecondCurrency.SetActive(true);
        }
        // 可以领取下一天的奖励
        else
        {
            strSecond = CConfig.CString.FormatStr("active_daily_can_get_tips");
            m_goSecondCurrency.SetActive(false);
        }

        m_labelDailyTips.text = strFirst + strSecond;
    }

    /// <summary>
    /// Shows up to four award icons for the selected day and sets the claim button from
    /// CanGetAward. A result of 0 shows the active button, -1 shows it gray with the gray label,
    /// and -2 hides it and shows the claimed sprite. A day after the current day hides both the
    /// button and the sprite.
    /// </summary>
    private void UpdateDailyAwardInfo()
    {
        // 更新每日的奖励
        if (m_data == null)
        {
            return;
        }
        CActivityTypeUnitConfig configActive = m_data.config;
        if (configActive == null)
        {
            return;
        }
        CAwardUnitConfig config = CConfig.Award.GetContinueChargeAwardByDay(configActive.nAwardType0, m_nSelectDay);
        if (config != null)
        {
            // Award entries beyond the four icon slots are not shown; unused slots are hidden.
            List<AwardInfo> listAward = config.GetAwardList(false);
            for (int i = 0; i < MAX_DAILY_AWARD_AMOUNT; i++)
            {
                if (i < listAward.Count)
                {
                    m_listDailyAward[i].gameObject.SetActive(true);
                    m_listDailyAward[i].SetData(listAward[i].awardTypeID, 0, listAward[i].awardValue, false, false);

                    int nEffect = CConfig.ItemEffect.GetEffectByItemTypeID(listAward[i].awardTypeID);
                    m_listDailyAward[i].SetIconEffect(nEffect);
                }
                else
                {
                    m_listDailyAward[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < MAX_DAILY_AWARD_AMOUNT; i++)
            {
                m_listDailyAward[i].gameObject.SetActive(false);
            }
        }

        // 更新面板按钮状态
        if (m_data != null)
        {
            if (m_nSelectDay <= m_nCurrentDay)
            {
                int nGet = CanGetAward(m_nSelectDay);
                if (nGet == 0)
                {
                    m_btnGetAward.gameObject.SetActive(true);
                    m_btnGetAward.isGrayModel = false;
                    m_goNotGetGrayLabel.SetActive(false);
                    m_goGet.SetActive(false);
                    m_goNotGetLabel.SetActive(true);
                }
                else if (nGet == -1)   //现在当前选的天数没有达到  出现为领取
                {
                    m_btnGetAward.gameObject.SetActive(true);
                    m_btnGetAward.isGrayModel = true;
                    m_goGet.SetActive(false);
                    m_goNotGetLabel.SetActive(false);
                    m_goNotGetGrayLabel.SetActive(true);
                }
                else
                {
                    m_btnGetAward.gameObject.SetActive(false);
                    m_btnGetAward.isGrayModel = true;
                    m_goGet.SetActive(true);
                    m_goNotGetLabel.SetActive(false);
                    m_goNotGetGrayLabel.SetActive(false);
                }
            }
            else
            {
                m_btnGetAward.gameObject.SetActive(false);
                m_goGet.SetActive(false);
            }
        }
        else
        {
            m_btnGetAward.gameObject.SetActive(false);
            m_goGet.SetActive(false);
        }
    }

    // 返回值为 0 表可领取 -1 表不可以领取 -2 表已领取
    private int CanGetAward(int nRunDay)
    {
        if (m_data == null)
        {
            return -1;
        }

        CActivityTypeUnitConfig configActive = m_data.config;
        if (configActive == null)
        {
            return -1;
        }

        CActiveUnitData effectData = m_data;
        if (effectData != null)
        {
            if (effectData.nAdditonData + 1 >= nRunDay)
            {
                CAwardUnitConfig config = CConfig.Award.GetContinueChargeAwardByDay(configActive.nAwardType0, nRunDay);
                if (config != null)
                {
                    if (!effectData.IsAward(nRunDay))
                    {
                        //如果在当前天数必须拥有充值条件
                        if (effectData.nAdditonData + 1 == nRunDay)
                        {
                            if (effectData.nData >= config.data1)
                            {
                                return 0;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        return -2;
                    }
                }
            }
        }
        return -1;
    }

    private void SetFinalAward()
    {
        if (m_data == null)
        {
            return;
        }

        CActivityTypeUnitConfig configActive = m_data.config;
        if (configActive == null)
        {
            return;
        }

        // The final reward is read as day 6 of the same award type; only its first award item and
        // value are shown.
        CAwardUnitConfig config = CConfig.Award.GetContinueChargeAwardByDay(configActive.nAwardType0, MAX_EFFECT_AMOUNT + 1);
        if (config != null)
        {
            m_awardFinal.SetData(config.award0, 0, config.awardValue0, false, false);
            int nEffect = CConfig.ItemEffect.GetEffectByItemTypeID(config.award0);
            m_awardFinal.SetIconEffect(nEffect);
        }
    }

    private void ClickBox(GameObject go)
    {
        // The box's name is its day number ("1" to "5"), so a non-numeric name makes int.Parse
        // throw.
        int nClickDay = int.Parse(go.transform.name);
        if (m_nSelectDay != nClickDay)
        {
			// The bounds checks keep the highlight indexes inside the five boxes; only the award
			// panel is redrawn, and the box sprites are left as they are.
			if(nClickDay - 1 >= 0 && nClickDay - 1 < MAX_EFFECT_AMOUNT)
			{
            	m_listSelectGo[nClickDay - 1].SetActive(true);
			}
			if(m_nSelectDay - 1 >= 0 && m_nSelectDay - 1 < MAX_EFFECT_AMOUNT)
			{
            	m_listSelectGo[m_nSelectDay - 1].SetActive(false);
			}
            m_nSelectDay = nClickDay;
            UpdateDailyAwardInfo();
        }
    }

    private void ClickGetFinalAward(GameObject go)
    {
        if (!m_btnAwardFinal.showTips)
        {
            // Requests day 6 for the activity in nActiveID; the result comes back through the
            // "strGetActiveAwardSuccess" event.
            CData.active.QueryActiveAward(nActiveID, MAX_EFFECT_AMOUNT + 1);
        }
    }

    private void ClickGetAward(GameObject go)
    {
        // Checks again on click, so a gray button only shows a tip: -1 and any other unknown code
        // show the not-enough tip, and -2 shows the already-claimed tip.
        int nGet = CanGetAward(m_nSelectDay);
        if (nGet == 0)
        {
            CData.active.QueryActiveAward(nActiveID, m_nSelectDay);
        }
        else if (nGet == -1)
        {
            CUIPanelContral.ShowTipByKey("active_daily_not_enough_tips");
        }
        else if (nGet == -2)
        {
            CUIPanelContral.ShowTipByKey("active_daily_get_tips");
        }
        else
        {
            CUIPanelContral.ShowTipByKey("active_daily_not_enough_tips");
        }
    }

    /// <summary>
    /// Runs for both registered events; it redraws the award panel and the boxes only while the
    /// panel object is active, and it does not work out m_nCurrentDay again. The return value is
    /// always null.
    /// </summary>
    private object OnUpdateActiveState(params object[] objs)
    {
        if (gameObject.activeSelf)
        {
            UpdateDailyAwardInfo();
            SetBoxStatus();
        }

        return null;
    }
}
