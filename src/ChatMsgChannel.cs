/// <summary>
/// Channel of the system notices MainHUDMainPanelSubNotice queues: CommonDefine.CHAT_CHANNEL_TYPE's
/// notice channel (4, the broadcast channel CPlayerInfoData gives the twist effects).
/// </summary>
public enum ChatMsgChannel
{
	MSG_CHANNEL_SYS = (int)CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_NOTICE,
}
