/// <summary>
/// Rank tabs RankMainPanel shows by function: function open ids of CFunOpenConfig. The country and
/// duplicate boards have no id there: free ids of its groups (1019 is COMMON_FUN_OPEN's, so 1023;
/// 3013 after the duplicates).
/// </summary>
public enum Function
{
	EM_FUNCTION_COUNTRY = 1023,
	EM_FUNCTION_DUPLICATE = 3013,
	EM_FUNCTION_MARTIAL_ARTS = CFunOpenConfig.FUN_TYPE_MARTIALARTS,		// 3009
	EM_FUNCTION_BATTLE_ARRAY = CFunOpenConfig.FUN_CONFIG_TYPE_PHALANX,	// 4022
}
