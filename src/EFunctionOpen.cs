/// <summary>
/// Function open ids of the multi-player duplicate portal (CSocialPortal) and the extreme draw's
/// multi quick buy and equipment exchange (LotteryEquipExtremePanel). Not in CFunOpenConfig: free
/// ids (3014 after the duplicates, 8004 and 8005 after the draws).
/// </summary>
public enum EFunctionOpen
{
	MultiTeam = 3014,
	EFO_QuickBuySphereMulti = 8004,
	EFO_EquipmentReplace = 8005,
}
