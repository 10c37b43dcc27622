/// <summary>
/// City pub (CityPubPanel) definitions.
/// </summary>
public static class CCityEnum
{
	/// <summary>
	/// VIP function config ids (CFunCostConfig) of the pub's bandit invitations and free refreshes.
	/// </summary>
	public enum eFunUseID
	{
		fi_Refresh = CFunCostConfig.FUN_CONFIG_TYPE_USER_DRUNKERY_REFRESH_TIMES,		// 3012
		fi_Task = CFunCostConfig.FUN_CONFIG_TYPE_USER_DRUNKERY_TIMES,				// 300700
	}

	/// <summary>
	/// Guessing game answers: 0 is none; scissors to cloth are one run (the panel picks a random
	/// answer from pa_Scissors to pa_Cloth and steps from one to the next), the secret answer after.
	/// </summary>
	public enum ePubAnswer
	{
		pa_Scissors = 1,
		pa_Stone = 2,
		pa_Cloth = 3,
		pa_Secret = 4,
	}

	/// <summary>
	/// Pub award asked for by CityPubPanel (the code gives no number).
	/// </summary>
	public enum ePubReward
	{
		pr_FiveWin = 1,
	}
}
