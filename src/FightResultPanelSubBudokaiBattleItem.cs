/*
 * Draws one battle row of a Budokai result: the attacker's and defender's role icons, a win or
 * loss label for each, and a fail marker and grey model on the loser. SetData stores the values
 * and draws at once if the row is active, otherwise OnEnable draws them later. A row with no data
 * or result 0 hides itself.
 */
using UnityEngine;

public class FightResultPanelSubBudokaiBattleItem : MonoBehaviour {
    int m_nAtkRoleType;
    int m_nDefRoleType;
    int m_nResult;
    /// <summary>
    /// False until SetData runs; an enabled row without data turns itself off in UpdateUI.
    /// </summary>
    bool m_bInitData = false;

    UILabel m_labelAttacker;
    UILabel m_labelDefender;
    UIRoleIconObject m_roleAttacker;
    UIRoleIconObject m_roleDefender;
    GameObject m_goFailAttacker;
    GameObject m_goFailDefender;

	void Awake () {
        CreateUI();
	}

    void OnEnable() {
        UpdateUI();
    }

    void CreateUI() {
        Utils.AttachComponentByPath(ref m_labelAttacker, transform, "LabelAttacker");
        Utils.AttachComponentByPath(ref m_labelDefender, transform, "LabelDefender");
        Utils.AttachComponentByPath(ref m_roleAttacker, transform, "RoleAttack/UIRoleIconObject");
        Utils.AttachComponentByPath(ref m_roleDefender, transform, "RoleDefence/UIRoleIconObject");
        Utils.AttachGameObjectByPath(ref m_goFailAttacker, transform, "RoleAttack/SpriteFail");
        Utils.AttachGameObjectByPath(ref m_goFailDefender, transform, "RoleDefence/SpriteFail");
    }

    public void SetData(int nAtkRoleType, int nDefRoleType, int nResult) {
        m_nAtkRoleType = nAtkRoleType;
        m_nDefRoleType = nDefRoleType;
        m_nResult = nResult;

        m_bInitData  = true;
        UpdateUI();
    }

    public void UpdateUI() {
        // An inactive row skips drawing; because OnEnable calls UpdateUI again, data passed while
        // inactive is applied when the row is shown.
        if (!gameObject.activeSelf) {
            return;
        }

        // Result 0 means no battle, so the whole row is hidden instead of showing empty icons.
        if (!m_bInitData || m_nResult == 0) {
            Utils.SetActiveSafety(gameObject, false);
            return;
        }

        // The config lookup only checks that the role type exists; an unknown type hides that
        // side's icon rather than assigning it.
        CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(m_nAtkRoleType);
        if (config == null) {
            Utils.SetActiveSafety(m_roleAttacker, false);
        }
        else {
            m_roleAttacker.roleType = m_nAtkRoleType;
        }

        config = CConfig.RoleType.GetRoleTypeByID(m_nDefRoleType);
        if (config == null) {
            Utils.SetActiveSafety(m_roleDefender, false);
        }
        else {
            m_roleDefender.roleType = m_nDefRoleType;
        }

        // Result 1 is an attacker win: the defender gets the fail marker, the lost label and the
        // grey model. Result 2 mirrors this, and any other value leaves labels and markers as they
        // were.
        if (m_nResult == 1) {
            Utils.SetActiveSafety(m_goFailAttacker, false);
            Utils.SetActiveSafety(m_goFailDefender, true);

            m_labelAttacker.text = string.Format("{0}{1}", "[a2ff00]", CConfig.CString.GetStr("city_pub_flag_win"));
            m_labelDefender.text = string.Format("{0}{1}", "[ff3131]", CConfig.CString.GetStr("city_pub_flag_lost"));
            m_roleAttacker.bGrayModel = false;
            m_roleDefender.bGrayModel = true;
        }
        else if (m_nResult == 2) {
            Utils.SetActiveSafety(m_goFailAttacker, true);
            Utils.SetActiveSafety(m_goFailDefender, false);

            m_labelAttacker.text = string.Format("{0}{1}", "[ff3131]", CConfig.CString.GetStr("city_pub_flag_lost"));
            m_labelDefender.text = string.Format("{0}{1}", "[a2ff00]", CConfig.CString.GetStr("city_pub_flag_win"));
            m_roleAttacker.bGrayModel = true;
            m_roleDefender.bGrayModel = false;
        }
    }
}
