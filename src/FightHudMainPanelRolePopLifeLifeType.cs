/// <summary>
/// FightHudMainPanelRolePopLifeLifeType, as its callers use it (FightHudMainPanelSubLifeRolePopLifeCN, FightHudMainPanelSubLifeRolePopLifeN). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum FightHudMainPanelRolePopLifeLifeType
{
	Heal = 0,
	CriticalDamage = 1,
	Damage = 2,
}
