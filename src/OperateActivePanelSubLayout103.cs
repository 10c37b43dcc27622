/*
 * Shows a five-day continuous-charge activity: one box per day along a progress bar, a final day-6
 * award, award icons for the selected day, a claim button and a countdown label. UpdateUI stores
 * the data and resets the box effects. UpdateActive derives the current day from nAdditonData and
 * the current stage's charge, then refreshes each display part in a fixed order. Clicking a box
 * changes the selected day. Both claim handlers call CData.active.QueryActiveAward, and the
 * success events redraw the daily awards and boxes. Update polls a one-second timer to refresh the
 * remaining time.
 */
using UnityEngine;
using System.Collections.Generic;

public class OperateActivePanelSubLayout103 : OperateActivePanelSubLayout
{
    /// <summary>
    /// Number of award icon slots for the selected day. Extra entries in the award config are not
    /// shown.
    /// </summary>
    private const int MAX_DAILY_AWARD_AMOUNT = 4;
    /// <summary>
    /// Upper bound for m_nCurrentDay in UpdateActive.
    /// </summary>
    private const int CONTINUE_CHARGE_RUN_DAY = 5;
    /// <summary>
    /// Number of day boxes. The boxes are named "1" to "5", a naming that ClickBox relies on.
    /// </summary>
    private const int MAX_EFFECT_AMOUNT = 5;


    private UITexture m_imgTitle;
    private UILabel m_labelLeftTime;
    private UILabel m_labelDailyTips;
    private ExDragButton m_btnGetAward;
    private UISlider m_sliderProcess;
    private ItemIconObject m_awardFinal;
    private ExDragButton m_btnAwardFinal;
    private GameObject m_goNotGetGrayLabel;
    private GameObject m_goNotGetLabel;
    private GameObject m_goGet;
    private UILabel m_labelTotalTips;
    private GameObject m_goFinalGet;
    private GameObject m_goFinalEffect;
    private GameObject m_goFirstCurrency;
    private GameObject m_goSecondCurrency;
    /// <summary>
    /// Day whose awards are listed. It starts at m_nCurrentDay and changes when a box is clicked.
    /// </summary>
    private int m_nSelectDay;
    /// <summary>
    /// Day the player is on, from 1 to 5, as computed by UpdateActive.
    /// </summary>
    private int m_nCurrentDay;
    private ItemIconObject[] m_listDailyAward = new ItemIconObject[MAX_DAILY_AWARD_AMOUNT];
    private UISprite[] m_listBoxIcon = new UISprite[MAX_EFFECT_AMOUNT];
    private ExDragButton[] m_listBoxBtn = new ExDragButton[MAX_EFFECT_AMOUNT];
    private GameObject[] m_listSelectGo = new GameObject[MAX_EFFECT_AMOUNT];
    private GameObject[] m_listCanGetEffect = new GameObject[MAX_EFFECT_AMOUNT];
    /// <summary>
    /// Started for one second by CalLeftTime while a finite remaining time exists. Update
    /// recalculates the time when it expires.
    /// </summary>
    private CTimer m_timerLeft = new CTimer();
    CActiveUnitData m_data = new CActiveUnitData();
    void Awake()
    {
        m_imgTitle = this.transform.FindChild( "BGTexture" ).GetComponent<UITexture>();
        m_labelLeftTime = this.transform.FindChild( "LeftTimeLabel" ).GetComponent<UILabel>();
        m_labelDailyTips = this.transform.FindChild( "DailyTipsLabel" ).GetComponent<UILabel>();
        m_goFirstCurrency = m_labelDailyTips.transform.FindChild( "FirstCurrencySprite" ).gameObject;
        m_goSecondCurrency = m_labelDailyTips.transform.FindChild( "SecondCurrencySprite" ).gameObject;
        // Looks up the icons DailyAward/Award0 to Award3 by index.
        for ( int i = 0; i < MAX_DAILY_AWARD_AMOUNT; ++i )
        {
            m_listDailyAward[i] = this.transform.FindChild( "DailyAward/Award" + i.ToString() ).GetComponent<ItemIconObject>();
        }
        m_btnGetAward = this.transform.FindChild( "GetAwardBtn" ).GetComponent<ExDragButton>();
        m_goNotGetGrayLabel = m_btnGetAward.transform.FindChild( "NotGetGrayLabel" ).gameObject;
        m_goNotGetLabel = m_btnGetAward.transform.FindChild( "NotGetLabel" ).gameObject;
        m_goGet = this.transform.FindChild( "GetSprite" ).gameObject;
        m_sliderProcess = this.transform.FindChild( "ProgressBar" ).GetComponent<UISlider>();
        Transform trans = m_sliderProcess.transform.FindChild( "Box" );
        m_awardFinal = trans.FindChild( "FinalAward" ).GetComponent<ItemIconObject>();
        m_btnAwardFinal = m_awardFinal.GetComponent<ExDragButton>();
        m_labelTotalTips = this.transform.FindChild( "TotalTipsLabel" ).GetComponent<UILabel>();
        for ( int i = 0; i < MAX_EFFECT_AMOUNT; ++i )
        {
            // Each box is found by the name i + 1; its click handler, selection sprite and
            // can-claim effect all hang off it.
            m_listBoxIcon[i] = trans.FindChild( ( i + 1 ).ToString() ).GetComponent<UISprite>();
            m_listBoxBtn[i] = m_listBoxIcon[i].GetComponent<ExDragButton>();
            UIEventListener.Get( m_listBoxIcon[i].gameObject ).onClick = ClickBox;
            m_listSelectGo[i] = m_listBoxIcon[i].transform.FindChild( "SelectSprite" ).gameObject;
            m_listCanGetEffect[i] = m_listBoxIcon[i].transform.FindChild( "UI_BaoXiang_3" ).gameObject;
        }
        m_goFinalEffect = m_awardFinal.transform.FindChild( "UI_LingQu" ).gameObject;
        m_goFinalGet = m_awardFinal.transform.FindChild( "GetLabel" ).gameObject;
        UIEventListener.Get( m_awardFinal.gameObject ).onClick = ClickGetFinalAward;
        UIEventListener.Get( m_btnGetAward.gameObject ).onClick = ClickGetAward;
        EventDispatcher.GameWorld.Regist( "strQueryActivitySuccess", OnUpdateActiveState );
        EventDispatcher.GameWorld.Regist( "strGetActiveAwardSuccess", OnUpdateActiveState );

        // Currency sprites and the final effect start hidden. UpdateDailyInfo and SetBoxStatus
        // decide whether they show.
        m_goFirstCurrency.SetActive( false );
        m_goSecondCurrency.SetActive( false );
        m_goFinalEffect.SetActive( false );
    }


    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist( "strQueryActivitySuccess", OnUpdateActiveState );
        EventDispatcher.GameWorld.UnRegist( "strGetActiveAwardSuccess", OnUpdateActiveState );
    }

    void Update()
    {
        // Once the one-second timer expires, the left-time label is recomputed and the timer
        // restarted by CalLeftTime.
        if ( m_timerLeft.TimeOver() )
        {
            UpdateActiveTime();
        }
    }

    /// <summary>
    /// Stores the data and registers the effect objects with NGUITools. It then hides every box
    /// effect and highlight, so SetBoxStatus and UpdateActive start from a blank state.
    /// </summary>
    public override void UpdateUI( CActiveUnitData active )
    {
        if ( active == null )
        { return; }

        m_data = active;
        nActiveID = active.nActiveID;

        NGUITools.RegisterUIEffect( m_goFinalEffect );
        for ( int i = 0; i < MAX_EFFECT_AMOUNT; ++i )
        {
            NGUITools.RegisterUIEffect( m_listCanGetEffect[i] );
            m_listCanGetEffect[i].SetActive( false );
            m_listSelectGo[i].SetActive( false );
        }
    }

    public override void UpdateActive()
    {
        CActiveUnitData data = m_data;
        if ( data == null )
        { return; }
        CActivityTypeUnitConfig config = m_data.config;
        if ( config == null )
        { return; }
        // If the current stage's charge target is not yet reached, the player is on the next day
        // (nAdditonData + 1). Otherwise they stay on nAdditonData. For example, nAdditonData 2
        // with the target unmet gives day 3, and with it met gives day 2.
        if ( !CheckSuccess() )
        {
            m_nCurrentDay = data.nAdditonData + 1;
        }
        else
        {
            m_nCurrentDay = data.nAdditonData;
        }
        // When nAdditonData is 0 the current day is forced to 1, whatever CheckSuccess returned.
        // Any result above 5 is clamped to 5.
        if ( data.nAdditonData == 0 )
        {
            m_nCurrentDay = 1;
        }
        if ( m_nCurrentDay > CONTINUE_CHARGE_RUN_DAY )
        {
            m_nCurrentDay = CONTINUE_CHARGE_RUN_DAY;
        }
        m_nSelectDay = m_nCurrentDay;
        CResManager.singleton.LoadSpecialActiveUIRes( m_imgTitle, config.nPicture );
        m_labelTotalTips.text = CConfig.CString.FormatStr( "active_daily_tips" );

        // SetBoxStatus runs before the highlight code below because the highlight offset reads the
        // box sprite name it assigns.
        UpdateActiveTime();
        UpdateDailyInfo();
        UpdateDailyAwardInfo();
        SetFinalAward();
        SetBoxStatus();
        if ( m_nCurrentDay - 1 >= 0 && m_nCurrentDay - 1 < MAX_EFFECT_AMOUNT )
        {
            m_listSelectGo[m_nCurrentDay - 1].SetActive( true );
            for ( int i = 0; i < MAX_EFFECT_AMOUNT; ++i )
            {
                if ( i == m_nCurrentDay - 1 )
                {
                    m_listSelectGo[i].SetActive( true );
                }
                else
                {
                    m_listSelectGo[i].SetActive( false );
                }
            }
            Vector3 pos = m_listSelectGo[m_nCurrentDay - 1].transform.localPosition;
            // The highlight sits at x 0 over an opened box and at x -6 over a closed one.
            if ( m_listBoxIcon[m_nCurrentDay - 1].spriteName == "boxopen" )
            {
                m_listSelectGo[m_nCurrentDay - 1].transform.localPosition = new Vector3( 0, pos.y, pos.z );
            }
            else
            {
                m_listSelectGo[m_nCurrentDay - 1].transform.localPosition = new Vector3( -6, pos.y, pos.z );
            }
        }
        // Boxes at or after the current day are grayed. For example, on day 3 the boxes at indices
        // 3 and 4 (days 4 and 5) are gray.
        for ( int i = 0; i < MAX_EFFECT_AMOUNT; ++i )
        {
            if ( i >= m_nCurrentDay )
            {
                m_listBoxBtn[i].isGrayModel = true;
            }
            else
            {
                m_listBoxBtn[i].isGrayModel = false;
            }
        }
    }

    //检查玩家当前阶段是否已经成功充值
    private bool CheckSuccess()
    {
        // Compares the award config for day nAdditonData + 1 against the charged amount nData. It
        // returns true when nothing remains to charge, which includes the case where no config
        // exists for that day.
        if ( m_data == null )
        {
            return false;
        }
        CActivityTypeUnitConfig config = m_data.config;
        if ( config == null )
        {
            return false;
        }
        CActiveUnitData data = m_data;
        if ( data == null )
        {
            return false;
        }
        int nCanMoneyCharge = 0;
        CAwardUnitConfig awardConfig1 = CConfig.Award.GetContinueChargeAwardByDay( config.nAwardType0, data.nAdditonData + 1 );
        if ( awardConfig1 != null )
        {
            // For example, data1 30 and nData 20 leave 10 to charge, so the method returns false.
            nCanMoneyCharge = awardConfig1.data1 - data.nData;
        }
        if ( nCanMoneyCharge <= 0 )
        {
            return true;
        }
        return false;
    }

    private void SetBoxStatus()
    {
        CActiveUnitData data = m_data;
        if ( data == null )
        {
            return;
        }
        CActivityTypeUnitConfig config = data.config;
        if ( config != null && data != null )
        {
            if ( CanGetFinalAward() )
            {
                // When nAdditonData is 6 the bar is full; otherwise it fills in sixths, so 3 gives
                // 0.5.
                m_sliderProcess.value = 1.0f;
            }
            else
            {
                m_sliderProcess.value = data.nAdditonData * 1.0f / 6.0f;
            }
            List<CAwardUnitConfig> awardInfo = CConfig.Award.GetAwardByTypeID( config.nAwardType0 );
            if ( awardInfo != null && awardInfo.Count > 0 )
            {
                // Award entry i drives box i, except the last entry in the list, which drives the
                // final award.
                for ( int i = 0; i < 6; ++i )
                {
                    if ( i == awardInfo.Count - 1 )
                    {
                        // The final award becomes claimable when nAdditonData equals that entry's
                        // day and it is not yet claimed. In that state showTips is set to false,
                        // which is the flag ClickGetFinalAward checks before claiming.
                        if ( ( data.nAdditonData == awardInfo[i].data0 ) )
                        {
                            if ( !data.IsAward( awardInfo[i].data0 ) )
                            {
                                m_goFinalEffect.SetActive( true );
                                m_btnAwardFinal.showTips = false;
                                m_goFinalGet.SetActive( false );
                            }
                            else
                            {
                                m_goFinalEffect.SetActive( false );
                                m_btnAwardFinal.showTips = true;
                                m_goFinalGet.SetActive( true );
                            }
                        }
                        else
                        {
                            m_goFinalEffect.SetActive( false );
                            m_btnAwardFinal.showTips = true;
                            m_goFinalGet.SetActive( false );
                        }

                    }
                    else if ( m_nCurrentDay > awardInfo[i].data0 )
                    {
                        if ( !data.IsAward( awardInfo[i].data0 ) )
                        {
                            m_listBoxIcon[i].spriteName = "boxclose";
                            m_listCanGetEffect[i].SetActive( true );
                        }
                        else
                        {
                            m_listBoxIcon[i].spriteName = "boxopen";
                            m_listCanGetEffect[i].SetActive( false );
                        }
                    }
                    else if ( m_nCurrentDay == awardInfo[i].data0 )
                    {
                        if ( !data.IsAward( awardInfo[i].data0 ) )
                        {
                            m_listBoxIcon[i].spriteName = "boxclose";
                            if ( data.nData >= awardInfo[i].data1 )
                            {
                                m_listCanGetEffect[i].SetActive( true );
                            }
                            else
                            {
                                m_listCanGetEffect[i].SetActive( false );
                            }
                        }
                        else
                        {
                            m_listBoxIcon[i].spriteName = "boxopen";
                            m_listCanGetEffect[i].SetActive( false );
                        }
                    }
                    else
                    {
                        // Future days: closed with no effect.
                        m_listBoxIcon[i].spriteName = "boxclose";
                        m_listCanGetEffect[i].SetActive( false );
                    }
                }
            }
        }
    }

    /// <summary>
    /// True only when nAdditonData is exactly 6.
    /// </summary>
    private bool CanGetFinalAward()
    {
        CActiveUnitData data = m_data;
        if ( data == null )
        {
            return false;
        }
        if ( data.nAdditonData == 6 )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns whether the last entry in the award list is claimed. Missing data, missing config or
    /// an empty list all count as claimed.
    /// </summary>
    private bool GetFinialAward()
    {
        if ( m_data == null )
        {
            return true;
        }
        CActivityTypeUnitConfig config = m_data.config;
        if ( config == null )
        {
            return true;
        }
        CActiveUnitData data = m_data;
        if ( data == null )
        {
            return true;
        }
        List<CAwardUnitConfig> awardInfo = CConfig.Award.GetAwardByTypeID( config.nAwardType0 );
        if ( awardInfo.Count != 0 )
        {
            return data.IsAward( awardInfo[awardInfo.Count - 1].data0 );
        }
        return true;

    }

    private void UpdateActiveTime()
    {
        CalLeftTime();
    }

    /// <summary>
    /// CData.active.GetActivityInfo fills its ref arguments. If the activity is not loaded, or no
    /// config exists, the label reads "active_over" and the timer stops. A left time of -1 means
    /// permanent and also stops the timer. Any other value is formatted by Utils.FormatTimeBySec
    /// and restarts the one-second timer.
    /// </summary>
    private void CalLeftTime()
    {
        if ( m_data == null )
        {
            return;
        }
        CActivityTypeUnitConfig config = m_data.config;
        if ( config == null )
        {
            m_labelLeftTime.text = CConfig.CString.FormatStr( "active_over" );
            m_timerLeft.Clear();
            return;
        }
        bool isLoaded = false;
        int nId = 0;
        int nType = 0;
        int nLeftTime = 0;
        CData.active.GetActivityInfo( nActiveID, ref isLoaded, ref nId, ref nType, ref nLeftTime );
        if ( isLoaded )
        {
            if ( nLeftTime == -1 )
            {
                m_labelLeftTime.text = CConfig.CString.GetStr( "activeTimeTypePermanent" );
                m_timerLeft.Clear();
            }
            else
            {
                m_labelLeftTime.text = CConfig.CString.FormatStr( "active_left_time", Utils.FormatTimeBySec( nLeftTime ) );
                m_timerLeft.Startup( 1.0f );
            }
        }
        else
        {
            m_labelLeftTime.text = CConfig.CString.FormatStr( "active_over" );
            m_timerLeft.Clear();
        }
    }

    private void UpdateDailyInfo()
    {
        if ( m_data == null )
        {
            return;
        }
        CActivityTypeUnitConfig config = m_data.config;
        if ( config == null )
        {
            m_labelDailyTips.text = string.Empty;
            return;
        }
        CActiveUnitData data = m_data;
        if ( data == null )
        {
            m_labelDailyTips.text = string.Empty;
            return;
        }
        // The remaining amount uses the same day nAdditonData + 1 target as CheckSuccess, so the
        // "still charge" tip and the current-day choice agree.
        int nCanMoneyCharge = 0;
        CAwardUnitConfig awardConfig1 = CConfig.Award.GetContinueChargeAwardByDay( config.nAwardType0, data.nAdditonData + 1 );
        if ( awardConfig1 != null )
        {
            nCanMoneyCharge = awardConfig1.data1 - data.nData;
        }
        // Both tips show the stored amount multiplied by 10.
        string firstTips = CConfig.CString.FormatStr( "active_daily_charge_tips", data.nData * 10 );
        // The currency sprite moves 10 units right for each extra digit of the raw value. For
        // example, nData 25 has 2 digits, giving x 146; a remaining amount of 130 gives 224 + 20 =
        // 244.
        m_goFirstCurrency.transform.localPosition = new Vector3( 136 + ( data.nData.ToString().Length - 1 ) * 10, 2, 0 );
        m_goFirstCurrency.SetActive( true );
        string secondTips = string.Empty;
        if ( nCanMoneyCharge > 0 )
        {
            secondTips = CConfig.CString.FormatStr( "active_daily_still_charge_tips", nCanMoneyCharge * 10 );
            m_goSecondCurrency.transform.localPosition = new Vector3( 224 + ( nCanMoneyCharge.ToString().Length - 1 ) * 10, 2, 0 );
            m_goSecondCurrency.SetActive( true );
        }
        else
        {
            secondTips = CConfig.CString.FormatStr( "active_daily_can_get_tips" );
            m_goSecondCurrency.SetActive( false );
        }
        m_labelDailyTips.text = firstTips + secondTips;
    }

    /// <summary>
    /// Fills up to four icons from the selected day's award config and hides the rest, hiding all
    /// of them when no config exists. The claim button is then set from the CanGetAward code: 0
    /// shows an active button, -1 shows a grayed button, and -2 (already claimed) hides the button
    /// and shows the got sprite. A selected day after the current day hides both.
    /// </summary>
    private void UpdateDailyAwardInfo()
    {
        if ( m_data == null )
        {
            return;
        }
        CActivityTypeUnitConfig config = m_data.config;
        if ( config == null )
        {
            return;
        }
        CAwardUnitConfig awardConfig = CConfig.Award.GetContinueChargeAwardByDay( config.nAwardType0, m_nSelectDay );
        if ( awardConfig != null )
        {
            List<AwardInfo> awardInfo = awardConfig.GetAwardList(false );
            for ( int i = 0; i < MAX_DAILY_AWARD_AMOUNT; ++i )
            {
                if ( i < awardInfo.Count )
                {
                    m_listDailyAward[i].gameObject.SetActive( true );
                    m_listDailyAward[i].SetData( awardInfo[i].awardTypeID, (long)0, awardInfo[i].awardValue );
                    int effectID = CConfig.ItemEffect.GetEffectByItemTypeID( awardInfo[i].awardTypeID);
                    m_listDailyAward[i].SetIconEffect( effectID, true );
                }
                else
                {
                    m_listDailyAward[i].gameObject.SetActive( false );
                }
            }

        }
        else
        {
            for ( int i = 0; i < MAX_DAILY_AWARD_AMOUNT; ++i )
            {
                m_listDailyAward[i].gameObject.SetActive( false );
            }
        }
        CActiveUnitData data = m_data;
        if ( data != null )
        {
            if ( m_nSelectDay <= m_nCurrentDay )
            {
                int nCanGet = CanGetAward( m_nSelectDay );
                if ( nCanGet == 0 )
                {
                    m_btnGetAward.gameObject.SetActive( true );
                    m_btnGetAward.isGrayModel = false;
                    m_goNotGetGrayLabel.SetActive( false );
                    m_goGet.SetActive( false );
                    m_goNotGetLabel.SetActive( true );
                }
                else if ( nCanGet == -1 )
                {
                    m_btnGetAward.gameObject.SetActive( true );
                    m_btnGetAward.isGrayModel = true;
                    m_goGet.SetActive( false );
                    m_goNotGetLabel.SetActive( false );
                    m_goNotGetGrayLabel.SetActive( true );
                }
                else
                {
                    m_btnGetAward.gameObject.SetActive( false );
                    m_btnGetAward.isGrayModel = true;
                    m_goGet.SetActive( true );
                    m_goNotGetLabel.SetActive( false );
                    m_goNotGetGrayLabel.SetActive( false );
                }
            }
            else
            {
                m_btnGetAward.gameObject.SetActive( false );
                m_goGet.SetActive( false );
            }
        }
        else
        {
            m_btnGetAward.gameObject.SetActive( false );
            m_goGet.SetActive( false );
        }
    }

    /// <summary>
    /// Returns 0 if the day can be claimed, -1 if it is not reachable or lacks config, and -2 if it
    /// is already claimed. For example, with nAdditonData 2: day 2 unclaimed gives 0; day 3 gives 0
    /// only when nData is at least that day's data1, otherwise -1; day 4 gives -1.
    /// </summary>
    private int CanGetAward( int nRunDay )
    {
        if ( m_data == null )
        {
            return -1;
        }
        CActivityTypeUnitConfig config = m_data.config;
        if ( config == null )
        {
            return -1;
        }
        CActiveUnitData data = m_data;
        if ( data != null && ( data.nAdditonData + 1 >= nRunDay ) )
        {
            CAwardUnitConfig awardConfig = CConfig.Award.GetContinueChargeAwardByDay( config.nAwardType0, nRunDay );
            if ( awardConfig != null )
            {
                // Claims are keyed by the day number itself, as in IsAward(nRunDay).
                if ( data.IsAward( nRunDay ) == false )
                {
                    if ( data.nAdditonData + 1 == nRunDay )
                    {
                        if ( data.nData >= awardConfig.data1 )
                        {
                            return 0;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    return 0;
                }
                else
                {
                    return -2;
                }
            }
        }
        return -1;
    }

    private void SetFinalAward()
    {
        if ( m_data == null )
        {
            return;
        }
        CActivityTypeUnitConfig config = m_data.config;
        if ( config == null )
        {
            return;
        }
        // The final award uses the day-6 config entry and shows its award0 item with awardValue0.
        CAwardUnitConfig awardConfig = CConfig.Award.GetContinueChargeAwardByDay( config.nAwardType0, 6 );
        if ( awardConfig != null )
        {
            m_awardFinal.SetData( awardConfig.award0, (long)0, awardConfig.awardValue0 );
            int effectID = CConfig.ItemEffect.GetEffectByItemTypeID( awardConfig.award0 );
            m_awardFinal.SetIconEffect( effectID, true );
        }
    }

    void ClickBox( UnityEngine.GameObject go )
    {
        // The box GameObject's name is its day number, as set up in Awake, so it parses directly
        // to the day.
        int currentDay = int.Parse( go.transform.name );
        if ( m_nSelectDay != currentDay )
        {
            if ( currentDay - 1 >= 0 && currentDay - 1 < MAX_EFFECT_AMOUNT )
            {
                m_listSelectGo[currentDay - 1].SetActive( true );
            }
            if ( ( m_nSelectDay - 1 ) >= 0 && ( m_nSelectDay - 1 ) < MAX_EFFECT_AMOUNT )
            {
                m_listSelectGo[m_nSelectDay - 1].SetActive( false );
            }
            // Only the daily award panel is refreshed. The box sprites and effects do not depend
            // on the selected day.
            m_nSelectDay = currentDay;
            UpdateDailyAwardInfo();
        }
    }

    void ClickGetFinalAward( UnityEngine.GameObject go )
    {
        // showTips is false only while SetBoxStatus marks the final award as claimable, so any
        // other click is ignored.
        if ( m_btnAwardFinal.showTips == false )
        {
            CData.active.QueryActiveAward( nActiveID, 6 );
        }
        else
        {
            return;
        }
    }

    void ClickGetAward( UnityEngine.GameObject go )
    {
        // The server is queried only for result 0; every other result shows a tip without a
        // request.
        int nResult = CanGetAward( m_nSelectDay );
        if ( nResult == 0 )
        {
            CData.active.QueryActiveAward( nActiveID, m_nSelectDay );
        }
        else if ( nResult == -1 )
        {
            CUIPanelContral.ShowTipByKey( "active_daily_not_enough_tips" );
        }
        else if ( nResult == -2 )
        {
            CUIPanelContral.ShowTipByKey( "active_daily_get_tips" );
        }
        else
        {
            CUIPanelContral.ShowTipByKey( "active_daily_not_enough_tips" );
        }
    }

    /// <summary>
    /// After a query or claim succeeds, only the daily awards and box states are redrawn, and only
    /// while the panel is active. The time label and tips keep their values until the next
    /// UpdateActive.
    /// </summary>
    private object OnUpdateActiveState( params object[] objs )
    {

        if ( gameObject.activeSelf )
        {
            UpdateDailyAwardInfo();
            SetBoxStatus();
        }

        return null;
    }

}
