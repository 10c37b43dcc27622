/// <summary>
/// States of a fixed activity, as CFixAcitivityUnitConfig.GetState returns them (0 not open,
/// 1 open, 2 closed, 3 about to start).
/// </summary>
public enum ActivityState
{
	ACT_START = 1,
	ACT_END = 2,
}
