/*
 * Shows one monster's portrait, name and level in a fight result entry. The child widgets are
 * looked up once, in Awake or in the first SetData call, whichever runs first, so SetData also
 * works if it is called before Awake.
 */
using UnityEngine;

/// <summary>
/// 怪物头像
/// </summary>
public class FightResultPanelSubNMRQRoleIcon : MonoBehaviour
{
    /// <summary>
    /// 怪物头像
    /// </summary>
    UIRoleIconObject m_roleIcon;

    /// <summary>
    /// 怪物的名字
    /// </summary>
    UILabel m_labelRoleName;

    /// <summary>
    /// 怪物的等级
    /// </summary>
    UILabel m_labelRoleLevel;

    /// <summary>
    /// Guards CreateUI so that the child lookups run at most once.
    /// </summary>
    bool m_bCreateUI=false;

    private void Awake()
    {
        if (m_bCreateUI == false)
        {
            CreateUI();
        }
    }

    private void CreateUI()
    {
        m_bCreateUI = true;

        Utils.AttachComponentByPath<UIRoleIconObject>(ref m_roleIcon, transform, "UIRoleIconObject");
        Utils.AttachComponentByPath<UILabel>(ref m_labelRoleName, transform, "roleName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelRoleLevel, transform, "roleLevel");
    }

    public void SetData(int nMonsterTypeID, string strMonsterName, int nMonsterLevel)
    {
        if (m_bCreateUI == false)
        {
            CreateUI();
        }

        if( m_roleIcon != null)
        {
            m_roleIcon.monsterType = nMonsterTypeID;
        }

        if (m_labelRoleName != null)
        {
            m_labelRoleName.text = strMonsterName;
        }

        if (m_labelRoleLevel != null)
        {
            // The level text comes from the "comm_level_en" format string, with the level as its
            // only argument.
            m_labelRoleLevel.text = CConfig.CString.FormatStr("comm_level_en", new object[] { nMonsterLevel });
        }
    }
}
