/// <summary>
/// Panel id of FriendMainPanel (1508, CUIIDDefine).
/// </summary>
public enum UI_Index
{
	UI_Index_FriendMain = CUIIDDefine.UI_FRIEND_PANEL,
}
