/// <summary>
/// ATTACK_DAMAGE_TYPE, as its callers use it (FightHudMainPanelSubLifeRolePopLifeCN, FightHudMainPanelSubLifeRolePopLifeN). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum ATTACK_DAMAGE_TYPE
{
	PHYSICAL = 0,
	MAGIC = 1,
}
