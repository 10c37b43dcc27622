using UnityEngine;

public class CStageDefine : MonoBehaviour {

	/// <summary>
	/// Shader.Find runs when the static fields are initialised, so a shader missing from the build
	/// leaves the matching field null.
	/// </summary>
	public static Shader HIGH_SHADER = Shader.Find("Shader Forge/Examples/vivid");			// 高品质
	public static Shader LOW_SHADER = Shader.Find("Unlit/Texture");							// 低品质
	public static Shader ZTD_SHADER = Shader.Find("Game/ZTDiffuse");
	public static Shader FLASH_SHADER = Shader.Find("VertexLit");							// 角色闪白

	/// <summary>
	/// Visual mode types: 1 is a role, 2 is an object.
	/// </summary>
	public static int STAGE_OBJECT_VISUAL_MODE_TYPE_ROLE = 1;										// 角色
	public static int STAGE_OBJECT_VISUAL_MODE_TYPE_OBJECT = 2;										// 物件

	/// <summary>
	/// Role status values: 0 is no status, 1 is fight.
	/// </summary>
	public static int STAGE_ROLE_STATUS_NONE = 0;													// 无状态
	public static int STAGE_ROLE_STATUS_FIGHT = 1;													// 战斗状态

	/// <summary>
	/// These strings name animator states, so each must match a state name in the animator
	/// controllers exactly, case included.
	/// </summary>
	public static string ROLE_ANIMATOR_STATUS_STAND = "stand";										// 待机
	public static string ROLE_ANIMATOR_STATUS_RUN = "run";											// 奔跑
	public static string ROLE_ANIMATOR_STATUS_ACT = "act";											// 动作（微动作）
	public static string ROLE_ANIMATOR_STATUS_DEAD = "dead";										// 死亡
	public static string ROLE_ANIMATOR_STATUS_ATTACK = "attack";									// 普通攻击
	public static string ROLE_ANIMATOR_STATUS_SKILL_ATTACK = "skillAttack";							// 释放技能
	public static string ROLE_ANIMATOR_STATUS_UNDERATTACK = "underAttack";							// 受击
	public static string ROLE_ANIMATOR_STATUS_OPEN_SHOW = "openshow";								// 展示
	/// <summary>
	/// Skill cast animator state name; it has no comment like the other states.
	/// </summary>
	public static string ROLE_ANIMATOR_STATUS_SKILL_CAST = "xuli";

	// CFightRole compares its animation status (the code AnimatorPlay records) under these names.
	public const int ROLE_ANIMATOR_STAND_STATUS = CStageActivityUnit.ANIMATION_STATUS_STAND;
	public const int ROLE_ANIMATOR_RUN_STATUS = CStageActivityUnit.ANIMATION_STATUS_RUN;
	public const int ROLE_ANIMATOR_ATTACK_STATUS_ONE = CStageActivityUnit.ANIMATION_STATUS_ATTACK1;
	public const int ROLE_ANIMATOR_ATTACK_STATUS_TWO = CStageActivityUnit.ANIMATION_STATUS_ATTACK2;
	public const int ROLE_ANIMATOR_ATTACK_STATUS_THREE = CStageActivityUnit.ANIMATION_STATUS_ATTACK3;
	public const int ROLE_ANIMATOR_SKILL_ATTACK_STATUS_ONE = CStageActivityUnit.ANIMATION_STATUS_SKILL_ATTACK1;
	public const int ROLE_ANIMATOR_SKILL_ATTACK_STATUS_TWO = CStageActivityUnit.ANIMATION_STATUS_SKILL_ATTACK2;
	public const int ROLE_ANIMATOR_SKILL_ATTACK_STATUS_THREE = CStageActivityUnit.ANIMATION_STATUS_SKILL_ATTACK3;
	public const int ROLE_ANIMATOR_UNDERATTACK_STATUS = CStageActivityUnit.ANIMATOR_STATUS_UNDERATTACK;
	public const int ROLE_ANIMATOR_SKILL_CAST_STATUS = CStageActivityUnit.ANIMATION_STATUS_SKILL_CAST;
	// No animator state records these two (transform visual and shapeshift play none), so the
	// checks against them never match.
	public const int ROLE_ANIMATOR_TRANSFORM_VISUAL_STATUS = -1;
	public const int ROLE_ANIMATOR_SHAPESHIFT_STATUS = -2;

	/// <summary>
	/// Update intervals in seconds.
	/// </summary>
	public static float NORMAL_UPDATE_LIMIT_TIME = 0.1f;											// 一般更新时间
	public static float SECOND_UPDATE_LIMIT_TIME = 1.0f;											// 秒表更新时间
	public static float HALF_SECOND_UPDATE_LIMIT_TIME = 0.5f;										// 半秒更新时间
	public static float ROLE_SAMPLE_POSITION_DISTANCE = 2.0f;										// 角色采样路径点半径（米）
	public static float COMBO_LIMIT_TIME = 0.05f;													// 攻击连击间隔时间（秒）
	public static float DEFAULT_NORMAL_ATTACK_INTERVAL = 0.1f;										// 默认普通攻击间隔时间（秒）
	public static float RESCUE_LIGHT_EFFECT_TIME = 1.0f;											// 点击后 营救光效效果出现时间
	public static float WORLD_CITY_CHECK_DISTANCE = 0.5f;											// 世界地图位置到达目标点检测半径（米）

	public static float FIGHT_BUDOKAI_CAMERA_ANIMATION_TIME = 1.5f;									// 战斗摄像机动画总时间
	public static float AI_UPDATE_LIMIT_TIME = 0.1f;												// 战斗AI刷新间隔
	public static float ATTENDANT_AI_UPDATE_LIMIT_TIME = 0.2f;										// 战斗辅助刷新间隔
	public static float FIGHT_END_DELAY_TIME = 1.0f;												// 战斗结束倒计时等待时间
	public static float ROLE_DEAD_OPEAR_DELAY_TIME = 1.0f;											// 角色死亡操作延迟
	/// <summary>
	/// A minor action plays at most once per 10 seconds.
	/// </summary>
	public static float ROLE_ACT_TIME_INTERVAL_LIMIT = 10f;											// 微动作间隔时间（秒）
	public static float FIGHT_TEAMMATE_OVER_LAP_DISTANCE_LIMIT = 0.5f;								// 战斗角色重叠距离限制阀值
	public static float FIGHT_TEAMMATE_ATTENDANT_OVER_LAP_DISTANCE_LIMIT = 0.3f;					// 战斗辅助角色重叠距离限制阀值
	public static float OVER_LAP_LOCK_UPDATE_TIME = 0.3f;											// 战斗角色重叠锁更新时间
	public static float ATTENDANT_OVER_LAP_LOCK_UPDATE_TIME = 0.2f;									// 战斗辅助角色重叠锁更新时间
	/// <summary>
	/// After 10 contested tries for the same spot, the role is moved there by force.
	/// </summary>
	public static int OVER_LAP_FORCE_MOVE_TIMES = 10;												// 争抢同一个位置超过该次数 强行移动角色到该位置
	public static float MULTIPLE_WHEEL_WAR_ROUND_WAIT_TIME = 3f;									// 多轮战回合数等待时间
	public static float FIGHT_ROLE_TIME_DATA_INTERVAL = 2.0f;										// 战斗角色记录时间数据间隔
	public static float OVER_LAP_MOVE_DISTANCE = 0.25f;												// 重叠角色的移动距离
	public static float ATTENDANT_OVER_LAP_MOVE_DISTANCE = 0.15f;									// 辅助角色重叠的移动距离
	public static float INIT_SAMPLE_POSITION_DISTANCE = 0.1f;										// 出生状态下 采样角色允许误差的半径
	public static float ROLE_STOP_DISTANCE_LIMIT = 0.01f;											// 角色停止距离限制阀值
	public static float SELF_ATTACK_TARGET_NULL_DISTANCE_LIMIT = 4.0f;								// 主角如果目标为空 则追击敌方控制方怪物
	public static float TEAMMATE_NEAR_TO_STAND_DISTANCE_LIMIT = 1.0f;								// 自动寻路目标角色靠近目标站立的距离
	public static int DRAG_MOVE_LIMIT_DISTANCE = 50;												// 拖动最大限制距离（像素）

	public static float ROLE_SPRINTNAV_SPEED = 5.0f;												// 角色冲刺移动速度
	public static float ROLE_MOVE_DAMAGE_SPEED = 5.0f;												// 角色撞击移动速度
	public static float ROLE_REPEATEDLY_SPRINTING_SPEED = 8.0f;										// 角色连续两段击多段击技能撞击跳跃速度
	public static float ROLE_TEAMMATE_FAR_MOVE_SPEED_SCALE = 1.5f;									// 角色离目标距离过远 移动速度倍数
	/// <summary>
	/// Distance beyond which the far-move speed scale of 1.5 is applied to a teammate.
	/// </summary>
	public static float ROLE_TEAMMATE_FAR_DISTANCE_LIMIT = 2f;

	public static float DEAD_BEGIN_DOWN_DELAY_TIME = 2.0f;											// 普通死亡受击飞行死亡受击飞行下落开始延迟
	public static float DEAD_BEGIN_DONW_FLYING_DELAY_TIME = 4.0f;									// 普通死亡受击飞行死亡受击飞行动画开始结束延迟
	public static float DEAD_DOWN_TIME = 1.0f;														// 普通死亡受击飞行下降的时间
	public static float ROLE_FLASH_TIME = 0.1f;														// 角色受击闪白时间
	public static float DEFEND_CREATE_ENEMY_DELAY_TIME = 3f;										// 守城战敌方角色没有血时 完全角色野指针问题出生延迟
	/// <summary>
	/// A role whose y falls below -100 counts as fallen to death.
	/// </summary>
	public static float HIT_FLY_POS_Y = -100f;														// 角色下坠死亡高度

	/// <summary>
	/// Time scale multipliers: 0.25 plays actions at a quarter of normal speed.
	/// </summary>
	public static float FIGHT_OVER_TIME_SCALE = 0.25f;												// 战斗结束倒计时后 角色的动作的流速度倍数
	public static float FIGHT_ROLE_ATTENDANT_SCALE = 0.75f;											// 战斗角色被辅助 动作流速度倍数
	public static float ROLE_RIGIDBODY_MASS = 10.0f;												// 角色刚体重量
	public static float ROLE_RIGIDBODY_DRAG = 5.0f;													// 角色刚体阻力
	public static float ROLE_ROUND_SIZE = 6.0f;														// 角色单位圆半径
	public static float ATTENDANT_ROLE_ROUND_SIZE = 3.0f;											// 辅助角色单位圆半径（界面显示时）
	public static float ENEMY_SELECT_ROUND_SIZE = 6.0f;												// 角色外围选择圆环半径
	public static float ROLE_SHADOW_ROUND_SIZE = 5.0f;												// 角色影子单位圆半径
	/// <summary>
	/// Flag value for the depth-test shader that sorts overlapping roles.
	/// </summary>
	public static int ROLE_ZTEST_SHADER_FLAG = 0;													// 解决角色之间的遮挡问题

	public static float FIGHT_JUMP_DISTANCE_LIMIT = 0.5f;											// 角色跳转 目标点到目标的距离限制
	public static float FIGHT_PULL_ROLE_DISTANCE_LIMIT = 0.5f;										// 角色拉取 目标点到目标的距离限制

	public static float SKILL_MOVE_TARGET_UP_POS = 0.25f;											// 技能角色攻击移动目标点上移

	public static float FIGHT_ROLE_FLASH_TINT_COLOR = 0.8f;											// 角色闪白颜色
	public static float FIGHT_ROLE_FLASH_TINT_COLOR_ALPHA = 1f;										// 角色闪白颜色透明度

	public static float SOCIAL_CAMERA_DISTANCE = 8.0f;												// 大世界摄像机 离目标角色的距离
	public static float SOCIAL_CAMERA_VIEW_ANGLE = 45.0f;											// 大世界摄像机观察角度
	public static float SOCIAL_CAMERA_VIWE_ROTATE = 0.0f;											// 大世界摄像机旋转角度
	public static float SOCIAL_CAMERA_FIELD_OF_VIEW = 30.0f;										// 大世界摄像机视角

	/// <summary>
	/// A movement speed above 1.2 times the expected speed counts as acceleration; 2 warnings are
	/// given.
	/// </summary>
	public static float PREVENT_ACCELERATE_SCALE = 1.2f;											// 防止加速器移动速度倍数
	public static int PREVENT_ACCELERATE_WARNING_TIMES = 2;											// 防止加速器警告次数

	public static float SOCIAL_ROLE_OBJECT_LOOK_AT_DISTANCE_LIMIT = 1.0f;							// 主角角色看向目的地距离限制
	/// <summary>
	/// The random pathing range of 0.4 is added to a base of 0.2, giving 0.6 in all.
	/// </summary>
	public static float SOCIAL_TASK_POSTION_RANDOM_DISTANCE = 0.4f;									// 大世界活动寻路范围调整 0.2+0.4
	public static float SOCIAL_FAMILY_TOWER_RANDOM_DISTANCE = 0.2f;									// 家族活动寻路范围调整
														
	/// <summary>
	/// All four anger color channels are 0, so only the power value of 2 differs from zero here.
	/// </summary>
	public static float FIGHT_BOSS_ANGER_COLOR_R = 0.0f;											// 战斗角色BOSS发怒颜色参数
	public static float FIGHT_BOSS_ANGER_COLOR_G = 0.0f;											// 战斗角色BOSS发怒颜色参数
	public static float FIGHT_BOSS_ANGER_COLOR_B = 0.0f;											// 战斗角色BOSS发怒颜色参数
	public static float FIGHT_BOSS_ANGER_COLOR_A = 0.0f;											// 战斗角色BOSS发怒颜色参数
	public static float FIGHT_BOSS_ANGER_POWER = 2.0f;												// 战斗角色BOSS发怒颜色参数

	public static float ROLE_STAND_CROSS_FACE_TIME = 0.2f;											// 角色待机动作间隔时间
	public static float ROLE_RUN_CROSS_FACE_TIME = 0.2f;											// 角色跑动动作间隔时间
	public static float ROLE_ACT_CROSS_FADE_TIME = 0.2f;											// 角色微动作间隔时间
	/// <summary>
	/// Random range for minor actions.
	/// </summary>
	public static float ROLE_ACT_RANDOM = 900f;														// 微动作随机数

	public static float SHAKE_SCREEN_TIME = 0.2f;													// 摄像机抖动震动时间
	public static float OBJECT_ACTION_DISTANCE_LIMIT = 0.75f;										// 互动物体交互距离阀值
	public static float SOCIAL_ROLE_ACTION_DISTANCE_LIMIT = 0.75f;									// 社交角色交互距离阀值
	public static float PARABOLA_UP_DISTANCE = 1.2f;												// 抛物线上升高度
	public static float TRAJECTORY_HIT_RADIUS = 2f;													// 技能命中半径
	public static float CALL_ROLE_FOLLOW_DISTANCE_LIMIT = 1f;										// 主角召唤后同行距离阀值

	public static float FIGHT_COUNTER_TOTAL_DELAY_TIME = 2.5f;										// 战斗结束倒计时总时间
	
	public static float ROLE_FLASH_OPEN_VALUE = 100f;												// 角色开闪开关

	public static float FIGHT_CAMERA_TWEEN_DISTANCE_LIMIT = 3f;										// 战斗推远镜头距离检测
	public static float FIGHT_CAMERA_TWEEN_DISTANCE_CHAGNE_SCALE = 0.75f;							// 战斗推远镜头倍数
	public static float FIGHT_CAMERA_TWEEN_DISTANCE_CHANGE_BACK_SCALE =0.75f;						// 战斗后拉镜头倍数

	public static float FIGHT_AMBIT_SKILL_IN_TIME_SCALE = 0.25f;									// 战斗绝技入场流速度
	public static float FIGHT_AMBIT_SKILL_OUT_TIME_SCALE =  0.25f;									// 战斗绝技出场流速度


	/// <summary>
	///		triple rain shadow
	/// </summary>
	public static int STAGE_DYNAMIC_SHADOW_TEXTURE_SIZE = 256;
	/// <summary>
	/// The shadow render texture is 256 by 256; the values below size the shadow camera.
	/// </summary>
	public static float STAGE_DYNAMIC_SHADOW_ROUND_SIZE = 10f;
	public static float STAGE_DYNAMIC_SHADOW_CAMERA_FIELDOFVIEW = 1.0f;
	public static float STAGE_DYNAMIC_SHADOW_CAMERA_MOVE_UP = 1.0f;
	public static float STAGE_DYNAMIC_SHADOW_CAMERA_FIELDOFVIEW_MAIN_HUD = 3.0f;

	/// <summary>
	///		android low quality
	/// </summary>
	public static int ANDROID_LOW_QUALITY_PROCESSOR_COUNT_LIMIT = 4;	// android emulator core count
	/// <summary>
	/// Devices with no more than these core counts or memory sizes, in MB, are treated as low
	/// quality.
	/// </summary>
	public static int ANDROID_LOW_QUALITY_MEMORY_SIZE_LIMIT = 2048;		// android emulator memory size
	public static int ANDROID_LOW_QUALITY_GRAPHIC_MEMORY_SIZE_LIMIT = 1024;	// android emulator graphic memory size
	public static int IOS_LOW_QUALITY_MEMORY_SIZE_LIMIT = 1024;			// ios emulator memory size

	/// <summary>
	///		role collider
	/// </summary>
	public static float ROLE_COLLIDER_UP_MOVE = 0.5f;	// 角色碰撞体上移 半高
	/// <summary>
	/// Collider radius 0.5 and height 0.75, raised by 0.5 so the bottom sits near the role's feet.
	/// </summary>
	public static float ROLE_COLLIDER_SIZE = 0.5f;		// 角色碰撞体半径
	public static float ROLE_COLLIDER_HIGH = 0.75f;		// 角色碰撞体高度

	public static int FIGHT_REPORT_CHECK_POWER_ZERO = 0;	// 战力检查 战力为零时 

	public static float DEFAULT_TASK_TIME = 0.3f;			// 目标点为空时 默认的目标点持续时间

	public static float EVENT_DIALOG_DELAY_DESTROY_TIME = 5.0f;  // 对话事件角色短时间内不播放事件

	public static float FIGHT_CREATE_ROLE_SELF_DELAY_TIME = 0.3f;	// 自己产生延迟出生
	public static float FIGHT_CREATE_ROLE_DELAY_TIME = 0.2f;	// 角色产生延迟出生
	public static float SOCIAL_CREATE_ROLE_DELAY_TIME = 0.2f;	// 社交地图角色产生延迟出生

	/// <summary>
	///		60 * 10000 frame / fps = frame off / (60 * 60) s
	/// </summary>
	public static int FRAME_RATE_NORMAL = 40;
	/// <summary>
	/// Target frame rates: 40 in normal scenes, 30 in fights and on iOS.
	/// </summary>
	public static int FRAME_RATE_FIGHT = 30;
	public static int FRAME_RATE_IOS = 30;
	/// <summary>
	/// Visual ID of the first role loaded.
	/// </summary>
	public static int FIRST_LOAD_ROLE_VISUAL_ID = 101;	// 城市ZRenSlots11

	/// <summary>
	///		红点刷新时间
	/// </summary>
	public static float UI_RED_POINT_CHECK_TIME = 0.5f;
	
	/// <summary>
	///		世界BOSS排行榜刷新间隙时间
	/// </summary>
	public static float UI_BOSS_CHECK_LIST_TIME = 5.0f;
	
	/// <summary>
	///		世界BOSS快速刷新间隙时间
	/// </summary>
	public static float UI_BOSS_CHECK_LIST_TIME_FAST = 2.5f;

	/// <summary>
	///		世界BOSS快速刷新线
	/// </summary>
	public static float UI_BOSS_FAST_LIFE_SCALE = 0.3f;

	/// <summary>
	///		家族BOSS缩放
	/// </summary>
	public static float STAGE_FAMILY_BOSS_SCALE_X = 2f; 
	/// <summary>
	/// Family boss scale: 2 by 2.5 by 2, taller than wide; the resource boss keeps scale 1.
	/// </summary>
	public static float STAGE_FAMILY_BOSS_SCALE_Y = 2.5f;
	public static float STAGE_FAMILY_BOSS_SCALE_Z = 2f;

	public static float STAGE_FAMILY_RES_BOSS_SCALE_X = 1f;
	public static float STAGE_FAMILY_RES_BOSS_SCALE_Y = 1f;
	public static float STAGE_FAMILY_RES_BOSS_SCALE_Z = 1f;

	/// <summary>
	///		世界BOSS缩放
	/// </summary>
	public static float STAGE_WORLD_BOSS_SCALE_X = 2f;
	/// <summary>
	/// World boss scale matches the family boss: 2 by 2.5 by 2.
	/// </summary>
	public static float STAGE_WORLD_BOSS_SCALE_Y = 2.5f;
	public static float STAGE_WORLD_BOSS_SCALE_Z = 2f;

	// Nav mesh area mask of walkable ground: the 1 the other NavMesh.SamplePosition calls pass.
	public const int OBSTACLE_WALK_ABLE = 1;

	// Action types of a life change (CFightRole.Up / CFightStage.AppendFightRoleDamageData) that the
	// code names: the numbered ones it passes are 1 attack, 2 skill, 3 status, 4 rebound, 5 vampire,
	// 6, 7, 12 and 13; these take the free numbers in order.
	public const int DAMAGE_TYPE_KILL = 8;
	public const int DAMAGE_TYPE_SURVIVAL_TIME_KILL = 9;
	public const int DAMAGE_TYPE_CALL_ROLE_KILL = 10;
	public const int DAMAGE_TYPE_FULL_HP_ENLARGE = 11;
	public const int DAMAGE_TYPE_RELIVE = 14;

	// Model quality of an opera role (CSocialStage.ActionCreateOperaRole); the code gives no number:
	// 0 is the plain model, the opera model 1.
	public enum ROLE_MODEL_QUALITY_ENUM
	{
		ROLE_MODEL_QUALITY_OPERA = 1,
	}
}
