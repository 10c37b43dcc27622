/// <summary>
/// CONFIG_ID, as its callers use it (WanHuaYanPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum CONFIG_ID
{
	Acitve_Present_Stenth_Config_OpenMin1 = 0,
	Acitve_Present_Stenth_Config_OpenMin2 = 1,
	Acitve_Present_Stenth_Config_OpenMin3 = 2,
}
