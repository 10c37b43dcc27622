/// <summary>
/// Open state of a fixed activity (CFixAcitivityUnitConfig.GetState: 1 open).
/// </summary>
public enum EFixActivityState
{
	STATE_BEGIN = 1,
}
