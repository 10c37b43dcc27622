/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	按1秒执行单位效果
*********************************************************************/
using UnityEngine;

//! 每秒执行伤害加成。
public class EveryDamage : EveryEffect
{
	//! 构造函数。
	public EveryDamage()
	{
	}

	//! 效果。
	protected override void OnEffect( CFightRole _role, int nLifeChange,  CFightStatus fightState, CFightRoleStatus pMgrData )
	{
		// 没有免疫所有伤害buff
		if ( !pMgrData.HaveImmuneAllDamageStatus() )
		{
			// 攻击者的服务器ID
			long beAttackRoleServerID = fightState.attackRoleServerID;
			// 执行状态内的伤害换算.
			int parValue = CFightStage.singleton.RoleStatusUp(_role.roleID, nLifeChange, fightState.attackRoleID, fightState.id, fightState.statusCfg.nID, fightState.statusCfg.nDamageType);
			// The value returned by RoleStatusUp is recorded twice: as damage dealt, under the
			// attacker's server ID, and as damage taken, under this role's server ID. Nothing is
			// recorded while the role has an immune-all-damage status.
			CData.fight.AppendSubmitDamage(beAttackRoleServerID, parValue);
            CData.fight.AppendSubmitGetDamage(_role.roleServerID, parValue);
		}
	}
}
