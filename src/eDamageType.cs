/// <summary>
/// Damage types of a role or skill effect (roleDamageType, nDamageType) as CFightCalculate reads
/// them: 1 physical, 2 magic (CFightAmbitSkill: 3 ignores defence); 0, a row without one, is the
/// system damage that takes no attack/defence calculation.
/// </summary>
public enum eDamageType
{
	System = 0,
	Physical = 1,
	Magic = 2,
}
