/// <summary>
/// Guizhen requests of CGuiZhenData (CMsgRoleOpt, the generals message): Network.stRoleOpt.TYPE's
/// original-back codes (7 the general, 8 its item), the codes the compose reply reports them with
/// (eComposeFailType).
/// </summary>
public enum EM_OPERATIONG_TYPE
{
	EMOT_GUILDBRICKS = 7,			// Network.stRoleOpt.TYPE.ACT_GENERALS_ORIGINAL_BACK
	EMOT_GUIBRICKSTHEWEIAPONS = 8,	// Network.stRoleOpt.TYPE.ACT_GENERALS_ORIGINAL_ITEM_BACK
}
