/// <summary>
/// EHERO_FATE_TYPE, as its callers use it (CRoleFateConfig). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EHERO_FATE_TYPE
{
	EHFT_FATE = 0,
	EHFT_FATE_EQUIPMENT = 1,
	EHFT_FATE_TREASURE = 2,
}
