/*
 * Shows one upgrade-star item in a cell: its icon, colored name and drag tips, grayed out when the
 * player owns no item of that type. SetData resolves the upgrade-star config, then the item type
 * config, then the owned items, and calls CreateUI first so it works even before Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleMarriageItemCell : MonoBehaviour
{
	UILabel txtItemName;
	ExDragButton dragButton;
	ItemIconObject itemIcon;
	
	void Awake()
	{
		CreateUI();
	}

	/// <summary>
	/// Each child is looked up only while its field is still null, so the repeated calls from Awake
	/// and SetData do no extra lookups.
	/// </summary>
	void CreateUI()
	{
		if (itemIcon == null)
		{
			itemIcon = transform.FindChild("UIItemIcon").GetComponent<ItemIconObject>();
		}

		if (txtItemName == null)
		{
			txtItemName = transform.FindChild("txtItemName").GetComponent<UILabel>();
		}

		if (dragButton == null)
		{
			dragButton = GetComponent<ExDragButton>();

			if (dragButton != null)
				dragButton.isEnabled = true;
		}
	}

	/// <summary>
	/// 设置物品信息
	/// </summary>
	/// <param name="nItemTypeID">道具类型ID</param>
	public void SetData(int nItemTypeID)
	{
		CreateUI();

		CItemUpgradeStarUnitConfig itemConfig = CConfig.ItemUpgradeStar.GetItemConfig(nItemTypeID);

		// An unknown type ID returns here without touching the widgets, so the cell keeps whatever
		// it showed before.
		if (itemConfig == null)
			return;

		CItemTypeUnitConfig typeConfig = CConfig.ItemType.GetItemTypeByID(itemConfig.nItemTypeID);

		if (typeConfig != null)
		{
			List<CItemUnitData> itemList = CData.item.GetItemByItemTypeID(typeConfig.nID);
			// Takes the ID of the first owned item, or 0 when none is owned; 0 is what turns on
			// gray mode below.
			long nItemID = itemList.Count > 0 ? itemList[0].nItemID : 0;

			//显示图标
			itemIcon.SetGodWeaponIcon(itemConfig.nNewIcon);

			//显示名称
			txtItemName.text = CStringUtils.GetStringByItemQuality(itemConfig.strNewName, typeConfig.quality);

			//设置拖拽数据
			if (dragButton != null)
			{
				dragButton.SetTipsData(0, typeConfig.nID, 1, false, true, 0, -1, 1);

				dragButton.isGrayModel = nItemID == 0;
			}
		}
		else
		{
			itemIcon.gameObject.SetActive(false);
			txtItemName.text = string.Empty;

			if (dragButton != null)
			{
				dragButton.isGrayModel = true;
			}
		}
	}
}
