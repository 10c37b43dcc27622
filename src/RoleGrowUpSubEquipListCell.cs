/*
 * Shows one entry of an equipment list. The entry is either an owned item looked up live by its ID
 * or, when the ID is 0 and the type ID positive, a help display built from the type's config.
 * SetData stores both IDs and picks the display. The isSelect setter re-renders with the new
 * highlight state, and GetData returns the live item or a new item made from the type config.
 */
using UnityEngine;

public class RoleGrowUpSubEquipListCell : MonoBehaviour
{	
	UIEquipmentItem m_equipIcon;
	UIRoleIconObject m_equipSaveRoleIcon;
	GameObject m_goHelpTip;
	
	UILabel m_labelItemName;
	UILabel m_labelItemLevel;
	UILabel m_labelItemStar;
	UILabel m_labelSuitInfo;
	
	GameObject m_goSelect;
	
	/// <summary>
	/// Both IDs are kept rather than the item object, so every display re-reads the item from
	/// CData.item.
	/// </summary>
	int m_saveItemTypeID = 0;
	long m_saveItemID = 0;
	
	bool m_isSelect = false;
	
	//==================================
	void Awake()
	{
		CreateUI();
	}

	public void SetData (CItemUnitData itemData)
	{
		if(itemData == null) {
			return;
		}
		
		m_saveItemID = itemData.nItemID;
		m_saveItemTypeID = itemData.nItemTypeID;

		m_isSelect = false;
	
		// An ID of 0 with a real type means the entry shows an item type rather than an owned
		// item.
		if(itemData.nItemID == 0 && itemData.nItemTypeID > 0) {
			UpdateHelpDisplay();
		} else {
			UpdateDisplay();
		}
	}
	
	/// <summary>
	/// Renders the owned item: highlight, name, strengthen level against its maximum, and star
	/// count only when above zero. The owner's role icon appears only when the item is held by a
	/// role that still exists. A missing item or config clears the cell.
	/// </summary>
	void UpdateDisplay ()
	{
		CreateUI();
		
		CItemUnitData itemData = CData.item.GetItemByID(m_saveItemID);
		
		if (itemData != null) {
			m_goSelect.SetActive(m_isSelect);
 
			CItemTypeUnitConfig itemCfg = CConfig.ItemType.GetItemTypeByID(itemData.nItemTypeID);
			
			if(itemCfg != null) {
				m_labelItemName.text = itemData.GetItemName(true, -1, -1);
				m_labelItemLevel.text = CConfig.CString.FormatStr("str_equip_strength_level", new object[] {itemData.nStrengthLev, itemData.GetMaxStrengthLevel()});
				
				m_equipIcon.SetData(itemData);
				
				if(itemData.nStar > 0) {
					m_labelItemStar.gameObject.SetActive(true);
					m_labelItemStar.text = itemData.nStar.ToString();
				} else {
					m_labelItemStar.gameObject.SetActive(false);
				}
				
				m_equipSaveRoleIcon.gameObject.SetActive(false);
				
				if(itemData.nSaverID > 0) {
					CRoleUnitData roleData = CData.role.GetRoleByID(itemData.nSaverID);
					
					if(roleData != null) {
						m_equipSaveRoleIcon.gameObject.SetActive(true);
						m_equipSaveRoleIcon.roleType = roleData.nTypeID;
						m_equipSaveRoleIcon.roleRank = roleData.nRank;
					}
				}
				
				m_goHelpTip.SetActive(false);
			} else {
				ClearDisplay();
			}
		} else {
			ClearDisplay();
		}
	}
	
	void UpdateHelpDisplay ()
	{
		CreateUI();
		
		m_equipSaveRoleIcon.gameObject.SetActive(false);
		
		CItemTypeUnitConfig itemCfg = CConfig.ItemType.GetItemTypeByID(m_saveItemTypeID);
		if(itemCfg != null) {
			m_labelItemName.text = itemCfg.GetColorName();
			
			// A fresh item carrying only type and quality lets the icon draw the item type.
			CItemUnitData itemData = new CItemUnitData();
			itemData.nItemTypeID = m_saveItemTypeID;
			itemData.nQuality = itemCfg.nQuery;
			
			m_equipIcon.SetData(itemData);
			
			m_labelItemLevel.text = string.Empty;
			
			m_labelSuitInfo.text = string.Empty;
			m_labelItemStar.gameObject.SetActive(false);
			
			m_goHelpTip.SetActive(true);
		}
	}
	
	/// <summary>
	/// Returns the live item first. If none exists it builds a new item from the type config, so
	/// callers get the type even for help entries, and it returns null only when the type is
	/// unknown.
	/// </summary>
	public CItemUnitData GetData ()
	{
		CItemUnitData itemData = CData.item.GetItemByID(m_saveItemID);
		
		if(itemData != null) {
			return itemData;
		}
		
		CItemTypeUnitConfig itemCfg = CConfig.ItemType.GetItemTypeByID(m_saveItemTypeID);
		if(itemCfg != null) {
			CItemUnitData newItemData = new CItemUnitData();
			
			newItemData.nItemTypeID = m_saveItemTypeID;
			newItemData.nQuality = itemCfg.nQuery;
			return newItemData;
		}
		
		return null;
	}
	
	public int GetTreasureTypeID ()
	{
		return m_saveItemTypeID;
	}
	
	public void ClearDisplay ()
	{
		// Only the type ID is reset; m_saveItemID keeps its value, so the isSelect setter still
		// picks the display from it.
		m_saveItemTypeID = 0;
		
		m_equipIcon.ClearDisplay(true);
		m_equipSaveRoleIcon.gameObject.SetActive(false);
		
		m_labelItemName.text = string.Empty;
		m_labelItemLevel.text = string.Empty;
		m_labelSuitInfo.text = string.Empty;
		
		m_labelItemStar.gameObject.SetActive(false);
		m_goHelpTip.SetActive(false);
	}

	public bool isSelect
	{
		set {
			m_isSelect = value;
			
			// Unlike SetData, the choice here rests only on the item ID being zero.
			if(m_saveItemID == 0) {
				UpdateHelpDisplay();
			} else {
				UpdateDisplay ();
			}
		}
	}

	/// <summary>
	/// Finds and caches each child once, starting every label and marker hidden or empty.
	/// </summary>
	void CreateUI ()
	{
		if (m_equipIcon == null) {
			m_equipIcon = transform.FindChild ("EquipmentItem").GetComponent<UIEquipmentItem> ();
		}
		
		if (m_equipSaveRoleIcon == null) {
			m_equipSaveRoleIcon = transform.FindChild ("UIRoleIconObject").GetComponent<UIRoleIconObject> ();
			m_equipSaveRoleIcon.gameObject.SetActive(false);
		}
		
		if (m_labelItemName == null) {
			m_labelItemName = transform.FindChild ("txtName").GetComponent<UILabel> ();
			m_labelItemName.text = string.Empty;
		}
		
		if (m_labelItemLevel == null) {
			m_labelItemLevel = transform.FindChild ("txtLevel").GetComponent<UILabel> ();
			m_labelItemLevel.text = string.Empty;
		}
		
		if (m_labelItemStar == null) {
			m_labelItemStar = transform.FindChild ("txtStar").GetComponent<UILabel> ();
			m_labelItemStar.gameObject.SetActive(false);
		}
		
		if (m_labelSuitInfo == null) {
			m_labelSuitInfo = transform.FindChild ("txtSuitTip").GetComponent<UILabel> ();
			m_labelSuitInfo.text = string.Empty;
		}
		
		if (m_goSelect == null) {
			m_goSelect = transform.FindChild ("sprSelect").gameObject;
			m_goSelect.SetActive(false);
		}
		
		if(m_goHelpTip == null) {
			m_goHelpTip = transform.FindChild ("HelpTip").gameObject;
			m_goHelpTip.SetActive(false);
		}
	}
}
