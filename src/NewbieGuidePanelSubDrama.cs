/*
 * Plays one step of a scripted dialogue: a speaker panel on the left or right slides up with the
 * role name, portrait and line. The line text appears only after a timer expires. UpdateUI sets up
 * the step and starts one timer, Update polls both timers each frame, and the OnShowDone methods
 * reveal the text. The last shown step number and index are kept, so a repeated call for the same
 * step does nothing. UpdateUIByOnlyShow gives the same display with the mask turned off.
 */
using UnityEngine;
using System;

public class NewbieGuidePanelSubDrama : MonoBehaviour
{
    #region Member
    private readonly float DIALOG_AUTO_NEXT = 3f;  // 剧情引导3秒自动下一步
    private GameObject goMask; // 遮罩
    private GameObject goBGCenter; // 中心微背景
    private GameObject goTalkLeft; // 对话左显示
    private GameObject goTalkRight; // 对话右显示
    private UITexture uiTextureRoleLeft; // 左角色形象
    private UILabel uiLabelNameLeft; // 左角色名
    private UILabel uiLabelDescLeft; // 左对话信息
    private UITexture uiTextureRoleRight; // 右角色形象
    private UILabel uiLabelNameRight; // 右角色名
    private UILabel uiLabelDescRight; // 右对话信息
    private int nStep; // 当前剧情阶段编号
    private int nStepIndex; // 当前剧情阶段索引
    /// <summary>
    /// Start offset for the background: 220 units below its resting point at the origin, from which
    /// it tweens up.
    /// </summary>
    private readonly Vector3 vPosCenterInit = new Vector3(0, 220 * -1, 0);
    /// <summary>
    /// Start offset for a speaker panel, 200 units below vPosTalkEnd.
    /// </summary>
    private readonly Vector3 vPosTalkInit = new Vector3(0, 20 - 220, 0);
    private readonly Vector3 vPosTalkEnd = Vector3.zero;
    /// <summary>
    /// 定时器
    /// </summary>
    private CTimer timerTaskLeft = new CTimer();

    private CTimer timerTaskRight = new CTimer();
    #endregion

    #region Function
    void Awake()
    {
        goMask = transform.FindChild("mask").gameObject;
        goBGCenter = transform.FindChild("AnchorBottom/GameObject").gameObject;
        goTalkLeft = goBGCenter.transform.FindChild("TalkInfoLeft").gameObject;
        goTalkRight = goBGCenter.transform.FindChild("TalkInfoRight").gameObject;
        uiTextureRoleLeft = goTalkLeft.transform.FindChild("npcFace/Texture").GetComponent<UITexture>();
        uiLabelNameLeft = goTalkLeft.transform.FindChild("txtName").GetComponent<UILabel>();
        uiLabelDescLeft = goTalkLeft.transform.FindChild("txtTalkInfo").GetComponent<UILabel>();
        uiTextureRoleRight = goTalkRight.transform.FindChild("npcFace/Texture").GetComponent<UITexture>();
        uiLabelNameRight = goTalkRight.transform.FindChild("txtName").GetComponent<UILabel>();
        uiLabelDescRight = goTalkRight.transform.FindChild("txtTalkInfo").GetComponent<UILabel>();

        goBGCenter.transform.localPosition = vPosCenterInit;
        goTalkLeft.transform.localPosition = vPosTalkInit;
        goTalkRight.transform.localPosition = vPosTalkInit;
    }

    public void UpdateUIByOnlyShow(CNewbieGuideUnitConfig newbieGuide)
    {
        UpdateUI(newbieGuide);
        // UpdateUI turns the mask on before either early return, so this line is what leaves it
        // off.
        goMask.SetActive(false);
    }

    public void UpdateUI(CNewbieGuideUnitConfig newbieGuide)
    {
        goMask.SetActive(true);

        if (newbieGuide == null)
        {
            return;
        }
        // Same step and index as the last shown one: the running slide and timers are left
        // untouched.
        if (nStep == newbieGuide.nStep && nStepIndex == newbieGuide.nStepIndex)
        {
            return;
        }

        nStep = newbieGuide.nStep;
        nStepIndex = newbieGuide.nStepIndex;
        // Both timers are cleared whichever side is used, since the previous step may have started
        // the other side's timer.
        timerTaskLeft.Clear();
        timerTaskRight.Clear();

        // nData1 of 0 selects the left speaker; any other value selects the right.
        if (newbieGuide.nData1 == 0)
        {
            goTalkLeft.SetActive(true);
            goTalkRight.SetActive(false);
            uiLabelNameLeft.text = newbieGuide.strRoleName;
            uiLabelDescLeft.text = newbieGuide.strTip;
            // An empty icon string or "0" means no portrait and clears the texture; any other
            // value must parse as an integer, or Convert.ToInt32 throws.
            if (!string.IsNullOrEmpty(newbieGuide.strRoleIcon) && !newbieGuide.strRoleIcon.Equals("0"))
            {
                CResManager.singleton.LoadNPCFaceUIRes(uiTextureRoleLeft, Convert.ToInt32(newbieGuide.strRoleIcon), string.Empty, true, false);
            }
            else
            {
                uiTextureRoleLeft.mainTexture = null;
            }
            goBGCenter.SetActive(true);
            // Resetting to the start offset before each tween makes the slide replay from the same
            // place even if the previous tween had not finished.
            goBGCenter.transform.localPosition = vPosCenterInit;
            TweenPosition.Begin(goBGCenter, 0.15f, Vector3.zero);
            goTalkLeft.SetActive(true);
            goTalkLeft.transform.localPosition = vPosTalkInit;
            TweenPosition.Begin(goTalkLeft, 0.15f, vPosTalkEnd);

            timerTaskLeft.Startup(CStageDefine.DEFAULT_TASK_TIME);

            // The line is hidden here and shown by OnShowDoneLeft when this side's timer runs out.
            uiLabelDescLeft.gameObject.SetActive(false);
        }
        else
        {
            goTalkRight.SetActive(true);
            goTalkLeft.SetActive(false);
            uiLabelNameRight.text = newbieGuide.strRoleName;
            uiLabelDescRight.text = newbieGuide.strTip;
            if (!string.IsNullOrEmpty(newbieGuide.strRoleIcon) && !newbieGuide.strRoleIcon.Equals("0"))
            {
                CResManager.singleton.LoadNPCFaceUIRes(uiTextureRoleRight, Convert.ToInt32(newbieGuide.strRoleIcon), string.Empty, true, false);
            }
            else
            {
                uiTextureRoleRight.mainTexture = null;
            }
            goBGCenter.SetActive(true);
            goBGCenter.transform.localPosition = vPosCenterInit;
            TweenPosition.Begin(goBGCenter, 0.15f, Vector3.zero);
            goTalkRight.SetActive(true);
            goTalkRight.transform.localPosition = vPosTalkInit;
            TweenPosition.Begin(goTalkRight, 0.15f, vPosTalkEnd);

            timerTaskRight.Startup(CStageDefine.DEFAULT_TASK_TIME);

            uiLabelDescRight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Polled every frame; each side's reveal runs when its own timer reports time over.
    /// </summary>
    void Update()
    {
        if (timerTaskLeft.TimeOver())
        {
            OnShowDoneLeft();
        }
        if (timerTaskRight.TimeOver())
        {
            OnShowDoneRight();
        }
    }

    private void OnShowDoneLeft()
    {
        // Turning the background off and straight back on makes Unity call OnDisable and then
        // OnEnable on its components.
        goBGCenter.SetActive(false);
        goBGCenter.SetActive(true);
        uiLabelNameLeft.gameObject.SetActive(true);
        uiLabelDescLeft.gameObject.SetActive(true);
    }

    private void OnShowDoneRight()
    {
        goBGCenter.SetActive(false);
        goBGCenter.SetActive(true);
        uiLabelNameRight.gameObject.SetActive(true);
        uiLabelDescRight.gameObject.SetActive(true);
    }
    #endregion
}
