/*
 * Shows the servers of one group as a pooled list of rows. UpdateUI hides all pooled rows, asks
 * CSDKInterface for the group's server IDs and resolves each ID to a record. It then fills a
 * reused or newly cloned row per record, highlights the current server and lays out the table
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserLoginPanelSubSelectServerPanelServerListPage : MonoBehaviour {
    protected GameObject m_goServerItem;
    protected UITable m_table;
    protected List<UserLoginPanelSubSelectServerPanelServerItem> m_lstServerItems = new List<UserLoginPanelSubSelectServerPanelServerItem>();
    private int nNowIndex = 0;

    private bool m_bCreateUI = true;

    protected void CreateUI() {
        Utils.AttachGameObjectByPath(ref m_goServerItem, transform, "Scroll View/Table/ServerItem");
        Utils.AttachComponentByPath<UITable>(ref m_table, transform, "Scroll View/Table");
        Utils.SetActiveSafety(m_goServerItem, false);

        m_bCreateUI = false;
    }

    private void Awake() {
        if (m_bCreateUI)
            CreateUI();
    }

    public void UpdateUI(int nServerIDNow, int nGroupIndex) {
        if (m_bCreateUI)
            CreateUI();

        ResetList();

        List<int> listServerIDs = CSDKInterface.singleton.GetServerListByGroup(nGroupIndex);
        // A null group list leaves every row hidden and skips the table reposition.
        if (listServerIDs == null) return;

        for (int i = 0; i < listServerIDs.Count; ++i) {
            ServerList kServerInfo = CSDKInterface.singleton.GetServerByID(listServerIDs[i]);
            // IDs the SDK cannot resolve are skipped and use no row.
            if (kServerInfo != null)
            {
                UserLoginPanelSubSelectServerPanelServerItem kCell = GetCell();
                kCell.SetData(kServerInfo.nID, kServerInfo.nState, kServerInfo.bNew, kServerInfo.strName);
                kCell.SelectServer(kServerInfo.nID == nServerIDNow);
            }
        }

        m_table.repositionNow = true;
    }

    private void ResetList() {
        nNowIndex = 0;
        for (int i = 0; i < m_lstServerItems.Count; ++i) {
            m_lstServerItems[i].gameObject.SetActive(false);
        }
    }

    private UserLoginPanelSubSelectServerPanelServerItem GetCell() {
        UserLoginPanelSubSelectServerPanelServerItem cell = null;
        // Reuses the cell at the cursor if the pool has one, otherwise clones the template and
        // grows the pool; ResetList rewinds the cursor.
        if (m_lstServerItems.Count > nNowIndex) {
            cell = m_lstServerItems[nNowIndex];
        }
        else {
            cell = NGUITools.AddChild(m_table.gameObject, m_goServerItem).GetComponent<UserLoginPanelSubSelectServerPanelServerItem>();
            m_lstServerItems.Add(cell);
        }
        cell.gameObject.SetActive(true);
        nNowIndex++;
        return cell;
    }
}
