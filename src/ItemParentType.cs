/// <summary>
/// Item page of the equipment fragments (13, UIDuplicateSubDuplicatePoint.IsEquipFragmentAward).
/// </summary>
public enum ItemParentType
{
	Fragment = 13,
}
