/*
 * Shows a role's face icon and grays the cell when the config is null or the player owns no role
 * of that type; clicking a grayed cell jumps to another panel for that role unless fate-view mode
 * is on.
 */
using UnityEngine;

public class RoleMarriageRoleCell : MonoBehaviour
{
	UIRoleIconObject sprRoleIcon;
	ExDragButton dragButton;
	CRoleTypeUnitConfig rConfig;

	void Awake()
	{
		sprRoleIcon = transform.FindChild("RoleFace").GetComponent<UIRoleIconObject>();
		dragButton = GetComponent<ExDragButton>();
		dragButton.onClick.Add(new EventDelegate(ShowRole));
	}

	/// <summary>
	/// 设置武将信息
	/// </summary>
	/// <param name="config">武将配置信息</param>
	/// <param name="nRoleRank">武将品级</param>
	public void SetData(CRoleTypeUnitConfig config, int nRoleRank)
	{
		rConfig = config;

		if (rConfig != null)
		{
			sprRoleIcon.gameObject.SetActive(true);
			sprRoleIcon.roleType = rConfig.nID;

			CRoleUnitData rData = CData.role.GetRoleByTypeID(rConfig.nID);

			if (rData == null)
			{
				if (dragButton != null)
				{
					dragButton.isGrayModel = true;
				}
			}
			else
			{
				if (dragButton != null)
				{
					dragButton.isGrayModel = false;
				}
			}
		}
		else
		{
			sprRoleIcon.gameObject.SetActive(false);
			
			if (dragButton != null)
				dragButton.isGrayModel = true;
		}

		// Passing Utils.INVALID_ID leaves the icon's previous rank unchanged.
		if (nRoleRank != Utils.INVALID_ID)
		{
			sprRoleIcon.roleRank = nRoleRank;
		}
	}

	void ShowRole()
	{
		// Clicks on an ungrayed cell, and any click in fate-view mode, do nothing.
		if (dragButton.isGrayModel && !CGlobalData.isViewFateModel)
		{
			if (rConfig != null)
			{
				Utils.JumpPanel(201, rConfig.nID);
			}
		}
	}
}
