/*
 * Runs the general-recruitment lottery screen. It uses player data and config to show the single
 * and ten-draw prices, the free-draw countdown, the ten-draw discount, the fragment count and
 * progress toward the next shop general. A click passes a ready check that clears m_bCanLottery.
 * LotteryOne or LotteryTen then hides the main view, starts the timeout and sends the request 1.8
 * s later. The "luckyDrawOpt" event brings the reply to OnLuckyDraw, which re-enables drawing and
 * fills the one- or ten-result child panel. The main view comes back through
 * "ShowLotteryGeneralMain", or through Update if the timeout passes first.
 */
using UnityEngine;
using System.Collections.Generic;

public class LotteryGeneralPanel : MonoBehaviour {
	/// <summary>
	/// Seconds given to m_timerTimeOut when a draw starts; if no reply clears the timer first,
	/// Update restores the main view once it reports TimeOver.
	/// </summary>
	private const int LOTTERY_TIME_OUT_SECOND = 8; //抽卡超时
	private const int LOTEERY_NEXT_OPEN_GENERAL_COMPARE_FICKER_ADD_POS_X = 2;
	
	private GameObject m_goMain;
	private GameObject m_goMainOneFree;
	private GameObject m_goMainOneNoFree;
	private UILabel m_labelMainOnePrice;	//单抽价格
	private UILabel m_labelMainOneFreeTime;	//免费时间
	private UILabel m_labelMainTenPrice;	//十连抽价格
	private UILabel m_labelGeneralFragmentAmount;
	private LotteryGeneralPanelOne m_scriptLotteryOne;
	private LotteryGeneralPanelTen m_scriptLotteryTen;
	private UILabel m_labelExchangeMoney;	//修为
	private GameObject m_goNextGeneral;
	private UILabel m_labelNextGeneral;
	private GameObject m_goAllOpenLabel;	//全部开启
	private UISlider m_sliderNextGeneralProgress;
	private GameObject m_goGeneralShop;
	private UISprite m_spriteType;
	private UIRoleIconObject m_scriptRoleIcon;
	private GameObject m_goShopSprite;
	private GameObject m_goLotteryEffect;
	private UITexture m_iconExchangeItem;
	private GameObject m_goExchange;
	private GameObject m_goUseItem;
	private UITexture m_iconUseItem;
	private UILabel m_labUseItemProcess;
	private GameObject m_goEffectBG;//黑色背景
	private GameObject m_goDiscount; //10次打折标志
	private UILabel m_labelDiscount; //10次打折折扣
	private UILabel m_labelTimeLeft;	//打折倒计时
	private UILabel m_labelDiscountPrice; //打折价格
	/// <summary>
	/// Discounted ten-draw price taken from the active discount event by SetLotteryTenPrice; 0
	/// means no discount, and OnClickTenReady then checks funds against the normal multi-draw cost.
	/// </summary>
	private int m_disPrice;
	
	/// <summary>
	/// Cleared by the ready checks before a draw. It is set back to true by OnLuckyDraw, by the
	/// timeout in Update, and by the "again" handlers, which force it true before rechecking.
	/// </summary>
	private bool m_bCanLottery = true;//是否能够抽奖，在抽卡执行过程中不能再次抽卡
	/// <summary>
	/// Started by LotteryOne and LotteryTen and cleared by OnLuckyDraw, so it only runs while a
	/// request is waiting for a reply.
	/// </summary>
	private CTimer m_timerTimeOut = new CTimer();
	
	void Awake()
	{
		m_goMain = transform.FindChild("Main").gameObject;
		m_goMainOneFree = transform.FindChild("Main/One/Free").gameObject;
		m_goMainOneNoFree = transform.FindChild("Main/One/NoFree").gameObject;
		m_labelMainOnePrice = transform.FindChild("Main/One/NoFree/PriceLabel").GetComponent<UILabel>();
		m_labelMainOneFreeTime = transform.FindChild("Main/One/NoFree/TimeLabel").GetComponent<UILabel>();
		m_labelMainTenPrice = transform.FindChild("Main/Ten/PriceLabel").GetComponent<UILabel>();
		m_labelGeneralFragmentAmount = transform.FindChild("Main/Exchange/GeneralFragmentAmountLabel").GetComponent<UILabel>();
		m_scriptLotteryOne = transform.FindChild("One").GetComponent<LotteryGeneralPanelOne>();
		m_scriptLotteryTen = transform.FindChild("Ten").GetComponent<LotteryGeneralPanelTen>();
		m_goGeneralShop = m_goMain.transform.FindChild( "GeneralShop" ).gameObject;
		// Only the shop root is hidden; its children are still looked up below because FindChild
		// also finds inactive objects.
		if(CConfig.Config.nGodGeneralShopOpenFlag == 0)
			m_goGeneralShop.SetActive(false);
		m_spriteType = m_goGeneralShop.transform.FindChild( "type" ).GetComponent<UISprite>();
		m_labelExchangeMoney = m_goGeneralShop.transform.FindChild( "ExchangeMoneyLabel" ).GetComponent<UILabel>();
		m_goNextGeneral = m_goGeneralShop.transform.FindChild( "NextGeneral" ).gameObject;
		m_goAllOpenLabel = m_goNextGeneral.transform.FindChild( "AllOpenLabel" ).gameObject;
		m_labelNextGeneral = m_goNextGeneral.transform.FindChild( "NextGeneralLabel" ).GetComponent<UILabel>();
		m_sliderNextGeneralProgress = m_goNextGeneral.transform.FindChild( "GeneralProgress" ).GetComponent<UISlider>();
		m_scriptRoleIcon = m_goGeneralShop.transform.FindChild( "UIRoleIconObject" ).GetComponent<UIRoleIconObject>();
		m_goShopSprite = m_goGeneralShop.transform.FindChild( "ShopSprite" ).gameObject;
		m_goLotteryEffect = transform.FindChild("UI_XuanRen").gameObject;
		m_iconExchangeItem = transform.FindChild("Main/Exchange/ExchangeItemIcon").GetComponent<UITexture>();
		m_goExchange = transform.FindChild("Main/Exchange").gameObject;
		// The exchange entry is hidden when its flag is 0, but its click handler is still attached
		// just below.
		if(CConfig.Config.nCommonGeneralShopOpenFlag == 0)
			m_goExchange.SetActive( false);
		m_goUseItem = transform.FindChild("Main/One/UseItem").gameObject;
		m_labUseItemProcess = m_goUseItem.transform.FindChild( "ProcessLabel" ).GetComponent<UILabel>();
		m_iconUseItem = m_goUseItem.transform.FindChild("ItemTexture").GetComponent<UITexture>();
		m_goEffectBG = transform.FindChild("Main/UI_ZhaoMu").gameObject;
		
		UIEventListener.Get(m_goExchange).onClick = OnClickExchange;
		UIEventListener.Get(m_iconExchangeItem.gameObject).onClick = OnClickComSoul;
		UIEventListener.Get(transform.FindChild("Main/One").gameObject).onClick = OnClickOne;
		UIEventListener.Get(transform.FindChild("Main/Ten").gameObject).onClick  = OnClickTen;
		UIEventListener.Get(transform.FindChild("Main/btnPreview").gameObject).onClick = OnClickPreview;
		UIEventListener.Get(m_goGeneralShop).onClick = OnClickGeneralShop;
		
		NGUITools.RegisterUIEffect(m_goLotteryEffect);
		
		// The single-draw label is set only here, while the ten-draw label is rewritten later by
		// SetLotteryTenPrice and UpdateTenDiscountStatus.
		m_labelMainOnePrice.text = CConfig.Config.luckDrawRoleSingleCost.ToString();
		m_labelMainTenPrice.text = CConfig.Config.luckDrawRoleMultiCost.ToString();

		m_bCanLottery = true;
		m_goLotteryEffect.SetActive(false);
		m_goDiscount = m_goMain.transform.FindChild("Ten/DiscountSprite").gameObject;
		m_labelDiscount = m_goDiscount.transform.FindChild("DiscountLabel").GetComponent<UILabel>();
		m_labelTimeLeft = m_goDiscount.transform.FindChild("TimeLabel").GetComponent<UILabel>();
		m_labelDiscountPrice = m_goDiscount.transform.FindChild("DiscountPriceLabel").GetComponent<UILabel>();
		// The ten-result panel starts hidden because the ready checks refuse any draw while either
		// result panel is active.
		m_scriptLotteryTen.gameObject.SetActive(false);

		NGUITools.RegisterUIEffect(m_goMain.transform.FindChild("UI_XuanRen01").gameObject);

		//注册事件
		EventDispatcher.GameWorld.Regist("ShowLotteryPanel", ShowLotteryPanel);
		EventDispatcher.GameWorld.Regist("luckyDrawOpt", OnLuckyDraw);
		EventDispatcher.GameWorld.Regist("playerInfoAttribChange", OnChangeGeneralFragmentAmount);
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
		
		EventDispatcher.GameWorld.Regist("ShowLotteryGeneralMain", ShowLotteryGeneralMain);
		//单抽再抽一个
		EventDispatcher.GameWorld.Regist("LotteryGeneralOneAgain", LotteryGeneralOneAgain);
		//十连抽再抽一个
		EventDispatcher.GameWorld.Regist("LotteryGeneralTenAgain", LotteryGeneralTenAgain);
		// 刷新兑换点信息显示
		EventDispatcher.GameWorld.Regist( "BuyShopItem" , UpdateExchangeInfo );
		// 更新修为显示
		EventDispatcher.GameWorld.Regist( "LotteryGeneralExchangeGeneralMoney" , UpdateGeneralExchangeMoney );
		// 商店购买成功
		EventDispatcher.GameWorld.Regist( "BuyShopItem" , GeneralShopBuySucc );
		EventDispatcher.GameWorld.Regist( "UpdateUIPanel" , OnShowUIEvent );
	}
	
	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("ShowLotteryPanel", ShowLotteryPanel);
		EventDispatcher.GameWorld.UnRegist("luckyDrawOpt", OnLuckyDraw);
		EventDispatcher.GameWorld.UnRegist("playerInfoAttribChange", OnChangeGeneralFragmentAmount);
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
		
		EventDispatcher.GameWorld.UnRegist("ShowLotteryGeneralMain", ShowLotteryGeneralMain);
		//单抽再抽一个
		EventDispatcher.GameWorld.UnRegist("LotteryGeneralOneAgain", LotteryGeneralOneAgain);
		//十连抽再抽一个
		EventDispatcher.GameWorld.UnRegist("LotteryGeneralTenAgain", LotteryGeneralTenAgain);
		// 刷新兑换点信息显示
		EventDispatcher.GameWorld.UnRegist( "BuyShopItem" , UpdateExchangeInfo );
		// 更新修为显示
		EventDispatcher.GameWorld.UnRegist( "LotteryGeneralExchangeGeneralMoney" , UpdateGeneralExchangeMoney );
		// 商店购买成功
		EventDispatcher.GameWorld.UnRegist( "BuyShopItem" , GeneralShopBuySucc );
		EventDispatcher.GameWorld.UnRegist( "UpdateUIPanel" , OnShowUIEvent );
	}
	
	void Update()
	{
		//抽卡超时,恢复主界面
		if (m_timerTimeOut.TimeOver())
		{
			m_goMain.SetActive(true);
			m_goEffectBG.SetActive(true);
			m_bCanLottery = true;
			EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick", false);
		}
	}
	
	private object OnLoadUIComplete(params object[] objs)
	{
		// The event is shared by all UI loads, so every id except this panel's is ignored.
		int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
		if (nUIID != CUIIDDefine.UI_LOTTERY_GENERAL_PANEL_ID) //拉人界面
		{
			return null;
		}
		// A free item id of 0 means none is configured, so no icon is loaded for the use-item
		// widget.
		if( CConfig.Config.nLotteryGeneralFreeItem != 0 )
			CResManager.singleton.LoadItemUIRes( m_iconUseItem , CConfig.Config.nLotteryGeneralFreeItem , string.Empty , false , false );
		CResManager.singleton.LoadItemUIRes( m_iconExchangeItem , 300004 , string.Empty , false , false );
		// Runs all the display refreshes once the panel's UI has loaded; SetLotteryTenPrice must
		// come before UpdateTenDiscountStatus because it resets m_disPrice and the discount
		// labels.
		UpdateMainOneStatus();
		UpdateGeneralFragmentAmount();
		UpdateNextOpenGeneralStatus();
		UpdateGeneralExchangeMoney();
		//初始化10连抽价格
		SetLotteryTenPrice();
		//刷新10连抽打折信息
		UpdateTenDiscountStatus();
		// 刷新物品合成显示
		SetUseItemProcess();
		return null;
	}
	
	private object ShowLotteryPanel(object[] objs)
	{
		if (m_goMain != null) m_goMain.SetActive(true);
		return null;
	}
	
	/// <summary>
	/// 设置将魂个数显示
	/// </summary>
	private void UpdateGeneralFragmentAmount()
	{
		// Does nothing if the fragment item type is missing from config, so the label keeps its
		// old text.
		CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT);
		if (itemType != null)
		{
			m_labelGeneralFragmentAmount.text = CConfig.CString.FormatStr("general_exchange_tips"
				, itemType.strName
				, CData.playerInfo.nGeneralsFragmentAmount);
		}
	}
	
	private void UpdateMainOneStatus()
	{
		//如果当时状态可以进行免费的抽奖,则显示免费的抽奖图标,否则显示原先的抽奖图标
		int nLotteryGeneralStatus = CData.playerInfo.GetLotteryGeneralStatus();
		if (nLotteryGeneralStatus == 1)	//免费
		{
			m_goMainOneFree.SetActive(true);
			m_goMainOneNoFree.SetActive(false);
			m_goUseItem.SetActive( false );
		}
		else if( nLotteryGeneralStatus == 2 )
		{
			m_goMainOneFree.SetActive(false);
			m_goMainOneNoFree.SetActive(false);
			m_goUseItem.SetActive( true );
		}
		else
		{
			m_goMainOneFree.SetActive(false);
			m_goMainOneNoFree.SetActive(true);
			m_goUseItem.SetActive( false );
			// In the paid state the countdown is drawn now, and CheckOne calls this method again
			// each second until the status turns 1 or 2.
			UpdateOneFreeLeftTime(GetOneFreeLeftTime());
			Invoke("CheckOne", 1.0f);
		}
	}
	
	private void CheckOne()
	{
		UpdateMainOneStatus();
	}
	
	private int GetOneFreeLeftTime()
	{
		// Returns the seconds left until the next free draw, never negative. For example, free
		// time 1000 and server time 400 give 600; if the free time has passed, the result is 0.
		if (CData.playerInfo.nDrawGeneralsFreeTime > Utils.GetServerTimeStamp())
		{
			return CData.playerInfo.nDrawGeneralsFreeTime - Utils.GetServerTimeStamp();;
		}
		return 0;
	}
	
	/// <summary>
	/// 更新将单抽免费倒计时
	/// </summary>
	/// <param name="iLeftTime"></param>
	private void UpdateOneFreeLeftTime(int iLeftTime)
	{
		// Splits seconds into hours, minutes and seconds; for example 3725 gives 1 h,
		// (3725-3600)/60 = 1 min and 3725 % 60 = 5 s.
		int iHour = iLeftTime / 3600;
		int iMin = (iLeftTime - (iHour * 3600)) / 60;
		int iSec = iLeftTime % 60;
		m_labelMainOneFreeTime.text = CConfig.CString.FormatStr("after_free", iHour, iMin, iSec);
	}
	
	private void OnClickExchange(GameObject go)
	{
		CGlobalData.nowShopType = (int)Games.Item.Shop.ENUM_SHOP_TYPE.MONEY;
		Utils.JumpPanel(7, 14);
	}
	
	/// <summary>
	/// 单抽前提条件检查
	/// </summary>
	private void OnClickOneReady()
	{
		// Both guards stop a second request while one is waiting or while a result panel is still
		// on screen.
		if (m_bCanLottery == false)
		{
			return;
		}
		if (m_scriptLotteryOne.gameObject.activeSelf || m_scriptLotteryTen.gameObject.activeSelf)
		{
			return;
		}
		
		/*判断是否可以免费抽奖,并提示*/
		int nLotteryGeneralStatus = CData.playerInfo.GetLotteryGeneralStatus();
		// Funds are checked only for the paid single draw. The free draw (1) and the item draw (2)
		// go through without checking money.
		if (nLotteryGeneralStatus != 1
			&& nLotteryGeneralStatus != 2 )//非免费
		{
			if (CData.playerInfo.nEMoney < CConfig.Config.luckDrawRoleSingleCost)
			{
				CUIPanelContral.ShowPayTipsPanel(string.Empty);
				return;
			}
		}
		
		/*请求抽奖*/
		m_bCanLottery = false;
		LotteryOne();
	}
	
	/// <summary>
	/// 主面板左键点击
	/// </summary>
	/// <param name="objs"></param>
	/// <returns></returns>
	private object OnPanelLeftClick(params object[] objs)
	{
		// Uses the same checks as the single-draw button.
		OnClickOneReady();
		return null;
	}
	
	private void OnClickOne(GameObject go)
	{
		OnClickOneReady();
	}
	
	/// <summary>
	/// 抽卡过程
	/// </summary>
	public void LotteryOne()
	{
		// Plays the effect and hides the main view, then blocks top HUD clicks until a reply or
		// the timeout unblocks them.
		m_goLotteryEffect.SetActive(true);
		m_goMain.SetActive(false);
		m_goEffectBG.SetActive(false);
		m_timerTimeOut.Startup(LOTTERY_TIME_OUT_SECOND);
		CSoundManager.singleton.PlayLuckDrawRoleEffect();
		EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick", true);
		// CancelInvoke with no argument cancels every pending Invoke on this component, including
		// the CheckOne and UpdateTenDiscountStatus refreshes, before the send is scheduled.
		CancelInvoke();
		Invoke("SendLotteryOne", 1.8f);
	}
	
	private void OnClickTenReady()
	{
		if (m_bCanLottery == false)
		{
			return;
		}
		if (m_scriptLotteryOne.gameObject.activeSelf || m_scriptLotteryTen.gameObject.activeSelf)
		{
			return;
		}
		// 抽卡点数不足
		if ((CData.playerInfo.nEMoney < CConfig.Config.luckDrawRoleMultiCost && m_disPrice == 0)
			|| (CData.playerInfo.nEMoney < m_disPrice && m_disPrice > 0) )
		{
			CUIPanelContral.ShowPayTipsPanel(string.Empty);
			return;
		}
		//请求抽奖
		m_bCanLottery = false;
		LotteryTen();
	}
	
	private object OnPanelRigthClick(params object[] objs)
	{
		// Uses the same checks as the ten-draw button.
		OnClickTenReady();
		return null;
	}
	
	private void OnClickTen(GameObject go)
	{
		OnClickTenReady();
	}
	
	private void OnClickPreview( GameObject go )
	{
		CUIPanelContral.ShowPreviewPanel( 1 );
	}
	/// <summary>
	/// 抽卡过程
	/// </summary>
	public void LotteryTen()
	{
		// Same sequence as LotteryOne, but it schedules SendLotteryTen; the CancelInvoke also
		// stops the pending one-second refreshes.
		m_goLotteryEffect.SetActive(true);
		m_goMain.SetActive(false);
		m_goEffectBG.SetActive(false);
		m_timerTimeOut.Startup(LOTTERY_TIME_OUT_SECOND);
		CSoundManager.singleton.PlayLuckDrawRoleEffect();
		EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick", true);
		CancelInvoke();
		Invoke("SendLotteryTen", 1.8f);
	}
	
	/// <summary>
	/// 发送抽卡消息
	/// </summary>
	private void SendLotteryOne()
	{
		// Runs 1.8 s after LotteryOne. It rereads the status, so a free draw that became available
		// during the animation is still sent as free.
		m_goLotteryEffect.SetActive(false);
		// 检测新手引导
		CNewbieGuideManager.singleton.CheckNewbieGuideLotteryGenerals();
		int nLotteryGeneralStatus = CData.playerInfo.GetLotteryGeneralStatus();
		if (nLotteryGeneralStatus == 1)	//免费
		{
			CData.playerInfo.LuckyDrawOpt((int)Network.ENUM_LUCK_DRAW_GENERAL.ENUM_LOTTERY_GENERAL_FREE_SINGLE, 0);
		}
		else if( nLotteryGeneralStatus == 2 )
		{
			// The item state sends the money-single type with a second argument of 1; the reply
			// handled in OnLuckyDraw can carry the separate item-single type.
			CData.playerInfo.LuckyDrawOpt((int)Network.ENUM_LUCK_DRAW_GENERAL.ENUM_LOTTERY_GENERAL_MONEY_SINGLE, 1);
		}
		else
		{
			// Funds are checked again after the animation. If they are short, no request is sent
			// and m_bCanLottery stays false, so only the timeout in Update brings the main view
			// back.
			if (CData.playerInfo.nEMoney < CConfig.Config.luckDrawRoleSingleCost)
			{
				CUIPanelContral.ShowPayTipsPanel(string.Empty);
				return;
			}
			CData.playerInfo.LuckyDrawOpt((int)Network.ENUM_LUCK_DRAW_GENERAL.ENUM_LOTTERY_GENERAL_MONEY_SINGLE, 0);
		}
	}
	
	/// <summary>
	/// 发送十连抽消息
	/// </summary>
	private void SendLotteryTen()
	{
		m_goLotteryEffect.SetActive(false);
		// The request carries only the multi type; no price is sent, so whether a discount applies
		// is not decided here.
		CData.playerInfo.LuckyDrawOpt((int)Network.ENUM_LUCK_DRAW_GENERAL.ENUM_LOTTERY_GENERAL_MONEY_MULTI, 0);
	}
	
	private object OnChangeGeneralFragmentAmount(params object[] objs)
	{
		UpdateGeneralFragmentAmount();
		return null;
	}
	
	/// <summary>
	/// 抽卡返回
	/// </summary>
	/// <param name="objs"></param>
	/// <returns></returns>
	private object OnLuckyDraw(params object[] objs)
	{
		// Undoes the wait state from LotteryOne or LotteryTen. The main view stays hidden while a
		// result panel shows, until "ShowLotteryGeneralMain" restores it.
		m_timerTimeOut.Clear();
		EventDispatcher.GameWorld.DispatchEvent("MainHUDMainTopPanelShieldClick", false);
		m_bCanLottery = true;
		m_goMain.SetActive(false);
		m_goEffectBG.SetActive(false);
		
		// Stays 1 unless the multi-draw branch runs. It drives both the exchange-point amount and
		// which item config feeds the reward tip.
		int nDrawCount = 1;//抽卡数量

		Network.stLuckyDrawOpt opt = EventDispatcher.GetParamValue<Network.stLuckyDrawOpt>(0, objs);
		List<Network.stLuckyDrawSub> listResult = opt.lstList;
		switch (opt.nLuckyDrawType)
		{
		case (int)Network.ENUM_LUCK_DRAW_GENERAL.ENUM_LOTTERY_GENERAL_FREE_SINGLE:
		// The free draw and the item draw are shown the same way and skip the SDK money sync,
		// since no currency is spent.
		case (int)Network.ENUM_LUCK_DRAW_GENERAL.ENUM_LOTTERY_GENERAL_MONEY_SINGLE_ITEM:	//免费和物品单抽
			{
				// 单抽
				ShowOne(listResult[0]);
				// 重新更新单抽状态
				UpdateMainOneStatus();
				SetUseItemProcess();
			}
			break;
		case (int)Network.ENUM_LUCK_DRAW_GENERAL.ENUM_LOTTERY_GENERAL_MONEY_SINGLE:
			{
				// 数数据监测
				CSDKInterface.singleton.SyncEMoneyConsumeByLotteryGenerals( CConfig.Config.luckDrawRoleSingleCost );
				// 单抽
				ShowOne(listResult[0]);
				// 重新更新单抽状态
				UpdateMainOneStatus();
				SetUseItemProcess();
			}
			break;
		case (int)Network.ENUM_LUCK_DRAW_GENERAL.ENUM_LOTTERY_GENERAL_MONEY_MULTI:
			{
				//数数据监测
				CSDKInterface.singleton.SyncEMoneyConsumeByLotteryGenerals( CConfig.Config.luckDrawRoleMultiCost );
				//十连抽
				ShowTen(listResult);
				nDrawCount = 10;
			}
			break;
		default:
			break;
		}
		//更新将魂信息显示
		UpdateGeneralFragmentAmount();
		//更新下一个可将入池将领信息显示
		UpdateNextOpenGeneralStatus();
		// 更新修为显示
		UpdateGeneralExchangeMoney();
		// 招募面板获取修为
		string strTips = string.Empty;
		// The exchange-point line appears only when the configured amount per draw is non-zero;
		// for example, 10 per draw gives 100 after a ten-draw.
		if( CConfig.Config.GetLotteryGeneralPerExchangeMoney() != 0 )
		{
			strTips = CConfig.CString.FormatStr( "lottery_general_get_exchange_money" , nDrawCount * CConfig.Config.GetLotteryGeneralPerExchangeMoney() );
		}
		// Appends the configured reward for the draw size, separated by a newline when a points
		// line is already there; the tip is shown only if at least one line was built.
		if( nDrawCount == 1 )
		{
			CItemTypeUnitConfig curItem = CConfig.ItemType.GetItemTypeByID( CConfig.Config.nLotteryGeneralOneSendItemTypeID );
			if( curItem != null )
			{
				if( strTips.Length > 0 )
					strTips += "\n";
				strTips += CConfig.CString.FormatStr( "lottery_general_get_result" , CConfig.Config.nLotteryGeneralOneSendItemNum , curItem.strName );
			}
		}
		else
		{
			CItemTypeUnitConfig curItem = CConfig.ItemType.GetItemTypeByID( CConfig.Config.nLotteryGeneralTenSendItemTypeID );
			if( curItem != null )
			{
				if( strTips.Length > 0 )
					strTips += "\n";
				strTips += CConfig.CString.FormatStr( "lottery_general_get_result" , CConfig.Config.nLotteryGeneralTenSendItemNum , curItem.strName );
			}
		}
		if( strTips.Length > 0 )
			CUIPanelContral.ShowTip( strTips );
		return null;
	}
	
	/// <summary>
	/// 单抽抽卡结果显示
	/// </summary>
	/// <param name="stSub"></param>
	private void ShowOne(Network.stLuckyDrawSub stSub)
	{
		// If the draw id is unknown, the child panel gets exception data, its object is not
		// activated, and no sound plays.
		CLuckyDrawUnitConfig drawUnit = CConfig.LuckDraw.GetLuckDrawByID(stSub.nLuckDrawID);
		if (drawUnit == null)
		{
			m_scriptLotteryOne.SetExceptionData();
			return;
		}
		m_scriptLotteryOne.gameObject.SetActive(true);
		CSoundManager.singleton.PlayDuplicateStarEffect();
		switch (drawUnit.nItemType)
		{
		// ucFragment decides the role display: 2 is a duplicate that shows the server-sent
		// fragment count nNum, 1 is a new general, and 0 shows the role's configured fragment type
		// and number, or 0 and 0 if the role config is missing.
		case (int)Network.ENUM_LUCK_DRAW_TYPE.ENUM_LUCK_DRAW_TYPE_ROLE:
			//检查是否是重复的将领,重复的将领发送将魂,否则就做其他的处理
			if (stSub.ucFragment == 2)	//重复取将魂
			{
				m_scriptLotteryOne.SetOldGeneralData(drawUnit.nItemTypeID, (int)Item.ENUM_AMOUNT_TYPE.ENUM_AMOUNT_TYPE_GENERAL, stSub.nNum);
			}
			else if (stSub.ucFragment == 1)
			{
				m_scriptLotteryOne.SetNewGeneralData(drawUnit.nItemTypeID);
			}
			else if (stSub.ucFragment == 0)
			{
				int nItemType = 0;
				int nItemCount = 0;
				CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(drawUnit.nItemTypeID);
				if (config != null)
				{
					nItemType = config.nFragMentTypeID;
					nItemCount = config.nFragMentNumber;
				}
				m_scriptLotteryOne.SetOldGeneralData(drawUnit.nItemTypeID, nItemType, nItemCount);
			}
			break;
		case (int)Network.ENUM_LUCK_DRAW_TYPE.ENUM_LUCK_DRAW_TYPE_PROP:
		case (int)Network.ENUM_LUCK_DRAW_TYPE.ENUM_LUCK_DRAW_TYPE_JADE:
			m_scriptLotteryOne.SetItemData(drawUnit.nItemTypeID, stSub.nNum);
			break;
		case (int)Network.ENUM_LUCK_DRAW_TYPE.ENUM_LUCK_DRAW_TYPE_GENERALS_FRAGMENT:
			// A general-fragment result shows the general amount type with the server-sent count,
			// not an item type id.
			m_scriptLotteryOne.SetItemData((int)Item.ENUM_AMOUNT_TYPE.ENUM_AMOUNT_TYPE_GENERAL, stSub.nNum);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// 十连抽抽卡结果显示
	/// </summary>
	/// <param name="listResult"></param>
	private void ShowTen(List<Network.stLuckyDrawSub> listResult)
	{
		// The panel is activated and reset before the count check, so a reply without exactly 10
		// entries shows a freshly initialized panel with no slots set.
		m_scriptLotteryTen.gameObject.SetActive(true);
		m_scriptLotteryTen.InitData();
		
		if (listResult.Count != 10)
		{
			return;
		}
		for (int i = 0; i < 10 && i < listResult.Count; i++)
		{
			// Entries with an unknown draw id, or a type other than prop, jade or role, leave
			// their slot as InitData left it.
			CLuckyDrawUnitConfig drawUnit = CConfig.LuckDraw.GetLuckDrawByID(listResult[i].nLuckDrawID);
			if (drawUnit == null)
			{
				continue;
			}
			switch (drawUnit.nItemType)
			{
			case (int)Network.ENUM_LUCK_DRAW_TYPE.ENUM_LUCK_DRAW_TYPE_PROP:	// 物品
			case (int)Network.ENUM_LUCK_DRAW_TYPE.ENUM_LUCK_DRAW_TYPE_JADE:	// 武魂
				m_scriptLotteryTen.SetItemData(i, drawUnit.nItemTypeID, listResult[i].nNum);
				break;
			case (int)Network.ENUM_LUCK_DRAW_TYPE.ENUM_LUCK_DRAW_TYPE_ROLE:	// 将领
				//如果返回的将领
				//1,没有将领则显示新将领图标
				//2,有将领则显示将魂图标
				switch (listResult[i].ucFragment)
				{
				// Case 0 queues a box-explosion entry with the role's configured fragment type and
				// count, and sets the slot with 1 and false.
				case 0:
					LotteryGeneralPanelTen.LotteryGeneralItemInfo itemInfo0;
					itemInfo0 = new LotteryGeneralPanelTen.LotteryGeneralItemInfo();
					itemInfo0.nIndex = i;
					CRoleTypeUnitConfig roleConfig = CConfig.RoleType.GetRoleTypeByID(drawUnit.nItemTypeID);
					if (roleConfig != null)
					{
						itemInfo0.nItemType = roleConfig.nFragMentTypeID;
						itemInfo0.nItemCount = roleConfig.nFragMentNumber;
					}
					//盒子壳会有重复的将领出现
					m_scriptLotteryTen.SetBombList(itemInfo0);
					m_scriptLotteryTen.SetGeneralData(i, drawUnit.nItemTypeID, 1, false);
					break;
				// Case 2 queues a box-explosion entry with the server-sent count as the amount,
				// and sets the slot with 1 and true.
				case 2:
					int nItemType2 = 0;
					CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(drawUnit.nItemTypeID);
					if (config != null)
					{
						nItemType2 = config.nFragMentTypeID;
					}
					//盒子爆炸数据
					LotteryGeneralPanelTen.LotteryGeneralItemInfo itemInfo2;
					itemInfo2 = new LotteryGeneralPanelTen.LotteryGeneralItemInfo();
					itemInfo2.nIndex = i;
					itemInfo2.nItemType = nItemType2;
					itemInfo2.nItemCount = listResult[i].nNum;
					//盒子壳会有重复的将领出现
					m_scriptLotteryTen.SetBombList(itemInfo2);
					m_scriptLotteryTen.SetGeneralData(i, drawUnit.nItemTypeID, 1, true);
					break;
				// Case 1 sets the slot with 0 and queues no explosion entry.
				case 1:
					m_scriptLotteryTen.SetGeneralData(i, drawUnit.nItemTypeID, 0, false);
					break;
				default:
					break;
				}
				break;
			default:
				break;
			}
		}
	}
	
	private object ShowLotteryGeneralMain(params object[] objs)
	{
		// Brings back the main view hidden by a draw. It also restarts the discount refresh loop
		// that LotteryOne or LotteryTen cancelled.
		m_goMain.SetActive(true);
		m_goEffectBG.SetActive(true);
		//刷新10连抽打折信息
		UpdateTenDiscountStatus();
		return null;
	}
	
	private object LotteryGeneralOneAgain(params object[] objs)
	{
		// The result panel is closed first, because the ready check refuses to draw while it is
		// active.
		if (m_scriptLotteryOne.gameObject.activeSelf)
			m_scriptLotteryOne.gameObject.SetActive(false);
		// Forced true so the ready check passes even if the previous reply left the flag false;
		// the money check still applies.
		m_bCanLottery = true;
		OnClickOneReady();
		return null;
	}
	
	private object LotteryGeneralTenAgain(params object[] objs)
	{
		// Same as the single version, for the ten-draw panel and its check.
		if (m_scriptLotteryTen.gameObject.activeSelf)
			m_scriptLotteryTen.gameObject.SetActive(false);
		m_bCanLottery = true;
		OnClickTenReady();
		return null;
	}
	
	private void OnClickComSoul( GameObject go )
	{
		CUIPanelContral.ShowItemInfoTipsPanel( new ItemTipsInfo( 0L , CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT , 0 , -1 , 0 , 0 , 0 , 1 ) , false , false , true );
	}
	
	// 刷新兑换点信息显示
	private object UpdateExchangeInfo( params object[] objs )
	{
		UpdateGeneralFragmentAmount();
		return null;
	}
	/// <summary>
	/// 点击进入神龙商店
	/// </summary>
	/// <param name="go"></param>
	private void OnClickGeneralShop( GameObject go )
	{
		// The main view is hidden before the shop panel loads; ShowLotteryPanel can reactivate it.
		m_goMain.SetActive( false );
		CUIManager.singleton.LoadUIPanelToScene( CUIIDDefine.UI_GENERAL_SHOP_PANEL_ID );
	}
	
	// 更新修为显示
	private object UpdateGeneralExchangeMoney( params object[] objs )
	{
		// This event handler refreshes the next-general progress, not the points label; the
		// parameterless overload of the same name updates that label.
		UpdateNextOpenGeneralStatus();
		return null;
	}
	/// <summary>
	/// 更新下一个可抽取的将领显示
	/// </summary>
	private void UpdateNextOpenGeneralStatus()
	{
		// Both refs start as new objects, and the config call may set either one to null; which
		// pair comes back picks the display below.
		CShopItemUnitConfig baseShopItem = new CShopItemUnitConfig();
		CShopItemUnitConfig openShopItem = new CShopItemUnitConfig();
		CConfig.ShopItem.GetNextOpenGeneralShopItemInfo( ref baseShopItem , ref openShopItem );
		int nMax = 0 , nCurrent = 0;
		// Both null means every shop general is unlocked: the shop sprite and "all open" text are
		// shown and the slider is full.
		if( baseShopItem == null && openShopItem == null )
		{
			m_goNextGeneral.SetActive( true );
			m_scriptRoleIcon.gameObject.SetActive( false );
			m_goShopSprite.SetActive( true );
			m_goAllOpenLabel.SetActive( true );
			m_spriteType.gameObject.SetActive( false );
			m_labelNextGeneral.gameObject.SetActive( false );
			m_sliderNextGeneralProgress.value = 1;
		}
		else if( baseShopItem == null && openShopItem != null )
		{
			m_goNextGeneral.SetActive( true );
			SetNextOpenGeneralName( openShopItem.nItemTypeID );
			nMax = openShopItem.nShopLev;
			nCurrent = CData.playerInfo.nGeneralsPoint;
			// Progress is points over the required shop level; for example, 150 points toward a
			// level of 300 sets the slider to 0.5.
			m_sliderNextGeneralProgress.value = (float)nCurrent / (float)nMax;
			
			m_scriptRoleIcon.gameObject.SetActive( true );
			m_goShopSprite.SetActive( false );
			m_scriptRoleIcon.roleType = openShopItem.nItemTypeID;
			CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID( openShopItem.nItemTypeID );
			if( config != null )
			{
				// The type sprite name is built from the role's profession value.
				m_spriteType.spriteName = "pIcon" + config.nProfressType.ToString();
			}
			m_goAllOpenLabel.SetActive( false );
		}
		else if( baseShopItem != null && openShopItem != null )
		{
			m_goNextGeneral.SetActive( true );
			SetNextOpenGeneralName( openShopItem.nItemTypeID );
			nMax = openShopItem.nShopLev;
			nCurrent = CData.playerInfo.nGeneralsPoint;
			m_sliderNextGeneralProgress.value = (float)nCurrent / (float)nMax; 
			
			m_scriptRoleIcon.gameObject.SetActive( true );
			m_goShopSprite.SetActive( false );
			m_scriptRoleIcon.roleType = openShopItem.nItemTypeID;
			CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID( openShopItem.nItemTypeID );
			if( config != null )
			{
				m_spriteType.spriteName = "pIcon" + config.nProfressType.ToString();
			}
			m_goAllOpenLabel.SetActive( false );
		}
	}
	
	private void SetNextOpenGeneralName( int nGeneralTypeID )
	{
		// Looks up the base role config; if it is missing, the whole next-general group is hidden
		// even though the caller activated it.
		CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleBaseTypeByID( nGeneralTypeID );
		if( config != null )
		{
			m_goNextGeneral.SetActive( true );
			m_labelNextGeneral.text = CConfig.CString.FormatStr( "lottery_will_get" , CStringUtils.GetRoleName( nGeneralTypeID , 3 , 0 ) );
		}
		else
		{
			m_goNextGeneral.SetActive( false );
		}
	}
	
	/// <summary>
	/// 设置神龙商店入口显示状态
	/// </summary>
	private void SetGeneralShopEffect()
	{
		bool bNewShopItemAvailable = false;
		List<CShopItemUnitConfig> shopItemList = CConfig.ShopItem.GetGeneralShopList();
		if( shopItemList.Count != 0 )
		{
			// Stops at the first shop general the player does not own and has enough points for.
			// The result is kept only in a local variable.
			for( int counter = 0 ; counter < shopItemList.Count ; counter ++ )
			{
				CShopItemUnitConfig shopItemConfig = CConfig.ShopItem.GetShopItemByID( shopItemList[ counter ].nID );
				if( shopItemConfig == null )
					continue;
				CRoleUnitData role = CData.role.GetRoleByTypeID( shopItemList[ counter ].nItemTypeID );
				if( role == null && CData.playerInfo.nGeneralsPoint >= shopItemConfig.nShopLev )
				{
					bNewShopItemAvailable = true;
					break;
				}
			}
		}
	}
	
	private object GeneralShopBuySucc( params object[] objs )
	{
		SetGeneralShopEffect();
		return null;
	}
	
	private object OnShowUIEvent( params object[] objs )
	{
		int nUIID = EventDispatcher.GetParamValue<int>( 0 , objs );
		// Reactivates this panel's whole GameObject when the given UI id matches.
		if( nUIID == CUIIDDefine.UI_PREVIER_AWARD_PANEL ) //拉人界面
		{
			gameObject.SetActive( true );
		}
		return null;
	}
	
	private void UpdateGeneralExchangeMoney()
	{
		// The color tag in front of the points value is NGUI inline colour markup.
		m_labelExchangeMoney.text = "[ffd97d]" + CData.playerInfo.nGeneralsPoint.ToString();
	}
	
	/// <summary>
	/// 10连抽价格设置
	/// </summary>
	private void SetLotteryTenPrice()
	{
		// m_disPrice and the label are reset to the full price, so a discount that has ended does
		// not carry over.
		m_disPrice = 0;
		//抽奖默认价格
		m_labelMainTenPrice.text = CConfig.Config.luckDrawRoleMultiCost.ToString();
		//获取10连抽打折信息
		CActiveUnitData ActiveData = CData.active.GetActiveData((int)Games.Role.TimeActiveType.luckDrawGeneralDiscount);
		if (ActiveData == null)
		{
			//抽奖默认价格
			m_labelMainTenPrice.text = CConfig.Config.luckDrawRoleMultiCost.ToString();
			//打折标志隐藏
			m_goDiscount.SetActive(false);
			return;
		}
		else
		{
			//获取活动配置信息
			CActivityTypeUnitConfig TenDiscountActiveConfig = ActiveData.config;
			if( TenDiscountActiveConfig != null )
			{
				//抽奖打折后价格
				m_labelDiscountPrice.text = TenDiscountActiveConfig.nData.ToString();
				m_disPrice = TenDiscountActiveConfig.nData;
				//打折标志显示
				m_goDiscount.SetActive( true );
				//换算10连抽折扣
				m_labelDiscount.text = ((int)(TenDiscountActiveConfig.nData * 10f / CConfig.Config.luckDrawRoleMultiCost)).ToString(); 
			}
			else
			{
				m_goDiscount.SetActive(false);
				return;
			}
		}
	}
	
	/// <summary>
	/// 更新10连抽打折状态信息
	/// </summary>
	private void UpdateTenDiscountStatus()
	{
		//获取10连抽打折信息
		CActiveUnitData ActiveData = CData.active.GetActiveData((int)Games.Role.TimeActiveType.luckDrawGeneralDiscount);
		if (ActiveData != null)
		{
			//显示打折标志
			if( !m_goDiscount.activeSelf )
			{
				m_goDiscount.SetActive(true);
			}
			//抽奖默认价格
			m_labelMainTenPrice.text = CConfig.Config.luckDrawRoleMultiCost.ToString();
			//倒计时时间信息
			bool bOpen = false;
			int nActiveTimeType = 0, nBeginTime = 0, nEndTime = 0;
			CData.active.GetActivityInfo(ActiveData.nActiveID, ref bOpen, ref nActiveTimeType, ref nBeginTime, ref nEndTime);
			if (bOpen)
			{
				// An end time of -1 shows the permanent-event text; any other value goes straight
				// to the formatter as seconds.
				if (nEndTime == -1)
				{
					m_labelTimeLeft.text = CConfig.CString.GetStr("activeTimeTypePermanent");
				}
				else
				{
					m_labelTimeLeft.text = Utils.FormatTimeBySec(nEndTime, ":", true, false, false);
				}
			}
			else
			{
				// An event that exists but is closed hides the badge, but m_disPrice is not reset
				// here.
				m_goDiscount.SetActive(false);
			}
		}
		else
		{
			m_goDiscount.SetActive(false);
		}
		//更新刷新
		Invoke("UpdateTenDiscountStatus", 1f);
	}
	/// <summary>
	/// 刷新物品合成相关显示
	/// </summary>
	void SetUseItemProcess()
	{
		// Shows how many free-draw items the player owns, against a fixed target of 1.
		m_labUseItemProcess.text = CConfig.CString.FormatStr( "task_status" , CData.item.GetAmountByTypeID( CConfig.Config.nLotteryGeneralFreeItem ) , 1 );
	}
}
