/*
 * Shows a role's icon, name and biography text in a tips panel, and closes itself when the
 * background mask or the close button is clicked. Child widgets are found by path and cached once,
 * with their labels cleared. Start then fills them from the role type held in
 * CGlobalData.nowDisplayAbstractType.
 */
using UnityEngine;

public class RoleBiographyPanel : MonoBehaviour
{
    GameObject m_sprMask;
    GameObject m_subPanel;
    UIRoleIconObject m_roleIcon;
    UILabel m_labelRoleName;
    UILabel m_labelRoleDesc;
    ExButton m_btnClose;

    void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// Each lookup runs only while its field is still null, so the second call from Start neither
    /// repeats lookups nor adds the click handlers a second time.
    /// </summary>
    void CreateUI()
    {
        if (m_sprMask == null)
        {
            m_sprMask = transform.FindChild("bgMask").gameObject;
            UIEventListener.Get(m_sprMask).onClick = onMaskClickEvent;
        }

        if (m_subPanel == null)
        {
            m_subPanel = transform.FindChild("TipsPanel").gameObject;
        }

        if (m_roleIcon == null)
        {
            m_roleIcon = transform.FindChild("TipsPanel/UIRoleIconObject").GetComponent<UIRoleIconObject>();
        }

        if (m_labelRoleName == null)
        {
            m_labelRoleName = transform.FindChild("TipsPanel/txtRoleName").GetComponent<UILabel>();
            m_labelRoleName.text = string.Empty;
        }

        if (m_labelRoleDesc == null)
        {
            m_labelRoleDesc = transform.FindChild("TipsPanel/Scroll View/txtRoleDesc").GetComponent<UILabel>();
            m_labelRoleDesc.text = string.Empty;
        }
        
        if (m_btnClose == null)
        {
            m_btnClose = transform.FindChild("TipsPanel/btnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClick));
        }
    }

    void Start()
    {
        CreateUI();

        InitRoleData();
    }

    /// <summary>
    /// Clicking the background mask closes the panel in the same way as the close button.
    /// </summary>
    void onMaskClickEvent(GameObject go)
    {
        OnBtnCloseClick();
    }

    void OnBtnCloseClick()
    {
        CUIManager.singleton.DestroyUI(gameObject, false);
    }

    void InitRoleData()
    {
        // If no role type config matches, the name and description stay empty as cleared in
        // CreateUI. A missing biography leaves only the description empty.
        CRoleTypeUnitConfig roleTypeConfig = CConfig.RoleType.GetRoleTypeByID(CGlobalData.nowDisplayAbstractType);
        if (roleTypeConfig != null)
        {
            m_roleIcon.roleType = roleTypeConfig.nID;
            m_labelRoleName.text = roleTypeConfig.strName;

            CRoleBiographyUnitConfig roleBiographyConfig = CConfig.RoleBiography.GetUnitConfigByRoleType(roleTypeConfig.RoleType);
            if (roleBiographyConfig != null)
            {
                m_labelRoleDesc.text = roleBiographyConfig.strRoleDesc;
            }
        }
    }
}
