/// <summary>
/// EM_OPERATIONG_TYPE, as its callers use it (CGuiZhenData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EM_OPERATIONG_TYPE
{
	EMOT_GUILDBRICKS = 0,
	EMOT_GUIBRICKSTHEWEIAPONS = 1,
}
