/// <summary>
/// First event parameter index (EventDispatcher.GetParamValue).
/// </summary>
public static class PARAM_INDEX
{
	public const int ZERO = 0;
}
