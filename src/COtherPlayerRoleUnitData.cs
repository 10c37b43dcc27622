/*
 * Holds another player's hero as received (type, level, rank, equipment) and derives its combat
 * stats from the role-type config looked up by nGeneralsTypeID. Each stat getter fetches that
 * config on every call and returns zero when none exists. Config numbers are read as thousandths
 * through SP. Level-based getters take an optional level, where zero means the stored nLev. Normal
 * attack is the sum of physical and magic attack, and the three combo-step getters scale either
 * that sum or a base passed in by the caller.
 */
using System.Collections.Generic;
using UnityEngine;

public class COtherPlayerRoleUnitData
{
    public long nGeneralsID;
    public int nGeneralsTypeID;	
	public int nLev;
	public int nExp;	
    public int nForce;
    /// <summary>
    /// Equipment entries; GetEQDataByPos searches this list by nPosition.
    /// </summary>
    public List<COtherPlayerRoleEQUnitData> eqList = new List<COtherPlayerRoleEQUnitData>();
    public int nArmyType;
    public int nRank;
    public int nFace;
    public int nSkinID;
    public int nTotalPhysicalAttack;
    public int nTotalMagicAttack;

    /// <summary>
    /// Fixed-point divisor: growth, transfer and step factors in config are stored in thousandths,
    /// so dividing by 1000 turns 1500 into 1.5.
    /// </summary>
    private float SP = 1000f;

    /// <summary>
    /// Integer division drops the last digit of the type ID, so 10234 gives 1023;
    /// CRoleFragmentUnitData applies the same rule.
    /// </summary>
    public int RoleType
    {
        get
        {
            return nGeneralsTypeID / 10;
        }
    }

    /// <summary>
    /// Star rating from config, falling back to 1 when the type ID has no config entry.
    /// </summary>
    public int RoleStar
    {
        get
        {
            CRoleTypeUnitConfig roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(nGeneralsTypeID);
            if(roleTypeCfg != null)
            {
                return roleTypeCfg.RoleStar;
            }
            return 1;
        }
    }

    /// <summary>
    /// Linear scan that returns the first equipment entry at nPos, or null when the list is empty
    /// or no entry matches.
    /// </summary>
    public COtherPlayerRoleEQUnitData GetEQDataByPos(int nPos)
    {
        for(int i =0; i <eqList.Count; i++)
        {
            if(eqList[i].nPosition == nPos)
            {
                return eqList[i];
            }
        }
        return null;
    }

    public string GetRoleName()
    {
        return CStringUtils.GetRoleName(nGeneralsTypeID, 2, nRank);
    }


    /// <summary>
    /// Splits nValue into whole multiples of 10000 and a remainder, and only one of the two may be
    /// nonzero. 30000 gives 3, and 250 gives 25 (the remainder divided by 10). 10250, 0 or any
    /// negative value gives 0.
    /// </summary>
    float GetAdditionNum(int nValue)
    {
        float nValue_percentage = 10000;
        float nValue_node = 10;
        float nValue_per = (int)(nValue / nValue_percentage);
        float nValue_node_per = nValue % nValue_percentage;
        if (nValue_per > 0 && nValue_node_per == 0)
        {
            return nValue_per;
        }
        else if (nValue_per == 0 && nValue_node_per > 0)
        {
            return nValue_node_per / nValue_node;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Life grows linearly with level, and nRoleLevel 0 means the stored nLev is used. With
    /// nInitLife 500, nLifeGrow 2500 and level 10, the result is 500 + 2.5 * 10 = 525. The value is
    /// truncated to int, and it is 0 when no config exists.
    /// </summary>
    public int GetLife(int nRoleLevel = 0)
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        float fValue = 0;
        if (roleTypeCfg != null)
        {
            if (nRoleLevel == 0)
            {
                fValue += roleTypeCfg.nInitLife + (roleTypeCfg.nLifeGrow / SP) * this.nLev;
            }
            else
            {
                fValue += roleTypeCfg.nInitLife + (roleTypeCfg.nLifeGrow / SP) * nRoleLevel;
            }
        }
        
        return (int)fValue;
    }

    /// <summary>
    /// Adds the already truncated physical and magic attack at the stored level. The config lookup
    /// only gates the call, so a missing config gives 0.
    /// </summary>
    public int GetNormalAttack()
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        float fValue = 0;
        if (roleTypeCfg != null)
        {
             fValue = GetPhysicalAttack() + GetMagicAttack();
        }

        return (int)fValue;
    }

    /// <summary>
    /// First combo hit. A positive nAttribData replaces the normal attack as the base, and the step
    /// factor in thousandths then scales it: base 200 with factor 1200 gives 240. Zero or negative
    /// nAttribData falls back to GetNormalAttack.
    /// </summary>
    public int GetFirstNormalAttack(int nAttribData = 0)
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        float fValue = 0;
        if (roleTypeCfg != null)
        {
            if (nAttribData > 0)
            {
                fValue = nAttribData * roleTypeCfg.nAttackOneStepFactor / SP;
            }
            else
            {
                fValue = GetNormalAttack() * roleTypeCfg.nAttackOneStepFactor / SP;
            }
        }

        return (int)fValue;
    }

    /// <summary>
    /// Same scheme as the first step, using nAttackTwoStepFactor.
    /// </summary>
    public int GetSecendNormalAttack(int nAttribData = 0)
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        float fValue = 0;
        if (roleTypeCfg != null)
        {
            if (nAttribData > 0)
            {
                fValue = nAttribData * roleTypeCfg.nAttackTwoStepFactor / SP;
            }
            else
            {
                fValue = GetNormalAttack() * roleTypeCfg.nAttackTwoStepFactor / SP;
            }
        }

        return (int)fValue;
    }

    /// <summary>
    /// Same scheme as the first step, using nAttackThreeStepFactor.
    /// </summary>
    public int GetThirdNormalAttack(int nAttribData = 0)
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        float fValue = 0;
        if (roleTypeCfg != null)
        {
            if (nAttribData > 0)
            {
                fValue = nAttribData * roleTypeCfg.nAttackThreeStepFactor / SP;
            }
            else
            {
                fValue = GetNormalAttack() * roleTypeCfg.nAttackThreeStepFactor / SP;
            }
        }

        return (int)fValue;
    }


    /// <summary>
    /// Power at the given level (0 means nLev) is converted into attack by the transfer factor, and
    /// both are in thousandths. nInitPower 100, nPowerGrow 5000 and level 10 give 150, and a
    /// transfer factor of 800 then yields 120.
    /// </summary>
    public int GetPhysicalAttack(int nRoleLevel = 0)
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        float fValue = 0;
        if (roleTypeCfg != null)
        {
            if(nRoleLevel == 0)
            {
                fValue += (roleTypeCfg.nInitPower + (roleTypeCfg.nPowerGrow / SP) * this.nLev) * roleTypeCfg.nPowerTranferFactor/SP;
            }else{
                fValue += (roleTypeCfg.nInitPower + (roleTypeCfg.nPowerGrow / SP) * nRoleLevel) * roleTypeCfg.nPowerTranferFactor / SP;
            }
        }

        return (int)fValue;
    }

    /// <summary>
    /// Mirrors GetPhysicalAttack, using the intelligence fields instead of power.
    /// </summary>
    public int GetMagicAttack(int nRoleLevel = 0)
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        float fValue = 0;
        if (roleTypeCfg != null)
        {
            if (nRoleLevel == 0)
            {
                fValue += (roleTypeCfg.nInitIntelligence + (roleTypeCfg.nIntelligenceGrow / SP) * this.nLev) * roleTypeCfg.nIntelligenceTranferFactor/SP;
            }
            else
            {
                fValue += (roleTypeCfg.nInitIntelligence + (roleTypeCfg.nIntelligenceGrow / SP) * nRoleLevel) * roleTypeCfg.nIntelligenceTranferFactor / SP;
            }
        }
            
        return (int)fValue;
    }

    /// <summary>
    /// Linear growth like GetLife, with no transfer factor; nRoleLevel 0 means nLev.
    /// </summary>
    public int GetPhysicalDefense(int nRoleLevel = 0)
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        float fValue = 0;
        if (roleTypeCfg != null)
        {
            if (nRoleLevel == 0)
            {
                fValue += roleTypeCfg.nInitDefense + (roleTypeCfg.nDefenseGrow / SP) * this.nLev;
            }
            else
            {
                fValue += roleTypeCfg.nInitDefense + (roleTypeCfg.nDefenseGrow / SP) * nRoleLevel;
            }
        }

        return (int)fValue;
    }

    /// <summary>
    /// Magic defense is built from the policy fields with the same growth formula as physical
    /// defense.
    /// </summary>
    public int GetMagicDefense(int nRoleLevel = 0)
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        float fValue = 0;
        if (roleTypeCfg != null)
        {
            if (nRoleLevel == 0)
            {
                fValue += roleTypeCfg.nInitPolicy + (roleTypeCfg.nPolicyGrow / SP) * this.nLev;
            }
            else
            {
                fValue += roleTypeCfg.nInitPolicy + (roleTypeCfg.nPolicyGrow / SP) * nRoleLevel;
            }
        }

        return (int)fValue;
    }

    /// <summary>
    /// Returns the configured move speed without SP scaling, unlike the other stats, or 0 when no
    /// config exists.
    /// </summary>
    public float GetMoveSpeed()
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        float fValue = 0;
        if (roleTypeCfg != null)
        {
            fValue += roleTypeCfg.nInitMoveSpeed;
        }

        return fValue;
    }


    #region 露用，没有
    /// <summary>
    /// Every getter in this region returns 0 whatever the level, equipment or config.
    /// </summary>
    public float GetPhysicalThrough()
    {
        return 0;
    }
    public float GetMagicThrough()
    {
        return 0;
    }

    public float GetPhysicalVampire()
    {
        return 0;
    }

    public float GetMagicVampire()
    {
        return 0;
    }

    public float GetCrit()
    {
        var fValue = 0f;
        
        return fValue;
    }

    public float GetCritDamage()
    {
        return 0;
    }

    public float GetAttackSpeed()
    {
        return 0;
    }

    public float GetSkillCoolTime()
    {
        return 0;
    }

    public float GetNormalAttackAdd()
    {
        return 0;
    }

    public float GetPhysicalProtective()
    {
        return 0;
    }
    public float GetMagicProtective()
    {
        return 0;
    }
    public float GetPhysicalRebound()
    {
        return 0;
    }
    public float GetMagicRebound()
    {
        return 0;
    }

    public float GetCounterCrit()
    {
        return 0;
    }

    public float GetLifeRecover()
    {
        return 0;
    }
    #endregion

    public float GetHit()
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        var fValue = 0f;
        if(roleTypeCfg != null)
        {
            // Dividing by SP and then multiplying by 10 is the same as dividing by 100, so
            // nInitHit 500 gives 5.
            fValue += roleTypeCfg.nInitHit / SP * 10f;
        }

        return fValue;
    }

    public float GetDodge()
    {
        var roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(this.nGeneralsTypeID);
        var fValue = 0f;
        if (roleTypeCfg != null)
        {
            // Uses the same scaling as hit, so nInitDodge 250 gives 2.5.
            fValue += roleTypeCfg.nInitDodge / SP * 10f;
        }
        return fValue;
    }
}
