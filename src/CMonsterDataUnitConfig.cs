/// <summary>
/// ????
/// </summary>
public class CMonsterDataUnitConfig
{
    #region ??
    /// <summary>
    /// Column 0 of the row, read as an int. Like every property here it has only a getter, so it
    /// changes only when Init runs again, and it reads 0 before Init.
    /// </summary>
    public int nID
    {
        get { return m_nID; }
    }
    /// <summary>
    /// Column 1, the only column Init reads with GetValue instead of GetValueI, so it stays text.
    /// Before Init it returns string.Empty, not null, because of the field initializer.
    /// </summary>
    public string strName
    {
        get { return m_strName; }
    }
    /// <summary>
    /// Column 2. The properties, the Init reads and the field declarations all run in the same
    /// order, so a property's position in this list is its column index.
    /// </summary>
    public int nLookface
    {
        get { return m_nLookface; }
    }
    /// <summary>
    /// nType, nAttackType and nDamageType come from columns 3, 4 and 5.
    /// </summary>
    public int nType
    {
        get { return m_nType; }
    }
    public int nAttackType
    {
        get { return m_nAttackType; }
    }
    public int nDamageType
    {
        get { return m_nDamageType; }
    }
    /// <summary>
    /// nLevel is column 6 and nLife is column 7.
    /// </summary>
    public int nLevel
    {
        get { return m_nLevel; }
    }
    public int nLife
    {
        get { return m_nLife; }
    }
    /// <summary>
    /// The four attack and defense values take columns 8 to 11, physical attack first and magic
    /// defense last.
    /// </summary>
    public int nPhysicalAttack
    {
        get { return m_nPhysicalAttack; }
    }
    public int nMagicAttack
    {
        get { return m_nMagicAttack; }
    }
    public int nPhysicalDefense
    {
        get { return m_nPhysicalDefense; }
    }
    public int nMagicDefense
    {
        get { return m_nMagicDefense; }
    }
    /// <summary>
    /// nAttackFrequency, nMoveSpeed, nAttackDist, nFieldVision and nChaseField follow in columns 12
    /// to 16.
    /// </summary>
    public int nAttackFrequency
    {
        get { return m_nAttackFrequency; }
    }
    public int nMoveSpeed
    {
        get { return m_nMoveSpeed; }
    }
    public int nAttackDist
    {
        get { return m_nAttackDist; }
    }
    public int nFieldVision
    {
        get { return m_nFieldVision; }
    }
    public int nChaseField
    {
        get { return m_nChaseField; }
    }
    /// <summary>
    /// nCrit, nHit and nDodge are columns 17, 18 and 19.
    /// </summary>
    public int nCrit
    {
        get { return m_nCrit; }
    }
    public int nHit
    {
        get { return m_nHit; }
    }
    public int nDodge
    {
        get { return m_nDodge; }
    }
    /// <summary>
    /// The four skill values are separate fields filled from columns 20 to 23, in order 1 to 4. A
    /// fifth would need a new column and shift every later index.
    /// </summary>
    public int nWuSkill1
    {
        get { return m_nWuSkill1; }
    }
    public int nWuSkill2
    {
        get { return m_nWuSkill2; }
    }
    public int nWuSkill3
    {
        get { return m_nWuSkill3; }
    }
    public int nWuSkill4
    {
        get { return m_nWuSkill4; }
    }
    /// <summary>
    /// nDeadAction, nDropFlag and nClearFlag are columns 24, 25 and 26.
    /// </summary>
    public int nDeadAction
    {
        get { return m_nDeadAction; }
    }
    public int nDropFlag
    {
        get { return m_nDropFlag; }
    }
    public int nClearFlag
    {
        get { return m_nClearFlag; }
    }
    /// <summary>
    /// nArmyAmount is column 27 and nArmyType column 28. nArmyTypeID further down is a separate
    /// column, 36.
    /// </summary>
    public int nArmyAmount
    {
        get { return m_nArmyAmount; }
    }
    public int nArmyType
    {
        get { return m_nArmyType; }
    }
    /// <summary>
    /// The two transfer factors are columns 29 and 30. The names are used as spelled, so callers
    /// must match them exactly.
    /// </summary>
    public int nPowerTranferFactor
    {
        get { return m_nPowerTranferFactor; }
    }
    public int nIntelligenceTranferFactor
    {
        get { return m_nIntelligenceTranferFactor; }
    }
    /// <summary>
    /// The three step factors are read in order one, two, three from columns 31, 32 and 33.
    /// </summary>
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
    /// <summary>
    /// nComboFlag is column 34 and nAttackRangeType column 35.
    /// </summary>
    public int nComboFlag
    {
        get { return m_nComboFlag; }
    }
    public int nAttackRangeType
    {
        get { return m_nAttackRangeType; }
    }
    public int nArmyTypeID
    {
        get { return m_nArmyTypeID; }
    }
    /// <summary>
    /// Columns 37 to 48 run through the physical and magic pairs: through, counter crit, crit
    /// damage, vampire, protective and damage rebound. nDefendParamA and nDefendParamB are columns
    /// 47 and 48.
    /// </summary>
    public int nPhysicalThrough
    {
        get { return m_nPhysicalThrough; }
    }
    public int nMagicThrough
    {
        get { return m_nMagicThrough; }
    }
    public int nCounterCrit
    {
        get { return m_nCounterCrit; }
    }
    public int nCritDamage
    {
        get { return m_nCritDamage; }
    }
    public int nPhysicalVampire
    {
        get { return m_nPhysicalVampire; }
    }
    public int nMagicVampire
    {
        get { return m_nMagicVampire; }
    }
    public int nPhysicalProtective
    {
        get { return m_nPhysicalProtective; }
    }
    public int nMagicProtective
    {
        get { return m_nMagicProtective; }
    }
    public int nPhysicalDamageRebound
    {
        get { return m_nPhysicalDamageRebound; }
    }
    public int nMagicDamageRebound
    {
        get { return m_nMagicDamageRebound; }
    }
    public int nDefendParamA
    {
        get { return m_nDefendParamA; }
    }
    public int nDefendParamB
    {
        get { return m_nDefendParamB; }
    }
    /// <summary>
    /// nOpenShowEffect, nOpenShowDelayTime and nOpenShowAction are columns 49, 50 and 51.
    /// </summary>
    public int nOpenShowEffect
    {
        get { return m_nOpenShowEffect; }
    }
    public int nOpenShowDelayTime
    {
        get { return m_nOpenShowDelayTime; }
    }
    public int nOpenShowAction
    {
        get { return m_nOpenShowAction; }
    }
    /// <summary>
    /// Obstacle length and width are columns 52 and 53.
    /// </summary>
    public int nObstacleLength
    {
        get { return m_nObstacleLength; }
    }
    public int nObstacleWidth
    {
        get { return m_nObstacleWidth; }
    }
    /// <summary>
    /// nFeature, nCamp and nGeneralsArmyType are columns 54, 55 and 56.
    /// </summary>
    public int nFeature
    {
        get { return m_nFeature; }
    }
    public int nCamp
    {
        get { return m_nCamp; }
    }
    public int nGeneralsArmyType
    {
        get { return m_nGeneralsArmyType; }
    }
    /// <summary>
    /// nAttackMoveSpeed, nBackMoveSpeed and nBackDistance are columns 57, 58 and 59, and nImmune is
    /// column 60.
    /// </summary>
    public int nAttackMoveSpeed
    {
        get { return m_nAttackMoveSpeed; }
    }
    public int nBackMoveSpeed
    {
        get { return m_nBackMoveSpeed; }
    }
    public int nBackDistance
    {
        get { return m_nBackDistance; }
    }
    public int nImmune
    {
        get { return m_nImmune; }
    }
    /// <summary>
    /// The five role IDs take columns 61 to 65: visual, motion time, attack sound, attack effect,
    /// then visual effect.
    /// </summary>
    public int nRoleVisualID
    {
        get { return m_nRoleVisualID; }
    }
    public int nRoleMotionTimeID
    {
        get { return m_nRoleMotionTimeID; }
    }
    public int nRoleAttackSoundID
    {
        get { return m_nRoleAttackSoundID; }
    }
    public int nRoleAttackEffectID
    {
        get { return m_nRoleAttackEffectID; }
    }
    public int nRoleVisualEffectID
    {
        get { return m_nRoleVisualEffectID; }
    }
    /// <summary>
    /// nStatus1 to nStatus3 are columns 66 to 68. nBossAura and nSizeAura are 69 and 70, and nAIID
    /// is 71.
    /// </summary>
    public int nStatus1
    {
        get { return m_nStatus1; }
    }
    public int nStatus2
    {
        get { return m_nStatus2; }
    }
    public int nStatus3
    {
        get { return m_nStatus3; }
    }
    public int nBossAura
    {
        get { return m_nBossAura; }
    }
    public int nSizeAura
    {
        get { return m_nSizeAura; }
    }
    public int nAIID
    {
        get { return m_nAIID; }
    }
    /// <summary>
    /// The nine grow values are read as three groups of A, B and C: life in columns 72 to 74,
    /// attack in 75 to 77, defense in 78 to 80.
    /// </summary>
    public int nLifeGrowA
    {
        get { return m_nLifeGrowA; }
    }
    public int nLifeGrowB
    {
        get { return m_nLifeGrowB; }
    }
    public int nLifeGrowC
    {
        get { return m_nLifeGrowC; }
    }
    public int nAttackGrowA
    {
        get { return m_nAttackGrowA; }
    }
    public int nAttackGrowB
    {
        get { return m_nAttackGrowB; }
    }
    public int nAttackGrowC
    {
        get { return m_nAttackGrowC; }
    }
    public int nDefenseGrowA
    {
        get { return m_nDefenseGrowA; }
    }
    public int nDefenseGrowB
    {
        get { return m_nDefenseGrowB; }
    }
    public int nDefenseGrowC
    {
        get { return m_nDefenseGrowC; }
    }
    /// <summary>
    /// The remaining values take columns 81 to 92, from nAlwaysActivation through nShowLifeFlag.
    /// </summary>
    public int nAlwaysActivation
    {
        get { return m_nAlwaysActivation; }
    }
    public int nDeathSkill
    {
        get { return m_nDeathSkill; }
    }
    public int nThreeAttackEffect
    {
        get { return m_nThreeAttackEffect; }
    }
    public int nDirectionEnable
    {
        get { return m_nDirectionEnable; }
    }
    public int nAuraFlag
    {
        get { return m_nAuraFlag; }
    }
    public int nShadowFlag
    {
        get { return m_nShadowFlag; }
    }
    public int nOpenSound
    {
        get { return m_nOpenSound; }
    }
    public int nOpenSoundDelay
    {
        get { return m_nOpenSoundDelay; }
    }
    public int nLightEffectDead
    {
        get { return m_nLightEffectDead; }
    }
    public int nGrowType
    {
        get { return m_nGrowType; }
    }
    public int nSummonTime
    {
        get { return m_nSummonTime; }
    }
    public int nShowLifeFlag 
    {
        get { return m_nShowLifeFlag; }
    }
    #endregion

    #region ??

    /// <summary>
    /// Fills every field from one parsed CSV row by reading columns strictly left to right. Calling
    /// it again on the same object overwrites all values with the new row.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        // A running column cursor. Each read uses the current value and then moves it on by one,
        // so each field's column is fixed only by its position in this sequence. Inserting,
        // removing or reordering a line shifts every later field onto a different column.
        int nIndex = 0;
        m_nID = td.GetValueI(nIndex++);
        // Text read of column 1. Switching it to GetValueI, or adding another text column, must
        // follow the CSV layout exactly.
        m_strName = td.GetValue(nIndex++);
        m_nLookface = td.GetValueI(nIndex++);
        m_nType = td.GetValueI(nIndex++);
        m_nAttackType = td.GetValueI(nIndex++);
        m_nDamageType = td.GetValueI(nIndex++);
        m_nLevel = td.GetValueI(nIndex++);
        m_nLife = td.GetValueI(nIndex++);
        m_nPhysicalAttack = td.GetValueI(nIndex++);
        m_nMagicAttack = td.GetValueI(nIndex++);
        m_nPhysicalDefense = td.GetValueI(nIndex++);
        m_nMagicDefense = td.GetValueI(nIndex++);
        m_nAttackFrequency = td.GetValueI(nIndex++);
        m_nMoveSpeed = td.GetValueI(nIndex++);
        m_nAttackDist = td.GetValueI(nIndex++);
        m_nFieldVision = td.GetValueI(nIndex++);
        m_nChaseField = td.GetValueI(nIndex++);
        m_nCrit = td.GetValueI(nIndex++);
        m_nHit = td.GetValueI(nIndex++);
        m_nDodge = td.GetValueI(nIndex++);
        // The cursor is 20 here, so the four skill columns are 20 to 23.
        m_nWuSkill1 = td.GetValueI(nIndex++);
        m_nWuSkill2 = td.GetValueI(nIndex++);
        m_nWuSkill3 = td.GetValueI(nIndex++);
        m_nWuSkill4 = td.GetValueI(nIndex++);
        m_nDeadAction = td.GetValueI(nIndex++);
        m_nDropFlag = td.GetValueI(nIndex++);
        m_nClearFlag = td.GetValueI(nIndex++);
        m_nArmyAmount = td.GetValueI(nIndex++);
        m_nArmyType = td.GetValueI(nIndex++);
        m_nPowerTranferFactor = td.GetValueI(nIndex++);
        m_nIntelligenceTranferFactor = td.GetValueI(nIndex++);
        m_nAttackOneStepFactor = td.GetValueI(nIndex++);
        m_nAttackTwoStepFactor = td.GetValueI(nIndex++);
        m_nAttackThreeStepFactor = td.GetValueI(nIndex++);
        m_nComboFlag = td.GetValueI(nIndex++);
        m_nAttackRangeType = td.GetValueI(nIndex++);
        m_nArmyTypeID = td.GetValueI(nIndex++);
        m_nPhysicalThrough = td.GetValueI(nIndex++);
        m_nMagicThrough = td.GetValueI(nIndex++);
        m_nCounterCrit = td.GetValueI(nIndex++);
        m_nCritDamage = td.GetValueI(nIndex++);
        m_nPhysicalVampire = td.GetValueI(nIndex++);
        m_nMagicVampire = td.GetValueI(nIndex++);
        m_nPhysicalProtective = td.GetValueI(nIndex++);
        m_nMagicProtective = td.GetValueI(nIndex++);
        m_nPhysicalDamageRebound = td.GetValueI(nIndex++);
        m_nMagicDamageRebound = td.GetValueI(nIndex++);
        m_nDefendParamA = td.GetValueI(nIndex++);
        m_nDefendParamB = td.GetValueI(nIndex++);
        m_nOpenShowEffect = td.GetValueI(nIndex++);
        m_nOpenShowDelayTime = td.GetValueI(nIndex++);
        m_nOpenShowAction = td.GetValueI(nIndex++);
        m_nObstacleLength = td.GetValueI(nIndex++);
        m_nObstacleWidth = td.GetValueI(nIndex++);
        m_nFeature = td.GetValueI(nIndex++);
        m_nCamp = td.GetValueI(nIndex++);
        m_nGeneralsArmyType = td.GetValueI(nIndex++);
        m_nAttackMoveSpeed = td.GetValueI(nIndex++);
        m_nBackMoveSpeed = td.GetValueI(nIndex++);
        m_nBackDistance = td.GetValueI(nIndex++);
        m_nImmune = td.GetValueI(nIndex++);
        m_nRoleVisualID = td.GetValueI(nIndex++);
        m_nRoleMotionTimeID = td.GetValueI(nIndex++);
        m_nRoleAttackSoundID = td.GetValueI(nIndex++);
        m_nRoleAttackEffectID = td.GetValueI(nIndex++);
        m_nRoleVisualEffectID = td.GetValueI(nIndex++);
        m_nStatus1 = td.GetValueI(nIndex++);
        m_nStatus2 = td.GetValueI(nIndex++);
        m_nStatus3 = td.GetValueI(nIndex++);
        m_nBossAura = td.GetValueI(nIndex++);
        m_nSizeAura = td.GetValueI(nIndex++);
        m_nAIID = td.GetValueI(nIndex++);
        // The cursor is 72 here. Life, attack and defense grow values then take nine consecutive
        // columns up to 80.
        m_nLifeGrowA = td.GetValueI(nIndex++);
        m_nLifeGrowB = td.GetValueI(nIndex++);
        m_nLifeGrowC = td.GetValueI(nIndex++);
        m_nAttackGrowA = td.GetValueI(nIndex++);
        m_nAttackGrowB = td.GetValueI(nIndex++);
        m_nAttackGrowC = td.GetValueI(nIndex++);
        m_nDefenseGrowA = td.GetValueI(nIndex++);
        m_nDefenseGrowB = td.GetValueI(nIndex++);
        m_nDefenseGrowC = td.GetValueI(nIndex++);
        m_nAlwaysActivation = td.GetValueI(nIndex++);
        m_nDeathSkill = td.GetValueI(nIndex++);
        m_nThreeAttackEffect = td.GetValueI(nIndex++);
        m_nDirectionEnable = td.GetValueI(nIndex++);
        m_nAuraFlag = td.GetValueI(nIndex++);
        m_nShadowFlag = td.GetValueI(nIndex++);
        m_nOpenSound = td.GetValueI(nIndex++);
        m_nOpenSoundDelay = td.GetValueI(nIndex++);
        m_nLightEffectDead = td.GetValueI(nIndex++);
        m_nGrowType = td.GetValueI(nIndex++);
        m_nSummonTime = td.GetValueI(nIndex++);
        // The last read uses column 92, leaving the cursor at 93. Init reads 93 columns in total
        // and touches nothing past column 92.
        m_nShowLifeFlag = td.GetValueI(nIndex++);
    }
    #endregion

    #region ????
    /// <summary>
    /// Backing fields for the read-only properties, declared in the same order as the Init reads.
    /// Only Init assigns them.
    /// </summary>
    private    int              m_nID;
    /// <summary>
    /// Starts as string.Empty, so strName is never null before Init runs.
    /// </summary>
    private    string           m_strName     =    string.Empty;
    private    int              m_nLookface;
    private    int              m_nType;
    private    int              m_nAttackType;
    private    int              m_nDamageType;
    private    int              m_nLevel;
    private    int              m_nLife;
    private    int              m_nPhysicalAttack;
    private    int              m_nMagicAttack;
    private    int              m_nPhysicalDefense;
    private    int              m_nMagicDefense;
    private    int              m_nAttackFrequency;
    private    int              m_nMoveSpeed;
    private    int              m_nAttackDist;
    private    int              m_nFieldVision;
    private    int              m_nChaseField;
    private    int              m_nCrit;
    private    int              m_nHit;
    private    int              m_nDodge;
    private    int              m_nWuSkill1;
    private    int              m_nWuSkill2;
    private    int              m_nWuSkill3;
    private    int              m_nWuSkill4;
    private    int              m_nDeadAction;
    private    int              m_nDropFlag;
    private    int              m_nClearFlag;
    private    int              m_nArmyAmount;
    private    int              m_nArmyType;
    private    int              m_nPowerTranferFactor;
    private    int              m_nIntelligenceTranferFactor;
    private    int              m_nAttackOneStepFactor;
    private    int              m_nAttackTwoStepFactor;
    private    int              m_nAttackThreeStepFactor;
    private    int              m_nComboFlag;
    private    int              m_nAttackRangeType;
    private    int              m_nArmyTypeID;
    private    int              m_nPhysicalThrough;
    private    int              m_nMagicThrough;
    private    int              m_nCounterCrit;
    private    int              m_nCritDamage;
    private    int              m_nPhysicalVampire;
    private    int              m_nMagicVampire;
    private    int              m_nPhysicalProtective;
    private    int              m_nMagicProtective;
    private    int              m_nPhysicalDamageRebound;
    private    int              m_nMagicDamageRebound;
    private    int              m_nDefendParamA;
    private    int              m_nDefendParamB;
    private    int              m_nOpenShowEffect;
    private    int              m_nOpenShowDelayTime;
    private    int              m_nOpenShowAction;
    private    int              m_nObstacleLength;
    private    int              m_nObstacleWidth;
    private    int              m_nFeature;
    private    int              m_nCamp;
    private    int              m_nGeneralsArmyType;
    private    int              m_nAttackMoveSpeed;
    private    int              m_nBackMoveSpeed;
    private    int              m_nBackDistance;
    private    int              m_nImmune;
    private    int              m_nRoleVisualID;
    private    int              m_nRoleMotionTimeID;
    private    int              m_nRoleAttackSoundID;
    private    int              m_nRoleAttackEffectID;
    private    int              m_nRoleVisualEffectID;
    private    int              m_nStatus1;
    private    int              m_nStatus2;
    private    int              m_nStatus3;
    private    int              m_nBossAura;
    private    int              m_nSizeAura;
    private    int              m_nAIID;
    private    int              m_nLifeGrowA;
    private    int              m_nLifeGrowB;
    private    int              m_nLifeGrowC;
    private    int              m_nAttackGrowA;
    private    int              m_nAttackGrowB;
    private    int              m_nAttackGrowC;
    private    int              m_nDefenseGrowA;
    private    int              m_nDefenseGrowB;
    private    int              m_nDefenseGrowC;
    private    int              m_nAlwaysActivation;
    private    int              m_nDeathSkill;
    private    int              m_nThreeAttackEffect;
    private    int              m_nDirectionEnable;
    private    int              m_nAuraFlag;
    private    int              m_nShadowFlag;
    private    int              m_nOpenSound;
    private    int              m_nOpenSoundDelay;
    private    int              m_nLightEffectDead;
    private    int              m_nGrowType;
    private    int              m_nSummonTime;
    /// <summary>
    /// A new column should be added here, as a property and as a matching read in Init at the same
    /// relative position.
    /// </summary>
    private    int              m_nShowLifeFlag;
    #endregion

}
