/// <summary>
/// Award type of the task integral: CommonDefine.AWARD_TYPE_TASK_INTEGRAL (3).
/// </summary>
public enum AwardTypeID
{
	IntergralTypeID = 3,
}
