/// <summary>
/// Holds one dialogue line: group, face type and ID, arrow, scale, x, y, z position, display time,
/// speaker name, text and voice, filled by Init from a CSV row. Init also turns escaped line breaks
/// in the text into real ones.
/// </summary>
public class CDialogueUnitConfig
{
    private int m_nGroupID = 0;
    private int m_nFaceType = 0;
    private int m_nFaceID = 0;
    private int m_nArrow = 0;
    private int m_nScale = 0;
    private int m_nPosX = 0;
    private int m_nPosY = 0;
    private int m_nPosZ = 0;
    private int m_nDialogTime = 0;
    private string m_strName = string.Empty;
    private string m_strInfo = string.Empty;
    private string m_strVoice = string.Empty;
    public CDialogueUnitConfig()
    {
    }

    public int nGroupID
    {
        get
        {
            return m_nGroupID;
        }
    }

    public int nFaceType
    {
        get
        {
            return m_nFaceType;
        }
    }

    public int nFaceID
    {
        get
        {
            return m_nFaceID;
        }
    }

    public string strName
    {
        get
        {
            return m_strName;
        }
    }

    public int nArrow
    {
        get
        {
            return m_nArrow;
        }
    }

    public string strInfo
    {
        get
        {
            return m_strInfo;
        }
    }

    public int nScale
    {
        get
        {
            return m_nScale;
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

    /// <summary>
    /// Returns m_strVoice, read from column 10.
    /// </summary>
    public string strVioce
    {
        get
        {
            return m_strVoice;
        }
    }

    public int nDialogTime
    {
        get
        {
            return m_nDialogTime;
        }
    }

    /// <summary>
    /// The column order differs from the field order: group 0, face type 1, face ID 2, name 3 as
    /// text, arrow 4, info 5 as text, scale 6, position 7 to 9, voice 10 as text and dialog time
    /// 11.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nNext = 0;
        m_nGroupID = td.GetValueI(nNext++);
        m_nFaceType = td.GetValueI(nNext++);
        m_nFaceID = td.GetValueI(nNext++);
        m_strName = td.GetValue(nNext++);
        m_nArrow = td.GetValueI(nNext++);
        m_strInfo = td.GetValue(nNext++);
        m_nScale = td.GetValueI(nNext++);
        m_nPosX = td.GetValueI(nNext++);
        m_nPosY = td.GetValueI(nNext++);
        m_nPosZ = td.GetValueI(nNext++);
        m_strVoice = td.GetValue(nNext++);
        m_nDialogTime = td.GetValueI(nNext++);

        // Replaces each two-character backslash-n sequence in the text with a newline, so a cell
        // holding Hello\nWorld shows as two lines. Only the info text gets this, not the name or
        // the voice.
        m_strInfo = m_strInfo.Replace("\\n", "\n");
    }
}
