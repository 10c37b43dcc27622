/// <summary>
/// EFuncOperateActiveType, as its callers use it (OperateActivePanelSubLayoutItem1). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EFuncOperateActiveType
{
	FOATI_ARENA_RANK = 0,
	FOATI_PEERAGE = 1,
	FOATI_DUPLICATE_STEP = 2,
}
