/// <summary>
/// ChatChanel, as its callers use it (UIChatModelChatCell). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ChatChanel
{
	chatsend_channel_world = 0,
	chatsend_channel_guild = 1,
	chatsend_channel_private = 2,
	chatsend_channel_system_world = 3,
	chatsend_channel_system_personal = 4,
}
