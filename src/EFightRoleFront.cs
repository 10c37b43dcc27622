/// <summary>
/// EFightRoleFront, as its callers use it (CFightStage.2). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EFightRoleFront
{
	enemy = 0,
	friend = 1,
	none = 2,
}
