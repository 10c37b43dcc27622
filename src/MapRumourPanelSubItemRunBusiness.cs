/*
 * A trade rumour entry shows the buys left, an award rate that depends on news level, and a
 * refresh cost that grows with each refresh. SetData picks between the error label and UpdateUI.
 * UpdateUI calls CreateUI if needed, then fills the widgets from CData.cityInfo.nowTradeInfo and
 * the task config. OnBtnReset asks for a refresh and sets isRewset. The next UpdateUI reads that
 * flag to play the refresh effect and to say whether the rate changed. OnBtnConfirm jumps to panel
 * 6, 5 under the same rule that enables the button.
 */
using UnityEngine;

public class MapRumourPanelSubItemRunBusiness : MapRumourPanelSubItemBase
{
	private int m_nTaskTypeID;

	private UILabel m_labelTime;

	private UILabel m_labelOpenCondition;

	private UILabel m_labelAwardRate;

	private UILabel m_labelResetCost;

	private UILabel m_labelError;

	private UIWidget m_widgetContainer;

	private ExButton m_btnConfirm;

	private ExButton m_btnReset;

	private ExButton m_bg;

	private UISprite m_spriteIcon;

	private int m_nResetCost;

	/// <summary>
	/// Rate for the current news level, set on each redraw where confirm is enabled.
	/// </summary>
	private float m_awardRate;

	/// <summary>
	/// Last rate shown. It starts at 0 and changes only when a new rate differs from it.
	/// </summary>
	private float m_lastRate;

	private GameObject m_goResetEffect;

	/// <summary>
	/// Set after a paid refresh request and consumed by the next UpdateUI.
	/// </summary>
	private bool isRewset;

	private bool m_bCreateUI = true;

	private void Awake()
	{
		if (m_bCreateUI)
		{
			CreateUI();
		}
		// EventDelegate handlers on onClick take no arguments, unlike the GameObject callbacks
		// used elsewhere.
		m_btnConfirm.onClick.Add(new EventDelegate(OnBtnConfirm));
		m_btnReset.onClick.Add(new EventDelegate(OnBtnReset));
	}

	public void SetData(int nTaskTypeID)
	{
		m_nTaskTypeID = nTaskTypeID;
		if (m_nTaskTypeID != 0)
		{
			m_widgetContainer.alpha = 1f;
			m_labelError.alpha = 0f;
			UpdateUI();
		}
		else
		{
			m_widgetContainer.alpha = 0f;
			m_labelError.alpha = 1f;
		}
	}

	private void CreateUI()
	{
		// The refresh effect stays hidden until a redraw that follows a refresh.
		m_goResetEffect = base.transform.FindChild("Container/UI_ShuaXin").gameObject;
		m_goResetEffect.SetActive(false);
		Utils.AttachComponentByPath(ref m_labelTime, base.transform, "Container/LabelTime");
		Utils.AttachComponentByPath(ref m_labelOpenCondition, base.transform, "Container/LabelOpenCondition");
		Utils.AttachComponentByPath(ref m_labelAwardRate, base.transform, "Container/LabelAwardRate");
		Utils.AttachComponentByPath(ref m_btnConfirm, base.transform, "Container/BtnConfirm");
		Utils.AttachComponentByPath(ref m_btnReset, base.transform, "Container/BtnReset");
		Utils.AttachComponentByPath(ref m_widgetContainer, base.transform, "Container");
		Utils.AttachComponentByPath(ref m_labelError, base.transform, "LabelError");
		Utils.AttachComponentByPath(ref m_labelResetCost, base.transform, "Container/BtnReset/LabelCost");
		Utils.AttachComponentByPath(ref m_spriteIcon, base.transform, "Container/UIItemIcon");
		m_widgetContainer.alpha = 0f;
		if (m_bg == null)
		{
			m_bg = base.transform.GetComponent<ExButton>();
		}
		m_bCreateUI = false;
	}

	private void UpdateUI()
	{
		if (m_bCreateUI)
		{
			CreateUI();
		}
		Utils.SetActiveSafety(m_labelTime, false);
		Utils.SetActiveSafety(m_labelAwardRate, false);
		Utils.SetActiveSafety(m_labelOpenCondition, false);
		Utils.SetActiveSafety(m_btnConfirm, true);
		// While nGoodsID is nonzero the reset button is hidden, and OnBtnReset refuses in that
		// state too.
		if (CData.cityInfo.nowTradeInfo != null && CData.cityInfo.nowTradeInfo.nGoodsID != 0)
		{
			Utils.SetActiveSafety(m_btnReset.gameObject, false);
		}
		else
		{
			Utils.SetActiveSafety(m_btnReset.gameObject, true);
		}
		if (m_bg.isGrayModel)
		{
			m_bg.isGrayModel = false;
		}
		m_btnConfirm.isGrayModel = true;
		m_btnConfirm.isEnabled = false;
		m_btnReset.isGrayModel = true;
		m_btnReset.isEnabled = false;
		if (CData.playerInfo.IsFunOpen(1004))
		{
			if (CData.cityInfo.nowTradeInfo != null)
			{
				CCityTradeInfo nowTradeInfo = CData.cityInfo.nowTradeInfo;
				CTaskTemplateUnitConfig taskByID = CConfig.Task.GetTaskByID(m_nTaskTypeID);
				if (taskByID != null)
				{
					Utils.SetActiveSafety(m_labelAwardRate, true);
					// Confirm stays enabled while buys remain or goods are held. For example,
					// limit 3 with 3 buys used and nGoodsID 7 still enables it.
					if (nowTradeInfo.nTradeBuyTimes < taskByID.nData11 || nowTradeInfo.nGoodsID > 0)
					{
						m_btnConfirm.isGrayModel = false;
						m_btnConfirm.isEnabled = true;
						m_awardRate = CConfig.Config.GetTradeAwardTimes(nowTradeInfo.nNewsLev);
						// The flag is copied before it is cleared so the tip check below still
						// knows this redraw follows a refresh.
						bool isRefreshed = isRewset;
						if (isRewset)
						{
							m_goResetEffect.SetActive(true);
							isRewset = false;
						}
						// If the redraw after a paid refresh gives the same rate as the last shown
						// one, a tip reports it as unchanged; the first redraw compares against 0.
						if (m_lastRate != m_awardRate)
						{
							m_lastRate = m_awardRate;
						}
						else if (isRefreshed)
						{
							CUIPanelContral.ShowTipByKey("city_trade_coin_rate_unchanged");
						}
						string text = CConfig.CString.FormatStr("city_trade_coin_rate", m_awardRate);
						m_labelAwardRate.text = CConfig.TradeMessage.GetTradeAwardColor(nowTradeInfo.nNewsLev) + text;
					}
					else
					{
						m_labelAwardRate.text = CConfig.CString.GetStr("task_complete");
					}
					Utils.SetActiveSafety(m_labelTime, true);
					// For example, limit 3 with 1 buy used gives 2 and enables reset. A result of
					// 0 or less shows the no text and leaves reset disabled.
					int nLeftTimes = taskByID.nData11 - nowTradeInfo.nTradeBuyTimes;
					if (nLeftTimes > 0)
					{
						m_labelTime.text = nLeftTimes.ToString();
						m_btnReset.isGrayModel = false;
						m_btnReset.isEnabled = true;
					}
					else
					{
						m_labelTime.text = CConfig.CString.GetStr("comm_key_no");
					}
					CFunConfigUnitConfig heroVipFunConfigUnit = Utils.GetHeroVipFunConfigUnit(300600);
					if (heroVipFunConfigUnit != null)
					{
						// The cost grows linearly with refreshes. Base 10, growth 5 and 2
						// refreshes give 10 + 5 × 2 = 20.
						m_nResetCost = heroVipFunConfigUnit.nFunBaseFee + heroVipFunConfigUnit.nFunGrowFee * nowTradeInfo.nTradeRefreshTimes;
						m_labelResetCost.text = m_nResetCost.ToString();
					}
					if (m_spriteIcon != null)
					{
						m_spriteIcon.alpha = 1f;
					}
				}
			}
		}
		else
		{
			// When the function is locked, the open-condition text and the hidden item icon depend
			// on a peerage config existing for m_openStateID.
			CPeerageTypeUnitConfig peerageUnitConfig = CConfig.PeerageType.GetPeerageUnitConfig(m_openStateID);
			if (peerageUnitConfig != null)
			{
				Utils.SetActiveSafety(m_labelOpenCondition, true);
				m_bg.isGrayModel = true;
				Utils.SetActiveSafety(m_btnConfirm.gameObject, false);
				Utils.SetActiveSafety(m_btnReset.gameObject, false);
				if (m_spriteIcon != null)
				{
					m_spriteIcon.alpha = 0f;
				}
				CFunOpenUnitConfig funOpenConfigUnit = CConfig.FunOpen.GetFunOpenConfigUnit(1004);
				if (funOpenConfigUnit != null)
				{
					m_labelOpenCondition.text = CStringUtils.GetFunOpenShortDesc(funOpenConfigUnit.nID);
				}
			}
		}
	}

	/// <summary>
	/// Uses the same enable rule as UpdateUI before jumping to panel 6, 5.
	/// </summary>
	private void OnBtnConfirm()
	{
		CTaskTemplateUnitConfig taskByID = CConfig.Task.GetTaskByID(m_nTaskTypeID);
		if (taskByID != null && CData.cityInfo.nowTradeInfo != null)
		{
			CCityTradeInfo nowTradeInfo = CData.cityInfo.nowTradeInfo;
			if (nowTradeInfo.nTradeBuyTimes < taskByID.nData11 || nowTradeInfo.nGoodsID > 0)
			{
				Utils.JumpPanel(6, 5);
			}
		}
	}

	/// <summary>
	/// The effect is hidden first so it can replay on the redraw. News level 5 blocks with the
	/// max-rate tip. isRewset is set after TradeInfoRefresh, so the redraw that reads it must come
	/// later.
	/// </summary>
	private void OnBtnReset()
	{
		m_goResetEffect.SetActive(false);
		if (CData.cityInfo.nowTradeInfo.nGoodsID == 0)
		{
			if (CData.cityInfo.nowTradeInfo.nNewsLev == 5)
			{
				CUIPanelContral.ShowTipByKey("city_trade_coin_rate_max");
			}
			else if (m_nResetCost <= CData.playerInfo.nEMoney)
			{
				CData.cityInfo.TradeInfoRefresh();
				isRewset = true;
			}
			else
			{
				CUIPanelContral.ShowPayTipsPanel(string.Empty);
			}
		}
		else
		{
			CUIPanelContral.ShowTipByKey("city_trade_can_not_refresh");
		}
	}
}
