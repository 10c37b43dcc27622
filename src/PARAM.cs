/// <summary>
/// Event parameter indexes (EventDispatcher.GetParamValue): 0, 1, 2.
/// </summary>
public static class PARAM
{
	public const int FIRST = 0;
	public const int SECOND = 1;
	public const int THIRED = 2;
}
