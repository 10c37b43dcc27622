/// <summary>
/// Holds one row of a view-placement table: a type key, then position, rotation, camera angle and
/// scale, each as an X/Y/Z triple of integers, plus a description. Init fills every field by
/// position from a parsed CSV row, and the getters only return the stored values.
/// </summary>
public class CRoleVisualPosUnitConfig
{
    /// <summary>
    /// 形象观察位置配置表
    /// </summary>
    private int m_nType;
    private int m_nPosX; //--位置X
    private int m_nPosY; //--位置Y
    private int m_nPosZ; //--位置Z
    private int m_nRotateX; //--旋转X
    private int m_nRotateY; //--旋转Y
    private int m_nRotateZ; //--旋转Z
    private int m_nCameraAnglesX; //--视角X
    private int m_nCameraAnglesY; //--视角Y
    private int m_nCameraAnglesZ; //--视角Z
    private int m_nScaleX; //--比例X
    private int m_nScaleY; //--比例Y
    private int m_nScaleZ; //--比例Z
    /// <summary>
    /// Unlike the numeric fields, which default to 0, this field has no initializer, so strDesc is
    /// null until Init runs.
    /// </summary>
    private string m_strDesc; //--备注
    public CRoleVisualPosUnitConfig()
    {
     	
    }
    public int nType
    {
        get { return m_nType; }
    }
    public int nPosX
    {
        get { return m_nPosX; }
    }
    public int nPosY
    {
        get { return m_nPosY; }
    }
    public int nPosZ
    {
        get { return m_nPosZ; }
    }
    public int nRotateX
    {
        get { return m_nRotateX; }
    }
    public int nRotateY
    {
        get { return m_nRotateY; }
    }
    public int nRotateZ
    {
        get { return m_nRotateZ; }
    }

    public int nCameraAnglesX
    {
        get { return m_nCameraAnglesX; }
    }
    public int nCameraAnglesY
    {
        get { return m_nCameraAnglesY; }
    }
    public int nCameraAnglesZ
    {
        get { return m_nCameraAnglesZ; }
    }
    public int nScaleX
    {
        get { return m_nScaleX; }
    }
    public int nScaleY
    {
        get { return m_nScaleY; }
    }

    public int nScaleZ
    {
        get { return m_nScaleZ; }
    }
    public string strDesc
    {
        get { return m_strDesc;  }
    }
    /// <summary>
    /// Reads 14 columns in order: type at 0, position at 1 to 3, rotation at 4 to 6, camera angles
    /// at 7 to 9 and scale at 10 to 12, each triple in X, Y, Z order. The description is read as
    /// text from column 13 through GetValue. A column added or moved in the data shifts every field
    /// after it.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        m_nType = td.GetValueI(nIndex++);
        m_nPosX = td.GetValueI(nIndex++);
        m_nPosY = td.GetValueI(nIndex++);
        m_nPosZ = td.GetValueI(nIndex++);
        m_nRotateX = td.GetValueI(nIndex++);
        m_nRotateY = td.GetValueI(nIndex++);
        m_nRotateZ = td.GetValueI(nIndex++);

        m_nCameraAnglesX = td.GetValueI(nIndex++);
        m_nCameraAnglesY = td.GetValueI(nIndex++);
        m_nCameraAnglesZ = td.GetValueI(nIndex++);

        m_nScaleX = td.GetValueI(nIndex++);
        m_nScaleY = td.GetValueI(nIndex++);
        m_nScaleZ = td.GetValueI(nIndex++);
        m_strDesc = td.GetValue(nIndex++);
    }
}
