/*
 * Shows one role icon in a result slot, greyed out and marked with the lose sprite when SetData
 * flags the role as lost.
 */
using UnityEngine;

public class FightResultPanelSubArenaRole : MonoBehaviour
{
	private int m_nRoleType;

	private int m_nRoleLevel;

	private int m_nRoleRank;

	private bool m_bLose;

	private bool m_bInit;

	private UIRoleIconObject m_roleIcon;

	private GameObject m_goLose;

	private void Awake()
	{
		CreateUI();
	}

	private void OnEnable()
	{
		UpdateUI();
	}

	private void CreateUI()
	{
		Utils.AttachComponentByPath(ref m_roleIcon, base.transform, "UIRoleIconObject");
		Utils.AttachGameObjectByPath(ref m_goLose, base.transform, "SpriteLose");
		Utils.SetActiveSafety(m_goLose, false);
	}

	private void UpdateUI()
	{
		// While the slot is inactive, SetData only stores the values. OnEnable applies them once
		// the slot is shown, after Awake has bound the icon.
		if (m_bInit && base.gameObject.activeSelf)
		{
			m_roleIcon.roleLevel = m_nRoleLevel;
			m_roleIcon.roleType = m_nRoleType;
			m_roleIcon.roleRank = m_nRoleRank;
			Utils.SetActiveSafety(m_goLose, m_bLose);
			m_roleIcon.bGrayModel = m_bLose;
		}
	}

	public void SetData(int nRoleType, int nRoleLevel, int nRank, bool bLose)
	{
		m_nRoleType = nRoleType;
		m_nRoleLevel = nRoleLevel;
		m_nRoleRank = nRank;
		m_bLose = bLose;
		m_bInit = true;
		UpdateUI();
	}
}
