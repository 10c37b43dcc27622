/// <summary>
/// Runtime state of a world monster; position, model and names are filled from MonsterNPC config by
/// batch ID and NPC ID.
/// </summary>
public class CWorldMonsterUnitData
{
    /// <summary>
    /// A running value that starts from the original index, not a config key.
    /// </summary>
    public int nID;		// 怪物ID 原先的下标，现别的系统用到了这个字段，被修改成从下标开始的自动累计值(opRole表新加的字段AutoInc)
    public int nBatchID;	// 批次ID
    public int nNpcID;		// NPC ID
    public int nMonsterType;	// 该字段无用
    public int nPosX;		// X 坐标
    public int nPosY;		// Y 坐标
    public int nPosZ;		// Z 坐标
    public int nDuplicateID;	// 副本ID
    public int nDialogunID;		// 对话ID
    public int nVisualModelID;	// 视图模式ID
    public int nStatus;		    // NPC是否被攻击 1:被攻击 0:复位
    public int nClassifyType;   // 分类类型 7：军团BOSS
    public string strMonsterName = string.Empty;	// 怪物名字

    /// <summary>
    /// 从配置表中初始化怪物数据
    /// </summary>
    public void InitConfigData()
    {
        // If no config matches the batch and NPC pair, the fields keep their earlier values and
        // the name may stay empty.
        CMonsterNPCUnitConfig unit = CConfig.MonsterNPC.GetUnitConfig(nBatchID, nNpcID);
        if (unit != null)
        {
            nVisualModelID = unit.nVisualModelID;
            nPosX = unit.nPosX;
            nPosY = unit.nPosY;
            nPosZ = unit.nPosZ;
            nDuplicateID = unit.nDuplicateID;
            nClassifyType = unit.nClassify;
            nDialogunID = unit.nTalkID;
            strMonsterName = unit.strNPCName;
        }
    }

    /// <summary>
    /// 获取视图资源配置
    /// </summary>
    /// <returns></returns>
    public CStageObjectVisualUnitConfig GetVisualConfig()
    {
        return CConfig.StageObjectVisual.GetData(nVisualModelID);
    }

    /// <summary>
    /// 是否为战斗中
    /// </summary>
    public bool isInBattle
    {
        get
        {
            // Status 1 is the only value treated as in battle; any other value counts as reset.
            return nStatus == 1;        // 1战斗中
        }
    }

    public string GetName()
    {
        return CStringUtils.GetStringByWorldMonsterClassify(strMonsterName, nClassifyType);
    }
}
