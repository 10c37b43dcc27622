/*
 * Spawns floating combat text: damage numbers, regain numbers, status words and instant-state
 * markers, each cloned from a hidden child template under this object. Each kind has its own pool.
 * A GetNew* method returns the first pooled entry whose IsFinish is true, or else clones the
 * template and adds the clone to the pool. PopLife decides whether a number appears, and at what
 * scale, from the target's side and the attacker. Both status methods use the default scale. Two
 * depth counters only grow, so each new pop gets a larger depth than the last one on its counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightHudMainPanelSubLifePopLife : MonoBehaviour {

    /// <summary>
    /// Hidden templates found in Awake. Pooled entries are clones of these.
    /// </summary>
    private FightHudMainPanelSubLifeRolePopLifeN uiPopLifeN;
    private FightHudMainPanelSubLifeRolePopLifeCN uiPopLifeCN;
    private FightHudMainPanelSubLifeRolePopLifeState uiPopLifeStatus;
    private FightHudMainPanelSubLifeRolePopLifeInstantState uiPopLifeInstantStatus;

    /// <summary>
    /// Full numbers use 0.8 scale and small ones 0.6, applied on all three axes.
    /// </summary>
    private const float DEFALT_SCALE                    = 0.8f;
    private const float DEFALT_SMALL_SCALE              = 0.6f;
    private readonly Vector3 vDefaultScale              = new Vector3(DEFALT_SCALE, DEFALT_SCALE, DEFALT_SCALE);
    private readonly Vector3 vDefaultSmallScale         = new Vector3(DEFALT_SMALL_SCALE, DEFALT_SMALL_SCALE, DEFALT_SMALL_SCALE);

    /// <summary>
    /// Life numbers count up from 100000. Status words and instant markers share one counter that
    /// starts at 200000.
    /// </summary>
    private const int        DEFALT_DEPTH_POP_LIFE      = 100000;
    private const int        DEFALT_DEPTH_POP_LIFE_STATUS = 200000;

    private int              nPopLifeDepth              = DEFALT_DEPTH_POP_LIFE;
    private int              nPopLifeStatusDepth        = DEFALT_DEPTH_POP_LIFE_STATUS;

    /// <summary>
    /// Pools only grow. Entries are reused once IsFinish reports true, and nothing in this class
    /// removes them.
    /// </summary>
    private List<FightHudMainPanelSubLifeRolePopLifeN>   lstUIPopLifeN   = new List<FightHudMainPanelSubLifeRolePopLifeN>();
    private List<FightHudMainPanelSubLifeRolePopLifeCN>  lstUIPopLifeCN  = new List<FightHudMainPanelSubLifeRolePopLifeCN>();
    private List<FightHudMainPanelSubLifeRolePopLifeState> lstUIPopLifeStatus = new List<FightHudMainPanelSubLifeRolePopLifeState>();
    private List<FightHudMainPanelSubLifeRolePopLifeInstantState> lstUIPopLifeInstantStatus = new List<FightHudMainPanelSubLifeRolePopLifeInstantState>();

    /// <summary>
    /// For example, role 7 at depth 100000 gives "PopLifeN7-100000".
    /// </summary>
    private const string STR_FORMAT_POP_LIFE_CN = "PopLifeCN{0:d}-{1:d}";
    private const string STR_FORMAT_POP_LIFE_N = "PopLifeN{0:d}-{1:d}";
    private const string STR_FORMAT_POP_LIFE_STATE = "PopLifeState{0:d}-{1:d}";
    private const string STR_FORMAT_POP_LIFE_INSTANT_STATE = "PopLifeTransientState{0:d}-{1:d}";

    private void Awake () {
        uiPopLifeN = transform.FindChild ("PopLifeN").GetComponent<FightHudMainPanelSubLifeRolePopLifeN> ();
        uiPopLifeCN = transform.FindChild ("PopLifeCN").GetComponent<FightHudMainPanelSubLifeRolePopLifeCN> ();
        uiPopLifeStatus = transform.FindChild("PopLifeState").GetComponent<FightHudMainPanelSubLifeRolePopLifeState>();
        // Unlike the other three, this template is fetched through Utils and hidden with
        // SetActiveSafety. GetNewPopLifeInstantStatus checks it for null before cloning.
        Utils.AttachComponentByPath<FightHudMainPanelSubLifeRolePopLifeInstantState>(ref uiPopLifeInstantStatus, transform, "PopLifeInstantState", false, true);

        uiPopLifeN.gameObject.SetActive (false);
        uiPopLifeCN.gameObject.SetActive (false);
        uiPopLifeStatus.gameObject.SetActive(false);
        Utils.SetActiveSafety<FightHudMainPanelSubLifeRolePopLifeInstantState>(uiPopLifeInstantStatus, false);
    }

    /// <summary>
    /// A zero value gives no pop, and neither does a target missing from the stage. The attacker
    /// may be missing, and then the side checks below let the pop through and the damage type stays
    /// 0.
    /// </summary>
    public void PopLife (long nAttackRoleID, long nRoleID, int nLifeType, int nValue, bool bStateChange) {
        if (nValue == 0) {
            return;
        }

        CFightRole kAttackFightRole = CFightStage.singleton.GetRole(nAttackRoleID);
        CFightRole kRoleFight = CFightStage.singleton.GetRole(nRoleID);
        if (kRoleFight == null) {
            return;
        }

        Vector3 vScale = Vector3.one;
        bool bCritTarget = false;

        // Enemy target: duplicate types 14, 17 and 6 show every hit at scale one. In the other
        // types a number shows only if the attacker is the reference role, or an attendant
        // following it. If there is no reference role, nothing shows.
        if (kRoleFight.roleFront == (int)CFightRole.ROLE_IN_BATTLE_COMP.ENEMY_COMP) {
            int nFightType = CData.fight.GetDuplicateType();

            switch (nFightType) {
                case 14:
                case 17:
                case 6:
                        break;
                case 19:
                case 27:
                case 28:
                case 30:
                case 10:
                case 22:
                    // For these types the reference role is the first of controlRole1,
                    // controlRole2 and controlRole3 with life above 0. For example, if role 1 is
                    // dead and role 2 alive, role 2 is used.
                    CFightRole temp = null;

                    if (CFightRole.controlRole1 != null && CFightRole.controlRole1.life > 0) {
                        temp = CFightRole.controlRole1;
                    } else if (CFightRole.controlRole2 != null && CFightRole.controlRole2.life > 0) {
                        temp = CFightRole.controlRole2;
                    } else if (CFightRole.controlRole3 != null && CFightRole.controlRole3.life > 0) {
                        temp = CFightRole.controlRole3;
                    }

                    if (temp == null) {
                        return;
                    } else if (kAttackFightRole != null) {
                        if (kAttackFightRole.isAttendant) {
                            if ((kAttackFightRole.attendantFollowRole == null) || (kAttackFightRole.attendantFollowRole.roleID != temp.roleID)) {
                                return;
                            }
                        } else {
                            if (kAttackFightRole.roleID != temp.roleID) {
                                return;
                            }
                            vScale = Vector3.one;
                        }
                    }
                    break;

                default:
                    // In other types the reference role is controlRole, and it is not checked for
                    // life.
                    if (CFightRole.controlRole == null) {
                        return;
                    } else if (kAttackFightRole != null) {
                        if (kAttackFightRole.isAttendant) {
                            if ((kAttackFightRole.attendantFollowRole == null) || (kAttackFightRole.attendantFollowRole.roleID != CFightRole.controlRole.roleID)) {
                                return;
                            }
                        } else {
                            if (kAttackFightRole.roleID != CFightRole.controlRole.roleID) {
                                return;
                            }
                            vScale = Vector3.one;
                        }
                    }
                    break;
            }
        } else {
            // Own-side target: crits show at 0.8 and every other life type at 0.6.
            if ((int)FightPopLifeData.LifeType.CRIT == nLifeType) {
 	            vScale = vDefaultScale;
            } else { 
                vScale = vDefaultSmallScale;
            }
        }

        // An attendant as target, or as attacker below, forces the small scale, overriding the
        // side-based choice.
        if (kRoleFight.isAttendant) {
            vScale = vDefaultSmallScale;
        }

        // 作为攻击者的小弟是缩小弹出伤害的
        if (null != kAttackFightRole && kAttackFightRole.isAttendant) {
            vScale = vDefaultSmallScale;
        }

        int nDamageType = 0;
        if (kAttackFightRole != null) {
            nDamageType = kAttackFightRole.roleDamageType;
        }

        // Regain values use the CN pool and template. Every other life type uses the N pool.
        if ((int)FightPopLifeData.LifeType.REGAIN == nLifeType) {
            FightHudMainPanelSubLifeRolePopLifeCN uiPopLifeCN = GetNewPopLifeCN();
            if (null == uiPopLifeCN) {
                return;
            }

            uiPopLifeCN.gameObject.SetActive (true);
            uiPopLifeCN.gameObject.name = string.Format (STR_FORMAT_POP_LIFE_CN, nRoleID, nPopLifeDepth);
            uiPopLifeCN.transform.localScale = vScale;
            uiPopLifeCN.UpdateUI (nRoleID, nLifeType, nValue, nDamageType, nPopLifeDepth, bStateChange, bCritTarget);
        } else {
            FightHudMainPanelSubLifeRolePopLifeN uiPopLifeN = GetNewPopLifeN();
            if (null == uiPopLifeN) {
                return;
            }

            uiPopLifeN.gameObject.SetActive(true);
            uiPopLifeN.gameObject.name = string.Format(STR_FORMAT_POP_LIFE_N, nRoleID, nPopLifeDepth);
            uiPopLifeN.transform.localScale = vScale;
            uiPopLifeN.UpdateUI(nRoleID, nLifeType, nValue, nDamageType, nPopLifeDepth, bStateChange, bCritTarget);
        }

        // Moves up only after a pop is shown, so an early return leaves the depth unchanged.
        nPopLifeDepth++;
    }

    /// <summary>
    /// The value set in UpdateUI comes from nPopLifeStatusDepth, which is shared with
    /// PopLifeInstantState, so status words and instant markers share one rising sequence.
    /// </summary>
    public void PopLifeStatus(long nRoleID, int nStatusWordType) {
        FightHudMainPanelSubLifeRolePopLifeState uiPopLifeState = GetNewPopLifeStatus();
        if (null == uiPopLifeState) {
            return;
        }

        uiPopLifeState.gameObject.SetActive(true);
        uiPopLifeState.gameObject.name = string.Format(STR_FORMAT_POP_LIFE_STATE, nRoleID, nPopLifeDepth);
        uiPopLifeState.transform.localScale = vDefaultScale;
        uiPopLifeState.UpdateUI(nRoleID, nStatusWordType, nPopLifeStatusDepth);

        nPopLifeStatusDepth++;
    }

    /// <summary>
    /// The value set in UpdateUI comes from the same status counter as PopLifeStatus, at the
    /// default scale.
    /// </summary>
    public void PopLifeInstantState(long nRoleID, FightHudMainPanelRolePopLifeInstantStateType stateType) {
        FightHudMainPanelSubLifeRolePopLifeInstantState uiPopLifeInstantState = GetNewPopLifeInstantStatus();
        if (null == uiPopLifeInstantState) {
            return;
        }

        uiPopLifeInstantState.gameObject.SetActive(true);
        uiPopLifeInstantState.gameObject.name = string.Format(STR_FORMAT_POP_LIFE_INSTANT_STATE, nRoleID, nPopLifeDepth);
        uiPopLifeInstantState.transform.localScale = vDefaultScale;
        uiPopLifeInstantState.UpdateUI(nRoleID, stateType, nPopLifeStatusDepth);

        nPopLifeStatusDepth++;
    }

    /// <summary>
    /// The loop variable shadows the template field only inside the loop. The clone after it is
    /// made from the template field.
    /// </summary>
    private FightHudMainPanelSubLifeRolePopLifeN GetNewPopLifeN () {

        foreach (var uiPopLifeN in lstUIPopLifeN) {
            if (null != uiPopLifeN &&
                uiPopLifeN.IsFinish ()) {

                return uiPopLifeN;
            }
        }

        // NGUITools.AddChild parents the clone under this object. It joins the pool before use, so
        // it can be reused once it finishes.
        GameObject kNewUIObj = NGUITools.AddChild (this.gameObject, uiPopLifeN.gameObject);
        if (null != kNewUIObj) {

            FightHudMainPanelSubLifeRolePopLifeN uiNew = kNewUIObj.GetComponent<FightHudMainPanelSubLifeRolePopLifeN> ();

            lstUIPopLifeN.Add (uiNew);

            return uiNew;
        }

        return null;
    }

    private FightHudMainPanelSubLifeRolePopLifeCN GetNewPopLifeCN () {

        // Same reuse-or-clone scheme as GetNewPopLifeN, for the regain pool.
        foreach (var uiPopLifeCN in lstUIPopLifeCN) {
            if (null != uiPopLifeCN &&
                uiPopLifeCN.IsFinish ()) {

                return uiPopLifeCN;
            }
        }

        GameObject kNewUIObj = NGUITools.AddChild (this.gameObject, uiPopLifeCN.gameObject);
        if (null != kNewUIObj) {

            FightHudMainPanelSubLifeRolePopLifeCN uiNew = kNewUIObj.GetComponent<FightHudMainPanelSubLifeRolePopLifeCN> ();

            lstUIPopLifeCN.Add (uiNew);

            return uiNew;
        }

        return null;
    }

    private FightHudMainPanelSubLifeRolePopLifeState GetNewPopLifeStatus() {
        // Same scheme for status words, cloning the PopLifeState template.
        foreach (var uiPopLifeStatus in lstUIPopLifeStatus) {
            if (null != uiPopLifeStatus &&
                uiPopLifeStatus.IsFinish()) {

                return uiPopLifeStatus;
            }
        }

        GameObject kNewUIObj = NGUITools.AddChild(this.gameObject, uiPopLifeStatus.gameObject);
        if (null != kNewUIObj) {

            FightHudMainPanelSubLifeRolePopLifeState uiNew = kNewUIObj.GetComponent<FightHudMainPanelSubLifeRolePopLifeState>();

            lstUIPopLifeStatus.Add(uiNew);

            return uiNew;
        }

        return null;
    }

    private FightHudMainPanelSubLifeRolePopLifeInstantState GetNewPopLifeInstantStatus() {
        foreach (var uiPopLifeInstantStatus in lstUIPopLifeInstantStatus) {
            if (null != uiPopLifeInstantStatus &&
                uiPopLifeInstantStatus.IsFinish()) {

                return uiPopLifeInstantStatus;
            }
        }

        // The instant-state template may be missing, so this kind can return null, and then
        // PopLifeInstantState shows nothing.
        if (null == uiPopLifeInstantStatus) {
            return null;
        }

        GameObject kNewUIObj = NGUITools.AddChild(this.gameObject, uiPopLifeInstantStatus.gameObject);
        if (null != kNewUIObj) {

            FightHudMainPanelSubLifeRolePopLifeInstantState uiNew = kNewUIObj.GetComponent<FightHudMainPanelSubLifeRolePopLifeInstantState>();

            lstUIPopLifeInstantStatus.Add(uiNew);

            return uiNew;
        }

        return null;
    }
}
