/*
 * Help popup for one title privilege. When "LoadUIComplete" arrives for this panel's ID,
 * UpdateDisplay looks up the privilege chosen by CGlobalData.nowShowHelpPrivilegeID. It shows its
 * name and description plus two condition lines: the required peerage and the upgrade requirement
 * text. Clicking the mask destroys the panel.
 */
using UnityEngine;

public class PrivilegeDescPanel : MonoBehaviour {
    GameObject m_goMask;
    UILabel m_labelPrivilegeName;
    UILabel m_labelPrivilegeDesc;
    UILabel m_labelContidionDesc1;
    UILabel m_labelContidionDesc2;

	#region MonoBehavior
    void Awake()
    {
        Utils.AttachGameObjectByPath(ref m_goMask, transform, "sprMask");
        Utils.UIOnClick(m_goMask, OnClickMaskEvent);
        Utils.AttachComponentByPath<UILabel>(ref m_labelPrivilegeName, transform, "MainPanel/txtPrivilegeName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelPrivilegeDesc, transform, "MainPanel/txtPrivilegeDesc");
        Utils.AttachComponentByPath<UILabel>(ref m_labelContidionDesc1, transform, "MainPanel/txtContionDesc1");
        Utils.AttachComponentByPath<UILabel>(ref m_labelContidionDesc2, transform, "MainPanel/txtContionDesc2");

        // Only the name and description are cleared here; the two condition labels keep their
        // prefab text until UpdateDisplay sets them.
        m_labelPrivilegeName.text = string.Empty;
        m_labelPrivilegeDesc.text = string.Empty;

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }
	#endregion

	#region event handler
    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIPanelID == CUIIDDefine.UI_PRIVILEGE_DESC_PANEL)
        {
            UpdateDisplay();
        }
        return null;
    }
	#endregion

	#region private method
	/// <summary>
	/// 处理显示
	/// </summary>
	void UpdateDisplay()
    {
        CTitleRightExtentionUnitConfig pConfig = CConfig.TitleRight.GetConfigByID(CGlobalData.nowShowHelpPrivilegeID);
        if (pConfig != null)
        {
            m_labelPrivilegeName.text = pConfig.strName;
            m_labelPrivilegeDesc.text = pConfig.strDesc;
            // The required peerage name is placed into the condition template, and the result is
            // passed to Utils.FormatString with an NGUI colour tag.
            string dstConfig = CConfig.PeerageType.GetPeerageNameByID(pConfig.nUpgradeTitleID, true);
            string transResult = CConfig.CString.FormatStr("title_privilage_condition_title", dstConfig);
            m_labelContidionDesc1.text = Utils.FormatString("[5fd1ff]", transResult);
            
            CPeerageUpgradeConditionUnitConfig peerageKeyConfig = CConfig.PeerageUpgradeCondition.GetConfigByID(pConfig.nUpgradeReqTypeID);
            // The second condition line is set only when the upgrade requirement config exists; it
            // is built from that config's type, amount and condition.
            if (peerageKeyConfig != null)
            {
                string strResult = CConfig.PeerageUpgradeCondition.GetConditionString(peerageKeyConfig.nType, peerageKeyConfig.nAmount, peerageKeyConfig.nCondition);
                m_labelContidionDesc2.text = strResult;
            }
        }

    }
	#endregion

	#region click event
    void OnClickMaskEvent(GameObject go)
    {
        CUIManager.singleton.DestroyUI(gameObject);
    }
	#endregion
}
