/// <summary>
/// ChatMsgChannel, as its callers use it (MainHUDMainPanelSubNotice). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ChatMsgChannel
{
	MSG_CHANNEL_SYS = 0,
}
