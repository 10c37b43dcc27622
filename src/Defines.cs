/// <summary>
/// First event parameter index (EventDispatcher.GetParamValue).
/// </summary>
public static class Defines
{
	public const int First = 0;
}
