/*
 * Shows a guide tip: a background bubble, a text line, a role portrait and an animated hand
 * pointing at a hot position. Per step the hand either loops between configured points, starts
 * after a delay driven by timerGuideMoveDuration and Update, or stays hidden. At a step change,
 * UpdateUIByNextStep records where the hand was and freezes its tweens. The next UpdateUI then
 * glides the hand from there to the new start point before OnGuideTweenFinish starts the loop.
 * nStep and nStepIndex let a repeated call for the same step retarget positions without restarting
 * the glide or timer.
 */
using UnityEngine;
using System;

public class NewbieGuidePanelSubTip : MonoBehaviour
{
    #region Member
    private UIWidget wdgContainer;
    private UITexture uiSpriteTipBG;
    private UIWidget uiWidgetGuide; // 引导手势背景
    private UILabel uiLabelTip;
    private UITexture uiTextureRole;
    private TweenPosition twPosGuide;
    private TweenRotation twRotGuide;
    private int nStep; // 当前步骤编号
    private int nStepIndex; // 步骤索引
    /// <summary>
    /// Set when the hand was visible at a step change, so the next UpdateUI glides it from
    /// vPosGuidePreNext; cleared by OnGuideTweenFinish or by a step without a hand.
    /// </summary>
    private bool bPreNext; // 是否是上一步
    private float fGuideDirPreNext; // 上一步手势方向

    private Vector3 vPosGuidePreNext = Vector3.zero; // 上一步手势位置
    private int nGuideRotate; // 手势图预设旋转
    /// <summary>
    /// Seconds for the glide between steps, used for both the position and the rotation tween.
    /// </summary>
    private float fDurationPreNext = 0.8f; // 上一步转换间隔
    private Vector3 vPosGuideBegin = Vector3.zero; // 手势开始位置
    private Vector3 vPosGuideEnd = Vector3.zero; // 手势结束位置
    private int nGuideDuration; // 手势播放时长
    /// <summary>
    /// Last portrait requested, so repeating the same icon only resizes the texture instead of
    /// loading it again.
    /// </summary>
    private int nRoleIconLast; // 当前角色形象编号

    private CTimer timerGuideMoveDuration = new CTimer(); // 手势移动时长定时器
    #endregion

    #region Function
    void Awake()
    {
        wdgContainer = transform.FindChild("Container").GetComponent<UIWidget>();
        uiSpriteTipBG = wdgContainer.transform.FindChild("TipBG").GetComponent<UITexture>();
        uiWidgetGuide = wdgContainer.transform.FindChild("Guide").GetComponent<UIWidget>();
        twPosGuide = wdgContainer.transform.FindChild("Guide").GetComponent<TweenPosition>();
        twRotGuide = wdgContainer.transform.FindChild("Guide").GetComponent<TweenRotation>();
        uiLabelTip = wdgContainer.transform.FindChild("TipBG/Tip").GetComponent<UILabel>();
        uiTextureRole = wdgContainer.transform.FindChild("TipBG/Role").GetComponent<UITexture>();
        uiWidgetGuide.gameObject.SetActive(false);
        uiSpriteTipBG.gameObject.SetActive(false);
        uiLabelTip.gameObject.SetActive(false);
        uiTextureRole.gameObject.SetActive(false);
    }

    public void UpdateUIByNextStep()
    {
        uiSpriteTipBG.gameObject.SetActive(false);
        uiLabelTip.gameObject.SetActive(false);
        uiTextureRole.gameObject.SetActive(false);
        // 判断是否存在下一步
        CNewbieGuideUnitConfig newbieGuideNext = CNewbieGuideManager.singleton.GetCurNewbieGuideStep();
        // Only a visible hand with a following step is carried over; otherwise it is hidden, and
        // the next step starts it fresh.
        if (newbieGuideNext != null && uiWidgetGuide.gameObject.activeSelf)
        {
            // 保留手势引导位置、方向等信息，供动态隐藏上一步时和下一步显示时使用
            bPreNext = true;
            vPosGuidePreNext = uiWidgetGuide.transform.localPosition;
            fGuideDirPreNext = uiWidgetGuide.transform.localEulerAngles.z;

            // Disabling both tweens freezes the hand where it is, matching the stored position and
            // angle.
            twPosGuide.enabled = false;
            twRotGuide.enabled = false;
        }
        else
        {
            uiWidgetGuide.gameObject.SetActive(false);
        }
    }

    public void UpdateUI(int nHotPosX, int nHotPosY, CNewbieGuideUnitConfig newbieGuide)
    {
        if (newbieGuide == null)
        {
            return;
        }
        // 如果是动态调整上一步，那么播放手势图的TweenPosition开始位置不是逻辑配置中的位置
        // 因此手势图的TweenPosition是否改变开始位置要根据nStep与nStepIndex两个参数决策
        bool bGuideBeginPosChanged = false;
        // True only for a repeat call with the same step and index; then a running glide or delay
        // timer is kept and only retargeted.
        if (nStep == newbieGuide.nStep && nStepIndex == newbieGuide.nStepIndex)
        {
            bGuideBeginPosChanged = true;
        }
        // UI显隐
        wdgContainer.gameObject.SetActive(true);
        // UI刷新
        nStep = newbieGuide.nStep;
        nStepIndex = newbieGuide.nStepIndex;
        uiSpriteTipBG.gameObject.SetActive(true);
        uiLabelTip.gameObject.SetActive(true);
        uiTextureRole.gameObject.SetActive(true);

        int nTipBgX = newbieGuide.nTipBgX;
        int nTipBgY = newbieGuide.nTipBgY;
        int nTipBgW = newbieGuide.nTipBgW;
        int nTipBgH = newbieGuide.nTipBgH;
        int nTipBgDir = newbieGuide.nTipBgDir;
        int nTipX = newbieGuide.nTipX;
        int nTipY = newbieGuide.nTipY;
        string strTip = newbieGuide.strTip;

        int nGuideShow = newbieGuide.nGuideShow;
        int nGuideBeginX = newbieGuide.nGuideBeginX;
        int nGuideBeginY = newbieGuide.nGuideBeginY;
        int nGuideEndX = newbieGuide.nGuideEndX;
        int nGuideEndY = newbieGuide.nGuideEndY;
        nGuideDuration = newbieGuide.nGuideDuration;
        int nGuideMoveDuration = newbieGuide.nGuideMoveDuration;
        nGuideRotate = newbieGuide.nGuideRotate;

        int nRoleX = newbieGuide.nRoleX;
        int nRoleY = newbieGuide.nRoleY;
        int nRoleW = newbieGuide.nRoleW;
        int nRoleH = newbieGuide.nRoleH;
        int nRoleDir = newbieGuide.nRoleDir;
        string strRoleIcon = newbieGuide.strRoleIcon;

        uiSpriteTipBG.transform.localPosition = new Vector3(nTipBgX, nTipBgY, 0);
        // Rotation about Y flips the flat bubble, so 180 shows it mirrored; a zero width or height
        // hides it.
        uiSpriteTipBG.transform.localEulerAngles = new Vector3(0, nTipBgDir, 0);
        if (0 == nTipBgW || 0 == nTipBgH)
        {
            uiSpriteTipBG.gameObject.SetActive(false);
        }
        else
        {
            uiSpriteTipBG.gameObject.SetActive(true);
            uiSpriteTipBG.SetDimensions(nTipBgW, nTipBgH);
        }
        uiLabelTip.transform.localPosition = new Vector3(nTipX, nTipY, 0);
        uiLabelTip.text = strTip;

        if (!bGuideBeginPosChanged)
        {
            timerGuideMoveDuration.Clear(); // 解决正常引导下一步，上一步手势的停止问题
        }

        // A zero nGuideShow hides the hand, a positive nGuideMoveDuration delays it, and otherwise
        // it moves at once.
        if (0 != nGuideShow && nGuideMoveDuration <= 0)
        {
            uiWidgetGuide.gameObject.SetActive(true);

            // Offsets are relative to the hot position: begin (0, 40) at hot (200, -100) gives
            // (200, -60).
            vPosGuideBegin = new Vector3(nGuideBeginX + nHotPosX, nGuideBeginY + nHotPosY, 0);
            vPosGuideEnd = new Vector3(nGuideEndX + nHotPosX, nGuideEndY + nHotPosY, 0);
            if (bPreNext) // 上一步播放往浮动焦点走的移动动画
            {
                if (!twPosGuide.enabled)
                {
                    twPosGuide.enabled = true;
                }
                if (!twRotGuide.enabled)
                {
                    twRotGuide.enabled = true;
                }

                if (bGuideBeginPosChanged) // 配置文件编辑或手机操作调整上一步时，重置初始位置
                {
                    // On a repeat call the glide keeps running and is only redirected to the
                    // recomputed start point.
                    twPosGuide.to = vPosGuideBegin;
                }
                else
                {
                    // The position tween is replaced by a new component instead of being
                    // reconfigured; Destroy takes effect at frame end, and the field points to the
                    // new component from here on.
                    Destroy(twPosGuide);
                    twPosGuide = uiWidgetGuide.gameObject.AddComponent<TweenPosition>();
                    twPosGuide.ignoreTimeScale = false;
                    twPosGuide.from = vPosGuidePreNext;
                    twPosGuide.to = vPosGuideBegin;
                    twPosGuide.duration = fDurationPreNext;
                    twPosGuide.style = UITweener.Style.Once;
                    twPosGuide.ResetToBeginning();
                    twPosGuide.PlayForward();

                    twRotGuide.ignoreTimeScale = false;
                    twRotGuide.from = new Vector3(0, 0, fGuideDirPreNext);
                    twRotGuide.to = new Vector3(0, 0, nGuideRotate);
                    twRotGuide.duration = fDurationPreNext;
                    twRotGuide.style = UITweener.Style.Once;
                    twRotGuide.onFinished.Clear();
                    // When the rotation glide finishes, OnGuideTweenFinish starts the ping-pong
                    // loop from the new start point; onFinished is cleared first so the callback
                    // is registered only once.
                    twRotGuide.onFinished.Add(new EventDelegate(OnGuideTweenFinish));
                    twRotGuide.ResetToBeginning();
                    twRotGuide.PlayForward();

                    // The hand is placed at the recorded pose so its first frame matches the
                    // tweens' starting values.
                    uiWidgetGuide.transform.localPosition = vPosGuidePreNext;
                    uiWidgetGuide.transform.localEulerAngles = new Vector3(0, 0, fGuideDirPreNext);
                }
            }
            else // 当前步骤和下一步骤播放往浮动焦点走的移动动画
            {
                if (!twPosGuide.enabled)
                {
                    twPosGuide.enabled = true;
                }
                if (twRotGuide.enabled)
                {
                    twRotGuide.enabled = false;
                }

                twPosGuide.ignoreTimeScale = true;
                twPosGuide.from = vPosGuideBegin;
                twPosGuide.to = vPosGuideEnd;
                // Milliseconds to seconds: 1200 becomes 1.2 seconds per leg of the loop.
                twPosGuide.duration = nGuideDuration * 0.001f;
                twPosGuide.style = UITweener.Style.PingPong;
                twPosGuide.ResetToBeginning();
                twPosGuide.PlayForward();
                uiWidgetGuide.transform.localPosition = vPosGuideBegin;
                uiWidgetGuide.transform.localEulerAngles = new Vector3(0, 0, nGuideRotate);
            }
        }
        else if(0 != nGuideShow && nGuideMoveDuration > 0)
        {
            // For a repeat call the running timer is left alone; otherwise the hand is hidden and
            // the timer started, e.g. 1500 ms gives 1.5 seconds before Update shows it.
            if (!bGuideBeginPosChanged)
            {
                vPosGuideBegin = new Vector3(nGuideBeginX + nHotPosX, nGuideBeginY + nHotPosY, 0);
                vPosGuideEnd = new Vector3(nGuideEndX + nHotPosX, nGuideEndY + nHotPosY, 0);
                twPosGuide.transform.localPosition = vPosGuideEnd;
                timerGuideMoveDuration.Startup(nGuideMoveDuration / 1000f);
                uiWidgetGuide.gameObject.SetActive(false);
            }
        }
        else // nGuideShow == 0
        {
            // A step without a hand also drops any pending glide carry-over, so the next step
            // starts its loop directly.
            bPreNext = false;
            uiWidgetGuide.gameObject.SetActive(false);
        }

        uiTextureRole.transform.localPosition = new Vector3(nRoleX, nRoleY, 0);
        uiTextureRole.transform.localEulerAngles = new Vector3(0, nRoleDir, 0);
        if (!string.IsNullOrEmpty(strRoleIcon) && !strRoleIcon.Equals("0"))
        {
            uiTextureRole.gameObject.SetActive(true);
            int nRoleIcon = Convert.ToInt32(strRoleIcon);
            // Same icon as last time: the texture is kept and only resized, to its native pixel
            // size when no width and height are configured.
            if (nRoleIconLast == nRoleIcon)
            {
                if (nRoleW == 0 && nRoleH == 0)
                {
                    uiTextureRole.MakePixelPerfect();
                }
                else
                {
                    uiTextureRole.SetDimensions(nRoleW, nRoleH);
                }
            }
            else
            {
                nRoleIconLast = nRoleIcon;
                // A new icon is loaded; with no configured size the loader gets true as its fifth
                // argument, otherwise the size is set first and false is passed.
                if (nRoleW == 0 && nRoleH == 0)
                {
                    CResManager.singleton.LoadRoleFaceHUDUIRes(uiTextureRole, nRoleIcon, string.Empty, true, true, false);
                }
                else
                {
                    uiTextureRole.SetDimensions(nRoleW, nRoleH);
                    CResManager.singleton.LoadRoleFaceHUDUIRes(uiTextureRole, nRoleIcon, string.Empty, true, false, false);
                }
            }
        }
        else
        {
            uiTextureRole.gameObject.SetActive(false);
        }
    }

    public void ClearTip()
    {
        uiWidgetGuide.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ends the between-step glide by switching back to position only and restarting the ping-pong
    /// loop between the begin and end points UpdateUI stored. Update also calls this when the delay
    /// timer runs out.
    /// </summary>
    private void OnGuideTweenFinish()
    {
        bPreNext = false;
        if (!twPosGuide.enabled)
        {
            twPosGuide.enabled = true;
        }
        if (twRotGuide.enabled)
        {
            twRotGuide.enabled = false;
        }
        // 如果提示条之前已经被隐藏了，那么就不需要再次手势动画移动
        if (!uiWidgetGuide.gameObject.activeSelf)
        {
            return;
        }

        twPosGuide.ignoreTimeScale = true;
        twPosGuide.from = vPosGuideBegin;
        twPosGuide.to = vPosGuideEnd;
        twPosGuide.duration = nGuideDuration * 0.001f;
        twPosGuide.style = UITweener.Style.PingPong;
        twPosGuide.ResetToBeginning();
        twPosGuide.PlayForward();
        uiWidgetGuide.transform.localPosition = vPosGuideBegin;
        uiWidgetGuide.transform.localEulerAngles = new Vector3(0, 0, nGuideRotate);
    }

    public void UpdateUIByHotVisiable(bool bVisiable)
    {
        wdgContainer.gameObject.SetActive(bVisiable);
    }

    void Update()
    {
        // When the delay timer is over, the hand is shown first so the visibility check in
        // OnGuideTweenFinish lets the loop start.
        if (timerGuideMoveDuration.TimeOver())
        {
            uiWidgetGuide.gameObject.SetActive(true);
            OnGuideTweenFinish();
        }
    }
    #endregion
}
