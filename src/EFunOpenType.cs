/// <summary>
/// Corps functions of CorpMainPanel: function open ids of CFunOpenConfig.
/// </summary>
public enum EFunOpenType
{
	CorpRedPacket = CFunOpenConfig.FUN_TYPE_CORP_RED_PACKET,		// 4025
	CorpMissionUnLockTask = CFunOpenConfig.FUN_TYPE_CORP_TASK,		// 5003
	CorpDuplicate = CFunOpenConfig.FUN_TYPE_CORP_BOSS,				// 5004
}
