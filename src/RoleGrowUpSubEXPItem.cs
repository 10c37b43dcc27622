/*
 * Handles one EXP-item slot. Pressing and holding it spends items on the selected role at an
 * accelerating rate, counting uses locally and updating the remaining amount shown; releasing
 * sends the accumulated amount as item-use requests. A send with clearing disables presses until
 * SetData refreshes the slot from the inventory. CheckCanUseEXPItem stops the run before the role
 * would pass the player's level, and when the slot is empty a click offers the shop or the item's
 * info.
 */
using UnityEngine;

public class RoleGrowUpSubEXPItem : MonoBehaviour
{
	/// <summary>
	/// Hold timing: one more use follows MAX_WAIT_TIME seconds after the press, then uses repeat
	/// every DELAY_TIME seconds, shrinking by DELAY_SPEED each time down to MIN_DELAY_TIME.
	/// </summary>
	const float MAX_WAIT_TIME = 0.5f;
	const float DELAY_TIME = 0.35f;
	const float MIN_DELAY_TIME = 0.01f;
	const float DELAY_SPEED = 0.05f;
	
	ItemIconObject m_itemIcon;
	GameObject m_goAddFlag;
	UILabel m_labelName;
	
	ExButton m_exButton;
	
	int saveItemTypeID = 0;
	
	bool m_isPress = false;
	float m_baseTime = 0f;
	float m_waitTime = MAX_WAIT_TIME;
	float m_delayTime = DELAY_TIME;
	
	/// <summary>
	/// m_maxAmount is the owned count at the last refresh, m_useAmount the uses counted since the
	/// last send, and m_totalEXP their summed EXP.
	/// </summary>
	int m_maxAmount = 0;
	int m_useAmount = 0;
	int m_successAmount = 0;
	int m_totalEXP = 0;
	
	bool m_isWork = false;
	bool m_isCanSend = true;
	bool m_isEnabledClick = true;
	int m_saveMaxAmount = 0;
	
	CRoleUnitData m_saveRoleData = null;
	
	//============================================
	void Awake()
	{
		CreateUI();
	}
	
	public void SetData (int nItemTypeID)
	{
		saveItemTypeID = nItemTypeID;
	
		CreateUI();
		
		// While a hold is running the counters are left alone; an unchanged positive inventory
		// count only refreshes the remaining label.
		if(m_isWork == false) {
			int itemAmount = CData.item.GetAmountByTypeID(nItemTypeID);
			if(itemAmount == m_saveMaxAmount && m_saveMaxAmount > 0) {
				m_itemIcon.amountLabel = (m_maxAmount - m_useAmount).ToString();
				m_isEnabledClick = true;
				return;
			}
			
			m_saveMaxAmount = itemAmount;
			
			m_maxAmount = itemAmount;
			m_isCanSend = m_maxAmount > 0;
			
			CItemTypeUnitConfig itemCfg = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
			if(itemCfg != null) {
				// Example: a privilege score of 200 gives a rate of 1.2, so a 500 EXP item is
				// labelled exp+600.
				float rate = 1.0f + CData.playerInfo.GetPrivilegeAddExpItemScore () * 0.001f;
				int newExp = (int)(itemCfg.nEXP * rate);
				
				m_labelName.text = CStringUtils.GetStringByItemQuality("exp+" + newExp, itemCfg.nQuery);
			} else {
				m_labelName.text = string.Empty;
			}
			
			m_itemIcon.SetData(nItemTypeID, 0, m_maxAmount, true, false, 0, false, false);
		}
		
		m_isEnabledClick = true;
	}
	
	void OnPress(bool press)
	{
		if(m_isEnabledClick == false) {
			return;
		}
		
		// The role is captured on each press and release. UseOnce and the send use this snapshot,
		// and OnClick does nothing until a press has captured one.
		if(CGlobalData.nowSelectRoleID > 0) {
			m_saveRoleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
			
			if(m_saveRoleData != null) {
				if(press) {
					m_isPress = true;
					m_waitTime = MAX_WAIT_TIME;
					m_baseTime  = Time.time;
					m_delayTime = DELAY_TIME;
					m_isWork = true;
					
					UseOnce();
				} else {
					m_isPress = false;
					
					if(m_isWork) {
						// Sends only the uses counted locally since the last send.
						int sendAmount = m_useAmount - m_successAmount;
						SendUseMessage(sendAmount, true);
					}
					
					m_isWork = false;
				}
			}
		}
	}
	
	void OnClick()
	{
		if(m_saveRoleData == null) {
			return;
		}
		
		// With no items owned, a shop entry opens the buy panel if the player's level meets it,
		// otherwise a level tip; without a shop entry the item info tip is shown.
		if(m_maxAmount == 0) {
			CShopItemUnitConfig config = CConfig.ShopItem.GetShopItemConfigByItemType(saveItemTypeID, 23);
			if(config != null) {
				if(config.nShopLev <= CData.playerInfo.nLev) {
					CUIPanelContral.ShowCommonMultipleBuyPanel(config.nID);
				} else {
					CUIPanelContral.ShowTipByKey("tips_player_level_need", new object[] { config.nShopLev});
				}
				
				return;
			}
			
			CItemTypeUnitConfig config2 = CConfig.ItemType.GetItemTypeByID(saveItemTypeID);
			
			if(config2 != null) {
				CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0, saveItemTypeID, 0, -1, 0, 0, 0, 1), false, false, true);
			}
		}
	}
	
	void Update ()
	{
		if (m_isPress && m_isCanSend) {
			float currTime = Time.time;
			
			if (m_waitTime > 0) {
				if (currTime - m_baseTime >= m_waitTime) {
					m_waitTime = 0f;
					m_baseTime = currTime;
					UseOnce ();
				}
			} else {
				// Each repeat shortens the interval by 0.05 s (about 0.35, 0.30 down to 0.05),
				// then it clamps at 0.01, where each tick spends two items.
				if (currTime - m_baseTime > m_delayTime) {
					m_baseTime = currTime;
					m_delayTime -= DELAY_SPEED;
					m_delayTime = m_delayTime < MIN_DELAY_TIME ? MIN_DELAY_TIME : m_delayTime;
					UseOnce ();
					
					if (m_delayTime == MIN_DELAY_TIME) {
						UseOnce ();
					}
				}
			}
		}
		
		if(base.gameObject.activeSelf) {
			CheckButtonState();
		}
	}

	
	/// <summary>
	/// The button is grayed and the add sprite shown when nothing can be sent. An empty slot whose
	/// shop entry needs a higher player level is grayed without the sprite.
	/// </summary>
	void CheckButtonState ()
	{
		if (m_exButton != null) {
			bool grayModel = m_isCanSend == false;
			
			bool spriteEnabled = m_isCanSend == false;
			
			if(m_maxAmount == 0) {
				CShopItemUnitConfig config = CConfig.ShopItem.GetShopItemConfigByItemType(saveItemTypeID, 23);
				if(config != null && config.nShopLev > CData.playerInfo.nLev) {
					grayModel = true;
					spriteEnabled = false;
				}
			}
			
			m_exButton.isGrayModel = grayModel;
			m_goAddFlag.SetActive(spriteEnabled);
		}
	}
	
	void UseOnce ()
	{
		if (m_useAmount < m_maxAmount) {
			int exp = CConfig.ItemType.GetItemAddEXP(saveItemTypeID);
			int roleNeedEXP = CConfig.LevUp.GetRoleExp(m_saveRoleData.nLevel);
			// A role at or above the player's level skips silently when one more item would exceed
			// its current level requirement.
			if(m_saveRoleData.nLevel >= CData.playerInfo.nLev && m_saveRoleData.nExp + exp > roleNeedEXP) {
				return;
			}
			
			// The check sees only EXP already queued, because this use's EXP is added after it
			// passes. On failure the hold ends and everything queued so far is still sent.
			if(CheckCanUseEXPItem()) {
				m_useAmount += 1;
				m_totalEXP += exp;
				
				int showAmount = m_maxAmount - m_useAmount;
				m_itemIcon.amountLabel = showAmount.ToString();
				
				EventDispatcher.GameWorld.DispatchEvent("strUseLevelEXPItem", new object[] { exp });
			} else {
				m_isPress = false;
						
				if(m_isWork) {
					int sendAmount = m_useAmount - m_successAmount;
					SendUseMessage(sendAmount, true);
				}
				
				m_isWork = false;
					
				CUIPanelContral.ShowTipByKey("err_role_not_use_exp_item");
			}
		}
	}
	
	/// <summary>
	/// Simulates level-ups with the role's EXP plus queued EXP, up to level 199. Each level whose
	/// requirement is below the remaining EXP is passed, and the result is false once the simulated
	/// level exceeds the player's. Example: a level 10 role with 350 EXP, needs of 200 and 250,
	/// player level 11: level 11 is reached with 150 left, below 250, so true.
	/// </summary>
	bool CheckCanUseEXPItem()
	{
		if(m_saveRoleData != null) {
			int totalEXP = m_totalEXP + m_saveRoleData.nExp;
			
			int tRoleLev = m_saveRoleData.nLevel;
			
			for(int i = m_saveRoleData.nLevel; i < 200; i ++) {
				int roleNeedEXP = CConfig.LevUp.GetRoleExp(i);
				
				if(tRoleLev > CData.playerInfo.nLev) {
					return false;
				} else if(roleNeedEXP < totalEXP) {
					tRoleLev += 1;
					totalEXP -= roleNeedEXP;
				} else {
					return true;
				}
			}
			
			return true;
		}
		
		return false;
	}

	void SendUseMessage (int nUseAmount = 1, bool isClear = false)
	{
		if(m_saveRoleData != null) {
			if(m_maxAmount == 0) {
				CItemTypeUnitConfig itemCfg = CConfig.ItemType.GetItemTypeByID(saveItemTypeID);
				if(itemCfg != null) {
					return;
				}
			}
			
			int exp = CConfig.ItemType.GetItemAddEXP(saveItemTypeID);
			int roleNeedEXP = CConfig.LevUp.GetRoleExp(m_saveRoleData.nLevel);
			if(m_saveRoleData.nLevel == CData.playerInfo.nLev && m_saveRoleData.nExp + exp > roleNeedEXP) {
				CUIPanelContral.ShowTipByKey("err_role_not_use_exp_item");
				return;
			}
			
			//所有道具统一使用
			System.Collections.Generic.List<CItemUnitData> listItems = CData.item.GetItemByItemTypeID(saveItemTypeID);
			if(listItems.Count > 0) {
				int sendAmount = nUseAmount;
				
				// Spreads the amount over the item's stacks in list order. Example: stacks of 3
				// and 10 with 5 to send use 3 from the first and 2 from the second.
				for(int i = 0; i < listItems.Count; i ++) {
					if(listItems[i].nAmount > 0) {
						if(listItems[i].nAmount < sendAmount) {
							sendAmount -= listItems[i].nAmount;
							CData.item.UseItem(CGlobalData.nowSelectRoleID, listItems[i].nItemID, listItems[i].nAmount);
						} else {
							CData.item.UseItem(CGlobalData.nowSelectRoleID, listItems[i].nItemID, sendAmount);
							break;
						}
					}
				}
			}
			
			// Clearing also blocks presses until the next SetData.
			if(isClear) {
				m_useAmount = 0;
				m_successAmount = 0;
				m_totalEXP = 0;
				m_isEnabledClick = false;
			}
		}
	}

	/// <summary>
	/// Caches each child lookup once, starting the add sprite hidden and the name empty.
	/// </summary>
	void CreateUI ()
	{
		if (m_itemIcon == null) {
			m_itemIcon = transform.FindChild ("ItemIcon").GetComponent<ItemIconObject> ();
			m_itemIcon.isEnabled = false;
			m_itemIcon.isShowDragPanel = true;
			m_itemIcon.isShowDropJumpButton = true;
		}
		
		if (m_goAddFlag == null) {
			m_goAddFlag = transform.FindChild ("sprADD").gameObject;
			m_goAddFlag.SetActive(false);
		}
		
		if (m_labelName == null) {
			m_labelName = transform.FindChild ("txtLabel").GetComponent<UILabel> ();
			m_labelName.text = string.Empty;
		}
		
		if (m_exButton == null) {
			m_exButton = GetComponent<ExButton>();
			m_exButton.SetNotIncludeSprite ("sprADD");
		}
	}
}
