/// <summary>
/// enumAwardType, as its callers use it (DuplicateWipeReady). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum enumAwardType
{
	EXP = 0,
	Coin = 1,
}
