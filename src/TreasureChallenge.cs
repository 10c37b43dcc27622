/// <summary>
/// Treasure challenge requests (CMsgTreasureChallengeOpt) of CDuplicateData: the server's codes,
/// Network.stTreasureChallengeOpt.TYPE (0 query .. 9 monster life reset, in the same order).
/// </summary>
public enum TreasureChallenge
{
	e_TreasureChallenge_Info = 0,
	e_TreasureChallenge_Enter = 1,
	e_TreasureChallenge_Reset = 2,
	e_TreasureChallenge_Query = 3,
	e_TreasureChallenge_BuyTimes = 4,
	e_TreasureChallenge_Award = 5,
	e_TreasureChallenge_Reset_BuyTimes = 6,
	e_TreasureChallenge_Buy_Buff = 7,
	e_TreasureChallenge_Auto_Battle = 8,
	e_TreasureChallenge_Reset_Fighter_Life = 9,
}
