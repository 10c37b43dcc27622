/// <summary>
/// eSocialMapType, as its callers use it (CSocialStageTreasure, CSocialStageCitySelectChecker, CSocialStagePortal). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eSocialMapType
{
	Social_Map_City = 0,
	Social_Map_TongTian = 1,
	Social_Map_QingBao = 2,
}
