/// <summary>
/// Sides of a fight role (roleFront), as CFightStage uses them: 1 the player's side, 2 the enemy
/// (0 is none).
/// </summary>
public enum RoleFrontType
{
	eRoleFrontType_Self = 1,
	eRoleFrontType_Enemy = 2,
}
