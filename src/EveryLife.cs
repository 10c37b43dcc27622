/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	按1秒执行单位效果
*********************************************************************/
using UnityEngine;

//! 按秒执行单位效果。
public abstract class EveryEffect : CStatueLogicItem
{
    //! 效果。
    protected abstract void OnEffect( CFightRole _role, int nLifeChange, CFightStatus fightState, CFightRoleStatus pMgrData );
	
	/// <summary>
	/// Protected because the type is abstract. Only subclasses create it and supply OnEffect.
	/// </summary>
	protected EveryEffect()
	{
	}
	
    /// <summary>
    /// Builds one tick's life change for the role holding this status and passes it to OnEffect. It
    /// returns early when the role is missing or fails CanBeEnemy.
    /// </summary>
    public override void OnEveryEffect(CFightRoleStatus pMgrData, CFightStatus fightState)
	{
        CFightRole _role = pMgrData.GetRoleInfo();
        if ( _role == null || _role.CanBeEnemy() == false )
        {
            return;
        }

        int nLifeChange = 0;
		
       // A positive permille effect is taken from max life, truncated to int. For example, 50 with
       // a max life of 2000 adds 100. Zero or negative values add nothing.
       int nEffect = fightState.statusCfg.GetEffectPermillageValue(m_nIndex);
        if (nEffect > 0)
        {
            nLifeChange += (int)(nEffect * 0.001f * _role.maxLife );
        }
        if (fightState.attackRole != null)
        {
            // The attacker's stats apply only while the attacker exists, as does the flat status
            // value. For example, physical attack 300 with nEffect11 500 adds 150, plus magic
            // attack scaled by nEffect12.
            int nRoleEffect = (int)(fightState.attackRole.GetPhysicalAttack() * fightState.statusCfg.nEffect11 * 0.001f + fightState.attackRole.GetMagicAttack() * fightState.statusCfg.nEffect12 * 0.001f);
            int nStatusEffect = fightState.statusCfg.GetEffectValue(m_nIndex);
            if (nStatusEffect > 0)
            {
                nLifeChange += nStatusEffect;
            }
            nLifeChange += nRoleEffect;
        }
        // The total is multiplied by the stack level, so 3 stacks triple it. A level of 0 gives 0,
        // and then OnEffect is skipped.
        nLifeChange *= fightState.overlyingLevel;
        if ( nLifeChange != 0 )
        {
        	OnEffect( _role, nLifeChange, fightState, pMgrData );
        }
	}
}

//! 每秒执行生命变化。
public class EveryLife : EveryEffect
{
	//! 构造函数。
	public EveryLife()
	{
	}

	//! 效果。
	protected override void OnEffect( CFightRole _role, int nLifeChange, CFightStatus fightState, CFightRoleStatus pMgrData )
	{
        // Passes the full stacked change to the stage. Unlike EveryDamage, it makes no immunity
        // check and records nothing.
        CFightStage.singleton.RoleStatusDown(_role.roleID, nLifeChange, fightState.attackRoleID, fightState.id, fightState.statusCfg.nID);
	}
}
