/// <summary>
/// enumItemSubClassType, as its callers use it (DuplicateWipeReady). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum enumItemSubClassType
{
	Stone_Start = 0,
}
