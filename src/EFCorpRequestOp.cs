/// <summary>
/// EFCorpRequestOp, as its callers use it (CorpMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EFCorpRequestOp
{
	AppointDeputyMaster = 0,
	RelieveDepusMaster = 1,
}
