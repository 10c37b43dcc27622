/// <summary>
/// Kinds of a life change the pop-up numbers colour by: CFightRole's POP_LIFE_TYPE_* (1 damage,
/// 2 critical damage, 3 cure), which CFightRole sends with "fightDataLifeChange".
/// </summary>
public enum FightHudMainPanelRolePopLifeLifeType
{
	Damage = 1,				// CFightRole.POP_LIFE_TYPE_DAMAGE
	CriticalDamage = 2,		// CFightRole.POP_LIFE_TYPE_CRIT_DAMAGE
	Heal = 3,				// CFightRole.POP_LIFE_TYPE_CURE
}
