/// <summary>
/// World boss status (CDuplicateData: 1 started, 2 dead): killed is 2.
/// </summary>
public enum BossState
{
	KILLED = 2,
}
