/*
 * Plays a dialogue group as an animated talk overlay. Start locks the player's movement, loads the
 * lines for CGlobalData.nowActionTaskTalkID and shows the first one, or destroys the panel at once
 * when no task is selected. Each line picks the left or right box, a speaker name and a face, then
 * slides the box in. A mask click, or the 3-second timer checked in Update outside the newbie
 * guide, slides the box out and shows the next line after 0.15 seconds through Invoke. Past the
 * last line, DestroyPanel resets the talk ID, unlocks movement or dispatches a next-step event
 * depending on the task type, and removes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActionTaskTalkPanel : MonoBehaviour {
    private GameObject goMask;
    private GameObject goBGCenter;      //主界面
    private GameObject goTalkLeft;      //左边对话框
    private GameObject goTalkRight;     //右边对话框

    private UITexture faceLeft;
    private UILabel txtLeftName;        //左边姓名
    private UILabel txtLeftDesc;        //左边显示文字

    private UITexture faceRight;
    private UILabel txtRightName;        //右边姓名
    private UILabel txtRightDesc;        //右边显示文字


    /// <summary>
    /// When shown, talk boxes slide from this position up to vPosTalkEnd. When hidden, they go back
    /// down to the same y of -350.
    /// </summary>
    private readonly Vector3 vPosTalkInit = new Vector3(0, -350, 0);
    private readonly Vector3 vPosTalkEnd = new Vector3(0, 320, 0);

    /// <summary>
    /// Seconds a line stays before advancing on its own. The timer is armed 0.1 seconds after the
    /// line is shown, in SetTimerCourtine.
    /// </summary>
    private const float DIALOG_AUTO_NEXT = 3.0f;

    /// <summary>
    /// The line on screen. It is advanced before the hide animation so that CheckNextDisplay reads
    /// the next line.
    /// </summary>
    private int nowIndex;

    CTimer timerAutoNext = new CTimer();

    //客户端私有数据
    List<CDialogueUnitConfig> dataList = new List<CDialogueUnitConfig>();

    //游戏功能初始化
    private void Awake() {
        goMask = transform.FindChild("sprMask").gameObject;
        UIEventListener.Get(goMask).onClick = OnClickMaskEvent;
        //中间背景
        goBGCenter = transform.FindChild("BigBackground/AnchorBottom/GameObject").gameObject;
        //任务对话界面
        goTalkLeft = goBGCenter.transform.FindChild("TalkInfoLeft").gameObject;
        goTalkRight = goBGCenter.transform.FindChild("TalkInfoRight").gameObject;
        faceLeft = goTalkLeft.transform.FindChild("npcFace/Texture").GetComponent<UITexture>();
        txtLeftName = goTalkLeft.transform.FindChild("txtName").GetComponent<UILabel>();
        txtLeftDesc = goTalkLeft.transform.FindChild("txtTalkInfo").GetComponent<UILabel>();

        faceRight = goTalkRight.transform.FindChild("npcFace/Texture").GetComponent<UITexture>();
        txtRightName = goTalkRight.transform.FindChild("txtName").GetComponent<UILabel>();
        txtRightDesc = goTalkRight.transform.FindChild("txtTalkInfo").GetComponent<UILabel>();

        // These starting positions match the hidden targets in HiddenTalkPanel, so the first
        // ShowTalkPanel slides in from below.
        goBGCenter.transform.localPosition = new Vector3(0, -220, 0);
        goTalkLeft.transform.localPosition = new Vector3(0, -350, 0);
        goTalkRight.transform.localPosition = new Vector3(0, -350, 0);


        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    /// <summary>
    /// Reacts only to this panel's own UI type. It passes the action task panel and talk panel IDs
    /// to DestroyUIByType for the normal UI layer.
    /// </summary>
    private object OnLoadUICompleteEvent(params object[] objs) {
        int uiType = EventDispatcher.GetParamValue<int>(0, objs);
        if (uiType == CUIIDDefine.UI_ACTION_TASK_TALK_PANEL) {

            List<int> panelList = new List<int>();
            panelList.Add(CUIIDDefine.UI_ACTION_TASK_PANEL);
            panelList.Add(CUIIDDefine.UI_ACTION_TASK_TALK_PANEL);
            CUIManager.singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, panelList);
        }
        return null;
    }


    //点击任何地方就往下滚
    private void OnClickMaskEvent(GameObject go) {
        ClearAutoNextTimer();
        if (dataList.Count > 0 && nowIndex < dataList.Count) {
            nowIndex++;
            // Invoke runs the method named by the string after the hide tween, so renaming
            // CheckNextDisplay or DestroyPanel breaks this call.
            HiddenTalkPanel("CheckNextDisplay");
        }
        else {
            HiddenTalkPanel("DestroyPanel");
            HiddenBackground();
        }
    }

    // Use this for initialization
    void Start() {
        // nowSelectTaskID decides whether anything plays, while the dialogue group comes from
        // nowActionTaskTalkID, which DestroyPanel resets to 0.
        if (CGlobalData.nowSelectTaskID > 0) {
            if (CSocialRole.controlRole != null) {
                CSocialRole.controlRole.SetLockMove(true);
            }
            dataList.Clear();
            nowIndex = 0;
            dataList = CConfig.Dialogue.GetDialogueListByGroupID(CGlobalData.nowActionTaskTalkID);
            nowIndex = 0;
            ShowBackground();
            CheckNextDisplay();
        } else {
            DestroyPanel();
        }
    }

    void CheckNextDisplay() {
        ClearAutoNextTimer();
        //隐藏换场景的Fram特效
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarTopDialogue");

        // An empty list, an out-of-range index and a null entry all close the panel the same way.
        if (dataList.Count <= 0) {
            HiddenTalkPanel("DestroyPanel");
            HiddenBackground();
            return;
        }
        if (nowIndex < 0 || nowIndex >= dataList.Count) {
            HiddenTalkPanel("DestroyPanel");
            HiddenBackground();
            return;
        }

        CDialogueUnitConfig m_data = dataList[nowIndex];
        if (m_data == null) {
            HiddenTalkPanel("DestroyPanel");
            HiddenBackground();
            return;
        }

        // Update advances the line once the timer this arms has run DIALOG_AUTO_NEXT seconds.
        StartAutoNextTimer();

        UITexture m_face = null;
        UILabel m_name = null;
        UILabel m_desc = null;
        // nArrow 1 uses the left box, and any other value uses the right box.
        if (m_data.nArrow == 1) {
            goTalkLeft.SetActive(true);
            goTalkRight.SetActive(false);
            m_face = faceLeft;
            m_name = txtLeftName;
            m_desc = txtLeftDesc;
        }
        else {
            goTalkLeft.SetActive(false);
            goTalkRight.SetActive(true);
            m_face = faceRight;
            m_name = txtRightName;
            m_desc = txtRightDesc;
        }

        string nameStr = string.Empty;
        int faceId = 0;
        int avatarId = 0;
        // nFaceID 0 is the player. Values 1 to 3 use controlRole1 to controlRole3 when present and
        // fall back to the player otherwise. Any other value is an NPC whose face and avatar IDs
        // both equal nFaceID and whose name comes from the line itself.
        switch (m_data.nFaceID) {
            case 0: {
                    //玩家的名字
                    nameStr = Utils.FormatString("[ffd97d]", CData.playerInfo.strPlayerName);
                    faceId = CData.playerInfo.nFace;
                    avatarId = 0;
                    break;
                }
            case 1: {
                    //stone
                    if (CFightRole.controlRole1 != null) {
                        nameStr = Utils.FormatString("[ffd97d]", CFightRole.controlRole1.roleName);
                        faceId = CFightRole.controlRole1.lookface;
                        avatarId = CFightRole.controlRole1.roleVisualID;
                    }
                    else {
                        nameStr = Utils.FormatString("[ffd97d]", CData.playerInfo.strPlayerName);
                        faceId = CData.playerInfo.nFace;
                        avatarId = 0;
                    }
                    break;
                }
            case 2: {
                    //wood
                    if (CFightRole.controlRole2 != null) {
                        nameStr = Utils.FormatString("[ffd97d]", CFightRole.controlRole2.roleName);
                        faceId = CFightRole.controlRole2.lookface;
                        avatarId = CFightRole.controlRole2.roleVisualID;
                    }
                    else {
                        nameStr = Utils.FormatString("[ffd97d]", CData.playerInfo.strPlayerName);
                        faceId = CData.playerInfo.nFace;
                        avatarId = 0;
                    }
                    break;
                }
            case 3: {
                    //princess
                    if (CFightRole.controlRole3 != null) {
                        nameStr = Utils.FormatString("[ffd97d]", CFightRole.controlRole3.roleName);
                        faceId = CFightRole.controlRole3.lookface;
                        avatarId = CFightRole.controlRole3.roleVisualID;
                    }
                    else {
                        nameStr = Utils.FormatString("[ffd97d]", CData.playerInfo.strPlayerName);
                        faceId = CData.playerInfo.nFace;
                        avatarId = 0;
                    }
                    break;
                }
            default: {
                    nameStr = Utils.FormatString("[ffd97d]", m_data.strName);
                    faceId = m_data.nFaceID;
                    avatarId = m_data.nFaceID;
                    break;
                }
        }
        m_name.text = nameStr;
        m_desc.text = m_data.strInfo;

        //换场景的背景特效显示
        if (m_data.nFaceType == 2 && avatarId != 0) {
            m_face.gameObject.SetActive(false);
            bool dir = m_data.nArrow == 1 ? true : false;
            EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarTopDialogue", avatarId, dir);
        } else {
            m_face.gameObject.SetActive(true);
            CResManager.singleton.LoadNPCFaceUIRes(m_face, faceId);
        }


        //显示对话
        ShowTalkPanel(m_data.nArrow);
    }

    void ShowBackground() {
        var tw = goMask.GetComponent<TweenAlpha>();
        tw.PlayForward();
    }

    /// <summary>
    /// Plays the same TweenAlpha as ShowBackground but first shortens its duration to 0.1, and that
    /// duration stays for any later play.
    /// </summary>
    void HiddenBackground() {
        var tw = goMask.GetComponent<TweenAlpha>();
        tw.duration = 0.1f;
        tw.PlayForward();
    }

    void ShowTalkPanel(int nArrow) {
        // Positions are reset before tweening, so each line slides in from the hidden spot even if
        // an earlier tween was cut off midway.
        goBGCenter.transform.localPosition = new Vector3(0, -220, 0);
        goBGCenter.SetActive(true);
        TweenPosition.Begin(goBGCenter, 0.15f, Vector3.zero);
        if (nArrow == 1) {
            goTalkLeft.transform.localPosition = vPosTalkInit;
            goTalkLeft.SetActive(true);
            TweenPosition.Begin(goTalkLeft, 0.15f, vPosTalkEnd);
        }
        else {
            goTalkRight.transform.localPosition = vPosTalkInit;
            goTalkRight.SetActive(true);
            TweenPosition.Begin(goTalkRight, 0.15f, vPosTalkEnd);
        }
    }

    void HiddenTalkPanel(string strFun) {
        TweenPosition.Begin(goBGCenter, 0.1f, new Vector3(0, -220, 0));
        TweenPosition.Begin(goTalkLeft, 0.1f, new Vector3(0, -350, 0));
        TweenPosition.Begin(goTalkRight, 0.1f, new Vector3(0, -350, 0));
        // The 0.15-second delay outlasts the 0.1-second hide tweens, so the next step runs after
        // the boxes have moved out.
        Invoke(strFun, 0.15f);
    }

    /// <summary>
    /// Main tasks (TYPE_MAIN) unlock movement here and send no next-step event. Every other case,
    /// including a missing task or template, sends strActionTaskCheckNextStep with this panel's UI
    /// ID.
    /// </summary>
    void DestroyPanel() {
        ClearAutoNextTimer();
        CGlobalData.nowActionTaskTalkID = 0;
        //是否是npc任务
        bool isNpcTask = false;
        CTaskUnitData taskdata = CData.taskData.GetTaskByID(CGlobalData.nowSelectTaskID);
        if (taskdata != null) {
            CTaskTemplateUnitConfig cdata = CConfig.Task.GetTaskByID(taskdata.nTaskTemplateID);
            if (cdata != null) {
                if (cdata.nTaskType == CTaskTemplateConfig.TYPE_MAIN) {
                    isNpcTask = true;
                    if (CSocialRole.controlRole != null) {
                        CSocialRole.controlRole.SetLockMove(false);
                    }
                }
            }
        }
        if (!isNpcTask) {
            EventDispatcher.GameWorld.DispatchEvent("strActionTaskCheckNextStep", CUIIDDefine.UI_ACTION_TASK_TALK_PANEL);
        }
        CUIManager.singleton.DestroyUI(gameObject);
    }


    /// <summary>
    /// Auto-advance is skipped while the newbie guide is running. Otherwise it behaves exactly like
    /// a mask click with no GameObject.
    /// </summary>
    void Update() {
        if (timerAutoNext.TimeOver()) {
            if (CNewbieGuideManager.singleton.IsInNewbieGuide()) {
                return;
            }
            OnClickMaskEvent(null);
        }
    }


    private void StartAutoNextTimer() {
        StartCoroutine(SetTimerCourtine());
    }

    /// <summary>
    /// Clears the timer so Update no longer treats it as over. Every line change and DestroyPanel
    /// call this.
    /// </summary>
    private void ClearAutoNextTimer() {
        StopCoroutine(SetTimerCourtine());
        timerAutoNext.Clear();
    }

    /// <summary>
    /// Waits 0.1 seconds before starting the timer, so DIALOG_AUTO_NEXT counts from slightly after
    /// the line is set up.
    /// </summary>
    IEnumerator SetTimerCourtine() {
        yield return new WaitForSeconds(0.1f);
        timerAutoNext.Startup(DIALOG_AUTO_NEXT);
    }
}
