/// <summary>
/// Corps member positions (GuildWarHUDSubMiniMap), as CStringUtils.GetCorpPosition names them:
/// 1 leader, 2 deputy leader.
/// </summary>
public enum E_CorpsPosition
{
	E_CorpsPosition_Commander = 1,
	E_CorpsPosition_DeputyCommander = 2,
}
