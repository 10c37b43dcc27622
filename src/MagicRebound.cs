/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	魔法反伤
*********************************************************************/
using UnityEngine;

//! 魔法反伤。
public class MagicRebound : StatueAddtionData
{
	//! 构造函数。
	public MagicRebound()
	{
	}

	//! 获取base数据。
	public override float getBaseData( CFightRoleStatus pMgrData )
	{
		// Returns the role's own magic rebound as the base that status additions are measured
		// against.
		return pMgrData.GetRoleInfo().magicRebound;
	}

	//! 设置附加数据。
	public override void setMgrData( CFightRoleStatus pMgrData, int nAddtion)
	{
		// Additions accumulate, so every applied amount must later be removed with the opposite
		// sign.
		pMgrData.magicReboundStatusAddition += nAddtion;
	}
}
