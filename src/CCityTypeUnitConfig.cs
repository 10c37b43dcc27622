/// <summary>
/// Holds one city type row: ID, level, type, name, map ID and radius, and three x, y, z positions
/// for the city, a monster and a boss. It also holds several int limits and a door light value.
/// Init fills every field from a CSV row in declaration order, and the getters only return the
/// stored values.
/// </summary>
public class CCityTypeUnitConfig
{
    private int m_nID = 0;
    private int m_nLevel = 0;
    private int m_nType = 0;
    private string m_strName = string.Empty;
    private int m_nPosX = 0;
    private int m_nPosY = 0;
    private int m_nPosZ = 0;

    private int m_nMapID = 0;
    private int m_nRadius = 0;
    private int m_nMonstPosX1 = 0;

    private int m_nMonstPosY1 = 0;
    private int m_nMonstPosZ1 = 0;
    private int m_nGoodType = 0;
    private int m_nGuardArmyLimit = 0;
    private int m_nPeerageRequest = 0;
    private int m_nBossPosX = 0;
    private int m_nBossPosY = 0;
    private int m_nBossPosZ = 0;
    private int m_nDoorLight = 0;

    public CCityTypeUnitConfig()
    { }

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nLevel
    {
        get
        {
            return m_nLevel;
        }
    }

    public int nType
    {
        get
        {
            return m_nType;
        }
    }

    public string strName
    {
        get
        {
            return m_strName;
        }
    }

    public int nPosX
    {
        get
        {
            return m_nPosX;
        }
    }

    public int nPosY
    {
        get
        {
            return m_nPosY;
        }
    }

    public int nPosZ
    {
        get
        {
            return m_nPosZ;
        }
    }

    public int nMapID
    {
        get
        {
            return m_nMapID;
        }
    }

    public int nRadius
    {
        get
        {
            return m_nRadius;
        }
    }

    public int nMonstPosX1
    {
        get
        {
            return m_nMonstPosX1;
        }
    }

    public int nMonstPosY1
    {
        get
        {
            return m_nMonstPosY1;
        }
    }

    public int nMonstPosZ1
    {
        get
        {
            return m_nMonstPosZ1;
        }
    }

    public int nGoodType
    {
        get
        {
            return m_nGoodType;
        }
    }

    public int nGuardArmyLimit
    {
        get
        {
            return m_nGuardArmyLimit;
        }
    }

    public int nPeerageRequest
    {
        get
        {
            return m_nPeerageRequest;
        }
    }

    public int nBossPosX
    {
        get
        {
            return m_nBossPosX;
        }
    }

    public int nBossPosY
    {
        get
        {
            return m_nBossPosY;
        }
    }

    public int nBossPosZ
    {
        get
        {
            return m_nBossPosZ;
        }
    }

    public int nDoorLight
    {
        get
        {
            return m_nDoorLight;
        }
    }

    /// <summary>
    /// Reads columns 0 to 17 in field order, with the name at column 3 as text and all others as
    /// ints. Position is at 4 to 6, map ID 7, radius 8, monster position 9 to 11, good type 12,
    /// guard army limit 13, peerage request 14, and boss position 15 to 17.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nNext = 0;
        m_nID = td.GetValueI(nNext++);
        m_nLevel = td.GetValueI(nNext++);
        m_nType = td.GetValueI(nNext++);
        m_strName = td.GetValue(nNext++);
        m_nPosX = td.GetValueI(nNext++);
        m_nPosY = td.GetValueI(nNext++);
        m_nPosZ = td.GetValueI(nNext++);
        m_nMapID = td.GetValueI(nNext++);
        m_nRadius = td.GetValueI(nNext++);
        m_nMonstPosX1 = td.GetValueI(nNext++);
        m_nMonstPosY1 = td.GetValueI(nNext++);
        m_nMonstPosZ1 = td.GetValueI(nNext++);
        m_nGoodType = td.GetValueI(nNext++);
        m_nGuardArmyLimit = td.GetValueI(nNext++);
        m_nPeerageRequest = td.GetValueI(nNext++);
        m_nBossPosX = td.GetValueI(nNext++);
        m_nBossPosY = td.GetValueI(nNext++);
        m_nBossPosZ = td.GetValueI(nNext++);
        // Columns 18, 19 and 20 are stepped over without being read, so door light comes from
        // column 21. Dropping one of these three steps would move the read to column 20.
        nNext++;
        nNext++;
        nNext++;
        m_nDoorLight = td.GetValueI(nNext++);
    }
}
