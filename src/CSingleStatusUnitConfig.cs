/// <summary>
/// Describes one status effect from a parsed CSV row: name and description text plus integer
/// settings for type, target, stacking, chance, effects, shield break, timing, icon and damage
/// type. Three status columns and three effect columns are packed numbers. The index helpers split
/// status values into a high part and a two-digit kind, and effect values into a high part and a
/// low four-digit part. Each helper takes index 0 to 2 for slot 1, 2 or 3 and returns 0 for any
/// other index.
/// </summary>
public class CSingleStatusUnitConfig 
{
    private int m_nID;
    private string m_strName = string.Empty;
    private string m_strDescription = string.Empty;
    private int m_nStatusType;
    private int m_nStatus1;
    private int m_nStatus2;
    private int m_nStatus3;
    private int m_nTarget;
    private int m_nCanOverlapping;
    private int m_nStatusChance;
    private int m_nEffect1;
    private int m_nEffect11;
    private int m_nEffect12;
    private int m_nEffect2;
    private int m_nEffect3;
    private int m_nEffectSpecial;
    private int m_nEffectFactor;
    private int m_nShieldBrokenEffect;
    private int m_nShieldBrokenHitEffect;
    private int m_nStatusWordType;
    private int m_nStatusContinueTime;
    private int m_nStatusEffectID;
    private int m_nStatusEffectPosition;
    private int m_nBuffIcon;
    private int m_nIconType;
    private int m_nIconEffectLight;
    private int m_nDamageType;

    public int nID { get { return m_nID; } }
    public string strName { get { return m_strName; } }
    public string strDescription { get { return m_strDescription; } }
    public int nStatusType { get { return m_nStatusType; } }
    public int nStatus1 { get { return m_nStatus1; } }
    public int nStatus2 { get { return m_nStatus2; } }
    public int nStatus3 { get { return m_nStatus3; } }
    public int nTarget { get { return m_nTarget; } }
    public int nCanOverlapping { get { return m_nCanOverlapping; } }
    public int nStatusChance { get { return m_nStatusChance; } }
    public int nEffect1 { get { return m_nEffect1; } }
    public int nEffect11 { get { return m_nEffect11; } }
    public int nEffect12 { get { return m_nEffect12; } }
    public int nEffect2 { get { return m_nEffect2; } }
    public int nEffect3 { get { return m_nEffect3; } }
    public int nEffectSpecial { get { return m_nEffectSpecial; } }
    public int nEffectFactor { get { return m_nEffectFactor; } }
    public int nShieldBrokenEffect { get { return m_nShieldBrokenEffect; } }
    public int nShieldBrokenHitEffect { get { return m_nShieldBrokenHitEffect; } }
    public int nStatusWordType { get { return m_nStatusWordType; } }
    public int nStatusContinueTime { get { return m_nStatusContinueTime; } }
    public int nStatusEffectID { get { return m_nStatusEffectID; } }
    public int nStatusEffectPosition { get { return m_nStatusEffectPosition; } }
    public int nBuffIcon { get { return m_nBuffIcon; } }
    public int nIconType { get { return m_nIconType; } }
    public int nIconEffectLight { get { return m_nIconEffectLight; } }
    public int nDamageType { get { return m_nDamageType; } }

    /// <summary>
    /// Reads twenty-seven columns in field order; columns 1 and 2 are text read with GetValue and
    /// the rest are integers, so a moved column shifts every later field.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nCurIndex = 0;

        m_nID = td.GetValueI(nCurIndex++);
        m_strName = td.GetValue(nCurIndex++);
        m_strDescription = td.GetValue(nCurIndex++);
        m_nStatusType = td.GetValueI(nCurIndex++);
        m_nStatus1 = td.GetValueI(nCurIndex++);
        m_nStatus2 = td.GetValueI(nCurIndex++);
        m_nStatus3 = td.GetValueI(nCurIndex++);
        m_nTarget = td.GetValueI(nCurIndex++);
        m_nCanOverlapping = td.GetValueI(nCurIndex++);
        m_nStatusChance = td.GetValueI(nCurIndex++);
        m_nEffect1 = td.GetValueI(nCurIndex++);
        m_nEffect11 = td.GetValueI(nCurIndex++);
        m_nEffect12 = td.GetValueI(nCurIndex++);
        m_nEffect2 = td.GetValueI(nCurIndex++);
        m_nEffect3 = td.GetValueI(nCurIndex++);
        m_nEffectSpecial = td.GetValueI(nCurIndex++);
        m_nEffectFactor = td.GetValueI(nCurIndex++);
        m_nShieldBrokenEffect = td.GetValueI(nCurIndex++);
        m_nShieldBrokenHitEffect = td.GetValueI(nCurIndex++);
        m_nStatusWordType = td.GetValueI(nCurIndex++);
        m_nStatusContinueTime = td.GetValueI(nCurIndex++);
        m_nStatusEffectID = td.GetValueI(nCurIndex++);
        m_nStatusEffectPosition = td.GetValueI(nCurIndex++);
        m_nBuffIcon = td.GetValueI(nCurIndex++);
        m_nIconType = td.GetValueI(nCurIndex++);
        m_nIconEffectLight = td.GetValueI(nCurIndex++);
        m_nDamageType = td.GetValueI(nCurIndex++);

    }

    /// <summary>
    /// Drops the last two digits of the chosen status slot; for nStatus1 1203, index 0 gives 12. A
    /// negative value is truncated toward zero.
    /// </summary>
    public int GetCrease(int index)
    {
        if (index == 0)
        {
            return this.nStatus1 / 100;
        }else if(index == 1)
        {
            return this.nStatus2 / 100;
        }else if(index == 2)
        {
            return this.nStatus3 / 100;
        }

        return 0;
    }

    /// <summary>
    /// Last two digits of the chosen status slot, the companion of GetCrease; for nStatus1 1203,
    /// index 0 gives 3, and a negative stored value gives a zero or negative result.
    /// </summary>
    public int GetKindType(int index)
    {
        if (index == 0)
        {
            return this.nStatus1 % 100;
        }
        else if (index == 1)
        {
            return this.nStatus2 % 100;
        }
        else if (index == 2)
        {
            return this.nStatus3 % 100;
        }

        return 0;
    }

    /// <summary>
    /// Drops the last four digits of the chosen effect; for nEffect1 150250, index 0 gives 15.
    /// Index 1 reads nEffect2, not nEffect11, so these helpers never reach nEffect11 or nEffect12.
    /// </summary>
    public int GetEffectValue(int index)
    {
        if(index == 0)
        {
            return this.nEffect1 / 10000;
        }else if(index == 1)
        {
            return this.nEffect2 / 10000;
        }else if(index == 2)
        {
            return this.nEffect3 / 10000;
        }

        return 0;
    }

    /// <summary>
    /// Last four digits of the chosen effect, the companion of GetEffectValue; for nEffect1 150250,
    /// index 0 gives 250, so value * 10000 + remainder rebuilds the stored number.
    /// </summary>
    public int GetEffectPermillageValue(int index)
    {
        if (index == 0)
        {
            return this.nEffect1 % 10000;
        }
        else if (index == 1)
        {
            return this.nEffect2 % 10000;
        }
        else if (index == 2)
        {
            return this.nEffect3 % 10000;
        }

        return 0;
    }

}
