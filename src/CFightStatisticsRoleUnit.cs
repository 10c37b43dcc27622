/*
 * Records one dead role for fight statistics. Init stores the role's identity, side and time. For
 * a non-attendant with a statistics object, Init increments one or two counters on that object
 * once. IsFriendlyRole, IsEnemyRole and IsRole match by role type and exclude attendants.
 * IsSelfFrontRole checks only the side.
 */
using UnityEngine;

//战斗统计单位，角色死亡时增加一个统计单位，然后统计
public class CFightStatisticsRoleUnit
{
    private CFightStatistics m_statistics;
    private long m_roleServerID;
    private int m_roleFront;
    private int m_roleTypeID;
    private int m_roleType;
    private bool m_isAttendant;
    private float m_time;

    public CFightStatisticsRoleUnit()
    {
        
    }

    /// <summary>
    /// Counts the death once, at creation, into the given statistics; with none given (a rescue
    /// record) nothing is counted. Attendants are stored but never counted. Front 2 is the enemy
    /// side and front 1 is our side.
    /// </summary>
    public void Init(CFightStatistics statistics, long roleServerID,int roleFront,int roleTypeID,int roleType, bool isAttendant, float time)
    {
        m_statistics = statistics;
        m_roleServerID = roleServerID;
        m_roleFront = roleFront;
        m_roleTypeID = roleTypeID;
        m_roleType = roleType;
        m_isAttendant = isAttendant;
        m_time = time;

        if (m_isAttendant == false && m_statistics != null)
        {
            //非随从死亡时，统计数据
            //敌人单位死亡：
            //(1)计算歼灭敌军数，如果单位种类是障碍物，则计入毁坏机关数
            //我方单位死亡：
            //(2)计算损失武将数，如果死亡的是控制角色，则计数控制角色死亡数
            if (m_roleFront == CFightRole.ROLE_FRONT_ENEMY)
            {
                // An enemy destroy-object counts twice: one obstacle death adds 1 to destroyed
                // objects and 1 to killed enemies.
                if (m_roleType == CFightRole.ROLE_TYPE_DESTROY_OBJ)
                {
                    m_statistics.AddKillEnemyDestroyObjectRoleAmount();
                }
                m_statistics.AddKillEnemyRoleAmount();
            }
            else if (m_roleFront == CFightRole.ROLE_FRONT_SELF)
            {
                //判定，如果此角色时控制角色，则计数为控制角色死亡数
                if (CFightRole.controlRole1 != null && CFightRole.controlRole1.roleServerID == roleServerID)
                {
                    m_statistics.AddControlRoleDeadAmount();
                }
                else if (CFightRole.controlRole2 != null && CFightRole.controlRole2.roleServerID == roleServerID)
                {
                    m_statistics.AddControlRoleDeadAmount();
                }
                else if (CFightRole.controlRole3 != null && CFightRole.controlRole3.roleServerID == roleServerID)
                {
                    m_statistics.AddControlRoleDeadAmount();
                }
                else
                {
                    m_statistics.AddFriendlyRoleDeadAmount();
                }
            }
        }
    }

    //角色是不是我方角色
    public bool IsFriendlyRole(int roleTypeID)
    {
        // True only for a non-attendant of this role type on our side.
        if (m_isAttendant ==false && m_roleTypeID == roleTypeID && m_roleFront == CFightRole.ROLE_FRONT_SELF)
        {
            return true;
        }
        return false;
    }

    //角色是不是敌人
    public bool IsEnemyRole(int roleTypeID)
    {
        if (m_isAttendant == false && m_roleTypeID == roleTypeID && m_roleFront == CFightRole.ROLE_FRONT_ENEMY)
        {
            return true;
        }
        return false;
    }

    public bool IsRole(int roleTypeID)
    {
        // Matches the role type on either side, still excluding attendants.
        if (m_isAttendant == false &&m_roleTypeID == roleTypeID)
        {
            return true;
        }
        return false;
    }    

    public float GetTime()
    {
        return m_time;
    }

    public bool IsAttendant()
    {
        return m_isAttendant;
    }

    //是我方阵营的角色
    public bool IsSelfFrontRole()
    {
        if (m_roleFront == CFightRole.ROLE_FRONT_SELF)
        {
            return true;
        }
        return false;
    }

    public long GetServerID()
    {
        return m_roleServerID;
    }

}
