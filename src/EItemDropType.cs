/// <summary>
/// Drop types of an item's source (CItemDropSubUnitConfig.nDropType), as Utils.JumpPanel numbers
/// them (DROP_UI_TYPE): 3 activities, 4/5 normal/elite duplicates, 17/18 their wipe (sweep) forms,
/// which the code treats like 4 and 5, 7 shops, 202 peerage (honour).
/// </summary>
public enum EItemDropType
{
	NormalDuplicateWipe = 17,
	EssenceDuplicateWipe = 18,
	ManualActivity = 3,
	Shop = 7,
	Honour = 202,
	NormalDuplicate = 4,
	EssenceDuplicate = 5,
}
