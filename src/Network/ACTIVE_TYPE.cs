namespace Network
{
	///<summary>
	/// 请求方式
	///</summary>
	public enum ACTIVE_TYPE
	{
		ACT_TYPE_RANDOM_DATA = 0, // 战斗时和竞技场显示随机数据
		ACT_TYPE_INIT_ATTACK_GENERALS = 1, // 战斗数据初始化 战斗异常用
		ACT_TYPE_INIT_DEFEND_GENERALS = 2, // 竞技场用,获取对方布阵
		ACT_TYPE_INIT_FINISH = 3, // 初始化到 結束
	}
}
