/*
 * A pub rumour entry shows how many draws are left, which role is on offer and the refresh price,
 * and turns its confirm and reset buttons on or off to match. SetData takes a task type ID. A
 * value of 0 shows the error label, and any other value runs UpdateUI. UpdateUI reads
 * CData.cityInfo.nowPubInfo, the task config and the player's function state, sets the widgets and
 * computes m_nResetCost. SetRefreshBtn and OnBtnReset then read that cost. CreateUI is guarded by
 * m_bCreateUI, so the child lookups work whether Awake or SetData runs first.
 */
using UnityEngine;

public class MapRumourPanelSubItemPub : MapRumourPanelSubItemBase
{
	/// <summary>
	/// Task template ID from SetData; 0 switches the item to its error label instead of the
	/// container.
	/// </summary>
	private int m_nTaskTypeID;

	private ExButton m_bg;

	private UILabel m_labelTime;

	private UILabel m_labelOpenCondition;

	private UILabel m_labelResetCost;

	private ExButton m_btnConfirm;

	private ExButton m_btnReset;

	private UIRoleIconObject m_roleIcon;

	private UISprite m_apt;

	private UILabel m_labelTip;

	private UIWidget m_widgetContainer;

	private UILabel m_labelError;

	/// <summary>
	/// Set in UpdateUI from the cost row for 3012. It keeps its old value when no row is found, and
	/// it decides both the reset button layout and the money check in OnBtnReset.
	/// </summary>
	private int m_nResetCost;

	/// <summary>
	/// Cleared by CreateUI; Awake and SetData both check it so the lookups run once.
	/// </summary>
	private bool m_bCreateUI = true;

	private void Awake()
	{
		if (m_bCreateUI)
		{
			CreateUI();
		}
		// Handlers are bound after CreateUI because the button references come from it.
		Utils.UIOnClick(m_btnConfirm.gameObject, OnBtnConfirm);
		Utils.UIOnClick(m_btnReset.gameObject, OnBtnReset);
	}

	public void SetData(int nTaskTypeID)
	{
		if (m_bCreateUI)
		{
			CreateUI();
		}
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

	/// <summary>
	/// Each find is skipped if the field is already set, and the flag is cleared at the end.
	/// </summary>
	private void CreateUI()
	{
		if (m_labelTime == null)
		{
			m_labelTime = Utils.FindChildComponentByPath<UILabel>(base.gameObject, "Container/LabelTime");
		}
		if (m_labelTip == null)
		{
			m_labelTip = Utils.FindChildComponentByPath<UILabel>(base.gameObject, "Container/Tip");
		}
		if (m_labelOpenCondition == null)
		{
			m_labelOpenCondition = Utils.FindChildComponentByPath<UILabel>(base.gameObject, "Container/LabelOpenCondition");
		}
		if (m_btnConfirm == null)
		{
			m_btnConfirm = Utils.FindChildComponentByPath<ExButton>(base.gameObject, "Container/BtnConfirm");
		}
		if (m_btnReset == null)
		{
			m_btnReset = Utils.FindChildComponentByPath<ExButton>(base.gameObject, "Container/BtnReset");
		}
		if (m_roleIcon == null)
		{
			m_roleIcon = Utils.FindChildComponentByPath<UIRoleIconObject>(base.gameObject, "Container/UIRoleIconObject");
		}
		if (m_apt == null)
		{
			m_apt = Utils.FindChildComponentByPath<UISprite>(base.gameObject, "Container/apt");
		}
		if (m_bg == null)
		{
			m_bg = base.transform.GetComponent<ExButton>();
		}
		Utils.AttachComponentByPath(ref m_widgetContainer, base.transform, "Container");
		// The container starts transparent; only SetData with a nonzero ID raises it to 1.
		m_widgetContainer.alpha = 0f;
		Utils.AttachComponentByPath(ref m_labelError, base.transform, "LabelError");
		Utils.AttachComponentByPath(ref m_labelResetCost, base.transform, "Container/BtnReset/LabelCost");
		m_bCreateUI = false;
	}

	/// <summary>
	/// With a nonzero m_nResetCost the label moves 38 units left, uses the paid text and shows the
	/// cost sprite. With cost 0 the label is centred, the free text is used and the sprite is
	/// hidden. The Label and Sprite children are looked up on every call.
	/// </summary>
	private void SetRefreshBtn()
	{
		Vector3 labelPos = Vector3.zero;
		labelPos = ((m_nResetCost != 0) ? new Vector3(-38f, 0f, 0f) : new Vector3(0f, 0f, 0f));
		string text = ((m_nResetCost != 0) ? CConfig.CString.FormatStr("city_pub_btn_refresh") : CConfig.CString.FormatStr("city_pub_btn_free_refresh"));
		UILabel labelReset = m_btnReset.transform.FindChild("Label").GetComponent<UILabel>();
		if (labelReset != null)
		{
			labelReset.transform.localPosition = labelPos;
			labelReset.text = text;
		}
		UISprite spriteCost = m_btnReset.transform.FindChild("Sprite").GetComponent<UISprite>();
		if (spriteCost != null)
		{
			Utils.SetActiveSafety(spriteCost.gameObject, m_nResetCost != 0);
		}
	}

	/// <summary>
	/// Everything optional is first hidden and both buttons are greyed and disabled. Each branch
	/// below only turns things back on, so leftovers from an earlier call never show.
	/// </summary>
	private void UpdateUI()
	{
		Utils.SetActiveSafety(m_labelTime, false);
		Utils.SetActiveSafety(m_roleIcon, false);
		Utils.SetActiveSafety(m_labelTip, false);
		Utils.SetActiveSafety(m_labelOpenCondition, false);
		Utils.SetActiveSafety(m_apt, false);
		Utils.SetActiveSafety(m_btnConfirm, true);
		Utils.SetActiveSafety(m_btnReset, true);
		if (m_bg.isGrayModel)
		{
			m_bg.isGrayModel = false;
		}
		m_btnConfirm.isGrayModel = true;
		m_btnConfirm.isEnabled = false;
		m_btnReset.isGrayModel = true;
		m_btnReset.isEnabled = false;
		if (CData.playerInfo.IsFunOpen(1005))
		{
			CTaskTemplateUnitConfig taskByID = CConfig.Task.GetTaskByID(m_nTaskTypeID);
			if (CData.cityInfo.nowPubInfo != null && taskByID != null)
			{
				CCityPubInfo nowPubInfo = CData.cityInfo.nowPubInfo;
				int privilegeAddDrunkeryTime = CData.playerInfo.GetPrivilegeAddDrunkeryTime();
				// Draws left equal the task limit nData11 minus nBigTimes used plus the privilege
				// bonus. For example, limit 3, used 2 and bonus 1 give 2, which enables both
				// buttons.
				int nLeftTimes = taskByID.nData11 - nowPubInfo.nBigTimes + privilegeAddDrunkeryTime;
				if (nLeftTimes > 0)
				{
					m_btnConfirm.isGrayModel = false;
					m_btnConfirm.isEnabled = true;
					m_btnReset.isGrayModel = false;
					m_btnReset.isEnabled = true;
					Utils.SetActiveSafety(m_labelTime, true);
					m_labelTime.text = nLeftTimes.ToString();
					CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeByID(nowPubInfo.RoleTypeID);
					if (roleTypeByID != null)
					{
						Utils.SetActiveSafety(m_roleIcon, true);
						Utils.SetActiveSafety(m_apt, true);
						m_roleIcon.roleType = roleTypeByID.nID;
						// The icon quality is the config quality times 10, so quality 4 becomes
						// 40.
						m_roleIcon.roleQuality = roleTypeByID.nQuality * 10;
						Utils.SetActiveSafety(m_labelTip, true);
						string roleName = CStringUtils.GetRoleName(roleTypeByID.nID, 3, 0);
						m_labelTip.text = CConfig.CString.FormatStr("city_pub_event_tip", roleName);
						m_apt.spriteName = Utils.GetRoleAptitudeImageName(roleTypeByID.nID);
						// MakePixelPerfect resizes the sprite to its image, so the scale is saved
						// before it and restored after it.
						Vector3 localScale = m_apt.transform.localScale;
						m_apt.MakePixelPerfect();
						m_apt.transform.localScale = localScale;
					}
				}
				else
				{
					// With no draws left, the buttons are hidden and the background is greyed,
					// with the no-times text in their place.
					Utils.SetActiveSafety(m_labelOpenCondition, true);
					Utils.SetActiveSafety(m_btnConfirm, false);
					Utils.SetActiveSafety(m_btnReset, false);
					m_labelOpenCondition.text = CConfig.CString.GetStr("city_pub_no_times");
					m_bg.isGrayModel = true;
				}
				// The cost lookup runs whether or not draws remain. The use count recorded for 31
				// picks the row from the 3012 cost table.
				CFunConfigUnitConfig heroVipFunConfigUnit = Utils.GetHeroVipFunConfigUnit(3012);
				if (heroVipFunConfigUnit != null)
				{
					int funUserTime = CData.playerInfo.GetFunUserTime(31);
					CFunCostUnitConfig countFunConfigUnit = CConfig.FunCostConfig.GetCountFunConfigUnit(3012, funUserTime);
					if (countFunConfigUnit != null)
					{
						m_nResetCost = countFunConfigUnit.nCost;
					}
					m_labelResetCost.text = m_nResetCost.ToString();
				}
				// SetRefreshBtn runs only inside this branch, so otherwise the reset label keeps
				// its last layout.
				SetRefreshBtn();
			}
		}
		else
		{
			m_btnConfirm.isGrayModel = true;
			m_btnConfirm.isEnabled = false;
			m_btnReset.isGrayModel = true;
			m_btnReset.isEnabled = false;
			Utils.SetActiveSafety(m_labelTime, false);
			// The open-condition text appears only when a peerage config exists for m_openStateID.
			CPeerageTypeUnitConfig peerageUnitConfig = CConfig.PeerageType.GetPeerageUnitConfig(m_openStateID);
			if (peerageUnitConfig != null)
			{
				Utils.SetActiveSafety(m_labelOpenCondition, true);
				m_bg.isGrayModel = true;
				Utils.SetActiveSafety(m_btnConfirm.gameObject, false);
				Utils.SetActiveSafety(m_btnReset.gameObject, false);
				CFunOpenUnitConfig funOpenConfigUnit = CConfig.FunOpen.GetFunOpenConfigUnit(1005);
				if (funOpenConfigUnit != null)
				{
					m_labelOpenCondition.text = CStringUtils.GetFunOpenShortDesc(funOpenConfigUnit.nID);
				}
			}
		}
	}

	/// <summary>
	/// Repeats the draw-count rule from UpdateUI before jumping to panel 6, 2, so the click does
	/// nothing when no draws remain.
	/// </summary>
	private void OnBtnConfirm(GameObject go)
	{
		CTaskTemplateUnitConfig taskByID = CConfig.Task.GetTaskByID(m_nTaskTypeID);
		if (CData.cityInfo.nowPubInfo != null && taskByID != null)
		{
			CCityPubInfo nowPubInfo = CData.cityInfo.nowPubInfo;
			int privilegeAddDrunkeryTime = CData.playerInfo.GetPrivilegeAddDrunkeryTime();
			if (nowPubInfo.nBigTimes < taskByID.nData11 + privilegeAddDrunkeryTime)
			{
				Utils.JumpPanel(6, 2);
			}
		}
	}

	/// <summary>
	/// Checks run in order. A positive nLittleTimes blocks with a tip. A current general equal to
	/// the one the weekly config lists for today blocks with another tip. Finally the cost is
	/// compared with nEMoney, and a shortfall opens the pay panel.
	/// </summary>
	private void OnBtnReset(GameObject go)
	{
		if (CData.cityInfo.nowPubInfo != null && CData.cityInfo.nowPubInfo.nLittleTimes > 0)
		{
			CUIPanelContral.ShowTipByKey("tips_city_pub_refresh_no");
			return;
		}
		if (CData.cityInfo.nowPubInfo != null)
		{
			int dayOfWeek = Utils.GetDayOfWeek();
			CGeneralsWeeklyUnitcConfig data = CConfig.GeneralsWeeklyConfig.GetData(dayOfWeek);
			if (data != null && CData.cityInfo.nowPubInfo.nGeneralsTypeID == data.nGenerals)
			{
				CUIPanelContral.ShowTipByKey("city_pub_most_role");
				return;
			}
		}
		if (m_nResetCost <= CData.playerInfo.nEMoney)
		{
			CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeByID(CData.cityInfo.nowPubInfo.RoleTypeID);
			// Roles whose big quality is 4 or 5 ask for confirmation first, with CityPubRefresh
			// passed as the OK callback. Other roles refresh at once.
			if (roleTypeByID != null && (roleTypeByID.RoleBigQuality == 4 || roleTypeByID.RoleBigQuality == 5))
			{
				string strTitle = CConfig.CString.GetStr("comm_prompt");
				string strContent = CConfig.CString.GetStr("tips_pub_refresh_tip");
				CUIPanelContral.ShowConfirmDialogWithOKCancel(strTitle, strContent, CData.cityInfo.CityPubRefresh);
			}
			else
			{
				CData.cityInfo.CityPubRefresh();
			}
		}
		else
		{
			CUIPanelContral.ShowPayTipsPanel(string.Empty);
		}
	}
}
