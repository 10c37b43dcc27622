/*
 * Fills the login screen's server picker with two pooled lists: the player's own servers and the
 * recommended ones. UpdateUI gathers server records from CSDKInterface and places the
 * last-logged-in server first in the own list. It hands each list to an update method that hides
 * every pooled cell, reuses or clones cells in order, highlights the one matching the selected ID,
 * and asks its UITable to lay out again. CreateUI runs once, from Awake or the first UpdateUI,
 * whichever comes first, so UpdateUI can be called before Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserLoginPanelSubSelectServerPanelMyServerPage : MonoBehaviour {
    // My服务器List
    #region MyServer
    private GameObject m_goMyServerItem;
    private UITable m_tableMyServer;
    private List<UserLoginPanelSubSelectServerPanelServerItem> m_lstMyServerItems = new List<UserLoginPanelSubSelectServerPanelServerItem>();
    private int m_nMyServerIndex;
    #endregion
    
    // 推荐服务器List
    #region SuggestServer
    private GameObject m_goSuggestServerItem;
    private UITable m_tableSuggestServer;
    private List<UserLoginPanelSubSelectServerPanelServerItem> m_lstSuggestServerItems = new List<UserLoginPanelSubSelectServerPanelServerItem>();
    private int m_nSuggestServerIndex;
    #endregion

    /// <summary>
    /// Stays true until CreateUI has looked up the templates and tables.
    /// </summary>
    private bool m_bCreateUI = true;

    private void CreateUI() {
        // My区域
        Utils.AttachGameObjectByPath(ref m_goMyServerItem, transform, "MyScrollView/Table/ServerItem");
        Utils.AttachComponentByPath<UITable>(ref m_tableMyServer, transform, "MyScrollView/Table");
        // Templates are hidden so that only clones show in the table.
        Utils.SetActiveSafety(m_goMyServerItem, false);

        // 推荐区域
        Utils.AttachGameObjectByPath(ref m_goSuggestServerItem, transform, "SuggestScrollView/Table/ServerItem");
        Utils.AttachComponentByPath<UITable>(ref m_tableSuggestServer, transform, "SuggestScrollView/Table");
        Utils.SetActiveSafety(m_goSuggestServerItem, false);

        m_bCreateUI = false;
    }

    private void Awake() {
        if (m_bCreateUI)
            CreateUI();
    }

    public void UpdateUI(int nSelectServer) {
        if (m_bCreateUI)
            CreateUI();

        // 更新My区域
        List<ServerList> lstMyServer = new List<ServerList>();

        // 添加上一次登入的服务器
        int nLastServerID = Singleton<CLocalDataManager>.singleton.GetServerID();
        // The stored last server ID becomes the first own-server row, provided the SDK can still
        // resolve it.
        ServerList kLastServerInfo = CSDKInterface.singleton.GetServerByID(nLastServerID);
        if (kLastServerInfo != null)
            lstMyServer.Add(kLastServerInfo);

        // 除掉Last服务器的其余My服务器
        List<ServerList> lstSDKMyServer = CSDKInterface.singleton.GetMyServerList();
        if (lstSDKMyServer != null) {
            for (int i = 0; i < lstSDKMyServer.Count; ++i) {
                ServerList kMyServerItem = lstSDKMyServer[i];
                if (kMyServerItem == null)
                    continue;

                // 除LastServer
                if (kLastServerInfo != null && kLastServerInfo.nID == kMyServerItem.nID)
                    continue;

                lstMyServer.Add(kMyServerItem);
            }

            lstSDKMyServer.Clear();
        }

        UpdateMyServerList(lstMyServer, nSelectServer);
        lstMyServer.Clear();

        // 推荐区域
        List<ServerList> lstServers = CSDKInterface.singleton.GetRecommendServerList();
        // With no recommended list, the recommended table is not touched and keeps the cells it
        // showed before.
        if (lstServers != null) {
            UpdateSuggestServerList(lstServers, nSelectServer);
            lstServers.Clear();
        }
    }

    // MyServer
    private void ResetMyServerList() {
        // Rewinds the pool cursor so GetMyServerCell hands out cells from the start again.
        m_nMyServerIndex = 0;

        for (int i = 0; i < m_lstMyServerItems.Count; ++i) {
            if (m_lstMyServerItems[i] == null)
                continue;

            m_lstMyServerItems[i].gameObject.SetActive(false);
        }
    }

    private void UpdateMyServerList(List<ServerList> lstServerList, int nServerIDNow) {
        ResetMyServerList();

        for (int i = 0; i < lstServerList.Count; ++i) {
            ServerList kServerInfo = lstServerList[i];
            if (kServerInfo == null)
                continue;
            UserLoginPanelSubSelectServerPanelServerItem kCell = GetMyServerCell();
			kCell.SetData(kServerInfo.nID, kServerInfo.nState, kServerInfo.bNew, kServerInfo.strName);
            // Highlights the row whose ID equals the current selection; every other row gets the
            // plain background.
            kCell.SelectServer(kServerInfo.nID == nServerIDNow);
        }

        // Asks the UITable to reposition its visible children.
        m_tableMyServer.repositionNow = true;
    }

    private UserLoginPanelSubSelectServerPanelServerItem GetMyServerCell() {
        UserLoginPanelSubSelectServerPanelServerItem ret = null;

        // Reuses a pooled cell while the cursor is inside the pool, otherwise clones the template
        // under the table and adds it to the pool. For example, with 5 pooled cells and 3 servers,
        // cells 0 to 2 are reused and cells 3 and 4 stay hidden.
        if (m_lstMyServerItems.Count > m_nMyServerIndex) {
            ret = m_lstMyServerItems[m_nMyServerIndex];
        }
        else {
            GameObject kCellObj = NGUITools.AddChild(m_tableMyServer.gameObject, m_goMyServerItem);
            if (kCellObj != null) {
                ret = kCellObj.GetComponent<UserLoginPanelSubSelectServerPanelServerItem>();
                if (ret != null) {
                    m_lstMyServerItems.Add(ret);
                }
            }
        }

        if (ret != null) {
            ret.gameObject.SetActive(true);
            // The cursor advances only when a cell was obtained, so a failed clone leaves no gap
            // in the pool.
            m_nMyServerIndex++;	
        }

        return ret;
    }

    // 推荐
    private void UpdateSuggestServerList(List<ServerList> lstServerList, int nServerIDNow) {
        // Works like UpdateMyServerList, but on the recommended pool, cursor and table.
        ResetSuggestServerList();

        for (int i = 0; i < lstServerList.Count; ++i) {
            ServerList kServerInfo = lstServerList[i];
            if (kServerInfo == null)
                continue;
            UserLoginPanelSubSelectServerPanelServerItem kCell = GetSuggestServerCell();
			kCell.SetData(kServerInfo.nID, kServerInfo.nState, kServerInfo.bNew, kServerInfo.strName);
            kCell.SelectServer(kServerInfo.nID == nServerIDNow);
        }

        m_tableSuggestServer.repositionNow = true;
    }

    private void ResetSuggestServerList() {
        m_nSuggestServerIndex = 0;

        for (int i = 0; i < m_lstSuggestServerItems.Count; ++i) {
            if (m_lstSuggestServerItems[i] == null)
                continue;

            m_lstSuggestServerItems[i].gameObject.SetActive(false);
        }
    }

    private UserLoginPanelSubSelectServerPanelServerItem GetSuggestServerCell() {
        UserLoginPanelSubSelectServerPanelServerItem ret = null;

        // Same reuse-or-clone rule as GetMyServerCell, applied to the recommended pool.
        if (m_lstSuggestServerItems.Count > m_nSuggestServerIndex) {
            ret = m_lstSuggestServerItems[m_nSuggestServerIndex];
        }
        else {
            GameObject kCellObj = NGUITools.AddChild(m_tableSuggestServer.gameObject, m_goSuggestServerItem);
            if (kCellObj != null) {
                ret = kCellObj.GetComponent<UserLoginPanelSubSelectServerPanelServerItem>();
                if (ret != null) {
                    m_lstSuggestServerItems.Add(ret);
                }
            }
        }

        if (ret != null) {
            ret.gameObject.SetActive(true);
            m_nSuggestServerIndex++;
        }

        return ret;
    }
}
