/*
 * Runs a coin-paid prize wheel in which a needle spins over eight award slots and slows down so it
 * stops on the slot the server picked. ShowCricleInfo fills the slots from config and sets up the
 * activity dates and countdown, and UpdateUI refreshes the free-draw, cost and coin labels. The
 * start button sends a draw request. OnResult maps the returned draw ID to a slot through
 * GetAwardIndex and calls TurnTable. Update then animates the needle each frame until the planned
 * angle is reached, when _ShowResult lights the needle and opens the award panel. Separately,
 * LateUpdate counts down the activity time and closes the parent panel at zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinCriclePanel : MonoBehaviour
{
    private const int MAX_ITEM_COUNT = 8;
    private GameObject m_goNeedlle;
    private GameObject m_goLight;
    private ExButton m_btnStart;
    private UILabel m_labelTime;
    private UILabel m_uiLabelLeftTime;
    private ExButton m_btnRechange;
    private UILabel m_labelCoin;
    private UILabel m_labelRechange;
    private UILabel m_labelStartCost;
    private UILabel m_labelStartFreeTime;
    private ExButton m_btnHelp;
    /// <summary>
    /// Free draws left, derived in UpdateUI as the configured free count minus uses; OnBtnStart
    /// allows a draw while this is positive.
    /// </summary>
    private int m_nLeftFreeTime;
    /// <summary>
    /// Coin balance read from activity 58's data and compared with the per-draw cost in OnBtnStart;
    /// it keeps its last value when that data is missing.
    /// </summary>
    private int m_nLeftCoin;
    private CActivityTypeUnitConfig m_activityType;
    /// <summary>
    /// Whole seconds left in the activity; LateUpdate only counts down while this is above zero.
    /// </summary>
    private int m_nLeftTimeSec;
    /// <summary>
    /// Seconds gathered since the countdown label last changed.
    /// </summary>
    private float fTime;
    /// <summary>
    /// Fractional seconds left, from which m_nLeftTimeSec is truncated.
    /// </summary>
    private float fValueTime;
    private GameObject m_goParentPanel;
    /// <summary>
    /// One-based slot from GetAwardIndex; each slot adds 45 degrees to the spin.
    /// </summary>
    private int m_uRewardIndex;
    private List<CLuckyDrawUnitConfig> m_awardList;
    /// <summary>
    /// Start speed in degrees per second, chosen so that a linear slowdown to zero covers
    /// fSumRotate in exactly fSumTime.
    /// </summary>
    private float m_fInitSpeed;
    private bool isMoving;
    /// <summary>
    /// Seconds elapsed in the current spin; it is forced to fSumTime to end the spin.
    /// </summary>
    private float fCurTime;
    /// <summary>
    /// Deceleration in degrees per second squared.
    /// </summary>
    private float aRotate;
    private float fSumRotate;
    /// <summary>
    /// Degrees to rotate on the next frame.
    /// </summary>
    private float fDeltaRotate;
    /// <summary>
    /// Degrees travelled so far in the current spin, compared with fSumRotate to detect the end.
    /// </summary>
    private float fCurRotate;
    private AwardInfo m_AwardInfo = new AwardInfo();
    private List<CommonAward> m_lstAward = new List<CommonAward>();
    /// <summary>
    /// While true, Update does nothing; TurnTable clears it and the end of a spin sets it again.
    /// </summary>
    private bool isPause = true;
    private int nNumberTurn = 5;
    private float fSumTime = 8f;

    /// <summary>
    /// Award slots must be named Item1 to Item8 under Awards in wheel order, because list position
    /// decides the stop angle. The result handler registered here is removed in OnDestroy.
    /// </summary>
    private void Awake()
    {
        this.m_goParentPanel = base.transform.parent.gameObject;
        this.m_goNeedlle = base.transform.FindChild("needle").gameObject;
        this.m_goLight = base.transform.FindChild("needle/Light").gameObject;
        this.m_goLight.SetActive(false);
        this.m_btnStart = base.transform.FindChild("btnStart").GetComponent<ExButton>();
        this.m_btnStart.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnBtnStart)));
        this.m_uiLabelLeftTime = base.transform.FindChild("left").GetComponent<UILabel>();
        this.m_labelTime = base.transform.FindChild("time").GetComponent<UILabel>();
        this.m_btnRechange = base.transform.FindChild("BtnRechange").GetComponent<ExButton>();
        this.m_btnRechange.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnBtnRechange)));
        this.m_labelCoin = base.transform.FindChild("coin").GetComponent<UILabel>();
        this.m_labelRechange = base.transform.FindChild("rechange").GetComponent<UILabel>();
        this.m_labelStartCost = base.transform.FindChild("btnStart/cost").GetComponent<UILabel>();
        this.m_labelStartFreeTime = base.transform.FindChild("btnStart/free").GetComponent<UILabel>();
        this.m_btnHelp = base.transform.FindChild("BtnHelp").GetComponent<ExButton>();
        this.m_btnHelp.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnBtnHelp)));
        for (int i = 1; i <= 8; i++)
        {
            CommonAward component = base.transform.FindChild("Awards/Item" + i.ToString()).GetComponent<CommonAward>();
            this.m_lstAward.Add(component);
        }
        EventDispatcher.GameWorld.Regist("strOperateLuckDrawCricleCoin", new MyEventHandler(this.OnResult));
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strOperateLuckDrawCricleCoin", new MyEventHandler(this.OnResult));
    }

    /// <summary>
    /// Each frame rotates by the previous frame's step and then computes the next step from the
    /// current speed (start speed minus deceleration times elapsed time), so the first frame of a
    /// spin rotates nothing. When the travelled angle passes the target, the timer is forced to
    /// fSumTime and the result coroutine starts. The equality check below then ends the spin in
    /// that same frame, so the coroutine starts once per spin.
    /// </summary>
    private void Update()
    {
        if (!this.isPause)
        {
            this.isMoving = true;
            if (this.fCurRotate > this.fSumRotate)
            {
                this.fCurTime = this.fSumTime;
                this.fCurRotate -= this.fDeltaRotate;
                this.m_goNeedlle.transform.Rotate(new Vector3(0f, 0f, this.fCurRotate - this.fSumRotate));
                base.StartCoroutine(this._ShowResult());
            }
            else
            {
                this.m_goNeedlle.transform.Rotate(new Vector3(0f, 0f, -this.fDeltaRotate));
                this.fDeltaRotate = (this.m_fInitSpeed - this.aRotate * this.fCurTime) * Time.deltaTime;
                this.fCurTime += Time.deltaTime;
                this.fCurRotate += this.fDeltaRotate;
            }
            // Only the overshoot branch sets fCurTime to exactly fSumTime, so this is what stops
            // the spin and frees the start button.
            if (this.fCurTime == this.fSumTime)
            {
                this.isPause = true;
                this.isMoving = false;
            }
        }
    }

    /// <summary>
    /// Counts down in steps. Once more than a second has gathered, the whole gathered time is
    /// subtracted: a 1.02 s gap takes 1.02 off fValueTime, and the label shows the truncated
    /// result. Reaching zero or below calls TimeUp once, since the outer check then fails.
    /// </summary>
    private void LateUpdate()
    {
        if (this.m_nLeftTimeSec > 0)
        {
            this.fTime += Time.deltaTime;
            if (this.fTime > 1f)
            {
                this.fValueTime -= this.fTime;
                this.m_nLeftTimeSec = (int)this.fValueTime;
                this.m_uiLabelLeftTime.text = Utils.FormatTimeBySec(this.m_nLeftTimeSec, ":", true, true, false);
                this.fTime = 0f;
                if (this.m_nLeftTimeSec <= 0)
                {
                    this.TimeUp();
                }
            }
        }
    }

    /// <summary>
    /// Closes the parent panel cached in Awake, and only while this panel is active.
    /// </summary>
    private void TimeUp()
    {
        if (base.gameObject.activeSelf && this.m_goParentPanel != null)
        {
            CUIManager.singleton.PopUIPanel(this.m_goParentPanel);
        }
    }

    /// <summary>
    /// Clears the light and the moving flag. If at least one award came back, it spins to the slot
    /// of the first one using the configured turn count and time, and the button stays locked. An
    /// empty list leaves the wheel still and the button usable. Labels refresh unless the parameter
    /// is null.
    /// </summary>
    private object OnResult(params object[] objs)
    {
        this.m_goLight.SetActive(false);
        this.isMoving = false;
        Network.stLuckyDrawOpt paramValue = EventDispatcher.GetParamValue<Network.stLuckyDrawOpt>(0, objs);
        if (paramValue == null)
        {
            return null;
        }
        if (paramValue.lstList.Count > 0)
        {
            int nIndex = this.GetAwardIndex(paramValue.lstList[0].nLuckDrawID);
            this.TurnTable(nIndex, CConfig.Config.nLuckDrawCricleTurnRounds, CConfig.Config.nLuckDrawCricleTurnTime);
            this.isMoving = true;
        }
        this.UpdateUI();
        return null;
    }

    /// <summary>
    /// Lights the needle, waits 0.2 seconds, then shows the award that GetAwardIndex last stored.
    /// </summary>
    private IEnumerator _ShowResult()
    {
        this.m_goLight.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        if (this.m_AwardInfo != null)
        {
            List<AwardInfo> awList = new List<AwardInfo>();
            awList.Add(this.m_AwardInfo);
            CUIPanelContral.ShowAwardPanelByCustom(awList, string.Empty);
        }
    }

    /// <summary>
    /// A draw is sent when coins cover the configured cost or a free draw remains. Setting isMoving
    /// first blocks repeat presses until OnResult answers.
    /// </summary>
    private void OnBtnStart()
    {
        if (this.isMoving)
        {
            return;
        }
        if (this.m_nLeftCoin >= CConfig.Config.nLuckDrawCricleCoin || this.m_nLeftFreeTime > 0)
        {
            this.isMoving = true;
            CData.playerInfo.LuckyDrawOpt(61, 1);
        }
        else
        {
            CUIPanelContral.ShowTipByKey("active_cricle_coin_over", new object[0]);
        }
    }

    private void OnBtnRechange()
    {
        CUIPanelContral.ShowPayPanel();
    }

    /// <summary>
    /// Callers must have stored the matching award in m_AwardInfo, as OnResult does through
    /// GetAwardIndex, since _ShowResult displays it.
    /// </summary>
    public void TurnTable(int nIndex, int nTurn = 5, float fTime = 5f)
    {
        this.m_uRewardIndex = nIndex;
        this.nNumberTurn = nTurn;
        this.fSumTime = fTime;
        this.InitSumRotate();
        this.isPause = false;
    }

    /// <summary>
    /// Plans the spin as uniform deceleration. With 5 turns, slot 3 and the needle at z 0, the
    /// target is 1800 + 135 - 23 = 1912 degrees. Over 5 s, the start speed is 2*1912/5 = 764.8
    /// deg/s and the deceleration is 152.96, so the speed reaches zero at 5 s after covering 1912
    /// degrees. The needle's current z angle is added to the target.
    /// </summary>
    private void InitSumRotate()
    {
        this.fSumRotate = (float)(this.nNumberTurn * 360 + this.m_uRewardIndex * 45 - 23);
        this.fSumRotate += this.m_goNeedlle.transform.localRotation.eulerAngles.z;
        this.m_fInitSpeed = this.fSumRotate * 2f / this.fSumTime;
        this.aRotate = this.m_fInitSpeed / this.fSumTime;
        this.fDeltaRotate = 0f;
        this.fCurRotate = 0f;
        this.fCurTime = 0f;
    }

    /// <summary>
    /// Fills award slots up to the eight that exist; extra config entries get no slot. This must
    /// run before a result arrives, because GetAwardIndex searches this list. Without activity 58
    /// it returns before UpdateUI. An end day of 0 shows the permanent text. Otherwise it shows the
    /// start-end dates and, if seconds remain, seeds fValueTime to start the countdown.
    /// </summary>
    public void ShowCricleInfo()
    {
        this.m_awardList = CConfig.LuckDraw.GetCricleCoinConfig();
        for (int i = 0; i < this.m_awardList.Count; i++)
        {
            if (i < this.m_lstAward.Count)
            {
                this.m_lstAward[i].InitAward(this.m_awardList[i].nItemTypeID, this.m_awardList[i].nCount, false, false, false);
            }
        }
        this.m_activityType = CConfig.ActivityType.GetActiveConfigByTypeID(58);
        if (this.m_activityType == null)
        {
            return;
        }
        if (this.m_activityType.nEndDay == 0)
        {
            this.m_labelTime.text = CConfig.CString.FormatStr("activeTimeTypePermanent", new object[0]);
        }
        else
        {
            string running_time = string.Empty;
            bool bStart = false;
            int nStart = 0;
            int nEnd = 0;
            this.m_nLeftTimeSec = 0;
            CData.active.GetActivityInfo(this.m_activityType.nID, ref bStart, ref nStart, ref nEnd, ref this.m_nLeftTimeSec);
            running_time = Utils.getMonthDayFormatTimeBySec(nStart);
            running_time += " - ";
            running_time += Utils.getMonthDayFormatTimeBySec(nEnd);
            this.m_labelTime.text = running_time;
            if (this.m_nLeftTimeSec > 0)
            {
                this.fValueTime = (float)this.m_nLeftTimeSec;
                this.m_uiLabelLeftTime.text = Utils.FormatTimeBySec(this.m_nLeftTimeSec, ":", true, true, false);
                this.m_uiLabelLeftTime.gameObject.SetActive(true);
            }
            else
            {
                this.m_uiLabelLeftTime.gameObject.SetActive(false);
            }
        }
        this.UpdateUI();
    }

    /// <summary>
    /// Three configured free draws with one used gives 2, which shows the free label instead of the
    /// cost label. Also refreshes the recharge and cost text and reads the coin balance.
    /// </summary>
    private void UpdateUI()
    {
        int funUserTime = CData.playerInfo.GetFunUserTime(89);
        this.m_nLeftFreeTime = CConfig.Config.nLuckDrawCricleFreeTime - funUserTime;
        if (this.m_nLeftFreeTime > 0)
        {
            this.m_labelStartFreeTime.text = CConfig.CString.FormatStr("active_free_times", new object[]
            {
                this.m_nLeftFreeTime
            });
            Utils.SetActiveSafety(this.m_labelStartFreeTime.gameObject, true);
            Utils.SetActiveSafety(this.m_labelStartCost.gameObject, false);
        }
        else
        {
            Utils.SetActiveSafety(this.m_labelStartFreeTime.gameObject, false);
            Utils.SetActiveSafety(this.m_labelStartCost.gameObject, true);
        }
        this.m_labelRechange.text = "[a2ff00]" + CConfig.Config.nLuckDrawCricleRechange.ToString();
        this.m_labelStartCost.text = CConfig.Config.nLuckDrawCricleCoin.ToString();
        CActiveUnitData activeData = CData.active.GetActiveData(58);
        if (activeData != null)
        {
            this.m_nLeftCoin = activeData.nData;
            this.m_labelCoin.text = activeData.nData.ToString();
        }
    }

    /// <summary>
    /// Returns the one-based position of the matching award and stores its item type and count for
    /// _ShowResult; a match at list index 2 returns 3. With no match it returns the list length and
    /// leaves m_AwardInfo unchanged.
    /// </summary>
    private int GetAwardIndex(int nDrawID)
    {
        int nIndex = 0;
        for (int i = 0; i < this.m_awardList.Count; i++)
        {
            nIndex++;
            if (this.m_awardList[i].nID == nDrawID)
            {
                this.m_AwardInfo.awardTypeID = this.m_awardList[i].nItemTypeID;
                this.m_AwardInfo.awardValue = this.m_awardList[i].nCount;
                return nIndex;
            }
        }
        return nIndex;
    }

    private void OnBtnHelp()
    {
        CUIPanelContral.ShowHelpPanelByKey("active_cricle_help_coin");
    }
}
