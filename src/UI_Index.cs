/// <summary>
/// UI_Index, as its callers use it (FriendMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum UI_Index
{
	UI_Index_FriendMain = 0,
}
