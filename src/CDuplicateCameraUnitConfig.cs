/// <summary>
/// Holds one row of a camera settings table: Init copies five integer columns, in order, into
/// private fields, and read-only properties return them unchanged. Every property reads zero until
/// Init has run with a row.
/// </summary>
public class CDuplicateCameraUnitConfig {
    private int				m_nID;
    
    private int				m_nDistance;
    private int				m_nViewAngle;
    private int				m_nViewRotate;
    private int				m_nFieldOfView;
    
    public CDuplicateCameraUnitConfig()
    {

    }
    
    public int nID
    {
        get
        {
            return m_nID;
        }
    }
    public int nDistance
    {
        get
        {
            return m_nDistance;
        }
    }
    public int nViewAngle
    {
        get
        {
            return m_nViewAngle;
        }
    }
    public int nViewRotate
    {
        get
        {
            return m_nViewRotate;
        }
    }
    public int nFieldOfView
    {
        get
        {
            return m_nFieldOfView;
        }
    }

    /// <summary>
    /// The columns must be ID first, then distance, view angle, view rotate and field of view. A
    /// moved column would silently fill the wrong field.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int pos=0;
        m_nID = td.GetValueI(pos++);
        
        m_nDistance = td.GetValueI(pos++);
        m_nViewAngle = td.GetValueI(pos++);
        m_nViewRotate = td.GetValueI(pos++);
        m_nFieldOfView = td.GetValueI(pos++);
    }

}
