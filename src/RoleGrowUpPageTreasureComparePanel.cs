/*
 * Shows a selected item next to the item currently in an equip slot, and lets the player equip the
 * selected one into that slot. Callers set the slot and its current item with SetEquipItemID, and
 * the candidate with SetSelectItem. Each call stores its value and redraws through UpdateDisplay,
 * which binds controls lazily with CreateUI, fills the labels, computes attribute differences and
 * lays them out as pooled line cells. ResetAttribList and GetCell share a layout cursor, so every
 * redraw must reset before it fetches cells.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * class		RoleGrowUpPageTreasureComparePanel
 * date			2014/3/23
 * desc			装备对比界面
 */
public class RoleGrowUpPageTreasureComparePanel : MonoBehaviour {
	
	#region member			
	// 控件
	private UITreasureItemObject	m_treasureIcon;
	private UILabel					m_labelTreasureName;
	private UILabel					m_labelTreasureRank;
	private UILabel					m_labelTreasureQuality;
	private UILabel					m_labelItemClass;
	private UILabel					m_labelTreasureStar;					// 星级
	private UIScrollView			m_scAttribList;							// 属性框
	private GameObject				m_goAttribCell;							// 属性框格子
	private UILabel					m_labelTreasureType;
	private UILabel					m_labelTreasureDesc;
	private ExButton				m_btnEquip;						// 装备按钮
	private ExButton				m_btnClose;
	
	// 对象
	private List<UIAttribLineCell> m_attList = new List<UIAttribLineCell>();		// 属性的格子链表
	/// <summary>
	/// Slot index passed to EquipItem; the equip click does nothing while it is 0 or negative.
	/// </summary>
	private int							m_nowEquipPos = 0;								// 需要替换装备的位置
	/// <summary>
	/// ID of the item now in the slot; the equip button is greyed when the selected item has this
	/// same ID.
	/// </summary>
	private long						m_nowEquipItemID = 0;							// 被替换的装备ID
	/// <summary>
	/// ID of the item the player picked; ClearDisplay resets it to 0, which also makes the equip
	/// click a no-op.
	/// </summary>
	private long						m_saveItemID = 0;
	/// <summary>
	/// Layout cursor shared by ResetAttribList and GetCell: the next pool index and the position of
	/// the next cell.
	/// </summary>
	private int							nowIndex;
	private int							xNow;
	private int							yNow;
	/// <summary>
	/// Vertical step between attribute lines; with the template at y = 0, cells land at 0, -26, -52
	/// and so on.
	/// </summary>
	private int							nHeight=26;
	#endregion
	
	#region unity function	
	/// <summary>
	/// Controls are bound here and again at the top of UpdateDisplay, so a redraw requested before
	/// Awake still finds them.
	/// </summary>
	void Awake() {
		CreateUI ();
	}
	#endregion
	
	#region public function
	public void SetEquipItemID(int nPos, long nItemID = 0) {
		m_nowEquipPos = nPos;
		m_nowEquipItemID = nItemID;
		UpdateDisplay ();
	}

	public void SetSelectItem(long nItemID) {
		m_saveItemID = nItemID;
		UpdateDisplay ();
	}
	
	public void UpdateDisplay() {
		CreateUI();
		
		// An ID with no item data, such as 0 after ClearDisplay, takes the else branch and empties
		// the panel.
		CItemUnitData itemDetailData = CData.item.GetItemByID (m_saveItemID);
		if (itemDetailData != null) {
			m_btnEquip.gameObject.SetActive(true);
			m_btnEquip.isGrayModel = false;
			m_btnEquip.isEnabled = true;
			
			// 判断选择的装备和当前装备一样，装备按钮置灰
			CItemUnitData curItemDetailData = CData.item.GetItemByID(m_nowEquipItemID);
			// This first greying applies only when the current item is found.
			if (curItemDetailData != null && itemDetailData.nItemID == curItemDetailData.nItemID) {
				m_btnEquip.isGrayModel = true;
				m_btnEquip.isEnabled = false;
			}
			
			CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID (itemDetailData.nItemTypeID);
			if (itemTypeConfig != null) {
				m_treasureIcon.SetData(itemDetailData.nItemTypeID, itemDetailData.nItemID, false);
				m_labelTreasureName.text = itemDetailData.GetItemName(true);
				
				string strQuality = CConfig.CString.FormatStr("treasure_quality_title", CStringUtils.GetTreasureQualityName(itemDetailData.nQuality));
				m_labelTreasureQuality.text = strQuality;
				
				m_labelTreasureRank.text = string.Empty;
				m_labelItemClass.text = itemTypeConfig.GetPositionName();
				m_labelTreasureDesc.text = itemDetailData.GetWashAttribs();
						
				// 星级
				if (itemDetailData.nStar > 0) {
					m_labelTreasureStar.gameObject.SetActive(true);
					m_labelTreasureStar.text = itemDetailData.nStar.ToString();
				}
				else {
					m_labelTreasureStar.gameObject.SetActive(false);
				}
				
				// 判断选择的装备和当前装备一样，装备按钮置灰
				if (itemDetailData.nItemID != m_nowEquipItemID) {
					m_btnEquip.isGrayModel = false;
					m_btnEquip.isEnabled = true;
				}
				else {
					m_btnEquip.isGrayModel = true;
					m_btnEquip.isEnabled = false;
				}
				
				// 属性
				ResetAttribList();
				
				// 获得当前点击的装备和当前UI装备的属性差异
				List<CAttribChangeInfoData> compAttribList = new List<CAttribChangeInfoData> ();
				if (curItemDetailData != null) {
					// Both items are built at the higher value of each level pair. For example,
					// strength 5 selected and 8 equipped means both use 8, so both attribute sets
					// share the same strength, star and breakthrough values.
					int tmpStrengthLev = itemDetailData.nStrengthLev > curItemDetailData.nStrengthLev ? itemDetailData.nStrengthLev : curItemDetailData.nStrengthLev;
					int tmpStarLev = itemDetailData.nStar > curItemDetailData.nStar ? itemDetailData.nStar : curItemDetailData.nStar;
					int tmpBreakThroughLev = itemDetailData.nBreakThroughLev > curItemDetailData.nBreakThroughLev ? itemDetailData.nBreakThroughLev : curItemDetailData.nBreakThroughLev;
					CAttribUnitData attrUI = CAttribData.GetEquipAttribData(curItemDetailData, curItemDetailData.nQuality, tmpStarLev, tmpStrengthLev, tmpBreakThroughLev);
					CAttribUnitData attrItem = CAttribData.GetEquipAttribData(itemDetailData, itemDetailData.nQuality, tmpStarLev, tmpStrengthLev, tmpBreakThroughLev);
					// The current item's attributes go in first and the selected item's second.
					compAttribList = CAttribData.CompAttribData(attrUI, attrItem, false);
				}
				else {
					// With an empty slot, the selected item is compared with itself using the
					// one-argument overload.
					CAttribUnitData attrItem = CAttribData.GetEquipAttribData(itemDetailData);
					compAttribList = CAttribData.CompAttribData(attrItem, attrItem, false);
				}
				
				for (int i=0; i<compAttribList.Count; i++) {
					UIAttribLineCell attribCell = this.GetCell();
					// The flag is set after GetCell, because GetCell always clears it, so this
					// order matters.
					attribCell.IsCompModel = true;
					attribCell.SetData(compAttribList[i], string.Empty, "[5fd1ff]", true);
				}
				
				// A non-empty type description gets one more cell after the attribute lines, left
				// with the flag that GetCell cleared.
				if (itemTypeConfig.strDesc.Length > 0) {
					UIAttribLineCell attribCell = this.GetCell();
					attribCell.SetDescInfo(itemTypeConfig.strDesc);
				}
				// ResetAttribList hid the scroll view; it is shown again only after the cells are
				// placed.
				m_scAttribList.gameObject.SetActive (true);				
			}			
		}
		else {
			ClearDisplay();
		}
	}
	#endregion
	
	#region function
	/// <summary>
	/// Zeroing the selected ID and hiding the equip button both stop an equip request for a missing
	/// item.
	/// </summary>
	private void ClearDisplay() {
		m_saveItemID = 0;
		
		m_treasureIcon.ClearDisplay();
		m_labelTreasureName.text = string.Empty;
		m_labelTreasureRank.text = string.Empty;		
		m_labelTreasureDesc.text = string.Empty;
		m_labelItemClass.text = string.Empty;
		m_labelTreasureQuality.text = string.Empty;
		m_labelTreasureStar.text = string.Empty;
		m_labelTreasureStar.gameObject.SetActive(false);
		ResetAttribList();

		m_btnEquip.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Each control is looked up once by its path under this transform; the null checks also keep
	/// click handlers from being added twice.
	/// </summary>
	private void CreateUI() {
		if (m_treasureIcon == null) {
			m_treasureIcon = transform.FindChild("ItemInfo/TreasureIcon").GetComponent<UITreasureItemObject>();
		}
		if (m_labelTreasureName == null) {
			m_labelTreasureName = transform.FindChild("ItemInfo/txtName").GetComponent<UILabel>();
			m_labelTreasureName.text = string.Empty;
		}
		if (m_labelTreasureRank == null) {
			m_labelTreasureRank = transform.FindChild("ItemInfo/txtLevel").GetComponent<UILabel>();
			m_labelTreasureRank.text = string.Empty;
		}
		if (m_labelTreasureQuality == null) {
			m_labelTreasureQuality = transform.FindChild("ItemInfo/txtQuality").GetComponent<UILabel>();
			m_labelTreasureQuality.text = string.Empty;
		}
		if (m_labelItemClass == null) {
			m_labelItemClass = transform.FindChild("ItemInfo/txtClass").GetComponent<UILabel>();
			m_labelItemClass.text = string.Empty;
		}
		if (m_labelTreasureStar == null) {
			m_labelTreasureStar = transform.FindChild("ItemInfo/txtStar").GetComponent<UILabel>();
			m_labelTreasureStar.text = string.Empty;
			m_labelTreasureStar.gameObject.SetActive(false);
		}
		
		if (m_scAttribList == null) {
			m_scAttribList = transform.FindChild("AttribInfo/AttScrollView").GetComponent<UIScrollView>();

		}
		if (m_goAttribCell == null)
		{
			m_goAttribCell =transform.FindChild("AttribInfo/AttScrollView/attribCell").gameObject;
			// The template cell stays hidden; GetCell clones it and activates the clones.
			m_goAttribCell.SetActive(false);
		}
		if (m_labelTreasureType == null) {
			m_labelTreasureType = transform.FindChild("DescInfo/txtTreasureType").GetComponent<UILabel>();
		}
		if (m_labelTreasureDesc == null) {
			m_labelTreasureDesc = transform.FindChild("DescInfo/txtDesc").GetComponent<UILabel>();
			m_labelTreasureDesc.text = string.Empty;
		}
		
		if (m_btnEquip == null) {
			m_btnEquip = transform.FindChild("btnEquipment").GetComponent<ExButton>();
			m_btnEquip.onClick.Add( new EventDelegate( OnBtnEquipClick ) );
			m_btnEquip.gameObject.SetActive(false);
		}
		if (m_btnClose == null) {
			m_btnClose = transform.FindChild("PanelTitle/btnClose").GetComponent<ExButton>();
			m_btnClose.onClick.Add( new EventDelegate( OnBtnCloseClickEvent ) );
		}
	}
	
	private void OnBtnEquipClick() {
		// Requires a positive slot and a selected ID; the role is the globally selected one.
		if (m_nowEquipPos > 0 && m_saveItemID > 0L) {
			CData.item.EquipItem(CGlobalData.nowSelectRoleID, m_saveItemID, m_nowEquipPos);
		}
	}
	
	private void OnBtnCloseClickEvent() {
		// Sends this panel's GameObject as the event argument.
		EventDispatcher.GameWorld.DispatchEvent("strRoleInfoClearMaskScreen", this.gameObject);
	}
	#endregion

	#region 属性格子列表
	private void ResetAttribList()
	{
		// The hidden template's position is the origin for the first line.
		Vector3 firstPos = m_goAttribCell.transform.localPosition;

		xNow = (int)firstPos.x;
		yNow = (int)firstPos.y;
		nowIndex = 0;

		m_scAttribList.gameObject.SetActive(false);
		m_scAttribList.ResetPosition ();

		// Pooled cells are emptied, hidden and moved back rather than destroyed, so GetCell can
		// reuse them.
		for (int i = 0; i < m_attList.Count; i++)
		{
			m_attList[i].SetData(null, string.Empty, string.Empty, true);
			m_attList[i].gameObject.SetActive(false);
			m_attList[i].transform.localPosition = firstPos;
		}
	}

	private UIAttribLineCell GetCell(){
		UIAttribLineCell childScript ;

		// Reuses a pooled cell while any remain; otherwise it clones the template under the scroll
		// view and adds the clone to the pool.
		if (m_attList.Count > nowIndex) {
			childScript = m_attList[nowIndex];
		} else {
			childScript = NGUITools.AddChild(m_scAttribList.gameObject, m_goAttribCell).GetComponent<UIAttribLineCell>();
			childScript.IsCompModel = true;
			m_attList.Add(childScript);
		}

		// The cursor advances even if the component is missing, which keeps indexes aligned with
		// the pool.
		nowIndex++;

		if (childScript != null) {
			childScript.IsCompModel = false;
			childScript.transform.localPosition = new Vector3(xNow, yNow, 0);
			childScript.gameObject.SetActive(true);
			// Each placed cell moves the next one down by nHeight.
			yNow -= nHeight;
		}
		return childScript;
	}
	#endregion
}
