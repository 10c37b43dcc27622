/// <summary>
/// EUIPanelIndex, as its callers use it (RoleGrowUpMainPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EUIPanelIndex
{
	RoleGrowUpPanel = 0,
	TestPanel = 1,
	BoxPanel = 2,
	RoleExtendPanel = 3,
	ItemGetPanel = 4,
	UseItemGenerationEquipment = 5,
	UseItemGenerationTreasure = 6,
}
