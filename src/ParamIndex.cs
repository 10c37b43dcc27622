/// <summary>
/// Event parameter indexes of the talent upgrade event: old talent 0, new talent 1.
/// </summary>
public static class ParamIndex
{
	public const int TalentUpgradeSuccess_OldTalent = 0;
	public const int TalentUpgradeSuccess_NewTalent = 1;
}
