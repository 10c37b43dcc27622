/// <summary>
/// Honor operation in stHonor.ucActionType (NetworkMgr, MSG_HONOR): Network.stHonor.TYPE, the codes
/// CPlayerInfoData sends (1 exchange, 2 query).
/// </summary>
public enum eHonorOptType
{
	HONOR_OPT_EXCHANGE = 1,		// stHonor.TYPE.ACT_EXCHANGE
	HONOR_OPT_QUERY = 2,		// stHonor.TYPE.ACT_QUERY
}
