/// <summary>
/// eDamageType, as its callers use it (CFightCalculate). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eDamageType
{
	System = 0,
	Physical = 1,
	Magic = 2,
}
