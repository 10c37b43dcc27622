/// <summary>
/// Damage types of a hit (FightHudMainPanelSubLifeRolePopLifeN): 1 physical, 2 magic, as
/// CFightAmbitSkill compares roleDamageType.
/// </summary>
public enum ATTACK_DAMAGE_TYPE
{
	PHYSICAL = 1,
	MAGIC = 2,
}
