/// <summary>
/// Win and lose conditions of a battle (CBattleWinUnitConfig / CBattleLoseUnitConfig nType) that
/// CFightStage checks by the fight time: the fight HUD reads lose type 1 as the time limit
/// (FightHudMainPanelSubTopRightInfo, ...SubTopInfoPVP), and CFightStage's win check reads win
/// type 2 as the clock's win.
/// </summary>
public static class CAsynBattleData
{
	public enum eLOSEMETHOD
	{
		TIME = 1,
	}
	public enum eWINMETHOD
	{
		TIME = 2,
	}
}
