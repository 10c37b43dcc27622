/*
 * Shows up to three roles returned for ROLE_FRONT_ENEMY in slots Role1 to Role3 and keeps their
 * life bars and death state current. Nothing is shown until UpdateUI has been called once. After
 * that, the slots are rebuilt on each UpdateUI and whenever the object is enabled. Life and death
 * events go to every attached item, and each item acts only on its own role ID.
 */
using UnityEngine;

public class FightHudMainPanelSubRoleOtherPlayer : MonoBehaviour
{
    /// <summary>
    /// Stays false until UpdateUI runs, so OnEnable cannot fill slots before the first explicit
    /// update.
    /// </summary>
    bool                                        m_bInit;
    FightHudMainPanelSubRoleOtherPlayerRoleItem[] m_arrayRoleItems = new FightHudMainPanelSubRoleOtherPlayerRoleItem[3];

	void Awake()
    {
        CreateUI();

        EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_DATA_LIFE_CHANGE, OnFighDataLifeChange);
        EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_FIGHT_DATA_ROLE_DIE, OnFighDataRoleDie);
	}

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_DATA_LIFE_CHANGE, OnFighDataLifeChange);
        EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_FIGHT_DATA_ROLE_DIE, OnFighDataRoleDie);
    }

    /// <summary>
    /// Each slot starts hidden; UpdateDisplay shows only the ones it fills.
    /// </summary>
    void CreateUI()
    {
        for (int i = 0; i < m_arrayRoleItems.Length; ++i)
        {
            string strObjectName = string.Format("Role{0}", i + 1);
            Utils.AttachComponentByPath(ref m_arrayRoleItems[i], transform, strObjectName, false, true);
            Utils.SetActiveSafety(m_arrayRoleItems[i], false);
        }
    }

    void OnEnable()
    {
        UpdateDisplay();
    }

    public void UpdateUI()
    {
        m_bInit = true;
        UpdateDisplay();
    }

	object OnFighDataLifeChange(params object[] objs)
	{
		// As in the control-role panel, the life-change role ID is read from index 1 and the death
		// role ID from index 0.
		long nRoleID = EventDispatcher.GetParamValue<long>(1, objs);
		if (nRoleID == 0)
			return null;

        for (int i = 0; i < m_arrayRoleItems.Length; ++i)
        {
            if (m_arrayRoleItems[i] == null)
                continue;

            m_arrayRoleItems[i].UpdateLife(nRoleID);
        }

		return null;
	}

	object OnFighDataRoleDie(params object[] objs)
	{
		long nRoleID = EventDispatcher.GetParamValue<long>(0, objs);
		if (nRoleID == 0)
			return null;

        for (int i = 0; i < m_arrayRoleItems.Length; ++i)
        {
            if (m_arrayRoleItems[i] == null)
                continue;

            m_arrayRoleItems[i].RoleDie(nRoleID);
        }

		return null;
	}

    /// <summary>
    /// Fills slots in order with roles that are non-null and have life other than 0. For example,
    /// four roles with the second at 0 life fill slots 1 to 3 with roles 1, 3 and 4. Any further
    /// roles are skipped, every unfilled slot is hidden, and nothing happens while the object is
    /// inactive in the hierarchy.
    /// </summary>
    void UpdateDisplay()
    {
        if (!m_bInit || !gameObject.activeInHierarchy)
            return;

        int nDuplicateType = CData.fight.GetDuplicateType();
        int nCount = 0;
        var roles = CFightStage.singleton.GetAllRoles(CFightRole.ROLE_FRONT_ENEMY, false);
        for (int i = 0; i < roles.Count; ++i)
        {
            CFightRole role = roles[i];
            if (role == null || role.life == 0 || nCount >= m_arrayRoleItems.Length)
                continue;

            Utils.SetActiveSafety(m_arrayRoleItems[nCount], true);
            m_arrayRoleItems[nCount].UpdateUI(roles[i], nDuplicateType);
            ++nCount;
        }

		for (int i = nCount; i < m_arrayRoleItems.Length; ++i)
		{
            Utils.SetActiveSafety(m_arrayRoleItems[i], false);
		}
    }
}
