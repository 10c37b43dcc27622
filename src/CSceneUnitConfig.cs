/// <summary>
/// Holds one scene's display and movement settings from a parsed CSV row: background, ambient light
/// and fog colours as separate integer channels with alpha, a fog value with start and end, a fly
/// flag and a move speed. Init fills the fields by column position and the read-only properties
/// return them unchanged. No scaling or range check happens here, so each channel is whatever
/// integer its column held.
/// </summary>
public class CSceneUnitConfig 
{
    private int m_nID;
    /// <summary>
    /// Each colour occupies four adjacent columns in R, G, B, alpha order, matching the order in
    /// which Init reads them.
    /// </summary>
    private int m_nBackgroundColorR;
    private int m_nBackgroundColorG;
    private int m_nBackgroundColorB;
    private int m_nBackgroundColorAlpha;
    private int m_nAmbientlighColorR;
    private int m_nAmbientlighColorG;
    private int m_nAmbientlighColorB;
    private int m_nAmbientlighColorAlpha;
    /// <summary>
    /// Read as a plain integer, separately from the start and end values and from the fog colour.
    /// </summary>
    private int m_nFog;
    private int m_nFogStart;
    private int m_nFogEnd;
    private int m_nFogColorR;
    private int m_nFogColorG;
    private int m_nFogColorB;
    private int m_nFogColorAlpha;
    private int m_nFlyFlag;
    private int m_nMoveSpeed;

    public int nID { get { return m_nID; } }
    public int nBackgroundColorR { get { return m_nBackgroundColorR; } }
    public int nBackgroundColorG { get { return m_nBackgroundColorG; } }
    public int nBackgroundColorB { get { return m_nBackgroundColorB; } }
    public int nBackgroundColorAlpha { get { return m_nBackgroundColorAlpha; } }
    public int nAmbientlighColorR { get { return m_nAmbientlighColorR; } }
    public int nAmbientlighColorG { get { return m_nAmbientlighColorG; } }
    public int nAmbientlighColorB { get { return m_nAmbientlighColorB; } }
    public int nAmbientlighColorAlpha { get { return m_nAmbientlighColorAlpha; } }
    public int nFog { get { return m_nFog; } }
    public int nFogStart { get { return m_nFogStart; } }
    public int nFogEnd { get { return m_nFogEnd; } }
    public int nFogColorR { get { return m_nFogColorR; } }
    public int nFogColorG { get { return m_nFogColorG; } }
    public int nFogColorB { get { return m_nFogColorB; } }
    public int nFogColorAlpha { get { return m_nFogColorAlpha; } }
    public int nFlyFlag { get { return m_nFlyFlag; } }
    public int nMoveSpeed { get { return m_nMoveSpeed; } }

    /// <summary>
    /// Reads eighteen columns in field order with a post-incremented cursor, so the ID is column 0
    /// and the move speed column 17; moving a column in the data shifts every later field.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nCurIndex = 0;

        m_nID = td.GetValueI(nCurIndex++);
        m_nBackgroundColorR = td.GetValueI(nCurIndex++);
        m_nBackgroundColorG = td.GetValueI(nCurIndex++);
        m_nBackgroundColorB = td.GetValueI(nCurIndex++);
        m_nBackgroundColorAlpha = td.GetValueI(nCurIndex++);
        m_nAmbientlighColorR = td.GetValueI(nCurIndex++);
        m_nAmbientlighColorG = td.GetValueI(nCurIndex++);
        m_nAmbientlighColorB = td.GetValueI(nCurIndex++);
        m_nAmbientlighColorAlpha = td.GetValueI(nCurIndex++);
        m_nFog = td.GetValueI(nCurIndex++);
        m_nFogStart = td.GetValueI(nCurIndex++);
        m_nFogEnd = td.GetValueI(nCurIndex++);
        m_nFogColorR = td.GetValueI(nCurIndex++);
        m_nFogColorG = td.GetValueI(nCurIndex++);
        m_nFogColorB = td.GetValueI(nCurIndex++);
        m_nFogColorAlpha = td.GetValueI(nCurIndex++);
        m_nFlyFlag = td.GetValueI(nCurIndex++);
        m_nMoveSpeed = td.GetValueI(nCurIndex++);
    }
}
