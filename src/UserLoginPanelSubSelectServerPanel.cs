/*
 * Server selection popup with a group list and two pages, a suggested "my server" page and a
 * server list page, only one of which is shown at a time. UpdateUI stores the current server id,
 * refreshes the group list and opens the suggested page. A group choice arrives as
 * "str_server_select_group_change" and switches to the list page for that group, while the suggest
 * button switches back. The close button and the mask both hide the popup.
 */
using UnityEngine;

public class UserLoginPanelSubSelectServerPanel : MonoBehaviour {

    private UserLoginPanelSubSelectServerPanelMyServerPage m_myServerPage = null;
    private UserLoginPanelSubSelectServerPanelServerListPage m_serverListPage = null;
    private UserLoginPanelSubServerListGroupPage m_serverGroupListPage = null;

    /// <summary>
    /// Kept so that every later page switch passes the same server id to whichever page it opens.
    /// </summary>
    private int m_nServerID = 0;

    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("str_server_select_group_change", OnServerGroupChangeEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("str_server_select_group_change", OnServerGroupChangeEvent);
    }

    public void UpdateUI(int nServerID)
    {
        m_nServerID = nServerID;
        m_serverGroupListPage.UpdateList();
        // Reuses the suggest-button handler, which ignores its argument, to open the suggested
        // page.
        OnClickBtnSuggestClick(null);
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath<UserLoginPanelSubSelectServerPanelMyServerPage>(ref m_myServerPage, transform, "MyServerPage", false, true);
        Utils.SetActiveSafety(m_myServerPage, false);

        Utils.AttachComponentByPath<UserLoginPanelSubSelectServerPanelServerListPage>(ref m_serverListPage, transform, "ServerListPage", false, true);
        Utils.SetActiveSafety(m_serverListPage, false);

        Utils.AttachComponentByPath<UserLoginPanelSubServerListGroupPage>(ref m_serverGroupListPage, transform, "GroupList", false, true);

        Utils.UIOnClick(gameObject, "BtnSuggest", OnClickBtnSuggestClick, true);
        Utils.UIOnClick(gameObject, "BtnClose", OnClickCloseBtn, true);
        Utils.UIOnClick(gameObject, "Mask", OnClickCloseBtn, true);
    }

    private void OnClickCloseBtn(GameObject go)
    {
        gameObject.SetActive(false);
    }

    private void OnClickBtnSuggestClick(GameObject go)
    {
        Utils.SetActiveSafety(m_myServerPage, true);
        Utils.SetActiveSafety(m_serverListPage, false);
        // -1 is passed as the selected group while the suggested page is showing.
        m_serverGroupListPage.UpdateSelectItem(-1);
        m_myServerPage.UpdateUI(m_nServerID);
    }

    private object OnServerGroupChangeEvent(params object[] objs)
    {
        int nSelect = EventDispatcher.GetParamValue<int>(0, objs);
        Utils.SetActiveSafety(m_myServerPage, false);
        Utils.SetActiveSafety(m_serverListPage, true);
        // The group list is given the chosen index before the list page loads that group's
        // servers.
        m_serverGroupListPage.UpdateSelectItem(nSelect);
        m_serverListPage.UpdateUI(m_nServerID, nSelect);
        return null;
    }
}
