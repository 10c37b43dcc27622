/*
 * Shows a mine fight result: both players' names and power, opposite win and loss flags, up to
 * three role icons per side, and the award if there is one. CreateUI caches every widget and hides
 * the role slots, the award icon and the no-award label. The m_bCreateUI flag lets CreateUI run
 * from whichever of Awake or UpdateUI comes first, and only once. UpdateUI stores the outcome and
 * fills the labels and roles. It then takes the award from shared global data and clears it, so
 * the award is shown for one result only.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightResultPanelSubMine : MonoBehaviour
{
    ////////////////////////////////////
    // Lifecircle
    ////////////////////////////////////
    private bool m_bWin = false;

    // UILabel UI components
    private UILabel m_labelName;
    private UILabel m_labelName_1;
    private UILabel m_labelForce;
    private UILabel m_labelForce_1;
    private UILabel m_labelAttacker;
    private UILabel m_labelDefender;

    private ItemIconObject m_awardIcon;
    private UILabel m_labelNoAward;

    // FightResultPanelSubArenaRole components
    private FightResultPanelSubArenaRole[] m_arrayAtkRoles = new FightResultPanelSubArenaRole[3];
    private FightResultPanelSubArenaRole[] m_arrayDefRoles = new FightResultPanelSubArenaRole[3];

    /// <summary>
    /// Stays true until CreateUI has run; Awake and UpdateUI both check it, so the widget lookup
    /// happens once.
    /// </summary>
    private bool m_bCreateUI = true;

    ////////////////////////////////////
    // Public methods
    ////////////////////////////////////
    public void UpdateUI(bool bWin)
    {
        m_bWin = bWin;
        // UpdateUI can run before Awake, because Unity calls Awake only once the object is active,
        // so it builds the UI itself if needed.
        if (m_bCreateUI)
        {
            CreateUI();
        }

        // UILabel
        m_labelName.text = CData.fight.GetAttackPlayerName();
        m_labelForce.text = CData.fight.GetAttackPlayerPower().ToString();
        m_labelName_1.text = CData.fight.GetDefendPlayerName();
        m_labelForce_1.text = CData.fight.GetDefendPlayerPower().ToString();

        // The win is read from the attacker's side: the attacker gets the win string and the
        // defender the loss string, each with its own colour tag, and a loss swaps both.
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
        // UpdateAward runs after m_bWin is stored, since only a won fight can show an award.
        UpdateAward();
    }

    ////////////////////////////////////
    // Private methods
    ////////////////////////////////////
    private void Awake()
    {
        // Builds widgets only if UpdateUI has not already done so; the exit button below is wired
        // here alone, so it is bound once.
        if (m_bCreateUI)
        {
            CreateUI();
        }

        // BUTTON
        Utils.UIOnClick(this.gameObject, "BtnExit", OnClickBtnExit, true);
    }

    private void CreateUI()
    {
        // UILabels
        Utils.AttachComponentByPath<UILabel>(ref m_labelName, this.transform, "PVPInfo/LabelName", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelName_1, this.transform, "PVPInfo/LabelName_1", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelForce, this.transform, "PVPInfo/LabelForce", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelForce_1, this.transform, "PVPInfo/LabelForce_1", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelAttacker, this.transform, "LabelAttacker", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelDefender, this.transform, "LabelDefender", false, true);

        // Award
        Utils.AttachComponentByPath<ItemIconObject>(ref m_awardIcon, this.transform, "AwardItem", false, true);
        // The award icon and no-award label start hidden, and UpdateAward shows exactly one of
        // them.
        m_awardIcon.bActive = false;
        Utils.AttachComponentByPath<UILabel>(ref m_labelNoAward, this.transform, "LabelNoAward", false, true);
        m_labelNoAward.alpha = 0;

        //////////////////////////////////////
        // Attacker roles / Defender roles
        //////////////////////////////////////
        for (int i = 0; i < 3; i++)
        {
            string strName = string.Format("PVPRoles/RoleAttack_{0}", i + 1);
            m_arrayAtkRoles[i] = Utils.FindChildComponentByPath<FightResultPanelSubArenaRole>(this.transform, strName, true);
            Utils.SetActiveSafety(m_arrayAtkRoles[i], false);
        }
        for (int i = 0; i < 3; i++)
        {
            string strName = string.Format("PVPRoles/RoleDefend_{0}", i + 1);
            m_arrayDefRoles[i] = Utils.FindChildComponentByPath<FightResultPanelSubArenaRole>(this.transform, strName, true);
            Utils.SetActiveSafety(m_arrayDefRoles[i], false);
        }

        m_bCreateUI = false;
    }

    private void UpdateRoles()
    {
        // Display self roles (Life)
        List<CFightRoleUnitData> lstRoles = CData.fight.GetSelfRole(false);
        if (lstRoles != null && lstRoles.Count > 0)
        {
            for (int i = 0; i < lstRoles.Count; i++)
            {
                CFightRoleUnitData roleData = lstRoles[i];
                // The slot index follows the list index, so a skipped null, summoned or attendant
                // entry leaves its own slot hidden, and later roles keep their index. Entries
                // beyond index 2 have no slot.
                if (roleData == null ||
                    i >= m_arrayAtkRoles.Length ||
                    m_arrayAtkRoles[i] == null ||
                    roleData.IsCallRole() ||
                    roleData.IsAttendant())
                {
                    continue;
                }

                // Only exactly zero life marks the icon as dead.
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

    /// <summary>
    /// Shows the award or the no-award label, then clears the shared award in every case. A later
    /// panel, or a second UpdateUI on this one, therefore shows no award.
    /// </summary>
    private void UpdateAward()
    {
        // All four conditions must hold: an award object, a positive type ID, a positive amount
        // and a won fight. For example, a win with amount 0 shows the no-award label.
        if (CGlobalData.awardMine != null && CGlobalData.awardMine.awardTypeID > 0 && CGlobalData.awardMine.awardValue > 0 && m_bWin)
        {
            // Prompt the award earned.
            m_awardIcon.bActive = true;
            m_awardIcon.SetData(CGlobalData.awardMine.awardTypeID, 0, CGlobalData.awardMine.awardValue, false, false, 0, false, false);

            m_labelNoAward.alpha = 0;
        }
        else
        {
            // No award prompt.
            m_awardIcon.bActive = false;
            m_labelNoAward.alpha = 1;
        }

        // Clear the award earned.
        CGlobalData.awardMine = null;
    }

    private void OnClickBtnExit(GameObject go)
    {
        // Exit only asks the game world to return to the main scene.
        EventDispatcher.GameWorld.DispatchEvent(ENUM_GamwWorld_Event.strTypeFightHudPanelResultrReturnMainScene);
    }
}
