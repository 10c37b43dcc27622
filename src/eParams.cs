/// <summary>
/// First event parameter index (EventDispatcher.GetParamValue).
/// </summary>
public enum eParams
{
	Eve_Para1 = 0,
}
