using UnityEngine;
/// <summary>
/// 技能信息
/// </summary>
public class CFightRoleCheckTimeUnit
{
    /// <summary>
    /// 角色标识
    /// </summary>
    public long roleID;
    /// <summary>
    /// 技能时间
    /// </summary>
    public float time;
}
/// <summary>
/// 擂台赛战斗步骤记录结构
/// </summary>
public class CWheelWarFightStepRecordUnit
{
    /// <summary>
    /// 攻击方类型
    /// </summary>
    public int attackRoleTypeID;
    /// <summary>
    /// 防守方类型
    /// </summary>
    public int defendRoleTypeID;
    /// <summary>
    /// 攻击方排名
    /// </summary>
    public int attackRoleRank;
    /// <summary>
    /// 防守方排名
    /// </summary>
    public int defendRoleRank;
    /// <summary>
    /// 是否得胜
    /// </summary>
    public bool win;
}
