/*
 * Runs a paid lucky-draw wheel with eight prize slots and a needle. Pressing start checks the
 * player's balance and sends a draw request. The reply comes back through the registered result
 * event, which maps the drawn entry to a slot and calls TurnTable. Update then spins the needle
 * with a steadily falling speed until it lands on the computed angle, and a coroutine lights the
 * needle and opens the award panel. ShowCricleInfo must run before a draw, because it loads the
 * prize list that GetAwardIndex searches and starts the activity countdown that LateUpdate ticks
 * down, closing the parent panel at zero.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class EmoneyCriclePanel : MonoBehaviour 
{
    /// <summary>
    /// Number of prize slots looked up under Awards/Item1 to Item8; each slot spans 360 / 8 = 45
    /// degrees, which InitSumRotate relies on.
    /// </summary>
    private const int MAX_ITEM_COUNT = 8;

    private GameObject m_goNeedlle;
    private GameObject m_goLight;

    private ExButton m_btnStart;

    private UILabel m_labelTime;
    private UILabel m_uiLabelLeftTime;

    private UILabel m_lableCost;
    private UILabel m_labelBtnCost;

    private ExButton m_btnHelp;

    private CActivityTypeUnitConfig m_activityType = null;

    private int m_nLeftTimeSec = 0;

    /// <summary>
    /// Seconds accumulated since the countdown label was last refreshed.
    /// </summary>
    private float fTime = 0f;
    /// <summary>
    /// Remaining activity seconds as a float; LateUpdate subtracts elapsed time from it and
    /// truncates it into m_nLeftTimeSec.
    /// </summary>
    private float fValueTime = 0;

    private GameObject m_goParentPanel = null;

    /// <summary>
    /// 1-based slot index from GetAwardIndex, used to compute the target angle.
    /// </summary>
    private int m_uRewardIndex = 0;

    private List<CLuckyDrawUnitConfig> m_awardList = new List<CLuckyDrawUnitConfig>();
    /// <summary>
    /// Prize shown after the spin; GetAwardIndex fills it only when the drawn ID matches a config
    /// entry, otherwise it keeps its previous values.
    /// </summary>
    private AwardInfo m_AwardInfo = new AwardInfo();
    private List<CommonAward> m_lstAward = new List<CommonAward>();

    private float m_fInitSpeed = 0f;
    /// <summary>
    /// While true Update does nothing; TurnTable clears it and Update sets it again when the spin
    /// ends.
    /// </summary>
    private bool isPause = true;
    /// <summary>
    /// Stops OnBtnStart from sending a second request while a draw is pending or the needle is
    /// turning.
    /// </summary>
    private bool isMoving = false;
    private int nNumberTurn = 5;
    private float fSumTime = 8f;
    private float fCurTime = 0f;
    /// <summary>
    /// Spin state: aRotate is the deceleration, fSumRotate the total angle to turn, fDeltaRotate
    /// the step for the next frame, and fCurRotate the running total including that not-yet-applied
    /// step.
    /// </summary>
    private float aRotate = 0f;
    private float fSumRotate = 0f;
    private float fDeltaRotate = 0f;
    private float fCurRotate = 0f;

    void Awake()
    {
        m_goParentPanel = transform.parent.gameObject;
        m_goNeedlle = transform.FindChild("needle").gameObject;

        m_goLight = transform.FindChild("needle/Light").gameObject;
        m_goLight.SetActive(false);

        m_btnStart = transform.FindChild("btnStart").GetComponent<ExButton>();
        m_btnStart.onClick.Add(new EventDelegate(this.OnBtnStart));

        m_uiLabelLeftTime = transform.FindChild("left").GetComponent<UILabel>();
        m_labelTime = transform.FindChild("time").GetComponent<UILabel>();

        m_lableCost = transform.FindChild("cost").GetComponent<UILabel>();
        m_labelBtnCost = transform.FindChild("btnStart/cost").GetComponent<UILabel>();

        m_btnHelp = transform.FindChild("BtnHelp").GetComponent<ExButton>();
        m_btnHelp.onClick.Add(new EventDelegate(this.OnBtnHelp));

        for (int i = 1; i <= MAX_ITEM_COUNT; ++ i)
        {
            CommonAward award = transform.FindChild("Awards/Item" + i.ToString()).GetComponent<CommonAward>();
            m_lstAward.Add(award);
        }

        // Draw replies arrive here; OnDestroy removes the same handler.
        EventDispatcher.GameWorld.Regist("strOperateLuckDrawCricleEmoney", OnResult);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strOperateLuckDrawCricleEmoney", OnResult);
    }

    void Update()
    {
        if (!isPause)
        {
            isMoving = true;
            // fCurRotate already includes the step computed last frame but not applied yet, so
            // passing fSumRotate means that step would overshoot. Removing it leaves the rotation
            // actually applied, which is at most fSumRotate, and rotating by the negative gap ends
            // exactly on the target. Setting fCurTime to fSumTime makes the check below stop the
            // spin in this same frame, so the result coroutine starts once per spin.
            if (fCurRotate > fSumRotate)
            {
                fCurTime = fSumTime;
                fCurRotate -= fDeltaRotate;
                m_goNeedlle.transform.Rotate(new Vector3(0, 0, fCurRotate - fSumRotate));
                StartCoroutine(_ShowResult());
                
            }
            else
            {
                // Applies last frame's step first, then computes the next one from speed v = v0 -
                // a * t. Example: fSumRotate 1912 and fSumTime 8 give v0 = 478 and a = 59.75, so
                // speed reaches zero at t = 8 and the covered angle, 478 * 8 / 2, is 1912 degrees.
                m_goNeedlle.transform.Rotate(new Vector3(0, 0, -fDeltaRotate));
                fDeltaRotate = (m_fInitSpeed - aRotate * fCurTime) * Time.deltaTime;
                fCurTime += Time.deltaTime;
                fCurRotate += fDeltaRotate;
            }

            // Exact float comparison works because the branch above assigns fSumTime to fCurTime
            // directly.
            if (fCurTime == fSumTime)
            {
                isPause = true;
                isMoving = false;
            }
        }
    }

    void LateUpdate()
    {
        // 倒计时
        if (m_nLeftTimeSec > 0)
        {
            // Elapsed time is subtracted in chunks of just over one second, so the label updates
            // about once a second; the int cast truncates, so 9.98 remaining shows as 9.
            fTime += Time.deltaTime;
            if (fTime > 1.0f)
            {
                fValueTime -= fTime;
                m_nLeftTimeSec = (int)fValueTime;
                m_uiLabelLeftTime.text = Utils.FormatTimeBySec(m_nLeftTimeSec, ":", true, true, false);
                fTime = 0f;

                if (m_nLeftTimeSec <= 0)
                {
                    TimeUp();
                }
            }
        }
    }

    void TimeUp()
    {
        // Pops the parent panel only while this sub-panel is active.
        if (this.gameObject.activeSelf &&
            m_goParentPanel != null)
        {
            CUIManager.singleton.PopUIPanel(m_goParentPanel);
        }
    }

    IEnumerator _ShowResult()
    {
        // The light stays on until the next OnResult; the award panel opens 0.2 seconds later with
        // the single stored prize.
        m_goLight.SetActive(true);
        
        yield return new WaitForSeconds(0.2f);

        if (m_AwardInfo != null)
        {
            List<AwardInfo> awList = new List<AwardInfo>();
            awList.Add(m_AwardInfo);

            CUIPanelContral.ShowAwardPanelByCustom(awList, string.Empty);
        }
    }

    object OnResult(params object[] objs)
    {
        // isMoving is cleared first, so a reply with no entries makes the start button usable
        // again; a non-empty reply spins to its first entry only.
        m_goLight.SetActive(false);
        isMoving = false;

        Network.stLuckyDrawOpt stAck = EventDispatcher.GetParamValue<Network.stLuckyDrawOpt>(0, objs);
        if (stAck == null) 
        {
            return null; 
        }

        if (stAck.lstList.Count > 0)
        {
            // GetAwardIndex is 1-based and returns the list count when the ID is not found, so the
            // needle then goes to the slot with that number.
            int nIndex = GetAwardIndex(stAck.lstList[0].nLuckDrawID);
            TurnTable(nIndex, CConfig.Config.nLuckDrawCricleTurnRounds, CConfig.Config.nLuckDrawCricleTurnTime);
            isMoving = true;
        }

        return null;
    }

    void OnBtnStart()
    {
        if (isMoving)
        {
            return;
        }
        // 钱不够
        if (CConfig.Config.nLuckDrawCricleEmoney > CData.playerInfo.nEMoney)
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }

        // Set before sending so repeated taps cannot send more requests while the reply is
        // pending.
        isMoving = true;
        CData.playerInfo.LuckyDrawOpt(60, 0);
    }

    /// <summary>
    /// Starts a spin towards slot nIndex; OnResult passes the configured rounds and duration, so
    /// the defaults apply only to callers that omit them.
    /// </summary>
    public void TurnTable(int nIndex, int nTurn = 5, float fTime = 5f)
    {
        m_uRewardIndex = nIndex;
        nNumberTurn = nTurn;
        fSumTime = fTime;
        InitSumRotate();
        isPause = false;
    }

    void InitSumRotate()
    {
        // Full turns plus 45 degrees per slot, minus a fixed 23, then plus the needle's current z
        // angle. Example: 5 turns to slot 3 gives 1800 + 135 - 23 = 1912 before the current angle
        // is added.
        fSumRotate = nNumberTurn * 360 + m_uRewardIndex * 45 - 23;
        Vector3 vec = m_goNeedlle.transform.localRotation.eulerAngles;
        fSumRotate += vec.z;
        // Initial speed is twice the average speed, so slowing linearly to zero over fSumTime
        // covers exactly fSumRotate.
        m_fInitSpeed = fSumRotate * 2 / fSumTime;
        aRotate = m_fInitSpeed / fSumTime;
        // Resetting the running values lets Update start the new spin from zero.
        fDeltaRotate = 0;
        fCurRotate = 0;
        fCurTime = 0;
    }

    public void ShowCricleInfo()
    {
        //列表
        m_awardList = CConfig.LuckDraw.GetCricleEmoneyConfig();

        // Slots are filled in config order; config entries beyond the slot count are not shown,
        // and slots without an entry keep their previous content.
        for (int i = 0; i < m_awardList.Count; i++)
        {
            if (i < m_lstAward.Count)
            {
                m_lstAward[i].InitAward(m_awardList[i].nItemTypeID, m_awardList[i].nCount);
            }
        }

        // 时间label
        m_activityType = CConfig.ActivityType.GetActiveConfigByTypeID((int)ActiveType.LUCK_DRAW_CRICLE_EMONEY);
        if (m_activityType == null)
        {
            return;
        }

        // An nEndDay of 0 gets the permanent text instead of a date range, and the countdown label
        // is left as it is.
        if (m_activityType.nEndDay == 0)
        {
            m_labelTime.text = CConfig.CString.FormatStr("activeTimeTypePermanent");
        }
        else
        {
            string strTime = string.Empty;
            bool bStart = false;
            int nStart = 0, nEnd = 0;
            // Reset so no stale value keeps LateUpdate counting if the query does not set it.
            m_nLeftTimeSec = 0;

            CData.active.GetActivityInfo(m_activityType.nID, ref bStart, ref nStart, ref nEnd, ref m_nLeftTimeSec);
            strTime = Utils.getMonthDayFormatTimeBySec(nStart);
            strTime += " - ";
            strTime += Utils.getMonthDayFormatTimeBySec(nEnd);
            m_labelTime.text = strTime;

            if (m_nLeftTimeSec > 0)
            {
                // Seeds the float countdown that LateUpdate decrements.
                fValueTime = m_nLeftTimeSec;
                m_uiLabelLeftTime.text = Utils.FormatTimeBySec(m_nLeftTimeSec, ":", true, true, false);
                m_uiLabelLeftTime.gameObject.SetActive(true);
            }
            else
            {
                m_uiLabelLeftTime.gameObject.SetActive(false);
            }
        }

        //消费信息
        m_lableCost.text = "[a2ff00]" + CConfig.Config.nLuckDrawCricleEmoney.ToString();
        // The button shows the same cost without the colour prefix used on the label above.
        m_labelBtnCost.text = CConfig.Config.nLuckDrawCricleEmoney.ToString();
    }

    int GetAwardIndex(int nDrawID)
    {
        // nIndex is incremented before the comparison, so the first entry yields 1; with no match
        // the loop ends at the list count and m_AwardInfo is left unchanged.
        int nIndex = 0;
        for (int i = 0; i < m_awardList.Count; ++i)
        {
            nIndex++;
            CLuckyDrawUnitConfig config = m_awardList[i];

            if (config.nID == nDrawID)
            {
                m_AwardInfo.awardTypeID = config.nItemTypeID;
                m_AwardInfo.awardValue = config.nCount;
                return nIndex;
            }
        }
        return nIndex;
    }

    void OnBtnHelp()
    {
        CUIPanelContral.ShowHelpPanelByKey("active_cricle_help_emoney");
    }
}
