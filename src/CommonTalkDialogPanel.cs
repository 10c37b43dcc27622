/*
 * Plays a scripted conversation, one line at a time, from the dialogue group whose ID is in
 * CGlobalData. When the load-complete event arrives with this panel's ID, it loads the group,
 * pauses fight timing in a fight scene, locks the player's movement and shows the first line. Each
 * line picks a left or right box by nArrow and a speaker by nFaceID. It shows either a 3D avatar,
 * through an event, or a face texture, then slides the box in and reveals the text when a reveal
 * timer ends. A mask click or an auto-next timer, both checked in Update, hides the boxes and then
 * calls a method by name through SendMessage to show the next line or close the panel. Closing
 * reports completion to the fight or social stage, or invokes a callback, depending on the display
 * model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CommonTalkDialogPanel: MonoBehaviour
{
    private GameObject m_goMask = null;
    private GameObject m_goBGCenter = null;
    private GameObject m_goTalkLeft = null;
    private GameObject m_goTalkRight = null;

    private UITexture m_imgFaceLeft = null;
    private UILabel m_labelLeftName = null;
    private UILabel m_labelLeftDesc = null;

    private UITexture m_imgFaceRight = null;
    private UILabel m_labelRightName = null;
    private UILabel m_labelRightDesc = null;

    /// <summary>
    /// Hidden offsets below the resting spot; tweens move boxes between these and vPosTalkEnd or
    /// zero.
    /// </summary>
    private readonly Vector3 vPosCenterInit = new Vector3(0f, -200f, 0f);
    private readonly Vector3 vPosTalkInit = new Vector3(0f, -200f, 0f);
    private readonly Vector3 vPosTalkEnd = Vector3.zero;

    List<CDialogueUnitConfig> dataList = new List<CDialogueUnitConfig>();
    /// <summary>
    /// Index into dataList of the line shown; reaching Count ends the conversation.
    /// </summary>
    private int nowIndex = 0;
    /// <summary>
    /// Only the first shown line slides the centre background in; later lines reuse it.
    /// </summary>
    private bool m_isFirstShow = true;
    /// <summary>
    /// True while a hide tween and its scheduled call are pending; clicks and auto-next are ignored
    /// meanwhile.
    /// </summary>
    private bool bHiddenPaneling = false;
    CTimer timerStopHiddenPanel = new CTimer();
    CTimer timerFunc = new CTimer();
    /// <summary>
    /// Method name that Update passes to SendMessage when timerFunc ends, e.g. "CheckNextDisplay"
    /// or "DestroyPanel", so it must match those method names exactly.
    /// </summary>
    string strTimerFunc = string.Empty;
    /// <summary>
    /// Text reveal delays for each side; while either runs, clicks are ignored.
    /// </summary>
    CTimer timerTaskLeft = new CTimer();
    CTimer timerTaskRight = new CTimer();
    /// <summary>
    /// Started by SetTimerCourtine with the line's nDialogTime; when it ends, Update advances as if
    /// clicked.
    /// </summary>
    CTimer timerAutoNext = new CTimer();

    private void Awake()
    {
        m_goMask = transform.FindChild("sprMask").gameObject;
        UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;

        m_goBGCenter = transform.FindChild("MainPanel/GameObject").gameObject;
        m_goTalkLeft = m_goBGCenter.transform.FindChild("TalkInfoLeft").gameObject;
        m_goTalkRight = m_goBGCenter.transform.FindChild("TalkInfoRight").gameObject;

        m_imgFaceLeft = m_goTalkLeft.transform.FindChild("npcFace/Texture").GetComponent<UITexture>();
        m_labelLeftName = m_goTalkLeft.transform.FindChild("txtName").GetComponent<UILabel>();
        m_labelLeftDesc = m_goTalkLeft.transform.FindChild("txtTalkInfo").GetComponent<UILabel>();

        m_imgFaceRight = m_goTalkRight.transform.FindChild("npcFace/Texture").GetComponent<UITexture>();
        m_labelRightName = m_goTalkRight.transform.FindChild("txtName").GetComponent<UILabel>();
        m_labelRightDesc = m_goTalkRight.transform.FindChild("txtTalkInfo").GetComponent<UILabel>();

        m_goBGCenter.transform.localPosition  = vPosCenterInit;
        m_goTalkLeft.transform.localPosition = vPosTalkInit;
        m_goTalkRight.transform.localPosition = vPosTalkInit;

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    private void OnDestroy()
    {
        // Undoes the movement lock from InitStart and hides any avatar, however the panel was
        // closed.
        if(CSocialRole.controlRole != null)
        {
            CSocialRole.controlRole.SetLockMove(false);
        }
        
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarTopDialogue");
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    private void OnClickMaskEvent(GameObject go)
    {
        // Input is ignored until the hide sequence and text reveal finish, so one click cannot
        // skip two lines.
        if (bHiddenPaneling) return;
        if (timerTaskLeft.IsActive() || timerTaskRight.IsActive()) return;
        if (dataList.Count > 0 && nowIndex < dataList.Count)
        {
            // Past the last line the index equals Count, e.g. 3 lines, index 2 becomes 3, and
            // CheckNextDisplay's bounds check then closes the panel.
            nowIndex++;
            HiddenDramaDialogPanel("CheckNextDisplay");
        }
        else
        {
            HiddenDramaDialogPanel("DestroyPanel", true);
        }
    }
    private void InitStart()
    {
        if (CSocialRole.controlRole != null)
        {
            CSocialRole.controlRole.SetLockMove(true);
        }
        
        bHiddenPaneling = false;
        // Clearing both timers drops any scheduled hide call left over from earlier use of the
        // panel.
        timerStopHiddenPanel.Clear();
        timerFunc.Clear();
        
        if (dataList.Count > 0)
        {
            CheckNextDisplay();
        }
        else
        {
            DestroyPanel();
        }
    }
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_COMMON_TALK_DIALOG_PANEL)
        {
            // A group ID of 0 keeps the existing list; an empty list makes InitStart close the
            // panel straight away.
            if (CGlobalData.nDialogueIDDramaDialog != 0)
            {
                nowIndex = 0;
	            dataList = CConfig.Dialogue.GetDialogueListByGroupID(CGlobalData.nDialogueIDDramaDialog);
            }

            if (Singleton<CSceneManager>.singleton.IsInFightScene())
            {
                // Fight timing is paused while talking and restarted in DestroyPanel when a talk
                // of display model 0 closes in a fight scene.
                CFightStage.singleton.SetTimingFightTime(false);
            }
            
            InitStart();
        }
        
        return null;
    }
    private void CheckNextDisplay()
    {
        // Cancels the previous line's auto-next so it cannot advance the new line early.
        ClearAutoNextTimer();

        // 服务器返回的剧情的起始和结束一定要把对话隐藏
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarTopDialogue");

        // Empty list, out-of-range index and null entry all end the conversation through the same
        // hide-then-destroy path.
        if (dataList.Count <= 0)
        {
            HiddenDramaDialogPanel("DestroyPanel", true);
            return;
        }

        if (nowIndex < 0 || nowIndex >= dataList.Count)
        {
            HiddenDramaDialogPanel("DestroyPanel", true);
            return;
        }

        CDialogueUnitConfig dialog = dataList[nowIndex];
        if(dialog == null)
        {
            HiddenDramaDialogPanel("DestroyPanel", true);
            return;
        }

        // nDialogTime is in milliseconds, scaled by SetTimerCourtine.
        StartAutoNextTimer(dialog.nDialogTime);

        UITexture imgFace = null;
        UILabel labelName = null;
        UILabel labelDesc = null;
        // nArrow 1 uses the left box; any other value uses the right.
        if (dialog.nArrow == 1)
        {
            m_goTalkLeft.SetActive(true);
            m_goTalkRight.SetActive(false);

            imgFace = m_imgFaceLeft;
            labelName = m_labelLeftName;
            labelDesc = m_labelLeftDesc;
        }
        else
        {
            m_goTalkLeft.SetActive(false);
            m_goTalkRight.SetActive(true);

            imgFace = m_imgFaceRight;
            labelName = m_labelRightName;
            labelDesc = m_labelRightDesc;
        }
        
        string strName = string.Empty;
        int nFaceID = 0;
        int nVisualID = 0;
        switch (dialog.nFaceID)
        {
            // Speaker 0 is the player; 1 to 3 are the matching fight roles with the player as
            // fallback; any other value is taken from the config row, with nFaceID used as both
            // face and visual ID.
            case 0:
                strName = CData.playerInfo.strPlayerName;
                nFaceID = CData.playerInfo.nFace;
                nVisualID =0;
                if (CSocialRole.controlRole != null)
                {
                    nVisualID = CSocialRole.controlRole.roleVisualID;
                }
                break;
            case 1:
                if (CFightRole.controlRole1 != null)
                {
                    strName = CFightRole.controlRole1.roleName;
                    nFaceID = CFightRole.controlRole1.lookface;
                    nVisualID = CFightRole.controlRole1.roleVisualID;
                }
                else
                {
                    strName = CData.playerInfo.strPlayerName;
                    nFaceID = CData.playerInfo.nFace;
                    nVisualID = 0;
                }                              
                break;
            case 2:
                if (CFightRole.controlRole2 != null)
                {
                    strName = CFightRole.controlRole2.roleName;
                    nFaceID = CFightRole.controlRole2.lookface;
                    nVisualID = CFightRole.controlRole2.roleVisualID;
                }
                else
                {
                    strName = CData.playerInfo.strPlayerName;
                    nFaceID = CData.playerInfo.nFace;
                    nVisualID = 0;
                }
                break;
            case 3:
                if (CFightRole.controlRole3 != null)
                {
                    strName = CFightRole.controlRole3.roleName;
                    nFaceID = CFightRole.controlRole3.lookface;
                    nVisualID = CFightRole.controlRole3.roleVisualID;
                }
                else
                {
                    strName = CData.playerInfo.strPlayerName;
                    nFaceID = CData.playerInfo.nFace;
                    nVisualID = 0;
                }
                break;
            default:
                strName = dialog.strName;
                nFaceID = dialog.nFaceID;
                nVisualID = dialog.nFaceID;
    	        break;
        }

        labelName.text = strName;
        labelDesc.text = dialog.strInfo;

        // An avatar is used only for face type 2 with a nonzero visual ID; otherwise the face
        // texture is loaded.
        if (dialog.nFaceType == 2 && nVisualID != 0)
        {
            imgFace.gameObject.SetActive(false);

            bool isLook = (dialog.nArrow == 1);
            Vector3 vecScale = Vector3.zero;
            Vector3 vecPos = Vector3.zero;

            if (dialog.nScale != 0)
            {
                // Scale is stored in thousandths, e.g. 1500 gives 1.5; 0 leaves Vector3.zero.
                float fScale = dialog.nScale * 0.001f;
                vecScale = new Vector3(fScale, fScale, fScale);
            }

            // 主角摆POS的话以表格的数据为准
            if (dialog.nFaceID == 0)
            {
                CRoleDialogVisualPosUnitConfig rolePosConfig = CConfig.RoleDialogVisualPos.GetRoleVisualPos(nVisualID, dialog.nArrow);
                if(rolePosConfig != null)
                {
                    vecPos = new Vector3(rolePosConfig.nPosX * 0.001f, rolePosConfig.nPosY * 0.001f, rolePosConfig.nPosZ * 0.001f); // 调对话时候乘过0.001
                }
            }
            else
            {
                // When all three offsets are 0, vecPos stays Vector3.zero.
                if (dialog.nPosX != 0 || dialog.nPosY != 0 || dialog.nPosZ != 0)
                {
                    vecPos = new Vector3(dialog.nPosX * 0.001f, dialog.nPosY * 0.001f, dialog.nPosZ * 0.001f); // 调对话时候乘过0.001
                }
            }

            // The avatar follows its target only in display model 0.
            bool isFollowTarget = CGlobalData.nTalkDialogPanelDisplayModel == 0;
            EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarTopDialogue", nVisualID, isLook, vecScale, vecPos, isFollowTarget);
        }
        else
        {
            imgFace.gameObject.SetActive(true);
            CResManager.singleton.LoadNPCFaceUIRes(imgFace, nFaceID);
        }

        ShowDramaDialogPanel(dialog.nArrow);
        PlayDramaDialogVoice(dialog.strVioce);
    }
    
    private void ShowDramaDialogPanel(int nArrow)
    {
        if(m_isFirstShow)
        {
            m_isFirstShow = false;
            // The background starts from its hidden offset and slides up to zero in 0.15 s.
            m_goBGCenter.transform.localPosition = vPosCenterInit;
            m_goBGCenter.SetActive(true);
            TweenPosition.Begin(m_goBGCenter, 0.15f, Vector3.zero);
        }
        
        if (nArrow == 1)
        {
            // Each line resets its box below and slides it up, hiding the text until the side's
            // reveal timer ends in Update.
            m_goTalkLeft.transform.localPosition = vPosTalkInit;
            m_goTalkLeft.SetActive(true);
            TweenPosition.Begin(m_goTalkLeft, 0.15f, vPosTalkEnd);
            timerTaskLeft.Startup(CStageDefine.DEFAULT_TASK_TIME);
            m_labelLeftDesc.gameObject.SetActive(false);
        }
        else
        {
            m_goTalkRight.transform.localPosition = vPosTalkInit;
            m_goTalkRight.SetActive(true);
            TweenPosition.Begin(m_goTalkRight, 0.15f, vPosTalkEnd);
            timerTaskRight.Startup(CStageDefine.DEFAULT_TASK_TIME);
            m_labelRightDesc.gameObject.SetActive(false);
        }
    }

    private void PlayDramaDialogVoice(string voiceName)
    {
        if (!string.IsNullOrEmpty(voiceName))
        {
            CSoundManager.singleton.PlayStaticEffect(voiceName);
        }
    }

    private void OnShowDoneLeft()
    {
        m_labelLeftName.gameObject.SetActive(true);
        m_labelLeftDesc.gameObject.SetActive(true);
    }
    private void OnShowDoneRight()
    {
        m_labelRightName.gameObject.SetActive(true);
        m_labelRightDesc.gameObject.SetActive(true);
    }
    
    void HiddenDramaDialogPanel(string strFun, bool isHiddenBackground = false)
    {
        // Both boxes slide down in 0.1 s, and the named call runs at 0.15 s, after that tween.
        bHiddenPaneling = true;
        if (isHiddenBackground)
        {
            TweenPosition.Begin(m_goBGCenter, 0.1f, vPosCenterInit);
        }
        TweenPosition.Begin(m_goTalkLeft, 0.1f, vPosTalkInit);
        TweenPosition.Begin(m_goTalkRight, 0.1f, vPosTalkInit);
        if (!string.IsNullOrEmpty(strFun))
		{
			strTimerFunc = strFun;
            timerFunc.Startup(0.15f);
            // Input unlocks at 0.3 s, after the named call has shown the next line.
            timerStopHiddenPanel.Startup(0.3f);
        }
        else
        {
            // Without a follow-up call, nothing would clear the flag later, so it is cleared at
            // once.
            bHiddenPaneling = false;
        }
    }

    private void Update()
    {
        if (timerStopHiddenPanel.TimeOver())
        {
            StopHiddenPanel();
        }

        if (timerFunc.TimeOver() && !string.IsNullOrEmpty(strTimerFunc))
        {
            // Resolved by name on this GameObject, so renaming CheckNextDisplay or DestroyPanel
            // breaks the flow silently.
            SendMessage(strTimerFunc);
        }

        if (timerTaskLeft.TimeOver())
        {
            OnShowDoneLeft();
        }
        if (timerTaskRight.TimeOver())
        {
            OnShowDoneRight();
        }

        // Auto-advance uses the click path, so it obeys the same gates and bounds.
        if (!bHiddenPaneling && !timerTaskLeft.IsActive() && !timerTaskRight.IsActive() && timerAutoNext.TimeOver())
        {
            OnClickMaskEvent(null);
        }
    }

    void StopHiddenPanel()
    {
        bHiddenPaneling = false;
    }

    void DestroyPanel()
    {
        ClearAutoNextTimer();
        // In display model 0 the stage is told the action is done, and in a fight scene the timing
        // paused on open is restarted; other models invoke the registered return callback.
        CUIManager.singleton.DestroyUI(gameObject, false);

        if (CGlobalData.nTalkDialogPanelDisplayModel == 0)
        {
            if (CGlobalData.bFightOperaDramaDialog)
            {
                if (Singleton<CSceneManager>.singleton.IsInFightScene())
                {
                    CFightStage.singleton.ActionDone();
                    CFightStage.singleton.SetTimingFightTime(true);
                }
                else if (Singleton<CSceneManager>.singleton.IsInSocialScene())
                {
                    CSocialStage.singleton.ActionDone();
                }
            }
            else
            {
                if (Singleton<CSceneManager>.singleton.IsInFightScene())
                {
                    CFightStage.singleton.ActionDone();
                    CFightStage.singleton.SetTimingFightTime(true);
                }
                else if (Singleton<CSceneManager>.singleton.IsInSocialScene())
                {
                    CSocialStage.singleton.ActionDone();
                }
            }
        }
        else
        {
            if (CGlobalData.eventHandlerTalkPanelReturn != null)
            {
	            CGlobalData.eventHandlerTalkPanelReturn.Invoke();
            }
        }
    }

    void StartAutoNextTimer(int nDialogTime)
    {
        // Started by name so ClearAutoNextTimer can stop it by the same name before it arms the
        // timer.
        StartCoroutine("SetTimerCourtine", nDialogTime);
    }

    void ClearAutoNextTimer()
    {
        StopCoroutine("SetTimerCourtine");
        timerAutoNext.Clear();
    }

    IEnumerator SetTimerCourtine(int nDialogTime)
    {
        yield return new WaitForSeconds(0.1f);
        // E.g. nDialogTime 3000 arms 3 s, so auto-next fires about 3.1 s after the line starts.
        timerAutoNext.Startup(nDialogTime * 0.001f);
    }
}
