/// <summary>
/// EHERO_COMPOSE_TYPE, as its callers use it (CRoleFateComposeConfig). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EHERO_COMPOSE_TYPE
{
	EHCT_FATE = 0,
	EHCT_FATE_EQUIPMENT = 1,
	EHCT_FATE_TREASURE = 2,
}
