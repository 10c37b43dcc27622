/*
 * Holds one row of the role position table. Init reads fifteen integer columns by position, and
 * GetPosList turns the six stored X/Y pairs into world positions. The first three columns are role
 * type, battle type and army number; the rest alternate X and Y for slots 1 to 6.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;


//人物位置表  数据结构
public class CRolePositionUnitConfig
{
	//类型ID
	 private int m_nRoleType;
	//战斗类型ID
	 private int m_nBattleType;
	//出手序号
	 private int m_nArmyNumber;
	//X1
	 private int m_nPosX1;
	//Y1
	 private int m_nPosY1;
	//X2
	 private int m_nPosX2;
	//Y2
	 private int m_nPosY2;
	//X3
	 private int m_nPosX3;
	//Y3
	 private int m_nPosY3;
	//X4
	 private int m_nPosX4;
	//Y4
	 private int m_nPosY4;
	//X5
	 private int m_nPosX5;
	//Y5
	 private int m_nPosY5;
	//X6
	 private int m_nPosX6;
	//Y6
	 private int m_nPosY6;
	 
	public CRolePositionUnitConfig()
	{
	}
    public int nRoleType
	{
		 get
		 {
		 		return m_nRoleType;
		 }		 
	}
    public int nBattleType
	{
		 get
		 {
		 		return m_nBattleType;
		 }		 
	}
    public int nArmyNumber
	{
		 get
		 {
		 		return m_nArmyNumber;
		 }		 
	}
    public int nPosX1
	{
		 get
		 {
		 		return m_nPosX1;
		 }		 
	}
    public int nPosY1
	{
		 get
		 {
		 		return m_nPosY1;
		 }		 
	}
    public int nPosX2
	{
		 get
		 {
		 		return m_nPosX2;
		 }		 
	}
    public int nPosY2
	{
		 get
		 {
		 		return m_nPosY2;
		 }		 
	}
    public int nPosX3
	{
		 get
		 {
		 		return m_nPosX3;
		 }		 
	}
    public int nPosY3
	{
		 get
		 {
		 		return m_nPosY3;
		 }		 
	}
    public int nPosX4
	{
		 get
		 {
		 		return m_nPosX4;
		 }		 
	}
    public int nPosY4
	{
		 get
		 {
		 		return m_nPosY4;
		 }		 
	}
    public int nPosX5
	{
		 get
		 {
		 		return m_nPosX5;
		 }		 
	}
    public int nPosY5
	{
		 get
		 {
		 		return m_nPosY5;
		 }		 
	}
    public int nPosX6
	{
		 get
		 {
		 		return m_nPosX6;
		 }		 
	}
    public int nPosY6
	{
		 get
		 {
		 		return m_nPosY6;
		 }		 
	}
	/// <summary>
	/// Columns are read in declaration order from 0, so slot n's X is column 1+2n and its Y is
	/// column 2+2n. For example, slot 1 uses columns 3 and 4.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{		
		int nIdx = 0;
		m_nRoleType = td.GetValueI(nIdx++);
		m_nBattleType = td.GetValueI(nIdx++);
		m_nArmyNumber = td.GetValueI(nIdx++);
		m_nPosX1 = td.GetValueI(nIdx++);
		m_nPosY1 = td.GetValueI(nIdx++);
		m_nPosX2 = td.GetValueI(nIdx++);
		m_nPosY2 = td.GetValueI(nIdx++);
		m_nPosX3 = td.GetValueI(nIdx++);
		m_nPosY3 = td.GetValueI(nIdx++);
		m_nPosX4 = td.GetValueI(nIdx++);
		m_nPosY4 = td.GetValueI(nIdx++);
		m_nPosX5 = td.GetValueI(nIdx++);
		m_nPosY5 = td.GetValueI(nIdx++);
		m_nPosX6 = td.GetValueI(nIdx++);
		m_nPosY6 = td.GetValueI(nIdx++);
	}

    /// <summary>
    /// Returns a new six-entry list in slot order. Each stored integer is scaled by 0.001; the
    /// table's X becomes the vector's x and its Y becomes the vector's z, with y fixed at 0, so
    /// positions lie on the ground plane. Example: X1 = 1500 and Y1 = -2000 give (1.5, 0, -2.0).
    /// </summary>
    public List<Vector3> GetPosList()
    {
        List<Vector3> tmpList = new List<Vector3>();
        tmpList.Add(new Vector3(nPosX1 * 0.001f, 0, nPosY1 * 0.001f));
        tmpList.Add(new Vector3(nPosX2 * 0.001f, 0, nPosY2 * 0.001f));
        tmpList.Add(new Vector3(nPosX3 * 0.001f, 0, nPosY3 * 0.001f));
        tmpList.Add(new Vector3(nPosX4 * 0.001f, 0, nPosY4 * 0.001f));
        tmpList.Add(new Vector3(nPosX5 * 0.001f, 0, nPosY5 * 0.001f));
        tmpList.Add(new Vector3(nPosX6 * 0.001f, 0, nPosY6 * 0.001f));
        return tmpList;
    }
}
