/*
 * Shows a general's role icon plus a NewSprite marker, which appears only when nModel is 0.
 */
using UnityEngine;

public class LotteryGeneralPanelOneOldGeneral : MonoBehaviour
{
    private UIRoleIconObject m_scriptRole;
    private GameObject m_goNew;

    private void Awake()
    {
        this.m_scriptRole = base.transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
        this.m_goNew = base.transform.FindChild("NewSprite").gameObject;
        // The marker stays hidden until SetData asks for it.
        this.m_goNew.SetActive(false);
    }

    public void SetData(int iGeneralTypeID, int nModel)
    {
        CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeByID(iGeneralTypeID);
        // An unknown type ID sets the icon's roleType to 0 and hides the marker.
        if (roleTypeByID == null)
        {
            this.m_scriptRole.roleType = 0;
            this.m_goNew.SetActive(false);
            return;
        }
        this.m_scriptRole.roleType = iGeneralTypeID;
        if (nModel == 0)
        {
            this.m_goNew.SetActive(true);
        }
        else
        {
            this.m_goNew.SetActive(false);
        }
    }
}
