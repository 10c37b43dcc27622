/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	物理反伤
*********************************************************************/
using UnityEngine;

//! 物理反伤。
public class PhysicalRebound : StatueAddtionData
{
	//! 构造函数。
	public PhysicalRebound()
	{
	}

	//! 获取base数据。
	public override float getBaseData( CFightRoleStatus pMgrData )
	{
		// Returns the role's own physical rebound as the base that status additions are measured
		// against.
		return pMgrData.GetRoleInfo().physicalRebound;
	}

	//! 设置附加数据。
	public override void setMgrData( CFightRoleStatus pMgrData, int nAddtion)
	{
		// Additions accumulate, so every applied amount must later be removed with the opposite
		// sign.
		pMgrData.physicalReboundStatusAddition += nAddtion;
	}
}
