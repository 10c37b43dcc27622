/// <summary>
/// Activity type ids (CActiveUnitData.nActiveTypeID, CActivityTypeUnitConfig) that CActiveUnitData
/// treats specially. SevenCarnivalAwardItem gives the numbers of the counted range: 221-243 read
/// their goal from the count part of data1 except 224 and 225, which take the whole value - the two
/// star totals, fourth and fifth in CActiveUnitData's list, so the list starts at 221 and runs on;
/// its last member ends the range at 243. 274 shows the history rank (0 = none): the arena rank.
/// The others have no number in the code: free ids from 101 on, in the order declared here (the
/// ids the code uses are 16, 18, 24-26, 41, 42, 49, 57, 58, 60, 100 and 211-274).
/// </summary>
public static class IDSeg
{
	public enum EActivityBeginID
	{
		CUMULATIVE_POINTS = 221,
		ACTIVE_EQUIPMENT_ENHANCEMENT_AMOUNT = 221,
		ACTIVE_EQUIPMENT_QUALITY_AMOUNT = 222,
		ACTIVE_EQUIPMENT_STAR_AMOUNT = 223,
		STAR_TOTAL_GENERALS_WEAPON = 224,
		STAR_TOTAL_EQUIP = 225,
		ACTIVE_GENERAL_LEV_AMOUNT = 226,
		ACTIVE_GENERAL_APTITUDE_AMOUNT = 227,
		ACTIVE_GENERAL_QUALITY_AMOUNT = 228,
		ACTIVE_GENERAL_STAR_AMOUNT = 229,
		ACTIVE_GENERAL_RANK_AMOUNT = 230,
		ARTIFACT_STRENGTH_AMOUNT = 231,
		TREASURE_LEV_AMOUNT = 232,
		TREASURE_QUALITY_AMOUNT = 233,
		TREASURE_STAR_AMOUNT = 243,
		CUMULATIVE_POINTS_END = 243,
		ACTIVE_ARENA_RANK = 274,

		ACTIVITY_CONTINUE_RECHARGE = 101,
		ACTIVITY_CONTINUE_RECHARGE_2 = 102,
		ACTIVITY_CONTINUE_RECHARGE_3 = 103,
		TEN_CONTINUE_RECHARGE = 104,
		TEN_CONTINUE_RECHARGE_2 = 105,
		TEN_CONTINUE_RECHARGE_3 = 106,
		DAILY_TASK = 107,
		WEEKLY_TASK = 108,
		GROWTHFUND = 109,
		GROWTHFUND_MONEY = 110,
	}

	public enum EActivityDetailType
	{
		COUNTRY_GROWTH_FUND = 111,
	}
}
