/// <summary>
/// Result in stItemComposeFailOpt.ucActionType (NetworkMgr, MSG_ITEM_TYPE_COMPOSE_FAIL):
/// Network.stItemComposeFailOpt.TYPE (1-9 are handled as numbers). Guizhen sends a general (or its weapon)
/// back to its origin: the general back and item back codes.
/// </summary>
public enum eComposeFailType
{
	eFusionRoleSuccess = 10,		// ACT_TYPE_GENERALS_ORIGINAL_BACK
	eFusionEquipSuccess = 11,		// ACT_TYPE_GENERALS_ORIGINAL_ITEM_BACK
}
