using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds a damage-absorbing pool in the inherited life field and keeps the manager's shield total
/// in step through ChangeShieldLife. Every change to life is matched by a manager change of the
/// same size, so the two totals move together. OnEnter fills the pool, AbsorbDamage drains it, and
/// OnLeave removes whatever is left and may trigger broken-shield damage.
/// </summary>
public class ShieldStatus : CFightStatus
{
    public ShieldStatus()
        : base()
    {

    }
    /// <summary>
    /// The pool is built from three parts. The first is an attack-scaled term: nEffect11 and
    /// nEffect12 are per-mille of physical and magic attack. The other two come from nEffect1,
    /// where nEffect1 / 10000 is a flat amount and nEffect1 % 10000 is per-mille of maxLife.
    /// Example: physical attack 1000 with nEffect11 = 500 gives 500. nEffect1 = 250300 gives flat
    /// 25 and 300‰, and with maxLife 2000 that is 600. The total is 1125.
    /// </summary>
    public override void OnEnter(CFightRoleStatus pMgrData)
    {
        // Integer division and modulo split the packed value. A negative nEffect1 yields
        // non-positive parts, which the checks below skip.
        int nLife = statusCfg.nEffect1 / 10000;
        int nDamegeLife = statusCfg.nEffect1 % 10000;

        // The cast truncates once, after both attack terms are summed, so fractional parts of the
        // two terms can combine before the result is cut to an integer.
        life = (int)(role.GetPhysicalAttack() * statusCfg.nEffect11 * 0.001f + role.GetMagicAttack() * statusCfg.nEffect12 * 0.001f);
        
        if (nLife > 0)
        {
            life += nLife;
        }
        if (nDamegeLife > 0)
        {
           // The maxLife share is truncated separately from the attack term. For example, 300‰ of
           // 1999 adds 599.
           life += (int)(nDamegeLife * 0.001f * role.maxLife);
        }

        // The manager receives the whole starting pool. AbsorbDamage and OnLeave later subtract
        // exactly what leaves life, so the manager's shield total returns to its previous level
        // when this status ends.
        pMgrData.ChangeShieldLife(life);

        // The status-word event is sent only for a positive word type. A type of 0 keeps the
        // status silent in the UI event stream.
        if (statusCfg.nStatusWordType > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("fightDataRoleAddStatus", pMgrData.GetRoleInfo().roleID, statusCfg.nStatusWordType);
        }
    }

    /// <summary>
    /// Drains life by the incoming value and reduces value by what was absorbed. Type 1 is taken by
    /// physics or general shields, type 2 by magic or general shields, and type 3 only by general
    /// shields. Any other type passes through unchanged. Only kind slot 0 is checked. Example: life
    /// 300 against value 500 leaves value 200 and life 0, and the manager loses 300.
    /// </summary>
    public override bool AbsorbDamage(CFightRoleStatus pMgrData, ref int value,int damageType)
    {
        if (damageType == 1)
        {
            if (statusCfg.GetKindType(0) == STATUS_KIND_TYPE_PHYSICS_SHIELD ||
                statusCfg.GetKindType(0) == STATUS_KIND_TYPE_SHIELD
                )
            {
                // The comparison is strict, so when damage equals the pool exactly the else branch
                // runs. Value and life both end at 0.
                if (life > value)
                {
                    life -= value;
                    pMgrData.ChangeShieldLife(-value);
                    value = 0;
                }
                else
                {
                    // These steps must run in this order. Value and the manager are reduced by the
                    // old life, and only then is life zeroed. Zeroing life first would lower
                    // neither value nor the manager's total.
                    value -= life;
                    pMgrData.ChangeShieldLife(-life);
                    life = 0;
                }
            }
        }
        else if (damageType == 2)
        {
            if (statusCfg.GetKindType(0) == STATUS_KIND_TYPE_MAGIC_SHIELD ||
                statusCfg.GetKindType(0) == STATUS_KIND_TYPE_SHIELD
                )
            {
                if (life > value)
                {
                    life -= value;
                    pMgrData.ChangeShieldLife(-value);
                    value = 0;
                }
                else
                {
                    value -= life;
                    pMgrData.ChangeShieldLife(-life);
                    life = 0;
                }
            }
        }
        else if (damageType == 3)
        {
            if (statusCfg.GetKindType(0) == STATUS_KIND_TYPE_SHIELD
                )
            {
                if (life > value)
                {
                    life -= value;
                    pMgrData.ChangeShieldLife(-value);
                    value = 0;
                }
                else
                {
                    value -= life;
                    pMgrData.ChangeShieldLife(-life);
                    life = 0;
                }
            }
        }
        // Returns true for every damage type, even when nothing was absorbed. Callers have to read
        // the changed value, not the return value, to learn what got through.
        return true;
    }

    /// <summary>
    /// First removes the remaining pool from the manager. That amount is 0 if the pool was used up.
    /// If both nEffectSpecial and nEffectFactor are positive, it then requests broken-shield
    /// damage. That damage scales only the attack-based term from OnEnter, by nEffectSpecial
    /// per-mille; the flat and maxLife parts are left out. Example: an attack term of 500 with
    /// nEffectSpecial 2000 gives 1000.
    /// </summary>
    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        pMgrData.ChangeShieldLife(-life);

        if (statusCfg.nEffectSpecial > 0 && statusCfg.nEffectFactor > 0)
        {
            // Attack is read again at leave time. Changes to the role's attack while the shield
            // was up therefore change this damage.
            int value = (int)((role.GetPhysicalAttack() * statusCfg.nEffect11 * 0.001f + role.GetMagicAttack() * statusCfg.nEffect12 * 0.001f) * statusCfg.nEffectSpecial * 0.001f);

            // Truncation can bring small results to 0. In that case no broken-shield damage is
            // requested.
            if (value > 0)
            {
                // nEffectFactor is passed as a fraction, so a value of 1500 becomes 1.5.
                CFightStage.singleton.SetRoleShieldBrokenDamage(role, value, statusCfg.nEffectFactor * 0.001f, statusCfg.nShieldBrokenEffect, statusCfg.nShieldBrokenHitEffect);
            }
        }
    }
}

/// <summary>
/// Only announces the status word. The actual immunity effects come from the logic items that
/// CFightStatus.Init builds from the config's kind types.
/// </summary>
public class IMMUNEStatus : CFightStatus
{
    public IMMUNEStatus()
        : base()
    {

    }
    public override void OnEnter(CFightRoleStatus pMgrData)
    {
        
        if (statusCfg.nStatusWordType > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("fightDataRoleAddStatus", pMgrData.GetRoleInfo().roleID, statusCfg.nStatusWordType);
        }
    }
}

/// <summary>
/// Same as the immune status: it only sends the status-word event, and any effects come from the
/// logic items built in Init.
/// </summary>
public class OtherStatus : CFightStatus
{
    public OtherStatus()
        : base()
    {

    }
    public override void OnEnter(CFightRoleStatus pMgrData)
    {
        if (statusCfg.nStatusWordType > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("fightDataRoleAddStatus", pMgrData.GetRoleInfo().roleID, statusCfg.nStatusWordType);
        }
    }
}

/// <summary>
/// One applied status on a role. CreateStatus picks the subclass from the status type. The caller
/// fills role, statusCfg, id and attackRoleID, then calls Init. Init builds up to three logic
/// items, which change counters and stat additions on the CFightRoleStatus manager. UpdateInfo,
/// OnEveryEffect and OverlyingStatus run while the status is active, and DestroySelf undoes
/// everything.
/// </summary>
public class CFightStatus
{

    public const int EFFECT_POSITION_ZERO = 0;
    public const int EFFECT_POSITION_TOP = 1;

    /// <summary>
    /// A shared counter for GetID. It starts at 0 and is only advanced by GetID.
    /// </summary>
    public static int ID = 0;

    /// <summary>
    /// Kind-type codes are compared with statusCfg.GetKindType(slot) and mapped to logic items in
    /// CreateStatuLogic. LIFE_CURE uses 70, which lies outside the 1 to 62 range of the other
    /// codes.
    /// </summary>
    private const int STATUS_KIND_TYPE_PHYSICAL_ATTACK = 1;
    private const int STATUS_KIND_TYPE_MAGIC_ATTACK = 2;
    private const int STATUS_KIND_TYPE_PHYSICAL_DEFEND = 3;
    private const int STATUS_KIND_TYPE_MAGIC_DEFEND = 4;
    private const int STATUS_KIND_TYPE_MOVE_SPEED = 5;
    private const int STATUS_KIND_TYPE_ATTACK_SPEED = 6;
    private const int STATUS_KIND_TYPE_PHYSICAL_PENETRATION = 7;
    private const int STATUS_KIND_TYPE_MAGIC_PENETRATION = 8;
    private const int STATUS_KIND_TYPE_PHYSICAL_VAMPIRE = 9;
    private const int STATUS_KIND_TYPE_MAGIC_VAMPIRE = 10;
    private const int STATUS_KIND_TYPE_CRIT = 11;
    private const int STATUS_KIND_TYPE_CRIT_DAMAGE = 12;
    private const int STATUS_KIND_TYPE_CRIT_DAMAGE_PROTECTIVE = 13;
    private const int STATUS_KIND_TYPE_HIT = 14;
    private const int STATUS_KIND_TYPE_RESIST_PHYSICAL_PENETRATION = 15;
    private const int STATUS_KIND_TYPE_RESIST_MAGIC_PENETRATION = 16;
    private const int STATUS_KIND_TYPE_PHYSICAL_REBOUND = 17;
    private const int STATUS_KIND_TYPE_MAGIC_REBOUND = 18;
    private const int STATUS_KIND_TYPE_RESIST_CRIT = 19;
    private const int STATUS_KIND_TYPE_DODGE = 20;
    private const int STATUS_KIND_TYPE_LIFE_CURE = 70;
    private const int STATUS_KIND_TYPE_DIZZINESS = 21;
    private const int STATUS_KIND_TYPE_ICE = 22;
    private const int STATUS_KIND_TYPE_CHAOS = 23;
    private const int STATUS_KIND_TYPE_SLEEP = 24;
    private const int STATUS_KIND_TYPE_STONE = 25;
    private const int STATUS_KIND_TYPE_IMPRISON = 26;
    private const int STATUS_KIND_TYPE_GLAMOUR = 27;
    /// <summary>
    /// These three are protected so that ShieldStatus can test slot 0 against them in AbsorbDamage.
    /// </summary>
    protected const int STATUS_KIND_TYPE_PHYSICS_SHIELD = 31;
    protected const int STATUS_KIND_TYPE_MAGIC_SHIELD = 32;
    protected const int STATUS_KIND_TYPE_SHIELD = 33;
    private const int STATUS_KIND_TYPE_EVERY_LIFE = 41;
    private const int STATUS_KIND_TYPE_EVERY_FIRE = 42;
    private const int STATUS_KIND_TYPE_EVERY_POSITION = 43;
    private const int STATUS_KIND_TYPE_EVERY_BLEEDING = 44;
    private const int STATUS_KIND_TYPE_IMMUNE_CONTRL = 51;
    private const int STATUS_KIND_TYPE_IMMUNE_PHYSICS_ATTACK = 52;
    private const int STATUS_KIND_TYPE_IMMUNE_MAGIC_ATTACK = 53;
    private const int STATUS_KIND_TYPE_INVINCIBLE = 54;
    private const int STATUS_KIND_TYPE_IMMUNE_SKILL_EFFECT = 55;
    private const int STATUS_KIND_TYPE_IMMUNE_DAMAGE = 56;
    private const int STATUS_KIND_TYPE_IMMUNE_DECREASE_STATUS = 57;
    private const int STATUS_KIND_TYPE_IMMUNE_TAUNT = 58;
    private const int STATUS_KIND_TYPE_IMMUNE_SILENT = 59;
    private const int STATUS_KIND_TYPE_SILENT = 61;
    private const int STATUS_KIND_TYPE_TAUNT = 62;
    

    /// <summary>
    /// Values compared with statusCfg.GetCrease(slot). DECREASE marks a slot as a debuff: Init
    /// tests it for immunity, and StatueAddtionData uses it to negate its value.
    /// </summary>
    public static int CREASE_TYPE_INCREASE = 1;
    public static int CREASE_TYPE_DECREASE = 2;

    public static int KIND_TYPE_PHYSICAL_ATTACK = 1;

    public static int TARGET_TYPE_ENEMY = 1;//目标是敌人
    public static int TARGET_TYPE_SELF = 2;//目标是自身或宠物
    public static int TARGET_TYPE_TEAMMATE = 3;//目标是队友
    public static int TARGET_TYPE_SELF_ALL = 4;//目标是自身及宠物、玩家

    /// <summary>
    /// Status-type codes accepted by CreateStatus. Note that SHIELD is 3 and EVERY is 4, although
    /// their cases appear in the other order in the switch.
    /// </summary>
    protected const int STATUS_TYPE_NORMAL = 1;
    protected const int STATUS_TYPE_CONTROL = 2;
    protected const int STATUS_TYPE_SHIELD = 3;
    protected const int STATUS_TYPE_EVERY = 4;
    protected const int STATUS_TYPE_IMMUNE = 5;
    protected const int STATUS_TYPE_OTHER = 6;

    /// <summary>
    /// The stack count. It starts at 1 and is raised by OverlyingStatus up to nCanOverlapping.
    /// StatueAddtionData multiplies its value by it.
    /// </summary>
    public int overlyingLevel = 1;
    public int id;               //唯一ID(每次施加状态都具有唯一性)
    public int indexID;          //状态ID  （唯一性）
    public int level;            //状态等级
    public float beginTime;      //状态开始时间
    public float endTime;        //状态持续结束时间

    /// <summary>
    /// Only ShieldStatus uses this field, as its remaining absorb pool.
    /// </summary>
    public int life;

    public long attackRoleID;
    public long attackRoleServerID;
    public CFightRole role;
    public CFightRole attackRole;

    public CSingleStatusUnitConfig statusCfg;

    

    /// <summary>
    /// Filled only by Init, one entry per slot whose kind maps to a logic item, and walked by the
    /// update, clear and destroy methods.
    /// </summary>
    private List<CStatueLogicItem> m_ListLogicItem = new List<CStatueLogicItem>();

    /// <summary>
    /// Kept so DestroySelf can remove the visual effect. It stays null when the config has no
    /// effect ID.
    /// </summary>
    private CFightLightingEffect m_statusLighttingEffect = null;

    /// <summary>
    /// Unknown type codes return null, so the caller has to check the result before setting fields
    /// or calling Init.
    /// </summary>
    public static CFightStatus CreateStatus(int nStatusType)
    {
        switch (nStatusType)
        {
            case STATUS_TYPE_NORMAL:
                {
                    return new NormalStatus();
                }
            case STATUS_TYPE_CONTROL:
                {
                    return new ControlStatus();
                }
            case STATUS_TYPE_EVERY:
                {
                    return new EveryStatus();
                }
            case STATUS_TYPE_SHIELD:
                {
                    return new ShieldStatus();
                }
            case STATUS_TYPE_IMMUNE:
                {
                    return new IMMUNEStatus();
                }
            case STATUS_TYPE_OTHER:
                {
                    return new OtherStatus();
                }
        }
        return null;
    }

    /// <summary>
    /// Non-shield statuses absorb nothing. They leave the damage reference untouched and return
    /// false.
    /// </summary>
    public virtual bool AbsorbDamage(CFightRoleStatus pMgrData, ref int nLife, int damageType)
    {
        return false;
    }
    public virtual void OnEnter(CFightRoleStatus pMgrData)
    {
    }

    public virtual void OnLeave(CFightRoleStatus pMgrData)
    {
    }
    public virtual bool RemoveRefreshStatusAddition()
    {
        return false;
    }

    /// <summary>
    /// Maps one kind code to a fresh logic item. Codes with no case, such as 0, 26 and the shield
    /// kinds 31 to 33, return null. Init then skips that slot, and shield behaviour comes from
    /// ShieldStatus itself.
    /// </summary>
    CStatueLogicItem CreateStatuLogic(int nType)
    {
        switch (nType)
        {
            case STATUS_KIND_TYPE_PHYSICAL_ATTACK:
                {
                    return new PhysicalAttack();
                }
            case STATUS_KIND_TYPE_MAGIC_ATTACK:
                {
                    return new MagicAttack();
                }
            case STATUS_KIND_TYPE_PHYSICAL_DEFEND:
                {
                    return new PhysicalDefend();
                }
            case STATUS_KIND_TYPE_MAGIC_DEFEND:
                {
                    return new MagicDefend();
                }
            case STATUS_KIND_TYPE_MOVE_SPEED:
                {
                    return new MoveSpeed();
                }
            case STATUS_KIND_TYPE_ATTACK_SPEED:
                {
                    return new AttackSpeed();
                }
            case STATUS_KIND_TYPE_PHYSICAL_PENETRATION:
                {
                    return new PhysicalPenetration();
                }
            case STATUS_KIND_TYPE_MAGIC_PENETRATION:
                {
                    return new MagicPenetration();
                }
            case STATUS_KIND_TYPE_PHYSICAL_VAMPIRE:
                {
                    return new PhysicalVampire();
                }
            case STATUS_KIND_TYPE_MAGIC_VAMPIRE:
                {
                    return new MagicVampire();
                }
            case STATUS_KIND_TYPE_CRIT:
                {
                    return new HitCrit();
                }
            case STATUS_KIND_TYPE_CRIT_DAMAGE:
                {
                    return new HitCritDamage();
                }
            case STATUS_KIND_TYPE_CRIT_DAMAGE_PROTECTIVE:
                {
                    return new CritDamageProtective();
                }
            case STATUS_KIND_TYPE_HIT:
                {
                    return new HitAddtion();
                }
            case STATUS_KIND_TYPE_RESIST_PHYSICAL_PENETRATION:
                {
                    return new ResistPhysicalPenetrat();
                }
            case STATUS_KIND_TYPE_RESIST_MAGIC_PENETRATION:
                {
                    return new ResistMagicPenetrat();
                }
            case STATUS_KIND_TYPE_PHYSICAL_REBOUND:
                {
                    return new PhysicalRebound();
                }
            case STATUS_KIND_TYPE_MAGIC_REBOUND:
                {
                    return new MagicRebound();
                }
            case STATUS_KIND_TYPE_RESIST_CRIT:
                {
                    return new ResistCrit();
                }
            case STATUS_KIND_TYPE_DODGE:
                {
                    return new AddtionDodge();
                }
            case STATUS_KIND_TYPE_LIFE_CURE:
                {
                    return new AddtionLifeCure();
                }
            case STATUS_KIND_TYPE_EVERY_LIFE:
                {
                    return new EveryLife();
                }
            // Fire, position and bleeding all share one EveryDamage implementation. The kind code
            // itself is not passed on, so each item works only from its slot index and the config.
            case STATUS_KIND_TYPE_EVERY_FIRE:
            case STATUS_KIND_TYPE_EVERY_POSITION:
            case STATUS_KIND_TYPE_EVERY_BLEEDING:
                {
                    return new EveryDamage();
                }
            case STATUS_KIND_TYPE_DIZZINESS:
                {
                    return new HoldStateDizziness();
                }
            case STATUS_KIND_TYPE_ICE:
                {
                    return new HoldStateIce();
                }
            case STATUS_KIND_TYPE_STONE:
                {
                    return new HoldStateStone();
                }

            case STATUS_KIND_TYPE_SLEEP:
                {
                    return new HoldStateSleep();
                }
            case STATUS_KIND_TYPE_CHAOS:
                {
                    return new HoldStateChaos();
                }
            case STATUS_KIND_TYPE_GLAMOUR:
                {
                    return new HoldStateGlamour();
                }
            case STATUS_KIND_TYPE_SILENT:
                {
                    return new HoldStateSlient();
                }

            case STATUS_KIND_TYPE_IMMUNE_DECREASE_STATUS:
                {
                    return new HoldStateImDeCrease();
                }
            case STATUS_KIND_TYPE_IMMUNE_TAUNT:
                {
                    return new HoldStateImTaunt();
                }
            case STATUS_KIND_TYPE_IMMUNE_SILENT:
                {
                    return new HoldStateImSlient();
                }
            case STATUS_KIND_TYPE_IMMUNE_PHYSICS_ATTACK:
                {
                    return new HoldStateImPhysicsAttack();
                }
            case STATUS_KIND_TYPE_IMMUNE_MAGIC_ATTACK:
                {
                    return new HoldStateImMagicAttack();
                }
            case STATUS_KIND_TYPE_IMMUNE_DAMAGE:
                {
                    return new HoldStateImDamage();
                }
            case STATUS_KIND_TYPE_IMMUNE_CONTRL:
                {
                    return new HoldStateImControl();
                }
            case STATUS_KIND_TYPE_INVINCIBLE:
                {
                    return new HoldStateInvincible();
                }
            case STATUS_KIND_TYPE_TAUNT:
                {
                    return new HoldStateTaunt();
                }
            case STATUS_KIND_TYPE_IMMUNE_SKILL_EFFECT:
                {
                    return new HoldStateImSkillEffect();
                }
        }
        return null;
    }

    /// <summary>
    /// Gives each logic item the config and the current stack level. The StatueAddtionData
    /// subclasses add into the manager's addition fields rather than assign, so totals grow on
    /// every call unless those fields are reset before the statuses are walked.
    /// </summary>
    public void UpdateInfo(CFightRoleStatus pMgrData)
    {
        foreach (CStatueLogicItem item in m_ListLogicItem)
        {
            item.UpdateInfo(pMgrData, statusCfg, overlyingLevel);
        }
    }

    /// <summary>
    /// Passes this status into each item, so per-tick effects can read the status's own fields such
    /// as role, attackRole and overlyingLevel.
    /// </summary>
    public void OnEveryEffect(CFightRoleStatus pMgrData)
    {
        foreach (CStatueLogicItem item in m_ListLogicItem)
        {
            item.OnEveryEffect(pMgrData, this);
        }
    }

    /// <summary>
    /// Re-applying the status restarts its duration from the current fight time; it does not add
    /// the remaining time. It also raises the stack level while it is below the cap. Example: with
    /// a cap of 3, levels go 1→2→3 and then stay at 3. A cap of 0 never stacks but still refreshes
    /// the timer.
    /// </summary>
    public void OverlyingStatus()
    {
        // nStatusContinueTime is in milliseconds, so 5000 gives endTime = now + 5.
        endTime = CFightStage.singleton.fightTime + statusCfg.nStatusContinueTime * 0.001f;

        if (statusCfg.nCanOverlapping > 0 && overlyingLevel < statusCfg.nCanOverlapping)
        {
            overlyingLevel++;
        }
    }

    /// <summary>
    /// Returns true as soon as any item reports that it ends when attacked, such as sleep.
    /// Otherwise it returns false, which includes the case of an empty item list.
    /// </summary>
    public bool AttackClear()
    {
        foreach (CStatueLogicItem item in m_ListLogicItem)
        {
            if (item.AttackClear() == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false if role or statusCfg is null, or if any slot is a decrease and the target
    /// holds decrease immunity. It then builds the items for slots 0 to 2. If an item's Init fails,
    /// every item already entered is left and the list is cleared, so the manager counters stay
    /// balanced. Only on success are IDs, times and the visual effect set.
    /// </summary>
    public bool Init(CFightRoleStatus pMgrData)
    {
        if (role == null)
        {
            return false;
        }

        if (statusCfg == null)
        {
            return false;
        }

        // All three slots are checked, so a single debuff slot is enough to make the whole status
        // fail against decrease immunity.
        if (
            (int)statusCfg.GetCrease(0) == CREASE_TYPE_DECREASE ||
            (int)statusCfg.GetCrease(1) == CREASE_TYPE_DECREASE ||
            (int)statusCfg.GetCrease(2) == CREASE_TYPE_DECREASE
            )
        {
            
            if (pMgrData.HaveImmuneDecreaseStatus() == true)
            {
                return false;
            }
        }


        // The slot count is fixed at three. Each slot index is passed to its item so the item
        // reads its own config column.
        for (int i = 0; i < 3; ++i)
        {
            int kind = statusCfg.GetKindType(i);
            CStatueLogicItem fightStempItem = CreateStatuLogic(kind);
            if (fightStempItem != null)
            {
                // An item's Init runs before its OnEnter, and a failed item is never added to the
                // list. A vetoed item therefore has changed nothing and is not left during the
                // rollback.
                if (fightStempItem.Init(i, statusCfg, pMgrData) == false)
                {
                    foreach (CStatueLogicItem item in m_ListLogicItem)
                    {
                        item.OnLeave(pMgrData);
                    }
                    m_ListLogicItem.Clear();
                    return false;
                }
                fightStempItem.OnEnter(pMgrData, this);
                m_ListLogicItem.Add(fightStempItem);
            }
        }
        // nID packs an index and a level. For example, 12305 gives indexID 123 and level 5.
        indexID = statusCfg.nID / 100;
        level = statusCfg.nID % 100;
        beginTime = CFightStage.singleton.fightTime;
        endTime = beginTime + statusCfg.nStatusContinueTime * 0.001f;


        // An effect ID of 0 or less means the status has no visual effect, and
        // m_statusLighttingEffect stays null.
        if (statusCfg.nStatusEffectID > 0)
        {
            GameObject EffectObject = new GameObject();
            // The object name uses id, so id has to be assigned before Init for the name to tell
            // this instance apart.
            EffectObject.name = "status" + id.ToString();

            Transform effectTransform = null;

            // Only positions 0 and 1 have anchors. Any other value leaves effectTransform null,
            // and the effect is not parented to the role.
            switch (statusCfg.nStatusEffectPosition)
            {
                case EFFECT_POSITION_TOP:
                    {
                        effectTransform = role.GetStatusEffectTopTransform();
                        break;
                    }
                case EFFECT_POSITION_ZERO:
                    {
                        effectTransform = role.GetStatusEffectZeroTransform();
                        break;
                    }
            }

            if (effectTransform != null)
            {
                EffectObject.transform.parent = effectTransform;
            }
            // Set after parenting, so the effect sits exactly on the anchor point with no rotation
            // of its own.
            EffectObject.transform.localPosition = Vector3.zero;
            EffectObject.transform.localEulerAngles = Vector3.zero;
            m_statusLighttingEffect = EffectObject.AddComponent<CFightLightingEffect>();
            // The loader builds the configured effect on this object. The lighting component added
            // just above is the handle that DestroySelf later uses.
            EffectObject.AddComponent<CStageLightingEffectLoader>().Create(statusCfg.nStatusEffectID, 1f, 1f, -1);
        }


        return true;
    }


    /// <summary>
    /// Runs the subclass OnLeave first; for shields this removes the pool and may deal
    /// broken-shield damage. It then schedules the effect for destruction, lets every item undo its
    /// counters and additions, and records an entry for this role and status nID. The list is not
    /// cleared here, so every call repeats the items' OnLeave.
    /// </summary>
    public void DestroySelf(CFightRoleStatus pMgrData)
    {

        OnLeave(pMgrData);


        if (m_statusLighttingEffect != null)
        {

            m_statusLighttingEffect.DelayDestroy(0);
        }


        foreach (CStatueLogicItem item in m_ListLogicItem)
        {
            item.OnLeave(pMgrData);
        }

        CFightStage.singleton.AppendFightRoleDamageData(13, 0, role.roleID, statusCfg.nID, 0, false);

    }

    /// <summary>
    /// Returns the current value and then increments it, so successive calls give 0, 1, 2 and so
    /// on.
    /// </summary>
    public static int GetID()
    {
        return ID++;
    }
}
/// <summary>
/// One effect slot of a status. Its lifecycle is Init(slot), then OnEnter, then any number of
/// UpdateInfo and OnEveryEffect calls, then OnLeave. All hooks do nothing by default, and Init
/// succeeds by default.
/// </summary>
public abstract class CStatueLogicItem
{
    /// <summary>
    /// The slot index, 0 to 2, set in Init. Subclasses use it to read their own config column.
    /// </summary>
    protected int m_nIndex;
    protected CStatueLogicItem()
    {

    }

    public virtual void UpdateInfo(CFightRoleStatus pMgrData, CSingleStatusUnitConfig statusCfg, int nOverlyingLevel)
    {

    }


    /// <summary>
    /// Overrides that veto return false without calling base, so m_nIndex is only set for items
    /// that are accepted.
    /// </summary>
    public virtual bool Init(int nIndex, CSingleStatusUnitConfig statusCfg, CFightRoleStatus pMgrData)
    {
        m_nIndex = nIndex;
        return true;
    }

    public virtual void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
    }

    public virtual void OnLeave(CFightRoleStatus pMgrData)
    {
    }

    public virtual void OnEveryEffect(CFightRoleStatus pMgrData, CFightStatus fightState)
    {

    }

    /// <summary>
    /// Returning true makes the owning status report that it is cleared on attack.
    /// </summary>
    public virtual bool AttackClear()
    {
        return false;
    }
}

/// <summary>
/// The control items raise manager counters in OnEnter and lower the same counters in OnLeave.
/// Counters let several overlapping statuses hold one restriction, so OnLeave must mirror OnEnter
/// exactly. Dizziness, ice, stone and sleep all touch the same three counters.
/// </summary>
public class HoldStateDizziness : CStatueLogicItem
{
    public HoldStateDizziness()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nImmuneMoveCount);

        ++(pMgrData.nNoAttackAndSkillCount);
        ++(pMgrData.nImmuneControlMoveCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nImmuneMoveCount);

        --(pMgrData.nNoAttackAndSkillCount);
        --(pMgrData.nImmuneControlMoveCount);
    }
}

/// <summary>
/// The same three counters as dizziness, changed in a different order. The order has no effect on
/// the result.
/// </summary>
public class HoldStateIce : CStatueLogicItem
{
    public HoldStateIce()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nImmuneControlMoveCount);

        ++(pMgrData.nImmuneMoveCount);
        ++(pMgrData.nNoAttackAndSkillCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nImmuneControlMoveCount);

        --(pMgrData.nImmuneMoveCount);
        --(pMgrData.nNoAttackAndSkillCount);
    }
}

/// <summary>
/// The same three counters as dizziness and ice.
/// </summary>
public class HoldStateStone : CStatueLogicItem
{
    public HoldStateStone()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nNoAttackAndSkillCount);

        ++(pMgrData.nImmuneControlMoveCount);
        ++(pMgrData.nImmuneMoveCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nNoAttackAndSkillCount);

        --(pMgrData.nImmuneControlMoveCount);
        --(pMgrData.nImmuneMoveCount);
    }
}

/// <summary>
/// The same three counters as the other hold states. It additionally reports that it is cleared on
/// attack.
/// </summary>
public class HoldStateSleep : CStatueLogicItem
{
    public HoldStateSleep()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nImmuneMoveCount);
        ++(pMgrData.nNoAttackAndSkillCount);
        ++(pMgrData.nImmuneControlMoveCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nImmuneMoveCount);
        --(pMgrData.nNoAttackAndSkillCount);
        --(pMgrData.nImmuneControlMoveCount);
    }

    public override bool AttackClear()
    {
        return true;
    }
}

/// <summary>
/// Raises its own chaos counter plus the shared control-move counter. The event is sent on every
/// enter, but on leave only once the chaos count reaches zero, so overlapping chaos statuses
/// produce a single closing event.
/// </summary>
public class HoldStateChaos : CStatueLogicItem
{
    public HoldStateChaos()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nChaosCount);
        ++(pMgrData.nImmuneControlMoveCount);
        EventDispatcher.GameWorld.DispatchEvent("fightRoleBeChaosGlamour", pMgrData.GetRoleInfo().roleID);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nChaosCount);
        --(pMgrData.nImmuneControlMoveCount);

        // The check runs after the decrement. Using <= also catches counts that went below zero.
        if (pMgrData.nChaosCount <= 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("fightRoleBeChaosGlamour", pMgrData.GetRoleInfo().roleID);
        }
        
    }
}

/// <summary>
/// Follows the same pattern as chaos with a separate glamour counter. Both send the same event, so
/// the glamour closing event fires when glamour ends even while chaos is still active.
/// </summary>
public class HoldStateGlamour : CStatueLogicItem
{
    public HoldStateGlamour()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nGlamourCount);
        ++(pMgrData.nImmuneControlMoveCount);
        EventDispatcher.GameWorld.DispatchEvent("fightRoleBeChaosGlamour", pMgrData.GetRoleInfo().roleID);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nGlamourCount);
        --(pMgrData.nImmuneControlMoveCount);

        if (pMgrData.nGlamourCount <= 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("fightRoleBeChaosGlamour", pMgrData.GetRoleInfo().roleID);
        }
    }
}


/// <summary>
/// Blocks skills through the manager's no-skill counter. Its Init refuses when the target holds
/// silence immunity.
/// </summary>
public class HoldStateSlient : CStatueLogicItem
{
    public HoldStateSlient()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nNoSkillCount);
    }

    /// <summary>
    /// A refusal here makes the whole CFightStatus.Init fail and roll back the items from earlier
    /// slots.
    /// </summary>
    public override bool Init(int nIndex, CSingleStatusUnitConfig statusCfg, CFightRoleStatus pMgrData)
    {
        if (pMgrData.HaveImmuneSilentStatus() == true)
        {
            return false;
        }
        return base.Init(nIndex, statusCfg, pMgrData);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nNoSkillCount);
    }
}

/// <summary>
/// Like the other immunity items below, it only raises one manager counter in OnEnter and lowers it
/// in OnLeave.
/// </summary>
public class HoldStateImDeCrease : CStatueLogicItem
{
    public HoldStateImDeCrease()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nImmuneDecreaseCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nImmuneDecreaseCount);
    }
}

/// <summary>
/// Holds the immune-taunt counter that HoldStateTaunt's Init checks through HaveImmuneTauntStatus.
/// </summary>
public class HoldStateImTaunt : CStatueLogicItem
{
    public HoldStateImTaunt()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nImmuneTauntCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nImmuneTauntCount);
    }
}

/// <summary>
/// Holds the immune-silent counter that HoldStateSlient's Init checks through
/// HaveImmuneSilentStatus.
/// </summary>
public class HoldStateImSlient : CStatueLogicItem
{
    public HoldStateImSlient()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nImmuneSilentCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nImmuneSilentCount);
    }
}

/// <summary>
/// Counts physics damage immunity. It has no Init override and is never vetoed.
/// </summary>
public class HoldStateImPhysicsAttack : CStatueLogicItem
{
    public HoldStateImPhysicsAttack()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nImmunePhysicsDamageCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nImmunePhysicsDamageCount);
    }
}

/// <summary>
/// Counts magic damage immunity, with the same enter and leave pairing.
/// </summary>
public class HoldStateImMagicAttack : CStatueLogicItem
{
    public HoldStateImMagicAttack()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nImmuneMagicDamageCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nImmuneMagicDamageCount);
    }
}

/// <summary>
/// Counts all-damage immunity, separately from the physics and magic counters.
/// </summary>
public class HoldStateImDamage : CStatueLogicItem
{
    public HoldStateImDamage()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nImmuneAllDamageCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nImmuneAllDamageCount);
    }
}

/// <summary>
/// Counts control immunity.
/// </summary>
public class HoldStateImControl : CStatueLogicItem
{
    public HoldStateImControl()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nImmuneControlCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nImmuneControlCount);
    }
}

/// <summary>
/// Counts invincibility.
/// </summary>
public class HoldStateInvincible : CStatueLogicItem
{
    public HoldStateInvincible()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nInvincibleCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nInvincibleCount);
    }
}

/// <summary>
/// Raises the taunt counter and announces who taunted. Init refuses when the target holds taunt
/// immunity.
/// </summary>
public class HoldStateTaunt : CStatueLogicItem
{
    public HoldStateTaunt()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nTauntCount);
        // OnEnter runs inside CFightStatus.Init, so attackRoleID has to be set on the status
        // before Init is called. Otherwise the event carries the default 0.
        EventDispatcher.GameWorld.DispatchEvent("fightRoleBeTaunt", pMgrData.GetRoleInfo().roleID,fightStatue.attackRoleID);
    }

    public override bool Init(int nIndex, CSingleStatusUnitConfig statusCfg, CFightRoleStatus pMgrData)
    {
        if (pMgrData.HaveImmuneTauntStatus() == true)
        {
            return false;
        }
        return base.Init(nIndex, statusCfg, pMgrData);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nTauntCount);
    }
}

/// <summary>
/// Counts skill-effect immunity.
/// </summary>
public class HoldStateImSkillEffect : CStatueLogicItem
{
    public HoldStateImSkillEffect()
        : base()
    {

    }

    public override void OnEnter(CFightRoleStatus pMgrData, CFightStatus fightStatue)
    {
        ++(pMgrData.nImmuneSkillEffectCount);
    }

    public override void OnLeave(CFightRoleStatus pMgrData)
    {
        --(pMgrData.nImmuneSkillEffectCount);
    }
}

/// <summary>
/// Base for stat modifiers. The value is per-mille of a base stat plus a flat amount, multiplied by
/// the stack level and negated for a decrease slot, then added to a manager addition field.
/// Example: base 2000 at 150‰ gives 300, plus flat 20 gives 320; at level 2 that is 640, and as a
/// decrease it becomes −640.
/// </summary>
public abstract class StatueAddtionData : CStatueLogicItem
{
    /// <summary>
    /// Fixed once in Init from this slot's crease type. It never changes afterwards.
    /// </summary>
    bool m_bDecrease = false;

    public abstract float getBaseData(CFightRoleStatus pMgrData);
    public abstract void setMgrData(CFightRoleStatus pMgrData, int nAddtion);

    protected StatueAddtionData()
        : base()
    {

    }

    public override void UpdateInfo(CFightRoleStatus pMgrData, CSingleStatusUnitConfig statusCfg, int nOverlyingLevel)
    {
        // The per-mille part is truncated toward zero before the flat value is added. For example,
        // 150‰ of 1999 gives 299.
        int value = (int)( statusCfg.GetEffectPermillageValue(m_nIndex) * 0.001f * getBaseData(pMgrData) );

        value += statusCfg.GetEffectValue(m_nIndex);

        // The stack level multiplies both the per-mille part and the flat part.
        value *= nOverlyingLevel;

        if (m_bDecrease == true)
        {
            value *= -1;
        }

        // The value is added, not assigned, to the manager field. The caller controls whether
        // earlier contributions are cleared first.
        setMgrData(pMgrData, value);
    }

    /// <summary>
    /// Reads the crease of its own slot only, so one status can mix increase and decrease slots.
    /// </summary>
    public override bool Init(int nIndex, CSingleStatusUnitConfig statusCfg, CFightRoleStatus pMgrData)
    {
        if ((int)statusCfg.GetCrease(nIndex) == CFightStatus.CREASE_TYPE_DECREASE)
        {
            m_bDecrease = true;
        }
        return base.Init(nIndex, statusCfg, pMgrData);
    }
}



/// <summary>
/// The per-mille part reads the role info's physicalAttack, and the result goes into
/// physicalAttackStatusAddition.
/// </summary>
public class PhysicalAttack : StatueAddtionData
{
    public PhysicalAttack()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().physicalAttack;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.physicalAttackStatusAddition += nAddtion;
    }
}

/// <summary>
/// The per-mille part reads the role info's magicAttack, and the result goes into
/// magicAttackStatusAddition.
/// </summary>
public class MagicAttack : StatueAddtionData
{
    public MagicAttack()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().magicAttack;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.magicAttackStatusAddition += nAddtion;
    }
}

/// <summary>
/// Reads physicalDefend and adds the result to physicalDefendStatusAddition.
/// </summary>
public class PhysicalDefend : StatueAddtionData
{
    public PhysicalDefend()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().physicalDefend;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.physicalDefendStatusAddition += nAddtion;
    }
}


/// <summary>
/// Reads magicDefend and adds the result to magicDefendStatusAddition.
/// </summary>
public class MagicDefend : StatueAddtionData
{
    public MagicDefend()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().magicDefend;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.magicDefendStatusAddition += nAddtion;
    }
}

/// <summary>
/// Reads moveSpeed. Fractions of the float are lost in the int truncation inside UpdateInfo.
/// </summary>
public class MoveSpeed : StatueAddtionData
{
    public MoveSpeed()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().moveSpeed;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.moveSpeedStatusAddition += nAddtion;
    }
}

/// <summary>
/// Reads attackSpeed, with the same truncation as move speed.
/// </summary>
public class AttackSpeed : StatueAddtionData
{
    public AttackSpeed()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().attackSpeed;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.attackSpeedStatusAddition += nAddtion;
    }
}


/// <summary>
/// Reads physicalPenetration and adds the result to physicalPenetrationStatusAddition.
/// </summary>
public class PhysicalPenetration : StatueAddtionData
{
    public PhysicalPenetration()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().physicalPenetration;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.physicalPenetrationStatusAddition += nAddtion;
    }
}


/// <summary>
/// Reads magicPenetration and adds the result to magicPenetrationStatusAddition.
/// </summary>
public class MagicPenetration : StatueAddtionData
{
    public MagicPenetration()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().magicPenetration;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.magicPenetrationStatusAddition += nAddtion;
    }
}

/// <summary>
/// Reads physicalVampire and adds the result to physicalVampireStatusAddition.
/// </summary>
public class PhysicalVampire : StatueAddtionData
{
    public PhysicalVampire()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().physicalVampire;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.physicalVampireStatusAddition += nAddtion;
    }
}

/// <summary>
/// Reads magicVampire and adds the result to magicVampireStatusAddition.
/// </summary>
public class MagicVampire : StatueAddtionData
{
    public MagicVampire()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().magicVampire;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.magicVampireStatusAddition += nAddtion;
    }
}

/// <summary>
/// Reads crit and adds the result to critStatusAddition.
/// </summary>
public class HitCrit : StatueAddtionData
{
    public HitCrit()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().crit;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.critStatusAddition += nAddtion;
    }
}

/// <summary>
/// Reads critDamage and adds the result to critDamageStatusAddition.
/// </summary>
public class HitCritDamage : StatueAddtionData
{
    public HitCritDamage()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().critDamage;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.critDamageStatusAddition += nAddtion;
    }
}


/// <summary>
/// Reads critDamageProtective and adds the result to critDamageProtectiveStatusAddition.
/// </summary>
public class CritDamageProtective : StatueAddtionData
{
    public CritDamageProtective()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().critDamageProtective;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.critDamageProtectiveStatusAddition += nAddtion;
    }
}

/// <summary>
/// Reads hit and adds the result to hitStatusAddition.
/// </summary>
public class HitAddtion : StatueAddtionData
{
    public HitAddtion()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().hit;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.hitStatusAddition += nAddtion;
    }
}

/// <summary>
/// Reads resistPhysicalPenetration and adds the result to its matching addition field.
/// </summary>
public class ResistPhysicalPenetrat : StatueAddtionData
{
    public ResistPhysicalPenetrat()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().resistPhysicalPenetration;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.resistPhysicalPenetrationStatusAddition += nAddtion;
    }
}

/// <summary>
/// Reads resistMagicPenetration and adds the result to its matching addition field.
/// </summary>
public class ResistMagicPenetrat : StatueAddtionData
{
    public ResistMagicPenetrat()
        : base()
    {

    }

    public override float getBaseData(CFightRoleStatus pMgrData)
    {
        return pMgrData.GetRoleInfo().resistMagicPenetration;
    }

    public override void setMgrData(CFightRoleStatus pMgrData, int nAddtion)
    {
        pMgrData.resistMagicPenetrationStatusAddition += nAddtion;
    }
}
