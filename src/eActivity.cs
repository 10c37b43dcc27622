/// <summary>
/// eActivity, as its callers use it (CCorpsData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eActivity
{
	ACTIVITY_CORP_FIRE_REGION = 0,
	ACTIVITY_CORP_BOSS = 1,
	ACTIVITY_CORP_RESOURCE_BOSS = 2,
}
/// <summary>
/// EActivity, as its callers use it (CSocialData): the open function (fun_open.csv) of a timed
/// activity. Robbing is done in the mine, whose function is 1015 (Utils.JumpPanelByFunOpen).
/// </summary>
public enum EActivity
{
	MIN_ROB = CFunOpenConfig.FUN_TYPE_WORLD_MINE,
}
