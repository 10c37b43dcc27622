/*
 * Runs the chat window. Awake looks up the tab buttons, message lists, picker panels, inputs and
 * send, face and lock buttons under "Anchor-Left/GameObject", wires their clicks and registers
 * game-world events, and OnDestroy unregisters the same events. The current page (nStateCur,
 * mirrored into CGlobalData.nStateCur) decides three things: whether the normal or the person list
 * is shown, whether the input area is hidden, and which channel a send goes to. Picked items
 * appear in the input as bracketed names, and their encoded tokens are kept in two parallel lists
 * that replace those names just before sending. Update sets the world-chat cooldown label and
 * greys or enables the send button every frame from CGlobalData.fLastTalkTime.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ChatPanel : MonoBehaviour
{
	//内部类型定义
	public enum CHAT_PAGE_TYPE
	{
		/// <summary>
		/// ChangeItemListSelect compares each page's numeric value with the btnList index. This
		/// order must therefore match the buttons filled in Awake: 0 all, 1 system, 2 world, 3
		/// crop, 4 person.
		/// </summary>
		CHAT_PAGE_TYPE_ALL = 0,				//综合
		CHAT_PAGE_TYPE_SYSTEM,				//系统
		CHAT_PAGE_TYPE_WORLD,				//世界
		CHAT_PAGE_TYPE_CORPS,				//军团
		CHAT_PAGE_TYPE_PERSON,				//私聊
		CHAT_PAGE_TYPE_AMOUNT,	
	}

	//控件变量
	private GameObject goBGMask = null;
	/// <summary>
	/// Root under which Awake looks up every child control and sub-panel by fixed path.
	/// </summary>
	private GameObject objContent = null;

	//按钮
	private UIButton[] btnList = new UIButton[5];

	/// <summary>
	/// Holds 0 (the all page) until OnLoadUIComplete or a tab click passes a page to
	/// ChangeItemListSelect.
	/// </summary>
	private ChatPanel.CHAT_PAGE_TYPE nStateCur;

	//子面板
	private ChatPanelSubNormal uiSubNormal = null;
	private ChatPanelSubPerson uiSubPerson = null;
	private ChatPanelSubFace uiSubFace = null;
	private ChatPanelSubAttach uiSubAttach = null;
	private ChatPanelSubItem uiSubItem = null;
	private ChatMainHudShowSetPanel uiSubSetPanel = null;

	//输入框
	private UIInput uiInputSend = null;
	private UIInput uiInputPerson = null;

	private UILabel lblSend = null;

    //头像间隔行数
    private const int DIFF_PERSON_FACE = 50;

	//锁定按钮位置
	private UIButton btnLock = null;
    private UISprite sprLock = null;
	private Transform tranLockPoint;
	/// <summary>
	/// Starting local position of the lock knob. UpdateLock either restores it or mirrors its x.
	/// </summary>
	private Vector3 vPosLockPoint = Vector3.zero;
	/// <summary>
	/// Face panel position taken before it is first hidden. ChangeItemListSelect puts it back
	/// whenever a non-person page is chosen.
	/// </summary>
	private Vector3 vPosFaceInit = Vector3.zero;


    //按钮
    private ExButton btnSend = null;
    private ExButton btnFace = null;
    private ExButton btnSpeech = null;

	
    //禁言
    private GameObject goShupUp = null;
    private ExButton btnSet = null;

	/// <summary>
	/// Set to false on every page change and pushed to both message lists by UpdateLock.
	/// </summary>
	private bool bLock;
	/// <summary>
	/// Token and bracketed name of the most recently picked item. CheckItemName tests only this
	/// last name.
	/// </summary>
	private string strItemInfo = string.Empty;
	private string strItemName = string.Empty;

	/// <summary>
	/// Parallel lists: entry i of lstItemInfo is the token that replaces entry i of lstItemName.
	/// Both are appended together in OnChatSelectItem and cleared together after a send.
	/// </summary>
	private List<string> lstItemInfo = new List<string>();
	private List<string> lstItemName = new List<string>();

	//初始化
	private void Awake()
	{ 
		goBGMask = transform.FindChild("sprMask").gameObject;
		objContent = transform.FindChild("Anchor-Left/GameObject").gameObject;
		
		// A click on the mask outside the chat content closes the panel.
		UIEventListener.Get(goBGMask).onClick = OnClickMaskEvent;
		
		//按钮
		btnList [0] = objContent.transform.FindChild ("all").GetComponent<UIButton> ();
		btnList[0].onClick.Add (new EventDelegate (OnBtnAllClick));
		// Each slot index equals the CHAT_PAGE_TYPE value its handler passes on.
		// ChangeItemListSelect relies on this to highlight the right tab.
		btnList[1] = objContent.transform.FindChild ("system").GetComponent<UIButton> ();
		btnList[1].onClick.Add (new EventDelegate (OnBtnSystemClick));
		btnList[2] = objContent.transform.FindChild ("world").GetComponent<UIButton> ();
		btnList[2].onClick.Add (new EventDelegate (OnBtnWorldClick));
		btnList[3] = objContent.transform.FindChild ("crop").GetComponent<UIButton> ();
		btnList[3].onClick.Add (new EventDelegate (OnBtnCorpsClick));
		btnList[4] = objContent.transform.FindChild ("person").GetComponent<UIButton> ();
		btnList[4].onClick.Add (new EventDelegate (OnBtnPersonClick));

		//去掉相关按钮贴图
		for (int i = 0; i < btnList.Length; i++)
		{
			// With hover, pressed and disabled sprites cleared, only normalSprite changes the
			// look. ChangeItemListSelect switches it between "fy2" for the selected tab and "fy3"
			// for the others.
			btnList[i].hoverSprite = string.Empty;
			btnList[i].pressedSprite = string.Empty;
			btnList[i].disabledSprite = string.Empty;
		}
		
		//子界面
		uiSubNormal = objContent.transform.FindChild("ChatListNormal").GetComponent<ChatPanelSubNormal>();
		uiSubPerson = objContent.transform.FindChild("ChatListPerson").GetComponent<ChatPanelSubPerson>();
		uiSubFace = objContent.transform.FindChild("FacePanel").GetComponent<ChatPanelSubFace>();
		uiSubAttach = objContent.transform.FindChild("AttachPanel").GetComponent<ChatPanelSubAttach>();
		// The attach panel is given the face and item panel objects.
		uiSubAttach.goFacePanel = uiSubFace.gameObject;

		uiSubItem = objContent.transform.FindChild("ItemPanel").GetComponent<ChatPanelSubItem>();
		uiSubAttach.goItemPanel = uiSubItem.gameObject;

		uiSubSetPanel = objContent.transform.FindChild("SetPanel").GetComponent<ChatMainHudShowSetPanel>();
		// The settings panel stays hidden until OnBtnSetClick shows it.
		Utils.SetActiveSafety(uiSubSetPanel.gameObject, false);

		//输入框
		uiInputSend = objContent.transform.FindChild("Input").GetComponent<UIInput>();
		uiInputPerson = objContent.transform.FindChild("ChatListPerson/PersionInfo/Input").GetComponent<UIInput>();

		vPosFaceInit = uiSubFace.transform.localPosition;
		uiSubFace.gameObject.SetActive(false);
		uiSubAttach.gameObject.SetActive(false);
		uiSubItem.gameObject.SetActive(false);
		
		//发送按钮
		lblSend = objContent.transform.FindChild("send/Label").GetComponent<UILabel>();
		btnSend = objContent.transform.FindChild("send").GetComponent<ExButton>();
		btnSend.onClick.Add (new EventDelegate (OnBtnSendClick));
		
		//隐藏按钮
		ExButton btnHide = objContent.transform.FindChild("HidePanel/hide").GetComponent<ExButton>();
		btnHide.onClick.Add (new EventDelegate (OnBtnHideClick));

        //切换列表
		btnFace = objContent.transform.FindChild("face").GetComponent<ExButton>();
		btnFace.onClick.Add (new EventDelegate (OnBtnFaceClick));
		btnSpeech = objContent.transform.FindChild("speech").GetComponent<ExButton>();
		btnSpeech.onClick.Add (new EventDelegate (OnBtnSpeechClick));
        // Speak never turns the speech button back on, and clicking it only shows a tip.
        btnSpeech.gameObject.SetActive(false);
        
        //禁言状态
		goShupUp = objContent.transform.FindChild("ShutUp").gameObject;
        goShupUp.SetActive(false);

		btnSet = goShupUp.transform.FindChild("btnSet").GetComponent<ExButton>();
		btnSet.onClick.Add (new EventDelegate (OnBtnSetClick));

		//锁定按钮
		btnLock = objContent.transform.FindChild("lock").GetComponent<UIButton>();
		sprLock = objContent.transform.FindChild("lock").GetComponent<UISprite>();
		btnLock.onClick.Add (new EventDelegate (OnBtnLockClick));
		tranLockPoint = btnLock.transform.FindChild("Point").transform;
		vPosLockPoint = tranLockPoint.localPosition;

		// Each event registered from here down is unregistered in OnDestroy with the same handler.
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
		EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);

		EventDispatcher.GameWorld.Regist("chatBroadcast", OnChatBroadcast); 
		EventDispatcher.GameWorld.Regist("strChatPanelUpdateUI", OnChatUpdateUI);
		EventDispatcher.GameWorld.Regist("actChatUserNotExist", OnChatUserNotExist);
		
		EventDispatcher.GameWorld.Regist("strChatPanelSelectFace", OnChatSelectFace);
		EventDispatcher.GameWorld.Regist("strChatPanelSelectItem", OnChatSelectItem);

		EventDispatcher.GameWorld.Regist("strChatPanelPersonTalk", OnChatPersonTalk);

		EventDispatcher.GameWorld.Regist("strChatPanelPageLock", OnChatPageLock);
		EventDispatcher.GameWorld.Regist("strChatPanelPageUnlock", OnChatPageUnlock);

		// A static event, so it is removed in OnDestroy to stop calls into a destroyed panel.
		RichTextProcessing.EventOnClickHyperlinks += OnChatLinkClick;
	}

	private void OnDestroy()
	{
		RichTextProcessing.EventOnClickHyperlinks -= OnChatLinkClick;
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
		EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
		
		EventDispatcher.GameWorld.UnRegist("chatBroadcast", OnChatBroadcast);
		EventDispatcher.GameWorld.UnRegist("strChatPanelUpdateUI", OnChatUpdateUI);
		EventDispatcher.GameWorld.UnRegist("actChatUserNotExist", OnChatUserNotExist);
		
		EventDispatcher.GameWorld.UnRegist("strChatPanelSelectFace", OnChatSelectFace);
		EventDispatcher.GameWorld.UnRegist("strChatPanelSelectItem", OnChatSelectItem);

		EventDispatcher.GameWorld.UnRegist("strChatPanelPersonTalk", OnChatPersonTalk);

		EventDispatcher.GameWorld.UnRegist("strChatPanelPageLock", OnChatPageLock);
		EventDispatcher.GameWorld.UnRegist("strChatPanelPageUnlock", OnChatPageUnlock);
	}

	/// <summary>
	/// Reacts to a clicked hyperlink in chat text by its type, with strData carrying a numeric id.
	/// Convert.ToInt32 and ToInt64 throw on text that is not a number.
	/// </summary>
	public void OnChatLinkClick (RichTextProcessing.HyperlinksType nType,string strData)
	{
		//组队信息
		if (nType == RichTextProcessing.HyperlinksType.team) 
		{
			// Team joins are checked in order: in the world scene, function open, not already in a
			// team, and a nonzero id. The first failure shows its tip and stops.
			if(!Singleton<CSceneManager>.singleton.IsInWorldScene())
			{
				//"不在世界场景中不能加入队伍"
				CUIPanelContral.ShowTipByKey("team_boss_jump_from_world_scence");
				return;
			}

			if(!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_SOUL_DUPLICATE))
			{
				//"功能未开启"
				CUIPanelContral.ShowTipByKey("fun_open_tips_normal");
				return;
			}

			int myTeamID = CData.duplicate.GetTeamBossMyTeamID();
			if(myTeamID != 0)
			{
				//"已经有队伍不能加入"
				CUIPanelContral.ShowTipByKey("team_boss_have_team");
				return;
			}

			int ID = System.Convert.ToInt32(strData);
			// An id of 0 is ignored without any tip.
			if(ID != 0)
			{
				CData.duplicate.JoinDuplicateTeamAsk(ID,CData.playerInfo.nAccountID);
			}
		}

		//悬赏任务信息
		if (nType == RichTextProcessing.HyperlinksType.cityTask) 
		{
			// A city-task link's own id is only checked to be positive. Beyond that, the branch
			// depends on the player's function-open state and task data.
			int nTaskCnfgID = System.Convert.ToInt32(strData);
			if(nTaskCnfgID > 0)
			{
				if (!CData.playerInfo.IsFunOpen (CFunOpenConfig.FUN_TYPE_CITY_TASK)) 
				{
					//未开放 
					CUIPanelContral.ShowFunOpenTipPanel (CFunOpenConfig.FUN_TYPE_CITY_TASK);
				} 
				else 
				{
					if (CData.taskData.IsHasCityTask) 
					{ 
						//"已经存在悬赏任务"
						CUIPanelContral.ShowTipByKey("city_task_has_task");
					} 
					else 
					{
						if (CData.taskData.lastAcceptTime > 0) 
						{
							//跳转到派遣界面
							Utils.JumpPanel(6,4);
						} 
						else 
						{
							//"可接次数不足"
							CUIPanelContral.ShowTipByKey("city_task_tip_accept_times_not_enough");
						}
					}
				}
			}

			return;
		}

		//军团红包信息
		if (nType == RichTextProcessing.HyperlinksType.corpRedPacket) 
		{
			long redPacketId = System.Convert.ToInt64(strData);
			if(redPacketId > 0)
			{
				// These fields are set before either call, so whichever path runs next sees the
				// packet as coming from chat.
				CData.corps.bRedPacketFromChat = true;
				CData.corps.nRedPacketID = redPacketId;
				
				// A packet not yet received from chat is requested from the server. Otherwise the
				// packet view opens directly.
				if(!CData.corps.IsHaveGotPacketFromChat(redPacketId))
				{
					CData.corps.ReceiveRedPacketMsg(redPacketId);
				}
				else
				{
					CUIPanelContral.ShowCorpsRedPacketViewPanel();
				}
			}
		}
	}
	
	//加载界面时回调
	private object OnLoadUIComplete(params object[] objs)
	{
		// Parameter 0 is the loaded panel's id and parameter 1 its GameObject. When the chat panel
		// itself loads, a remembered private-chat name forces the person page; otherwise the last
		// saved page is restored.
		int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
		if (nPanelID == (int)ViewPanel.PANEL_CHAT)
		{
			//如果有选定最近的私聊对象，则直接跳到私聊界面
			if(!string.IsNullOrEmpty(CGlobalData.strChatPersonName))
				nStateCur = ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_PERSON;
			else
				nStateCur = CGlobalData.nStateCur;
			ChangeItemListSelect(nStateCur);
			
			//如果有选定最近的私聊对象，则设置输入框的信息
			if(!string.IsNullOrEmpty(CGlobalData.strChatPersonName))
				uiInputPerson.value = CGlobalData.strChatPersonName;

            // The face panel is active only while UpdateUI runs and is left hidden afterwards.
            uiSubFace.gameObject.SetActive(true);
            uiSubFace.UpdateUI();
            uiSubFace.gameObject.SetActive(false);	
			
			UpdateLock();
		}
		else if(nPanelID != (int)ViewPanel.PANEL_LOADING)							//loading界面除外
		{
			// For any other panel except loading, chat closes unless that panel's CUIName type is
			// city, world or corps map, or the id is await-fight or network-state. A panel object
			// with no CUIName leaves chat open.
			GameObject argGameObject = EventDispatcher.GetParamValue<GameObject>(1, objs);
			if (null != argGameObject)
			{
				CUIName argCUIName = argGameObject.GetComponent<CUIName>();
				//"城市","世界地图","联盟地图","兵团地图","聊天"
				if (null != argCUIName && 
					argCUIName.nUIType != (int)ViewPanel.PANEL_CITY &&
					argCUIName.nUIType != (int)ViewPanel.PANEL_WORLD &&
					argCUIName.nUIType != (int)ViewPanel.PANEL_CORPS &&
					nPanelID != (int)ViewPanel.PANEL_AWAITFIGHT &&
				    nPanelID != (int)ViewPanel.PANEL_NETWORKSTATE)
				{//不是聊天界面，点击其他界面界面，需要关闭聊天框
					OnBtnHideClick();
				}
			}
		}
		return null;
	}

	//点击界面时回调
	private object OnShowUIEvent(params object[] objs)
	{
		int panelID = EventDispatcher.GetParamValue<int>(0, objs);
		if (panelID == (int)ViewPanel.PANEL_CHAT)
		{
			// Showing the chat panel clears the new-message indicator.
			CData.playerInfo.ClearNewChatMessage();
		}
		
		return null;
	}

	//消息广播
	private object OnChatBroadcast(params object[] objs)
	{
		// Adds a single incoming message to whichever list is active. Channels 4 and 5 return
		// before the indicator is cleared.
		CChatUnitData stData = EventDispatcher.GetParamValue<CChatUnitData>(0, objs);
		
		if (null == stData)
			return null;
		
		//私聊
		if (4 == stData.ucChannel)
			return null;
		
		//系统
		if (5 == stData.ucChannel)
			return null;
		
		//如果聊天界面在显示，就清除新聊天信息的指示符
		CData.playerInfo.ClearNewChatMessage();
		if (nStateCur == ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_PERSON)
		{
			if (uiSubPerson.gameObject.activeSelf)
			{
				uiSubPerson.UpdateUI(stData);
			}
		}
		else if (uiSubNormal.gameObject.activeSelf)
		{
			uiSubNormal.UpdateUI(stData);
		}
		return null;
	}
	
	//服务器传递消息时，刷新当前列表
	private object OnChatUpdateUI(params object[] objs)
	{
		// Rebuilds the whole visible list from stored data, passing the lock flag. The normal list
		// also gets the page so it can filter.
		if (nStateCur == ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_PERSON)
		{
			if (uiSubPerson.gameObject.activeSelf)
			{
				uiSubPerson.UpdateUI(bLock);
			}
		}
		else if (uiSubNormal.gameObject.activeSelf)
		{
			uiSubNormal.UpdateUI(bLock, nStateCur);
		}
		return null;
	}
	
	//要发送私聊信息时，玩家不存在
	private object OnChatUserNotExist(params object[] objs)
	{
		//用户不存在
		CUIPanelContral.ShowTipByKey("chatUserNotExist");
		return null;
	}
	
	//选择表情时
	private object OnChatSelectFace(params object[] objs)
	{
		string strFaceID = EventDispatcher.GetParamValue<string>(0, objs);
		
		// The face id text is appended at the end of the input, and then all three picker panels
		// close.
		uiInputSend.value += strFaceID;
		
		uiSubFace.gameObject.SetActive(false);
		uiSubItem.gameObject.SetActive(false);
		uiSubAttach.gameObject.SetActive(false);
		return null;
	}

	//选择道具时
	private object OnChatSelectItem(params object[] objs)
	{
		//道具数量超过配置上限时提示
		if(GetItemCountInput() > CConfig.Config.ChatShowEquipAmount())
		{
			CUIPanelContral.ShowTipByKey("chat_over_equip_amount");
			return null;
		}

		CItemUnitData item = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);
		// Encodes the item as "*#$" + type + "$" + quality + "$" + star + "$" + strength + "$#*".
		// For example, type 1001, quality 3, star 2 and level 5 give "*#$1001$3$2$5$#*".
		strItemInfo = "*#$" + item.nItemTypeID + "$" + item.nQuality + "$" + item.nStar + "$" + item.nStrengthLev + "$#*";
		CItemTypeUnitConfig config = CConfig.ItemType.GetItemTypeByID(item.nItemTypeID);
		// When no config exists for the type, only strItemInfo changes: nothing is shown or added
		// to the lists.
		if (null != config)
		{
			string strName = "[" + config.strName + "]";
			strItemName = strName;
			uiInputSend.value += strName;

			lstItemInfo.Add(strItemInfo);
			lstItemName.Add(strItemName);
		}
		uiSubFace.gameObject.SetActive(false);
		uiSubItem.gameObject.SetActive(false);
		uiSubAttach.gameObject.SetActive(false);
		return null;
	}

	/// <summary>
	/// Returns the smallest of the list count and the number of '[' and ']' in the label text.
	/// Splitting "a [Sword] b [Shield]" on '[' gives 3 pieces, so 2; with 3 entries in the list,
	/// the result is 2.
	/// </summary>
	private int GetItemCountInput()
	{
		int nCount = lstItemInfo.Count;
		string strInput = uiInputSend.label.text;
		string[] strA = strInput.Split('[');
		string[] strB = strInput.Split(']');
		if(nCount > (strA.Length - 1))
			nCount = strA.Length - 1;
		if(nCount > (strB.Length - 1))
			nCount = strB.Length - 1;

		return nCount;
	}

	//私聊某人
	private object OnChatPersonTalk(params object[] objs)
	{
		string strName = EventDispatcher.GetParamValue<string>(0, objs);
		
		// Switches to the person page first, then fills in the recipient name.
		ChangeItemListSelect(ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_PERSON);
		
		uiInputPerson.value = strName;
		
		return null;
	}

	//锁定界面
	private object OnChatPageLock(params object[] objs)
	{
		bLock = true;
		UpdateLock();
		return null;
	}

	//解锁界面
	private object OnChatPageUnlock(params object[] objs)
	{
		bLock = false;
		UpdateLock();
		return null;
	}
	
	//点击遮罩层时
	private void OnClickMaskEvent(GameObject argGameObject)
	{//点击区域外，关闭聊天框
		OnBtnHideClick();
	}

	//隐藏聊天界面
	private object OnChatHidePanel(params object[] objs)
	{
		OnBtnHideClick(); 
		
		return null;
	}

	//改变子界面
	private void ChangeItemListSelect(ChatPanel.CHAT_PAGE_TYPE nState)
	{
		// Saving the page into CGlobalData lets OnLoadUIComplete restore it the next time chat
		// opens.
		nStateCur = nState;
		CGlobalData.nStateCur = nStateCur;

		// Every page switch unlocks the lists.
		bLock = false;
		UpdateLock();

		if (nState == ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_SYSTEM)
		{
			// On the system page the send, face and speech buttons and the input are hidden, and
			// the shut-up group is shown.
			ShutUp();
		}
		else
		{
			Speak ();
		}
		
		for (int i = 0; i < btnList.Length; i++)
		{
			UISprite spr = btnList [i].GetComponentInChildren<UISprite>();
			UILabel lbl = btnList[i].transform.FindChild("Label").GetComponent<UILabel>();
			// Selected tab: sprite "fy2", white gradient label, size 24. Other tabs: "fy3", flat
			// bluish-grey label, size 20.
			if (i == (int)nState)
			{
				btnList [i].normalSprite = "fy2";
				spr.spriteName = "fy2";
				lbl.applyGradient = true;
				lbl.color = Color.white;
				lbl.fontSize = 24;
			}
			else
			{
				btnList [i].normalSprite = "fy3";
				spr.spriteName = "fy3";
				
				lbl.applyGradient = false;
				lbl.color = new Color(0.6f, 0.64f, 0.79f);
				lbl.fontSize = 20;
			}
		}
		
		if (nStateCur == ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_PERSON)
		{
			uiSubNormal.gameObject.SetActive(false);
			uiSubPerson.gameObject.SetActive(true);
			uiSubPerson.UpdateUI(bLock);
		}
		else
		{
			// Non-person pages reuse uiSubNormal, which gets the page to filter by.
			uiSubFace.transform.localPosition = vPosFaceInit;

			uiSubPerson.gameObject.SetActive(false);
			uiSubNormal.gameObject.SetActive(true);
			uiSubNormal.UpdateUI(bLock, nStateCur);	
		}
	}

	//更新锁定状态
	private void UpdateLock()
	{
		if (bLock)
		{
			btnLock.normalSprite = "lock";
			sprLock.spriteName = "lock";
			// Locking mirrors the knob across its parent's origin, e.g. x 12 becomes -12. Both
			// branches also set z to 0.
			tranLockPoint.localPosition = new Vector3(-vPosLockPoint.x ,vPosLockPoint.y);
		}
		else
		{
			btnLock.normalSprite = "lock1";
			sprLock.spriteName = "lock1";
			tranLockPoint.localPosition = new Vector3(vPosLockPoint.x, vPosLockPoint.y);
		}
		// Both lists receive the flag, whichever one is visible.
		uiSubNormal.UpdateLock(bLock);
		uiSubPerson.UpdateLock(bLock);
	}

	//发送信息
	private void OnBtnSendClick()
	{
		// Checks run in order: empty text, length over 100 by Utils.CheckWordLengthValid, then
		// channel-specific checks. Any failure shows a tip and leaves the input unchanged.
		if (uiInputSend.value.Length <= 0)
		{
			//如果输入信息为空弹出提示并返回。                发送                信息             为空
			CUIPanelContral.ShowTipByKey("chatInputText");
			return;
		}

		//信息长度限制
		if (!Utils.CheckWordLengthValid(uiInputSend.value, 100))
		{
			CUIPanelContral.ShowTipByKey("chatInputTextLengthErr");
			return;
		}

		//发送频道默认就是世界， 可以不用通知玩家更改发送频道，现在的处理是发送按钮不可用，颜色变灰。
		CHAT_PAGE_TYPE nChatType = nStateCur;
		// The all and system pages send on the world channel.
		if (CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_ALL == nChatType || CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_SYSTEM == nChatType)
		{
			nChatType = CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_WORLD;
		}
		
		//世界消息
		if (CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_WORLD == nChatType)
		{
			// The cooldown applies only to world sends and only while fLastTalkTime is above 0.
			// With a 10-second delay, a last send at 100 and a time of 104, the send is refused.
			if (CGlobalData.fLastTalkTime > 0)
			{
				int nTime = CConfig.Config.GetWorldCharDelayTime();
				//"聊天信息每" + nTime.ToString() + "秒发送一次" 
				if (Time.time - CGlobalData.fLastTalkTime < nTime)
				{
					CUIPanelContral.ShowTipByKey("chatSendTimeInterval" , nTime);
					return;
				}
			}
		}
		else if (CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_PERSON == nChatType)
		{
			//私聊
			if (uiInputPerson.value.Length <= 0)
			{
				//请选择私聊对象
				CUIPanelContral.ShowTipByKey("chatSelectPrivateUser");
				return;
			}
			// An exact, case-sensitive comparison with the player's own name.
			if (uiInputPerson.value.Equals(CData.playerInfo.strPlayerName))
			{
				//"私聊对象不能是自己" 
				CUIPanelContral.ShowTipByKey("chatSelfNot");
				return;
			}
		}
		// Replacement runs only while the last picked name is still in the text. Each listed name
		// is then swapped for its token in list order, and Replace changes every occurrence of
		// that name at once.
		if (CheckItemName())
		{
			for (int i = 0; i < lstItemName.Count; i++)
			{
				uiInputSend.value = uiInputSend.value.Replace(lstItemName[i], lstItemInfo[i]);
			}
		}
		// The text sent is the one with tokens swapped in. Without a corps the method returns
		// before the input and lists are cleared.
		if (CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_WORLD == nChatType)
		{
			CData.playerInfo.SendWorldChat(uiInputSend.value);
		}
		else if (CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_CORPS == nChatType)
		{//军团
			//"没有军团，无法发送军团消息"
			if (CData.playerInfo.nCorpsID == 0)
			{
				CUIPanelContral.ShowTipByKey("chatNotJoinArmy");
				return ;
			}
			CData.playerInfo.SendCorpsChat(uiInputSend.value);
		}
		else if (CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_PERSON == nChatType)
		{
			CData.playerInfo.SendPrivateChat(uiInputPerson.value, uiInputSend.value);
		}
		// After a send, the input and all item-picking state are reset so the next message starts
		// empty.
		uiInputSend.value = string.Empty;
		strItemInfo = string.Empty;
		strItemName = string.Empty;

		lstItemInfo.Clear();
		lstItemName.Clear();
	}
	
	//点击隐藏按钮
	private void OnBtnHideClick()
	{
		CloseUI();
	}
	
	private void OnBtnFaceClick()
	{
        //2015.6.9 setactivie不知道为什么在此处来回设置时会出现一些莫名的错误不能关闭反倒是直接写成反向的有时却不会（ps：好像是在一闪而过中做toggle会出错，所以感觉方法不好用令确定没有一闪而过），所以先用不常用的方法来解决问题
        uiSubFace.gameObject.SetActive(!uiSubFace.gameObject.activeSelf);
		uiSubAttach.gameObject.SetActive(true);
	}
	
	private void OnBtnSpeechClick()
	{//暂时未开
		CUIPanelContral.ShowTipByKey("chat_voice_not_allowed");
	}
	//点击设置按钮
	private void OnBtnSetClick()
	{
		Utils.SetActiveSafety(uiSubSetPanel.gameObject, true);
		
		uiSubSetPanel.UpdateCurState();
	}
	
	//点击锁定按钮
	private void OnBtnLockClick()
	{
		// Toggles the lock and updates the knob and both lists, without changing the page.
		bLock = !bLock;
		
		UpdateLock();
	}
	
	//综合
	private void OnBtnAllClick()
	{
		ChangeItemListSelect(ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_ALL);
	}
	
	//系统
	private void OnBtnSystemClick()
	{
		ChangeItemListSelect(ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_SYSTEM);
	}
	
	//世界
	private void OnBtnWorldClick()
	{
		ChangeItemListSelect(ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_WORLD);
	}
	
	//军团
	private void OnBtnCorpsClick()
	{
		//非军团成员的处理
		if (CData.playerInfo.nCorpsID == 0)
		{
			CUIPanelContral.ShowTipByKey("chatNotJoinArmy");
		}
		else
		{
			ChangeItemListSelect(ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_CORPS);
		}
	}
	
	//个人
	private void OnBtnPersonClick()
	{
		ChangeItemListSelect(ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_PERSON);
	}

    private void ShutUp()
	{
		Utils.SetActiveSafety(goShupUp, true);
		Utils.SetActiveSafety(btnSend.gameObject, false);
		Utils.SetActiveSafety(btnFace.gameObject, false);
		Utils.SetActiveSafety(btnSpeech.gameObject, false);
		
		Utils.SetActiveSafety(uiInputSend.gameObject, false);	
	}
	
	private void Speak()
    {
		// Reverses ShutUp, except for the speech button, which stays hidden.
		Utils.SetActiveSafety(goShupUp, false);
		Utils.SetActiveSafety(btnSend.gameObject, true);
		Utils.SetActiveSafety(btnFace.gameObject, true);
		
		Utils.SetActiveSafety(uiInputSend.gameObject, true);	
    }

	//关闭界面
	private void CloseUI()
	{
		// The UI manager removes this panel's object from its panel stack.
		CUIManager.singleton.PopUIPanel(gameObject);
	}

	private void Update()
	{ 
		//发送频道不限制，如果现在处于私聊频道的处理
		bool bIsShowCD = false;	
		// The countdown runs only while fLastTalkTime is above 0. With a 10-second delay and 3.2
		// seconds elapsed, CeilToInt(6.8) shows 7.
		if (CGlobalData.fLastTalkTime > 0)
		{
			int nTime = CConfig.Config.GetWorldCharDelayTime();
			if (Time.time - CGlobalData.fLastTalkTime < nTime)
			{
				int nSecond = Mathf.CeilToInt(nTime - (Time.time - CGlobalData.fLastTalkTime));
				if(nSecond > 0)
				{
					// On the person page the label reads plain "send" and the button stays enabled
					// during the cooldown.
					if(nStateCur != CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_PERSON)
					{
						bIsShowCD = true;
						lblSend.text = CConfig.CString.FormatStr("chatSendCDTime", nSecond);//冷却时间
					}
					else
					{
						bIsShowCD = false;
						lblSend.text = CConfig.CString.GetStr("chatSend");
					}
				}
				else
				{
					lblSend.text = CConfig.CString.GetStr("chatSend");
					bIsShowCD = false;	
				}
			}
			else
			{
				lblSend.text = CConfig.CString.GetStr("chatSend");
				// Once the delay has passed, fLastTalkTime is reset to 0, so later frames skip
				// this branch until the next world send.
				CGlobalData.fLastTalkTime = 0;
				bIsShowCD = false;	
			}
		}
		else
		{
			bIsShowCD = false;	
		}

		if (bIsShowCD)
		{
			// The send button is greyed and disabled only while a countdown is shown.
			btnSend.isGrayModel = true;
			btnSend.isEnabled = false;
		}
		else
		{
			btnSend.isGrayModel = false;
			btnSend.isEnabled = true;
		}
	}
	
	private bool CheckItemName()
	{
		// Returns false when no item has been picked or the input is empty. Otherwise it reports
		// whether the last picked name is still present.
		if (strItemName.Length <= 0 || uiInputSend.value.Length <= 0)
		{
			return false;
		}
		else
		{
			return uiInputSend.value.Contains(strItemName);
		}
	}
}
