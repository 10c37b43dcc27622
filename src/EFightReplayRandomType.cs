/// <summary>
/// EFightReplayRandomType, as its callers use it (CFightReplay). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EFightReplayRandomType
{
	FIGHT_REPLAY_RANDOM_ATTACK = 0,
	FIGHT_REPLAY_RANDOM_SKILLATTACK = 1,
	FIGHT_REPLAY_RANDOM_HIT_DODGE = 2,
	FIGHT_REPLAY_RANDOM_STATUS = 3,
	FIGHT_REPLAY_RANDOM_ATTENDANT_HIT_STATUS = 4,
	FIGHT_REPLAY_RANDOM_ATTENDANT_UNDERATTACK_STATUS = 5,
	FIGHT_REPLAY_RANDOM_AMIBT_SKILL = 6,
}
