/// <summary>
/// Config rows of the three WanHuaYan strength gifts (WanHuaYanPanel reads their opening time and
/// amount with CConfig.Config.GetConfigUnit): CConfigConfig.CONFIG_TYPE_WANHUAYAN1..3_ID.
/// </summary>
public enum CONFIG_ID
{
	Acitve_Present_Stenth_Config_OpenMin1 = 219,
	Acitve_Present_Stenth_Config_OpenMin2 = 220,
	Acitve_Present_Stenth_Config_OpenMin3 = 221,
}
