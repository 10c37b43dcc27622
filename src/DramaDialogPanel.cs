/*
 * Plays a sequence of dialogue lines from one config group, one line at a time, each in a left or
 * right speaker box with a portrait or a 3D avatar and an optional voice clip. The LoadUIComplete
 * event fills dataList, and Start shows the first line through CheckNextDisplay. A mask click or
 * the auto-advance timer moves nowIndex on and calls HiddenDramaDialogPanel, which slides the
 * boxes out and names the next method for Update to run through SendMessage. Timers polled in
 * Update drive every delayed step. Once the list is used up, DestroyPanel releases the UI and
 * tells the current fight or social stage the action is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DramaDialogPanel : MonoBehaviour 
{	
	private GameObject m_goMask;

	private GameObject m_goBGCenter;
	private GameObject m_goTalkLeft;
	private GameObject m_goTalkRight;

	private UITexture m_imgFaceLeft;
	private UILabel m_labelLeftName;
	private UILabel m_labelLeftDesc;
	
	private UITexture m_imgFaceRight;
	private UILabel m_labelRightName;
	private UILabel m_labelRightDesc;

	/// <summary>
	/// Off-screen start and resting end positions for the slide-in tweens. The background and both
	/// speaker boxes start 200 units below rest. The portrait textures start 600 units to the left
	/// or right and end at (10,10,0).
	/// </summary>
	private readonly Vector3 vPosCenterInit = new Vector3(0, -200, 0);
	private readonly Vector3 vPosTalkInit = new Vector3(0, -200, 0);
	private readonly Vector3 vPosTalkEnd = Vector3.zero;
	private readonly Vector3 vPosTextureRoleLeftInit = new Vector3(-600,10,0);
	private readonly Vector3 vPosTextureRoleRightInit = new Vector3(600,10,0);
	private readonly Vector3 vPosTextureRoleEnd = new Vector3(10,10,0);

	/// <summary>
	/// Index into dataList of the line now shown. OnClickMaskEvent advances it, and
	/// CheckNextDisplay closes the panel once it reaches dataList.Count.
	/// </summary>
	private int nowIndex = 0;
	private List<CDialogueUnitConfig> dataList = new List<CDialogueUnitConfig>();
	/// <summary>
	/// Makes the background slide in only with the first line; later lines animate just the speaker
	/// box.
	/// </summary>
	private bool m_isFirstShow = true;

	/// <summary>
	/// timerStopHiddenPanel ends the hide phase after 0.3 s. timerFunc fires after 0.15 s to run
	/// the method named in strTimerFunc. Update polls both.
	/// </summary>
	private CTimer timerStopHiddenPanel = new CTimer();
	private CTimer timerFunc = new CTimer();
	private string strTimerFunc = string.Empty;
	
	/// <summary>
	/// Reveal timers, one per side. While either runs, clicks and auto-advance are ignored; when it
	/// ends, Update shows that side's name and text labels.
	/// </summary>
	private CTimer timerTaskLeft = new CTimer();
	private CTimer timerTaskRight = new CTimer();

	/// <summary>
	/// True while the speaker boxes slide out between lines. It blocks clicks and auto-advance
	/// until StopHiddenPanel clears it.
	/// </summary>
	private bool bHiddenPaneling = false;
	
	/// <summary>
	/// Counts down the current line's display time; when it ends, Update advances as if the mask
	/// had been clicked.
	/// </summary>
	private CTimer timerAutoNext = new CTimer();

	private void Awake() 
	{
		#region 界面按钮
		m_goMask = transform.FindChild("sprMask").gameObject;

		UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
		
		m_goBGCenter = transform.FindChild("BigBackground/AnchorBottom/GameObject").gameObject;
		m_goTalkLeft = m_goBGCenter.transform.FindChild("TalkInfoLeft").gameObject;
		m_goTalkRight = m_goBGCenter.transform.FindChild("TalkInfoRight").gameObject;

		//左边
		m_imgFaceLeft = m_goTalkLeft.transform.FindChild("npcFace/Texture").GetComponent<UITexture>();
		m_labelLeftName = m_goTalkLeft.transform.FindChild("txtName").GetComponent<UILabel>();
		m_labelLeftDesc = m_goTalkLeft.transform.FindChild("txtTalkInfo").GetComponent<UILabel>();

		//右边
		m_imgFaceRight = m_goTalkRight.transform.FindChild("npcFace/Texture").GetComponent<UITexture>();
		m_labelRightName = m_goTalkRight.transform.FindChild("txtName").GetComponent<UILabel>();
		m_labelRightDesc = m_goTalkRight.transform.FindChild("txtTalkInfo").GetComponent<UILabel>();

		// Parks the background and both boxes at their off-screen start, so the first
		// ShowDramaDialogPanel tween slides them in from below.
		m_goBGCenter.transform.localPosition = vPosCenterInit;
		m_goTalkLeft.transform.localPosition = vPosTalkInit;
		m_goTalkRight.transform.localPosition = vPosTalkInit;

		#endregion

		#region 注册事件
		EventDispatcher.GameWorld.Regist("LoadUIComplete",OnLoadUICompleteEvent);
		#endregion
	}
	
	void OnDestroy()
	{
		// Removes any 3D avatar shown by CheckNextDisplay so it does not outlive the panel.
		EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarTopDialogue");

		#region 注销事件
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete",OnLoadUICompleteEvent);
		#endregion
	}
	
	#region 事件
	private void OnClickMaskEvent(GameObject go)
	{
		// Clicks are dropped while a transition or a text reveal is running, so one click cannot
		// skip a line mid-animation.
		if (bHiddenPaneling)
		{
			return;
		}
		if (timerTaskLeft.IsActive() || timerTaskRight.IsActive())
		{
			return;
		}
		// The index is advanced even past the last line, and CheckNextDisplay then finds it out of
		// range and closes the panel. Example: with 3 lines and nowIndex 2, it becomes 3, and the
		// next display destroys the panel.
		if ( dataList.Count > 0 && nowIndex < dataList.Count )
		{
			++ nowIndex;
			
			HiddenDramaDialogPanel("CheckNextDisplay");
		}
		else
		{
			// Reached when the list is empty or the index is already past its end. The background
			// slides out too, and DestroyPanel runs after the hide delay.
			HiddenDramaDialogPanel("DestroyPanel", true);
			HiddenBackground();
		}
	}
	#endregion
	
	// Use this for initialization
	void Start () 
	{
		//初始化变量
		bHiddenPaneling = false;
		timerStopHiddenPanel.Clear();
		timerFunc.Clear();

		// dataList is expected to have been filled by OnLoadUICompleteEvent; with nothing to show,
		// the panel removes itself at once.
		if ( dataList.Count > 0 )
		{
			ShowBackground();
			CheckNextDisplay();
		}
		else
		{
			DestroyPanel();
		}
	}
	
	#region Event 加载完成处理界面
	private object OnLoadUICompleteEvent(params object[] objs)
	{
		int nFormID = EventDispatcher.GetParamValue<int>(0, objs);
		if (nFormID == CUIIDDefine.UI_DRAMA_DIALOG_PANEL_ID)
		{
			// A zero group ID leaves the previous list and index as they were.
			if (CGlobalData.nDialogueIDDramaDialog != 0)
			{
				nowIndex = 0;
				dataList = CConfig.Dialogue.GetDialogueListByGroupID(CGlobalData.nDialogueIDDramaDialog);
			}

			if (Singleton<CSceneManager>.singleton.IsInFightScene())
			{
				// This pauses fight timing while the dialogue is open. DestroyPanel resumes it
				// when the panel closes in a fight scene.
				CFightStage.singleton.SetTimingFightTime(false);
			}
		}
		return null;
	}
	#endregion
	
	//下一句
	private void CheckNextDisplay()
	{
		// Cancels any pending auto-advance from the previous line before this line schedules its
		// own.
		ClearAutoNextTimer();

		EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarTopDialogue");

		if ( dataList.Count <= 0 )
		{
			HiddenDramaDialogPanel("DestroyPanel", true);
			HiddenBackground();
			return;
		}
		
		// An out-of-range index, including the one just past the last line, ends the dialogue the
		// same way as an empty list.
		if ( nowIndex < 0 || nowIndex >= dataList.Count )
		{
			HiddenDramaDialogPanel("DestroyPanel", true);
			HiddenBackground();
			return;
		}
		
		CDialogueUnitConfig dialogueUnitData = dataList[nowIndex];
		if ( dialogueUnitData == null )
		{
			HiddenDramaDialogPanel("DestroyPanel", true);
			HiddenBackground();
			return;
		}

		// nDialogTime is in milliseconds and is converted in SetTimerCourtine.
		StartAutoNextTimer( dialogueUnitData.nDialogTime );
		
		UITexture imgFace = null;
		UILabel label_name = null;
		UILabel label_desc = null;
		// nArrow 1 puts the speaker on the left; any other value uses the right side.
		if ( dialogueUnitData.nArrow == 1 )
		{
			m_goTalkLeft.SetActive(true);
			m_goTalkRight.SetActive(false);
			
			imgFace = m_imgFaceLeft;
			label_name = m_labelLeftName;
			label_desc = m_labelLeftDesc;
		}
		else
		{
			m_goTalkLeft.SetActive(false);
			m_goTalkRight.SetActive(true);
			
			imgFace = m_imgFaceRight;
			label_name = m_labelRightName;
			label_desc = m_labelRightDesc;
		}

		string strRoleName = string.Empty;
		int nFaceID = 0;
		int nVisualID = 0;
		// nFaceID 0 means the player. Values 1 to 3 mean the matching controlled fight role, with
		// the player as fallback when that role is absent. Any other value is a config character:
		// its name comes from the line, and its face and visual IDs both equal nFaceID.
		switch( dialogueUnitData.nFaceID )
		{
		case 0:	// 玩家
			strRoleName = CData.playerInfo.strPlayerName;
			nFaceID = CData.playerInfo.nFace;
			nVisualID = 0;
			break;
		case 1:	// 第一出战角色
			if ( CFightRole.controlRole1 != null )
			{
				strRoleName = CFightRole.controlRole1.roleName;
				nFaceID = CFightRole.controlRole1.lookface;
				nVisualID = CFightRole.controlRole1.roleVisualID;
			}
			else
			{
				strRoleName = CData.playerInfo.strPlayerName;
				nFaceID = CData.playerInfo.nFace;
				nVisualID = 0;
			}
			break;
		case 2:	// 第二出战角色
			if ( CFightRole.controlRole2 != null )
			{
				strRoleName = CFightRole.controlRole2.roleName;
				nFaceID = CFightRole.controlRole2.lookface;
				nVisualID = CFightRole.controlRole2.roleVisualID;
			}
			else
			{
				strRoleName = CData.playerInfo.strPlayerName;
				nFaceID = CData.playerInfo.nFace;
				nVisualID = 0;
			}
			break;
		case 3:	// 第三出战角色
			if ( CFightRole.controlRole3 != null )
			{
				strRoleName = CFightRole.controlRole3.roleName;
				nFaceID = CFightRole.controlRole3.lookface;
				nVisualID = CFightRole.controlRole3.roleVisualID;
			}
			else
			{
				strRoleName = CData.playerInfo.strPlayerName;
				nFaceID = CData.playerInfo.nFace;
				nVisualID = 0;
			}
			break;
		default:
			strRoleName = dialogueUnitData.strName;
			nFaceID = dialogueUnitData.nFaceID;
			nVisualID = dialogueUnitData.nFaceID;
			break;
		}

		label_name.text = strRoleName;
		label_desc.text = dialogueUnitData.strInfo;

		//nFaceType = 2,该对话显示的是3D角色, 否则显示头像
		if (dialogueUnitData.nFaceType == 2 && nVisualID != 0)
		{
			imgFace.gameObject.SetActive(false);

			bool bLeftSide = ( dialogueUnitData.nArrow == 1 );
			Vector3 vScale = Vector3.zero;
			Vector3 vPos = Vector3.zero;

			// nScale and the nPos values are in thousandths: nScale 1500 gives a uniform scale of
			// 1.5, and nPosY 250 gives 0.25. Values left at zero are sent as Vector3.zero.
			if (dialogueUnitData.nScale != 0)
			{
				float scale = dialogueUnitData.nScale * 0.001f;
				vScale = new Vector3(scale,scale,scale);
			}

			if (dialogueUnitData.nPosX != 0 || dialogueUnitData.nPosY != 0 || dialogueUnitData.nPosZ != 0)
			{
				vPos = new Vector3(dialogueUnitData.nPosX * 0.001f,dialogueUnitData.nPosY * 0.001f,dialogueUnitData.nPosZ * 0.001f);
			}

			// The listener receives the visual ID, the side flag, the scale and the position, in
			// this order.
			EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarTopDialogue", nVisualID, bLeftSide, vScale , vPos);
		}
		else
		{
			imgFace.gameObject.SetActive(true);

			CResManager.singleton.LoadNPCFaceUIRes(imgFace, nFaceID);
		}

		ShowDramaDialogPanel( dialogueUnitData.nArrow );

		PlayDramaDialogVoice( dialogueUnitData.strVioce );
	}
	
	private void ShowBackground()
	{
	}
	
	private void HiddenBackground()
	{
	}
	
	private void ShowDramaDialogPanel(int nArrow)
	{
		if (m_isFirstShow)
		{
			m_isFirstShow = false;
			
			m_goBGCenter.transform.localPosition = vPosCenterInit;
			m_goBGCenter.SetActive(true);
			TweenPosition.Begin(m_goBGCenter, 0.15f, Vector3.zero);
		}

		if ( nArrow == 1 )
		{
			m_goTalkLeft.transform.localPosition = vPosTalkInit ;
			m_goTalkLeft.SetActive( true );
			TweenPosition.Begin(m_goTalkLeft, 0.15f, vPosTalkEnd);

			// The portrait tween is reused across lines. ResetToBeginning restarts it from the
			// off-screen side, so every line replays the slide 0.1 s after the box starts moving.
			m_imgFaceLeft.transform.localPosition = vPosTextureRoleLeftInit;
			TweenPosition tweenTextureLeft = m_imgFaceLeft.gameObject.GetComponent<TweenPosition>();
			if ( tweenTextureLeft == null )
			{
				tweenTextureLeft = m_imgFaceLeft.gameObject.AddComponent<TweenPosition>();
			}
			tweenTextureLeft.from = vPosTextureRoleLeftInit;
			tweenTextureLeft.to= vPosTextureRoleEnd;
			tweenTextureLeft.duration = 0.15f;
			tweenTextureLeft.delay = 0.1f;
			tweenTextureLeft.ResetToBeginning();
			tweenTextureLeft.PlayForward();
			// Name and text stay hidden until this reveal timer ends and Update calls
			// OnShowDoneLeft.
			timerTaskLeft.Startup( CStageDefine.DEFAULT_TASK_TIME );

			m_labelLeftName.gameObject.SetActive( false );
			m_labelLeftDesc.gameObject.SetActive( false );
		}
		else
		{
			m_goTalkRight.transform.localPosition = vPosTalkInit ;
			m_goTalkRight.SetActive( true );
			TweenPosition.Begin(m_goTalkRight, 0.15f, vPosTalkEnd);

			m_imgFaceRight.transform.localPosition = vPosTextureRoleRightInit;
			TweenPosition tweenTextureRight = m_imgFaceRight.gameObject.GetComponent<TweenPosition>();
			if ( tweenTextureRight == null )
			{
				tweenTextureRight = m_imgFaceRight.gameObject.AddComponent<TweenPosition>();
			}
			tweenTextureRight.from = vPosTextureRoleRightInit;
			tweenTextureRight.to = vPosTextureRoleEnd;
			tweenTextureRight.duration = 0.15f;
			tweenTextureRight.delay = 0.1f;
			tweenTextureRight.ResetToBeginning();
			tweenTextureRight.PlayForward();
			timerTaskRight.Startup( CStageDefine.DEFAULT_TASK_TIME );

			m_labelRightName.gameObject.SetActive( false );
			m_labelRightDesc.gameObject.SetActive( false );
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
		m_labelLeftName.gameObject.SetActive( true );
		m_labelLeftDesc.gameObject.SetActive( true );
	}
	
	private void OnShowDoneRight()
	{
		m_labelRightName.gameObject.SetActive( true );
		m_labelRightDesc.gameObject.SetActive( true );
	}
	
	private void HiddenDramaDialogPanel(string strFun, bool isHiddenBackground = false)
	{
		// Set before the tweens start, so clicks and auto-advance pause during the slide-out.
		bHiddenPaneling = true;
		
		if (isHiddenBackground)
		{
			TweenPosition.Begin(m_goBGCenter, 0.1f, vPosCenterInit );
		}
		// Both boxes slide out whichever side is active; the background slides out only when the
		// whole dialogue is ending.
		TweenPosition.Begin(m_goTalkLeft, 0.1f, vPosTalkInit );
		TweenPosition.Begin(m_goTalkRight, 0.1f, vPosTalkInit );
		
		// strFun must be the exact name of a method on this component, because Update calls it
		// through SendMessage; renaming CheckNextDisplay or DestroyPanel breaks these calls. The
		// method runs at 0.15 s, after the 0.1 s slide-out, and input is unblocked at 0.3 s.
		if (!string.IsNullOrEmpty(strFun))
		{
			strTimerFunc = strFun;
			timerFunc.Startup( 0.15f );

			timerStopHiddenPanel.Startup( 0.3f );
		}
		else
		{
			bHiddenPaneling = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( timerStopHiddenPanel.TimeOver() )
		{
			StopHiddenPanel();
		}
		
		if ( timerFunc.TimeOver() && !string.IsNullOrEmpty(strTimerFunc) )
		{
			// SendMessage looks the method up by name on this GameObject's components, which is
			// how private methods such as CheckNextDisplay are reached.
			SendMessage(strTimerFunc);
		}
		
		if ( timerTaskLeft.TimeOver() )
		{
			OnShowDoneLeft();
		}
		
		if ( timerTaskRight.TimeOver() )
		{
			OnShowDoneRight();
		}

		// Auto-advance waits for both the hide phase and the text reveal to finish, then takes the
		// same path as a mask click.
		if ( !bHiddenPaneling )
		{
			if ( !timerTaskLeft.IsActive() && !timerTaskRight.IsActive() )
			{
				if ( timerAutoNext.TimeOver() )
				{
					OnClickMaskEvent(null);
				}
			}
		}
	}
	
	//恢复显示
	private void StopHiddenPanel()
	{
		bHiddenPaneling = false;
	}
	
	//清空对话页面并且销毁
	private void DestroyPanel()
	{
		ClearAutoNextTimer();

		// The stage is told the dialogue step is done after the UI is released. In a fight scene,
		// fight timing, which OnLoadUICompleteEvent paused, is resumed here.
		CUIManager.singleton.DestroyUI( gameObject, false );

		if ( CGlobalData.bFightOperaDramaDialog )
		{
			if ( Singleton<CSceneManager>.singleton.IsInFightScene() )
			{
				CFightStage.singleton.ActionDone();
				CFightStage.singleton.SetTimingFightTime(true);
			}
			else if ( Singleton<CSceneManager>.singleton.IsInSocialScene() )
			{
				CSocialStage.singleton.ActionDone();
			}
		}
		else
		{
			if ( Singleton<CSceneManager>.singleton.IsInFightScene() )
			{
				CFightStage.singleton.ActionDone();
				CFightStage.singleton.SetTimingFightTime(true);
			}
			else if ( Singleton<CSceneManager>.singleton.IsInSocialScene() )
			{
				CSocialStage.singleton.ActionDone();
			}
		}
	}

	private void StartAutoNextTimer(int nDialogTime)
	{
		// Started by name so that ClearAutoNextTimer can stop a pending start with StopCoroutine
		// using the same name.
		base.StartCoroutine("SetTimerCourtine", nDialogTime);
	}

	private void ClearAutoNextTimer()
	{
		base.StopCoroutine("SetTimerCourtine");
		timerAutoNext.Clear();
	}

	private IEnumerator SetTimerCourtine(int nDialogTime)
	{
		// The auto-advance countdown starts 0.1 s after the line is shown. For example,
		// nDialogTime 3000 adds 3 s, about 3.1 s in all.
		yield return new WaitForSeconds(0.1f);
		
		timerAutoNext.Startup( nDialogTime * 0.001f );
	}
}
