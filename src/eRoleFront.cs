/// <summary>
/// Side of a fight role (roleFront) whose skills the auto fight casts (CFightRoleSkill): the
/// player's side, 1 (CFightStage: 1 own side, 2 enemy).
/// </summary>
public enum eRoleFront
{
	Attack = 1,
}
