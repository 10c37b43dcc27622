/// <summary>
/// RoleFrontType, as its callers use it (FightHudMainPanelSubLifeRolePopLifeCN, FightHudMainPanelSubLifeRoleNormal, FightHudMainPanelSubLifeRolePopLifeN). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum RoleFrontType
{
	eRoleFrontType_Enemy = 0,
	eRoleFrontType_Self = 1,
}
