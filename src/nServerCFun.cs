/// <summary>
/// nServerCFun, as its callers use it (AwakeBoxPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum nServerCFun
{
	SCARY_BOX_LOTTERY_FREE = 0,
}
