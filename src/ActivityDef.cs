/// <summary>
/// Activity ids 23 and 25 (their names; CActiveData also reads 25 as the force rank activity).
/// </summary>
public enum ActivityDef
{
	ACTIVITYTYPE23 = 23,
	ACTIVITYTYPE25 = 25,
}
