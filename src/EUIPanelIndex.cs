/// <summary>
/// Panel ids (CUIIDDefine / enUIPanelID) RoleGrowUpMainPanel reacts to: the growth screen (1102) and
/// the box award panel (1516). The others have no panel of their name: left at small numbers no
/// panel id uses.
/// </summary>
public enum EUIPanelIndex
{
	RoleGrowUpPanel = 1102,
	TestPanel = 1,
	BoxPanel = 1516,
	RoleExtendPanel = 3,
	ItemGetPanel = 4,
	UseItemGenerationEquipment = 5,
	UseItemGenerationTreasure = 6,
}
