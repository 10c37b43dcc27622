/*
 * Holds one row of the skin table. Init reads thirteen columns by position, nine as integers and
 * four as text, and read-only properties return them unchanged. Until Init runs, the integers are
 * zero and the four strings are null, since their fields have no initializer.
 */
using System.Security.Cryptography;

using UnityEngine;


//皮肤表  数据结构
public class CRoleSkinUnitConfig
{
	//所属人物表ID
	 private int m_nRoleID;
	//皮肤ID
	 private int m_nSkinID;
	//人物属性加成ID
	 private int m_nAttrID;
	//需求类型（1需要晶石，2在goods表，3data1总数）
	 private int m_nUnLock;
	//解锁物品类型（1需要晶石不需要data1）
	 private int m_nData1;
	//皮肤名字
	 private string m_strSkinName;
	//皮肤描述
	 private string m_strSkinDesc;
	//皮肤增加的属性描述
	 private string m_strSkinAttrDesc;
	//皮肤掉落描述
	 private string m_strSkinDropDesc;
	//外观模型ID
	 private int m_nSkinVisual;
	//模型展示特效1（为0表示没有特效）
	 private int m_nSkinVisualEffect;
	//战斗中的角色模型特效
	 private int m_nSkinVisualFightEffect;
	 //皮肤ICON资源ID
	 private int m_nRoleImge;
	 
	public CRoleSkinUnitConfig()
	{
	}
    public int nRoleID
	{
		 get
		 {
		 		return m_nRoleID;
		 }		 
	}
    public int nSkinID
	{
		 get
		 {
		 		return m_nSkinID;
		 }		 
	}
    public int nAttrID
	{
		 get
		 {
		 		return m_nAttrID;
		 }		 
	}
    public int nUnLock
	{
		 get
		 {
		 		return m_nUnLock;
		 }		 
	}
    public int nData1
	{
		 get
		 {
		 		return m_nData1;
		 }		 
	}
    public int nSkinVisual
	{
		 get
		 {
		 		return m_nSkinVisual;
		 }		 
	}
    public int nSkinVisualEffect
	{
		 get
		 {
		 		return m_nSkinVisualEffect;
		 }		 
	}
    public int nSkinVisualFightEffect
	{
		 get
		 {
		 		return m_nSkinVisualFightEffect;
		 }		 
	}
    public int nRoleImge
	{
		 get
		 {
		 		return m_nRoleImge;
		 }		 
	}

    public string strSkinName
	{
		 get
		 {
		 		return m_strSkinName;
		 }		 
	}
    public string strSkinDesc
	{
		 get
		 {
		 		return m_strSkinDesc;
		 }		 
	}
    public string strSkinAttrDesc
	{
		 get
		 {
		 		return m_strSkinAttrDesc;
		 }		 
	}
    public string strSkinDropDesc
	{
		 get
		 {
		 		return m_strSkinDropDesc;
		 }		 
	}
    /// <summary>
    /// Columns 0 to 4 are integers, and columns 5 to 8 are the name, description, attribute
    /// description and drop description, read with GetValue. Columns 9 to 12 are the visual, both
    /// effects and the icon ID. Changing the table's column order requires changing this sequence.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
	{		
		int nIdx = 0;
		m_nRoleID = td.GetValueI(nIdx++);
		m_nSkinID = td.GetValueI(nIdx++);
		m_nAttrID = td.GetValueI(nIdx++);
		m_nUnLock = td.GetValueI(nIdx++);
		m_nData1 = td.GetValueI(nIdx++);
		m_strSkinName = td.GetValue(nIdx++);
		m_strSkinDesc = td.GetValue(nIdx++);
		m_strSkinAttrDesc = td.GetValue(nIdx++);
		m_strSkinDropDesc  = td.GetValue(nIdx++);
		m_nSkinVisual = td.GetValueI(nIdx++);
		m_nSkinVisualEffect = td.GetValueI(nIdx++);
		m_nSkinVisualFightEffect = td.GetValueI(nIdx++);
        m_nRoleImge = td.GetValueI(nIdx++);
	}
}
