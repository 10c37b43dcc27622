/// <summary>
/// Event names of the world tour (NetworkMgr, MSG_TOP_PLAYER_SHOW): the name MainHUDMainPanelSubTip
/// registers.
/// </summary>
public class CWorldTourEvent
{
	public const string worldTourUIUpdate = "worldTourUIUpdate";
}
