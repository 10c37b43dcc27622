/*
 * Holds one row of the role shapeshift table. Init reads 24 integer columns in declaration order
 * starting at column 0, and read-only properties return them unchanged. Nothing is scaled here:
 * factors stay as raw percent or per-ten-thousand integers and IDs stay as table values, so
 * callers do any conversion. Until Init runs, every value is zero.
 */
using System.Security.Cryptography;

using UnityEngine;


//人物变身表  数据结构
public class CRoleShapeshiftUnitConfig
{
	//ID
	 private int m_nID;
	//持续时间
	 private int m_nTime;
	//伤害类型（1為物理2為法術）
	 private int m_nDamageType;
	//属性转化系数（百分数）
	 private int m_nAttackTranferFactor;
	//智能转化系数（百分数）
	 private int m_nIntelligenceTranferFactor;
	//攻击能力系数1（百分数）
	 private int m_nAttackStepFactor1;
	//攻击能力系数2（百分数）
	 private int m_nAttackStepFactor2;
	//攻击能力系数3（百分数）
	 private int m_nAttackStepFactor3;
	//附加攻击速度百分比（万分数）
	 private int m_nAttackSpeed;
	//附加移动速度百分比（万分数）
	 private int m_nMoveSpeed;
	//是否切换攻击距离（1為是，2為否）
	 private int m_nRangeFlag;
	//攻击距离（单位为单位网格的距离）
	 private int m_nAttackDistance;
	//替换体术1
	 private int m_nWuSkill1;
	//替换体术2
	 private int m_nWuSkill2;
	//替换体术3
	 private int m_nWuSkill3;
	//替换体术4
	 private int m_nWuSkill4;
	//是否三连击，1为三连击，2为两连击
	 private int m_nThreeAttackFlag;
	//外形资源ID
	 private int m_nRoleVisual;
	//动作时间
	 private int m_nRoleMotionTime;
	//人物攻击音效
	 private int m_nRoleAttackSound;
	//人物A攻击特效
	 private int m_nRoleAttackEffect;
	//人物变身特效
	 private int m_nRoleVisualEffect;
	//人物变身AI
	 private int m_nAIID;
	//结束特效
	 private int m_nOverEffect;
	 
	/// <summary>
	/// Empty; the object only carries data after Init.
	/// </summary>
	public CRoleShapeshiftUnitConfig()
	{
	}
    public int nID
	{
		 get
		 {
		 		return m_nID;
		 }		 
	}
    //持续时间
    public int nTime
	{
		 get
		 {
		 		return m_nTime;
		 }		 
	}
    //伤害类型（1為物理2為法術）
    public int nDamageType
	{
		 get
		 {
		 		return m_nDamageType;
		 }		 
	}
    //属性转化系数（百分数）
    public int nAttackTranferFactor
	{
		 // Raw percent value: 120 means 120%, which is a factor of 1.2 once divided by 100.
		 get
		 {
		 		return m_nAttackTranferFactor;
		 }		 
	}
    //智能转化系数（百分数）
    public int nIntelligenceTranferFactor
	{
		 get
		 {
		 		return m_nIntelligenceTranferFactor;
		 }		 
	}
    //攻击能力系数1（百分数）
    public int nAttackStepFactor1
	{
		 get
		 {
		 		return m_nAttackStepFactor1;
		 }		 
	}
    //攻击能力系数2（百分数）
    public int nAttackStepFactor2
	{
		 get
		 {
		 		return m_nAttackStepFactor2;
		 }		 
	}
    //攻击能力系数3（百分数）
    public int nAttackStepFactor3
	{
		 get
		 {
		 		return m_nAttackStepFactor3;
		 }		 
	}
    //附加攻击速度百分比（万分数）
    public int nAttackSpeed
	{
		 // Raw per-ten-thousand value: 1500 stands for 15%. A caller must divide by 10000, not by
		 // 100 as for the percent factors.
		 get
		 {
		 		return m_nAttackSpeed;
		 }		 
	}
    //附加移动速度百分比（万分数）
    public int nMoveSpeed
	{
		 get
		 {
		 		return m_nMoveSpeed;
		 }		 
	}
    //是否切换攻击距离（1為是，2為否）
    public int nRangeFlag
	{
		 // The flag uses the values 1 and 2, so the default 0 of an uninitialized row matches
		 // neither.
		 get
		 {
		 		return m_nRangeFlag;
		 }		 
	}
    //攻击距离（单位为单位网格的距离）
    public int nAttackDistance
	{
		 get
		 {
		 		return m_nAttackDistance;
		 }		 
	}
    //替换体术1
    public int nWuSkill1
	{
		 get
		 {
		 		return m_nWuSkill1;
		 }		 
	}
    //替换体术2
    public int nWuSkill2
	{
		 get
		 {
		 		return m_nWuSkill2;
		 }		 
	}
    //替换体术3
    public int nWuSkill3
	{
		 get
		 {
		 		return m_nWuSkill3;
		 }		 
	}
    //替换体术4
    public int nWuSkill4
	{
		 get
		 {
		 		return m_nWuSkill4;
		 }		 
	}
    //是否三连击，1为三连击，2为两连击
    public int nThreeAttackFlag
	{
		 // Uses the same 1/2 encoding as nRangeFlag, so 0 matches neither value.
		 get
		 {
		 		return m_nThreeAttackFlag;
		 }		 
	}
    //外形资源ID
    public int nRoleVisual
	{
		 get
		 {
		 		return m_nRoleVisual;
		 }		 
	}
    //动作时间
    public int nRoleMotionTime
	{
		 get
		 {
		 		return m_nRoleMotionTime;
		 }		 
	}
    //人物攻击音效
    public int nRoleAttackSound
	{
		 get
		 {
		 		return m_nRoleAttackSound;
		 }		 
	}
    //人物A攻击特效
    public int nRoleAttackEffect
	{
		 get
		 {
		 		return m_nRoleAttackEffect;
		 }		 
	}
    //人物变身特效
    public int nRoleVisualEffect
	{
		 get
		 {
		 		return m_nRoleVisualEffect;
		 }		 
	}
    //人物变身AI
    public int nAIID
	{
		 get
		 {
		 		return m_nAIID;
		 }		 
	}
    //结束特效
    public int nOverEffect
	{
		 get
		 {
		 		return m_nOverEffect;
		 }		 
	}
	 
	/// <summary>
	/// Each field's column is fixed by its place in this sequence, from ID at column 0 to the end
	/// effect at column 23. Reordering or inserting a line shifts every later field onto another
	/// column.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{		
		int nIdx = 0;
		m_nID = td.GetValueI(nIdx++);
		m_nTime = td.GetValueI(nIdx++);
		m_nDamageType = td.GetValueI(nIdx++);
		m_nAttackTranferFactor = td.GetValueI(nIdx++);
		m_nIntelligenceTranferFactor = td.GetValueI(nIdx++);
		m_nAttackStepFactor1 = td.GetValueI(nIdx++);
		m_nAttackStepFactor2 = td.GetValueI(nIdx++);
		m_nAttackStepFactor3 = td.GetValueI(nIdx++);
		m_nAttackSpeed = td.GetValueI(nIdx++);
		m_nMoveSpeed = td.GetValueI(nIdx++);
		m_nRangeFlag = td.GetValueI(nIdx++);
		m_nAttackDistance = td.GetValueI(nIdx++);
		m_nWuSkill1 = td.GetValueI(nIdx++);
		m_nWuSkill2 = td.GetValueI(nIdx++);
		m_nWuSkill3 = td.GetValueI(nIdx++);
		m_nWuSkill4 = td.GetValueI(nIdx++);
		m_nThreeAttackFlag = td.GetValueI(nIdx++);
		m_nRoleVisual = td.GetValueI(nIdx++);
		m_nRoleMotionTime = td.GetValueI(nIdx++);
		m_nRoleAttackSound = td.GetValueI(nIdx++);
		m_nRoleAttackEffect = td.GetValueI(nIdx++);
		m_nRoleVisualEffect = td.GetValueI(nIdx++);
		m_nAIID = td.GetValueI(nIdx++);
		m_nOverEffect = td.GetValueI(nIdx++);
	}
}
