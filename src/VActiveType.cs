/// <summary>
/// VActiveType, as its callers use it (SevenCarnivalFinalPage, SevenCarnivalPageBtn, SevenCarnivalPagePanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum VActiveType
{
	SEVEN_CARNIVAL_FINAL = 0,
}
