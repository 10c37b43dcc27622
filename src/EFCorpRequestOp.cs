/// <summary>
/// EFCorpRequestOp, as its callers use it (CorpMainPanel, against the ucOperate of a membership
/// reply): the server's operation codes, Network.stCorpsApplyOpt.OPERATE.
/// </summary>
public enum EFCorpRequestOp
{
	AppointDeputyMaster = (int)Network.stCorpsApplyOpt.OPERATE.OPERATE_CORPS_POSITION_UP,		// 14
	RelieveDepusMaster = (int)Network.stCorpsApplyOpt.OPERATE.OPERATE_CORPS_POSITION_DOWN,	// 15
}
