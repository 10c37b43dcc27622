/// <summary>
/// Holds one row of a per-role type table: identity, stars and quality, combat stats, growth rates,
/// extra factors, scoring values and asset IDs. Init fills these by position from a parsed CSV row,
/// reading 61 consecutive columns (indices 0 to 60), and all stored values are exposed read-only.
/// Fields through m_nPowerType are declared in the same order Init reads them, which makes the
/// column index of each field easy to count. GeneralType, RoleQuality and RoleBigQuality compute
/// values from nID on every read, and three alias properties return values already stored.
/// </summary>
public class CRoleTypeUnitConfig
{
    /// <summary>
    /// Column 0 of the row, and the input for GeneralType (nID / 1000) and for the CStringUtils
    /// call behind RoleQuality.
    /// </summary>
    private int m_nID; /*角色ID*/
    private int m_nPartnerType; /*伙伴类型（1是猎魂士，2是伙伴）*/
    /// <summary>
    /// Starts as an empty string so strName has a value before Init; Init replaces it with column
    /// 2, the only column in this table read as text.
    /// </summary>
    private string m_strName = string.Empty; /*角色名称*/
    private int m_nQuality; /*角色品质*/
    private int m_nRoleBigStar; /*角色星级*/
    private int m_nRoleSmallStar;  /*角色小星星*/
    private int m_nLookFace; /*物体形象*/
    private int m_nProfressType; /*职业类型*/
    private int m_nAttackType; /*攻击方式类型*/
    private int m_nInitAttackDist;  /*初始攻击距离*/
    private int m_nAttackRangeType; /*攻击范围类型*/
    private int m_nComboFlag; /*连击标志*/
    /// <summary>
    /// Columns 12 to 16 in Init: the two transfer factors, then the per-step attack factors for
    /// steps one, two and three, each stored as a whole integer.
    /// </summary>
    private int m_nPowerTranferFactor; /*武力属性转化成核心属性的转化系数*/
    private int m_nIntelligenceTranferFactor; /*智力属性转化成核心属性的转化系数*/
    private int m_nAttackOneStepFactor; /*一段攻击攻击系数*/
    private int m_nAttackTwoStepFactor; /*二段攻击攻击系数*/
    private int m_nAttackThreeStepFactor; /*三段攻击攻击系数*/
    /// <summary>
    /// Column 17; GetAptitudeName passes this value to CStringUtils to get display text.
    /// </summary>
    private int m_nAptitude; /*天资*/
    /// <summary>
    /// Columns 18 to 25 hold the initial stats in this declared order. Attack speed is not among
    /// them; it is read later, at column 32.
    /// </summary>
    private int m_nInitLife; /*初始生命值*/
    private int m_nInitPower; /*初始武力*/
    private int m_nInitIntelligence; /*初始智力*/
    private int m_nInitDefense; /*初始防御*/
    private int m_nInitPolicy; /*初始策略*/
    private int m_nInitHit; /*初始命中*/
    private int m_nInitDodge; /*初始闪避*/
    private int m_nInitMoveSpeed; /*初始移动速度*/
    /// <summary>
    /// Column 26, followed by the five growth rates in columns 27 to 31, in the order life, power,
    /// intelligence, defense, policy.
    /// </summary>
    private int m_nGrowType;  /*成长类型*/
    private int m_nLifeGrow; /*生命值成长率*/
    private int m_nPowerGrow; /*武力成长率*/
    private int m_nIntelligenceGrow; /*智力成长率*/
    private int m_nDefenseGrow; /*防御成长率*/
    private int m_nPolicyGrow; /*策略成长率*/
    private int m_nInitAttackSpeed; /*攻击速度*/
    /// <summary>
    /// Columns 33 to 37: one extra factor per stat, in the same life, power, intelligence, defense,
    /// policy order as the growth rates.
    /// </summary>
    private int m_nLifeFactor; /*生命值额外系数*/
    private int m_nPowerFactor; /*武力额外系数*/
    private int m_nIntelligenceFactor; /*智力额外系数*/
    private int m_nDefenseFactor; /*防御额外系数*/
    private int m_nPolicyFactor; /*策略额外系数*/
    private int m_nDefendParamA; /*初始世界定义AI参数*/
    private int m_nDefendParamB; /*初始城镇定义AI参数*/
    /// <summary>
    /// Columns 40 and 41; the talent type, AI ID and field of vision follow at 42 to 44.
    /// </summary>
    private int m_nInitForce; /*初始战力*/
    private int m_nUpgradeLevForce; /*升级每级战力变化*/
    private int m_nActiveTalentTypeID; /*主动天赋类型*/
    private int m_nAIID; /*天赋技能类型编号*/
    private int m_nFieldVision;  /*视野范围*/
    /// <summary>
    /// Columns 45 to 47: fragment type, fragment count and common soul count, followed by the rank
    /// group at 48.
    /// </summary>
    private int m_nFragMentTypeID; /*碎片类型*/
    private int m_nFragMentNumber; /*碎片数量*/
    private int m_nCommSoulNumber; /*通用魂魄*/
    private int m_nRoleRankGroup;
    /// <summary>
    /// Columns 49 to 54 are asset IDs: visual, motion time, attack sound, attack effect, visual
    /// effect and the third-attack flag.
    /// </summary>
    private int m_nRoleVisualID;  /*索引ID*/
    private int m_nRoleMotionTimeID;    /*动作时间ID*/
    private int m_nRoleAttackSoundID;  /*攻击音效*/
    private int m_nRoleAttackEffectID;  /*攻击特效*/
    private int m_nRoleVisualEffectID;  /*形象选择特效*/
    private int m_nThreeAttackEffect; /*第三个攻击是否有拖尾*/
    /// <summary>
    /// Columns 55 to 59 hold the five score values, in the order life, physical attack, physical
    /// defense, magic attack, magic defense.
    /// </summary>
    private int m_nLifeScore; /*生命值评分*/
    private int m_nPhysicalAttackScore; /*物攻评分*/
    private int m_nPhysicalDefenseScore; /*物防评分*/
    private int m_nMagicAttackScore; /*魔攻评分*/
    private int m_nMagicDefenseScore; /*魔防评分*/
    /// <summary>
    /// Column 60, the last column Init reads.
    /// </summary>
    private int m_nPowerType;/*能量类型*/
    private int m_nGeneralsArmyType;
    private int m_nAttackMoveSpeed;
    private int m_nBackMoveSpeed;
    private int m_nBackDistance;
    private int m_nArmyAttackType;
    private int m_nArmyTypeID;
    private int m_nArmyAmount; 
    /// <summary>
    /// Leaves every numeric field at 0 and the name empty; the object carries table data only after
    /// Init is called.
    /// </summary>
    public CRoleTypeUnitConfig()
    {
     	
    }

    public int nID
    {
        get { return m_nID; }
    }
    public int nPartnerType
    {
        get { return m_nPartnerType; }
    }
    public int nQuality
    {
        get { return m_nQuality; }
    }
    public int nRoleBigStar
    {
        get { return m_nRoleBigStar; }
    }
    public int nRoleSmallStar
    {
        get { return m_nRoleSmallStar; }
    }
    public int nLookFace
    {
        get { return m_nLookFace; }
    }
    public int nProfressType
    {
        get { return m_nProfressType; }
    }
    public int nAttackType
    {
        get { return m_nAttackType; }
    }

    public int nPowerTranferFactor
    {
        get { return m_nPowerTranferFactor; }
    }
    public int nIntelligenceTranferFactor
    {
        get { return m_nIntelligenceTranferFactor; }
    }
    public int nAttackOneStepFactor
    { 
        get { return m_nAttackOneStepFactor; } 
    }
    public int nAttackTwoStepFactor
    {
        get { return m_nAttackTwoStepFactor; }
    }
    public int nAttackThreeStepFactor
    {
        get { return m_nAttackThreeStepFactor; }
    }
    public int nInitLife
    {
        get { return m_nInitLife; }
    }
    public int nLifeGrow
    {
        get { return m_nLifeGrow; }
    }
    public int nInitPower
    {
        get { return m_nInitPower; }
    }
    public int nPowerGrow
    {
        get { return m_nPowerGrow; }
    }
    public int nInitIntelligence
    {
        get { return m_nInitIntelligence; }
    }
    public int nIntelligenceGrow
    {
        get { return m_nIntelligenceGrow; }
    }
    public int nInitDefense
    {
        get { return m_nInitDefense; }
    }
    public int nDefenseGrow
    {
        get { return m_nDefenseGrow; }
    }
    public int nInitPolicy
    {
        get { return m_nInitPolicy; }
    }
    public int nPolicyGrow
    {
        get { return m_nPolicyGrow; }
    }
    public int nInitHit
    {
        get { return m_nInitHit; }
    }
    public int nInitDodge
    {
        get { return m_nInitDodge; }
    }
    public int nInitAttackSpeed
    {
        get { return m_nInitAttackSpeed; }
    }
    public int nInitMoveSpeed
    {
        get { return m_nInitMoveSpeed; }
    }
    public int nGrowType
    {
        get { return m_nGrowType; }
    }
    public int nInitAttackDist
    {
        get { return m_nInitAttackDist; }
    }
    public int nFragMentTypeID
    {
        get { return m_nFragMentTypeID; }
    }
    public int nFragMentNumber
    {
        get { return m_nFragMentNumber; }
    }
    public int nCommSoulNumber
    {
        get { return m_nCommSoulNumber; }
    }
    public int nPowerType
    {
        get { return m_nPowerType; }
    }
    public int nLifeFactor
    {
        get { return m_nLifeFactor; }
    }

    public int nPowerFactor
    {
        get { return m_nPowerFactor; }
    }

    public int nIntelligenceFactor
    {
        get { return m_nIntelligenceFactor; }
    }

    public int nDefenseFactor
    {
        get { return m_nDefenseFactor; }
    }

    public int nPolicyFactor
    {
        get { return m_nPolicyFactor; }
    }
    public int nComboFlag
    {
        get { return m_nComboFlag; }
    }
    public int nAttackRangeType
    {
        get { return m_nAttackRangeType; }
    }
    public int nDefendParamA
    {
        get { return m_nDefendParamA; }
    }
    public int nDefendParamB
    {
        get { return m_nDefendParamB; }
    }
    public int nRoleRankGroup
    {
        get { return m_nRoleRankGroup; }
    }
    public int nInitForce
    {
        get { return m_nInitForce; }
    }
    public int nUpgradeLevForce
    {
        get { return m_nUpgradeLevForce; }
    }
    //天资
    public int nAptitude
    {
        get { return m_nAptitude; }
    }

    public int nFieldVision
    {
        get { return m_nFieldVision; }
    }

    public int nGeneralsArmyType
    {
        get { return m_nGeneralsArmyType; }
    }
    public int nAttackMoveSpeed
    {
        get  { return m_nAttackMoveSpeed; }
    }
    public int nBackMoveSpeed
    {
        get { return m_nBackMoveSpeed; }
    }
    public int nBackDistance
    {
        get { return m_nBackDistance; }
    }
    public int nArmyAttackType
    {
        get { return m_nArmyAttackType; }
    }

    public int nRoleVisualID
    {
        get { return m_nRoleVisualID; }
    }
    
    /*动作时间ID*/
    public int nRoleMotionTimeID
    {
        get { return m_nRoleMotionTimeID; }
    }

    /*攻击音效*/
    public int nRoleAttackSoundID
    {
        get { return m_nRoleAttackSoundID; }
    }

    /*攻击特效*/
    public int nRoleAttackEffectID
    {
        get { return m_nRoleAttackEffectID; }
    }

    /*形象选择特效*/
    public int nRoleVisualEffectID
    {
        get { return m_nRoleVisualEffectID; }
    }

    public int nAIID
    {
        get { return m_nAIID; }
    }

    /*生命值评分*/
    public int nLifeScore
    {
        get { return m_nLifeScore; }
    }

    /*物攻评分*/
    public int nPhysicalAttackScore
    {
        get { return m_nPhysicalAttackScore; }
    }

    /*物防评分*/
    public int nPhysicalDefenseScore
    {
        get { return m_nPhysicalDefenseScore; }
    }

    /*魔攻评分*/
    public int nMagicAttackScore
    {
        get { return m_nMagicAttackScore; }
    }

    /*魔防评分*/
    public int nMagicDefenseScore
    {
        get { return m_nMagicDefenseScore; }
    }
    public int nThreeAttackEffect
    {
        get { return m_nThreeAttackEffect; }
    }

    public int nActiveTalentTypeID
    {
        get { return m_nActiveTalentTypeID; }
    }

    public int nArmyTypeID
    {
        get { return m_nArmyTypeID; }
    }

    public int nArmyAmount
    {
        get { return m_nArmyAmount; }
    }

    public string strName
    {
        get { return m_strName; }
    }

    /// <summary>
    /// Reads the row strictly by position. nIndex starts at 0, and each call reads the current
    /// column and then moves on by one. Inserting a column in the data, or moving a line here,
    /// shifts every field after it. Integer columns go through GetValueI and the name through
    /// GetValue. What comes back for a blank or non-numeric cell depends on CSVFileHelper, not on
    /// this method.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        // With this running index, m_nInitLife is read from column 18 and m_nPowerType from column
        // 60, 61 reads in total.
        int nIndex = 0;
        m_nID = td.GetValueI(nIndex++);
        m_nPartnerType = td.GetValueI(nIndex++);
        // Read with GetValue instead of GetValueI, so the name is kept as text.
        m_strName = td.GetValue(nIndex++);
        m_nQuality = td.GetValueI(nIndex++);
        m_nRoleBigStar = td.GetValueI(nIndex++);
        m_nRoleSmallStar = td.GetValueI(nIndex++);
        m_nLookFace = td.GetValueI(nIndex++);
        m_nProfressType = td.GetValueI(nIndex++);
        m_nAttackType = td.GetValueI(nIndex++);
        m_nInitAttackDist = td.GetValueI(nIndex++);
        m_nAttackRangeType = td.GetValueI(nIndex++);
        m_nComboFlag = td.GetValueI(nIndex++);
        m_nPowerTranferFactor = td.GetValueI(nIndex++);
        m_nIntelligenceTranferFactor = td.GetValueI(nIndex++);
        m_nAttackOneStepFactor = td.GetValueI(nIndex++);
        m_nAttackTwoStepFactor = td.GetValueI(nIndex++);
        m_nAttackThreeStepFactor = td.GetValueI(nIndex++);
        m_nAptitude = td.GetValueI(nIndex++);
        m_nInitLife = td.GetValueI(nIndex++);
        m_nInitPower = td.GetValueI(nIndex++);
        m_nInitIntelligence = td.GetValueI(nIndex++);
        m_nInitDefense = td.GetValueI(nIndex++);
        m_nInitPolicy = td.GetValueI(nIndex++);
        m_nInitHit = td.GetValueI(nIndex++);
        m_nInitDodge = td.GetValueI(nIndex++);
        m_nInitMoveSpeed = td.GetValueI(nIndex++);
        m_nGrowType = td.GetValueI(nIndex++);
        m_nLifeGrow = td.GetValueI(nIndex++);
        m_nPowerGrow = td.GetValueI(nIndex++);
        m_nIntelligenceGrow = td.GetValueI(nIndex++);
        m_nDefenseGrow = td.GetValueI(nIndex++);
        m_nPolicyGrow = td.GetValueI(nIndex++);
        // Attack speed is read here, after the growth rates at 27 to 31, not beside the other
        // initial stats at 18 to 25.
        m_nInitAttackSpeed = td.GetValueI(nIndex++);
        m_nLifeFactor = td.GetValueI(nIndex++);
        m_nPowerFactor = td.GetValueI(nIndex++);
        m_nIntelligenceFactor = td.GetValueI(nIndex++);
        m_nDefenseFactor = td.GetValueI(nIndex++);
        m_nPolicyFactor = td.GetValueI(nIndex++);
        m_nDefendParamA = td.GetValueI(nIndex++);
        m_nDefendParamB = td.GetValueI(nIndex++);
        m_nInitForce = td.GetValueI(nIndex++);
        m_nUpgradeLevForce = td.GetValueI(nIndex++);
        m_nActiveTalentTypeID = td.GetValueI(nIndex++);
        m_nAIID = td.GetValueI(nIndex++);
        m_nFieldVision = td.GetValueI(nIndex++);
        m_nFragMentTypeID = td.GetValueI(nIndex++);
        m_nFragMentNumber = td.GetValueI(nIndex++);
        m_nCommSoulNumber = td.GetValueI(nIndex++);
        m_nRoleRankGroup = td.GetValueI(nIndex++);
        m_nRoleVisualID = td.GetValueI(nIndex++);
        m_nRoleMotionTimeID = td.GetValueI(nIndex++);
        m_nRoleAttackSoundID = td.GetValueI(nIndex++);
        m_nRoleAttackEffectID = td.GetValueI(nIndex++);
        m_nRoleVisualEffectID = td.GetValueI(nIndex++);
        m_nThreeAttackEffect = td.GetValueI(nIndex++);
        m_nLifeScore = td.GetValueI(nIndex++);
        m_nPhysicalAttackScore = td.GetValueI(nIndex++);
        m_nPhysicalDefenseScore = td.GetValueI(nIndex++);
        m_nMagicAttackScore = td.GetValueI(nIndex++);
        m_nMagicDefenseScore = td.GetValueI(nIndex++);
	    m_nPowerType = td.GetValueI(nIndex++);
    }

    /// <summary>
    /// Same value as nRoleBigStar under another name; nothing is computed.
    /// </summary>
    public int RoleStar
    {
        get { return nRoleBigStar; }
    }

    /// <summary>
    /// Same value as nPartnerType under another name.
    /// </summary>
    public int RoleType
    {
        get { return nPartnerType; }
    }

    /// <summary>
    /// Same value as nRoleSmallStar under another name.
    /// </summary>
    public int SmallStar
    {
        get { return nRoleSmallStar; }
    }

    /// <summary>
    /// Integer division drops the last three digits of the ID: nID 12034 gives 12, and any nID from
    /// 0 to 999 gives 0. C# division truncates toward zero, so -1500 gives -1.
    /// </summary>
    public int GeneralType
    {
        get { return nID / 1000; }
    }

    /// <summary>
    /// Computed on every read by CStringUtils.GetRoleQualityIndexByType from nID, with 0 as the
    /// second argument. The m_nQuality column read by Init plays no part in this value.
    /// </summary>
    public int RoleQuality
    {
        get { return CStringUtils.GetRoleQualityIndexByType(nID, 0); }
    }

    /// <summary>
    /// Integer division by 10 keeps everything above the last digit of RoleQuality: 35 gives 3, and
    /// 0 to 9 give 0.
    /// </summary>
    public int RoleBigQuality
    {
        get { return RoleQuality / 10; }
    }

    /// <summary>
    /// Passes the aptitude from column 17 to CStringUtils; the returned text comes entirely from
    /// that helper.
    /// </summary>
    public string GetAptitudeName()
    {
        return CStringUtils.GetRoleAptitudeName(nAptitude);
    }
}
