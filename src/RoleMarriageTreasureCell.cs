/*
 * Shows one treasure in a cell: its icon, name and drag tips, plus an equip-state marker. The
 * marker depends on two ownership checks against the item data, and the icon and name come from
 * the treasure upgrade config for the given type ID.
 */
using UnityEngine;

public class RoleMarriageTreasureCell : MonoBehaviour
{
	UITreasureItemObject treasureIcon;
	UILabel txtTreasureName;
	ExDragButton dragButton;

	GameObject goEquipState;
	
	void Awake()
	{
		treasureIcon = transform.FindChild("TreasureIcon").GetComponent<UITreasureItemObject>();
		txtTreasureName = transform.FindChild("txtItemName").GetComponent<UILabel>();
		goEquipState = transform.FindChild("equipState").gameObject;
		// The marker starts hidden and stays hidden until SetData decides otherwise.
		goEquipState.SetActive(false);

		dragButton = GetComponent<ExDragButton>();

		if (dragButton != null)
			dragButton.isEnabled = true;
	}

	/// <summary>
	/// 设置宝物信息
	/// </summary>
	/// <param name="nItemTypeID">宝物类型ID</param>
	/// <param name="nRoleID">佩戴者角色ID</param>
	public void SetData(int nItemTypeID, long nRoleID)
	{
		bool bShowName = false;

		//隐藏探索操作状态
		if (bShowName)
		{
			goEquipState.SetActive(false);
		}
		else
		{
			//是否拥有纯碎宝物
			bool bHaveTreasure = CData.item.CheckHaveItemByTypeID(nItemTypeID, Utils.INVALID_ID);

			// The marker is shown only when the first check, made with Utils.INVALID_ID as the
			// role, finds the item and the second, made with nRoleID, does not.
			if (!bHaveTreasure)
			{
				goEquipState.SetActive(false);
			}
			else
			{
				//是否佩戴了
				bool bHaveTreasureDress = CData.item.CheckHaveItemByTypeID(nItemTypeID, nRoleID);

				if (bHaveTreasureDress)
				{
					goEquipState.SetActive(false);
				}
				else
				{
					goEquipState.SetActive(true);
				}
			}
		}

		//设置宝物相关信息
		CTreasureUpgradeUnitConfig treasureUpgradeConfig = CConfig.TreasureUpgrade.GetUnitByType(nItemTypeID);
		CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(treasureUpgradeConfig.nItemTypeID);

		if (itemConfig != null)
		{
			if (dragButton != null)
			{
				dragButton.SetTipsData(0, itemConfig.nID, 1, false, true);
			}

			treasureIcon.gameObject.SetActive(true);
			treasureIcon.SetData(treasureUpgradeConfig.nItemTypeID);

			int treasureQuality = itemConfig.quality;

			// With bShowName false the name is colored as quality 0, not by the item's own
			// quality.
			if (bShowName == false)
			{
				treasureQuality = 0;
			}

			txtTreasureName.text = CStringUtils.GetStringByTreasureQuality(itemConfig.strName, treasureQuality);
		}
		else
		{
			// An unknown item type clears the icon and name and grays the drag button.
			treasureIcon.gameObject.SetActive(false);
			txtTreasureName.text = string.Empty;

			if (dragButton != null)
				dragButton.isGrayModel = true;
		}
	}
}
