/*
 * Holds one row of the role original table. Init reads 22 columns by position and the properties
 * return the stored values. Three members derive values from them: RoleType resolves the row's
 * role type through the shared role type config, bShowInList turns the list flag into a boolean,
 * and GetTreasureGroupList packs the four treasure group IDs into a list. Init has to run first;
 * before it, all integers are zero and the description is an empty string.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

//人物原始表
public class CRoleOriginalItemUnitConfig
{
    //武器类型隶属，1~5，参考武器类型表
    private int m_nPartnerType;
    //职业类型，默认规则见备注
    private int m_nRoleTypeID;
    //最高职业类型
    private int m_nRoleTypeMaxID;
    //人物站位
    private int m_nPosition_1;
    //人物站位
    private int m_nPosition_2;
    //人物站位
    private int m_nPosition_3;
    //人物站位
    private int m_nPosition_4;
    //人物站位
    private int m_nPosition_5;
    //人物站位
    private int m_nPosition_6;
    //人物站位
    private int m_nPosition_7;
    //900000体术技能 是条件
    private int m_nWuSkill_1;
    //900001体术技能2 是条件
    private int m_nWuSkill_2;
    //900002体术技能3 是条件
    private int m_nWuSkill_3;
    //体术技能4 是条件
    private int m_nWuSkill_4;
    //人物激活需要的猎魂值
    private int m_nActiveSoulNeed;
    //法宝组  弃用
    private int m_nTreasureGroup_1;
    //法宝组  弃用
    private int m_nTreasureGroup_2;
    //法宝组  弃用
    private int m_nTreasureGroup_3;
    //法宝组  弃用
    private int m_nTreasureGroup_4;
    //获取方式描述
    private int m_nGetWay;
    //描述索引
    private string m_strDesc=string.Empty;
    //列表不显示 1不显示
    private int m_nShowByList; 
    
	public CRoleOriginalItemUnitConfig()
	{
	}
    public int nPartnerType
	{
		 get
		 {
		 		return m_nPartnerType;
		 }		 
	}
    public int nRoleTypeID
	{
		 get
		 {
		 		return m_nRoleTypeID;
		 }		 
	}
    public int nRoleTypeMaxID
	{
		 get
		 {
		 		return m_nRoleTypeMaxID;
		 }		 
	}
    public int nPosition_1
	{
		 get
		 {
		 		return m_nPosition_1;
		 }		 
	}
    public int nPosition_2
	{
		 get
		 {
		 		return m_nPosition_2;
		 }		 
	}
    public int nPosition_3
	{
		 get
		 {
		 		return m_nPosition_3;
		 }		 
	}
    public int nPosition_4
	{
		 get
		 {
		 		return m_nPosition_4;
		 }		 
	}
    public int nPosition_5
	{
		 get
		 {
		 		return m_nPosition_5;
		 }		 
	}
    public int nPosition_6
	{
		 get
		 {
		 		return m_nPosition_6;
		 }		 
	}
    public int nPosition_7
	{
		 get
		 {
		 		return m_nPosition_7;
		 }		 
	}
    public int nWuSkill_1
	{
		 get
		 {
		 		return m_nWuSkill_1;
		 }		 
	}
    public int nWuSkill_2
	{
		 get
		 {
		 		return m_nWuSkill_2;
		 }		 
	}
    public int nWuSkill_3
	{
		 get
		 {
		 		return m_nWuSkill_3;
		 }		 
	}
    public int nWuSkill_4
	{
		 get
		 {
		 		return m_nWuSkill_4;
		 }		 
	}
    public int nActiveSoulNeed
	{
		 get
		 {
		 		return m_nActiveSoulNeed;
		 }		 
	}
    public int nTreasureGroup_1
	{
		 get
		 {
		 		return m_nTreasureGroup_1;
		 }		 
	}
    public int nTreasureGroup_2
	{
		 get
		 {
		 		return m_nTreasureGroup_2;
		 }		 
	}
    public int nTreasureGroup_3
	{
		 get
		 {
		 		return m_nTreasureGroup_3;
		 }		 
	}
    public int nTreasureGroup_4
	{
		 get
		 {
		 		return m_nTreasureGroup_4;
		 }		 
	}
    public int nGetWay
	{
		 get
		 {
		 		return m_nGetWay;
		 }		 
	}
    /// <summary>
    /// True only when the stored column value is exactly 0. A value of 1, or any other nonzero
    /// value including negatives, hides the entry. Before Init the field is 0, so an uninitialized
    /// row counts as shown.
    /// </summary>
    public bool bShowInList
    {
        get
        {
            return m_nShowByList == 0;
        }
    }
    public string strDesc
	{
		 get
		 {
		 		return m_strDesc;
		 }		 
	}
	
	/// <summary>
	/// Columns are read in declaration order starting at column 0. Partner type is column 0 and the
	/// list flag is column 21, and the row has no separate ID column.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{
        int nIdx = 0;
                    	m_nPartnerType = td.GetValueI(nIdx++);
                    	m_nRoleTypeID = td.GetValueI(nIdx++);
                    	m_nRoleTypeMaxID = td.GetValueI(nIdx++);
                    	m_nPosition_1 = td.GetValueI(nIdx++);
                    	m_nPosition_2 = td.GetValueI(nIdx++);
                    	m_nPosition_3 = td.GetValueI(nIdx++);
                    	m_nPosition_4 = td.GetValueI(nIdx++);
                    	m_nPosition_5 = td.GetValueI(nIdx++);
                    	m_nPosition_6 = td.GetValueI(nIdx++);
                    	m_nPosition_7 = td.GetValueI(nIdx++);
                    	m_nWuSkill_1 = td.GetValueI(nIdx++);
                    	m_nWuSkill_2 = td.GetValueI(nIdx++);
                    	m_nWuSkill_3 = td.GetValueI(nIdx++);
                    	m_nWuSkill_4 = td.GetValueI(nIdx++);
                    	m_nActiveSoulNeed = td.GetValueI(nIdx++);
                    	m_nTreasureGroup_1 = td.GetValueI(nIdx++);
                    	m_nTreasureGroup_2 = td.GetValueI(nIdx++);
                    	m_nTreasureGroup_3 = td.GetValueI(nIdx++);
                    	m_nTreasureGroup_4 = td.GetValueI(nIdx++);
                    	m_nGetWay = td.GetValueI(nIdx++);
                    	// Column 20 is the only text column, so it is read with GetValue rather
                    	// than GetValueI.
                    	m_strDesc = td.GetValue(nIdx++);
        m_nShowByList = td.GetValueI(nIdx++);
    }
    /// <summary>
    /// Looks the role type ID up in CConfig.RoleType on every access, with no caching. If a config
    /// is found, its RoleType is returned. If the lookup yields null, the raw nRoleTypeID is
    /// returned instead, so the result may be an ID rather than a mapped type. Example: ID 7 with
    /// no matching config returns 7.
    /// </summary>
    public int RoleType
    {
        get
        {
            CRoleTypeUnitConfig cfg = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
            if (cfg != null)
            {
                return cfg.RoleType;
            }
            return nRoleTypeID;
        }
    }
    /// <summary>
    /// Builds a new list on each call with four entries in slot order 1 to 4. Zero slots are kept
    /// rather than filtered, so a caller sees each value's position as well as its value.
    /// </summary>
    public List<int> GetTreasureGroupList()
    {
        List<int> list = new List<int>();
        list.Add(m_nTreasureGroup_1);
        list.Add(m_nTreasureGroup_2);
        list.Add(m_nTreasureGroup_3);
        list.Add(m_nTreasureGroup_4);
        return list;
    }
}
