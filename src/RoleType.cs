/// <summary>
/// RoleType, as its callers use it (FightHudMainPanelSubLifeRoleNormal). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum RoleType
{
	eRoleType_Elite = 0,
	eRoleType_Boss = 1,
}
