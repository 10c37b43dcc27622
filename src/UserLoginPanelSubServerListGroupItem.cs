/*
 * One tab in the server-group list. SetData stores a group index and its server IDs and labels the
 * tab with the range of those IDs. A click dispatches str_server_select_group_change with the
 * index, and the isSelect setter switches between the highlighted and plain look.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserLoginPanelSubServerListGroupItem : MonoBehaviour {
    private ExTabButton m_tabButton;
    private int m_nGroupIndex;
    /// <summary>
    /// Holds the caller's list object itself, so later changes to that list show up here.
    /// </summary>
    private List<int> m_saveDataList = new List<int>();

    #region Sprite Name
    private string STR_SPRITE_NAME_CHOOSE_BG = "server_btn_select";
    private string STR_SPRITE_NAME_UNCHOOSE_BG = "server_btn";
    #endregion
    
    private void Awake() {
        CreateUI();
    }

    public void SetData(int nIndex, List<int> dataList) {
        m_nGroupIndex = nIndex;
        m_saveDataList = dataList;
        CreateUI();
        if (m_tabButton != null)
        {
            m_tabButton.label = GetGroupKey();
        }
    }

    public int groupIndex {
        get { return m_nGroupIndex; }
    }

    public List<int> serverList {
        get { return m_saveDataList; }
    }

    public bool isSelect {
        set { 
            if (m_tabButton != null) {
                if (value) {
                    // Selected shows the tab sprite with white text; unselected hides the sprite
                    // and uses the page font color.
                    m_tabButton.normalSprite.alpha = 1f;
					m_tabButton.txtLabel.color = Color.white;
                } else {
                    m_tabButton.normalSprite.alpha = 0f;
					m_tabButton.txtLabel.color = CommonDefine.COL_FONT_PAGE;
                }
            }
        }
    }

    private string GetGroupKey() {
        int nMinServer = 0, nMaxServer = 0;
        for (int i = 0; i < m_saveDataList.Count; ++i) {
            // Any review-server ID makes the whole group use the test-group title.
            if (ServerList.IsReviewServer(m_saveDataList[i])) {
                return CConfig.CString.GetStr("strLoginServerGroupTestTitle");
            }

            // 0 means not yet set; for example, IDs [12, 5, 9] give min 5 and max 12, and an empty
            // list gives 0 and 0.
            if (nMinServer == 0) {
                nMinServer = m_saveDataList[i];
            } else if (nMinServer > m_saveDataList[i]) {
                nMinServer = m_saveDataList[i];
            }

            if (nMaxServer == 0) {
                nMaxServer = m_saveDataList[i];
            } else if (nMaxServer < m_saveDataList[i]) {
                nMaxServer = m_saveDataList[i];
            }
        }

        return CConfig.CString.FormatStr("strLoginServerGroupTitle", nMinServer, nMaxServer);
    }

    private void CreateUI() {
        // The null check adds the click handler only once, whichever of Awake and SetData runs
        // first.
        if (m_tabButton == null) {
            m_tabButton = GetComponent<ExTabButton>();
            if (m_tabButton != null) {
                m_tabButton.onClick.Add(new EventDelegate(OnClickEvent));
                // New tabs start unselected.
                isSelect = false;
            }
        }
    }

    private void OnClickEvent() {
        EventDispatcher.GameWorld.DispatchEvent(EventID.str_server_select_group_change, m_nGroupIndex);
    }
}
