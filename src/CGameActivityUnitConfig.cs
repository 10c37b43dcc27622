/*
 * Holds one game activity entry from a CSV chunk: its id, the function-open id it is tied to, a
 * sprite name, an effect name and a description. Init fills them in column order, and they are
 * read-only afterwards.
 */
using System.Xml.Serialization;

public class CGameActivityUnitConfig
{
    private int m_nID;
    private int m_nFunOpenID;
    private string m_strSpriteName;
    private string m_strEffectName;
    private string m_strDesc;

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int nFunOpenID
    {
        get
        {
            return m_nFunOpenID;
        }

    }

    public string strSpriteName
    {
        get
        {
            return m_strSpriteName;
        }

    }

    public string strEffectName
    {
        get
        {
            return m_strEffectName;
        }

    }

    public string strDesc
    {
        get
        {
            return m_strDesc;
        }

    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;
        m_nID = td.GetValueI( nIndex++ );
        m_nFunOpenID = td.GetValueI( nIndex++ );
        // Sprite and effect are kept only as names; nothing here resolves them to assets.
        m_strSpriteName = td.GetValue( nIndex++ );
        m_strEffectName = td.GetValue( nIndex++ );
        m_strDesc = td.GetValue( nIndex++ );
    }
}
