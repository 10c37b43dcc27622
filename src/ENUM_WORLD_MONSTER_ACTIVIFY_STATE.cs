/// <summary>
/// ENUM_WORLD_MONSTER_ACTIVIFY_STATE, as its callers use it (WorldMonsterMapPanel). The code gives no numbers for these:
/// open is the state the server sends when the event starts (GameDefine.ACTIFVIFY_WORLD_MONSTER_STATE.ACTIFVIFY_START,
/// CSocialStage's "start").
/// </summary>
public enum ENUM_WORLD_MONSTER_ACTIVIFY_STATE
{
	ENUM_WORLD_MONSTER_ACTIVIFY_STATE_OPEN = 1,
}
