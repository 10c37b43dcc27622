/// <summary>
/// Sides of a fight role (roleFront) as CFightStage looks roles up: none (any side) is 0, as its
/// other lookups write it; 1 the player's side, 2 the enemy.
/// </summary>
public enum EFightRoleFront
{
	none = 0,
	friend = 1,
	enemy = 2,
}
