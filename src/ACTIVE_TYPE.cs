/// <summary>
/// Activity type id of the WanHuaYan activity (WanHuaYanPanel, CConfig.ActivityType). Not numbered
/// by the code: a free activity id after those IDSeg takes (101-111). (Network.ACTIVE_TYPE, the
/// battle data request types, is another type inside namespace Network.)
/// </summary>
public enum ACTIVE_TYPE
{
	ACTIVE_WANHUAYAN = 112,
}
