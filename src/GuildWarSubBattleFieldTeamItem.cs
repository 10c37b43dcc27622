/*
 * Shows one guard: user name, corps name tagged [a2ff00] for the player's own corps and [ff3131]
 * otherwise, up to three role icons and a battle flag label. Awake finds icons RoleIcon_1 to
 * RoleIcon_3 and hides them; SetData shows an icon only for a nonzero role type, passing life
 * times 0.001 as its HP (750 becomes 0.75), and shows the flag only when nStats is 1.
 */
using UnityEngine;

/// <summary>
/// used for attack and defend to show guard data
/// </summary>
public class GuildWarSubBattleFieldTeamItem : MonoBehaviour 
{
	private UILabel m_labelName;
	private UILabel m_labelGuild;
	private UILabel m_labelBattleFlag;
	private UIRoleIconObject[] m_arrRoles = new UIRoleIconObject[3];

	private void Awake()
	{
		Utils.AttachComponentByPath<UILabel>(ref m_labelName, this.transform, "LabelName", false, true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelGuild, this.transform, "LabelGuild", false, true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelBattleFlag, this.transform, "LabelBattleFlag", false, true);

		for (int i = 0; i < 3; i++)
		{
			string strPath = string.Format ("RoleIcon_{0}", i + 1);
			Utils.AttachComponentByPath<UIRoleIconObject>(ref m_arrRoles[i], this.transform, strPath, false, true);
			m_arrRoles[i].bActive = false;
		}
	}

	public void SetData(CGuildWarSubTowerGuardData data)
	{
		if (data == null)
		{
			return;
		}

		m_labelName.text = data.strUserName;
		m_labelGuild.text = (data.nCorpsID == CData.playerInfo.nCorpsID) ? Utils.FormatString("[a2ff00]", data.strCorpsName) : Utils.FormatString ("[ff3131]", data.strCorpsName);
		
		for (int i = 0; i < 3; i++)
		{
			if (data.arrRoleTypeID[i] == 0)
			{
				m_arrRoles[i].bActive = false;
			}
			else
			{
				m_arrRoles[i].bActive = true;
				m_arrRoles[i].roleType = data.arrRoleTypeID[i];
				m_arrRoles[i].roleRank = data.arrRoleRank[i];
				m_arrRoles[i].roleHp = data.arrRoleLife[i] * 0.001f;
			}
		}

		if (data.nStats == 1)
		{
			m_labelBattleFlag.alpha = 1f;
		}
		else
		{
			m_labelBattleFlag.alpha = 0f;
		}
	}
}
