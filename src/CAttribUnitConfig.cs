/*
 * Keeps one row of attribute data, filled from a CSVFileHelper.stTrunkData row by Init, and turns
 * its values into display text. Init reads the row's columns strictly in order into private
 * fields, which read-only properties expose; until it runs, every numeric field is zero and the
 * text builders return nothing. GetAdditionDesc, GetAdditionDescList and GetAttrNameList walk the
 * stats in one fixed order. They skip any value not above zero and join the text
 * CConfig.CString.GetStr returns for an attribute key with that value. The static GetAdditionDesc
 * and GetAdditionNumber share one scaling, in which a percent value is stored as tenths of a
 * percent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Fields start at zero and empty strings. After that only Init and Initialization write them, so a
/// caller sees whatever the last of those calls left.
/// </summary>
public class CAttribUnitConfig{
    public const float place = 10000.0f;
	//int => float 放大10000到10
    const float precent_place = 10.0f;   

    /// <summary>
    /// These model codes are the only inputs that change formatting in the static helpers.
    /// MODEL_PERCENT scales the value down by precent_place, while MODEL_NONE and MODEL_NUMBER both
    /// fall through to the plain integer, so either one gives identical text: 350 prints as 350.
    /// </summary>
    private const int MODEL_NONE = 0;               //没有格式化
    public const int MODEL_NUMBER = 1;               //单纯的一个数字
    public const int MODEL_PERCENT = 2;             //百分比

    /// <summary>
    /// The row key is read from column 0. m_strName is read much later, from column 30, between the
    /// icon and the life growth value.
    /// </summary>
    int m_nID;
    string m_strName = string.Empty;

    /// <summary>
    /// The attribute fields hold the row's raw integers with no scaling at load time. Display code
    /// shows an attribute only when its value is above zero, so zero or negative entries are left
    /// out of every description.
    /// </summary>
    int m_nPower;                   //力量                                                                     
    int m_nIntelligence;            //智力                                                                
    int m_nDefense;                 //防御                                                                
    int m_nPolicy;                  //政治                                                                
    int m_nMoveSpeed;               //移动速度               

    int m_nPhysicalAttack;          //物理攻击                                              
    int m_nMagicAttack;             //魔法攻击                                                        
    int m_nPhysicalDefense;         //物理防御                                                              
    int m_nMagicDefense;            //魔法防御                                                  
    int m_nLife;                    //生命力

    int m_nPhysicalThrough;         //物理穿透                       
    int m_nMagicThrough;            //魔法穿透                       
    int m_nCrit;                    //暴击                       
    int m_nCritCounter;             //暴击抵抗                       
    int m_nCritDamage;              //暴击减免        

    int m_nHit;                     //命中                       
    int m_nDodge;                   //闪避                       
    int m_nPhysicalVampire;         //物理吸血                       
    int m_nMagicVampire;            //魔法吸血                       
    int m_nAttckSpeed;              //攻击间隔                       

    int m_nSkillCoolTime;           //技能间隔                       
    int m_nNormalAttackAddition;        //普通攻击加成 
    int m_nPhysicalProtective;           //物免                           
    int m_nMagicProtective;              //法免                    
    int m_nPhysicalDamageRebound;   //物理反伤                  
    int m_nMagicDamageRebound;      //魔法反伤      

    int m_nLifeRecover;             //生命回复  
    int m_nIcon;                    //图标编号
    /// <summary>
    /// Growth values are shown as percentages through MODEL_PERCENT, under the same text keys as
    /// the flat stats they pair with. A row with both nLife and nLifeGrow above zero therefore
    /// gives two entries with the same label in the value builders, but only one in
    /// GetAttrNameList.
    /// </summary>
    int m_nLifeGrow;                //生命力成长
    int m_nPhysicalAttackGrow;      //物理攻击成长
    int m_nMagicAttackGrow;         //魔法攻击成长

    int m_nPhysicalDefenseGrow;     //物理防御成长
    int m_nMagicDefenseGrow;        //魔法防御成长
    /// <summary>
    /// Columns 36 to 42 land in these fields in the order trigger type, trigger target, trigger
    /// chance, status ID, skill ID, effect type and effect param. They are exposed through getters
    /// and are not formatted by this class.
    /// </summary>
    int m_nTriggerType;             //触发类型
    int m_nTriggerTarget;           //触发对象
    int m_nTriggerChance;           //触发几率

    int m_nStatusID;                //状态ID
    int m_nSkillID;                 //技能编号
    int m_nEffectType;              //特效类型
    int m_nEffectParam;             //特效参数
    /// <summary>
    /// Although declared last, the description string is read from column 1, directly after the ID,
    /// so column positions do not follow field declaration order.
    /// </summary>
    string m_strDesc = string.Empty;                  //强化说明

    /// <summary>
    /// Every property is get-only over its backing field, so code outside the class cannot change a
    /// loaded row. The builders below read the stats through these properties rather than through
    /// the fields.
    /// </summary>
    public int nID { get { return m_nID; } }
    public int nPower { get { return m_nPower; } }
    public int nIntelligence { get { return m_nIntelligence; } }
    public int nDefense { get { return m_nDefense; } }
    public int nPolicy { get { return m_nPolicy; } }

    public int nMoveSpeed { get { return m_nMoveSpeed; } }
    public int nPhysicalAttack { get { return m_nPhysicalAttack; } }
    public int nMagicAttack { get { return m_nMagicAttack; } }
    public int nPhysicalDefense { get { return m_nPhysicalDefense; } }
    public int nMagicDefense { get { return m_nMagicDefense; } }


    public int nLife { get { return m_nLife; } }
    public int nPhysicalThrough { get { return m_nPhysicalThrough; } }
    public int nMagicThrough { get { return m_nMagicThrough; } }
    public int nCrit { get { return m_nCrit; } }
    public int nCritCounter { get { return m_nCritCounter; } }

    public int nCritDamage { get { return m_nCritDamage; } }
    public int nHit { get { return m_nHit; } }
    public int nDodge { get { return m_nDodge; } }
    public int nPhysicalVampire { get { return m_nPhysicalVampire; } }
    public int nMagicVampire { get { return m_nMagicVampire; } }

    public int nAttckSpeed { get { return m_nAttckSpeed; } }
    public int nSkillCoolTime { get { return m_nSkillCoolTime; } }
    public int nNormalAttackAddition { get { return m_nNormalAttackAddition; } }
    public int nPhysicalProtective { get { return m_nPhysicalProtective; } }//物免
    public int nMagicProtective { get { return m_nMagicProtective; } }//法免

    public int nPhysicalDamageRebound { get { return m_nPhysicalDamageRebound; } }
    public int nMagicDamageRebound { get { return m_nMagicDamageRebound; } }

    public int nLifeRecover { get { return m_nLifeRecover; } }
    public int nIcon { get { return m_nIcon; } }
    public string strName { get { return m_strName; } }

    public int nLifeGrow { get { return m_nLifeGrow; } }
    public int nPhysicalAttackGrow { get { return m_nPhysicalAttackGrow; } }
    public int nMagicAttackGrow { get { return m_nMagicAttackGrow; } }
    public int nPhysicalDefenseGrow { get { return m_nPhysicalDefenseGrow; } }
    public int nMagicDefenseGrow { get { return m_nMagicDefenseGrow; } }

    public int nTriggerType { get { return m_nTriggerType; } }
    public int nTriggerTarget { get { return m_nTriggerTarget; } }
    public int nTriggerChance { get { return m_nTriggerChance; } }
    public int nStatusID { get { return m_nStatusID; } }
    public int nSkillID { get { return m_nSkillID; } }

    public int nEffectType { get { return m_nEffectType; } }
    public int nEffectParam { get { return m_nEffectParam; } }
    public string strDesc { get { return m_strDesc; } }



    /// <summary>
    /// Resets the ID and the stat fields from power through the icon to zero. m_nPolicy, the name
    /// and description strings, the five growth fields and the trigger, status, skill and effect
    /// fields are not touched here and keep whatever values they had.
    /// </summary>
    public void Initialization()
    {
        m_nID = 0;
        m_nPower = 0;
        m_nIntelligence = 0;
        m_nDefense = 0;
        m_nMoveSpeed = 0; 

        m_nPhysicalAttack = 0;
        m_nMagicAttack = 0;
        m_nPhysicalDefense = 0;
        m_nMagicDefense = 0;
        m_nLife = 0;

        m_nPhysicalThrough = 0;
        m_nMagicThrough = 0;
        m_nCrit = 0;
        m_nCritCounter = 0;
        m_nCritDamage = 0;

        m_nHit = 0;
        m_nDodge = 0;
        m_nPhysicalVampire = 0;
        m_nMagicVampire = 0;
        m_nAttckSpeed = 0;

        m_nSkillCoolTime = 0;
        m_nNormalAttackAddition = 0;
        m_nPhysicalProtective = 0;
        m_nMagicProtective = 0;
        m_nPhysicalDamageRebound = 0;

        m_nMagicDamageRebound = 0;
        m_nLifeRecover = 0;
        m_nIcon = 0;
    }

    /// <summary>
    /// Reads the row cell by cell with one running index, so the order of assignments here is the
    /// column layout: 43 cells, indices 0 to 42. Cells 1 and 30 are read as strings through
    /// GetValue and the rest as integers through GetValueI. Inserting, removing or reordering a
    /// line shifts every later field onto the wrong column.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        // Post-increment hands out the current column and then advances, so the first read uses
        // column 0 and the last, m_nEffectParam, uses column 42.
        int nIndex = 0;
        m_nID = td.GetValueI(nIndex++);
        m_strDesc = td.GetValue(nIndex++);

        // Columns 2 to 6 hold power, intelligence, defense, policy and move speed, in that order.
        m_nPower = td.GetValueI(nIndex++);
        m_nIntelligence = td.GetValueI(nIndex++);
        m_nDefense = td.GetValueI(nIndex++);
        m_nPolicy = td.GetValueI(nIndex++);
        m_nMoveSpeed = td.GetValueI(nIndex++);

        // Columns 7 to 11 are the five values formatted with MODEL_NUMBER, which GetAdditionDesc
        // still prints when isOnlyBaseAttrib is true.
        m_nPhysicalAttack = td.GetValueI(nIndex++);
        m_nMagicAttack = td.GetValueI(nIndex++);
        m_nPhysicalDefense = td.GetValueI(nIndex++);
        m_nMagicDefense = td.GetValueI(nIndex++);
        m_nLife = td.GetValueI(nIndex++);

        // Columns 12 to 28 run from the penetration values through life recovery, in the same
        // order the builders later print them.
        m_nPhysicalThrough = td.GetValueI(nIndex++);
        m_nMagicThrough = td.GetValueI(nIndex++);
        m_nCrit = td.GetValueI(nIndex++);
        m_nCritCounter = td.GetValueI(nIndex++);
        m_nCritDamage = td.GetValueI(nIndex++);

        m_nHit = td.GetValueI(nIndex++);
        m_nDodge = td.GetValueI(nIndex++);
        m_nPhysicalVampire = td.GetValueI(nIndex++);
        m_nMagicVampire = td.GetValueI(nIndex++);
        m_nAttckSpeed = td.GetValueI(nIndex++);

        m_nSkillCoolTime = td.GetValueI(nIndex++);
        m_nNormalAttackAddition = td.GetValueI(nIndex++);
        m_nPhysicalProtective = td.GetValueI(nIndex++);
        m_nMagicProtective = td.GetValueI(nIndex++);
        m_nPhysicalDamageRebound = td.GetValueI(nIndex++);

        m_nMagicDamageRebound = td.GetValueI(nIndex++);
        m_nLifeRecover = td.GetValueI(nIndex++);
        // The icon number at column 29 is followed by the name at column 30, the second of the two
        // text cells.
        m_nIcon = td.GetValueI(nIndex++);
        m_strName = td.GetValue(nIndex++);
        // Columns 31 to 35 are the growth values, which every builder formats as percentages.
        m_nLifeGrow = td.GetValueI(nIndex++);

        m_nPhysicalAttackGrow = td.GetValueI(nIndex++);
        m_nMagicAttackGrow = td.GetValueI(nIndex++);
        m_nPhysicalDefenseGrow = td.GetValueI(nIndex++);
        m_nMagicDefenseGrow = td.GetValueI(nIndex++);

        m_nTriggerType = td.GetValueI(nIndex++);
        m_nTriggerTarget = td.GetValueI(nIndex++);
        m_nTriggerChance = td.GetValueI(nIndex++);
        m_nStatusID = td.GetValueI(nIndex++);
        m_nSkillID = td.GetValueI(nIndex++);

        m_nEffectType = td.GetValueI(nIndex++);
        m_nEffectParam = td.GetValueI(nIndex++);
    }

    //获取属性加成后的描述
    public string GetAdditionDesc(
        string strAdd = "", 
        string strAdd2 = "+", 
        int lineMax = 1, 
        int lineSpaceCount = 1, 
        bool isOnlyBaseAttrib = false)
    {
        // Builds one string of entries, each made of strAdd, the text for the attribute key,
        // strAdd2 and the value. With the default lineMax of 1, each entry after the first starts
        // on a new line. A lineMax of 0 throws DivideByZeroException as soon as a second entry is
        // added, because the count is taken modulo lineMax.
        StringBuilder sb = new StringBuilder();
        string strSpace = string.Empty;
        // nHasAddCount counts the entries already written. The separator check reads it before it
        // is incremented, which is what puts lineMax entries on each line.
        int nHasAddCount = 0;
        // The spacer is built only when more than one entry shares a line. With lineMax 1 it stays
        // empty, and it is never appended anyway, because every count is divisible by 1.
        if (lineMax > 1)
        {
            StringBuilder sb_space = new StringBuilder();
            for (int i = 0; i < lineSpaceCount; ++i)
            {
                sb_space.Append(" ");
            }
            strSpace = sb_space.ToString();
        }
        // With isOnlyBaseAttrib set, this block and the later one are skipped. That leaves only
        // life, physical and magic attack, and physical and magic defense, the five values
        // formatted with MODEL_NUMBER.
        if(!isOnlyBaseAttrib)
        {
            
            // Power is the first possible entry, so it needs no separator. Its count is raised
            // after appending, which gives the same result as the other blocks raising it before,
            // since the count is only read in the separator check.
            if (nPower > 0)
            {
                // strAdd goes in through its own Append, then the key text, strAdd2 and the
                // formatted value as one concatenation. With the defaults, an entry reads as the
                // key text followed by "+" and the value.
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attPower") + strAdd2 + GetAdditionDesc(nPower));
                ++nHasAddCount;
            }
            if (nIntelligence > 0)
            {
                // The separator rule shared by every later block, shown with lineMax 2 and
                // lineSpaceCount 3: the second entry sees a count of 1, and 1 % 2 is 1, so three
                // spaces are added. The third entry sees a count of 2, and 2 % 2 is 0, so a
                // newline is added, giving two entries per line.
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attIntelligence") + strAdd2 + GetAdditionDesc(nIntelligence));
            }
            if (nDefense > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attDefense") + strAdd2 + GetAdditionDesc(nDefense));
            }

            if (nMoveSpeed > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attMoveSpeed") + strAdd2 + GetAdditionDesc(nMoveSpeed));
            }
        }

        // Life and the other four base values sit outside both isOnlyBaseAttrib checks, so they
        // are considered in every call.
        if (nLife > 0)
        {
            // With isOnlyBaseAttrib true, this block can be the first entry. That is why the
            // sb.Length check, not the count, decides whether any separator is needed at all.
            if (sb.Length > 0)
            {
                if (nHasAddCount % lineMax == 0)
                    sb.Append("\n");
                else
                    sb.Append(strSpace);
            }
            ++nHasAddCount;
            // MODEL_NUMBER prints the plain integer, the same as the default model used for the
            // other stats: a life of 500 gives the key text, strAdd2 and 500.
            sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attLife") + strAdd2 + GetAdditionDesc(nLife, MODEL_NUMBER));
        }

        if (nPhysicalAttack > 0)
        {
            if (sb.Length > 0)
            {
                if (nHasAddCount % lineMax == 0)
                    sb.Append("\n");
                else
                    sb.Append(strSpace);
            }
            ++nHasAddCount;
            sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attPhysicalAttack") + strAdd2 + GetAdditionDesc(nPhysicalAttack, MODEL_NUMBER));
        }

        if (nMagicAttack > 0)
        {
            if (sb.Length > 0)
            {
                if (nHasAddCount % lineMax == 0)
                    sb.Append("\n");
                else
                    sb.Append(strSpace);
            }
            ++nHasAddCount;
            sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attMagicAttack") + strAdd2 + GetAdditionDesc(nMagicAttack, MODEL_NUMBER));
        }
        if (nPhysicalDefense > 0)
        {
            if (sb.Length > 0)
            {
                if (nHasAddCount % lineMax == 0)
                    sb.Append("\n");
                else
                    sb.Append(strSpace);
            }
            ++nHasAddCount;
            sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attPhysicalDefense") + strAdd2 + GetAdditionDesc(nPhysicalDefense, MODEL_NUMBER));
        }

        if (nMagicDefense > 0)
        {
            if (sb.Length > 0)
            {
                if (nHasAddCount % lineMax == 0)
                    sb.Append("\n");
                else
                    sb.Append(strSpace);
            }
            ++nHasAddCount;
            sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attMagicDefense") + strAdd2 + GetAdditionDesc(nMagicDefense, MODEL_NUMBER));
        }

        // The remaining stats and all five growth values are printed only when isOnlyBaseAttrib is
        // false.
        if (!isOnlyBaseAttrib)
        {
            if (nPhysicalThrough > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                // Penetration and the other stats in this block use the default model, so their
                // raw integers are printed without scaling: 35 prints as 35, with no percent sign.
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attPhysicalThrough") + strAdd2 + GetAdditionDesc(nPhysicalThrough));
            }

            if (nMagicThrough > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attMagicThrough") + strAdd2 + GetAdditionDesc(nMagicThrough));
            }

            if (nCrit > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attCrit") + strAdd2 + GetAdditionDesc(nCrit));
            }

            if (nCritCounter > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attCritCounter") + strAdd2 + GetAdditionDesc(nCritCounter));
            }

            if (nCritDamage > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attCritDamage") + strAdd2 + GetAdditionDesc(nCritDamage));
            }

            if (nHit > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attHit") + strAdd2 + GetAdditionDesc(nHit));
            }

            if (nDodge > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attDodge") + strAdd2 + GetAdditionDesc(nDodge));
            }

            if (nPhysicalVampire > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attPhysicalVampire") + strAdd2 + GetAdditionDesc(nPhysicalVampire));
            }

            if (nMagicVampire > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attMagicVampire") + strAdd2 + GetAdditionDesc(nMagicVampire));
            }

            if (nAttckSpeed > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attAttckSpeed") + strAdd2 + GetAdditionDesc(nAttckSpeed));
            }

            if (nSkillCoolTime > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attSkillCoolTime") + strAdd2 + GetAdditionDesc(nSkillCoolTime));
            }

            if (nNormalAttackAddition > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attNormalAttackAddition") + strAdd2 + GetAdditionDesc(nNormalAttackAddition));
            }

            if (nPhysicalProtective > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attPhysicalProtective") + strAdd2 + GetAdditionDesc(nPhysicalProtective));
            }

            if (nMagicProtective > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attMagicProtective") + strAdd2 + GetAdditionDesc(nMagicProtective));
            }

            if (nPhysicalDamageRebound > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attPhysicalDamageRebound") + strAdd2 + GetAdditionDesc(nPhysicalDamageRebound));
            }

            if (nMagicDamageRebound > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attMagicDamageRebound") + strAdd2 + GetAdditionDesc(nMagicDamageRebound));
            }

            if (nLifeRecover > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attLifeRecover") + strAdd2 + GetAdditionDesc(nLifeRecover));
            }

            // Life growth is labelled with the same attLife key as flat life but formatted as a
            // percentage. A stored 125 becomes 125 * 10 / 100 = 12.5, which is handed to
            // Utils.FormatString with "%".
            if (nLifeGrow > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attLife") + strAdd2 + GetAdditionDesc(nLifeGrow, MODEL_PERCENT));
            }

            // Each growth block prints under the label of its flat stat. With isOnlyBaseAttrib
            // false, a row with nPhysicalAttack 40 and nPhysicalAttackGrow 100 prints two physical
            // attack entries: 40, and 10 passed with "%".
            if (nPhysicalAttackGrow > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attPhysicalAttack") + strAdd2 + GetAdditionDesc(nPhysicalAttackGrow, MODEL_PERCENT));
            }

            if (nMagicAttackGrow > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attMagicAttack") + strAdd2 + GetAdditionDesc(nMagicAttackGrow, MODEL_PERCENT));
            }

            if (nPhysicalDefenseGrow > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attPhysicalDefense") + strAdd2 + GetAdditionDesc(nPhysicalDefenseGrow, MODEL_PERCENT));
            }

            if (nMagicDefenseGrow > 0)
            {
                if (sb.Length > 0)
                {
                    if (nHasAddCount % lineMax == 0)
                        sb.Append("\n");
                    else
                        sb.Append(strSpace);
                }
                ++nHasAddCount;
                sb.Append(strAdd); sb.Append(CConfig.CString.GetStr("attMagicDefense") + strAdd2 + GetAdditionDesc(nMagicDefenseGrow, MODEL_PERCENT));
            }
        }

        // Returns an empty string when no printed value is above zero. No trailing separator is
        // ever added, because separators go before entries, not after them.
        return sb.ToString();
    }


    //获取属性加成后列表
    public List<string> GetAdditionDescList(
        string strAdd = "",
        string strAdd2 = "",
        bool isIncludeBaseAttrib = true,
        bool isIncludeEXAttrib = true)
    {
        // Produces the same entries as GetAdditionDesc, but one per list element, with no
        // separators or line grouping. The default strAdd2 here is empty rather than "+".
        List<string> infoList = new List<string>();

        // isIncludeEXAttrib governs power, intelligence, defense and move speed here, as well as
        // the long block further down, so the list keeps the same order as the string version.
        if (isIncludeEXAttrib)
        {
            if (nPower > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attPower") + strAdd2 + GetAdditionDesc(nPower));
            }

            if (nIntelligence > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attIntelligence") + strAdd2 + GetAdditionDesc(nIntelligence));
            }

            if (nDefense > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attDefense") + strAdd2 + GetAdditionDesc(nDefense));
            }

            if (nMoveSpeed > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attMoveSpeed") + strAdd2 + GetAdditionDesc(nMoveSpeed));
            }
        }

        // isIncludeBaseAttrib alone governs the five MODEL_NUMBER values. With both flags false
        // the list comes back empty; with only this flag true, it holds the same entries
        // GetAdditionDesc gives with isOnlyBaseAttrib, one per element.
        if(isIncludeBaseAttrib)
        {
            if (nLife > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attLife") + strAdd2 + GetAdditionDesc(nLife, MODEL_NUMBER));
            }

            if (nPhysicalAttack > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalAttack") + strAdd2 + GetAdditionDesc(nPhysicalAttack, MODEL_NUMBER));
            }

            if (nMagicAttack > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attMagicAttack") + strAdd2 + GetAdditionDesc(nMagicAttack, MODEL_NUMBER));
            }

            if (nPhysicalDefense > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalDefense") + strAdd2 + GetAdditionDesc(nPhysicalDefense, MODEL_NUMBER));
            }

            if (nMagicDefense > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attMagicDefense") + strAdd2 + GetAdditionDesc(nMagicDefense, MODEL_NUMBER));
            }
        }

        // The second part of the extra attributes ends with the growth values. They appear after
        // life recovery, not next to the base value whose label they share.
        if(isIncludeEXAttrib)
        {
            if (nPhysicalThrough > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalThrough") + strAdd2 + GetAdditionDesc(nPhysicalThrough));
            }

            if (nMagicThrough > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attMagicThrough") + strAdd2 + GetAdditionDesc(nMagicThrough));
            }

            if (nCrit > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attCrit") + strAdd2 + GetAdditionDesc(nCrit));
            }

            if (nCritCounter > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attCritCounter") + strAdd2 + GetAdditionDesc(nCritCounter));
            }

            if (nCritDamage > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attCritDamage") + strAdd2 + GetAdditionDesc(nCritDamage));
            }

            if (nHit > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attHit") + strAdd2 + GetAdditionDesc(nHit));
            }

            if (nDodge > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attDodge") + strAdd2 + GetAdditionDesc(nDodge));
            }

            if (nPhysicalVampire > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalVampire") + strAdd2 + GetAdditionDesc(nPhysicalVampire));
            }

            if (nMagicVampire > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attMagicVampire") + strAdd2 + GetAdditionDesc(nMagicVampire));
            }

            if (nAttckSpeed > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attAttckSpeed") + strAdd2 + GetAdditionDesc(nAttckSpeed));
            }

            if (nSkillCoolTime > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attSkillCoolTime") + strAdd2 + GetAdditionDesc(nSkillCoolTime));
            }

            if (nNormalAttackAddition > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attNormalAttackAddition") + strAdd2 + GetAdditionDesc(nNormalAttackAddition));
            }

            if (nPhysicalProtective > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalProtective") + strAdd2 + GetAdditionDesc(nPhysicalProtective));
            }

            if (nMagicProtective > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attMagicProtective") + strAdd2 + GetAdditionDesc(nMagicProtective));
            }

            if (nPhysicalDamageRebound > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalDamageRebound") + strAdd2 + GetAdditionDesc(nPhysicalDamageRebound));
            }

            if (nMagicDamageRebound > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attMagicDamageRebound") + strAdd2 + GetAdditionDesc(nMagicDamageRebound));
            }

            if (nLifeRecover > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attLifeRecover") + strAdd2 + GetAdditionDesc(nLifeRecover));
            }

            // Uses the same percent scaling as GetAdditionDesc: a stored 50 is shown as 5, with
            // the percent sign passed along.
            if (nLifeGrow > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attLife") + strAdd2 + GetAdditionDesc(nLifeGrow, MODEL_PERCENT));
            }

            if (nPhysicalAttackGrow > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalAttack") + strAdd2 + GetAdditionDesc(nPhysicalAttackGrow, MODEL_PERCENT));
            }

            if (nMagicAttackGrow > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attMagicAttack") + strAdd2 + GetAdditionDesc(nMagicAttackGrow, MODEL_PERCENT));
            }

            if (nPhysicalDefenseGrow > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalDefense") + strAdd2 + GetAdditionDesc(nPhysicalDefenseGrow, MODEL_PERCENT));
            }

            if (nMagicDefenseGrow > 0)
            {
                infoList.Add(strAdd + CConfig.CString.GetStr("attMagicDefense") + strAdd2 + GetAdditionDesc(nMagicDefenseGrow, MODEL_PERCENT));
            }
        }

        // A new list is created on each call, so callers may modify the returned list without
        // affecting later calls.
        return infoList;
    }

    //获取属性名列表
    public List<string> GetAttrNameList(
        string strAdd = "",
        string strAdd2 = "")
    {
        // Collects only labels, each wrapped in strAdd and strAdd2. It covers every attribute that
        // GetAdditionDescList would list with both flags set, except that each base value and its
        // growth value are merged into one label.
        List<string> infoList = new List<string>();

        
        // There is no flag here: extra and base attributes are always included, in the same order
        // as in the value builders.
        if (nPower > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attPower") + strAdd2);
        }

        if (nIntelligence > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attIntelligence") + strAdd2);
        }

        if (nDefense > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attDefense") + strAdd2);
        }

        if (nMoveSpeed > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attMoveSpeed") + strAdd2);
        }
        
        // A label is added once when the flat value, its growth value or both are above zero. For
        // example, nLife 0 with nLifeGrow 30 still yields the life label, and both positive still
        // yield just one.
        if(nLife > 0 || nLifeGrow > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attLife") + strAdd2);
        }

        if(nPhysicalAttack > 0 || nPhysicalAttackGrow > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalAttack") + strAdd2);
        }
        
        if (nMagicAttack > 0 || nMagicAttackGrow > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attMagicAttack") + strAdd2);
        }

        if (nPhysicalDefense > 0 || nPhysicalDefenseGrow > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalDefense") + strAdd2);
        }
        
        if (nMagicDefense > 0 || nMagicDefenseGrow > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attMagicDefense") + strAdd2);
        }


        // From here on, each label belongs to an attribute with no growth counterpart, so it maps
        // to exactly one field.
        if (nPhysicalThrough > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalThrough") + strAdd2);
        }

        if (nMagicThrough > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attMagicThrough") + strAdd2);
        }

        if (nCrit > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attCrit") + strAdd2);
        }

        if (nCritCounter > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attCritCounter") + strAdd2);
        }

        if (nCritDamage > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attCritDamage") + strAdd2);
        }

        if (nHit > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attHit") + strAdd2);
        }

        if (nDodge > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attDodge") + strAdd2);
        }

        if (nPhysicalVampire > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalVampire") + strAdd2);
        }

        if (nMagicVampire > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attMagicVampire") + strAdd2);
        }

        if (nAttckSpeed > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attAttckSpeed") + strAdd2);
        }

        if (nSkillCoolTime > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attSkillCoolTime") + strAdd2);
        }

        if (nNormalAttackAddition > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attNormalAttackAddition") + strAdd2);
        }

        if (nPhysicalProtective > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalProtective") + strAdd2);
        }

        if (nMagicProtective > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attMagicProtective") + strAdd2);
        }

        if (nPhysicalDamageRebound > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attPhysicalDamageRebound") + strAdd2);
        }

        if (nMagicDamageRebound > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attMagicDamageRebound") + strAdd2);
        }

        // Life recovery is the last label. Growth values never add labels of their own, because
        // they were folded into the base entries above.
        if (nLifeRecover > 0)
        {
            infoList.Add(strAdd + CConfig.CString.GetStr("attLifeRecover") + strAdd2);
        }

        // The returned list is empty when no attribute is above zero.
        return infoList;
    }

    /// <summary>
    /// Static, so a single value can be formatted without an instance. Every builder in this class
    /// calls it only with positive values and the default isShowZero.
    /// </summary>
    public static string GetAdditionDesc(int nValue, int model = MODEL_NONE, bool isShowZero = true)
    {
        // Only a zero with isShowZero false is suppressed; negative values still fall through and
        // are formatted.
        if (!isShowZero && nValue == 0)
            return string.Empty;

        // The percent model in effect divides by ten, computing value * precent_place / 100: 125
        // gives 12.5 and 7 gives 0.7, passed as a float with "%" to Utils.FormatString. Any other
        // model, including unknown codes, prints nValue.ToString().
        return model == MODEL_PERCENT ? Utils.FormatString((float)nValue * precent_place / 100.0f, "%") : nValue.ToString();
    }

    /// <summary>
    /// The numeric counterpart of the static GetAdditionDesc, for callers that need the value
    /// rather than text. It applies the same scale, so the two agree on what a stored percent
    /// means.
    /// </summary>
    public static float GetAdditionNumber(int nValue, int model = MODEL_NONE)
    {
        // MODEL_PERCENT gives nValue / 10 as a float, so 125 becomes 12.5 and -30 becomes -3.
        // Other models return the integer converted to float unchanged, with no zero check.
        return model == MODEL_PERCENT ? nValue / precent_place : nValue;
    }
}
