/// <summary>
/// Family (corps) functions of CorpSubMyCorpInfoPanel: function open ids of CFunOpenConfig. The
/// contribution, the peach and the family help page have no id there: the next free ids of the
/// family group (1019 is free, then 1021 ...).
/// </summary>
public enum COMMON_FUN_OPEN
{
	FAMILY_FIRE = CFunOpenConfig.FUN_TYPE_FAMILY_FIRE,			// 1016
	FAMILY_CONTRIBUTION = 1019,
	FAMILY_PEACH = 1021,
	FAMILY = 1022,
}
