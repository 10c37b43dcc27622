/// <summary>
/// eTitleCondition, as its callers use it (TitleMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eTitleCondition
{
	Items = 0,
}
