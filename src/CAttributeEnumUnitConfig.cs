/// <summary>
/// Holds one row of an attribute enum table. Init fills it from a CSV row, and the getters then
/// return the stored values.
/// </summary>
public class CAttributeEnumUnitConfig {
    private int m_nID;
    private int m_nDataType;
    private string m_strName;
    public CAttributeEnumUnitConfig() {
    }
    public int nID {
        get {
            return m_nID;
        }
    }
    public int nDataType {
        get {
            return m_nDataType;
        }
    }
    public string strName {
        get {
            return m_strName;
        }
    }
    /// <summary>
    /// Reads columns 0, 1 and 2 in that order: the ID and the data type as ints, then the name as
    /// text.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData data) {
        int nNext = 0;
        m_nID = data.GetValueI(nNext++);
        m_nDataType = data.GetValueI(nNext++);
        m_strName = data.GetValue(nNext++);
    }
}
