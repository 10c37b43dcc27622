/*
 * Keeps the active CFightStatus objects of one fight role and exposes their combined effect. That
 * effect takes two forms: numeric attribute totals, which RefreshStatusAddition rebuilds, and
 * count fields, which the Have queries treat as active above zero. AddStatus looks up the status
 * config, builds the status by its type and filters it against invincibility and immunity. It then
 * either stacks it onto an existing status with the same config ID or appends it and calls
 * OnEnter. Expiry, damage absorption and every removal method drop an entry by calling DestroySelf
 * before taking it out of the list. NormalStatus, ControlStatus and EveryStatus define what
 * entering does for their kind.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色状态数据类
/// 角色状态数据类
/// 角色状态数据类
/// </summary>
public class CFightRoleStatus
{
    //--------------------基础属性基础常量-------------------
    public const int DEFAULT_LIFE_CURE = 1000;


    //-------------------基础属性-----------------

    public int physicalAttackStatusAddition;  //物攻
    public int magicAttackStatusAddition;     //法攻
    public int physicalDefendStatusAddition;  //物防
    public int magicDefendStatusAddition;     //法防
    public float moveSpeedStatusAddition;     //移速
    public float attackSpeedStatusAddition;   //攻速
    public int physicalPenetrationStatusAddition;      //物穿
    public int magicPenetrationStatusAddition;         //法穿
    public int physicalVampireStatusAddition;          //物吸
    public int magicVampireStatusAddition;             //法吸
    public int critStatusAddition;                     //暴击
    public int critDamageStatusAddition;               //暴击伤害
    public int critDamageProtectiveStatusAddition;     //暴击伤害减免
    public int hitStatusAddition;                      //命中
    public int resistPhysicalPenetrationStatusAddition;    //物穿抗性
    public int resistMagicPenetrationStatusAddition;       //法穿抗性
    public int physicalReboundStatusAddition;              //物理反伤
    public int magicReboundStatusAddition;                 //法术反伤
    public int resistCritStatusAddition;                 //暴击抗性
    public int dodgeStatusAddition;                   //闪避
    public int lifeCureStatusAddition;				//治疗效果

    /// <summary>
    /// The Have queries read the counts from here down as active whenever they are above zero; this
    /// class itself only zeroes them, in ClearAllStatus.
    /// </summary>
    public int nChaosCount;				//混乱
    public int nGlamourCount;			//魅惑

    public int nNoAttackAndSkillCount;	//禁普攻和技能
    public int nNoSkillCount;			//禁技能

    public int nImmuneControlMoveCount;    //免疫控制位移
    public int nImmuneMoveCount;           //免疫位移（包含控制位移）
    public int nImmuneDecreaseCount;	//免疫debuff
    public int nImmuneTauntCount;		//免疫嘲讽
    public int nImmuneSilentCount;		//免疫沉默
    public int nImmunePhysicsDamageCount;    //免疫物理伤害
    public int nImmuneMagicDamageCount;    //免疫法术伤害
    public int nImmuneAllDamageCount;    //免疫所有伤害
    public int nImmuneSkillEffectCount;    //免疫技能效果
    public int nImmuneControlCount;    //免疫控制

    public int nInvincibleCount;	    //无敌
    public int nTauntCount;			    //嘲讽

    private CFightRole m_role;          //角色
    private CFightRole m_attackRole;    //攻击角色

    /// <summary>
    /// ChangeShieldLife keeps this at 0 or above.
    /// </summary>
    private int m_shieldLife;			//护盾值

    /// <summary>
    /// Active statuses in the order they were added; UpdateInfo, AbsorbDamage and OnEveryEffect
    /// visit them in this order.
    /// </summary>
    private List<CFightStatus> m_statusList = new List<CFightStatus>();


    public CFightRole GetRoleInfo()
    {
        return m_role;
    }

    /// <summary>
    /// Must run before the statuses re-add their values, otherwise each refresh would stack on top
    /// of the previous totals.
    /// </summary>
    private void ResetStatusAddition()
    {
        //base
        physicalAttackStatusAddition = 0;  //物攻
        magicAttackStatusAddition = 0;     //法攻
        physicalDefendStatusAddition = 0;  //物防
        magicDefendStatusAddition = 0;     //法防
        moveSpeedStatusAddition = 0f;     //移速
        attackSpeedStatusAddition = 0f;   //攻速
        physicalPenetrationStatusAddition = 0;      //物穿
        magicPenetrationStatusAddition = 0;         //法穿
        physicalVampireStatusAddition = 0;          //物吸
        magicVampireStatusAddition = 0;             //法吸
        critStatusAddition = 0;                     //暴击
        critDamageStatusAddition = 0;               //暴击伤害
        critDamageProtectiveStatusAddition = 0;     //暴击伤害减免
        hitStatusAddition = 0;                      //命中
        resistPhysicalPenetrationStatusAddition = 0;    //物穿抗性
        resistMagicPenetrationStatusAddition = 0;       //法穿抗性
        physicalReboundStatusAddition = 0;              //物理反伤
        magicReboundStatusAddition = 0;                 //法术反伤
        resistCritStatusAddition = 0;                 //暴击抗性
        dodgeStatusAddition = 0;                   //闪避
        lifeCureStatusAddition = 0;				//治疗效果
    }

	// 初始化
	public void Init(CFightRole role)
	{
		// Must be called before AddStatus, which uses m_role directly for the immunity check and
		// the role ID.
		m_role = role;
	}

	/// <summary>
	/// 刷新状态信息
	/// </summary>
    public void RefreshStatusAddition()
    {
        // Rebuilds the totals from scratch: zero every addition, let each active status add its
        // share through UpdateInfo, then notify listeners with the role ID. Removed statuses
        // simply stop contributing, which is why the removal paths that consult
        // RemoveRefreshStatusAddition call this afterward.
        ResetStatusAddition();
        for (int i = 0; i < m_statusList.Count; i++)
        {
            m_statusList[i].UpdateInfo(this);
        }
        if (m_role != null)
            EventDispatcher.GameWorld.DispatchEvent("fightRoleUpdateStatusAddtion",
                                                    m_role.roleID);
    }

	// 检查状态时间
	public void CheckStatusTime()
	{
		// An entry has expired once the stage's fightTime reaches its endTime; live entries get
		// OnEveryEffect on each call. needFractionAttr records whether any expired status asked
		// for the totals to be rebuilt.
		bool needFractionAttr = false;
		for (int i = 0; i < m_statusList.Count; i++)
		{
            if (CFightStage.singleton.fightTime >= m_statusList[i].endTime)
            {
                if(m_statusList[i].RemoveRefreshStatusAddition())
                    needFractionAttr = true;
                m_statusList[i].DestroySelf(this);
                m_statusList[i] = null;
                m_statusList.RemoveAt(i);
                // Stepping i back after RemoveAt makes the element that shifted into slot i the
                // next one checked. With [A, B, C] and A expiring at i = 0, the list becomes [B,
                // C] and the loop revisits index 0 for B. The other removal loops below use the
                // same step.
                i--;
            }
            else
            {
                //特殊状态每桢可能会触发属性等变化
                m_statusList[i].OnEveryEffect(this);
            }
            if (needFractionAttr)
                RefreshStatusAddition();
        }
	}

    public bool HaveStatus()
    {
        if (m_statusList.Count > 0)
            return true;
        return false;
    }

    /// <summary>
    /// 存在混乱状态
    /// </summary>
    public bool HaveChaosStatus()
    {
        return nChaosCount > 0;
    }

    /// <summary>
    /// 存在魅惑状态
    /// </summary>
    public bool HaveGlamourStatus()
    {
        return nGlamourCount > 0;
    }

    /// <summary>
    /// 存在禁止位移状态
    /// </summary>
    public bool HaveImmuneControlMoveStatus()
    {
        return nImmuneControlMoveCount > 0;
    }

    /// <summary>
    /// 存在禁止位移状态
    /// </summary>
    public bool HaveImmuneMoveStatus()
    {
        return nImmuneMoveCount > 0;
    }

    /// <summary>
    /// 存在禁止普攻和技能状态
    /// </summary>
    public bool HaveNoAttackAndSkillAttackControlStatus()
    {
        return nNoAttackAndSkillCount > 0;
    }

    /// <summary>
    /// 存在禁止技能状态
    /// </summary>
    public bool HaveNoSkillAttackControlStatus()
    {
        return nNoSkillCount > 0;
    }

    /// <summary>
    /// 存在免疫debuff状态
    /// </summary>
    public bool HaveImmuneDecreaseStatus()
    {
        return nImmuneDecreaseCount > 0;
    }

    /// <summary>
    /// 存在免疫嘲讽状态
    /// </summary>
    public bool HaveImmuneTauntStatus()
    {
        return nImmuneTauntCount > 0;
    }

    /// <summary>
    /// 存在免疫沉默状态
    /// </summary>
    public bool HaveImmuneSilentStatus()
    {
        return nImmuneSilentCount > 0;
    }

    /// <summary>
    /// 存在免疫物理伤害状态
    /// </summary>
    public bool HaveImmunePhysicsDamageStatus()
    {
        return nImmunePhysicsDamageCount > 0;
    }

    /// <summary>
    /// 存在免疫法术伤害状态
    /// </summary>
    public bool HaveImmuneMagicDamageStatus()
    {
        return nImmuneMagicDamageCount > 0;
    }

    /// <summary>
    /// 存在免疫所有伤害状态
    /// </summary>
    public bool HaveImmuneAllDamageStatus()
    {
        return nImmuneAllDamageCount > 0;
    }

    public bool HaveImmuneControlStatus()
    {
        return nImmuneControlCount > 0;
    }

    /// <summary>
    /// 存在无敌状态
    /// </summary>
    public bool HaveInvincibleStatus()
    {
        return nInvincibleCount > 0;
    }

    /// <summary>
    /// 存在嘲讽状态
    /// </summary>
    public bool HaveTauntStatus()
    {
        return nTauntCount > 0;
    }

    /// <summary>
    /// 存在免疫伤害状态
    /// </summary>
    public bool HaveImmuneDamageStatus(int damageType)
    {
        // All-damage immunity covers every type. Types 1 and 2 also yield to their own physical or
        // magic immunity or to invincibility, type 3 only to invincibility, and any other type
        // only to all-damage immunity.
        if(HaveImmuneAllDamageStatus())
        {
            return true;
        }
        if(damageType == 1)
        {
            if(HaveImmunePhysicsDamageStatus() || HaveInvincibleStatus())
            {
                return true;
            }
        }
        else if (damageType == 2)
        {
            if (HaveImmuneMagicDamageStatus() || HaveInvincibleStatus())
            {
                return true;
            }
        }else if(damageType == 3)
        {
            if (HaveInvincibleStatus())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 存在免疫技能效果状态
    /// </summary>
    public bool HaveImmuneSkillEffectStatus()
    {
        return nImmuneSkillEffectCount > 0;
    }

    public void ClearControlStatusSleep()
    {
        // Removes every status whose AttackClear reports true; the attribute totals are not
        // rebuilt here.
        for (int i = 0; i < m_statusList.Count; i++)
        {
            if (m_statusList[i].AttackClear())
            {
                m_statusList[i].DestroySelf(this);
                m_statusList[i] = null;
                m_statusList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Matches the runtime instance id handed out by CFightStatus.GetID, not the config ID that
    /// HaveStatus(int) compares.
    /// </summary>
    public bool HaveContainStatus(int statusID)
    {
        for (int i = 0; i < m_statusList.Count; i++)
        {
            if (m_statusList[i].id == statusID)
                return true;
        }
        return false;
    }

    //吸收伤害
    public int GetStatusShieldDamage(int value, int damageType)
    {
        // Offers the damage to each status in list order; AbsorbDamage may lower value through the
        // ref and returns true when that status took part. A status left with life 0 or less after
        // absorbing is destroyed. The loop stops as soon as value reaches 0, so later statuses are
        // untouched. If 100 damage meets a status that lowers it to 40, the next status sees 40,
        // and whatever remains is returned.
        for (int i = 0; i < m_statusList.Count; i++)
        {
            if (m_statusList[i].AbsorbDamage(this, ref value,damageType))
            {
                if(m_statusList[i].life <= 0)
                {
                    m_statusList[i].DestroySelf(this);
                    m_statusList[i] = null;
                    m_statusList.RemoveAt(i);
                    i--;
                }
                if (value == 0)
                    break;
            }
        }
        return value;
    }

    //清除其它状态
    public void ClearStatusByStatusType(int statusType,int ignoreID)
    {
        // Spares the instance whose id equals ignoreID, which lets ControlStatus.OnEnter remove
        // other entries of status type 2 without removing itself; no attribute refresh follows.
        for (int i = 0; i < m_statusList.Count; i++)
        {
            if(m_statusList[i].statusCfg.nStatusType == statusType && m_statusList[i].id != ignoreID)
            {
                m_statusList[i].DestroySelf(this);
                m_statusList[i] = null;
                m_statusList.RemoveAt(i);
                i--;
            }
        }
    }

    public void ChangeShieldLife(int life)
    {
        // Adds positive or negative amounts and clamps at 0, so a shield of 50 changed by −80 ends
        // at 0 rather than −30.
        m_shieldLife += life;
        if (m_shieldLife < 0)
            m_shieldLife = 0;
    }

    public int GetShieldLife()
    {
        return m_shieldLife;
    }

    /// <summary>
    /// 增加状态
    /// </summary>
    public void AddStatus(int statusID, CFightRole attackRole, CWuSkillUnitConfig skillCfg)
    {
        // Invincibility rejects every new status before its config is even looked up.
        if (HaveInvincibleStatus())
            return;
        CSingleStatusUnitConfig statusCfg = CConfig.SingleStatus.GetData(statusID);
        if (statusCfg != null)
        {
            CFightStatus status = CFightStatus.CreateStatus(statusCfg.nStatusType);
            if (status != null)
            {
                // Control statuses are refused under control immunity or the role's skill-alarm
                // immunity, and OtherStatus only under the latter; other kinds pass both checks.
                if (status is ControlStatus)
                {
                    if (nImmuneControlCount > 0)
                        return;

                    if (this.m_role.GetSkillAlarmImmune())
                        return;
                }
                else if (status is OtherStatus)
                {
                    if (this.m_role.GetSkillAlarmImmune())
                        return;
                }
            }

            // If an entry with the same config nID already exists, it is stacked through
            // OverlyingStatus and logged with the same record as a fresh add, so no second entry
            // is created. This branch runs even when CreateStatus returned null.
            for (int i = 0; i < m_statusList.Count; i++)
            {
                if (m_statusList[i].statusCfg!=null && m_statusList[i].statusCfg.nID == statusID)
                {
                    CFightStage.singleton.AppendFightRoleDamageData(12, 0,
                        m_role.roleID, statusID, 0, false);
                    m_statusList[i].OverlyingStatus();
                    return;
                }
            }
            // A missing status object is discarded only here, after any stacking on an existing
            // entry.
            if (status == null)
                return;
            // The id has to be set before OnEnter, because ControlStatus.OnEnter passes it as the
            // one entry ClearStatusByStatusType must spare.
            status.id = CFightStatus.GetID();
            status.statusCfg = statusCfg;
            status.role = m_role;
            status.attackRole = attackRole;
            if (attackRole != null)
            {
                status.attackRoleID = attackRole.roleID;
                status.attackRoleServerID = attackRole.roleServerID;
            }
            // A status whose Init returns false is dropped before it reaches the list or the log.
            if (!status.Init(this))
                return;

            // Added to the list before OnEnter, so the RefreshStatusAddition in
            // NormalStatus.OnEnter already counts this status's values.
            m_statusList.Add(status);
            status.OnEnter(this);
            CFightStage.singleton.AppendFightRoleDamageData(12, 0,
                m_role.roleID, statusID, 0, false);
        }
    }

    /// <summary>
    /// statusTypeID is compared with statusCfg.nID, the config ID; entries without a config are
    /// skipped. HaveStatusType checks nStatusType instead.
    /// </summary>
    public bool HaveStatus(int statusTypeID)
    {
        for (int i = 0; i < m_statusList.Count; i++)
        {
            if (m_statusList[i].statusCfg!=null && m_statusList[i].statusCfg.nID == statusTypeID)
            {
                return true;
            }
        }
        return false;
    }

    public void RemoveStatus(int statusTypeID)
    {
        // Removes every entry with this config ID and rebuilds the totals once at the end if any
        // removed status asked for it through RemoveRefreshStatusAddition.
        bool needRefresh = false;
        for (int i = 0; i < m_statusList.Count; i++)
        {
            if (m_statusList[i].statusCfg != null && m_statusList[i].statusCfg.nID == statusTypeID)
            {
                if (m_statusList[i].RemoveRefreshStatusAddition())
                    needRefresh = true;
                m_statusList[i].DestroySelf(this);
                m_statusList[i] = null;
                m_statusList.RemoveAt(i);
                i--;
            }
        }
        if (needRefresh)
            RefreshStatusAddition();
    }

    public bool HaveStatusType(int statusType)
    {
        for (int i = 0; i < m_statusList.Count; i++)
        {
            if (m_statusList[i].statusCfg!=null && m_statusList[i].statusCfg.nStatusType == statusType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Works like RemoveStatus but matches nStatusType, so one pass can remove several different
    /// configs of the same type.
    /// </summary>
    public void RemoveStatusType(int statusType)
    {
        bool needRefresh = false;
        for (int i = 0; i < m_statusList.Count; i++)
        {
            if (m_statusList[i].statusCfg != null && m_statusList[i].statusCfg.nStatusType == statusType)
            {
                if (m_statusList[i].RemoveRefreshStatusAddition())
                    needRefresh = true;
                m_statusList[i].DestroySelf(this);
                m_statusList[i] = null;
                m_statusList.RemoveAt(i);
                i--;
            }
        }
        if (needRefresh)
            RefreshStatusAddition();
    }

    public void ClearAllStatus()
    {
        // Always removes the head entry until the list is empty, so no index adjustment is needed.
        for (; m_statusList.Count > 0; )
        {
            m_statusList[0].DestroySelf(this);
            m_statusList[0] = null;
            m_statusList.RemoveAt(0);
        }
        // Totals and counters are zeroed directly rather than through RefreshStatusAddition, so no
        // fightRoleUpdateStatusAddtion event is sent here.
        physicalAttackStatusAddition = 0;
        magicAttackStatusAddition = 0;
        physicalDefendStatusAddition = 0;
        magicDefendStatusAddition = 0;
        moveSpeedStatusAddition = 0f;
        attackSpeedStatusAddition = 0f;
        physicalPenetrationStatusAddition = 0;
        magicPenetrationStatusAddition = 0;
        physicalVampireStatusAddition = 0;
        magicVampireStatusAddition = 0;
        critStatusAddition = 0;
        critDamageStatusAddition = 0;
        critDamageProtectiveStatusAddition = 0;
        hitStatusAddition = 0;
        resistPhysicalPenetrationStatusAddition = 0;
        resistMagicPenetrationStatusAddition = 0;
        physicalReboundStatusAddition = 0;
        magicReboundStatusAddition = 0;
        resistCritStatusAddition = 0;
        dodgeStatusAddition = 0;
        lifeCureStatusAddition = 0;

        nChaosCount = 0;
        nGlamourCount = 0;

        nNoAttackAndSkillCount = 0;
        nNoSkillCount = 0;

        nImmuneControlMoveCount = 0;
        nImmuneMoveCount = 0;
        nImmuneDecreaseCount = 0;
        nImmuneTauntCount = 0;
        nImmuneSilentCount = 0;
        nImmunePhysicsDamageCount = 0;
        nImmuneMagicDamageCount = 0;
        nImmuneAllDamageCount = 0;
        nImmuneSkillEffectCount = 0;
        nImmuneControlCount = 0;

        nInvincibleCount = 0;
        nTauntCount = 0;
    }
}

//一般状态
public class NormalStatus:CFightStatus
{
    /// <summary>
    /// The refresh on entry already includes this status, because AddStatus appends it before
    /// calling OnEnter. The add-status event is sent only when nStatusWordType is positive.
    /// </summary>
    public override void OnEnter(CFightRoleStatus pMgrData)
    {
        //增加属性
        pMgrData.RefreshStatusAddition();
        if(statusCfg.nStatusWordType > 0)
            EventDispatcher.GameWorld.DispatchEvent("fightDataRoleAddStatus",
                                                    pMgrData.GetRoleInfo().roleID, statusCfg.nStatusWordType);
    }

    /// <summary>
    /// Returning true makes CheckStatusTime, RemoveStatus and RemoveStatusType rebuild the totals
    /// after this status leaves.
    /// </summary>
    public override bool RemoveRefreshStatusAddition()
    {
        return true;
    }
}

//有控制效果的类型
public class ControlStatus : CFightStatus
{
    /// <summary>
    /// Announces the control, then removes every other status of status type 2 on the role, sparing
    /// this one by its id.
    /// </summary>
    public override void OnEnter(CFightRoleStatus pMgrData)
    {
        EventDispatcher.GameWorld.DispatchEvent("fightRoleBeControlled",
                                                    pMgrData.GetRoleInfo().roleID);
        pMgrData.ClearStatusByStatusType(2, this.id);
        if (statusCfg.nStatusWordType > 0)
            EventDispatcher.GameWorld.DispatchEvent("fightDataRoleAddStatus",
                                                    pMgrData.GetRoleInfo().roleID, statusCfg.nStatusWordType);
    }
}

//特殊效果
public class EveryStatus : CFightStatus
{
    /// <summary>
    /// Only sends the add-status event; it neither refreshes the totals on entry nor clears other
    /// statuses.
    /// </summary>
    public override void OnEnter(CFightRoleStatus pMgrData)
    {
        if (statusCfg.nStatusWordType > 0)
            EventDispatcher.GameWorld.DispatchEvent("fightDataRoleAddStatus",
                                                    pMgrData.GetRoleInfo().roleID, statusCfg.nStatusWordType);

    }
}
