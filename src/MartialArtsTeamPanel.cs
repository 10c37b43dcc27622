/*
 * Team-setup panel that keeps two sets of three teams, a defence set at role-list indices 0 to 8
 * and an attack set from 9 upward, plus a grid of selectable roles. It works directly on
 * CData.martialArts.m_curListRoleID, the same list object that MartialArtsTeamItem writes to when
 * a slot is cleared. When this panel's load event arrives, it shows a loading panel and builds the
 * teams and role grid. It counts one icon-complete event per role item and reveals itself once the
 * count matches. Later events and the two tab buttons redraw the teams, the role marks or both.
 */
using UnityEngine;
using System.Collections.Generic;

public class MartialArtsTeamPanel : MonoBehaviour {

    private UIScrollView          m_roleView;
    private MartialArtsRoleItem   m_roleItem;
    private Vector3               m_BasePos;
    /// <summary>
    /// Grid spacing: nX is the column step and nY the row step, with four roles per row.
    /// </summary>
    private int nY = 130;
    private int nX = 100;

    private ExButton              m_btnDefind;
    private GameObject            m_btnDefindSprite;
    private ExButton              m_btnAttack;
    private GameObject            m_btnAttackSprite;
    
    private MartialArtsTeamItem   m_team1;
    private MartialArtsTeamItem   m_team2;
    private MartialArtsTeamItem   m_team3;

    private List<MartialArtsRoleItem> m_lstRoleItem = new List<MartialArtsRoleItem>();
    private List<long> m_lstRoleID = new List<long>();
    /// <summary>
    /// Three teams of three: entries below this index belong to the defence set, and entries at or
    /// above it belong to the attack set.
    /// </summary>
    private const int MAX_ROLE_IN_TEMM_COUNT = 3*3;
    /// <summary>
    /// Counts "strLeagueTeamRoleIcon" events and is never reset.
    /// </summary>
    private int m_nLoadRoleIconCount = 0;

    // Use this for initialization
    private void Awake()
    {
        m_roleView = transform.FindChild("MainPanel/RolesList/ScrollView").GetComponent<UIScrollView>();
        m_roleItem = transform.FindChild("MainPanel/RolesList/ScrollView/RoleItem").GetComponent<MartialArtsRoleItem>();
        // The template's position anchors the grid; the template is hidden and serves only as the
        // source for clones.
        m_BasePos = m_roleItem.transform.localPosition;
        m_roleItem.gameObject.SetActive(false);

        m_btnDefind = transform.FindChild("MainPanel/btnDefind").GetComponent<ExButton>();
        m_btnDefind.onClick.Add(new EventDelegate(onBtnDefind));
        m_btnDefindSprite = m_btnDefind.transform.Find("select").gameObject;

        m_btnAttack = transform.FindChild("MainPanel/btnAttack").GetComponent<ExButton>();
        m_btnAttack.onClick.Add(new EventDelegate(onBtnAttack));
        m_btnAttackSprite = m_btnAttack.transform.Find("select").gameObject;

        m_team1 = transform.FindChild("MainPanel/Team1").GetComponent<MartialArtsTeamItem>();
        m_team2 = transform.FindChild("MainPanel/Team2").GetComponent<MartialArtsTeamItem>();
        m_team3 = transform.FindChild("MainPanel/Team3").GetComponent<MartialArtsTeamItem>();

        // This assigns the list reference, not a copy, so OnRoleSelect changes CData's list in
        // place.
        m_lstRoleID = CData.martialArts.m_curListRoleID;

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("strMartialArtsRoleSelect", OnRoleSelect);
        EventDispatcher.GameWorld.Regist("strMartialArtsRoleList", OnUpdataRoleList);
        EventDispatcher.GameWorld.Regist("strLeagueInfoUpDate", OnUpdateInfo);
        EventDispatcher.GameWorld.Regist("strGetRoleForce", OnUpdateRoleForce);
        EventDispatcher.GameWorld.Regist("strLeagueTeamRoleIcon", OnRoleIconComplete);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("strMartialArtsRoleSelect", OnRoleSelect);
        EventDispatcher.GameWorld.UnRegist("strMartialArtsRoleList", OnUpdataRoleList);
        EventDispatcher.GameWorld.UnRegist("strLeagueInfoUpDate", OnUpdateInfo);
        EventDispatcher.GameWorld.UnRegist("strGetRoleForce", OnUpdateRoleForce);
        EventDispatcher.GameWorld.UnRegist("strLeagueTeamRoleIcon", OnRoleIconComplete);

        // Runs after every handler is unregistered, so no event reaches this panel during or after
        // the call.
        CData.martialArts.SetLeagueEstablish();
    }

    private object OnRoleIconComplete(params object[] objs)
    {
        m_nLoadRoleIconCount++;
        // Equality means the panel is shown only at the moment the count reaches the number of
        // items created so far.
        if(m_nLoadRoleIconCount == m_lstRoleItem.Count)
        {
            CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_MARTIALARTS_TEAM_PANEL);
            CUIManager.singleton.HidePanelLoadingPanel();
        }
        return null;
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nID = EventDispatcher.GetParamValue<int>(0, objs);
        // The load event is shared by all panels; the IDs of other panels are ignored.
        if (nID != CUIIDDefine.UI_MARTIALARTS_TEAM_PANEL)
            return null;

        CUIManager.singleton.ShowPanelLoadingPanel();
        ShowTeam();
        ShowRoleList();
        return null;
    }

    private object OnRoleSelect(params object[] objs)
    {
        long nCurRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        // A selected role fills the first empty slot of the current set. For example, defence
        // entries [5, 0, 7, …] put it at index 1. If the set is full, nothing changes.
        if(CData.martialArts.m_nCurTeamType == 0)
        {
            for (int i = 0; i < MAX_ROLE_IN_TEMM_COUNT; ++i)
            {
                if (m_lstRoleID[i] == 0)
                {
                    m_lstRoleID[i] = nCurRoleID;
                    break;
                }
            }
        }
        else
        {
            // The attack set runs from index 9 to the end of the list.
            for (int i = MAX_ROLE_IN_TEMM_COUNT; i < m_lstRoleID.Count; ++i)
            {
                if (m_lstRoleID[i] == 0)
                {
                    m_lstRoleID[i] = nCurRoleID;
                    break;
                }
            }
        }

        ShowTeam();
        return null;
    }

    private object OnUpdataRoleList(params object[] objs)
    {
        ShowRoleList();
        return null;
    }

    private object OnUpdateInfo(params object[] objs)
    {
        ShowTeam();
        ShowRoleList();
        return null;
    }

    private object OnUpdateRoleForce(params object[] objs)
    {
        // The teams are rebuilt from the shared list after CheckRoleInTeam has run.
        CData.martialArts.CheckRoleInTeam();
        ShowTeam();
        return null;
    }

    private void onBtnDefind()
    {
        // The team type is set before the redraw, because both ShowTeam and ShowRoleList read it.
        CData.martialArts.m_nCurTeamType = 0;
        ShowTeam();
        ShowRoleList();       
        m_btnDefindSprite.SetActive(true);
        m_btnAttackSprite.SetActive(false);

    }

    private void onBtnAttack()
    {
        CData.martialArts.m_nCurTeamType = 1;
        ShowTeam();
        ShowRoleList();
        m_btnDefindSprite.SetActive(false);
        m_btnAttackSprite.SetActive(true);
    }

    private void ShowRoleList()
    {
        List<CRoleUnitData> lstRole = CData.martialArts.GetRolesData();
        int nItem = 0;
        for (int i = 0; i < lstRole.Count; ++i)
        {
            if (lstRole[i] == null)
                continue;
            // A role item is created once, when the count of non-null roles first reaches that
            // item index; later calls only update its selection mark. Null roles get no item.
            if (nItem >= m_lstRoleItem.Count)
            {
                MartialArtsRoleItem item = NGUITools.AddChild(m_roleView.gameObject, m_roleItem.gameObject).GetComponent<MartialArtsRoleItem>();
                item.gameObject.SetActive(true);
                item.SetIcon(lstRole[i]);
                item.SetSelect(CData.martialArts.IsInCurTeam(lstRole[i].nID));
                // Position comes from i, not nItem, so a null role leaves an empty cell. For i =
                // 5, the column is 1 and the row is 1, giving x = base.x + 100 and y = base.y −
                // 130, with z 0.
                item.transform.localPosition = new Vector3(m_BasePos.x + i % 4 * nX, m_BasePos.y - (i / 4) * nY);
                m_lstRoleItem.Add(item);
            }
            else
            {
                m_lstRoleItem[nItem].SetSelect(CData.martialArts.IsInCurTeam(lstRole[i].nID));
            }
            ++nItem;
        }
    }

    private void ShowTeam()
    {
        // Needs at least 18 list entries. Team indices 0 to 2 or 3 to 5 are passed so that each
        // item's index * 3 points back to the entries it shows.
        if(CData.martialArts.m_nCurTeamType == 0)
        {
            m_team1.SetTeamData(0, m_lstRoleID[0], m_lstRoleID[1], m_lstRoleID[2]);
            m_team2.SetTeamData(1, m_lstRoleID[3], m_lstRoleID[4], m_lstRoleID[5]);
            m_team3.SetTeamData(2, m_lstRoleID[6], m_lstRoleID[7], m_lstRoleID[8]);

            m_btnDefindSprite.SetActive(true);
            m_btnAttackSprite.SetActive(false);
        }
        else
        {
            m_team1.SetTeamData(3, m_lstRoleID[9], m_lstRoleID[10], m_lstRoleID[11]);
            m_team2.SetTeamData(4, m_lstRoleID[12], m_lstRoleID[13], m_lstRoleID[14]);
            m_team3.SetTeamData(5, m_lstRoleID[15], m_lstRoleID[16], m_lstRoleID[17]);

            m_btnDefindSprite.SetActive(false);
            m_btnAttackSprite.SetActive(true);
        }
    }
}
