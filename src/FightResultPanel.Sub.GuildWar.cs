/*
 * Shows a guild war fight result with both players' names and power, opposite win and loss flags,
 * up to three role icons per side, and the score gained. Awake looks up every widget and hides the
 * score labels and role slots. UpdateUI then stores the outcome, sets the init flag and fills the
 * view. OnEnable redraws names, flags and roles only after that first UpdateUI, because no outcome
 * is known before it. The score is read from shared guild war data and then reset there, so each
 * battle's gain is shown once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightResultPanelSubGuildWar : MonoBehaviour
{
    ////////////////////////////////////
    // Lifecircle
    ////////////////////////////////////
    // True when the ui is initialized.
    private bool m_bInit = false;
    // Indicate if the fight is win.
    private bool m_bWin = false;

    // UILabel UI components
    private UILabel m_labelName;
    private UILabel m_labelName_1;
    private UILabel m_labelForce;
    private UILabel m_labelForce_1;
    private UILabel m_labelScore;
    private UILabel m_labelNoScore;
    private UILabel m_labelAttacker;
    private UILabel m_labelDefender;
    /// <summary>
    /// Score copied out of shared guild war data by UpdateScore, which resets the shared value
    /// right after reading it.
    /// </summary>
    private int m_nScore;

    // FightResultPanelSubArenaRole components
    private FightResultPanelSubArenaRole[] m_arrayAtkRoles = new FightResultPanelSubArenaRole[3];
    /// <summary>
    /// Both role arrays hold three slots that match the RoleAttack_1..3 and RoleDefend_1..3
    /// children; list entries past index 2 have no slot and are skipped.
    /// </summary>
    private FightResultPanelSubArenaRole[] m_arrayDefRoles = new FightResultPanelSubArenaRole[3];

    ////////////////////////////////////
    // Public methods
    ////////////////////////////////////
    public void UpdateUI(bool bWin)
    {
        // Order matters: the outcome and flag must be set before UpdateDisplayUI, which returns
        // early while m_bInit is false.
        m_bWin = bWin;
        m_bInit = true;
        m_nScore = 0;

        UpdateDisplayUI();
        // UpdateScore is called only here and not from OnEnable, because it consumes the shared
        // score; re-enabling the panel leaves the score labels as they were.
        UpdateScore();
    }


    ////////////////////////////////////
    // Private methods
    ////////////////////////////////////
    private void Awake()
    {
        CreateUI();
    }

    private void OnEnable()
    {
        UpdateDisplayUI();
    }

    private void CreateUI()
    {
        // UILabels
        Utils.AttachComponentByPath<UILabel>(ref m_labelName, this.transform, "PVPInfo/LabelName", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelName_1, this.transform, "PVPInfo/LabelName_1", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelForce, this.transform, "PVPInfo/LabelForce", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelForce_1, this.transform, "PVPInfo/LabelForce_1", false, true);

        Utils.AttachComponentByPath<UILabel>(ref m_labelScore, this.transform, "LabelScore", false, true);
        // Both score labels start transparent, and UpdateScore makes exactly one of them visible.
        m_labelScore.alpha = 0;
        Utils.AttachComponentByPath<UILabel>(ref m_labelNoScore, this.transform, "LabelNoScore", false, true);
        m_labelNoScore.alpha = 0;

        Utils.AttachComponentByPath<UILabel>(ref m_labelAttacker, this.transform, "LabelAttacker", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelDefender, this.transform, "LabelDefender", false, true);

        //////////////////////////////////////
        // Attacker roles / Defender roles
        //////////////////////////////////////
        for (int i = 0; i < 3; i++)
        {
            string strName = string.Format("PVPRoles/RoleAttack_{0}", i + 1);
            m_arrayAtkRoles[i] = Utils.FindChildComponentByPath<FightResultPanelSubArenaRole>(this.transform, strName, true);
            // Slots start hidden, and UpdateRoles shows a slot only when a matching role fills it.
            Utils.SetActiveSafety(m_arrayAtkRoles[i], false);
        }
        for (int i = 0; i < 3; i++)
        {
            string strName = string.Format("PVPRoles/RoleDefend_{0}", i + 1);
            m_arrayDefRoles[i] = Utils.FindChildComponentByPath<FightResultPanelSubArenaRole>(this.transform, strName, true);
            Utils.SetActiveSafety(m_arrayDefRoles[i], false);
        }
        // BUTTON
        Utils.UIOnClick(this.gameObject, "BtnExit", OnClickBtnExit, true);
    }

    private void UpdateDisplayUI()
    {
        // Skips work before the first UpdateUI, when there is no outcome yet, and while the panel
        // is inactive; OnEnable redraws it once it becomes active.
        if (!m_bInit || !gameObject.activeInHierarchy)
        {
            return;
        }

        // UILabel
        m_labelName.text = CData.fight.GetAttackPlayerName();
        m_labelForce.text = CData.fight.GetAttackPlayerPower().ToString();
        m_labelName_1.text = CData.fight.GetDefendPlayerName();
        m_labelForce_1.text = CData.fight.GetDefendPlayerPower().ToString();

        // The outcome is read from the attacker's side: a win gives the attacker the win string
        // and the defender the loss string, each with its own colour tag, and a loss swaps them.
        if (m_bWin)
        {
            m_labelAttacker.text = string.Format("{0}{1}", "[a2ff00]", CConfig.CString.GetStr("city_pub_flag_win"));
            m_labelDefender.text = string.Format("{0}{1}", "[ff3131]", CConfig.CString.GetStr("city_pub_flag_lost"));
        }
        else
        {
            m_labelAttacker.text = string.Format("{0}{1}", "[ff3131]", CConfig.CString.GetStr("city_pub_flag_lost"));
            m_labelDefender.text = string.Format("{0}{1}", "[a2ff00]", CConfig.CString.GetStr("city_pub_flag_win"));
        }

        UpdateRoles();
    }

    private void UpdateScore()
    {
        m_nScore = CData.guildwar.nGuildWarBattleGainScore;
        // Reset after reading, so a later result panel does not show the same gain again.
        CData.guildwar.nGuildWarBattleGainScore = 0;

        // A zero or negative gain shows the no-score prompt instead of a number; a gain of 40 sets
        // the score label to "40".
        if (m_nScore > 0)
        {
            // Showing the score earned.
            m_labelScore.alpha = 1.0f;
            m_labelNoScore.alpha = 0;

            m_labelScore.text = m_nScore.ToString();
        }
        else
        {
            // Showing prompt of no score earned.
            m_labelScore.alpha = 0;
            m_labelNoScore.alpha = 1.0f;
        }
    }

    private void UpdateRoles()
    {
        // Display self roles (Action)
        List<CFightRoleUnitData> lstRoles = CData.fight.GetSelfRole(false);
        if (lstRoles != null && lstRoles.Count > 0)
        {
            for (int i = 0; i < lstRoles.Count; i++)
            {
                CFightRoleUnitData roleData = lstRoles[i];
                // The slot index follows the list index, so a skipped entry (null, summoned role
                // or attendant) leaves its own slot hidden and later roles do not shift left. For
                // example, an attendant at index 1 leaves RoleAttack_2 empty, while index 2 still
                // fills RoleAttack_3.
                if (roleData == null ||
                    i >= m_arrayAtkRoles.Length ||
                    m_arrayAtkRoles[i] == null ||
                    roleData.IsCallRole() ||
                    roleData.IsAttendant())
                {
                    continue;
                }

                // A role counts as dead only at exactly zero life, and SetData uses this flag to
                // mark the icon.
                bool bDead = roleData.life == 0;
                m_arrayAtkRoles[i].SetData(roleData.roleTypeID, roleData.level, roleData.rank, bDead);
                Utils.SetActiveSafety(m_arrayAtkRoles[i], true);
            }
            lstRoles.Clear();
        }

        // Display the defenders that involved.
        lstRoles = CData.fight.GetArenaEnemyRole();
        if (lstRoles != null && lstRoles.Count > 0)
        {
            for (int i = 0; i < lstRoles.Count; i++)
            {
                CFightRoleUnitData roleData = lstRoles[i];
                if (roleData == null ||
                    i >= m_arrayDefRoles.Length ||
                    m_arrayDefRoles[i] == null ||
                    roleData.IsCallRole() ||
                    roleData.IsAttendant())
                {
                    continue;
                }

                bool bDead = roleData.life == 0;
                m_arrayDefRoles[i].SetData(roleData.roleTypeID, roleData.level, roleData.rank, bDead);
                Utils.SetActiveSafety(m_arrayDefRoles[i], true);
            }
            lstRoles.Clear();
        }
    }

    private object OnEventAttackTowerFailNoDefender(params object[] objs)
    {
        if (this.gameObject.activeInHierarchy)
        {
            CUIPanelContral.ShowTipByKey("guild_war_tip_attack_guard_fail_no_defender");
        }
        return null;
    }


    ////////////////////////////////////
    // Response user input.
    ////////////////////////////////////
    private void OnClickBtnExit(GameObject go)
    {
        // Exit only asks the game world to return to the main scene.
        EventDispatcher.GameWorld.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultrReturnMainScene);
    }
}
