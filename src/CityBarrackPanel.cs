/*
 * Drives the city barrack screen, which has five fixed general slots for guard indexes 1 to 5 and
 * a soldier list for guard index 6 upward that is rebuilt on each refresh. Awake resolves every
 * widget and sub-panel through CreateUI, then registers event handlers that OnDestroy must remove
 * in matching pairs. Loading the panel, battles and occupation events send queries through
 * CData.cityInfo. The strOccupyCityQuery event, or an UpdateUIPanel event carrying this panel's
 * id, then calls UpdateUI, which sorts generals and soldiers by guard index and refreshes every
 * item. Clicking any slot re-dispatches the open-challenge event, and this panel handles it by
 * opening the governor sub-panel for index 1 or the general challenge sub-panel for any other
 * index.
 */
using UnityEngine;
using System.Collections.Generic;


public class CityBarrackPanel : MonoBehaviour
{
	GameObject m_goMainPanel;
	GameObject m_goSoldierItem;
	GameObject m_goPotionTip;
	UILabel m_labelPotionTipOne;
	UILabel m_labelPotionTipTotal;
	UILabel m_labelSoldierNumber;
	UITable m_tableSoldier;
	UILabel m_labelCityName;
	UILabel m_labelAttackWareHousePrize; 
	UILabel m_labelLifeBouns;

	UILabel m_labelHp;
	UILabel m_labelCeaseFire;
	UILabel m_labelCityMasterFightTime;
	UISprite m_spriteHp;
	UITexture m_textureCity;

	CityBarrackPanelSubInfo		m_subChallengePanel;
	CityBarrackPanelSubInfoGovernor m_subChellengeGovernorPanel;
	CityMasterHPExchangePanel m_subHpExchangePanel;

	/// <summary>
	/// General slot items are created once in CreateUI, and their position in this list is read as
	/// guard index position + 1.
	/// </summary>
	List<CityBarrackGeneralsItem> m_listGeneralsItem = new List<CityBarrackGeneralsItem>();
	/// <summary>
	/// Soldier slot items are destroyed and recreated on every UpdateSoldier call.
	/// </summary>
	List<CityBarrackSoldierItem> m_listSoliderItem = new List<CityBarrackSoldierItem>();

	/// <summary>
	/// The sorted generals and soldiers of the current city; UpdateUI replaces both lists on each
	/// refresh.
	/// </summary>
	List<CCityOfficalInfoSub> m_listGenerals = new List<CCityOfficalInfoSub>();
	List<CCityOfficalInfoSub> m_listSolider= new List<CCityOfficalInfoSub>();

    // prestige
    UILabel txtPrestige;
	/// <summary>
	/// CreateUI runs first because several handlers registered below use the labels and sub-panels
	/// it resolves. Each Regist here has a matching UnRegist in OnDestroy, so keep the two lists in
	/// step when adding or removing an event.
	/// </summary>
	void Awake()
	{
		CreateUI();

		Utils.UIOnClick( gameObject, "panel_main/btn_help", OnBtnHelp );
        Utils.UIOnClick(gameObject, "panel_main/PrestigeInfo/BtnExchange", OnBtnExchangeClick);

		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete );
		EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI );
		EventDispatcher.GameWorld.Regist("strOccupyCityRoleSet",OnCityRoleSet);
		EventDispatcher.GameWorld.Regist("strOccupyBattle",OnCityBattle);
		EventDispatcher.GameWorld.Regist("strOccupyCityQuery",OnQueryCityInfo);
		EventDispatcher.GameWorld.Regist("str_occupy_city_open_challenge_panel",OnOpenChallengePanel);
		EventDispatcher.GameWorld.Regist("strOccupyBuyBattleTimes",OnPurchaseBattleTimes);
		EventDispatcher.GameWorld.Regist("str_occupy_city_clear_cd",OnEventClearCityRetreatCD);
		EventDispatcher.GameWorld.Regist("str_occupy_city_show_hp_purchase_panel",OnEventShowHpPurchasePanel);
		EventDispatcher.GameWorld.Regist("str_occupy_city_show_hp_potion_tip",OnEventShowHpPotionTip);
		EventDispatcher.GameWorld.Regist("str_occupy_city_master_event",OnEventCityMasterOccupy);
		EventDispatcher.GameWorld.Regist("str_occupy_city_prefer_fail_time",OnEventCityMasterOccupyFailTime);
		EventDispatcher.GameWorld.Regist("str_occupy_city_prefer_fail_force",OnEventCityMasterOccupyFailForce);
		EventDispatcher.GameWorld.Regist("STR_OCCUPY_CITY_PREFER_FAIL_CD",OnEventCityMasterOccupyFailCD);
		EventDispatcher.GameWorld.Regist("str_city_prefect_opt_buy_life",OnEventCityMasterBuyLife);
		EventDispatcher.GameWorld.Regist("strActCityPrefecterBox", OnBoxAwardInfo);

	}

	/// <summary>
	/// Removes exactly the handlers that Awake registered, using the same event names and methods.
	/// </summary>
	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete );
		EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI );
		EventDispatcher.GameWorld.UnRegist("strOccupyCityRoleSet",OnCityRoleSet);
		EventDispatcher.GameWorld.UnRegist("strOccupyBattle",OnCityBattle);
		EventDispatcher.GameWorld.UnRegist("strOccupyCityQuery",OnQueryCityInfo);
		EventDispatcher.GameWorld.UnRegist("str_occupy_city_open_challenge_panel",OnOpenChallengePanel);
		EventDispatcher.GameWorld.UnRegist("strOccupyBuyBattleTimes",OnPurchaseBattleTimes);
		EventDispatcher.GameWorld.UnRegist("str_occupy_city_clear_cd",OnEventClearCityRetreatCD);
		EventDispatcher.GameWorld.UnRegist("str_occupy_city_show_hp_purchase_panel",OnEventShowHpPurchasePanel);
		EventDispatcher.GameWorld.UnRegist("str_occupy_city_show_hp_potion_tip",OnEventShowHpPotionTip);
		EventDispatcher.GameWorld.UnRegist("str_occupy_city_master_event",OnEventCityMasterOccupy);
		EventDispatcher.GameWorld.UnRegist("str_occupy_city_prefer_fail_time",OnEventCityMasterOccupyFailTime);
		EventDispatcher.GameWorld.UnRegist("str_occupy_city_prefer_fail_force",OnEventCityMasterOccupyFailForce);
		EventDispatcher.GameWorld.UnRegist("STR_OCCUPY_CITY_PREFER_FAIL_CD",OnEventCityMasterOccupyFailCD);
		EventDispatcher.GameWorld.UnRegist("str_city_prefect_opt_buy_life",OnEventCityMasterBuyLife);
		EventDispatcher.GameWorld.UnRegist("strActCityPrefecterBox", OnBoxAwardInfo);
	}

	/// <summary>
	/// Resolves children by fixed hierarchy paths, so renaming objects in the prefab breaks these
	/// lookups.
	/// </summary>
	void CreateUI()
	{
		m_goMainPanel = Utils.FindChildByPath( gameObject, "panel_main" );

		GameObject goGeneralArea = Utils.FindChildByPath(m_goMainPanel, "generals_area");
		// Looks for generals_item_0 to generals_item_4 and skips missing objects. UpdateGenerals
		// reads list position i as guard index i + 1, so the order of this list matters.
		for( int i = 0; i < 5; ++i )
		{
			string strName = string.Format("generals_item_{0}", i);
			GameObject go = Utils.FindChildByPath(goGeneralArea, strName);
			if( go != null )
			{
				CityBarrackGeneralsItem item = CityBarrackGeneralsItem.Get(go);
				CCityOfficalInfoSub newInfo = new CCityOfficalInfoSub();
				newInfo.nCityGuardIndex = i + 1;
				// A user id of -1 marks a placeholder. OnOpenChallengePanel ignores any info whose
				// user id is below 0, so clicking an unfilled slot opens nothing.
				newInfo.nUserID = -1;
				item.SetData(newInfo, 0);
				m_listGeneralsItem.Add(item);
			}

		}

		GameObject goSoliderArea = Utils.FindChildByPath(m_goMainPanel, "soldier_area");
		m_labelSoldierNumber = Utils.FindChildComponentByPath<UILabel>(goSoliderArea, "label_soldier_num");
		m_tableSoldier = Utils.FindChildByPath(goSoliderArea, "Scroll View/Table").GetComponent<UITable>();
		// soldier_item is only a template. It is hidden here and cloned under the table once for
		// each soldier slot in UpdateSoldier.
		m_goSoldierItem = Utils.FindChildByPath(goSoliderArea, "Scroll View/Table/soldier_item");
		Utils.SetActiveSafety(m_goSoldierItem, false);

		// 统帅血量
		Utils.AttachComponentByPath<UILabel>(ref m_labelHp, transform, "panel_main/generals_area/LabelHp");
		Utils.AttachComponentByPath<UILabel>(ref m_labelCeaseFire, transform, "panel_main/generals_area/LabelCeaseFire");
		// The cease-fire label and the HP bar stay invisible until UpdateGenerals finds an
		// occupied governor slot.
		m_labelCeaseFire.alpha = 0.0f;
		Utils.AttachComponentByPath<UISprite>(ref m_spriteHp, transform, "panel_main/generals_area/SpriteHp");
		m_spriteHp.alpha = 0.0f;


		Utils.AttachComponentByPath<CityBarrackPanelSubInfo>(ref m_subChallengePanel, transform, "panel_challenge");
		// All three sub-panels start inactive. Later handlers check activeInHierarchy to see which
		// one is open.
		Utils.SetActiveSafety(m_subChallengePanel, false);

		Utils.AttachComponentByPath<CityBarrackPanelSubInfoGovernor>(ref m_subChellengeGovernorPanel, transform, "panel_challenge_governor");
		Utils.SetActiveSafety(m_subChellengeGovernorPanel, false);

		Utils.AttachComponentByPath<CityMasterHPExchangePanel>(ref m_subHpExchangePanel, transform, "panel_hp_purchase");
		Utils.SetActiveSafety(m_subHpExchangePanel, false);

		Utils.AttachGameObjectByPath(ref m_goPotionTip, transform, "panel_master_potion_tip");
		// The potion tip stays hidden until OnEventShowHpPotionTip opens it, and clicking its Mask
		// hides it again.
		Utils.SetActiveSafety(m_goPotionTip, false);
		Utils.AttachComponentByPath<UILabel>(ref m_labelPotionTipOne, transform, "panel_master_potion_tip/LabelOne");
		Utils.AttachComponentByPath<UILabel>(ref m_labelPotionTipTotal, transform, "panel_master_potion_tip/LabelTotal");

		Utils.AttachComponentByPath<UILabel>(ref m_labelAttackWareHousePrize, transform, "panel_main/LabelAttackWarehousePrize");
		// UpdateCityInfo makes the prize label visible.
		m_labelAttackWareHousePrize.alpha = 0.0f;

		Utils.AttachComponentByPath<UILabel>(ref m_labelCityMasterFightTime, transform, "panel_main/generals_area/LabelTime");

		Utils.AttachComponentByPath<UILabel>(ref m_labelLifeBouns, transform, "panel_master_potion_tip/LabelLifeBouns");

		// prestige
		ExDragButton dragBtn = Utils.FindChildComponentByPath<ExDragButton>(m_goMainPanel.gameObject,"PrestigeInfo/BtnPrestige");
		// The prestige button is optional. Its tip uses cityTaskKey, the same item type that
		// UpdatePresigeInfo counts.
		if(dragBtn)
		{
			dragBtn.SetTipsData(0,CommonDefine.cityTaskKey,1,false,false);
		}
		// The label starts empty, and UpdatePresigeInfo writes the count on each UpdateUI.
		txtPrestige = m_goMainPanel.transform.FindChild ("PrestigeInfo/BtnPrestige/txtValue").GetComponent<UILabel> () as UILabel;
		if (txtPrestige) {
			txtPrestige.text = string.Empty;
		}

		m_labelCityName = Utils.FindChildComponentByPath<UILabel>(m_goMainPanel, "city_info/LabelCityName");
		m_textureCity = Utils.FindChildComponentByPath<UITexture>(m_goMainPanel, "city_info/TextureCity");

		Utils.UIOnClick( gameObject, "panel_main/BtnWarehouse", OnClickBtnWarehouse);
		Utils.UIOnClick(gameObject, "panel_master_potion_tip/Mask", OnClickMaskPotionTip);
		Utils.UIOnClick( gameObject, "panel_main/BtnBattleRank", OnBtnBattleRankClick);

	}

	/// <summary>
	/// Does nothing until city info has arrived. Both lists are sorted before the item updates
	/// because UpdateGenerals and UpdateSoldier match entries by guard index, and UpdateSoldier
	/// also expects the last soldier to hold the highest index.
	/// </summary>
	void UpdateUI()
	{
		if( CData.cityInfo.nowCityOfficalInfo == null )
		{
			return;
		}

		// 官员
		m_listGenerals = CData.cityInfo.nowCityOfficalInfo.GetGenerals();
		m_listGenerals.Sort(SortByIdx);

		// 士兵
		m_listSolider = CData.cityInfo.nowCityOfficalInfo.GetSoldier();
		m_listSolider.Sort(SortByIdx);

		UpdateGenerals();
		UpdateSoldier();
		UpdateOfficalTip();
        UpdatePresigeInfo();
		UpdateCityInfo();

		m_subChallengePanel.UpdateUI();
		m_subChellengeGovernorPanel.UpdateUI();

	}

	/// <summary>
	/// The event is shared by many panels, and only the id of this panel triggers a refresh.
	/// </summary>
	object OnUpdateUI( params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int>( 0, objs );
		if( nPanelID == CUIIDDefine.UI_CITY_BARRACK_PANEL )
		{
			UpdateUI();
		}

		return null;
	}

	/// <summary>
	/// Shows the "stationed" tip only when a previous guard position was recorded (0 or more), the
	/// position changed, and the new one is not 0. For example, last 0 then now 3 shows the tip,
	/// and last 3 then now 0 does not. While the stored value is negative, the call only records
	/// the position.
	/// </summary>
	void UpdateOfficalTip()
	{
		int nGuardIndex = CData.cityInfo.GetCurrentCityGuardPosId();

		if( CGlobalData.nLastGuardIndexCurrentCity >= 0 &&
		   CGlobalData.nLastGuardIndexCurrentCity != nGuardIndex &&
		   nGuardIndex != 0 )
		{
			string strCityName = CConfig.CityType.GetCityName(CData.cityInfo.nowCityOfficalInfo.nCityID);
			string strTipOne = CConfig.CString.FormatStr("city_offical_stationed_success", strCityName,
			                                       CConfig.Officer.GetOfficerName(CData.cityInfo.nowCityOfficalInfo.GetCityLevel(),CData.cityInfo.GetCurrentCityGuardPosId()));
			CUIPanelContral.AddSafetyTextTips(strTipOne);
		}

		// The next call compares against this value.
		CGlobalData.nLastGuardIndexCurrentCity = nGuardIndex;
	}

	/// <summary>
	/// For each slot position i, takes the general whose guard index is i + 1, or an empty info
	/// with that index if none exists. Each slot also gets its retreat CD for the selected city.
	/// </summary>
	void UpdateGenerals()
	{
		for( int i = 0; i < m_listGeneralsItem.Count; ++i )
		{
			if( m_listGeneralsItem[i] == null )
			{
				continue;
			}

			CCityOfficalInfoSub info = m_listGenerals.Find((x) =>
			{
				return x.nCityGuardIndex == i + 1;
			});

			if (info == null)
			{
				info = new CCityOfficalInfoSub();
				info.nCityGuardIndex = i + 1;
			}
            
			int retreatCD = CData.cityInfo.GetCityRetreatCD(CGlobalData.nowSelectCity.nID, info.nCityGuardIndex);
			m_listGeneralsItem[i].SetData(info, retreatCD);
			Utils.UIOnClick(m_listGeneralsItem[i].gameObject, OnBtnPlayer);

			// Guard index 1 is the governor slot, and only this slot drives the HP display and the
			// war-time label.
			if (info.nCityGuardIndex == 1)
			{
				if (info.nUserID != 0) {
					// Life is treated as per-mille: the absolute value is capped at 1000 and
					// scaled to the fill. For example, 750 gives a fill of 0.75, -300 gives 300
					// and a fill of 0.3, and 1500 gives 1000 and a fill of 1.0.
					int life = Mathf.Abs(CData.cityInfo.nowCityOfficalInfo.nLifePercent);
					life = Mathf.Min(1000,life);
					m_labelHp.text = Utils.GetPercentText(life);
					m_labelHp.alpha = 1.0f;

					m_spriteHp.fillAmount = life * 0.001f;
					m_spriteHp.alpha = 1.0f;
					// The cease-fire label is shown only outside city-master war time.
					if( CData.cityInfo.IsCityMasterWarTime() )
					{
						m_labelCeaseFire.alpha =0.0f;
					}
					else
					{
						m_labelCeaseFire.alpha =1.0f;
					}
				} else {
					m_labelHp.alpha = 0.0f;
					m_spriteHp.alpha = 0.0f;
				}
				m_labelCityMasterFightTime.text = CData.cityInfo.GetCityMasterWarTimeText();
			}
				
		}

	}

	/// <summary>
	/// Old soldier items are destroyed first, so the table only ever holds items from the latest
	/// data. A city with no config leaves the table empty.
	/// </summary>
	void UpdateSoldier()
	{
		for( int i = 0; i < m_listSoliderItem.Count; ++i )
		{
			if( m_listSoliderItem[i] == null )
			{
				continue;
			}
			m_listSoliderItem[i].DestroyMe();
		}

		m_listSoliderItem.Clear();

		if( CData.cityInfo.nowCityOfficalInfo == null )
		{
			return;
		}

		CCityTypeUnitConfig cityConf = CConfig.CityType.GetCityByID(CData.cityInfo.nowCityOfficalInfo.nCityID);
		if( cityConf != null )
		{

			// In unlimited-occupy cities, one item is built per soldier entry, and the local
			// player's entry always comes first.
			if( CConfig.CityType.IsUnlimitOccupy(CData.cityInfo.nowCityOfficalInfo.GetCityLevel()))
			{
				m_labelSoldierNumber.text = CConfig.CString.GetStr("city_occupy_unlimit_solider_num");
				CCityOfficalInfoSub sub = m_listSolider.Find( (x) =>{
					return x.nUserID == CData.playerInfo.nAccountID;
				});

				if( sub == null )
				{
					sub = new CCityOfficalInfoSub();
					// If the player has no entry, a blank one is added at the front. Its index is
					// one past the last soldier's index, or 6 when there are none; for example,
					// soldiers at 6, 7 and 8 give a blank at 9. The sort in UpdateUI makes the
					// last element the highest index.
					if( m_listSolider.Count > 0 )
					{
						sub.nCityGuardIndex = m_listSolider[m_listSolider.Count - 1].nCityGuardIndex + 1;
					}
					else
					{
						sub.nCityGuardIndex = 6;
					}

					m_listSolider.Insert(0, sub);
				}
				else
				{
					int index = m_listSolider.IndexOf(sub);
					// An existing player entry is moved to position 0 rather than duplicated.
					Utils.MoveItemOfList(m_listSolider, index, 0);
				}

				for( int i = 0; i < m_listSolider.Count; ++i )
				{
					GameObject inst = NGUITools.AddChild(m_tableSoldier.gameObject, m_goSoldierItem);
					inst.SetActive(true);
					CityBarrackSoldierItem item = CityBarrackSoldierItem.Get(inst);
					// Items in unlimited mode always get a retreat CD of 0.
					int retreatCD = 0;
					item.SetData(m_listSolider[i], retreatCD);
					m_listSoliderItem.Add(item);

					Utils.UIOnClick(item.gameObject, OnBtnPlayer);
				}

			}
			else
			{
				// 根据城市配置决定出现多少个
				int cityGuardLimit = cityConf.nGuardArmyLimit - 5;
				m_labelSoldierNumber.text = string.Format("{0}/{1}", m_listSolider.Count, cityGuardLimit);

				for (int i = 0; i < cityGuardLimit; ++i)
				{

					CCityOfficalInfoSub info = m_listSolider.Find((x) =>
					                                              {
						return x.nCityGuardIndex == i + 6;
					});

					if (info == null)
					{
						info = new CCityOfficalInfoSub();
						info.nCityGuardIndex = i + 6;
					}

					GameObject go = NGUITools.AddChild(m_tableSoldier.gameObject, m_goSoldierItem);
					go.SetActive(true);
					CityBarrackSoldierItem item = CityBarrackSoldierItem.Get(go);

					int retreatCD = CData.cityInfo.GetCityRetreatCD(CGlobalData.nowSelectCity.nID, info.nCityGuardIndex);
					item.SetData(info, retreatCD);
					m_listSoliderItem.Add(item);
					Utils.UIOnClick(item.gameObject, OnBtnPlayer);
				}
			}

			
			// Makes the UITable lay out the newly added children.
			m_tableSoldier.repositionNow = true;
		}

	}

	/// <summary>
	/// Called only from UpdateUI after the null check on nowCityOfficalInfo. The prize label shows
	/// the player's counter from GetFunUserTime(78) against the configured limit.
	/// </summary>
	void UpdateCityInfo()
	{
		int nCityID = CData.cityInfo.nowCityOfficalInfo.nCityID;
		CCityTypeUnitConfig cityConf = CConfig.CityType.GetCityByID(nCityID);
		if(cityConf != null)
		{
			CResManager.singleton.LoadCityIconUIRes( m_textureCity, cityConf.nLevel);
			m_labelCityName.text= string.Format("{0}.{1}" ,CConfig.CityType.GetCityLevelText(cityConf.nLevel),cityConf.strName);
		}
		int nShared = CData.playerInfo.GetFunUserTime(78);
		m_labelAttackWareHousePrize.text = string.Format("{0}/{1}" ,nShared, CConfig.Config.nCityMasterDamagePrizeEMoneyLimit);
		m_labelAttackWareHousePrize.alpha = 1.0f;

	}

	/// <summary>
	/// Runs once this panel reports loaded. It queries guard roles and, when a city is selected,
	/// its retreat CD, detail and master life; later events handle the results.
	/// </summary>
	object OnLoadUIComplete( params object[] objs)
	{
		int id = EventDispatcher.GetParamValue<int>( 0, objs );
		if( id == CUIIDDefine.UI_CITY_BARRACK_PANEL )
		{
			CData.cityInfo.QueryCityGuardRoles();
			if (CGlobalData.nowSelectCity != null)
			{
                // 放在这里，保证cd被拖拽以后，重新读信息
				CData.cityInfo.QueryOneCityRetreatCD(CGlobalData.nowSelectCity.nID);
				CData.cityInfo.QueryCityDetail(CGlobalData.nowSelectCity.nID);
				CData.cityInfo.RequestCityMasterRolesLife(CGlobalData.nowSelectCity.nID);
			}

		}
		return null;
	}

	// 城主和士兵选择以后都会触发，panel可以监听，刷新自己的panel
	object OnOpenChallengePanel(params object[] objs)
	{
		// Parameter 0 is the slot info and parameter 1 its retreat CD. Any positive CD shows a tip
		// and opens nothing. Infos with a user id below 0 are ignored, and a sub-panel that is
		// already active is not reset.
		CCityOfficalInfoSub info = EventDispatcher.GetParamValue<CCityOfficalInfoSub>( 0, objs );
		int retreatCD = EventDispatcher.GetParamValue<int>(1, objs);

		// CD
		if (retreatCD > 0)
		{
			CUIPanelContral.ShowTipByKey("city_barrack_cd_tip");
			return null;
		}

		if (info != null && info.nUserID >= 0)
		{
			if (info.nCityGuardIndex == 1)
			{
				if (!m_subChellengeGovernorPanel.gameObject.activeInHierarchy)
				{
					m_subChellengeGovernorPanel.SetData(info, retreatCD);
				}
			}
			else
			{
                // 无限流的 六名士兵是自己
                if( CConfig.CityType.IsUnlimitOccupy(CData.cityInfo.nowCityOfficalInfo.GetCityLevel())   
                   && info.nCityGuardIndex >= 6 
                   && info.nUserID != CData.playerInfo.nAccountID
                   && info.nUserID != 0 )
                {
                    // In unlimited-occupy cities, a soldier slot held by another player (user id
                    // not 0 and not self) opens no challenge panel.
                    return null;
                }

				if (!m_subChallengePanel.gameObject.activeInHierarchy)
				{
					m_subChallengePanel.SetData(info, retreatCD);
				}
			}
		}

		return null;
	}

	// 接口,外面点击某个挑战按钮,会触发这个
	object OnCityRoleSet(params object[] objs)
	{
		// Re-queries CD and detail, then closes whichever challenge sub-panel is open. The else-if
		// means at most one of them is closed.
		if (CGlobalData.nowSelectCity != null)
		{
            // 放在这里，保证cd被拖拽以后，重新读信息
			CData.cityInfo.QueryOneCityRetreatCD(CGlobalData.nowSelectCity.nID);
			CData.cityInfo.QueryCityDetail(CGlobalData.nowSelectCity.nID);
		}

		if( m_subChallengePanel.gameObject.activeInHierarchy )
		{
			m_subChallengePanel.CloseMe();
		}
		else if( m_subChellengeGovernorPanel.gameObject.activeInHierarchy )
		{
			m_subChellengeGovernorPanel.CloseMe();
		}

		return null;
	}

	// 战斗返回
	object OnCityBattle( params object[] objs)
	{
		// After a battle the loading panel is hidden and roles and detail are queried again.
		CUIManager.singleton.HidePanelLoadingPanel();
		CData.cityInfo.QueryCityGuardRoles();
		if (CGlobalData.nowSelectCity != null)
		{
			CData.cityInfo.QueryCityDetail(CGlobalData.nowSelectCity.nID);
		}

		return null;
	}

	object OnQueryCityInfo( params object[] objs)
	{
		// A city query result triggers a full rebuild of generals, soldiers, tip, prestige and
		// city info.
		UpdateUI();
		return null;
	}

	object OnPurchaseBattleTimes( params object[] objs)
	{
		// Both sub-panels update their challenge counts whether or not they are visible.
		m_subChallengePanel.UpdateChallengeTimes();
		m_subChellengeGovernorPanel.UpdateChallengeTimes();
		return null;
	}

	object OnEventShowHpPurchasePanel( params object[] objs)
	{

		// Skips the call while the purchase panel is already open.
		if (!m_subHpExchangePanel.gameObject.activeInHierarchy)
		{
			m_subHpExchangePanel.ShowBuyPanel();
		}
		
		return null;
	}

	object OnEventShowHpPotionTip( params object[] objs)
	{

		// The tip is filled only when it is not already open. The total stays 0 without city info
		// or a master. The local master reads GetFunUserTime(80), and any other master uses
		// nPreferBuyLifePer.
		if (!m_goPotionTip.activeInHierarchy)
		{
			int nAddOne = CConfig.Config.nCityMasterPotionHeal;
			int nAddTotal = 0; // 有可能只有一个药剂,总计就没数据
			
			if( CData.cityInfo.nowCityOfficalInfo != null )
			{
				CCityOfficalInfoSub master = CData.cityInfo.nowCityOfficalInfo.GetMasterInfo();
				if( master != null )
				{
					if( master.nUserID == CData.playerInfo.nAccountID )
					{
						nAddTotal = CData.playerInfo.GetFunUserTime(80);
					}
					else
					{
                        // 城主使用道具恢复血量，暂时使用buylifepercent，每二十会增加m_nLifePercent几
						nAddTotal = CData.cityInfo.nowCityOfficalInfo.nPreferBuyLifePer;
					}
				}
			}

			string strOne = Utils.GetPercentText(nAddOne);
			string strTotal = Utils.GetPercentText(nAddTotal);
			// Both labels use the same format key, once with the per-potion value and once with
			// the total.
			m_labelPotionTipOne.text = CConfig.CString.FormatStr("city_master_hp_potion_tip", strOne);
			m_labelPotionTipTotal.text = CConfig.CString.FormatStr("city_master_hp_potion_tip", strTotal );
            m_labelLifeBouns.text = CConfig.Config.nCityMasterLifeBouns.ToString();
			Utils.SetActiveSafety(m_goPotionTip, true);
		}


		
		return null;
	}

	object OnEventCityMasterOccupy( params object[] objs)
	{
		// After an occupation result the governor panel closes, and roles, master life and detail
		// are queried again.
		m_subChellengeGovernorPanel.CloseMe();
		CData.cityInfo.QueryCityGuardRoles();
		if (CGlobalData.nowSelectCity != null)
		{
			CData.cityInfo.RequestCityMasterRolesLife(CGlobalData.nowSelectCity.nID);
			CData.cityInfo.QueryCityDetail(CGlobalData.nowSelectCity.nID);
		} 

		return null;
	}


	object OnEventCityMasterOccupyFailTime( params object[] objs)
	{
		// Each of the three failure events shows only a fixed tip and changes no state.
		CUIPanelContral.ShowTipByKey("city_master_occupy_fail_time");
		return null;
	}

	object OnEventCityMasterOccupyFailForce( params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("city_master_occupy_fail_force");
		return null;
	}

	object OnEventCityMasterOccupyFailCD( params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("city_master_occupy_fail_cd");
		return null;
	}

	object OnEventCityMasterBuyLife( params object[] objs)
	{
		// After the success tip, master life and detail are queried again so the HP bar refreshes.
		CUIPanelContral.ShowTipByKey("buySuccess");

		if (CGlobalData.nowSelectCity != null)
		{
			CData.cityInfo.RequestCityMasterRolesLife(CGlobalData.nowSelectCity.nID);
			CData.cityInfo.QueryCityDetail(CGlobalData.nowSelectCity.nID);
		} 
		return null;
	}

	/// <summary>
	/// Click handler shared by general and soldier items. It reads the info and CD from the item
	/// and re-dispatches them, so OnOpenChallengePanel on this panel receives the click along with
	/// any other listeners.
	/// </summary>
	void OnBtnPlayer(GameObject go)
	{
		CCityOfficalInfoSub info = null;
		CityBarrackBaseItem comp = go.GetComponent<CityBarrackBaseItem>();
		if( comp != null )
		{
			info = comp.GetInfo();
			int retreatCD = comp.retreatCD;
			EventDispatcher.GameWorld.DispatchEvent("str_occupy_city_open_challenge_panel", info, retreatCD);
		}
	}

	void OnClickBtnWarehouse(GameObject go)
	{
		// Without city info the warehouse button does nothing. Otherwise it shows the stored
		// nPreferEMoney.
		if( CData.cityInfo.nowCityOfficalInfo == null )
		{
			return;
		}

		int nPreferEMoney = CData.cityInfo.nowCityOfficalInfo.nPreferEMoney;

		CUIPanelContral.ShowCityMasterGoldTipPanel(nPreferEMoney);
	}

	void OnClickMaskPotionTip(GameObject go)
	{
		Utils.SetActiveSafety(m_goPotionTip, false);
	}

	void OnBtnHelp(GameObject go)
	{
		CUIPanelContral.ShowHelpPanel( 1003 ); // 城市攻防玩法
	}

	object OnEventClearCityRetreatCD( params object[] objs)
	{
		// Parameter 0 is matched against each item's retreatCDType. The first matching general is
		// used; if there is none, the first matching soldier is used. Only that one item is
		// updated.
		int nCityID = EventDispatcher.GetParamValue<int>( 0, objs );

		CityBarrackBaseItem modifyItem = null;
		CCityOfficalInfoSub info = null;

		for( int i = 0; i < m_listGeneralsItem.Count; ++i )
		{
			if( m_listGeneralsItem[i] == null ) 
			{
				continue;
			}

			if( m_listGeneralsItem[i].retreatCDType == nCityID )
			{

				modifyItem = m_listGeneralsItem[i];
				info = modifyItem.GetInfo();
				break;
			}
		}

		if( modifyItem == null || info == null )
		{
			
			for( int i = 0; i < m_listSoliderItem.Count; ++i )
			{
				if( m_listSoliderItem[i] == null )
				{
					continue;
				}

				if( m_listSoliderItem[i].retreatCDType == nCityID )
				{
					modifyItem = m_listSoliderItem[i];
					info = modifyItem.GetInfo();
					break;
				}
			}
		}

		if( modifyItem != null && info != null )
		{

			// Reads the CD with the one-argument overload keyed by the event's value, then pushes
			// the same info into whichever sub-panel is open, preferring the general challenge
			// panel.
			int retreatCD = CData.cityInfo.GetCityRetreatCD(nCityID);
			modifyItem.SetData(info, retreatCD);

			// 面板
			if( m_subChallengePanel.gameObject.activeInHierarchy )
			{
				m_subChallengePanel.SetData(info, retreatCD);
			}
			else if( m_subChellengeGovernorPanel.gameObject.activeInHierarchy )
			{
				m_subChellengeGovernorPanel.SetData(info,retreatCD);
			}
		}

		return null;
	}

	object OnBoxAwardInfo( params object[] objs)
	{
		List<AwardInfo> listAwardInfo = EventDispatcher.GetParamValue<List<AwardInfo>>( 0, objs );
		// An empty award list shows nothing.
		if( listAwardInfo.Count > 0 )
		{
			CUIPanelContral.ShowAwardPanelByCustom(listAwardInfo, string.Empty);
		}

		return null;
	}

    void UpdatePresigeInfo()
    {
        // Shows how many cityTaskKey items the player holds, the same type used by the prestige
        // button's tip.
        int count = CData.item.GetAmountByTypeID(CommonDefine.cityTaskKey);
        txtPrestige.text = Utils.NumberToString(count,false);
    }
    void OnBtnExchangeClick(GameObject go)
    {
    }

    void OnBtnBattleRankClick(GameObject go)
    {
        // Without a selected city the rank button does nothing.
        if( CGlobalData.nowSelectCity != null )
        {
            CUIPanelContral.ShowCityMasterBattleRankPanel (CGlobalData.nowSelectCity.nID);
        }
    }

	/// <summary>
	/// Sorts ascending by guard index. It is used for both lists so that UpdateSoldier can take the
	/// last soldier as the highest index.
	/// </summary>
	int SortByIdx(CCityOfficalInfoSub a, CCityOfficalInfoSub b)
	{
		return a.nCityGuardIndex.CompareTo(b.nCityGuardIndex);
	}
}
