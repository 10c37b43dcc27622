/*
 * CFightCheckOverlap.cs
 * 战场重叠计算
 * 2019/3/2
 */

using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 角色碰撞检测结果
/// </summary>
public class CFightCheckOverlapResult
{
    /// <summary>
    /// 无碰撞
    /// </summary>
    public const int NULL = 0;
    /// <summary>
    /// 左侧碰撞
    /// </summary>
    public const int LEFT = 1;
    /// <summary>
    /// 右侧碰撞
    /// </summary>
    public const int RIGHT = 2;

    /// <summary>
    /// 碰撞角色
    /// </summary>
    public CFightRole checkRole;
    /// <summary>
    /// 碰撞结果
    /// </summary>
    public int checkResult;
}

/// <summary>
/// Finds a living same-side role that crowds a role on its way to a target, and reports on which
/// side of its facing that role lies.
/// </summary>
public class CFightCheckOverlap
{
    /// <summary>
    /// 检测碰撞
    /// </summary>
    /// <param name="selfRole"></param>
    /// <param name="targetRole"></param>
    /// <returns></returns>
    public static CFightCheckOverlapResult Check(CFightRole selfRole, CFightRole targetRole)
    {
        CFightCheckOverlapResult result = new CFightCheckOverlapResult();
        float distance = 0;
        // Only roles nearer than the target count, so the target itself and anything beyond it are
        // ignored.
        float targetDistance = Vector3.Distance(selfRole.transform.position, targetRole.transform.position);
        float checkLimit = CStageDefine.FIGHT_TEAMMATE_OVER_LAP_DISTANCE_LIMIT;
        // checkLimit is the crowding radius; attendants use CStageDefine's attendant value
        // instead.
        if (selfRole.isAttendant)
        {
            checkLimit = CStageDefine.FIGHT_TEAMMATE_ATTENDANT_OVER_LAP_DISTANCE_LIMIT;
        }
        Dictionary<long, CFightRole> allFightRole = CFightStage.singleton.GetAllRole();
        var enumerator = allFightRole.GetEnumerator();
        // Returns on the first match in dictionary enumeration order, which is not necessarily the
        // nearest role.
        while (enumerator.MoveNext())
        {
            //跳过自己以及不同场
            if (enumerator.Current.Value != null && enumerator.Current.Value.roleFront == selfRole.roleFront && enumerator.Current.Value.animationStatus != (int)eAnimationStatus.Dead)
            {
                //计算距离
                distance = Vector3.Distance(enumerator.Current.Value.transform.position, selfRole.transform.position);
                //距离小于最小距离或者比目标的距离近
                if (distance < checkLimit && distance < targetDistance)
                {
                    //判断碰撞方向
                    Vector3 forward = selfRole.transform.forward;
                    Vector3 towardTarget = enumerator.Current.Value.transform.position - selfRole.transform.position;

                    // selfRole passes the filters above, but its zero offset gives a dot product
                    // of 0, so only roles strictly in front get past this test.
                    if (Vector3.Dot(forward, new Vector3(towardTarget.x, 0, towardTarget.z)) > 0)
                    {
                        Vector3 crossMultiplicationResult = Vector3.Cross(selfRole.transform.forward, enumerator.Current.Value.transform.position - selfRole.transform.position);
                        // Cross y = forward.z*dx - forward.x*dz. Facing +z, a role at (-1,0,1)
                        // gives -1, so LEFT; one at (1,0,1) gives 1, so RIGHT; a role dead ahead
                        // (y 0) counts as LEFT.
                        if (crossMultiplicationResult.y <= 0)
                        {
                            result.checkResult = CFightCheckOverlapResult.LEFT;
                            result.checkRole = enumerator.Current.Value;
                            return result;
                        }
                        else
                        {
                            result.checkResult = CFightCheckOverlapResult.RIGHT;
                            result.checkRole = enumerator.Current.Value;
                            return result;
                        }
                    }
                }
            }
        }
        // Reached only when no role qualifies, including when the role table is empty.
        result.checkResult = CFightCheckOverlapResult.NULL;
        result.checkRole = null;
        return result;
    }
}
