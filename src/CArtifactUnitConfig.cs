/*
 * Holds one row of an artifact table as read-only values. Init fills every field from a
 * CSVFileHelper.stTrunkData row, taking the columns in a fixed order. The properties below only
 * return those fields, so nothing outside the class can change them. Until Init runs, the int
 * fields stay 0 and the name stays null. Calling Init again overwrites every field with the new
 * row.
 */
using UnityEngine;

public class CArtifactUnitConfig
{
	//表中变量
	private int m_nID = 0;                               //ID
	/// <summary>
	/// This field has no initializer, so it stays null until Init assigns it.
	/// </summary>
	private string m_strName;                               //名称
	/// <summary>
	/// The ten unlock fields form five pairs. Each requirement ID is followed at once by its
	/// quantity, and Init reads them in that interleaved order.
	/// </summary>
	private int m_nUnlockReq1 = 0;                               //获得需求图样1
    private int m_nUnlockReqNum1 = 0;                               //获得需求数量1
    private int m_nUnlockReq2 = 0;                               //获得需求图样2
    private int m_nUnlockReqNum2 = 0;                               //获得需求数量2
    private int m_nUnlockReq3 = 0;                               //获得需求图样3
    private int m_nUnlockReqNum3 = 0;                               //获得需求数量3
    private int m_nUnlockReq4 = 0;                               //获得需求图样4
    private int m_nUnlockReqNum4 = 0;                               //获得需求数量4
    private int m_nUnlockReq5 = 0;                               //获得需求图样5
    private int m_nUnlockReqNum5 = 0;                               //获得需求数量5
    /// <summary>
    /// The attribute fields also form five ID/value pairs. Each ID column comes just before its
    /// value column in the row.
    /// </summary>
    private int m_nAttribute1ID = 0;                               //初始属性ID1
    private int m_nAttribute1 = 0;                               //初始属性数值1
    private int m_nAttribute2ID = 0;                               //初始属性ID2
    private int m_nAttribute2 = 0;                               //初始属性数值2
    private int m_nAttribute3ID = 0;                               //初始属性ID3
    private int m_nAttribute3 = 0;                               //初始属性数值3
    private int m_nAttribute4ID = 0;                               //初始属性ID4
    private int m_nAttribute4 = 0;                               //初始属性数值4
    private int m_nAttribute5ID = 0;                               //初始属性ID5
    private int m_nAttribute5 = 0;                               //初始属性数值5
    private int m_nIcon = 0;                               //图标
    private int m_nVisualID = 0;                               //模型ID
    private int m_nRoleMotionTimeID = 0;                               //模型动作时间
    private int m_nEffectID = 0;                               //特效
    private int m_nNameIcon = 0;                               //所属势力
    


	//属性
	public int nID{ get{ return m_nID; } }
	/// <summary>
	/// This property returns null if it is read before Init has run.
	/// </summary>
	public string strName{ get{ return m_strName; } }
	public int nUnlockReq1{ get{ return m_nUnlockReq1; } }
	public int nUnlockReqNum1{ get{ return m_nUnlockReqNum1; } }
	public int nUnlockReq2{ get{ return m_nUnlockReq2; } }
	public int nUnlockReqNum2{ get{ return m_nUnlockReqNum2; } }
	public int nUnlockReq3{ get{ return m_nUnlockReq3; } }
	public int nUnlockReqNum3{ get{ return m_nUnlockReqNum3; } }
	public int nUnlockReq4{ get{ return m_nUnlockReq4; } }
	public int nUnlockReqNum4{ get{ return m_nUnlockReqNum4; } }
	public int nUnlockReq5{ get{ return m_nUnlockReq5; } }
	public int nUnlockReqNum5{ get{ return m_nUnlockReqNum5; } }
	public int nAttribute1ID{ get{ return m_nAttribute1ID; } }
	public int nAttribute1{ get{ return m_nAttribute1; } }
	public int nAttribute2ID{ get{ return m_nAttribute2ID; } }
	public int nAttribute2{ get{ return m_nAttribute2; } }
	public int nAttribute3ID{ get{ return m_nAttribute3ID; } }
	public int nAttribute3{ get{ return m_nAttribute3; } }
	public int nAttribute4ID{ get{ return m_nAttribute4ID; } }
	public int nAttribute4{ get{ return m_nAttribute4; } }
	public int nAttribute5ID{ get{ return m_nAttribute5ID; } }
	public int nAttribute5{ get{ return m_nAttribute5; } }
	public int nIcon{ get{ return m_nIcon; } }
	public int nVisualID{ get{ return m_nVisualID; } }
	public int nRoleMotionTimeID{ get{ return m_nRoleMotionTimeID; } }
	public int nEffectID{ get{ return m_nEffectID; } }
	public int nNameIcon{ get{ return m_nNameIcon; } }
	

    /// <summary>
    /// Init reads the row strictly by column position, so the order of these statements must match
    /// the table's column order. Inserting, removing or reordering a line shifts every later field
    /// onto the wrong column.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData data)
    {
        // The index starts at 0 and goes up by one per read. Column 0 is the ID and column 1 is
        // the name. Columns 2 to 11 hold the unlock pairs, and columns 12 to 21 hold the attribute
        // pairs.
        int index = 0;
		m_nID = data.GetValueI(index++);
		// Only the name is read with GetValue as text. Every other column is read with GetValueI.
		m_strName = data.GetValue(index++);
		m_nUnlockReq1 = data.GetValueI(index++);
		m_nUnlockReqNum1 = data.GetValueI(index++);
		m_nUnlockReq2 = data.GetValueI(index++);
		m_nUnlockReqNum2 = data.GetValueI(index++);
		m_nUnlockReq3 = data.GetValueI(index++);
		m_nUnlockReqNum3 = data.GetValueI(index++);
		m_nUnlockReq4 = data.GetValueI(index++);
		m_nUnlockReqNum4 = data.GetValueI(index++);
		m_nUnlockReq5 = data.GetValueI(index++);
		m_nUnlockReqNum5 = data.GetValueI(index++);
		m_nAttribute1ID = data.GetValueI(index++);
		m_nAttribute1 = data.GetValueI(index++);
		m_nAttribute2ID = data.GetValueI(index++);
		m_nAttribute2 = data.GetValueI(index++);
		m_nAttribute3ID = data.GetValueI(index++);
		m_nAttribute3 = data.GetValueI(index++);
		m_nAttribute4ID = data.GetValueI(index++);
		m_nAttribute4 = data.GetValueI(index++);
		m_nAttribute5ID = data.GetValueI(index++);
		m_nAttribute5 = data.GetValueI(index++);
		// With 22 columns already read, the icon comes from column 22. The visual, motion, effect
		// and name-icon fields follow in columns 23 to 26.
		m_nIcon = data.GetValueI(index++);
		m_nVisualID = data.GetValueI(index++);
		m_nRoleMotionTimeID = data.GetValueI(index++);
		m_nEffectID = data.GetValueI(index++);
		// This is the last read, so it takes column 26. Init reads 27 columns in all and looks at
		// nothing beyond them.
		m_nNameIcon = data.GetValueI(index++);
		
    }
}
