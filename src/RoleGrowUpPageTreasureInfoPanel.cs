/*
 * Shows the item in one equip slot with buttons to unequip it, request a replacement list, and
 * open the forging, star-upgrade and wash panels. SetData stores the item ID and slot and calls
 * UpdateDisplay. UpdateDisplay binds controls lazily through CreateUI, hides every action button
 * and highlight with ResetButtonAndFlag, fills labels and pooled attribute cells, then calls
 * UpdateState to set the highlights. A channel-sync event, registered in Awake and removed in
 * OnDestroy, reruns only UpdateState. Every action handler reads the stored ID and slot, which
 * ClearDisplay zeroes.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * class		RoleGrowUpPageTreasureInfoPanel
 * date			2014/3/23
 * desc			装备信息界面
 */
public class RoleGrowUpPageTreasureInfoPanel : MonoBehaviour {
	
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
	private ExButton				m_btnUnEquip;						// 卸下装备按钮
	private ExButton				m_btnChange;						// 替换装备按钮
	private ExButton				m_btnForging;	   					// 装备锻造按钮
	private ExButton				m_btnBreacn; 						// 装备突破按钮
	private ExButton				m_btnUpgradeStar; 					// 装备升星按钮
	private ExButton				m_btnWash;							// 装备洗练按钮
	private ExButton				m_btnClose;
	
	// 控件光效
	private GameObject				m_flagChange;						// 替换装备按钮
	private GameObject				m_flagForging;	   					// 装备锻造按钮
	private GameObject				m_flagBreach; 						// 装备突破按钮
	private GameObject				m_flagUpgradeStar; 					// 装备升星按钮
	private GameObject				m_flagWash;							// 装备洗练按钮
	
	// 对象
	private List<UIAttribLineCell> m_attList = new List<UIAttribLineCell>();		// 属性的格子链表
	/// <summary>
	/// Slot of the shown item; every action handler requires it to be positive.
	/// </summary>
	private int							m_nowEquipPos = 0;								// 需要替换装备的位置
	/// <summary>
	/// ID of the shown item; UpdateDisplay and UpdateState both re-read the item by this ID, so
	/// data changes appear on the next call.
	/// </summary>
	private long						m_nowEquipItemID = 0;							// 被替换的装备ID
	/// <summary>
	/// Layout cursor shared by ResetAttribList and GetCell: the next pool index and the position of
	/// the next cell.
	/// </summary>
	private int							nowIndex;
	private int							xNow;
	private int							yNow;
	/// <summary>
	/// Vertical step between attribute lines; from a template at y = 0, cells go to 0, -26, -52.
	/// </summary>
	private int							nHeight=26;
	#endregion
	
	#region unity function	
	/// <summary>
	/// Controls are bound before registering, because the sync handler reaches the flag objects
	/// through UpdateState.
	/// </summary>
	void Awake() {
		CreateUI ();

		// 注册事件
		EventDispatcher.GameWorld.Regist ("strChannelSync", OnChannelSyncEvent);
	}

	/// <summary>
	/// Removes the same handler registered in Awake, so the dispatcher no longer holds one
	/// belonging to this destroyed panel.
	/// </summary>
	void OnDestroy() {
		// 注销事件
		EventDispatcher.GameWorld.UnRegist ("strChannelSync", OnChannelSyncEvent);
	}
	
	// 通道同步状态消息
	private object OnChannelSyncEvent(params object[] objs) {
		// Only highlights and button visibility refresh here; labels and attribute cells stay as
		// they were.
		UpdateState ();
		return null;
	}
	#endregion
	
	#region public function	
	/// <summary>
	/// Arguments are ID then slot, the reverse order of the compare panel's SetEquipItemID.
	/// </summary>
	public void SetData(long nItemID, int nPos) {
		m_nowEquipItemID = nItemID;
		m_nowEquipPos = nPos;
		UpdateDisplay ();
	}
	
	public void UpdateDisplay() {
		CreateUI();
		// Everything is hidden first, so only buttons re-shown below become visible; the forging
		// and breach buttons are not re-shown anywhere in this class.
		ResetButtonAndFlag();
		
		CItemUnitData itemDetailData = CData.item.GetItemByID (m_nowEquipItemID);
		if (itemDetailData != null) {
			m_btnUnEquip.gameObject.SetActive(true);
			m_btnChange.gameObject.SetActive(true);
			m_btnUpgradeStar.gameObject.SetActive(true);
			// These four buttons show whenever the item exists, even if its type config is
			// missing.
			m_btnWash.gameObject.SetActive(true);
			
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

				// 属性
				ResetAttribList();
				// The item is compared with itself, so its attributes fill the same change-line
				// cells the compare panel uses.
				CAttribUnitData attr = CAttribData.GetEquipAttribData(itemDetailData);
				List<CAttribChangeInfoData> compAttribList = CAttribData.CompAttribData(attr, attr, false);
				for (int i=0; i<compAttribList.Count; i++) {
					UIAttribLineCell attribCell = this.GetCell();
					attribCell.SetData(compAttribList[i], string.Empty, "[5fd1ff]", true);
				}
				
				// A non-empty type description adds one last cell below the attributes.
				if (itemTypeConfig.strDesc.Length > 0) {
					UIAttribLineCell attribCell = this.GetCell();
					attribCell.SetDescInfo(itemTypeConfig.strDesc);
				}
				m_scAttribList.gameObject.SetActive (true);				
			}
		
			// 更新显示状态
			UpdateState();
		}
		else {
			ClearDisplay();
		}
	}
	#endregion
	
	#region function
	/// <summary>
	/// Re-reads the item so sync events see current data; with no item, it leaves buttons and
	/// highlights untouched.
	/// </summary>
	private void UpdateState() {
		CItemUnitData itemDetailData = CData.item.GetItemByID (m_nowEquipItemID);
		if (itemDetailData != null) {
			m_btnUnEquip.gameObject.SetActive(true);
			m_btnChange.gameObject.SetActive(true);
			m_btnUpgradeStar.gameObject.SetActive(true);
			
			// The change highlight follows IsCanChange and the upgrade-star highlight follows
			// IsCanUpgradeStar; the wash highlight is always turned off.
			bool bCanChange = itemDetailData.IsCanChange();
			
			// 设置光效
			m_flagUpgradeStar.SetActive(itemDetailData.IsCanUpgradeStar());
			m_flagWash.SetActive(false);
			m_flagChange.SetActive(bCanChange);
		}
	}
	
	/// <summary>
	/// Zeroing ID and slot makes every action handler's guard fail, and ResetButtonAndFlag then
	/// hides the buttons.
	/// </summary>
	private void ClearDisplay() {
		m_nowEquipItemID = 0;
		m_nowEquipPos = 0;
		
		m_treasureIcon.ClearDisplay();
		m_labelTreasureName.text = string.Empty;
		m_labelTreasureRank.text = string.Empty;		
		m_labelTreasureDesc.text = string.Empty;
		m_labelItemClass.text = string.Empty;
		
		ResetButtonAndFlag();	
	}
	
	/// <summary>
	/// Turns off every highlight and action button; UpdateDisplay starts from this state and
	/// ClearDisplay ends in it.
	/// </summary>
	private void ResetButtonAndFlag() {
		// 按钮
		m_flagBreach.SetActive(false);
		m_flagChange.SetActive(false);
		m_flagForging.SetActive(false);
		m_flagBreach.SetActive(false);
		m_flagUpgradeStar.SetActive(false);
		m_flagWash.SetActive(false);
		m_btnUnEquip.gameObject.SetActive(false);
		m_btnChange.gameObject.SetActive(false);
		m_btnForging.gameObject.SetActive(false);
		m_btnBreacn.gameObject.SetActive(false);
		m_btnUpgradeStar.gameObject.SetActive(false);
		m_btnWash.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Each control is found once by path; the null checks keep each click handler from being added
	/// more than once.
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
			m_goAttribCell.SetActive(false);
		}
		if (m_labelTreasureType == null) {
			m_labelTreasureType = transform.FindChild("DescInfo/txtTreasureType").GetComponent<UILabel>();
		}
		if (m_labelTreasureDesc == null) {
			m_labelTreasureDesc = transform.FindChild("DescInfo/txtDesc").GetComponent<UILabel>();
			m_labelTreasureDesc.text = string.Empty;
		}
		
		if (m_btnUnEquip == null) {
			m_btnUnEquip = transform.FindChild("ActionButtons/btnUnEquipment").GetComponent<ExButton>();
			m_btnUnEquip.onClick.Add( new EventDelegate( OnBtnUnEquipClick ) );
			m_btnUnEquip.gameObject.SetActive(false);
		}
		if (m_btnChange == null) {
			m_btnChange = transform.FindChild("ActionButtons/btnChange").GetComponent<ExButton>();
			m_btnChange.onClick.Add( new EventDelegate( OnBtnChangeClick ) );
			m_btnChange.gameObject.SetActive(false);
		}
		if (m_btnForging == null) {
			m_btnForging = transform.FindChild("ActionButtons/btnForging").GetComponent<ExButton>();
			m_btnForging.onClick.Add( new EventDelegate( OnBtnForgingClick ) );
			m_btnForging.gameObject.SetActive(false);
		}
		if (m_btnBreacn == null) {
			m_btnBreacn = transform.FindChild("ActionButtons/btnBreach").GetComponent<ExButton>();
			m_btnBreacn.onClick.Add( new EventDelegate( OnBtnForgingClick ) );
			m_btnBreacn.gameObject.SetActive(false);
		}
		if (m_btnUpgradeStar == null) {
			m_btnUpgradeStar = transform.FindChild("ActionButtons/btnUpgradeStar").GetComponent<ExButton>();
			m_btnUpgradeStar.onClick.Add( new EventDelegate( OnBtnUpgradeStarClick ) );
			m_btnUpgradeStar.gameObject.SetActive(false);
		}
		if (m_btnWash == null) {
			m_btnWash = transform.FindChild("ActionButtons/btnWash").GetComponent<ExButton>();
			m_btnWash.onClick.Add( new EventDelegate( OnBtnWashClick ) );
			m_btnWash.gameObject.SetActive(false);
		}
		if (m_flagChange == null) {
			// Flags sit under their buttons, so a hidden button also hides its flag whatever the
			// flag's own active state.
			m_flagChange = transform.FindChild("ActionButtons/btnChange/flag").gameObject;
			m_flagChange.SetActive(false);
		}
		if (m_flagForging == null) {
			m_flagForging = transform.FindChild("ActionButtons/btnForging/flag").gameObject;
			m_flagForging.SetActive(false);
		}
		if (m_flagBreach == null) {
			m_flagBreach = transform.FindChild("ActionButtons/btnBreach/flag").gameObject;
			m_flagBreach.SetActive(false);
		}
		if (m_flagUpgradeStar == null) {
			m_flagUpgradeStar = transform.FindChild("ActionButtons/btnUpgradeStar/flag").gameObject;
			m_flagUpgradeStar.SetActive(false);
		}
		if (m_flagWash == null) {
			m_flagWash = transform.FindChild("ActionButtons/btnWash/flag").gameObject;
			m_flagWash.SetActive(false);
		}
		if (m_btnClose == null) {
			m_btnClose = transform.FindChild("PanelTitle/btnClose").GetComponent<ExButton>();
			m_btnClose.onClick.Add( new EventDelegate( OnBtnCloseClickEvent ) );
		}
	}
	
	private void OnBtnUnEquipClick() {
		// Sends the globally selected role, the item and its slot; nothing happens once
		// ClearDisplay has zeroed them.
		if (m_nowEquipPos > 0 && m_nowEquipItemID > 0L) {
			CData.item.UnEquipItem(CGlobalData.nowSelectRoleID, m_nowEquipItemID, m_nowEquipPos);
		}
	}
	
	private void OnBtnChangeClick() {
		if (m_nowEquipPos > 0 && m_nowEquipItemID > 0L) {
			// Dispatches the item ID and slot as event arguments instead of opening a panel
			// directly.
			EventDispatcher.GameWorld.DispatchEvent ("strEquipShowTreasureList", m_nowEquipItemID, m_nowEquipPos);
		}
	}
	
	private void OnBtnForgingClick() {
		// A pending wash result takes precedence: the confirm tip is shown and the click ends
		// there.
		if (CGlobalData.saveTreasureWashData.HasWashInfo()) {
			CUIPanelContral.ShowTreasureWashTipConfirmPanel();
			return;
		}
		// Next, the feature must be open for the player; otherwise an unlock tip is shown instead
		// of the panel.
		if (!CData.playerInfo.IsFunOpen(eFinOpenType.FUNCTION_TIANGONG_DUANZAO)) {
			CUIPanelContral.ShowFunOpenTipPanel(eFinOpenType.FUNCTION_TIANGONG_DUANZAO);
			return;
		}
		
		
		if (m_nowEquipPos > 0 && m_nowEquipItemID > 0L) {
			CUIPanelContral.ShowTreasureForgingPanel(m_nowEquipItemID);
		}
	}
	
	private void OnBtnUpgradeStarClick() {
		// Same order as forging: the wash check first, then the star-upgrade function check, then
		// the ID and slot guard.
		if (CGlobalData.saveTreasureWashData.HasWashInfo()) {
			CUIPanelContral.ShowTreasureWashTipConfirmPanel();
			return;
		}
		if (!CData.playerInfo.IsFunOpen(eFinOpenType.FUNCTION_TIANGONG_SHENGXING)) {
			CUIPanelContral.ShowFunOpenTipPanel(eFinOpenType.FUNCTION_TIANGONG_SHENGXING);
			return;
		}
		
		if (m_nowEquipPos > 0 && m_nowEquipItemID > 0L) {
			CUIPanelContral.ShowTreasureUpgradeStarPanel(m_nowEquipItemID);
		}
	}
	
	private void OnBtnWashClick() {
		if (CGlobalData.saveTreasureWashData.HasWashInfo()) {
			CUIPanelContral.ShowTreasureWashTipConfirmPanel();
			return;
		}
		if (!CData.playerInfo.IsFunOpen(eFinOpenType.FUNCTION_TIANGONG_DUANZAO)) {
			CUIPanelContral.ShowFunOpenTipPanel(eFinOpenType.FUNCTION_TIANGONG_DUANZAO);
			return;
		}
		
		// The wash panel opens only when a slot and item are stored.
		if (m_nowEquipPos > 0 && m_nowEquipItemID > 0L) {
			CUIPanelContral.ShowTreasureWashPanel(m_nowEquipItemID);
		}
	}
	
	private void OnBtnCloseClickEvent() {
		// Sends this panel's GameObject as the event argument.
		EventDispatcher.GameWorld.DispatchEvent("strRoleInfoClearMaskScreen", gameObject);
	}
	#endregion

	#region 属性格子列表

	void ResetAttribList()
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
		// view and adds it to the pool.
		if (m_attList.Count > nowIndex) {
			childScript = m_attList[nowIndex];
		} else {
			childScript = NGUITools.AddChild(m_scAttribList.gameObject, m_goAttribCell).GetComponent<UIAttribLineCell>();
			childScript.IsCompModel = false;
			m_attList.Add(childScript);
		}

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
