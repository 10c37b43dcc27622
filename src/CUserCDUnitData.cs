using Network;

public class CUserCDUnitData
{
    public int nType;			//CD类型 1进阶CD 2装备强化CD 3体力恢复CD 4副本清CD 5科技CD 6远征复活CD 7商船CD 8世界刷怪CD 9雇佣兵Boss CD 10宝石购买CD
    /// <summary>
    /// Accumulated time, not remaining time.
    /// </summary>
    public int nCDTime;			// 从开始累计的时间
    public byte ucOperateFlag;	// 1表示操作该类型的CD
}
