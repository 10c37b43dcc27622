/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	闪避
*********************************************************************/
using UnityEngine;

//! 闪避。
public class AddtionDodge : StatueAddtionData
{
	//! 构造函数。
	public AddtionDodge()
	{
	}

	//! 获取base数据。
	public override float getBaseData( CFightRoleStatus pMgrData )
	{
		// Returns the role's own dodge as the base that status additions are measured against.
		return pMgrData.GetRoleInfo().dodge;
	}

	//! 设置附加数据。
	public override void setMgrData( CFightRoleStatus pMgrData, int nAddtion)
	{
		// Additions accumulate, so every applied amount must later be removed with the opposite
		// sign.
		pMgrData.dodgeStatusAddition += nAddtion;
	}
}
