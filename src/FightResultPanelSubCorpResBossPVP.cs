/*
 * Shows a corps resource boss PVP result: both players' names and power, each side's roles with a
 * dead mark, and a score line that depends on win or loss. UI lookup is lazy and guarded by a
 * flag, so the drawing methods work even if called before Awake. UpdateUI sets the outcome and
 * draws. SetBattleScore may come before or after it and rewrites only the score line.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightResultPanelSubCorpResBossPVP : MonoBehaviour {
    bool m_bInit = false;
    bool m_bWin;

    UILabel m_labelName;
    UILabel m_labelName_1;
    UILabel m_labelForce;
    UILabel m_labelForce_1;
    UILabel m_labelScore;

    long m_nBattleScore = 0;
    /// <summary>
    /// Set at the start of CreateUI so the children are looked up only once, whichever of Awake,
    /// UpdateDisplayUI or UpdateScore gets there first.
    /// </summary>
    bool m_bCreateUI = false;

    FightResultPanelSubArenaRole[] m_arrayAtkRoles = new FightResultPanelSubArenaRole[3];
    FightResultPanelSubArenaRole[] m_arrayDefRoles = new FightResultPanelSubArenaRole[3];
    void Awake() {
        if (!m_bCreateUI) {
            CreateUI();
        }
    }

    void OnEnable() {
        UpdateDisplayUI();
    }
    void CreateUI() {
        m_bCreateUI = true;
        Utils.AttachComponentByPath(ref m_labelName, transform, "PVPInfo/LabelName");
        Utils.AttachComponentByPath(ref m_labelName_1, transform, "PVPInfo/LabelName_1");
        Utils.AttachComponentByPath(ref m_labelForce, transform, "PVPInfo/LabelForce");
        Utils.AttachComponentByPath(ref m_labelForce_1, transform, "PVPInfo/LabelForce_1");
        Utils.AttachComponentByPath(ref m_labelScore, transform, "LabelScoreInfo");
        // The score line starts empty until UpdateUI or SetBattleScore fills it.
        m_labelScore.text = string.Empty;

        for (int index = 0; index < m_arrayAtkRoles.Length; ++index) { 
            string path = string.Format("PVPRoles/RoleAttack_{0}", index + 1);
            m_arrayAtkRoles[index] = Utils.FindChildComponentByPath<FightResultPanelSubArenaRole>(transform, path, true);
            Utils.SetActiveSafety(m_arrayAtkRoles[index], false);
        }

        for (int index = 0; index < m_arrayDefRoles.Length; ++index) {
            string path = string.Format("PVPRoles/RoleDefend_{0}", index + 1);
            m_arrayDefRoles[index] = Utils.FindChildComponentByPath<FightResultPanelSubArenaRole>(transform, path, true);
            Utils.SetActiveSafety(m_arrayDefRoles[index], false);
        }
    }

    void UpdateDisplayUI() {
        if (!m_bCreateUI) {
            CreateUI();
        }

        // Names and roles are drawn only after UpdateUI and while visible; OnEnable calls this
        // again to catch up.
        if (!m_bInit || !gameObject.activeInHierarchy) {
            return;
        }

        m_labelName.text = CData.fight.GetAttackPlayerName();
        m_labelForce.text = CData.fight.GetAttackPlayerPower().ToString();
        m_labelName_1.text = CData.fight.GetDefendPlayerName();
        m_labelForce_1.text = CData.fight.GetDefendPlayerPower().ToString();
        UpdateRoles();
    }

    void UpdateScore() {
        if (!m_bCreateUI) {
            CreateUI();
        }

        // A win shows the format string with the stored score; a loss uses a text without the
        // score. Until UpdateUI sets the outcome, m_bWin is false, so an early SetBattleScore
        // shows the loss text.
        if (m_bWin) {
            m_labelScore.text = CConfig.CString.FormatStr("corp_res_boss_pvp_win", m_nBattleScore);
        }
        else {
            m_labelScore.text = CConfig.CString.FormatStr("corp_res_boss_pvp_lost");
        }
    }

    public void UpdateUI(bool bWin) {
        m_bWin = bWin;
        m_bInit = true;
        UpdateDisplayUI();
        UpdateScore();
    }

    public void SetBattleScore(int nScore) {
        m_nBattleScore = nScore;
        UpdateScore();
    }

    /// <summary>
    /// Each side's role at list index i goes to slot i. Summoned roles, attendants, null entries
    /// and indexes past the third are skipped, which leaves their slots hidden. A role with life 0
    /// is marked dead.
    /// </summary>
    void UpdateRoles() {
        List<CFightRoleUnitData> roles = CData.fight.GetSelfRole();
        if (roles != null && roles.Count > 0) {
            for (int index = 0; index < roles.Count; ++index) {
                CFightRoleUnitData role = roles[index];
                if (role == null || index >= m_arrayAtkRoles.Length || m_arrayAtkRoles[index] == null || role.IsCallRole() || role.IsAttendant()) { 
                    continue;
                }
                bool bDie = role.life == 0;
                m_arrayAtkRoles[index].SetData(role.roleTypeID, role.level, role.rank, bDie);
                Utils.SetActiveSafety(m_arrayAtkRoles[index], true);
            }
            roles.Clear();
        }

        roles = CData.fight.GetArenaEnemyRole();
        if (roles != null && roles.Count > 0) {
            for (int index = 0; index < roles.Count; ++index) {
                CFightRoleUnitData role = roles[index];
                if (role == null || index >= m_arrayDefRoles.Length || m_arrayDefRoles[index] == null || role.IsCallRole() || role.IsAttendant()) {
                    continue;
                }
                bool bDie = role.life == 0;
                m_arrayDefRoles[index].SetData(role.roleTypeID, role.level, role.rank, bDie);
                Utils.SetActiveSafety(m_arrayDefRoles[index], true);
            }
            roles.Clear();
        }
    }
}
