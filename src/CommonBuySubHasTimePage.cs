/*
 * Page for when purchases remain: it shows the remaining count, what one purchase grants and its
 * cost. It offers a buy button, or a pay button when the player's currency falls short. Show fills
 * the labels from the global buy type and centres the description and the cost icon as a pair. The
 * buy button sends the request for the current type through the matching data module, and the
 * result reaches CommonBuyPanel as events. Cancel and pay both end by invoking OnCancelFunc, which
 * the owning panel sets.
 */
using UnityEngine;

public class CommonBuySubHasTimePage : MonoBehaviour
{
	/// <summary>
	/// Set by the owning panel and invoked on cancel and after opening the pay panel; a null value
	/// is skipped.
	/// </summary>
	public VoidDelegateEventHandler OnCancelFunc;

	private UILabel m_labelTitle;
	private UILabel m_labelInfo;
	private UIImageItemObject m_costObject;
	private ExButton m_btnBuy;
	private ExButton m_btnCancel;

	private ExButton m_btnPay;
	
	private int m_saveLastTimes;
	private int m_saveBuyCost;
	
	private void Awake()
	{
		CreateUI();
	}
	
	
	/// <summary>
	/// CreateUI runs first because Show can be called before this component's Awake, which Unity
	/// runs only once the object is active. ResetPosition clears the texts and buttons only when
	/// the page was hidden, so a refresh while it is open skips that step.
	/// </summary>
	public void Show(int nLastTimes,int nCost,int nBuyAmount)
	{
		CreateUI();
		
		if(!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
			
			ResetPosition();
		}
		
		m_saveLastTimes = nLastTimes;
		m_saveBuyCost = nCost;
		
		// The description key is built from the buy type's integer value, so each type needs its
		// own string entry; a type value of 3 would read comm_buy_type_desc_3.
		string strFormat = "comm_buy_type_desc_" + (int)CGlobalData.nowCommBuyPanelType;
		m_labelTitle.text = CConfig.CString.FormatStr("comm_buy_type_title",CData.playerInfo.nVip,m_saveLastTimes);
		
		Vector3 vecInfoPos = m_labelInfo.transform.localPosition;
		m_labelInfo.text = CConfig.CString.FormatStr(strFormat,nBuyAmount);
		
		Vector3 vecCostPos = m_costObject.transform.localPosition;
		m_costObject.gameObject.SetActive(true);
		m_costObject.SetItemType((int)DefaultItemID.E_MONEY,nCost,string.Empty);
		
		// The cost icon is a child of the info label, so its x is relative to the label. It sits
		// 20 units past the label's width, read after the label's text is assigned. The label then
		// moves left by half the combined width plus 10 to centre the pair. Example: a label width
		// of 200 and a cost width of 100 put the cost at 220 and the label at -160.
		m_costObject.transform.localPosition = new Vector3(m_labelInfo.width + 20,vecCostPos.y,vecCostPos.z);
		
		m_labelInfo.transform.localPosition = new Vector3(-(m_labelInfo.width + m_costObject.objWidth)/2 - 10,vecInfoPos.y,vecInfoPos.z);
		
		m_btnCancel.gameObject.SetActive(true);
		
		// If the player can pay, the buy button shows and the amount keeps the normal colour.
		// Otherwise the amount turns to the warning colour and the pay button replaces the buy
		// button.
		if(CData.playerInfo.nEMoney >= nCost)
		{
			m_costObject.SetAmountColor(CommonDefine.COL_FONT_TIP);
			m_btnBuy.gameObject.SetActive(true);
			m_btnPay.gameObject.SetActive(false);
		}
		else
		{
			m_costObject.SetAmountColor(CommonDefine.COL_FONT_WARRING);
			m_btnBuy.gameObject.SetActive(false);
			m_btnPay.gameObject.SetActive(true);
		}
	}
	
	public void Hidden()
	{
		gameObject.SetActive(false);
	}
	
	private void CreateUI()
	{
		if(m_labelTitle == null)
		{
			m_labelTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
			m_labelTitle.text = string.Empty;
		}
		
		if(m_labelInfo == null)
		{
			m_labelInfo = transform.FindChild("txtInfo").GetComponent<UILabel>();
			m_labelInfo.text = string.Empty;
		}
		
		if(m_costObject == null)
		{
			m_costObject = transform.FindChild("txtInfo/UICost").GetComponent<UIImageItemObject>();
			m_costObject.gameObject.SetActive(false);
		}
		
		if(m_btnBuy == null)
		{
			m_btnBuy = transform.FindChild("btnOK").GetComponent<ExButton>();
			m_btnBuy.onClick.Add(new EventDelegate(OnBtnBuyClickEvent));
			m_btnBuy.gameObject.SetActive(false);
		}
		
		if(m_btnCancel == null)
		{
			m_btnCancel = transform.FindChild("btnCancel").GetComponent<ExButton>();
			m_btnCancel.onClick.Add(new EventDelegate(OnBtnCancelClickEvent));
			m_btnCancel.gameObject.SetActive(false);
		}
		
		if(m_btnPay == null)
		{
			m_btnPay = transform.FindChild("btnPay").GetComponent<ExButton>();
			m_btnPay.onClick.Add(new EventDelegate(OnBtnPayClickEvent));
			m_btnPay.gameObject.SetActive(false);
		}
	}
	
	private void ResetPosition()
	{
		m_labelTitle.text = string.Empty;
		m_labelInfo.text = string.Empty;

		m_btnBuy.gameObject.SetActive(false);
		m_btnCancel.gameObject.SetActive(false);
		m_btnPay.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Sends the purchase request for the global buy type. Nothing here changes counts or closes
	/// the page; that depends on the success events and the sync handled by CommonBuyPanel.
	/// </summary>
	private void OnBtnBuyClickEvent()
	{
		switch(CGlobalData.nowCommBuyPanelType)
		{
			case CommonDefine.COMM_BUY_TYPE.BUY_STRENGTH:
				// Strength is refused if it is already at the cap, or if one purchase would pass
				// the cap; 110 current plus 120 recovered exceeds a cap of 200.
				if(CData.playerInfo.nStrength >= CConfig.Config.strengthMaxLimit)
				{
					CUIPanelContral.ShowTipByKey("err_buy_strength_max");
					return;
				}
				
				if(CData.playerInfo.nStrength + CConfig.Config.strengthBuyRecoverValue > CConfig.Config.strengthMaxLimit)
				{
					CUIPanelContral.ShowTipByKey("err_buy_strength_will_max");
					return;
				}
				
				CData.playerInfo.BuyStrenthOpt();
				break;
			
			case CommonDefine.COMM_BUY_TYPE.BUY_PROACTIVE:
				// Proactive points get the same two-step cap check.
				if(CData.playerInfo.nProactivePoint >= CConfig.Config.proactiveMaxLimit)
				{
					CUIPanelContral.ShowTipByKey("err_buy_proactive_point_max");
					return;
				}
				
				if(CData.playerInfo.nProactivePoint + CConfig.Config.proactiveBuyRecoverValue > CConfig.Config.proactiveMaxLimit)
				{
					CUIPanelContral.ShowTipByKey("err_buy_proactive_will_max");
					return;
				}
				
				CData.playerInfo.BuyProactiveOpt();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_TALENT_POINT:
				CData.role.BuyTalentPoint();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_ARENA_BATTLE_TIME:
				CData.arena.BuyArenaTimeAsk();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_EXPEDITION_RESET_TIME:
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_MILITRAY_DUPLICATE_RESET_TIME:
				CData.duplicate.BuyMilitrayDuplicateTimes();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_TREASURE_ACTIVE_BATTLE_TIME:
				CData.duplicate.BuyTreasureActiveTimes();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_TREASURE_ACTIVE_RESET_TIME:
				CData.duplicate.BuyTreasureActiveResetTimes();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_MAN_ZU_RESET_TIME:
				CData.duplicate.QueryBuyTimesNMRQ();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_SINGLE_BOSS_BATTLE_TIME:
				CData.duplicate.BuyRoleBossFightTimes();
				break;
			
			case CommonDefine.COMM_BUY_TYPE.BUY_ZHEN_FA_RESET_TIME:
				CData.duplicate.BuyBGMZTimes();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_TEAM_DUPLICATE_BATTLE_TIME:
				CData.duplicate.TeamBossBuyFightTimesAsk();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_CITY_BATTLE_TIME:
				CData.cityInfo.BuyCityBattleTimes();
				break;
				
			case CommonDefine.COMM_BUY_TYPE.BUY_DUPLICATE_RESET_TIME:
				CData.duplicate.BuyNormalDuplicateTimesAsk(CGlobalData.nDuplicateInfoCfgID);
				break;

			case CommonDefine.COMM_BUY_TYPE.BUY_LEAGUE_TIME:
				CData.martialArts.BuyLeagueTimes();
				break;
		}
	}
	
	private void OnBtnCancelClickEvent()
	{
		if(OnCancelFunc != null)
			OnCancelFunc();
	}
	
	/// <summary>
	/// Opens the payment panel, then closes the buy panel through the cancel callback.
	/// </summary>
	private void OnBtnPayClickEvent()
	{
		CUIPanelContral.ShowPayPanel();
		OnBtnCancelClickEvent();
	}
}
