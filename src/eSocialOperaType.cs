/// <summary>
/// Opera (story) steps of the event table (CEventUnitConfig.nType) as CSocialOperaTrigger runs
/// them in the world: the same codes CFightOperaTrigger runs in fights (1 drama dialogue, 11 pause,
/// 1000-1010 opera roles, effects and camera, 1216 the black screen, 1400 run an event). The shake
/// has no fight counterpart: a free code of the opera group, 1011.
/// </summary>
public enum eSocialOperaType
{
	Social_Opera_Type_Drama = 1,
	Social_Opera_Type_Sleep = 11,
	Social_Opera_Type_Create_Opera_Npc = 1000,
	Social_Opera_Type_Move_Opera_Npc = 1001,
	Social_Opera_Type_Opera_Npc_Play_Animator = 1003,
	Social_Opera_Type_Opera_Npc_Direction = 1004,
	Social_Opera_Type_Destroy_Opera_Npc = 1005,
	Social_Opera_Type_Opera_Npc_Effect_1 = 1006,
	Social_Opera_Type_Opera_Npc_Effect_2 = 1007,
	Social_Opera_Type_Camera_look_Opera_Npc = 1008,
	Social_Opera_Type_Camera_look_Opera_Pos = 1009,
	Social_Opera_Type_Camera_Move_Opera = 1010,
	Social_Opera_Type_Shake = 1011,
	Social_Opera_Type_Show_Black_Scene = 1216,
	Social_Opera_Type_Run_Event = 1400,
}
