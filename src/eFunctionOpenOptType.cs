/// <summary>
/// Function open action in stFunOpenOpt.ucActType (NetworkMgr, MSG_FUN_OPEN), compared with that byte
/// as it is: the reply to CPlayerInfoData.QueryFunOpen's query (0) carries the whole list, and the
/// server's sync (Network.stFunOpenOpt.TYPE.ACT_FUN_OPEN_SYNC, 1) a newly opened function.
/// </summary>
public static class eFunctionOpenOptType
{
	public const byte FUNCTION_OPT_SYNC = 0;		// stFunOpenOpt.TYPE.ACT_FUN_OPEN_QUERY
	public const byte FUNCTION_OPT_UPDATE = 1;		// stFunOpenOpt.TYPE.ACT_FUN_OPEN_SYNC
}
