/// <summary>
/// Mine occupation request of CSocialData (CMsgMinOccupy): the attack, which the server answers as
/// "battle start", 1 (NetworkMgr's MSG_MIN_OCCUPY handler: 0 battle progress, 1 battle start).
/// </summary>
public enum enMinOccupyOpt
{
	OPT_ATTACK = 1,
}
