/*
 * Holds one corps castle row: an ID, name, icon, level, front castle ID, map ID and x and y. Init
 * fills it from a CSV row, and the values are read through getters. Until Init runs, the ints read
 * 0 and the name is null, since it has no initializer.
 */
using UnityEngine;

public class CCorpsCastleUnitConfig
{

    private int m_nID = 0;
    private string m_strName;
    private int m_nIcon = 0;
    private int m_nLevel = 0;
    private int m_nFrontCastleID = 0;
    private int m_nMapID = 0;
    private int m_nX = 0;
    private int m_nY = 0;


    public CCorpsCastleUnitConfig()
    {
    }

    #region 访问器

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public string strName
    {
        get
        {
            return m_strName;
        }
    }

    public int nIcon
    {
        get
        {
            return m_nIcon;
        }
    }

    public int nLevel
    {
        get
        {
            return m_nLevel;
        }
    }

    public int nFrontCastleID
    {
        get
        {
            return m_nFrontCastleID;
        }
    }

    public int nMapID
    {
        get
        {
            return m_nMapID;
        }
    }

    public int nX
    {
        get
        {
            return m_nX;
        }
    }

    public int nY
    {
        get
        {
            return m_nY;
        }
    }

    #endregion

    #region 公开方法

    /// <summary>
    /// Reads eight columns in field order: ID at 0, name as text at 1, then icon, level, front
    /// castle ID, map ID, x and y as ints at columns 2 to 7.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData data)
    {
        int nNext = 0;
        m_nID = data.GetValueI(nNext++);
        m_strName = data.GetValue(nNext++);
        m_nIcon = data.GetValueI(nNext++);
        m_nLevel = data.GetValueI(nNext++);
        m_nFrontCastleID = data.GetValueI(nNext++);
        m_nMapID = data.GetValueI(nNext++);
        m_nX = data.GetValueI(nNext++);
        m_nY = data.GetValueI(nNext++);
    }

    #endregion

}
