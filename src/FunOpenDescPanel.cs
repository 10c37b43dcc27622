/*
 * Help popup describing one locked feature. When "LoadUIComplete" arrives for this panel's ID,
 * UpdateDisplay reads the feature config selected by CGlobalData.nowShowHelpFunOpenID. It fills
 * the name, description, optional reward text and a single unlock condition. Clicking the mask
 * destroys the panel.
 */
using UnityEngine;

public class FunOpenDescPanel : MonoBehaviour {
    GameObject m_goMask;
    UILabel m_labelFunName;
    UILabel m_labelFunDesc;
    UILabel m_labelFunAward;
    UILabel m_labelUnlockInfo;

	#region MonoBehavior
    void Awake()
    {
        Utils.AttachGameObjectByPath(ref m_goMask, transform, "sprMask");
        Utils.UIOnClick(m_goMask, OnClickMaskEvent);
        Utils.AttachComponentByPath<UILabel>(ref m_labelFunName, transform, "MainPanel/txtFunName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelFunDesc, transform, "MainPanel/txtFunDesc");
        Utils.AttachComponentByPath<UILabel>(ref m_labelFunAward, transform, "MainPanel/txtAwardInfo");
        Utils.AttachComponentByPath<UILabel>(ref m_labelUnlockInfo, transform, "MainPanel/txtUnlockCondition");

        // All labels start empty, so any label the config does not fill stays blank instead of
        // showing prefab text.
        m_labelFunName.text = string.Empty;
        m_labelFunDesc.text = string.Empty;
        m_labelFunAward.text = string.Empty;
        m_labelUnlockInfo.text = string.Empty;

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
        if (nUIPanelID == CUIIDDefine.UI_FUN_OPEN_DESC_PANEL)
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
        CFunOpenUnitConfig config = CConfig.FunOpen.GetFunOpenConfigUnit(CGlobalData.nowShowHelpFunOpenID);
        if (config != null)
        {
            m_labelFunName.text = config.strFunName;
            m_labelFunDesc.text = config.strDesc;
            // The reward line appears only when the secondary description has text; otherwise it
            // is cleared.
            if (config.strDesc2.Length > 0)
            {
                m_labelFunAward.text = CConfig.CString.FormatStr("fun_open_tips_award", config.strDesc2);
            }
            else
            {
                m_labelFunAward.text = string.Empty;
            }
            // Only the first non-zero unlock requirement is shown, checked in this order: player
            // level, peerage title, duplicate, corp level, then title privilege. If none is set,
            // the unlock label stays empty.
            if (config.nUnlockLevel != 0)
            {
                string strValue = CConfig.CString.FormatStr("str_open_func_lev", config.nUnlockLevel);
                m_labelUnlockInfo.text = CConfig.CString.FormatStr("fun_open_tips_unlock", strValue);
            }
            else if(config.nUnlockTitleLevel != 0)
            {
                CPeerageTypeUnitConfig peerageConfig = CConfig.PeerageType.GetPeerageUnitConfig(config.nUnlockTitleLevel);
                // If the peerage or duplicate lookup fails, the unlock label is left as it was,
                // which is empty from Awake.
                if (peerageConfig != null)
                {
                    string strValue = peerageConfig.GetPeerageName();
                    m_labelUnlockInfo.text = CConfig.CString.FormatStr("fun_open_tips_unlock", strValue);                        
                }
            }
            else if(config.nUnlockDuplicateID != 0)
            {
                CDuplicateTypeUnitConfig duplicateTypeConfig = CConfig.DuplicateType.GetDuplicateTypeByID(config.nUnlockDuplicateID);
                if (duplicateTypeConfig != null)
                {
                    // Only the last two digits of the chapter ID are shown; for example, 1203 %
                    // 100 gives 3, paired with the duplicate index.
                    int nChapterID = duplicateTypeConfig.ChapterID % 100;
                    int nDuplicateID = duplicateTypeConfig.nDuplicateIndex;
                    string strValue = CConfig.CString.FormatStr("str_open_func_duplicate", nChapterID, nDuplicateID);

                    m_labelUnlockInfo.text = CConfig.CString.FormatStr("fun_open_tips_unlock", strValue);
                }
            }
            else if (config.nUnlockCorpLevel > 0)
            {
                string strValue = CConfig.CString.FormatStr("str_open_func_corp", config.nUnlockCorpLevel);
                m_labelUnlockInfo.text = CConfig.CString.FormatStr("fun_open_tips_unlock", strValue);

            }
            else if (config.nUnlockTitleRight > 0)
            {
                string strValue = CConfig.CString.FormatStr("str_open_func_privilage", CConfig.TitleRight.GetPrivilageName(config.nUnlockTitleRight));
                m_labelUnlockInfo.text = CConfig.CString.FormatStr("fun_open_tips_unlock", strValue);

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
