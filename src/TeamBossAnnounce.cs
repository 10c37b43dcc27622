/*
 * Runs a dialog, hidden at start, that sends a team boss invitation as chat. The
 * "TeamBossShowAnnouncePanel" event opens it and stores a target name and user id. Send validates
 * the team, the text length and the world-chat cooldown, then sends a private chat when the id is
 * non-zero and world chat otherwise, raises "TeamBossAddInvite" and closes. If chat reports the
 * user does not exist, the dialog shows a tip and raises "TeamBossCanInvite" with the last target
 * id.
 */
using UnityEngine;

public class TeamBossAnnounce : MonoBehaviour
{
	private UIInput m_inputAnnounce;
	private long m_lUserID; // 发送给哪个玩家
	private string m_strName;

	void Awake()
	{
		m_inputAnnounce = transform.FindChild("Input").GetComponent<UIInput>();
		// The default text becomes the actual value, so an unedited input passes the empty check
		// and gets sent.
		m_inputAnnounce.value = m_inputAnnounce.defaultText;
		UIEventListener.Get(transform.FindChild("SendButton").gameObject).onClick = OnClickSend;
		UIEventListener.Get(transform.FindChild("CancleButton").gameObject).onClick = OnClickCancle;
		UIEventListener.Get(transform.FindChild("CloseBtn").gameObject).onClick = OnClickCancle;

		EventDispatcher.GameWorld.Regist("TeamBossShowAnnouncePanel", ShowAnnouncePanel);
		EventDispatcher.GameWorld.Regist("actChatUserNotExist", DealChatUserNotExist);

		// The object hides itself after subscribing; the dispatcher subscription stays in place,
		// so the open event can activate it again.
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("TeamBossShowAnnouncePanel", ShowAnnouncePanel);
		EventDispatcher.GameWorld.UnRegist("actChatUserNotExist", DealChatUserNotExist);
	}

	object ShowAnnouncePanel(params object[] objs)
	{
		gameObject.SetActive(true);
		m_strName = EventDispatcher.GetParamValue<string>(0, objs);
		// Parameter 0 is the name and 1 the user id; an id of 0 selects world chat in OnClickSend.
		m_lUserID = EventDispatcher.GetParamValue<long>(1, objs);

		return null;
	}

	public void OnClickCancle(GameObject obj)
	{
		gameObject.SetActive(false);
	}

	public void OnClickSend(GameObject obj)
	{
		int teamID = CData.duplicate.GetTeamBossMyTeamID();

		// Without a team, Send does nothing and the dialog stays open.
		if(teamID == 0)
		{
			return;
		}

		if (m_inputAnnounce.value.Length <= 0)
		{
			CUIPanelContral.ShowTipByKey("chatInputText");
			return;
		}

		if (!Utils.CheckWordLengthValid(m_inputAnnounce.value, 100))
		{
			CUIPanelContral.ShowTipByKey("chatInputTextLengthErr");
			return;
		}

		// 判断发言时长
		if (m_lUserID == 0 && CGlobalData.fLastTalkTime > 0)
		{
			int worldCharChatDelayTime = CConfig.Config.GetWorldCharDelayTime();
			if (Time.time - CGlobalData.fLastTalkTime < worldCharChatDelayTime)
			{
				CUIPanelContral.ShowTipByKey("chatSendTimeInterval", worldCharChatDelayTime);
				return;
			}
		}

		// The message, the invite data type and the team id all go into the configured format
		// string.
		string text = CConfig.CString.FormatStr("team_boss_announce", m_inputAnnounce.value,(int)CHAT_EX_DATA_TYPE.CHAT_EX_DATA_TYPE_TEAM_BOSS_INVITE_REQ , (teamID.ToString()));

		if (m_lUserID != 0)
		{
			EventDispatcher.GameWorld.DispatchEvent("TeamBossAddInvite", m_lUserID);

			CData.playerInfo.SendPrivateChat(m_strName, text);
		}
		else
		{
			CData.playerInfo.SendWorldChat(text);

			EventDispatcher.GameWorld.DispatchEvent("TeamBossAddInvite");
		}

		gameObject.SetActive(false);
	}

	object DealChatUserNotExist(params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("chatUserNotExist");

		// Passes the id from the last open, which is 0 if the last send went to world chat.
		EventDispatcher.GameWorld.DispatchEvent("TeamBossCanInvite", m_lUserID);

		return null;
	}
}
