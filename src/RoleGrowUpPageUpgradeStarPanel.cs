/*
 * Drives the star-upgrade view for the selected role. Five star cells show which star tiers of the
 * role's type are reached, and a bar shows owned fragments against the total still needed. Buttons
 * open fragment info or the exchange panel, or request an upgrade. UpdateDisplay rebuilds the
 * stars when the selected role changes; for the same role it instead unlocks one star per call, up
 * to m_nowDisplayRoleTypeID. After an upgrade m_saveRoleTypeID moves ahead, and Update advances
 * the displayed tier every ten frames, lighting one more star each time until CheckNext sees the
 * display has caught up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RoleGrowUpPageUpgradeStarPanel : MonoBehaviour
{
	/// <summary>
	/// Seconds the upgrade button stays grayed and ignores clicks after an upgrade request.
	/// </summary>
	const float DELAY_TIME = 3f;	
		
	ItemIconObject m_itemSoulIcon;
	UIShadeProgressBar m_sliderFragment;
	UIImageItemObject m_soulAmount;
	UIImageItemObject m_costAmount;
	
	UILabel m_labelTip;
	
	ExButton m_btnAddSoul;
	ExButton m_btnExchange;
	ExButton m_btnUpgrade;
	
	GameObject m_goSoulLayer;
	GameObject m_goMaxStarTip;
	GameObject m_goActButtons;
	
	/// <summary>
	/// CreateUI fills this once with five cells; m_starEffectList holds each cell's effect object
	/// at the same index.
	/// </summary>
	List<RoleGrowUpSubRoleStarCell> m_starList = new List<RoleGrowUpSubRoleStarCell>();
	List<GameObject> m_starEffectList = new List<GameObject>();
	

	/// <summary>
	/// The role whose stars are currently built. UpdateDisplay compares it to the selected role to
	/// choose between a full rebuild and a one-star step, and CheckNext zeroes it to force a
	/// rebuild.
	/// </summary>
	long m_saveRoleID = 0;
	
	/// <summary>
	/// Type ID of the role's real current tier. m_nowDisplayRoleTypeID is the tier the stars
	/// currently show, and while this one is ahead, Update advances the displayed tier.
	/// </summary>
	int m_saveRoleTypeID = 0;
	/// <summary>
	/// Sum of fragments needed for every star above the displayed tier. UpdateDisplay recomputes it
	/// and OnBtnAddSoulClick reuses it.
	/// </summary>
	int nMaxFragmentNeed = 0;
	
	int m_nowDisplayRoleTypeID = 0;
	
	float m_nSendMessageTime = 0f;
	
	/// <summary>
	/// Frame counter for Update; with m_nMaxDelayFrame at 10 the displayed tier advances at most
	/// once every ten frames.
	/// </summary>
	int m_nDelayFrame = 0;
	int m_nMaxDelayFrame = 10;
	
	//==============================================
	void Awake()
	{
		CreateUI ();
	}

	public void UpdateDisplay (bool isCheckEffectHide = false)
	{
		CreateUI ();

		CRoleUnitData roleData = CData.role.GetRoleByID (CGlobalData.nowSelectRoleID);
		
		if (roleData != null) {
			m_saveRoleTypeID =  roleData.nTypeID;
		}

		// The same role as the last call means the star cells are already built, so this call only
		// animates; otherwise the cells are rebuilt below from the role's current tier.
		bool isDontNeedCheck = (m_saveRoleID == CGlobalData.nowSelectRoleID);

		if (isDontNeedCheck == false) {
			m_saveRoleID = CGlobalData.nowSelectRoleID;
			m_nowDisplayRoleTypeID = m_saveRoleTypeID;
			// Zeroing the send time lifts the OnBtnUpgradeClick throttle for the newly selected
			// role once the game has run past DELAY_TIME seconds.
			m_nSendMessageTime = 0f;
			m_btnUpgrade.isGrayModel = false;
		} else {
			//改为一颗星星一颗星星亮起
			bool isStopCheck = false;
			
			if(m_nowDisplayRoleTypeID <= m_saveRoleTypeID) {
				// Unlocks only the first still-locked star whose tier is at or below the displayed
				// tier, so each call lights a single star.
				for(int idx = 0; idx < m_starList.Count; idx++) {
					if(m_starList[idx].locked && m_starList[idx].roleTypeID <= m_nowDisplayRoleTypeID) {
						m_starList[idx].locked = false;
						if(idx < m_starEffectList.Count) {
							isStopCheck = true;
							// Deactivating and then reactivating restarts the star's effect even
							// if it was already active.
							m_starEffectList[idx].gameObject.SetActive(false);
							m_starEffectList[idx].gameObject.SetActive(true);
							break;
						}
					}
				}
			}
			if(isStopCheck) {
				// CancelInvoke drops any earlier pending CheckNext, so only one check runs, 0.5
				// seconds after the latest star lit.
				CancelInvoke ();
				Invoke ("CheckNext", 0.5f);
			}
			else if(isCheckEffectHide) {
				HiddenAllEffect();
			}
		}
		
		CRoleTypeUnitConfig nowCfg = CConfig.RoleType.GetRoleTypeByID (m_nowDisplayRoleTypeID);
		
		if (nowCfg != null && roleData != null) {
			// Example: star IDs 101 to 105 with displayed tier 103. Here 104 becomes nextStarCfg,
			// the fragments for 104 and 105 are summed, the stars at indexes 3 and 4 are locked,
			// and the lines after indexes 0 and 1 are shown.
			nMaxFragmentNeed = 0;
			
			// roleData is dereferenced here, so this block runs only when the selected role
			// exists.
			List<CRoleTypeUnitConfig> list = CConfig.RoleType.GetAllStarConfigListByID (roleData.nTypeID);
			CRoleTypeUnitConfig nextStarCfg = null;
			
			// Star configs and cells are matched by index; cells beyond the type's star count are
			// hidden.
			for (int i = 0; i < m_starList.Count; i++) {
				if (i < list.Count) {
					if (list[i].nID > nowCfg.nID) {
						if(nextStarCfg == null) {
							nextStarCfg = list[i];
						}
						
						CRoleUpgradeStarUnitConfig upgradeCfg = CConfig.RoleUpgradeStar.GetRoleUpgradeStarConfig (list[i].nID);
						if(upgradeCfg != null) {
							nMaxFragmentNeed += upgradeCfg.nFragmentAmount;
						}
					}
					
					// Cell data is written only on a rebuild; on an animation step the locked
					// flags set by the star-by-star loop above are kept.
					if(isDontNeedCheck == false) {
						m_starList [i].gameObject.SetActive (true);
						m_starList [i].roleTypeID = list[i].nID;
						m_starList [i].nTalentID = list[i].nActiveTalentTypeID;
						
						bool locked = list[i].nID > nowCfg.nID;
						m_starList [i].locked = locked;
						m_starList [i].showLine = false;
						
						if(i > 0 && list[i].nID <= nowCfg.nID) {
							m_starList[i - 1].showLine = true;
						}
					}
				} else {
					m_starList [i].gameObject.SetActive (false);
				}
			}
			
			m_itemSoulIcon.SetData (nowCfg.nFragMentTypeID, 0, nMaxFragmentNeed, false, false, 0, false, false);
			
			// With no star above the displayed tier the role is at maximum stars, so cost and
			// buttons are hidden and the max-star tip is shown.
			if(nextStarCfg == null) {
				m_goActButtons.SetActive(false);
				m_goSoulLayer.SetActive(false);
				m_goMaxStarTip.SetActive(true);
			} else {
				m_goActButtons.SetActive(true);
				m_goSoulLayer.SetActive(true);
				m_goMaxStarTip.SetActive(false);
				
				UpdateCostByConfig(nextStarCfg, nMaxFragmentNeed);
				
				m_btnExchange.gameObject.SetActive(true);
				m_btnUpgrade.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Runs from Invoke after a star lights. Once the display reaches the real tier, zeroing
	/// m_saveRoleID makes the following UpdateDisplay take the rebuild path, and the event marks
	/// the end of the star animation.
	/// </summary>
	void CheckNext() {
		if (m_nowDisplayRoleTypeID >= m_saveRoleTypeID) {
			m_saveRoleID = 0;
			m_saveRoleTypeID = 0;
			UpdateDisplay(true);
			
			EventDispatcher.GameWorld.DispatchEvent("roleInfoStarMovieSuccess", new object[0]);
		}
	}

	void HiddenAllEffect ()
	{
		for (int i = 0; i < m_starEffectList.Count; i++) {
			m_starEffectList[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Called after a star upgrade. For the same role it moves m_saveRoleTypeID to the role's new
	/// type so Update starts stepping the stars, and it returns false only when the big-star value
	/// rose between the old and new types. It always ends by refreshing the view; a different
	/// selected role gets a rebuild and true.
	/// </summary>
	public bool CheckPlayUpgradeEffect() {		
		CAttribUnitData attribData1 = null;
		CAttribUnitData attribData2 = null;
		
		if (CGlobalData.nowSelectRoleID == m_saveRoleID) {
			CRoleTypeUnitConfig saveCfg = CConfig.RoleType.GetRoleTypeByID (m_saveRoleTypeID);
			
			if (saveCfg != null) {
				CRoleUnitData saveData = CData.role.GetRoleByID (CGlobalData.nowSelectRoleID);
				
				if (saveData != null) {
					attribData1 = CAttribData.GetRoleAttribData (m_saveRoleTypeID, saveData.nLevel, saveData.nRank);
					attribData2 = CAttribData.GetRoleAttribData (saveData);
					
					m_saveRoleTypeID = saveData.nTypeID;
					
					CRoleTypeUnitConfig nowCfg = CConfig.RoleType.GetRoleTypeByID (saveData.nTypeID);
					
					if (nowCfg != null && nowCfg.nRoleBigStar > saveCfg.nRoleBigStar) {
						//中间有大星级提升
						UpdateDisplay(false);
						return false;
					}
				}
			}
		}
		
		UpdateDisplay (false);
		return true;
	}
	
	void Update()
	{
		if(m_nowDisplayRoleTypeID < m_saveRoleTypeID) {
			m_nDelayFrame++;
			
			if(m_nDelayFrame >= m_nMaxDelayFrame) {
				m_nDelayFrame = 0;
				// Each step jumps to the next small-star tier and calls UpdateDisplay, which
				// lights one star.
				CRoleTypeUnitConfig nextConfig = CConfig.RoleType.GetNextSmallStarConfigByID(m_nowDisplayRoleTypeID);
				if(nextConfig != null) {
					m_nowDisplayRoleTypeID = nextConfig.nID;
					UpdateDisplay(false);
				}
			}
		}
		
		// Restores the upgrade button DELAY_TIME seconds after the last request, whether or not
		// the role has changed.
		if (m_btnUpgrade.isGrayModel && Time.time - m_nSendMessageTime > DELAY_TIME) {
			m_btnUpgrade.isGrayModel = false;
		}
	}

	
	/// <summary>
	/// Shows the cost of the next star (cfg), turning amounts short of it to the warning color, and
	/// fills the bar with owned fragments against nMaxFragment, the total for all remaining stars.
	/// </summary>
	void UpdateCostByConfig (CRoleTypeUnitConfig cfg, int nMaxFragment)
	{
		CRoleUpgradeStarUnitConfig upgradeCfg = CConfig.RoleUpgradeStar.GetRoleUpgradeStarConfig (cfg.nID);
		
		if (upgradeCfg != null) {
			// Fragments the player currently owns of this star's fragment type.
			int needAmount = CData.item.GetAmountByTypeID (cfg.nFragMentTypeID);
			
			m_soulAmount.SetItemType (cfg.nFragMentTypeID, upgradeCfg.nFragmentAmount, string.Empty);
			m_soulAmount.SetAmountColor (CommonDefine.COL_FONT_NORMAL);
			
			if (needAmount < upgradeCfg.nFragmentAmount) {
				m_soulAmount.SetAmountColor (CommonDefine.COL_FONT_WARRING);
			}
			
			int moneyCost = upgradeCfg.GetMoneyCost();
			
			m_costAmount.SetItemType (1, moneyCost, string.Empty);
			m_costAmount.SetAmountColor (CommonDefine.COL_FONT_NORMAL);
			
			if (CData.playerInfo.nMoney < moneyCost) {
				m_costAmount.SetAmountColor (CommonDefine.COL_FONT_WARRING);
			}
			
			// Example: 30 owned against 120 needed gives 0.25 and the label 30/120; owning more
			// than needed clamps the bar to full.
			float tValue = needAmount * 1.0f / nMaxFragment;
			tValue = tValue > 1 ? 1: tValue;
			m_sliderFragment.value = tValue;
			m_sliderFragment.label = needAmount + "/" + nMaxFragment;
		}
	}

	/// <summary>
	/// Looks up each child once and caches it, so repeated calls from UpdateDisplay cost little.
	/// The star paths expect children sprStar1 to sprStar5, each with an effect child.
	/// </summary>
	void CreateUI ()
	{
		if (m_itemSoulIcon == null) {
			m_itemSoulIcon = transform.FindChild("SoulInfo/SoulIcon").GetComponent<ItemIconObject>();
			m_itemSoulIcon.isShowDragPanel = true;
		}
		
		if (m_sliderFragment == null) {
			m_sliderFragment = transform.FindChild("SoulInfo/SoulBar").GetComponent<UIShadeProgressBar>();
			m_sliderFragment.value = 0f;
		}
		
		if (m_soulAmount == null) {
			m_soulAmount = transform.FindChild("SoulInfo/SoulAmount").GetComponent<UIImageItemObject>();
			m_soulAmount.isShowDragPanel = true;
		}
		
		if (m_costAmount == null) {
			m_costAmount = transform.FindChild("SoulInfo/MoneyAmount").GetComponent<UIImageItemObject>();
			m_costAmount.isShowDragPanel = true;
		}
		
		if (m_labelTip == null) {
			m_labelTip = transform.FindChild("ActiveInfo/txtTip").GetComponent<UILabel>();
			m_labelTip.text = "";
		}
		
		if (m_btnAddSoul == null) {
			m_btnAddSoul = transform.FindChild("SoulInfo/BtnAdd").GetComponent<ExButton>();
			m_btnAddSoul.onClick.Add(new EventDelegate(OnBtnAddSoulClick));
		}
		
		if (m_btnExchange == null) {
			m_btnExchange = transform.FindChild("ActiveInfo/btnExchange").GetComponent<ExButton>();
			m_btnExchange.onClick.Add(new EventDelegate(OnBtnExchangeClick));
		}
		
		if (m_btnUpgrade == null) {
			m_btnUpgrade = transform.FindChild("ActiveInfo/btnUpgrade").GetComponent<ExButton>();
			m_btnUpgrade.onClick.Add(new EventDelegate(OnBtnUpgradeClick));
		}
		
		if (m_starList.Count == 0) {
			for (int i = 1; i <= 5; i++) {
				string tPath = "StarInfo/sprStar" + i;
				RoleGrowUpSubRoleStarCell cell = transform.FindChild (tPath).GetComponent<RoleGrowUpSubRoleStarCell> ();
				m_starList.Add (cell);
			}
		}
		
		if (m_starEffectList.Count == 0) {
			for (int i = 1; i <= 5; i++) {
				string tPath = "StarInfo/sprStar" + i + "/UI_ShengXing_1";
				GameObject goEffect = transform.FindChild (tPath).gameObject;
				m_starEffectList.Add (goEffect);
				
				NGUITools.RegisterUIEffect(goEffect);
			}
		}
		
		// These layers start hidden; UpdateDisplay shows the right ones once the role's configs
		// are found.
		if (m_goActButtons == null) {
			m_goActButtons = transform.FindChild ("ActiveInfo").gameObject;
			m_goActButtons.SetActive(false);
		}
		
		if(m_goSoulLayer == null) {
			m_goSoulLayer = transform.FindChild("SoulInfo").gameObject;
			m_goSoulLayer.SetActive(false);
		}
		
		if(m_goMaxStarTip == null) {
			m_goMaxStarTip = transform.FindChild("sprSuccess").gameObject;
			m_goMaxStarTip.SetActive(false);
		}
	}

	void OnBtnAddSoulClick ()
	{
		CRoleUnitData roleData = CData.role.GetRoleByID (CGlobalData.nowSelectRoleID);
		
		if (roleData != null) {
			CRoleTypeUnitConfig nowCfg = CConfig.RoleType.GetRoleTypeByID (roleData.nTypeID);
			
			if (nowCfg != null) {
				// Uses nMaxFragmentNeed from the last UpdateDisplay, so the tip shows the
				// fragments for all remaining stars.
				CUIPanelContral.ShowItemInfoTipsPanel (new ItemTipsInfo (0, nowCfg.nFragMentTypeID, nMaxFragmentNeed, -1, 0, 0, 0, 1), true, true, true);
			}
		}
	}

	void OnBtnExchangeClick ()
	{
		CUIPanelContral.ShowRoleFragmentExchangePanel ();
	}

	void OnBtnUpgradeClick ()
	{
		// Ignores clicks within DELAY_TIME seconds of the previous request.
		if((Time.time - m_nSendMessageTime) < DELAY_TIME) {
			return;
		}
		
		CRoleUnitData roleData = CData.role.GetRoleByID (CGlobalData.nowSelectRoleID);
		if (roleData != null) {
			CRoleTypeUnitConfig nowCfg = CConfig.RoleType.GetRoleTypeByID (roleData.nTypeID);
			if(nowCfg != null) {
				List<CRoleTypeUnitConfig> list = CConfig.RoleType.GetAllStarConfigListByID (roleData.nTypeID);
				CRoleTypeUnitConfig first = null;
				// Only the first star above the current tier is checked. Missing fragments open
				// the fragment tip and missing money opens the money panel; only when both suffice
				// is the request sent and the button grayed.
				for (int i = 0; i < m_starList.Count; i++) {
					if (i < list.Count) {
						if(first == null && list[i].nID > nowCfg.nID) {
							first = list[i];
							
							CRoleUpgradeStarUnitConfig upgradeCfg = CConfig.RoleUpgradeStar.GetRoleUpgradeStarConfig (first.nID);
							if(upgradeCfg != null) {
								int needAmount = CData.item.GetAmountByTypeID (first.nFragMentTypeID);
								
								if(needAmount < upgradeCfg.nFragmentAmount) {
									CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0, first.nFragMentTypeID, 0, -1, 0, 0, 0, 1), true, true, true);
									return;
								}
								
								int moneyCost = upgradeCfg.GetMoneyCost();
								if(CData.playerInfo.nMoney < moneyCost) {
									CUIPanelContral.ShowMoneyBuyPanel();
									return;
								}
								
								m_nSendMessageTime = Time.time;
								m_btnUpgrade.isGrayModel = true;
								CData.role.UpgradeRoleStar(CGlobalData.nowSelectRoleID);
							}
						}
					}
				}
			}
		}
	}
}
