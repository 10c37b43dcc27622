/// <summary>
/// Win and lose conditions of a battle (CBattleWinUnitConfig / CBattleLoseUnitConfig nType) that
/// CFightStage checks by the fight time. CFightStage's win check handles 1, 2 and 4-8, leaving 3
/// to the time check; the lose list is taken to number the same way (2 is losing a protected ally).
/// </summary>
public static class CAsynBattleData
{
	public enum eLOSEMETHOD
	{
		TIME = 3,
	}
	public enum eWINMETHOD
	{
		TIME = 3,
	}
}
