/*
 * Holds one set of character or item attribute values and turns them into display text.
 * InitBytAttribID and InitByRoleTypeID look up a configuration entry by ID and copy it in through
 * SetDataByAttribConfig or SetDataByRoleConfig. Both return this, so an object can be built and
 * filled in one expression. The role path also derives attack, defense and staged damage from base
 * values and per-mille growth factors. GetAdditionAmount and GetAdditionDesc report only positive
 * fields, UpdatePercentData folds five percentage boosts into their base values, and the two
 * static helpers format one value, treating percentage values as stored times 10.
 */
using System.Text;

/// <summary>
/// 属性数值
/// </summary>
public class CAttribUnitData
{
    /// <summary>
    /// The scale of each field shows in how GetAdditionDesc prints it: the first ten, through
    /// nMagicDefense, as plain integers, and the rest as tenths of a percent.
    /// </summary>
    public int nPower;//力量                       
    public int nIntelligence;//智力                       
    public int nDefense;//防御                        
    public int nPolicy;//策略                        
    public int nMoveSpeed;//移动速度                        
    public int nPhysicalAttack;//物攻                      
    public int nMagicAttack;//魔攻                        
    public int nPhysicalDefense;//物防                      
    public int nMagicDefense;//魔防                        
    public int nLife;//生命                        
    public int nPhysicalThrough;//物穿                     
    public int nMagicThrough;//魔穿                       
    public int nCrit;//暴击                        
    public int nCritCounter;//抗暴                        
    public int nCritDamage;//暴伤                       
    public int nHit;//命中                       
    public int nDodge;//闪避                       
    public int nPhysicalVampire;//物理吸血                     
    public int nMagicVampire;//法术吸血                      
    public int nAttackSpeed;//攻击速度                      
    public int nSkillCoolTime;//技能冷却                      
    public int nNormalAttackAddition;//普通攻击附加伤害                
    public int nPhysicalProtective;//物理护盾                    
    public int nMagicProtective;//魔法护盾                    
    public int nPhysicalDamageRebound;//物理反伤                 
    public int nMagicDamageRebound;//魔法反伤                   
    public int nLifeRecover;//生命恢复                    
    /// <summary>
    /// This and the four Grow fields below are per-mille boosts; UpdatePercentData multiplies the
    /// matching base value by (1000 + boost) / 1000 and then zeroes the boost.
    /// </summary>
    public int nLifeGrow;//生命提升百分比                      
    public int nPhysicalAttackGrow;//物攻提升百分比                 
    public int nMagicAttackGrow;//魔攻提升百分比                   
    public int nPhysicalDefenseGrow;//物防提升百分比                 
    public int nMagicDefenseGrow;//魔防提升百分比                   
    /// <summary>
    /// Set only by SetDataByRoleConfig; GetAdditionAmount and GetAdditionDesc do not count or print
    /// these.
    /// </summary>
    public int nInitLifeGrow;//角色自己的生命成长    计算属性的时候有用到,勿删                
    public int nInitPowerGrow;//角色自己的力量成长    计算属性的时候有用到,勿删               
    public int nInitIntelligenceGrow;//角色自己的智力成长    计算属性的时候有用到,勿删         
    public int nInitDefenseGrow;//角色自己的防御成长    计算属性的时候有用到,勿删             
    public int nInitPolicyGrow;//角色自己的策略成长    计算属性的时候有用到,勿删               

    /// <summary>
    /// Derived in SetDataByRoleConfig from the attack values computed just before it.
    /// </summary>
    public int nNormalAttack;//普通攻击
    public int nFirstAttackDamage;//一星伤害
    public int nSecendAttackDamage;//二星伤害
    public int nThirdAttackDamage;//三星伤害

    public int nAptitude;//资质    
    public int nRoleTotalLife;//等级100时角色生命值
    public int nRoleTotalPower;//等级100时角色力量
    public int nRoleTotalIntelligence;//等级100时角色智力
    public int nRoleTotalDefense;//等级100时角色防御
    public int nRoleTotalPolicy;//等级100时角色策略

    /// <summary>
    /// 构建数值信息对象
    /// </summary>
    public CAttribUnitData()
    {

    }
    /// <summary>
    /// 根据属性ID初始化数据
    /// </summary>
    /// <param name="nAttribID"></param>
    /// <returns></returns>
    public CAttribUnitData InitBytAttribID(int nAttribID)
    {
        // A missing configuration leaves every field unchanged instead of failing; the object is
        // returned either way.
        CAttribUnitConfig attConfig = CConfig.Attrib.GetAttrubByID(nAttribID);
        if (attConfig != null)
        {
            SetDataByAttribConfig(attConfig);
        }
        return this;
    }
    /// <summary>
    /// 根据导将ID初始化数据
    /// </summary>
    /// <param name="nRoleTypeID"></param>
    /// <returns></returns>
    public CAttribUnitData InitByRoleTypeID(int nRoleTypeID)
    {
        // Same pattern as InitBytAttribID: a missing role entry leaves the fields as they were.
        CRoleTypeUnitConfig roleConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        if (roleConfig != null)
        {
            SetDataByRoleConfig(roleConfig);
        }
        return this;
    }
    /// <summary>
    /// 将属性配置数据值赋予给自己
    /// </summary>
    /// <param name="attConfig"></param>
    public void SetDataByAttribConfig(CAttribUnitConfig attConfig)
    {
        // Copies the thirty-two attributes listed below; the role-only fields, such as the
        // nInit...Grow values and staged damage, keep their earlier values.
        if (attConfig != null)
        {
            this.nPower = attConfig.nPower;
            this.nIntelligence = attConfig.nIntelligence;
            this.nDefense = attConfig.nDefense;
            this.nPolicy = attConfig.nPolicy;
            this.nMoveSpeed = attConfig.nMoveSpeed;
            this.nPhysicalAttack = attConfig.nPhysicalAttack;
            this.nMagicAttack = attConfig.nMagicAttack;
            this.nPhysicalDefense = attConfig.nPhysicalDefense;
            this.nMagicDefense = attConfig.nMagicDefense;
            this.nLife = attConfig.nLife;
            this.nPhysicalThrough = attConfig.nPhysicalThrough;
            this.nMagicThrough = attConfig.nMagicThrough;
            this.nCrit = attConfig.nCrit;
            this.nCritCounter = attConfig.nCritCounter;
            this.nCritDamage = attConfig.nCritDamage;
            this.nHit = attConfig.nHit;
            this.nDodge = attConfig.nDodge;
            this.nPhysicalVampire = attConfig.nPhysicalVampire;
            this.nMagicVampire = attConfig.nMagicVampire;
            this.nAttackSpeed = attConfig.nAttckSpeed;
            this.nSkillCoolTime = attConfig.nSkillCoolTime;
            this.nNormalAttackAddition = attConfig.nNormalAttackAddition;
            this.nPhysicalProtective = attConfig.nPhysicalProtective;
            this.nMagicProtective = attConfig.nMagicProtective;
            this.nPhysicalDamageRebound = attConfig.nPhysicalDamageRebound;
            this.nMagicDamageRebound = attConfig.nMagicDamageRebound;
            this.nLifeRecover = attConfig.nLifeRecover;
            this.nLifeGrow = attConfig.nLifeGrow;
            this.nPhysicalAttackGrow = attConfig.nPhysicalAttackGrow;
            this.nMagicAttackGrow = attConfig.nMagicAttackGrow;
            this.nPhysicalDefenseGrow = attConfig.nPhysicalDefenseGrow;
            this.nMagicDefenseGrow = attConfig.nMagicDefenseGrow;
        }
    }
    /// <summary>
    /// 将导将配置中的数据值赋予给自己  服务器的v导将角色.xml
    /// </summary>
    /// <param name="roleConfig"></param>
    public void SetDataByRoleConfig(CRoleTypeUnitConfig roleConfig)
    {
        // Sets only the fields below; others, such as crit or the Grow percentages, keep their
        // earlier values.
        if (roleConfig != null)
        {
            this.nPower = roleConfig.nInitPower;
            this.nIntelligence = roleConfig.nInitIntelligence;
            this.nDefense = roleConfig.nInitDefense;
            this.nPolicy = roleConfig.nInitPolicy;
            this.nLife = roleConfig.nInitLife;
            this.nInitLifeGrow = roleConfig.nLifeGrow;
            this.nInitPowerGrow = roleConfig.nPowerGrow;
            this.nInitIntelligenceGrow = roleConfig.nIntelligenceGrow;
            this.nInitDefenseGrow = roleConfig.nDefenseGrow;
            this.nInitPolicyGrow = roleConfig.nPolicyGrow;
            this.nMoveSpeed = roleConfig.nInitMoveSpeed;
            this.nAttackSpeed = roleConfig.nInitAttackSpeed;
            this.nHit = roleConfig.nInitHit;
            this.nDodge = roleConfig.nInitDodge;
            // Grow and factor are per-mille and are multiplied before dividing, so values under
            // 1000 still count; 2500 and 1500 add 3.
            this.nPhysicalAttack = roleConfig.nInitPower + (int)((long)roleConfig.nPowerGrow * roleConfig.nPowerTranferFactor / 1000000);
            // Defense growth is per mille with no factor, so growth 2500 adds 2; integer division
            // drops the remainder, and the same holds for magic defense below.
            this.nPhysicalDefense = roleConfig.nInitDefense + roleConfig.nDefenseGrow / 1000;
            this.nMagicAttack = roleConfig.nInitIntelligence + (int)((long)roleConfig.nIntelligenceGrow * roleConfig.nIntelligenceTranferFactor / 1000000);
            this.nMagicDefense = roleConfig.nInitPolicy + roleConfig.nPolicyGrow / 1000;

            // nAttackType 1 selects physical attack as the base; any other value selects magic
            // attack, so this line must follow the four assignments above.
            nNormalAttack = roleConfig.nAttackType == 1 ? nPhysicalAttack : nMagicAttack;
            // Stage factors are per mille: attack 200 with factor 1500 gives 300. The product is
            // computed in int, not in the long used for attack above.
            nFirstAttackDamage = nNormalAttack * roleConfig.nAttackOneStepFactor / 1000;
            nSecendAttackDamage = nNormalAttack * roleConfig.nAttackTwoStepFactor / 1000;
            nThirdAttackDamage = nNormalAttack * roleConfig.nAttackThreeStepFactor / 1000;
        }
    }
    /// <summary>
    /// 获得非0属性数量
    /// </summary>
    /// <returns></returns>
    public int GetAdditionAmount()
    {
        // Checks the same thirty-two fields that SetDataByAttribConfig copies; only strictly
        // positive values count, so zero and negative values are skipped.
        int nAmount = 0;
        if (this.nPower > 0)
        {
            nAmount++;
        }
        if (this.nIntelligence > 0)
        {
            nAmount++;
        }
        if (this.nDefense > 0)
        {
            nAmount++;
        }
        if (this.nPolicy > 0)
        {
            nAmount++;
        }
        if (this.nMoveSpeed > 0)
        {
            nAmount++;
        }
        if (this.nPhysicalAttack > 0)
        {
            nAmount++;
        }
        if (this.nMagicAttack > 0)
        {
            nAmount++;
        }
        if (this.nPhysicalDefense > 0)
        {
            nAmount++;
        }
        if (this.nMagicDefense > 0)
        {
            nAmount++;
        }
        if (this.nLife > 0)
        {
            nAmount++;
        }
        if (this.nPhysicalThrough > 0)
        {
            nAmount++;
        }
        if (this.nMagicThrough > 0)
        {
            nAmount++;
        }
        if (this.nCrit > 0)
        {
            nAmount++;
        }
        if (this.nCritCounter > 0)
        {
            nAmount++;
        }
        if (this.nCritDamage > 0)
        {
            nAmount++;
        }
        if (this.nHit > 0)
        {
            nAmount++;
        }
        if (this.nDodge > 0)
        {
            nAmount++;
        }
        if (this.nPhysicalVampire > 0)
        {
            nAmount++;
        }
        if (this.nMagicVampire > 0)
        {
            nAmount++;
        }
        if (this.nAttackSpeed > 0)
        {
            nAmount++;
        }
        if (this.nSkillCoolTime > 0)
        {
            nAmount++;
        }
        if (this.nNormalAttackAddition > 0)
        {
            nAmount++;
        }
        if (this.nPhysicalProtective > 0)
        {
            nAmount++;
        }
        if (this.nMagicProtective > 0)
        {
            nAmount++;
        }
        if (this.nPhysicalDamageRebound > 0)
        {
            nAmount++;
        }
        if (this.nMagicDamageRebound > 0)
        {
            nAmount++;
        }
        if (this.nLifeRecover > 0)
        {
            nAmount++;
        }
        if (this.nLifeGrow > 0)
        {
            nAmount++;
        }
        if (this.nPhysicalAttackGrow > 0)
        {
            nAmount++;
        }
        if (this.nMagicAttackGrow > 0)
        {
            nAmount++;
        }
        if (this.nPhysicalDefenseGrow > 0)
        {
            nAmount++;
        }
        if (this.nMagicDefenseGrow > 0)
        {
            nAmount++;
        }
        return nAmount;
    }
    /// <summary>
    /// 获得非0属性描述
    /// </summary>
    /// <param name="strAdd"></param>
    /// <param name="strAdd2"></param>
    /// <returns></returns>
    public string GetAdditionDesc(string strAdd = "", string strAdd2 = "+")
    {
        // Builds one line per positive field, each as strAdd, the localized name, strAdd2 and the
        // value; with no positive field it returns an empty string. The order differs from
        // GetAdditionAmount: life comes before the attack values.
        StringBuilder desc = new StringBuilder();
        if (this.nPower > 0)
        {
            desc.Append(strAdd);
            // This entry and the next nine, through magic defense, print as plain integers through
            // the static GetAdditionDesc.
            desc.Append(CConfig.CString.GetStr("attPower") + strAdd2 + GetAdditionDesc(this.nPower, false, true));
        }
        if (this.nIntelligence > 0)
        {
            // A newline goes in only once something is already written, so the text has no leading
            // or trailing newline; the first entry needs no such check.
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attIntelligence") + strAdd2 + GetAdditionDesc(this.nIntelligence, false, true));
        }
        if (this.nDefense > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attDefense") + strAdd2 + GetAdditionDesc(this.nDefense, false, true));
        }
        if (this.nPolicy > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attPolicy") + strAdd2 + GetAdditionDesc(this.nPolicy, false, true));
        }
        if (this.nMoveSpeed > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attMoveSpeed") + strAdd2 + GetAdditionDesc(this.nMoveSpeed, false, true));
        }
        if (this.nLife > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attLife") + strAdd2 + GetAdditionDesc(this.nLife, false, true));
        }
        if (this.nPhysicalAttack > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attPhysicalAttack") + strAdd2 + GetAdditionDesc(this.nPhysicalAttack, false, true));
        }
        if (this.nMagicAttack > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attMagicAttack") + strAdd2 + GetAdditionDesc(this.nMagicAttack, false, true));
        }
        if (this.nPhysicalDefense > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attPhysicalDefense") + strAdd2 + GetAdditionDesc(this.nPhysicalDefense, false, true));
        }
        if (this.nMagicDefense > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attMagicDefense") + strAdd2 + GetAdditionDesc(this.nMagicDefense, false, true));
        }
        if (this.nPhysicalThrough > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            // From here on, values print in percent mode, so a stored 125 reads 12.5%.
            desc.Append(CConfig.CString.GetStr("attPhysicalThrough") + strAdd2 + GetAdditionDesc(this.nPhysicalThrough, true, true));
        }
        if (this.nMagicThrough > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attMagicThrough") + strAdd2 + GetAdditionDesc(this.nMagicThrough, true, true));
        }
        if (this.nCrit > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attCrit") + strAdd2 + GetAdditionDesc(this.nCrit, true, true));
        }
        if (this.nCritCounter > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attCritCounter") + strAdd2 + GetAdditionDesc(this.nCritCounter, true, true));
        }
        if (this.nCritDamage > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attCritDamage") + strAdd2 + GetAdditionDesc(this.nCritDamage, true, true));
        }
        if (this.nHit > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attHit") + strAdd2 + GetAdditionDesc(this.nHit, true, true));
        }
        if (this.nDodge > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attDodge") + strAdd2 + GetAdditionDesc(this.nDodge, true, true));
        }
        if (this.nPhysicalVampire > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attPhysicalVampire") + strAdd2 + GetAdditionDesc(this.nPhysicalVampire, true, true));
        }
        if (this.nMagicVampire > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attMagicVampire") + strAdd2 + GetAdditionDesc(this.nMagicVampire, true, true));
        }
        if (this.nAttackSpeed > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attAttckSpeed") + strAdd2 + GetAdditionDesc(this.nAttackSpeed, true, true));
        }
        if (this.nSkillCoolTime > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attSkillCoolTime") + strAdd2 + GetAdditionDesc(this.nSkillCoolTime, true, true));
        }
        if (this.nNormalAttackAddition > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attNormalAttackAddition") + strAdd2 + GetAdditionDesc(this.nNormalAttackAddition, true, true));
        }
        if (this.nPhysicalProtective > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attPhysicalProtective") + strAdd2 + GetAdditionDesc(this.nPhysicalProtective, true, true));
        }
        if (this.nMagicProtective > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attMagicProtective") + strAdd2 + GetAdditionDesc(this.nMagicProtective, true, true));
        }
        if (this.nPhysicalDamageRebound > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attPhysicalDamageRebound") + strAdd2 + GetAdditionDesc(this.nPhysicalDamageRebound, true, true));
        }
        if (this.nMagicDamageRebound > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attMagicDamageRebound") + strAdd2 + GetAdditionDesc(this.nMagicDamageRebound, true, true));
        }
        if (this.nLifeRecover > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attLifeRecover") + strAdd2 + GetAdditionDesc(this.nLifeRecover, true, true));
        }
        if (this.nLifeGrow > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            // Growth entries reuse the base stat's name string, so life and life growth share a
            // label and differ only in how the value prints.
            desc.Append(CConfig.CString.GetStr("attLife") + strAdd2+ GetAdditionDesc(this.nLifeGrow, true, true));
        }
        if (this.nPhysicalAttackGrow > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attPhysicalAttack") + strAdd2 + GetAdditionDesc(this.nPhysicalAttackGrow, true, true));
        }
        if (this.nMagicAttackGrow > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attMagicAttack") + strAdd2 + GetAdditionDesc(this.nMagicAttackGrow, true, true));
        }
        if (this.nPhysicalDefenseGrow > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attPhysicalDefense") + strAdd2 + GetAdditionDesc(this.nPhysicalDefenseGrow, true, true));
        }
        if (this.nMagicDefenseGrow > 0)
        {
            if (desc.Length > 0)
            {
                desc.Append("\n");
            }
            desc.Append(strAdd);
            desc.Append(CConfig.CString.GetStr("attMagicDefense") + strAdd2 + GetAdditionDesc(this.nMagicDefenseGrow, true, true));
        }
        return desc.ToString();
    }
    /// <summary>
    /// 转换百分比数据
    /// </summary>
    public void UpdatePercentData()
    {
        // Each boost applies only when both the boost and the base are positive. The boost is then
        // zeroed, so a second call changes nothing. Example: life 2000 with growth 500 becomes
        // 3000; the float product is truncated, not rounded.
        if (this.nLifeGrow > 0 && this.nLife > 0)
        {
            this.nLife =(int)(this.nLife * ((1000 + this.nLifeGrow) * 0.001f));
            this.nLifeGrow = 0;
        }
        if (this.nPhysicalAttackGrow > 0 && this.nPhysicalAttack > 0)
        {
            this.nPhysicalAttack = (int)(this.nPhysicalAttack * ((1000 + this.nPhysicalAttackGrow) * 0.001f));
            this.nPhysicalAttackGrow = 0;
        }
        if (this.nMagicAttackGrow > 0 && this.nMagicAttack > 0)
        {
            this.nMagicAttack = (int)(this.nMagicAttack * ((1000 + this.nMagicAttackGrow) * 0.001f));
            this.nMagicAttackGrow = 0;
        }
        if (this.nPhysicalDefenseGrow > 0 && this.nPhysicalDefense > 0)
        {
            this.nPhysicalDefense = (int)(this.nPhysicalDefense * ((1000 + this.nPhysicalDefenseGrow) * 0.001f));
            this.nPhysicalDefenseGrow = 0;
        }
        if (this.nMagicDefenseGrow > 0 && this.nMagicDefense > 0)
        {
            this.nMagicDefense =(int)( this.nMagicDefense * ((1000 + this.nMagicDefenseGrow) * 0.001f));
            this.nMagicDefenseGrow = 0;
        }
       
    }
    /// <summary>
    /// 获得数值描述值
    /// </summary>
    /// <param name="nValue"></param>
    /// <param name="bPrecentModel"></param>
    /// <param name="isShowZero">是否显示0</param>
    /// <returns></returns>
    public static string GetAdditionDesc(int nValue, bool bPrecentModel = false, bool isShowZero = true)
    {
        // With isShowZero false, a zero gives an empty string; negative values are still
        // formatted.
        if (!isShowZero && nValue == 0)
        {
            return string.Empty;
        }
        // Percentage values are stored times 10, so 125 is passed on as 12.5 together with a %
        // argument.
        return bPrecentModel ? Utils.FormatString(nValue / 10f, "%") : nValue.ToString();
    }
    /// <summary>
    /// 获得人物属性二级菜单 额加 属性值
    /// </summary>
    /// <param name="nValue"></param>
    /// <param name="bPrecentModel">是否为百分比值</param>
    /// <returns></returns>
    public static float GetAdditionNumber(int nValue, bool bPrecentModel = false)
    {
        // Same scaling as GetAdditionDesc but numeric: 125 in percent mode gives 12.5; otherwise
        // the integer is returned unchanged as a float.
        return bPrecentModel ? (nValue / 10f) : (nValue);
    }

}
