/*
 * Shows one privilege's icon and name from the TitleRight config, and opens the privilege
 * description panel when the icon is clicked. SetData stores the ID and redraws, and an ID that
 * has no config clears both the icon and the name. The widgets are bound lazily, in Awake or on
 * the first update, whichever comes first.
 */
using UnityEngine;

/// <summary>
/// 称号特权.
/// </summary>
public class TitlePrivalegeImage : MonoBehaviour 
{
    UITexture m_imgPrivilegeIcon;
    UILabel m_labelPrivilegeName;
    ExButton m_btnTips;

    bool m_bCreateUI = false;
    /// <summary>
    /// Stays 0 until SetData is called, and ClearDisplay puts it back to 0.
    /// </summary>
    int m_savePrivilegeID = 0;

    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    public void SetData(int nPrivilegeID)
    {
        m_savePrivilegeID = nPrivilegeID;
        UpdateDisplay();
    }

    /// <summary>
    /// ID 0 is expected to have no config, so the icon and name are cleared.
    /// </summary>
    public void ClearDisplay()
    {
        m_savePrivilegeID = 0;
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        // Binds the widgets here as well, so a SetData call that comes before Awake still finds
        // them.
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        CTitleRightExtentionUnitConfig cfg = CConfig.TitleRight.GetConfigByID(m_savePrivilegeID);
        if (cfg != null)
        {
            CResManager.singleton.LoadSpecialPrivilegeTypeUIRes(m_imgPrivilegeIcon, cfg.nIcon);
            m_labelPrivilegeName.text = cfg.strName;
        }
        else
        {
            m_imgPrivilegeIcon.mainTexture = null;
            m_labelPrivilegeName.text = string.Empty;
        }
    }

    void CreateUI()
    {
        m_bCreateUI = true;
        Utils.AttachComponentByPath(ref m_imgPrivilegeIcon, transform);

        Utils.AttachComponentByPath(ref m_labelPrivilegeName, transform, "txtLabel");
        m_imgPrivilegeIcon.mainTexture = null;
        m_labelPrivilegeName.text = string.Empty;

        // Reuses an ExButton already on the icon, or adds one, so the icon object is a button
        // before the click handler is attached.
        m_btnTips = m_imgPrivilegeIcon.GetComponent<ExButton>();
        if (m_btnTips == null)
        {
            m_btnTips = m_imgPrivilegeIcon.gameObject.AddComponent<ExButton>();
        }
        Utils.UIOnClick(m_imgPrivilegeIcon.gameObject, OnClickFunDescEvent);
    }

    void OnClickFunDescEvent(GameObject go)
    {
        CTitleRightExtentionUnitConfig cfg = CConfig.TitleRight.GetConfigByID(m_savePrivilegeID);
        // A click on an ID that has no config, including the 0 left by ClearDisplay, does nothing.
        if (cfg != null)
        {
            CUIPanelContral.ShowPrivilegeDescPanel(m_savePrivilegeID);
        }
    }
}
