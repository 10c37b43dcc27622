/// <summary>
/// eSocialOperaType, as its callers use it (CSocialOperaTrigger). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eSocialOperaType
{
	Social_Opera_Type_Drama = 0,
	Social_Opera_Type_Sleep = 1,
	Social_Opera_Type_Shake = 2,
	Social_Opera_Type_Create_Opera_Npc = 3,
	Social_Opera_Type_Move_Opera_Npc = 4,
	Social_Opera_Type_Opera_Npc_Play_Animator = 5,
	Social_Opera_Type_Opera_Npc_Direction = 6,
	Social_Opera_Type_Destroy_Opera_Npc = 7,
	Social_Opera_Type_Opera_Npc_Effect_1 = 8,
	Social_Opera_Type_Opera_Npc_Effect_2 = 9,
	Social_Opera_Type_Camera_look_Opera_Npc = 10,
	Social_Opera_Type_Camera_look_Opera_Pos = 11,
	Social_Opera_Type_Camera_Move_Opera = 12,
	Social_Opera_Type_Run_Event = 13,
	Social_Opera_Type_Show_Black_Scene = 14,
}
