/// <summary>
/// eSocialMapType, as its callers use it (CSocialStageTreasure, CSocialStageCitySelectChecker, CSocialStagePortal). The code gives no numbers for these:
/// they are numbered in the order the callers use them, but for the guild war's towers' map, map.csv's type 4
/// (CSocialStage's tower taps and walks check that type).
/// </summary>
public enum eSocialMapType
{
	Social_Map_City = 0,
	Social_Map_TongTian = 4,
	Social_Map_QingBao = 2,
}
