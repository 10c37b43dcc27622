/*
 * One role row on the world boss victory screen, showing the icon, the name and that role's
 * percentage share of the total damage.
 */
using UnityEngine;

public class FightResultPanelSubWinWorldBossSubRole : MonoBehaviour 
{
    private UIRoleIconObject m_roleIcon;

    private UILabel uiLabelName;
    private UILabel uiLabelPro;

    void Awake() 
    {
        Utils.AttachComponentByPath<UIRoleIconObject>(ref m_roleIcon, transform, "UIRoleIconObject");

        uiLabelName = transform.FindChild("name").GetComponent<UILabel>();
        uiLabelPro = transform.FindChild("value").GetComponent<UILabel>();
    }

    /// <summary>
    /// A null unit returns early and leaves the row unchanged.
    /// </summary>
    public void UpdateUI(FightResultPanelRoleUnit fightRoleUnit, int nDamage, int nDamageTotal)
    {
        if (fightRoleUnit == null)
        {
            return;
        }

        uiLabelName.text = CStringUtils.GetRoleName(fightRoleUnit.nRoleTypeID, 2, fightRoleUnit.nRank);
        // Guards against dividing by zero. Otherwise 250 damage out of 1000 gives 25, shown with
        // the "f" format's default decimals, for example "25.00%".
        if (nDamageTotal == 0)
        {
            uiLabelPro.text = string.Format("{0:f}%", 0);
        }
        else
        {
            uiLabelPro.text = string.Format("{0:f}%", nDamage * 100.0f / nDamageTotal);
        }

        m_roleIcon.roleType = fightRoleUnit.nRoleTypeID;
        m_roleIcon.roleRank = fightRoleUnit.nRank;
    }
}
