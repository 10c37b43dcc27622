/// <summary>
/// The chat panel's private page: the same list as the other pages, over the private channel.
/// </summary>
public class ChatPanelSubPerson : ChatPanelSubNormal
{
	public void UpdateUI(bool bLock)
	{
		UpdateUI(bLock, ChatPanel.CHAT_PAGE_TYPE.CHAT_PAGE_TYPE_PERSON);
	}
}
