/*
 * Holds the unlock conditions and display data of one function from a CSV chunk: level, task,
 * duplicate, VIP, corp level and title requirements, plus name, descriptions, priority, icon and
 * two twist values. Init reads them in column order, which differs from the order of the field
 * declarations. The nested SYSTEM enum maps two names to function ids defined on CFunOpenConfig.
 */
using System.Xml.Serialization;

public class CFunOpenUnitConfig
{
    private int m_nID;
    private int m_nUnlockLevel;
    private int m_nUnlockTaskID;
    private int m_nUnlockDuplicateID;
    private int m_nUnlockVip;
    private int m_nUnlockCorpLevel;
    private int m_nUnlockTitleLevel;
    private int m_nUnlockTitleRight;
    private int m_nPriority;
    private int m_nIcon;
    /// <summary>
    /// Before Init runs, the string fields read as empty strings rather than null.
    /// </summary>
    private string m_strFunName = string.Empty;
    private string m_strDesc = string.Empty;
    private string m_strDesc2 = string.Empty;
    private string m_strDesc3 = string.Empty;
    private int m_entranceTwist;
    private int m_showTwist;

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nUnlockLevel
    {
        get
        {
            return m_nUnlockLevel;
        }

    }

    public int nUnlockTaskID
    {
        get
        {
            return m_nUnlockTaskID;
        }

    }

    public int nUnlockDuplicateID
    {
        get
        {
            return m_nUnlockDuplicateID;
        }

    }

    public int nUnlockVip
    {
        get
        {
            return m_nUnlockVip;
        }

    }

    public int nUnlockCorpLevel
    {
        get
        {
            return m_nUnlockCorpLevel;
        }

    }

    public int nUnlockTitleLevel
    {
        get
        {
            return m_nUnlockTitleLevel;
        }

    }

    public int nUnlockTitleRight
    {
        get
        {
            return m_nUnlockTitleRight;
        }

    }


    public string strFunName
    {
        get
        {
            return m_strFunName;
        }

    }

    public string strDesc
    {
        get
        {
            return m_strDesc;
        }

    }

    public string strDesc2
    {
        get
        {
            return m_strDesc2;
        }

    }

    public string strDesc3
    {
        get
        {
            return m_strDesc3;
        }

    }

    public int nPriority
    {
        get
        {
            return m_nPriority;
        }

    }

    public int nIcon
    {
        get
        {
            return m_nIcon;
        }

    }

    public int nEntranceTwist
    {
        get
        {
            return m_entranceTwist;
        }
    }

    public int nShowTwist
    {
        get
        {
            return m_showTwist;
        }
    }


    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;
        m_nID = td.GetValueI( nIndex++ );
        m_strFunName = td.GetValue( nIndex++ );
        m_nUnlockLevel = td.GetValueI( nIndex++ );
        m_nUnlockTaskID = td.GetValueI( nIndex++ );
        m_nUnlockDuplicateID = td.GetValueI( nIndex++ );
        // The first description sits between the duplicate id and the VIP requirement, so it is
        // read before the four remaining unlock values.
        m_strDesc = td.GetValue( nIndex++ );
        
        m_nUnlockVip = td.GetValueI( nIndex++ );
        m_nUnlockCorpLevel = td.GetValueI( nIndex++ );
        m_nUnlockTitleLevel = td.GetValueI( nIndex++ );
        m_nUnlockTitleRight = td.GetValueI( nIndex++ );

        // The two extra descriptions follow the unlock values, and priority and icon come after
        // them.
        m_strDesc2 = td.GetValue( nIndex++ );
        m_strDesc3 = td.GetValue( nIndex++ );
        m_nPriority = td.GetValueI( nIndex++ );
        m_nIcon = td.GetValueI( nIndex++ );

        m_entranceTwist = td.GetValueI(nIndex++);
        // The final read leaves nIndex unincremented, which changes nothing because this is the
        // last column; a column added after it must be read from the next index.
        m_showTwist = td.GetValueI(nIndex);
    }

    // Function ids the role attribute page checks: CFunOpenConfig's (the god weapon slot is the
    // equipment god weapon function).
    public enum SYSTEM
    {
        /// <summary>
        /// Each member takes its value from a CFunOpenConfig constant, so casting a member to int
        /// gives that constant.
        /// </summary>
        EQUIP_STRENGTH = CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH,	// CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH
        POSITION_1 = CFunOpenConfig.FUN_TYPE_EQUIP_GOD_WEAPON,	// CFunOpenConfig.FUN_TYPE_EQUIP_GOD_WEAPON
    }
}
