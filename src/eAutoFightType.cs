/// <summary>
/// eAutoFightType, as its callers use it (CFightRoleSkill). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eAutoFightType
{
	ArenaAuto = 0,
}
