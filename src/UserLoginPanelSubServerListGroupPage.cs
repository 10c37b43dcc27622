/*
 * Builds the server-group tabs from CSDKInterface's group map using a pool of tab items, and
 * controls which tab looks selected. UpdateList rebuilds every tab and ends with none selected.
 * UpdateSelectItem highlights the tab whose group index matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserLoginPanelSubServerListGroupPage : MonoBehaviour {
    protected GameObject m_goGroupItem;
    protected UITable m_table;
    protected List<UserLoginPanelSubServerListGroupItem> m_lstServerGroups = new List<UserLoginPanelSubServerListGroupItem>();
    private Dictionary<int, List<int>> m_lstGroupData = new Dictionary<int, List<int>>();
    private int nNowIndex = 0;

    private bool m_bCreateUI = true;

    protected void CreateUI() {
        Utils.AttachGameObjectByPath(ref m_goGroupItem, transform, "Scroll View/Table/GroupItem");
        Utils.AttachComponentByPath<UITable>(ref m_table, transform, "Scroll View/Table");
        Utils.SetActiveSafety(m_goGroupItem, false);

        m_bCreateUI = false;
    }

    private void Awake() {
        if (m_bCreateUI)
            CreateUI();
    }

    public void UpdateList() {
        if (m_bCreateUI)
            CreateUI();

        ResetList();

        m_lstGroupData.Clear();
        // The field is replaced by the SDK's map, and the tabs follow its enumeration order.
        m_lstGroupData = CSDKInterface.singleton.GetServerGroupList();

        foreach(KeyValuePair<int, List<int>> pair in m_lstGroupData) {
            UserLoginPanelSubServerListGroupItem cell = GetCell();
            cell.SetData(pair.Key, pair.Value);
        }

        // Passing -1 deselects every tab unless some group key is -1.
        UpdateSelectItem(-1);
        m_table.repositionNow = true;
    }

    public void UpdateSelectItem(int nGroupIndex) {
        for (int i = 0; i < m_lstServerGroups.Count; ++i) {
            // Walks the whole pool, hidden tabs included.
            m_lstServerGroups[i].isSelect = m_lstServerGroups[i].groupIndex == nGroupIndex;
        }
    }

    private void ResetList() {
        nNowIndex = 0;
        for (int i = 0; i < m_lstServerGroups.Count; ++i) {
            m_lstServerGroups[i].gameObject.SetActive(false);
        }
    }

    private UserLoginPanelSubServerListGroupItem GetCell() {
        UserLoginPanelSubServerListGroupItem cell = null;
        // Reuses the cell at the cursor or clones the template, as in the other pooled lists;
        // ResetList rewinds the cursor.
        if (m_lstServerGroups.Count > nNowIndex) {
            cell = m_lstServerGroups[nNowIndex];
        }
        else {
            cell = NGUITools.AddChild(m_table.gameObject, m_goGroupItem).GetComponent<UserLoginPanelSubServerListGroupItem>();
            m_lstServerGroups.Add(cell);
        }
        cell.gameObject.SetActive(true);
        nNowIndex++;
        return cell;
    }
}
