/// <summary>
/// Corps member positions (CorpMainPanel), as CStringUtils.GetCorpPosition names them: 1 leader,
/// 2 deputy leader.
/// </summary>
public enum ECorpPosition
{
	Master = 1,
	DeputyMaster = 2,
}
