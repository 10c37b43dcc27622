/// <summary>
/// VIP function config id of the timed pass box (RedCloudChest). Not in CFunCostConfig: a free id
/// of its 30xx group (3023-3025 are taken by DefaultHeroVipFunCfgID / EFunctionOpenDefine, 3026 by
/// CityMasterHPExchangePanel).
/// </summary>
public enum eFunConfigKey
{
	EFUNCONFIG_TIME_PASSBOX = 3027,
}
