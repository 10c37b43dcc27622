/// <summary>
/// Guard slot requests of CGuildWarData (CMsgCorpsBattleGeneralsOpt): Network.stCorpsBattleGeneralsOpt.TYPE
/// (1 set the generals, 2 take them off).
/// </summary>
public enum CorpsBattleGuardSlotOptType
{
	CorpsBattleOpt_Set = (int)Network.stCorpsBattleGeneralsOpt.TYPE.TYPE_SET_CORPS_BATTLE_GENERALS,
	CorpsBattleOpt_Reset = (int)Network.stCorpsBattleGeneralsOpt.TYPE.TYPE_QUIT_CORPS_BATTLE_GENERALS,
}
