/// <summary>
/// Chat channels (CChatUnitData.ucChannel) whose badge UIChatModelChatCell picks: the numbers of
/// CommonDefine.CHAT_CHANNEL_TYPE (1 world, 2 corps, 3 private, 4 notice, 6 system).
/// </summary>
public enum ChatChanel
{
	chatsend_channel_world = (int)CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_WORLD,
	chatsend_channel_guild = (int)CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_ARMY,
	chatsend_channel_private = (int)CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_PRIVATE,
	chatsend_channel_system_world = (int)CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_NOTICE,
	chatsend_channel_system_personal = (int)CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_SYSTEM,
}
