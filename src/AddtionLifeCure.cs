/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	治疗
*********************************************************************/
using UnityEngine;

//! 治疗。
public class AddtionLifeCure : StatueAddtionData
{
	//! 构造函数。
	public AddtionLifeCure()
	{
	}

	//! 获取base数据。
	public override float getBaseData( CFightRoleStatus pMgrData )
	{
		// Fixed base of 1000 rather than a role stat, so any addition is read against this
		// constant.
		return 1000;
	}

	//! 设置附加数据。
	public override void setMgrData( CFightRoleStatus pMgrData, int nAddtion)
	{
		// Additions accumulate, so every applied amount must later be removed with the opposite
		// sign.
		pMgrData.lifeCureStatusAddition += nAddtion;
	}
}
