/// <summary>
/// Lineup request actions (CMsgGeneralsEstablish): Network.stGeneralsEstablish.ACTIVE_TYPE.
/// </summary>
public enum enGeneralsEstablishOptType
{
	EST_OPT_QUERY_GENERALS = (int)Network.stGeneralsEstablish.ACTIVE_TYPE.ACT_TYPE_QUERTY,			// 1
	EST_OPT_MODIFY_GENERALS = (int)Network.stGeneralsEstablish.ACTIVE_TYPE.ACT_TYPE_ESTABLISH,		// 2
}
