using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chat panel's message list for one page (all, system, world, corps): one
/// ChatPanelChatListItem row per message of the page's channel, oldest at the top. Unless the list
/// is locked it scrolls to the newest message.
/// </summary>
public class ChatPanelSubNormal : MonoBehaviour
{
	// Height of a one-line row; taller rows add their GetHeightDiff.
	protected const int ROW_HEIGHT = 90;

	protected UIScrollView m_scrollView = null;
	protected GameObject m_goItem = null;
	protected List<ChatPanelChatListItem> m_lstItem = new List<ChatPanelChatListItem>();
	protected bool m_bLock = false;
	protected ChatPanel.CHAT_PAGE_TYPE m_nPage = ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_ALL;
	private float m_fNextY = 0.0f;

	protected void CreateUI()
	{
		if (m_scrollView != null)
		{
			return;
		}
		m_scrollView = transform.FindChild("ScrollView").GetComponent<UIScrollView>();
		m_goItem = m_scrollView.transform.FindChild("ChatListItem").gameObject;
		m_goItem.SetActive(false);
	}

	protected void Awake()
	{
		CreateUI();
	}

	/// <summary>
	/// Rebuilds the list for the page.
	/// </summary>
	public void UpdateUI(bool bLock, ChatPanel.CHAT_PAGE_TYPE nPage)
	{
		CreateUI();
		m_bLock = bLock;
		m_nPage = nPage;
		for (int i = 0; i < m_lstItem.Count; i++)
		{
			Destroy(m_lstItem[i].gameObject);
		}
		m_lstItem.Clear();
		m_fNextY = m_goItem.transform.localPosition.y;
		List<CChatUnitData> lstChat = CData.playerInfo.GetChatByChannel(GetChannel(nPage));
		for (int i = 0; i < lstChat.Count; i++)
		{
			AddItem(lstChat[i]);
		}
		m_scrollView.ResetPosition();
		ScrollToNewest();
	}

	/// <summary>
	/// Appends one new message when it belongs to the page shown.
	/// </summary>
	public void UpdateUI(CChatUnitData data)
	{
		CreateUI();
		if (data == null || !IsOnPage(data))
		{
			return;
		}
		AddItem(data);
		ScrollToNewest();
	}

	public void UpdateLock(bool bLock)
	{
		m_bLock = bLock;
	}

	protected virtual bool IsOnPage(CChatUnitData data)
	{
		CommonDefine.CHAT_CHANNEL_TYPE channel = GetChannel(m_nPage);
		return channel == CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_ALL || data.ucChannel == (byte)channel;
	}

	/// <summary>
	/// The all page shows every channel of the main list.
	/// </summary>
	protected static CommonDefine.CHAT_CHANNEL_TYPE GetChannel(ChatPanel.CHAT_PAGE_TYPE nPage)
	{
		switch (nPage)
		{
			case ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_SYSTEM:
				return CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_SYSTEM;
			case ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_WORLD:
				return CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_WORLD;
			case ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_CORPS:
				return CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_ARMY;
			case ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_PERSON:
				return CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_PRIVATE;
			default:
				return CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_ALL;
		}
	}

	private void AddItem(CChatUnitData data)
	{
		if (data == null || CData.playerInfo.IsShieldUser(data.nSendAccountID))
		{
			return;
		}
		GameObject go = NGUITools.AddChild(m_scrollView.gameObject, m_goItem);
		go.SetActive(true);
		ChatPanelChatListItem item = go.GetComponent<ChatPanelChatListItem>();
		item.SetData(data);
		Vector3 pos = m_goItem.transform.localPosition;
		go.transform.localPosition = new Vector3(pos.x, m_fNextY, pos.z);
		// Each row sits below the previous one by its own height.
		m_fNextY -= ROW_HEIGHT + item.GetHeightDiff();
		m_lstItem.Add(item);
	}

	private void ScrollToNewest()
	{
		if (!m_bLock && m_lstItem.Count > 0)
		{
			m_scrollView.SetDragAmount(0, 1, false);
		}
	}
}
