/*
 * Collects per-fight results for condition checks. The Add methods bump plain counters, and two
 * lists hold records of dead and rescued roles. Other queries read live role state from
 * CFightRole's three control role slots and from CFightStage. The dead list answers per-type kill
 * and friendly-death checks and supplies the server id list, while the rescue list answers rescue
 * time by role type. Nothing here resets, so counts build up for the whole life of the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFightStatistics
{
    private int m_killEnemyRoleAmount;
    private int m_friendlyRoleDeadAmount;
    private int m_openTreasureTimes;
    private int m_controlRoleDeadAmount;
    private int m_killEnemyDestroyObjectRoleAmount;
    private List<CFightStatisticsRoleUnit> m_deadRoleList = new List<CFightStatisticsRoleUnit>();
    private List<CFightStatisticsRoleUnit> m_rescueRoleList = new List<CFightStatisticsRoleUnit>();

    public CFightStatistics()
    {
    }

    /// <summary>
    /// Returns true at the first dead record of the self front that is not an attendant. Attendant
    /// deaths never count here.
    /// </summary>
    private bool HaveSelfRoleDead()
    {
        for (int i = 0; i < m_deadRoleList.Count; i++)
        {
            if (m_deadRoleList[i].IsSelfFrontRole() && !m_deadRoleList[i].IsAttendant())
                return true;
        }
        return false;
    }

    public void AppendDeadRole(long roleServerID, int roleFront, int roleTypeID, int roleType, bool isAttendant)
    {
        //记录角色死亡 
        CFightStatisticsRoleUnit roleUnit = new CFightStatisticsRoleUnit();
        // Deaths store a time of 0 and the given attendant flag. Unlike rescues, they pass this
        // statistics object to the record.
        roleUnit.Init(this, roleServerID, roleFront, roleTypeID, roleType, isAttendant, 0);
        m_deadRoleList.Add(roleUnit);
    }

    public void AppendRescueRole(long roleServerID, int roleFront, int roleTypeID, int roleType, float time)
    {
        //记录角色抢救时间 
        CFightStatisticsRoleUnit roleUnit = new CFightStatisticsRoleUnit();
        // No statistics are given, so the rescue is recorded without being counted as a death.
        roleUnit.Init(null, roleServerID, roleFront, roleTypeID, roleType, false, time);
        m_rescueRoleList.Add(roleUnit);
    }

    public void AddTreasureTimes()
    {
        //战斗中开启次数 
        m_openTreasureTimes++;
    }

    public void AddKillEnemyRoleAmount()
    {
    	//击杀敌人个数
        m_killEnemyRoleAmount++;
    }

    public void AddControlRoleDeadAmount()
    {
	    //我方操控的角色死亡数 
        m_controlRoleDeadAmount++;
    }

    public void AddKillEnemyDestroyObjectRoleAmount()
    {
	    //击杀巡逻怪破坏生产点的敌方角色数量 
        m_killEnemyDestroyObjectRoleAmount++;
    }

    public void AddFriendlyRoleDeadAmount()
    {
	    //我方己方盟友死亡数量 
        m_friendlyRoleDeadAmount++;
    }

    /// <summary>
    /// Counts dead records whose IsEnemyRole matches the type id. This can differ from the overload
    /// below, which returns a counter that moves only when AddKillEnemyRoleAmount is called.
    /// </summary>
    public int GetKillEnemyRoleAmount(int roleTypeID)
    {
        int amount = 0;
        for (int i = 0; i < m_deadRoleList.Count; i++)
        {
            if (m_deadRoleList[i].IsEnemyRole(roleTypeID))
            {
                amount++;
            }
        }

        return amount;
    }

    public int GetKillEnemyRoleAmount()
    {
        return m_killEnemyRoleAmount;
    }

    public int GetFriendlyRoleDeadAmount()
    {
        return m_friendlyRoleDeadAmount;
    }

    public int GetOpenTreasureTimes()
    {
        return m_openTreasureTimes;
    }

    public int GetControlRoleDeadAmount()
    {
        return m_controlRoleDeadAmount;
    }

    public int GetKillEnemyDestroyObjectRoleAmount()
    {
        return m_killEnemyDestroyObjectRoleAmount;
    }

    /// <summary>
    /// Returns the time of the first rescue record for that type, or 0 when there is none. Use
    /// HaveRescueRole to tell a missing rescue apart from a rescue recorded at time 0.
    /// </summary>
    public float GetRescueRoleTime(int roleTypeID)
    {
        //查询抢救时间 
        for (int i = 0; i < m_rescueRoleList.Count; i++)
        {
            if (m_rescueRoleList[i].IsRole(roleTypeID) )
            {
                return m_rescueRoleList[i].GetTime();
            }
        }

        return 0;
    }

    public bool HaveRescueRole(int roleTypeID)
    {
        for (int i = 0; i < m_rescueRoleList.Count; i++)
        {
            if (m_rescueRoleList[i].IsRole(roleTypeID))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True as soon as any dead record matches the type as a friendly role. It does not count how
    /// many died.
    /// </summary>
    public bool IsFriendlyRoleDead( int roleTypeID)
    { 
        for (int i=0; i<m_deadRoleList.Count;i++)
        {
            if (m_deadRoleList[i].IsFriendlyRole(roleTypeID))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An empty control slot counts as full life (1), so with no control roles the result is 1. For
    /// example, lives of 30/100 and 80/100 with slot three empty give min(0.3, 0.8, 1) = 0.3. The
    /// multiply by 1f forces float division.
    /// </summary>
    public float GetControlRoleMinLifeScale()
    {
        float life1 = 1;
        float life2 = 1;
        float life3 = 1;
        if (CFightRole.controlRole1 != null)
        {
            life1 = CFightRole.controlRole1.life*1f / CFightRole.controlRole1.maxLife;   
        }
        if (CFightRole.controlRole2 != null)
        {
            life2 = CFightRole.controlRole2.life*1f / CFightRole.controlRole2.maxLife; 
        }
        if (CFightRole.controlRole3 != null)
        {
            life3 = CFightRole.controlRole3.life*1f  / CFightRole.controlRole3.maxLife;
        }

        return Mathf.Min(new float[] { life1, life2, life3 });
    }

    /// <summary>
    /// Counts the control slots holding a role whose isGiveDamage flag is set, giving a result from
    /// 0 to 3.
    /// </summary>
    public int GetControlRoleDamageAmount()
    {
        int damageAmount = 0;
        if (CFightRole.controlRole1 != null)
        {
            if (CFightRole.controlRole1.isGiveDamage)
            {
                damageAmount++;
            }
        }
        if (CFightRole.controlRole2 != null)
        {
            if (CFightRole.controlRole2.isGiveDamage)
            {
                damageAmount++;
            }
        }
        if (CFightRole.controlRole3 != null)
        {
            if (CFightRole.controlRole3.isGiveDamage)
            {
                damageAmount++;
            }
        }

        return damageAmount;
    }

    public float GetEnemyLifeScale(int roleTypeID)
    {
        //查询角色的剩余血量百分比。 
        CFightRole enemyRole = CFightStage.singleton.GetRoleByRoleTypeID(roleTypeID, CFightRole.ROLE_FRONT_ENEMY);
        if (enemyRole != null)
        {
            // Gives the remaining life as a fraction of max life, so 250 of 1000 gives 0.25. A
            // role the stage cannot find gives 0, the same as a dead one.
            return (enemyRole.life * 1f / enemyRole.maxLife);
        }

        return 0;
    }

    public int GetFriendlyRoleLifeAmount()
    {
        int liveAmount = 0;
        List<CFightRole> friendlyRoleList = CFightStage.singleton.GetAllRoles(CFightRole.ROLE_FRONT_SELF, false);
        for (int i = 0; i < friendlyRoleList.Count; i++)
        {
            // A role counts only when it is alive and differs from all three control roles. An
            // empty control slot matches no role.
            if (friendlyRoleList[i].life > 0 && (CFightRole.controlRole1 == null || CFightRole.controlRole1.roleID != friendlyRoleList[i].roleID) &&
                (CFightRole.controlRole2 == null || CFightRole.controlRole2.roleID != friendlyRoleList[i].roleID) &&
                (CFightRole.controlRole3 == null || CFightRole.controlRole3.roleID != friendlyRoleList[i].roleID))
            {
                liveAmount++;
            }
        }

        return liveAmount;
    }

    public List<long> GetAllDeadRoleID()
    {
        // Builds a new list on each call, in the order the deaths were recorded. Each record adds
        // one id, so a role recorded twice appears twice.
        List<long> idList = new List<long>();
        for (int i=0; i<m_deadRoleList.Count; i++)
        {
            idList.Add(m_deadRoleList[i].GetServerID());
        }

        return idList;
    }
}
