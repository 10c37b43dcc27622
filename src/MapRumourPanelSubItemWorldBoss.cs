/*
 * A world boss rumour entry has three states. If the function is locked, the open condition is
 * shown. At status 2 it shows the killer and their generals. Otherwise it shows the boss widget
 * with the first rank award and a countdown. UpdateTime picks the label of whichever widget is
 * visible and reschedules itself every second through Invoke. GetWorldBossLeftTime works out the
 * seconds to show from the server time of day and the configured refresh times. Confirm jumps to
 * panel 6, 8 only at status 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapRumourPanelSubItemWorldBoss : MapRumourPanelSubItemBase
{
	private const float nRepeatRate = 1f;

	private const int MAX_SHOW_ROLE = 3;

	private const int MAX_SHOW_AWARD = 3;

	private ExButton m_bg;

	private UILabel m_labelTime;

	private UILabel m_labelOpenCondition;

	private ExButton m_btnConfirm;

	private List<ItemIconObject> m_itemIcon = new List<ItemIconObject>();

	private GameObject m_award;

	private UIWidget m_widgetBoss;

	private UIWidget m_widgetNoBoss;

	private UILabel m_labelNoBossTime;

	private UILabel m_labelNoBossKiller;

	/// <summary>
	/// Three killer role icons, each hidden when created.
	/// </summary>
	private UIRoleIconObject[] m_arrNoBossKillerRoles = new UIRoleIconObject[3];

	private bool m_bCreateUI = true;

	private void Awake()
	{
		if (m_bCreateUI)
		{
			CreateUI();
		}
		Utils.UIOnClick(m_btnConfirm.gameObject, OnBtnConfirm);
	}

	private void CreateUI()
	{
		Utils.AttachComponentByPath(ref m_widgetBoss, base.transform, "WidgetBoss");
		m_widgetBoss.alpha = 0f;
		Utils.AttachComponentByPath(ref m_widgetNoBoss, base.transform, "WidgetNoBoss");
		m_widgetNoBoss.alpha = 0f;
		if (m_labelTime == null)
		{
			m_labelTime = Utils.FindChildComponentByPath<UILabel>(base.gameObject, "WidgetBoss/LabelTime");
		}
		if (m_labelOpenCondition == null)
		{
			m_labelOpenCondition = Utils.FindChildComponentByPath<UILabel>(base.gameObject, "WidgetBoss/LabelOpenCondition");
		}
		if (m_btnConfirm == null)
		{
			m_btnConfirm = Utils.FindChildComponentByPath<ExButton>(base.gameObject, "WidgetBoss/BtnConfirm");
		}
		if (m_award == null)
		{
			m_award = base.transform.FindChild("WidgetBoss/Award").gameObject;
		}
		if (m_bg == null)
		{
			m_bg = base.transform.GetComponent<ExButton>();
		}
		Utils.AttachComponentByPath(ref m_labelNoBossTime, base.transform, "WidgetNoBoss/LabelTime");
		Utils.AttachComponentByPath(ref m_labelNoBossKiller, base.transform, "WidgetNoBoss/LabelKiller");
		// Icons are found by 1-based names UIItemIcon_1 to UIItemIcon_3. m_itemIcon is only
		// appended to, so CreateUI must run once, which m_bCreateUI ensures.
		for (int i = 0; i < 3; i++)
		{
			string path = string.Format("WidgetBoss/Award/UIItemIcon_{0}", i + 1);
			ItemIconObject itemIcon = base.transform.FindChild(path).GetComponent<ItemIconObject>();
			m_itemIcon.Add(itemIcon);
		}
		for (int j = 0; j < 3; j++)
		{
			string path2 = string.Format("WidgetNoBoss/Role_{0}", j + 1);
			Utils.AttachComponentByPath(ref m_arrNoBossKillerRoles[j], base.transform, path2);
			m_arrNoBossKillerRoles[j].bActive = false;
		}
		m_bCreateUI = false;
	}

	/// <summary>
	/// The award, confirm button and background are reset to their normal shown state first, then
	/// one of the three states is drawn.
	/// </summary>
	public void UpdateUI()
	{
		if (m_bCreateUI)
		{
			CreateUI();
		}
		Utils.SetActiveSafety(m_award, true);
		Utils.SetActiveSafety(m_btnConfirm, true);
		m_btnConfirm.isEnabled = true;
		if (m_bg.isGrayModel)
		{
			m_bg.isGrayModel = false;
		}
		if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD_BOSS))
		{
			m_widgetBoss.alpha = 1f;
			m_widgetNoBoss.alpha = 0f;
			m_btnConfirm.isGrayModel = true;
			m_btnConfirm.isEnabled = false;
			m_labelTime.alpha = 0f;
			CFunOpenUnitConfig funOpenConfigUnit = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_WORLD_BOSS);
			if (funOpenConfigUnit != null)
			{
				m_labelOpenCondition.alpha = 1f;
				Utils.SetActiveSafety(m_award, false);
				Utils.SetActiveSafety(m_btnConfirm, false);
				m_bg.isGrayModel = true;
				m_labelOpenCondition.text = CStringUtils.GetFunOpenShortDesc(funOpenConfigUnit.nID);
			}
			else
			{
				// With no fun-open config, the boss widget is also hidden and nothing is shown.
				m_widgetBoss.alpha = 0f;
				m_labelOpenCondition.alpha = 0f;
			}
		}
		else if (CData.duplicate.GetWorldBossStatus() == 2)
		{
			UpdateBossKill();
		}
		else
		{
			UpdateBoss();
		}
	}

	private void UpdateBoss()
	{
		m_widgetBoss.alpha = 1f;
		m_widgetNoBoss.alpha = 0f;
		UpdateTime();
		m_labelTime.alpha = 1f;
		m_labelOpenCondition.alpha = 0f;
		// Only the first award entry fills the icons. Icons beyond its item count keep their
		// earlier data.
		List<CAwardUnitConfig> worldBossRankAwardList = CConfig.Award.GetWorldBossRankAwardList();
		if (worldBossRankAwardList.Count > 0)
		{
			CAwardUnitConfig cAwardUnitConfig = worldBossRankAwardList[0];
			List<AwardInfo> awardList = cAwardUnitConfig.GetAwardList(false);
			for (int i = 0; i < m_itemIcon.Count; i++)
			{
				if (i < awardList.Count)
				{
					m_itemIcon[i].SetData(awardList[i].awardTypeID, 0L, awardList[i].awardValue, false, false);
				}
			}
		}
	}

	private void UpdateBossKill()
	{
		m_widgetBoss.alpha = 0f;
		// With no killer name, both widgets end transparent and no countdown is started from here.
		if (string.IsNullOrEmpty(CData.duplicate.strWorldBossKillerName))
		{
			m_widgetNoBoss.alpha = 0f;
			return;
		}
		m_widgetNoBoss.alpha = 1f;
		m_labelNoBossKiller.text = CConfig.CString.FormatStr("map_event_boss_killer", CData.duplicate.strWorldBossKillerName);
		for (int i = 0; i < m_arrNoBossKillerRoles.Length; i++)
		{
			// Slots past the list length, or holding a null entry, are hidden.
			if (i < CData.duplicate.lstWorldBossKillerGenerals.Count && CData.duplicate.lstWorldBossKillerGenerals[i] != null)
			{
				m_arrNoBossKillerRoles[i].bActive = true;
				m_arrNoBossKillerRoles[i].roleType = CData.duplicate.lstWorldBossKillerGenerals[i].nGeneralsType;
				m_arrNoBossKillerRoles[i].roleRank = CData.duplicate.lstWorldBossKillerGenerals[i].nGeneralsRank;
			}
			else
			{
				m_arrNoBossKillerRoles[i].bActive = false;
			}
		}
		UpdateTime();
	}

	private void OnBtnConfirm(GameObject go)
	{
		if (CData.duplicate.GetWorldBossStatus() == 1)
		{
			Utils.JumpPanel(6, 8);
		}
	}

	/// <summary>
	/// The time is taken as seconds into the day, so 13:05:20 gives 47120. At status 1 it counts
	/// down to the end of the first slot, from 1 to 3, whose refresh time plus existence time is
	/// still ahead, and returns 0 once all three have passed. Otherwise it counts to the next
	/// refresh time and wraps past midnight. With refresh times of 43200, 64800 and 75600, at 80000
	/// it returns 86400 − 80000 + 43200 = 49600.
	/// </summary>
	private int GetWorldBossLeftTime()
	{
		if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD_BOSS))
		{
			return 0;
		}
		int nNowSec = Utils.GetServerTime().Hour * 3600 + Utils.GetServerTime().Minute * 60 + Utils.GetServerTime().Second;
		int worldBossStatus = CData.duplicate.GetWorldBossStatus();
		if (worldBossStatus == 1)
		{
			for (int i = 1; i <= 3; i++)
			{
				if (nNowSec < CConfig.Config.GetWorldBossRefreshTime(i) + CConfig.Config.GetWorldBossExistTime())
				{
					return CConfig.Config.GetWorldBossRefreshTime(i) + CConfig.Config.GetWorldBossExistTime() - nNowSec;
				}
			}
		}
		else
		{
			if (nNowSec > CConfig.Config.GetWorldBossRefreshTime(3))
			{
				return 86400 - nNowSec + CConfig.Config.GetWorldBossRefreshTime(1);
			}
			if (nNowSec > CConfig.Config.GetWorldBossRefreshTime(2))
			{
				return CConfig.Config.GetWorldBossRefreshTime(3) - nNowSec;
			}
			if (nNowSec > CConfig.Config.GetWorldBossRefreshTime(1))
			{
				return CConfig.Config.GetWorldBossRefreshTime(2) - nNowSec;
			}
			return CConfig.Config.GetWorldBossRefreshTime(1) - nNowSec;
		}
		return 0;
	}

	private void UpdateTime()
	{
		UILabel labelTime = m_labelTime;
		// The killer panel's label is used only when the boss widget is hidden and the killer
		// widget is shown.
		if (m_widgetBoss.alpha == 0f && m_widgetNoBoss.alpha == 1f)
		{
			labelTime = m_labelNoBossTime;
		}
		int worldBossLeftTime = GetWorldBossLeftTime();
		bool bShowHour = false;
		// bShowHour is true only from 3600 seconds up, so 3599 leaves it false.
		if (worldBossLeftTime / 3600 > 0)
		{
			bShowHour = true;
		}
		string strTime = Utils.FormatTimeBySec(worldBossLeftTime, ":", bShowHour, true, true);
		int worldBossStatus = CData.duplicate.GetWorldBossStatus();
		if (worldBossStatus == 1)
		{
			m_btnConfirm.isGrayModel = false;
			labelTime.text = CConfig.CString.FormatStr("map_event_mysterious_close_time", strTime);
		}
		else
		{
			m_btnConfirm.isGrayModel = true;
			labelTime.text = CConfig.CString.FormatStr("map_event_boss_open_time", strTime);
		}
		// Cancelling before Invoke keeps a single pending call, so calls from UpdateBoss and
		// UpdateBossKill don't stack timers.
		CancelInvoke("UpdateTime");
		Invoke("UpdateTime", 1f);
	}
}
