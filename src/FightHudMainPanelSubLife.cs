/*
 * Keeps one overhead life bar per fight role and passes damage, status and dodge pop-ups to the
 * PopLife child. Awake finds the hidden "Role" template and the PopLife component, then subscribes
 * to GameWorld fight events; OnDestroy unsubscribes the same nine. Activation events build a bar
 * through CheckAndCreateRoleLife, keyed by role ID in dictRoleLife. Death and UI-destroy events
 * take bars down, and life-change events update a bar and may also pop a number. Each new bar
 * takes a depth counter value, and boss and defence-NPC bars are limited to one per type through
 * dictLifeRoleTypeRoleID.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightHudMainPanelSubLife : MonoBehaviour {

    private const int           DEFALT_CRIT_DAMAGE_SKILL_STATUS = 999;
    /// <summary>
    /// Self bars start at depth 10000 and enemy bars at 100, and each new bar moves its side's
    /// counter up by 100. Guard bars on the self side and boss bars on the enemy side take the
    /// fixed 50000 and 100000 instead.
    /// </summary>
    private const int           DEFALT_DEPTH_SELF = 10000;
    private const int           DEFALT_DEPTH_ENEMY = 100;
    private const int           DEFALT_DEPTH_ENEMY_BOSS = 100000;
    private const int           DEFALT_DEPTH_SELF_GUARD = 50000;
    private const int           DEFALT_DEPTH_STEP = 100;

    private FightHudMainPanelSubLifeRole uiRoleSrc;
    private FightHudMainPanelSubLifePopLife uiSubPopLife;

    /// <summary>
    /// A key here means a bar already exists for that role, which is how CheckAndCreateRoleLife
    /// keeps it to one bar per role ID.
    /// </summary>
    private Dictionary<long, FightHudMainPanelSubLifeRole> dictRoleLife = new Dictionary<long, FightHudMainPanelSubLifeRole>();

    /// <summary>
    /// These counters only grow, so each new bar on a side gets a larger depth than the one before
    /// it.
    /// </summary>
    private int nDepthSelf = DEFALT_DEPTH_SELF;
    private int nDepthEnemy = DEFALT_DEPTH_ENEMY;
    /// <summary>
    /// Holds the role ID of the current bar for the boss and defence-NPC life types, so a newer bar
    /// of the same type can replace the older one.
    /// </summary>
    private Dictionary<FightHudMainPanelSubLifeRole.LIFE_ROLE_TYPE, long> dictLifeRoleTypeRoleID = new Dictionary<FightHudMainPanelSubLifeRole.LIFE_ROLE_TYPE, long>();

    private void Awake () {
        // The template stays inactive, so only the clones made in CheckAndCreateRoleLife are
        // shown.
        uiRoleSrc = transform.FindChild("Role").GetComponent<FightHudMainPanelSubLifeRole>();
        uiRoleSrc.gameObject.SetActive (false);

        uiSubPopLife = transform.FindChild ("PopLife").GetComponent< FightHudMainPanelSubLifePopLife > ();

        // Each registration here needs a matching UnRegist in OnDestroy, or the dispatcher keeps
        // calling handlers on a destroyed component.
        EventDispatcher.GameWorld.Regist ("fightDataRoleActivation", OnFighDataRoleActivation);
        EventDispatcher.GameWorld.Regist ("fightDataBossComming", OnFighDataBossRoleActivation);

        EventDispatcher.GameWorld.Regist ("fightDataRoleDie", OnFighDataRoleDie);
        EventDispatcher.GameWorld.Regist ("fightDataLifeChange", OnFighDataLifeChange);
        EventDispatcher.GameWorld.Regist ("fightDataRoleAddStatus", OnFighDataLifeStatus);
        EventDispatcher.GameWorld.Regist ("fightDataRoleDodge", OnFightDataRoleDodge);

        EventDispatcher.GameWorld.Regist ("fightOperaRun", OnFighDataOperaRun);
        EventDispatcher.GameWorld.Regist ("fightOperaEnd", OnFighDataOperaEnd);

        EventDispatcher.GameWorld.Regist("fightHudPanelUIDestoryLife", OnUIDestroyLife);
    }

    private void OnDestroy () {
        EventDispatcher.GameWorld.UnRegist ("fightDataRoleActivation", OnFighDataRoleActivation);
        EventDispatcher.GameWorld.UnRegist ("fightDataBossComming", OnFighDataBossRoleActivation);

        EventDispatcher.GameWorld.UnRegist ("fightDataRoleDie", OnFighDataRoleDie);
        EventDispatcher.GameWorld.UnRegist ("fightDataLifeChange", OnFighDataLifeChange);
        EventDispatcher.GameWorld.UnRegist ("fightDataRoleAddStatus", OnFighDataLifeStatus);
        EventDispatcher.GameWorld.UnRegist ("fightDataRoleDodge", OnFightDataRoleDodge);

        EventDispatcher.GameWorld.UnRegist ("fightOperaRun", OnFighDataOperaRun);
        EventDispatcher.GameWorld.UnRegist ("fightOperaEnd", OnFighDataOperaEnd);

        EventDispatcher.GameWorld.UnRegist("fightHudPanelUIDestoryLife", OnUIDestroyLife);
    }
    
    /// <summary>
    /// Parameter 0 is the role ID, and ID 0 is ignored. No bar is made if the role is not on the
    /// stage, if the duplicate type is 6, 14 or 17, or if the role is a boss and the battle type is
    /// not 13.
    /// </summary>
    private object OnFighDataRoleActivation (params object[] objs) {
        long nRoleID = EventDispatcher.GetParamValue<long> (0, objs);
        if (nRoleID == 0) return null;

        CFightRole kRoleFight = CFightStage.singleton.GetRole (nRoleID);
        if (null == kRoleFight) {
            return null;
        }

        int nFightType = CData.fight.GetDuplicateType ();
        if (nFightType == 6 ||
            nFightType == 14 ||
            nFightType == 17) {
            return null;
        }

        // 非竞技场战头目没有头顶血条
        if (kRoleFight.roleType == CFightRole.ROLE_TYPE_BOSS && CData.fight.GetDuplicateBattleType() != 13) {
            return null;
        }

        CheckAndCreateRoleLife (nRoleID);

        return null;
    }

    /// <summary>
    /// Skips the duplicate-type and boss filters of the plain activation handler, so a boss bar can
    /// appear here in any mode. CheckAndCreateRoleLife still applies its own checks.
    /// </summary>
    private object OnFighDataBossRoleActivation (params object[] objs) {
        long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        if (nRoleID == 0) return null;

        CheckAndCreateRoleLife(nRoleID);

        return null;
    }

    private object OnFighDataRoleDie (params object[] objs) {
        long nRoleID = EventDispatcher.GetParamValue<long> (0, objs);
        if (nRoleID == 0) return null;

        DestroyRoleLife (nRoleID);

        return null;
    }

    /// <summary>
    /// Parameter layout: 0 attacker, 1 target, 2 life type, 3 value, 4 state-change flag, 5 pop
    /// flag. Only the target ID is checked for 0.
    /// </summary>
    private object OnFighDataLifeChange (params object[] objs) {
        long nAttackRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        long nRoleID = EventDispatcher.GetParamValue<long> (1, objs);
        int nLifeType = EventDispatcher.GetParamValue<int> (2, objs);
        int nValue = EventDispatcher.GetParamValue<int> (3, objs);
        bool bStateChange = EventDispatcher.GetParamValue<bool>(4, objs);
        bool bIsPopLife = EventDispatcher.GetParamValue<bool>(5, objs);
        if (nRoleID == 0) return null;

        RoleLifeChange (nAttackRoleID, nRoleID, nLifeType, nValue, bStateChange, bIsPopLife);

        return null;
    }

    private object OnFighDataLifeStatus (params object[] objs) {
        long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        int nStatusType = EventDispatcher.GetParamValue<int>(1, objs);
        if (nRoleID == 0) return null;

        RoleLifeStatus(nRoleID, nStatusType);

        return null;
    }

    /// <summary>
    /// Only the target ID is passed on. It gets an instant Dodge marker, whatever bar it has.
    /// </summary>
    private object OnFightDataRoleDodge (params object[] objs) {
        long nAttackerRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        long nTargetRoleID = EventDispatcher.GetParamValue<long>(1, objs);

        if (nTargetRoleID == 0) return null;

        PopLifeTransientState (nTargetRoleID, FightHudMainPanelRolePopLifeInstantStateType.Dodge);

        return null;
    }

    /// <summary>
    /// Hides bars of the normal, army and single-army kinds while an opera runs. OperaEnd uses the
    /// same filter to show them again, so bars of other kinds stay as they are throughout.
    /// </summary>
    private object OnFighDataOperaRun (params object[] objs) {
        foreach (KeyValuePair<long, FightHudMainPanelSubLifeRole> item in dictRoleLife) {
            if (item.Value != null) {
                // 只有主角,主城,队员,士兵显示
                if (item.Value.IsNormalLife() || item.Value.IsArmyLife() || item.Value.IsSingleArmy()) {
                    item.Value.gameObject.SetActive(false);
                }
            }
        }

        return null;
    }

    private object OnFighDataOperaEnd(params object[] objs) {
        foreach (KeyValuePair<long, FightHudMainPanelSubLifeRole> item in dictRoleLife) {
            if (item.Value != null) {
                // 只有主角,主城,队员,士兵显示
                if (item.Value.IsNormalLife() || item.Value.IsArmyLife() || item.Value.IsSingleArmy()) {
                    item.Value.gameObject.SetActive(true);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Destroys the bar whatever its life type, unlike DestroyRoleLife, which keeps boss and
    /// defence-NPC bars. CheckAndCreateRoleLife also calls it directly, with the old role ID as the
    /// only parameter.
    /// </summary>
    private object OnUIDestroyLife(params object[] objs) {
        long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);

        if (!dictRoleLife.ContainsKey(nRoleID)) return null;

        FightHudMainPanelSubLifeRole kUILife = dictRoleLife[nRoleID];
        if (kUILife == null) return null;

        // 直接移除头顶血量UI，死亡表现延迟会在端游延迟死亡删除全部昵称

        GameObject.Destroy(kUILife.gameObject);
        dictRoleLife.Remove(nRoleID);

        return null;
    }
   

    /// <summary>
    /// Returns without creating anything if the role already has a bar, is not on the stage, has
    /// hideInfo other than INFO_ON, or the clone fails.
    /// </summary>
    private void CheckAndCreateRoleLife (long nRoleID) {
        if (dictRoleLife.ContainsKey (nRoleID)) {
            return;
        }

        CFightRole kFightRole = CFightStage.singleton.GetRole (nRoleID);
        if (null == kFightRole) {
            return;
        }

        if (kFightRole.hideInfo != (int)CFightRole.ROLE_HIDE_TYPE.INFO_ON) {
            return;
        }

        GameObject kNewUI = NGUITools.AddChild (this.gameObject, uiRoleSrc.gameObject);
        if (null == kNewUI) {
            return;
        }

        // Example: the first self-side bar takes 10000 and the counter becomes 10100, so the
        // second takes 10100. A guard still moves the counter up but uses 50000. On the enemy side
        // the bars get 100, 200 and so on, and a boss uses 100000.
        int nDepth = nDepthSelf;
        if (kFightRole.roleFront == (int)CFightRole.ROLE_IN_BATTLE_COMP.SELF_COMP) {
            nDepth = nDepthSelf;
            nDepthSelf += DEFALT_DEPTH_STEP;

            // 守卫目标这里规定在己方,然后调整头顶血条深度
            if (kFightRole.roleAbility == (int)CFightRole.ROLE_ABILITY.GUARD) {
                nDepth = DEFALT_DEPTH_SELF_GUARD;
            }
        } else {
            nDepth = nDepthEnemy;
            nDepthEnemy += DEFALT_DEPTH_STEP;

            if (kFightRole.roleType == CFightRole.ROLE_TYPE_BOSS) {
                nDepth = DEFALT_DEPTH_ENEMY_BOSS;
            }
        }

        // For example, role ID 42 gives "Role42".
        kNewUI.name = string.Format("Role{0:d}", nRoleID);
        kNewUI.SetActive (true);

        FightHudMainPanelSubLifeRole uiLife = kNewUI.GetComponent<FightHudMainPanelSubLifeRole>();
        // UpdateLife gets the depth and the role before the bar is recorded. GetLifeRoleType, used
        // below, is read from this bar.
        uiLife.UpdateLife (nDepth, kFightRole);

        dictRoleLife.Add (nRoleID, uiLife);

        // 表示头顶血量类型
        switch (uiLife.GetLifeRoleType()) {
            case FightHudMainPanelSubLifeRole.LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_BOSS:
            case FightHudMainPanelSubLifeRole.LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_DEFENCE_NPC:
                // 有同类型角色,就直接移除它
                if (dictLifeRoleTypeRoleID.ContainsKey(uiLife.GetLifeRoleType())) {
                    OnUIDestroyLife(dictLifeRoleTypeRoleID[uiLife.GetLifeRoleType()]);
                    dictLifeRoleTypeRoleID.Remove(uiLife.GetLifeRoleType());
                }
                dictLifeRoleTypeRoleID.Add(uiLife.GetLifeRoleType(), uiLife.GetRoleID());
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// RoleDie is called on every bar found. Boss and defence-NPC bars then stay in the scene and
    /// in dictRoleLife until a newer bar of the same type or a UI-destroy event removes them. All
    /// other bars are destroyed at once.
    /// </summary>
    private void DestroyRoleLife (long nRoleID) {
        if (!dictRoleLife.ContainsKey (nRoleID)) {
            return;
        }

        FightHudMainPanelSubLifeRole kUILife = dictRoleLife[nRoleID];
        if (null == kUILife) {
            return;
        }

        kUILife.RoleDie ();

        bool bRemove = true;
        switch (kUILife.GetLifeRoleType()) {
            case FightHudMainPanelSubLifeRole.LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_BOSS:
            case FightHudMainPanelSubLifeRole.LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_DEFENCE_NPC:
                bRemove = false;
                break;
            default:
                break;
        }

        if (bRemove) {
            GameObject.Destroy(kUILife.gameObject);
            dictRoleLife.Remove(nRoleID);
        }
    }

    /// <summary>
    /// The pop-up does not depend on the bar, so roles without an overhead bar still get floating
    /// numbers when bIsPopLife is set.
    /// </summary>
    private void RoleLifeChange (long nAttackRoleID, long nRoleID, int nLifeType, int nValue, bool bStateChange, bool bIsPopLife) {
        if (dictRoleLife.ContainsKey (nRoleID)) {
            FightHudMainPanelSubLifeRole uiLife = dictRoleLife[nRoleID];
            uiLife.LifeChange (nLifeType, nValue);
        }

        if (bIsPopLife) {
            uiSubPopLife.PopLife(nAttackRoleID, nRoleID, nLifeType, nValue, bStateChange);
        }
    }

    private void RoleLifeStatus(long nRoleID, int nStatusWordType) {
        uiSubPopLife.PopLifeStatus(nRoleID, nStatusWordType);
    }

    private void PopLifeTransientState(long nRoleID, FightHudMainPanelRolePopLifeInstantStateType stateType) {
        uiSubPopLife.PopLifeInstantState(nRoleID, stateType);
    }
}
