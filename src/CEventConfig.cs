/*
 * Loads event.csv into an ordered list of CEventUnitConfig rows and, for a given ID, returns every
 * row carrying it. Rows are kept in a plain list with no deduplication, so many rows can share one
 * nID. LoaderSuccess clears and refills the list after a successful parse, and GetData scans it.
 * The constants name event codes in blocks: 1 to 17 for shared events, 1000 to 1400 for mainline
 * opera playback, 2000 to 2201 for in-duplicate events, and 3000 to 3207 for social events.
 */
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;


/// <summary>
/// 事件配置表。
/// </summary>
public class CEventConfig : SingletonConfig<CEventConfig>, IConfigLoader
{
	// 剧情创建角色类型
	public const int OPERA_CREATE_ROLE_TYPE_LOW = 0;
	public const int OPERA_CREATE_ROLE_TYPE_HIGH = 1;
	public const int OPERA_CREATE_ROLE_TYPE_OPERA = 2;
	
	// 公用事件定义
	public const int TYPE_COMMON_DIALOG = 1;					// 对话
	public const int TYPE_COMMON_SHOW_FIGHT = 2;				// 在战斗中显示普通对话
	public const int TYPE_COMMON_HIDE_FIGHT = 3;				// 在战斗中决定隐藏普通对话
	public const int TYPE_COMMON_NPC_DIALOG = 4;				// NPC对话
	public const int TYPE_COMMON_SHAKE_SCREEN = 10;				// 抖动屏幕
	/// <summary>
	/// The shared codes jump from 4 to 10; no codes from 5 to 9 are defined.
	/// </summary>
	public const int TYPE_COMMON_PAUSE_TIME = 11;				// 停顿时间
	public const int TYPE_COMMON_EXIT = 12;						// 退出按钮显示
	public const int TYPE_COMMON_TIME_PAUSE = 13;				// 暂停战斗
	public const int TYPE_COMMON_TIME_CONTINUE = 14;			// 继续战斗
	public const int TYPE_COMMON_SOUND_STATIC_EFFECT = 15;		// 播放背景音乐音效
	public const int TYPE_COMMON_BREAK_TIME = 16;				// 等待指令
	public const int TYPE_COMMON_EVENT_WAIT = 17;				// 改变副本事件等待状态
	
	
	// 副本主线剧情播放事件定义
	public const int TYPE_OPERA_CREATE_ROLE = 1000;				// 创建角色
	public const int TYPE_OPERA_MOVE_ROLE = 1001;				// 角色移动
	public const int TYPE_OPERA_PORTAL_ROLE = 1002;				// 角色传送
	public const int TYPE_OPERA_ACTION_ROLE = 1003;				// 角色动作
	public const int TYPE_OPERA_DIRECTION_ROLE = 1004;			// 控制角色朝向
	public const int TYPE_OPERA_DESTROY_ROLE = 1005;			// 销毁角色
	public const int TYPE_OPERA_EFFECT_ROLE = 1006;				// 显示角色相关特效
	public const int TYPE_OPERA_EFFECT_POS = 1007;				// 在指定位置显示特效
	public const int TYPE_OPERA_CAMERA_LOOK_ROLE = 1008;		// 将镜头对准指定角色
	public const int TYPE_OPERA_CAMERA_LOOK_POS = 1009;			// 将镜头对准指定位置
	public const int TYPE_OPERA_CAMERA_MOVE = 1010;				// 控制镜头移动
	
	
	/// <summary>
	/// Within the 1000s, the hundreds digit splits the codes: role and camera control (1000s),
	/// selection and naming (1100s), UI (1200s), control-role creation (1300) and running events
	/// (1400).
	/// </summary>
	public const int TYPE_OPERA_SELECT_ROLE = 1100;				// 选择身份
	public const int TYPE_OPERA_SELECT_ROLE_MOVE = 1101;		// 选择身份移动
	public const int TYPE_OPERA_CHOOSE_NAME = 1102;				// 取名
	public const int TYPE_OPERA_SELECT_ARMY_MOVE = 1103;		// 选择兵种移动
	public const int TYPE_OPERA_CHOOSE_NAME_CONFIRM = 1104;		// 取名确认
	public const int TYPE_OPERA_CAMERA_HORIZONTAL_POS = 1105;   // 战斗时镜头跟随指定怪物位置的横坐标变化
	
	/// <summary>
	/// The UI codes skip 1207. Paired show/hide and create/clear codes sit on adjacent numbers, for
	/// example 1214 and 1215.
	/// </summary>
	public const int TYPE_OPERA_UI_SHOW_AUTO_FIGHT = 1201;		// 显示自动战斗按钮
	public const int TYPE_OPERA_UI_HIDE_AUTO_FIGHT = 1202;		// 隐藏自动战斗按钮
	public const int TYPE_OPERA_UI_SHOW_SET = 1203;				// 显示设置按钮
	public const int TYPE_OPERA_UI_HIDE_SET = 1204;				// 隐藏设置按钮
	public const int TYPE_OPERA_UI_SHOW_SKILL = 1205;			// 显示Skill按钮
	public const int TYPE_OPERA_UI_HIDE_SKILL = 1206;			// 隐藏Skill按钮
	public const int TYPE_OPERA_UI_EFFECT_JOYSTICK = 1208;		// 摇杆效果
	public const int TYPE_OPERA_UI_EFFECT_NORMAL_ATTACK = 1209;	// 攻击按钮效果
	public const int TYPE_OPERA_UI_EFFECT_SELECT_ROLE = 1210;	// 战斗角色选择按钮效果
	public const int TYPE_OPERA_UI_EFFECT_DEFENCE_NPC = 1211;   // 显示保护NPC血条
	public const int TYPE_OPERA_UI_LOCK_ATTACK = 1212;			// 锁定攻击按钮
	public const int TYPE_OPERA_UI_LOCK_ROLE = 1213;			// 锁定角色选择按钮
	public const int TYPE_OPERA_UI_CREATE_MASK = 1214;			// 创建擦黑面板
	public const int TYPE_OPERA_UI_CLEAR_MASK = 1215;			// 撤销擦黑面板
	public const int TYPE_OPERA_UI_CREATE_BLACK = 1216;			// 创建遮黑面板
	public const int TYPE_OPERA_UI_CLEAR_BLACK = 1217;			// 撤销遮黑面板
	public const int TYPE_OPERA_UI_PIC = 1218;					// 图片
	public const int TYPE_OPERA_UI_CREATE_MASK_2 = 1219;		// 创建擦黑面板2
	public const int TYPE_OPERA_UI_CLEAR_MASK_2 = 1220;			// 撤销擦黑面板2
	
	public const int TYPE_OPERA_CREATE_CONTROL_ROLE = 1300;		// 创建操控角色
	
	public const int TYPE_OPERA_RUN_EVENT = 1400;				// 运行事件
	
	
	
	
	
	// 副本主线剧情副本事件定义
	public const int TYPE_CREATE_ROLE = 2000;					// 创建角色
	/// <summary>
	/// In-duplicate codes group as follows: the 2000s act on roles and the fight, the 2100s on
	/// monster and partner movement, skill cooldown and wave control, and the 2200s on pausing.
	/// </summary>
	public const int TYPE_CREATE_NEW_PICK_ROLE = 2001;			// 创建角色随机位置
	public const int TYPE_DESTROY_ROLE = 2006;					// 销毁角色
	public const int TYPE_KILL_ROLE = 2007;						// 杀死角色
	public const int TYPE_AUTO_FIGHT = 2008;					// 战斗自动控制
	public const int TYPE_STOP_AUTO_FIGHT = 2009;				// 终止自动控制
	public const int TYPE_GUIDE_ROLE_TO_POS = 2010;				// 带路
	public const int TYPE_SHOW_AIR_WALL = 2011;					// 显示空气墙低消息
	public const int TYPE_HIDE_AIR_WALL = 2012;					// 关闭空气墙低消息
	public const int TYPE_SHOW_LIGHTING_EFFECT = 2013;			// 显示闪电光效
	public const int TYPE_CONTROL_ROLE_STAND = 2014;			// 操控角色永久站立
	public const int TYPE_OPEN_TRAP = 2015;						// 打开陷阱
	public const int TYPE_CLOSE_TRAP = 2016;					// 关闭陷阱
	public const int TYPE_CHANGE_ROLE_FEATURE = 2017;			// 改变角色样貌
	public const int TYPE_FIGHT_LOSE = 2018;					// 战斗失败
	public const int TYPE_FIGHT_RESCUE_ROLE = 2019;				// 营救角色
	public const int TYPE_FIGHT_RESCUE_NPC = 2020;				// 营救NPC
	public const int TYPE_FIGHT_CAMERA_CONTROL_ROLE = 2021;		// 战斗镜头跟随操控角色（用于客户端设置镜头跟随的额外流程）
	
	
	public const int TYPE_MOVE_MONSTER = 2101;					// 怪物移动
	public const int TYPE_PORTAL_MONSTER = 2102;				// 角色传送
	public const int TYPE_DIRECTION_MONSTER = 2103;				// 控制角色朝向
	public const int TYPE_MOVE_ROLE = 2104;						// 伙伴移动
	public const int TYPE_PORTAL_ROLE = 2105;					// 伙伴传送
	public const int TYPE_DIRECTION_ROLE = 2106;				// 控制伙伴朝向
	
	public const int TYPE_CREATE_NEWBIE_ROLE_ATTENDANT = 2107;	// 创建特殊角色 - 新手用

	public const int TYPE_CLEAR_SKILL_CD = 2108;				// 清除CD时间
	
	public const int TYPE_STOP_CREATE_ENEMY_IN_FIGHT = 2109;	// 战斗中停止生成怪物波次
	public const int TYPE_START_CREATE_ENEMY_IN_FIGHT = 2110;	// 战斗中开始生成怪物波次
	
	public const int TYPE_DESTROY_LIGHTING_EFFECT = 2111;		// 关闭闪电光效
	public const int TYPE_CONTROL_ROLE_USED = 2112;				// 切换操控角色
	public const int TYPE_SHOW_ROLE_EFFECT = 2113;				// 显示角色效果和等级
	
	/// <summary>
	/// These carry the same description as TYPE_COMMON_TIME_PAUSE and TYPE_COMMON_TIME_CONTINUE but
	/// sit in the in-duplicate range.
	/// </summary>
	public const int TYPE_PAUSE = 2200;							// 暂停战斗
	public const int TYPE_CONTINUE = 2201;						// 继续战斗
	
	
	
	
	// 社会关系事件定义
	public const int TYPE_SCOIAL_OPERA_CREATE_ROLE = 3000;				// 创建角色
	/// <summary>
	/// Social codes 3000 to 3010 keep the last digits of their opera counterparts, so 3001 and 1001
	/// both move a role. No 3002 is defined to match 1002, and 3100 runs an event as 1400 does.
	/// </summary>
	public const int TYPE_SCOIAL_OPERA_MOVE_ROLE = 3001;				// 角色移动
	public const int TYPE_SCOIAL_OPERA_ACTION_ROLE = 3003;				// 角色动作
	public const int TYPE_SCOIAL_OPERA_DIRECTION_ROLE = 3004;			// 控制角色朝向
	public const int TYPE_SCOIAL_OPERA_DESTROY_ROLE = 3005;			// 销毁角色
	public const int TYPE_SCOIAL_OPERA_EFFECT_ROLE = 3006;				// 显示角色相关特效
	public const int TYPE_SCOIAL_OPERA_EFFECT_POS = 3007;				// 在指定位置显示特效
	public const int TYPE_SCOIAL_OPERA_CAMERA_LOOK_ROLE = 3008;		// 将镜头对准指定角色
	public const int TYPE_SCOIAL_OPERA_CAMERA_LOOK_POS = 3009;			// 将镜头对准指定位置
	public const int TYPE_SCOIAL_OPERA_CAMERA_MOVE = 3010;				// 控制镜头移动
	public const int TYPE_SCOIAL_OPERA_RUN_EVENT = 3100;				// 运行当前事件模块里相应事件ID的事件
	public const int TYPE_SCOIAL_OPERA_UI_BLACK_SCENE = 3207;           // 打开/关闭遮黑
	
	
	
	
	

	
	// 配置文件名
	public string strFileName = "event.csv";
	
	// 事件数据
	private List<CEventUnitConfig> configList = new List<CEventUnitConfig>();
	
	/// <summary>
	/// The list starts empty, so GetData finds nothing until LoaderSuccess has run.
	/// </summary>
	public CEventConfig()
	{
		
	}
	
	/// <summary>
	/// 当前文件需要转化编码
	/// </summary>
	/// <returns>需要</returns>
	public bool IsNeedConvertEncoding()
	{
		return true;
	}
	
	/// <summary>
	/// 加载配置 
	/// </summary>
	public void LoaderConfig()
	{
		LoadConfigData(strFileName);
	}
	
	/// <summary>
	/// 加载配置成功
	/// </summary>
	/// <param name="strFileName">文件名</param>
	/// <param name="buf">内容</param>
	public void LoaderSuccess(string strFileName, byte[] buf)
	{
		CSVFileHelper helper = new CSVFileHelper();
		bool bRet = helper.open(buf);
		// A parse failure returns before the clear, keeping the list from the previous load.
		if (!bRet) return;
		
		configList.Clear();
		
		// Rows are appended in the order helper.mapData enumerates them, and GetData returns
		// matches in that same order. The helper's key is ignored, and nID comes from Init.
		foreach(KeyValuePair<int, CSVFileHelper.stTrunkData> pair in helper.mapData)
		{
			CEventUnitConfig unitConfig = new CEventUnitConfig();
			unitConfig.Init(pair.Value);
			AppendData(unitConfig);
		}
	}
	
	
	/// <summary>
	/// 增加事件数据
	/// </summary>
	/// <param name="unit">事件数据</param>
	public void AppendData(CEventUnitConfig unit)
	{
		// There is no check for an existing nID: every call adds a row, so passing the same object
		// twice lists it twice.
		configList.Add(unit);
	}
	
	/// <summary>
	/// 根据触发ID 取得触发数据
	/// </summary>
	/// <param name="nID">触发ID</param>
	/// <returns>触发数据</returns>
	public List<CEventUnitConfig> GetData(int nID)
	{
		// Builds a new list on each call by scanning every row, so the cost grows with the table.
		// An unmatched ID gives an empty list, never null.
		List<CEventUnitConfig> list = new List<CEventUnitConfig>();

		for (int i = 0; i < configList.Count; i++)
		{
			if (configList[i].nID == nID)
			{
				list.Add(configList[i]);
			}
		}

		return list;
	}
	
}
