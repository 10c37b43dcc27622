/*
 * Shows one team of three role slots, each slot backed by a role ID where 0 means empty. The
 * team's contents arrive through SetTeamData or the "strLeagueRoleJoinTema" event, and both go
 * through ShowRole. ShowRole redraws the icons, gives each drag component its global slot index,
 * totals the team's force and switches between the join and remove buttons. Clicking a filled slot
 * empties it, writes 0 into CData.martialArts.m_curListRoleID at that slot's index and dispatches
 * "strMartialArtsRoleList".
 */
using UnityEngine;

public class MartialArtsTeamItem : MonoBehaviour {
    private UIRoleIconObject m_roleIcon1;
    private UIRoleIconObject m_roleIcon2;
    private UIRoleIconObject m_roleIcon3;

    private MartialArtsRoleDrag m_roleDrag1;
    private MartialArtsRoleDrag m_roleDrag2;
    private MartialArtsRoleDrag m_roleDrag3;

    private UILabel m_labelFight;
    private ExButton m_btnRemove;
    private ExButton m_btnJoin;

    /// <summary>
    /// Role IDs of the three slots; 0 marks an empty slot, both for display and for the join/remove
    /// button choice.
    /// </summary>
    private long m_lRoleID1 = 0;
    private long m_lRoleID2 = 0;
    private long m_lRoleID3 = 0;

    /// <summary>
    /// Team index, from which the global slot index is derived as m_nIndex * 3 + slot; team 4, for
    /// example, owns list entries 12, 13 and 14.
    /// </summary>
    private int m_nIndex = 0;

    // Use this for initialization
    private void Awake()
    {
        // Each child role1, role2 and role3 must carry a UIRoleIconObject, a MartialArtsRoleDrag
        // and an ExButton, because all three are fetched from the same child.
        m_roleIcon1 = transform.FindChild("role1").GetComponent<UIRoleIconObject>();
        m_roleIcon2 = transform.FindChild("role2").GetComponent<UIRoleIconObject>();
        m_roleIcon3 = transform.FindChild("role3").GetComponent<UIRoleIconObject>();

        m_roleDrag1 = transform.FindChild("role1").GetComponent<MartialArtsRoleDrag>();
        m_roleDrag2 = transform.FindChild("role2").GetComponent<MartialArtsRoleDrag>();
        m_roleDrag3 = transform.FindChild("role3").GetComponent<MartialArtsRoleDrag>();

        m_labelFight = transform.FindChild("txtFight").GetComponent<UILabel>();
        m_btnRemove = transform.FindChild("btnRemove").GetComponent<ExButton>();
        m_btnRemove.onClick.Add(new EventDelegate(OnBtnRemove));

        m_btnJoin = transform.FindChild("btnJoin").GetComponent<ExButton>();
        m_btnJoin.onClick.Add(new EventDelegate(OnBtnJoin));
        // Starts hidden; ShowRole later decides which of the join and remove buttons is visible.
        m_btnJoin.gameObject.SetActive(false);

        ExButton btnRole1 = transform.FindChild("role1").GetComponent<ExButton>();
        btnRole1.onClick.Add(new EventDelegate(OnRole1));
        ExButton btnRole2 = transform.FindChild("role2").GetComponent<ExButton>();
        btnRole2.onClick.Add(new EventDelegate(OnRole2));
        ExButton btnRole3 = transform.FindChild("role3").GetComponent<ExButton>();
        btnRole3.onClick.Add(new EventDelegate(OnRole3));

        // Registered here and removed in OnDestroy, so the dispatcher keeps no handler for a
        // destroyed item.
        EventDispatcher.GameWorld.Regist("strLeagueRoleJoinTema", OnRolesJoinTeam);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strLeagueRoleJoinTema", OnRolesJoinTeam);
    }

    private object OnRolesJoinTeam(params object[] objs)
    {
        // Parameter 0 is the team index and parameters 1 to 3 are the slot role IDs; items with a
        // different index ignore the event.
        int nIndex = EventDispatcher.GetParamValue<int>(0, objs);
        if(m_nIndex == nIndex)
        {
            m_lRoleID1 = EventDispatcher.GetParamValue<long>(1, objs);
            m_lRoleID2 = EventDispatcher.GetParamValue<long>(2, objs);
            m_lRoleID3 = EventDispatcher.GetParamValue<long>(3, objs);

            ShowRole();
        }
        return null;
    }

    public void SetTeamData(int nIndex, long lID_1 = 0, long lID_2 = 0, long lID_3 = 0)
    {
        m_nIndex = nIndex;
        m_lRoleID1 = lID_1;
        m_lRoleID2 = lID_2;
        m_lRoleID3 = lID_3;

        ShowRole();
    }

    private void ShowRole()
    {
        m_roleIcon1.roleID = m_lRoleID1;
        m_roleIcon2.roleID = m_lRoleID2;
        m_roleIcon3.roleID = m_lRoleID3;

        // The drag component gets the global slot index, matching the entries that OnRole1 to
        // OnRole3 clear.
        m_roleDrag1.setRole(m_lRoleID1, m_nIndex * 3);
        m_roleDrag2.setRole(m_lRoleID2, m_nIndex * 3 + 1);
        m_roleDrag3.setRole(m_lRoleID3, m_nIndex * 3 + 2);

        // A slot adds to the force only when both its role and the role's type config are found;
        // otherwise it adds 0. The first argument of the bonus call is the slot position 0, 1 or
        // 2.
        int nForce = 0;
        CRoleUnitData data = CData.role.GetRoleByID(m_lRoleID1);
        if(data != null)
        {
            CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(data.nTypeID);
            if(config != null)
            {
                nForce += data.roleForce + CData.role.GetSinglePhalanxForceBouns(0, config.nAttackType);
            }
        }
        CRoleUnitData data1 = CData.role.GetRoleByID(m_lRoleID2);
        if (data1 != null)
        {
            CRoleTypeUnitConfig config1 = CConfig.RoleType.GetRoleTypeByID(data1.nTypeID);
            if (config1 != null)
            {
                nForce += data1.roleForce + CData.role.GetSinglePhalanxForceBouns(1, config1.nAttackType);
            }
        }
        CRoleUnitData data2 = CData.role.GetRoleByID(m_lRoleID3);
        if (data2 != null)
        {
            CRoleTypeUnitConfig config2 = CConfig.RoleType.GetRoleTypeByID(data2.nTypeID);
            if (config2 != null)
            {
                nForce += data2.roleForce + CData.role.GetSinglePhalanxForceBouns(2, config2.nAttackType);
            }
        }
        m_labelFight.text = nForce.ToString();

        // An empty team offers only Join, and a team with any role offers only Remove.
        if (m_lRoleID1 == 0 && m_lRoleID2 == 0 && m_lRoleID3 == 0)
        {
            m_btnJoin.gameObject.SetActive(true);
            m_btnRemove.gameObject.SetActive(false);
        }
        else
        {
            m_btnJoin.gameObject.SetActive(false);
            m_btnRemove.gameObject.SetActive(true);
        }
    }

    private void OnBtnRemove()
    {
        // Each call refreshes and dispatches separately and skips empty slots, so a full team
        // triggers three ShowRole passes and three "strMartialArtsRoleList" events.
        OnRole1();
        OnRole2();
        OnRole3();
    }

    private void OnBtnJoin()
    {
        CData.martialArts.SelectRoleIntoTeam(m_nIndex);
    }

    public void OnRole1()
    {
        // Clears the local ID, the icon and the shared list entry before ShowRole runs. The
        // dispatch afterwards lets the panel redraw the selection marks; for team 1 this writes
        // entry 3.
        if (m_lRoleID1 != 0)
        {
            m_lRoleID1 = 0;
            m_roleIcon1.roleID = 0;
            int nIndex = m_nIndex * 3;
            CData.martialArts.m_curListRoleID[nIndex] = 0;
            ShowRole();
            EventDispatcher.GameWorld.DispatchEvent("strMartialArtsRoleList");
        }

        
    }

    public void OnRole2()
    {
        if (m_lRoleID2 != 0)
        {
            m_lRoleID2 = 0;
            m_roleIcon2.roleID = 0;
            int nIndex = m_nIndex * 3 + 1;
            CData.martialArts.m_curListRoleID[nIndex] = 0;
            ShowRole();
            EventDispatcher.GameWorld.DispatchEvent("strMartialArtsRoleList");
        }
    }

    public void OnRole3()
    {
        if (m_lRoleID3 != 0)
        {
            m_lRoleID3 = 0;
            m_roleIcon3.roleID = 0;
            int nIndex = m_nIndex * 3 + 2;
            CData.martialArts.m_curListRoleID[nIndex] = 0;
            ShowRole();
            EventDispatcher.GameWorld.DispatchEvent("strMartialArtsRoleList");
        }
    }
}
