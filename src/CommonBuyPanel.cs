/*
 * Shows a purchase dialog for extra uses of a limited action, such as strength, battle attempts or
 * resets, and picks one of several child pages from the global CGlobalData.nowCommBuyPanelType.
 * Awake finds the child pages, points their cancel callbacks at the close handler and subscribes
 * to the global dispatcher. A page is chosen only once a LoadUIComplete event names this panel,
 * and it is chosen again whenever a usage-count sync arrives. Each type's Show method gathers the
 * used count, a VIP config ID and the amount one purchase grants, then hands them to
 * CheckPanelDisplay, which compares the count with the VIP limit. Purchase-success events only pop
 * a tip, except the normal duplicate reset, which also closes the panel.
 */
using UnityEngine;

public class CommonBuyPanel : MonoBehaviour
{
	/// <summary>
	/// Child page shown while purchases remain at the current VIP level. All five child pages are
	/// looked up once in CreateUI and start hidden.
	/// </summary>
	private CommonBuySubHasTimePage m_subHasTimePage;
	
	private CommonBuySubNoTimePage m_subNoTimePage;
	
	/// <summary>
	/// Shown when the player is already at the top VIP level, or when no higher level raises the
	/// limit.
	/// </summary>
	private CommonBuySubMaxVIPPage m_subMaxVIPPage;
	
	private CommonBuySubVipNotEnoughPage m_subVipNotEnoughPage;

	private CommonBuySubNormalBuyPage m_subNormalBuyPage;
	
	private ExButton m_btnClose;
	
	/// <summary>
	/// Full-screen mask; a click on it closes the panel just as the close button does.
	/// </summary>
	private GameObject m_goMask;
	
	/// <summary>
	/// UI lookup runs before any subscription, so handlers that touch the child pages find them
	/// set. Each Regist here is paired with an UnRegist of the same name and handler in OnDestroy,
	/// so keep the two lists in step when adding a purchase type.
	/// </summary>
	private void Awake()
	{
		CreateUI();
		
		EventDispatcher.GameWorld.Regist("LoadUIComplete",OnLoadUIComplete);
		EventDispatcher.GameWorld.Regist("strCommonFunUsersSync",OnFunUserSyncEvent);
		
		// Success handlers only show a tip and leave the panel open; the visible page is refreshed
		// by strCommonFunUsersSync, not by these events.
		EventDispatcher.GameWorld.Regist("strengthBuySuccess",OnStrengthBuySuccess);
		EventDispatcher.GameWorld.Regist("proactiveBuySuccess",OnProactiveBuySuccess);
		EventDispatcher.GameWorld.Regist("strTalentBuySuccess",OnTalentPointBuySuccess);
		EventDispatcher.GameWorld.Regist("BuyArenaFightTime",OnArenaFightTimeBuySuccess);
		EventDispatcher.GameWorld.Regist("eventMilitrayDuplicateBuyResetTimeSuccess",OnMilitrayDuplicateResetTimeBuySuccess);
		EventDispatcher.GameWorld.Regist("strTypeBuyTreasureChallengeTimes",OnTreasureActiveBattleTimeBuySuccess);
		EventDispatcher.GameWorld.Regist("strTypeBuyTreasureChallengeResetTimes",OnTreasureActiveResetTimeBuySuccess);
		EventDispatcher.GameWorld.Regist("strActManZuBuyTimes",OnManZuResetTimeBuySuccess);
		EventDispatcher.GameWorld.Regist("actBuyBossBattleTime",OnSingleBossBattleTimeBuySuccess);
		EventDispatcher.GameWorld.Regist("actBGMZBuyTimeSuccess",OnBGMZResetTimeBuySuccess);
		EventDispatcher.GameWorld.Regist("DuplicateTeamBuyFightTimes",OnTeamDuplicateBattleTimeBuySuccess);
		EventDispatcher.GameWorld.Regist("strOccupyBuyBattleTimes",OnCityBattleTimeBuySuccess);
		EventDispatcher.GameWorld.Regist("BuyNormalDuplicateTimesSucc",OnDuplicateResetTimeBuySuccess);
	}
	
	private void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete",OnLoadUIComplete);
		EventDispatcher.GameWorld.UnRegist("strCommonFunUsersSync",OnFunUserSyncEvent);
		
		EventDispatcher.GameWorld.UnRegist("strengthBuySuccess",OnStrengthBuySuccess);
		EventDispatcher.GameWorld.UnRegist("proactiveBuySuccess",OnProactiveBuySuccess);
		EventDispatcher.GameWorld.UnRegist("strTalentBuySuccess",OnTalentPointBuySuccess);
		EventDispatcher.GameWorld.UnRegist("BuyArenaFightTime",OnArenaFightTimeBuySuccess);
		EventDispatcher.GameWorld.UnRegist("eventMilitrayDuplicateBuyResetTimeSuccess",OnMilitrayDuplicateResetTimeBuySuccess);
		EventDispatcher.GameWorld.UnRegist("strTypeBuyTreasureChallengeTimes",OnTreasureActiveBattleTimeBuySuccess);
		EventDispatcher.GameWorld.UnRegist("strTypeBuyTreasureChallengeResetTimes",OnTreasureActiveResetTimeBuySuccess);
		EventDispatcher.GameWorld.UnRegist("strActManZuBuyTimes",OnManZuResetTimeBuySuccess);
		EventDispatcher.GameWorld.UnRegist("actBuyBossBattleTime",OnSingleBossBattleTimeBuySuccess);
		EventDispatcher.GameWorld.UnRegist("actBGMZBuyTimeSuccess",OnBGMZResetTimeBuySuccess);
		EventDispatcher.GameWorld.UnRegist("DuplicateTeamBuyFightTimes",OnTeamDuplicateBattleTimeBuySuccess);
		EventDispatcher.GameWorld.UnRegist("strOccupyBuyBattleTimes",OnCityBattleTimeBuySuccess);
		EventDispatcher.GameWorld.UnRegist("BuyNormalDuplicateTimesSucc",OnDuplicateResetTimeBuySuccess);
	}
	
	/// <summary>
	/// The first event parameter is the ID of the panel that finished loading. Filtering on
	/// COMM_BUY_PANEL stops loads of other panels from redrawing this one.
	/// </summary>
	private object OnLoadUIComplete(params object[] objs)
	{
		int panelID = EventDispatcher.GetParamValue<int>(0, objs);
		if(panelID == CUIConfigConst.COMM_BUY_PANEL)
			InitScreen();
		
		return null;
	}
	
	/// <summary>
	/// Re-runs page selection whenever usage counts are synced. After a purchase, the remaining
	/// count, the cost and the page itself follow the new data, for example has-times turning into
	/// no-times.
	/// </summary>
	private object OnFunUserSyncEvent(params object[] objs)
	{
		UpdateUI();
		
		return null;
	}
	
	/// <summary>
	/// The tip amount applies the activity multiplier, matching what ShowStrengthBuyInfo displays;
	/// a recover value of 120 with a multiplier of 2 reports 240.
	/// </summary>
	private object OnStrengthBuySuccess(object[] objs)
	{
		float recoveValue =  CConfig.Config.strengthBuyRecoverValue * CConfig.ActivityType.GetCopyDoubleAward((int)CommActType.COMM_ACT_TYPE_CUSTOMIZE.STRENGTH_BUY);
		CUIPanelContral.ShowTipByKey("buy_strength_success",recoveValue);
		
		return null;
	}
	
	private object OnProactiveBuySuccess(object[] objs)
	{
		CUIPanelContral.ShowTipByKey("buy_proactive_success",CConfig.Config.proactiveBuyRecoverValue);
		
		return null;
	}
	
	private object OnTalentPointBuySuccess(object[] objs)
	{
		CUIPanelContral.ShowTipByKey("tips_talent_buy_success",CConfig.Config.GetTalentSingleBuyPoint());
		
		return null;
	}
	
	private object OnArenaFightTimeBuySuccess(object[] objs)
	{
		CUIPanelContral.ShowTipByKey("buySuccess");
		
		return null;
	}
	
	private object OnMilitrayDuplicateResetTimeBuySuccess(object[] objs)
	{
		CUIPanelContral.ShowTipByKey("buySuccess");
		
		return null;
	}
	
	private object OnTreasureActiveBattleTimeBuySuccess(params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("buySuccess");
		
		return null;
	}
	
	private object OnTreasureActiveResetTimeBuySuccess(params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("buySuccess");
		
		return null;
	}
	
	private object OnManZuResetTimeBuySuccess(params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("buySuccess");
		
		return null;
	}
	
	private object OnSingleBossBattleTimeBuySuccess(params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("buySuccess");
		return null;
	}
	
	private object OnBGMZResetTimeBuySuccess(params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("buySuccess");
		
		return null;
	}
	
	private object OnTeamDuplicateBattleTimeBuySuccess(params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("buySuccess");
		
		return null;
	}
	
	private object OnCityBattleTimeBuySuccess(params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("buySuccess");
		
		return null;
	}
	
	/// <summary>
	/// Unlike the other success handlers, this one also closes the panel after the tip.
	/// </summary>
	private object OnDuplicateResetTimeBuySuccess(params object[] objs)
	{
		CUIPanelContral.ShowTipByKey("buySuccess");
        OnBtnCloseClickEvent();
		return null;
	}
	
	/// <summary>
	/// Each lookup is guarded by a null check, so repeated calls do nothing further. Every child
	/// path must exist under this transform, since GetComponent on a null FindChild result throws.
	/// Every sub page gets OnBtnCloseClickEvent as its cancel callback, so cancelling, or going to
	/// payment, from any page destroys the whole panel.
	/// </summary>
	private void CreateUI()
	{
		if(m_subHasTimePage == null)
		{
			m_subHasTimePage = transform.FindChild("MainPanel/PanelHasTimes").GetComponent<CommonBuySubHasTimePage>();
			m_subHasTimePage.gameObject.SetActive(false);
			
			m_subHasTimePage.OnCancelFunc = OnBtnCloseClickEvent;
		}
		
		if(m_subNoTimePage == null)
		{
			m_subNoTimePage = transform.FindChild("MainPanel/PanelNoTimes").GetComponent<CommonBuySubNoTimePage>();
			m_subNoTimePage.gameObject.SetActive(false);
			
			m_subNoTimePage.OnCancelFunc = OnBtnCloseClickEvent;
		}
		
		if(m_subMaxVIPPage == null)
		{
			m_subMaxVIPPage = transform.FindChild("MainPanel/PanelMaxVIP").GetComponent<CommonBuySubMaxVIPPage>();
			m_subMaxVIPPage.gameObject.SetActive(false);
			
			m_subMaxVIPPage.OnCancelFunc = OnBtnCloseClickEvent;
		}

		if(m_subVipNotEnoughPage == null)
		{
			m_subVipNotEnoughPage = transform.FindChild("MainPanel/PanelVipNotEnough").GetComponent<CommonBuySubVipNotEnoughPage>();
			m_subVipNotEnoughPage.gameObject.SetActive(false);

			m_subVipNotEnoughPage.OnCancelFunc = OnBtnCloseClickEvent;
		}

		if(m_subNormalBuyPage == null)
		{
			m_subNormalBuyPage = transform.FindChild("MainPanel/PanelNormalBuy").GetComponent<CommonBuySubNormalBuyPage>();
			m_subNormalBuyPage.gameObject.SetActive(false);
			
			m_subNormalBuyPage.OnCancelFunc = OnBtnCloseClickEvent;
		}

		if(m_btnClose == null)
		{
			m_btnClose = transform.FindChild("MainPanel/PanelBackground/btnClose").GetComponent<ExButton>();
			m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClickEvent));
		}
		
		if(m_goMask == null)
		{
			m_goMask = transform.FindChild("sprMask").gameObject;
			
			UIEventListener.Get(m_goMask).onClick = OnMaskClickEvent;
		}
	}
	
	private void OnMaskClickEvent(GameObject go)
	{
		OnBtnCloseClickEvent();
	}
	
	/// <summary>
	/// Destroys this panel through the UI manager; OnDestroy then drops all of the event
	/// subscriptions.
	/// </summary>
	private void OnBtnCloseClickEvent()
	{
		CUIManager.singleton.DestroyUI(gameObject,false);
	}
	
	
	private void InitScreen()
	{
		UpdateUI();
	}
	
	/// <summary>
	/// Dispatches on the global buy type, which must be set before the panel loads and must still
	/// be right when a sync triggers a refresh. A type that is not listed leaves the pages as they
	/// are, which right after CreateUI means all hidden. The VIP-not-enough and normal-buy types
	/// skip CheckPanelDisplay and show a fixed page.
	/// </summary>
	private void UpdateUI()
	{
		switch(CGlobalData.nowCommBuyPanelType)
		{
			case CommonDefine.COMM_BUY_TYPE.BUY_STRENGTH:
				ShowStrengthBuyInfo();
				break;
			
			case CommonDefine.COMM_BUY_TYPE.BUY_PROACTIVE:
				ShowProactiveBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_TALENT_POINT:
				ShowTalentPointBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_ARENA_BATTLE_TIME:
				ShowArenaBattleTimeBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_EXPEDITION_RESET_TIME:
				ShowExpeditionResetTimeBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_MILITRAY_DUPLICATE_RESET_TIME:
				ShowMilitrayDuplicateResetTimeBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_TREASURE_ACTIVE_BATTLE_TIME:
				ShowTreasureActiveBattleTimeBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_TREASURE_ACTIVE_RESET_TIME:
				ShowTreasureActiveResetTimeBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_MAN_ZU_RESET_TIME:
				ShowManZuResetTimeBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_SINGLE_BOSS_BATTLE_TIME:
				ShowSingleBossBattleTimeBuyInfo();
				break;
			
			case CommonDefine.COMM_BUY_TYPE.BUY_ZHEN_FA_RESET_TIME:
				ShowZhenFaResetTimeBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_TEAM_DUPLICATE_BATTLE_TIME:
				ShowTeamDuplicateBattleTimeBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_CITY_BATTLE_TIME:
				ShowCityBattleTimeBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_DUPLICATE_RESET_TIME:
				ShowDuplicateResetTimeInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_MONEY:
				ShowMoneyBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_MYSTERY_SHOP_REFRESH_TIME:
				ShowMysteryShopRefreshTimeBuyInfo();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_VIP_NOT_ENOUGHT:
				ShowVipNotEnoughtPanel();
				break;
			
			case CommonDefine.COMM_BUY_TYPE.BUY_LEAGUE_TIME:
				ShowLeagueTimeBuyInfo();
				break;
			
			case CommonDefine.COMM_BUY_TYPE.BUY_EQUIP_BREACH_METATABLES:
				ShowNormalBuyInfo();
				break;
		}
	}
	
	/// <summary>
	/// The per-purchase amount is the configured recover value times the strength-buy activity
	/// multiplier, cast to int, so any fractional product is truncated.
	/// </summary>
	private void ShowStrengthBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.STRENGTH_BUY);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.STRENGTH_BUY_AMOUNT;
		int nBuyAmount = (int)(CConfig.Config.strengthBuyRecoverValue * CConfig.ActivityType.GetCopyDoubleAward((int)CommActType.COMM_ACT_TYPE_CUSTOMIZE.STRENGTH_BUY));
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowProactiveBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.PROACTIVE_BUY);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.PROACTIVE_BUY_AMOUNT;
		int nBuyAmount = CConfig.Config.proactiveBuyRecoverValue;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowTalentPointBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.TALENT_POINT);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.TALENT_POINT;
		int nBuyAmount = CConfig.Config.GetTalentSingleBuyPoint();
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	/// <summary>
	/// The remaining Show methods follow one pattern: the used count comes from the player's
	/// function-usage table, the VIP config ID holds the limit and fee schedule, and each purchase
	/// grants 1.
	/// </summary>
	private void ShowArenaBattleTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.ARENA_FIGHT_TIMES);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.ARENA_FIGHT_TIME;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}

	private void ShowLeagueTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.LEAGUE_FIGHT_TIMES);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.LEAGUE_FIGHT_TIME;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowExpeditionResetTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.EXPEDITION_BUY);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.ARENA_FIGHT_TIME;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowMilitrayDuplicateResetTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.MILITARY_COPY_BUY);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.RESET_MILITRAY_DUPLICATE_TIME;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowTreasureActiveBattleTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.TREASURE_CHALLENGE_BUY_TIMES);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.BUY_TREASURE_ACTIVE_BATTLE_TIME;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowTreasureActiveResetTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.TREASURE_RESET_BUY_TIMES);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.RESET_TREASURE_ACTIVE_TIME;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowManZuResetTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.MAN_ZU_BUY_TIMES);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.RESET_MAN_ZU_TIME;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowSingleBossBattleTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.SINGLE_BOSS_BUY);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.SINGLE_BOSS_BATTLE_TIME;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowZhenFaResetTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.BGMZ_RESET_BUY_TIMES);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.RESET_BGMZ_TIMES;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowTeamDuplicateBattleTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.TEAM_BOSS_BUY_TIMES);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.TEAM_BOSS_BATTLE_TIME;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowCityBattleTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.ATTACK_CITY_BUY);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.RESET_CITY_BATTLE_TIME;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	/// <summary>
	/// Usage here is counted per duplicate, keyed by the globally selected
	/// CGlobalData.nDuplicateInfoCfgID, not taken from the player's usage table. The heaven
	/// duplicate model switches to its own VIP config ID.
	/// </summary>
	private void ShowDuplicateResetTimeInfo()
	{
		int nUseTimes = CData.duplicate.GetNormalDuplicateBuyTimes(CGlobalData.nDuplicateInfoCfgID);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.RESET_DUPLICATE_TIME;
		int nBuyAmount = 1;
		
		if(CGlobalData.nDuplicateModel == CommonDefine.DUPLICATE_MODEL_HEAVEN)
			nDKFunCfgID = (int)DefaultHeroVipFunCfgID.RESET_HEAVEN_DUPLICATE_TIME;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}

	private void ShowMoneyBuyInfo()
	{	
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.MONEY_BUY);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.MONEY_BUY;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}
	
	private void ShowMysteryShopRefreshTimeBuyInfo()
	{
		int nUseTimes = CData.playerInfo.GetFunUserTime((int)FunUserTimeType.MYSTERY_SHOP_REFRESH_COUNT);
		int nDKFunCfgID = (int)DefaultHeroVipFunCfgID.RESET_MYSTERY_SHOP_TIME;
		int nBuyAmount = 1;
		
		CheckPanelDisplay(nDKFunCfgID,nUseTimes,nBuyAmount);
	}

	/// <summary>
	/// These two types show a fixed page without reading any usage count or VIP limit.
	/// </summary>
	private void ShowVipNotEnoughtPanel()
	{
		HiddenAllSubPage();
		m_subVipNotEnoughPage.Show();
	}

	private void ShowNormalBuyInfo()
	{
		HiddenAllSubPage();
		m_subNormalBuyPage.Show();
	}

	/// <summary>
	/// Reads the entry for the player's current VIP level: nFunTimes is the purchase limit, and
	/// GetFunFeeByTimes gives the fee for the next purchase given nUseTimes. With no entry, both
	/// values stay 0, so the limit counts as used up and the player is sent to the upgrade or
	/// max-VIP page.
	/// </summary>
	private void CheckPanelDisplay(int nFunConfigID,int nUseTimes,int nBuyAmount)
	{
		HiddenAllSubPage();

		int nHeroVIPTimes = 0;
		int nBuyCost = 0;
		
		CFunConfigUnitConfig cfgUnit = Utils.GetHeroVipFunConfigUnit(nFunConfigID);
		if(cfgUnit != null)
		{
			nHeroVIPTimes = cfgUnit.nFunTimes;
			nBuyCost = cfgUnit.GetFunFeeByTimes(nUseTimes);
		}
		
		int nMaxVipLevel = CConfig.VIP.GetMaxVIPLevel();
		
		// Limit reached: scan the higher VIP levels for the first one with a larger limit, and
		// show that level with the extra purchases it grants. Example: VIP 3 with a limit of 5 and
		// 5 used; VIP 4 also allows 5 and VIP 5 allows 8, so the no-times page shows level 5 and 3
		// more.
		if(nHeroVIPTimes <= nUseTimes)
		{
			if(CData.playerInfo.nVip < nMaxVipLevel)
			{
				bool bNoTimesUpdated = true;
				// The level queried is i+1, so the scan runs from nVip+1 up to and including
				// nMaxVipLevel.
				for(int i = CData.playerInfo.nVip;i < nMaxVipLevel;i ++)
				{
					CFunConfigUnitConfig cfgUnitInfo = CConfig.FunConfig.GetVipFunConfigUnit(nFunConfigID,i+1);
					if(cfgUnitInfo != null)
					{
						if(cfgUnitInfo.nFunTimes > nHeroVIPTimes)
						{
							bNoTimesUpdated = false;
							m_subNoTimePage.Show(i+1,cfgUnitInfo.nFunTimes - nHeroVIPTimes);
							return;
						}
					}
				}
				
				// Reached only when no higher level raises the limit, because finding one returns
				// early.
				if(bNoTimesUpdated)
				{
					m_subMaxVIPPage.Show();
				}
			}
			else
			{
				// The player is already at the top VIP level, so no upgrade can be offered.
				m_subMaxVIPPage.Show();
			}
		}
		else if(nHeroVIPTimes > nUseTimes)
		{
			// Purchases left at the current level; a limit of 5 with 2 used gives 3. They are
			// shown with the next purchase's cost and the per-purchase amount.
			int nCanUseTimes = nHeroVIPTimes - nUseTimes;
			
			m_subHasTimePage.Show(nCanUseTimes,nBuyCost,nBuyAmount);
		}
	}
	
	/// <summary>
	/// Hides the has-times, no-times, max-VIP and VIP-not-enough pages before one is shown, so a
	/// refresh that switches page does not leave the previous one visible.
	/// </summary>
	private void HiddenAllSubPage()
	{
		m_subHasTimePage.Hidden();
		m_subNoTimePage.Hidden();
		m_subMaxVIPPage.Hidden();
		m_subVipNotEnoughPage.Hidden();
	}
}
