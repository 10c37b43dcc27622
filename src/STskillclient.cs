/// <summary>
/// False as the int flag of CFightStage.SetRoleUnderSkillAttack.
/// </summary>
public static class STskillclient
{
	public const int eBOOLEAN_FALSE = 0;
}
