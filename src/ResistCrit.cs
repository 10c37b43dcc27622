/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	抗暴击
*********************************************************************/
using UnityEngine;

//! 抗暴击。
public class ResistCrit : StatueAddtionData
{
	//! 构造函数。
	public ResistCrit()
	{
	}

	//! 获取base数据。
	public override float getBaseData( CFightRoleStatus pMgrData )
	{
		// Returns the role's own crit resistance as the base that status additions are measured
		// against.
		return pMgrData.GetRoleInfo().resistCrit;
	}

	//! 设置附加数据。
	public override void setMgrData( CFightRoleStatus pMgrData, int nAddtion)
	{
		// Additions accumulate, so every applied amount must later be removed with the opposite
		// sign.
		pMgrData.resistCritStatusAddition += nAddtion;
	}
}
