/*
 * Runs a tabbed sign-in window: up to four menu buttons on the left each select one of four
 * sub-pages. Awake builds the UI once through CreateUI and subscribes to game events, and
 * OnDestroy unsubscribes the same set. When the sign panel finishes loading, or continue-sign info
 * changes, UpdateButonPostion decides which buttons are visible, stacks them and selects a default
 * page. Button clicks store a page id in m_nChooseIndex, and UpdateSelectPage shows that sub-page
 * and hides the other three. Data events only refresh each button's tip flag through UpdateFlag;
 * SignSubMenuButton draws the selection and the flag and forwards clicks.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignPanel : MonoBehaviour
{
	private const int PAGE_DEFAULT = 0;
	/// <summary>
	/// Page ids held in m_nChooseIndex; UpdateSelectPage compares against them both for button
	/// highlights and for sub-page visibility, so each must stay distinct.
	/// </summary>
	private const int PAGE_SINGN_MONTH = 1;
	private const int PAGE_SINGN_DAY = 2;
	private const int PAGE_WAN_HUA_YAN = 3;
	private const int PAGE_RES_RECOVER = 4;
	/// <summary>
	/// Vertical step between stacked menu buttons: the i-th visible button sits at y = -72 * i, so
	/// the third visible one is at y = -144.
	/// </summary>
	private const int MENU_BUTTON_HEIGHT = 72;

	private SignSubMenuButton m_btnSignMonth; // 月签到
	private SignSubMenuButton m_btnSignDay; // 天签到
	private SignSubMenuButton m_btnWanHuaYan;  // 万花仙露
	private SignSubMenuButton m_btnResRecover;  // 资源找回

	private SignMonthPanel m_subSignMothPanel; // 月签到界面
	private SignDayPanel m_subSignDayPanel; // 天签到界面
	private WanHuaYanPanel m_subWanHuaYanPanel;  // 万花仙露界面
	private ResRecoverPanel m_subResRecoverPanel; // 资源找回界面

	/// <summary>
	/// Guards CreateUI so it runs once, whether Awake, OnLoadUIComplete or UpdateButonPostion
	/// reaches it first.
	/// </summary>
	private bool m_isCreateUI = false;
	/// <summary>
	/// Starts on the month page id (1) until a click or UpdateButonPostion picks a page.
	/// </summary>
	private int m_nChooseIndex = 1;

	private void Awake()
	{
		if (!m_isCreateUI)
		{
			CreateUI();
		}

		// Every Regist here has a matching UnRegist in OnDestroy; keep the two lists in step when
		// adding or removing events.
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);

		// 主题改变
		EventDispatcher.GameWorld.Regist("strSyncMainHUDMainTopPanel", OnSyncTopPanelInfo);
		// 更新签到数据（天）
		EventDispatcher.GameWorld.Regist("UpdateSignDaysInfo", OnUpdateSignDayInfo);
		// 体力赠送活动
#region
		EventDispatcher.GameWorld.Regist("strengthPresentStart", UpdatePresentStrengthStatus);
		// All four strength-present events share one handler, which only refreshes the tip flags.
		EventDispatcher.GameWorld.Regist("strengthPresentOver", UpdatePresentStrengthStatus);
		EventDispatcher.GameWorld.Regist("strengthPresentQueryStatus", UpdatePresentStrengthStatus);
		EventDispatcher.GameWorld.Regist("strengthPresentGet", UpdatePresentStrengthStatus);
#endregion
		// 签到数据更新
		EventDispatcher.GameWorld.Regist("SignMonthSign", OnSignMonthSign);
		//  连续签到激活，入口按钮出现
		EventDispatcher.GameWorld.Regist("UpdateSignInfo", OnUpdateContinueSignInfo);

        // Recovery award sync refreshes only the flags; the recovery button's visibility changes
        // only on the next UpdateButonPostion.
        EventDispatcher.GameWorld.Regist("strActUserGetBackAwardInfoSync", OnBackAwardInfoSyncEvent);
	}

	private void OnDestroy()
	{
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);

		EventDispatcher.GameWorld.UnRegist("strSyncMainHUDMainTopPanel", OnSyncTopPanelInfo);
		EventDispatcher.GameWorld.UnRegist("UpdateSignDaysInfo", OnUpdateSignDayInfo);

		EventDispatcher.GameWorld.UnRegist("strengthPresentStart", UpdatePresentStrengthStatus);
		EventDispatcher.GameWorld.UnRegist("strengthPresentOver", UpdatePresentStrengthStatus);
		EventDispatcher.GameWorld.UnRegist("strengthPresentQueryStatus", UpdatePresentStrengthStatus);
		EventDispatcher.GameWorld.UnRegist("strengthPresentGet", UpdatePresentStrengthStatus);
		EventDispatcher.GameWorld.UnRegist("SignMonthSign", OnSignMonthSign);
		EventDispatcher.GameWorld.UnRegist("UpdateSignInfo", OnUpdateContinueSignInfo);

        EventDispatcher.GameWorld.UnRegist("strActUserGetBackAwardInfoSync", OnBackAwardInfoSyncEvent);
	}

	private void CreateUI()
	{
		m_isCreateUI = true;

		// Each click handler is wired only when the attach call succeeds, so a button missing from
		// the hierarchy simply gets no handler.
		if (Utils.AttachComponentByPath(ref m_btnSignMonth, transform, "MenuButtons/SignMothButton"))
		{
			m_btnSignMonth.OnClickEvent = OnClickSignMonthBtn;
		}
		if (Utils.AttachComponentByPath(ref m_btnSignDay, transform, "MenuButtons/SignDayButton"))
		{
			m_btnSignDay.OnClickEvent = OnClickSignDayBtn;
		}
		if (Utils.AttachComponentByPath(ref m_btnWanHuaYan, transform, "MenuButtons/WanHuaYanButton"))
		{
			m_btnWanHuaYan.OnClickEvent = OnClickGetStrengthBtn;
		}

		if (Utils.AttachComponentByPath(ref m_btnResRecover, transform, "MenuButtons/ResRecoverButton"))
		{
			m_btnResRecover.OnClickEvent = OnClickResRecoverBtn;
		}

		// The sub-pages are attached without a check, yet UpdateSelectPage calls into all four, so
		// each of these paths must resolve.
		Utils.AttachComponentByPath(ref m_subSignMothPanel, transform, "SubPages/SignMonthPanel");
		Utils.AttachComponentByPath(ref m_subSignDayPanel, transform, "SubPages/SignDayPanel");
		Utils.AttachComponentByPath(ref m_subWanHuaYanPanel, transform, "SubPages/WanHuaYanPanel");
		Utils.AttachComponentByPath(ref m_subResRecoverPanel, transform, "SubPages/ResRecoverPanel");
	}

	private object OnLoadUIComplete(params object[] objs)
	{
		int nPanelId = EventDispatcher.GetParamValue<int>(0, objs);
		// Loads of other panels are ignored; only the sign panel's id goes on to the query and the
		// layout.
		if (nPanelId != (int)PANEL.SIGN_PANEL)
		{
			return null;
		}

		if (!m_isCreateUI)
		{
			CreateUI();
		}

		// The layout below uses whatever sign data is already held; a later "UpdateSignInfo" event
		// runs the layout again through OnUpdateContinueSignInfo.
		CData.playerInfo.QuerySignInfo();

		UpdateButonPostion();

		return null;
	}

	private object OnSyncTopPanelInfo(params object[] objs)
	{
		// Only while the WanHuaYan page is open is a top-panel sync answered, by forcing the state
		// to 0; UpdateSelectPage restores the HUD-type state on the next page change.
		if (m_subWanHuaYanPanel.gameObject.activeSelf)
		{
			EventDispatcher.GameWorld.DispatchEvent("strChangeMainHUDMainTopPanelState", 0);
		}

		return null;
	}

	/// <summary>
	/// Buttons go into the list in a fixed order (month, day, WanHuaYan, recovery) and are
	/// positioned by list index, so hidden ones leave no gap. It always ends by selecting a page,
	/// which overrides whatever page the user had open.
	/// </summary>
	public void UpdateButonPostion()
	{
		if (!m_isCreateUI)
		{
			CreateUI();
		}

		// 初始化所有的按钮布局
		List<SignSubMenuButton> btnList = new List<SignSubMenuButton>();

		// 月签到
		btnList.Add(m_btnSignMonth);

		// 天签到
		bool isShowSignDayBtn = CData.playerInfo.CheckShowContinueLogin();
		m_btnSignDay.gameObject.SetActive(isShowSignDayBtn);
		// With the day button hidden and recovery shown, month sits at y = 0, WanHuaYan at -72 and
		// recovery at -144.
		if (isShowSignDayBtn)
		{
			btnList.Add(m_btnSignDay);
		}

		// 万花仙露
		btnList.Add(m_btnWanHuaYan);

		// 资源找回 ，配置的开启时间未到，则不显示找回入口
       if(!CConfig.FunOpen.IsLocked((int)OPEN_FUNCTION.OF_RESOURCE_RECOVERY))
       {
		    // 资源找回
		    int count = CData.active.GetBackAwardList().Count;
		    // Recovery takes a slot only while the award list is non-empty; with zero entries it
		    // is hidden and the buttons above keep their places.
		    m_btnResRecover.gameObject.SetActive(count > 0);
		    if(count > 0)
		    {
			    btnList.Add(m_btnResRecover);
		    }
       }
       else
       {
           // While the function is locked, the entry stays hidden whatever awards exist.
           Utils.SetActiveSafety(m_btnResRecover, false);
       }

		// 按钮布局
		for (int i = 0; i < btnList.Count; i++)
		{
			// x and z are reset to 0, so any offset set on the buttons in the scene is
			// overwritten.
			btnList[i].transform.localPosition = new Vector3(0, -MENU_BUTTON_HEIGHT * i);
		}

		// 如果包含签到按钮则默认选择签到按钮 
		if (isShowSignDayBtn)
		{
			// The day page wins as the default whenever its button is shown; otherwise the month
			// page is selected.
			OnClickSignDayBtn();
		}
		else
		{
			OnClickSignMonthBtn();
		}
	}

	public void OnClickSignMonthBtn()
	{
		m_nChooseIndex = PAGE_SINGN_MONTH;
		UpdateSelectPage();
	}

	public void OnClickSignDayBtn()
	{
		m_nChooseIndex = PAGE_SINGN_DAY;
		UpdateSelectPage();
	}

	/// <summary>
	/// Bound to the WanHuaYan button in CreateUI; private because nothing outside this class
	/// selects this page.
	/// </summary>
	private void OnClickGetStrengthBtn()
	{
		m_nChooseIndex = PAGE_WAN_HUA_YAN;
		UpdateSelectPage();
	}

	private void OnClickResRecoverBtn()
	{	
		m_nChooseIndex = PAGE_RES_RECOVER;
		UpdateSelectPage();
	}

	private object OnUpdateContinueSignInfo(params object[] objs)
	{
		// Continue-sign activation can change whether the day button is shown, so both the layout
		// and the default selection are redone.
		UpdateButonPostion();
		return null;
	}

    private object OnBackAwardInfoSyncEvent(params object[] objs)
    {
        UpdateFlag();

        return null;
    }

	private object OnUpdateSignDayInfo(params object[] objs)
	{
		UpdateFlag();
		return null;
	}

	private object UpdatePresentStrengthStatus(params object[] objs)
	{
		UpdateFlag();
		return null;
	}

	private object OnSignMonthSign(params object[] objs)
	{
		UpdateFlag();
		return null;
	}

	private void UpdateSelectPage()
	{
		// Each page change restores the top panel state from the current HUD model type, which
		// undoes the 0 state that OnSyncTopPanelInfo sets for the WanHuaYan page.
		EventDispatcher.GameWorld.DispatchEvent("strChangeMainHUDMainTopPanelState", (int)Singleton<CSceneManager>.singleton.GetHUDModelType());

		// All four highlights are set on every change, hidden buttons included, so exactly one of
		// them is selected whenever the index is a valid page id.
		m_btnSignDay.isSelect = (m_nChooseIndex == PAGE_SINGN_DAY);
		m_btnSignMonth.isSelect = (m_nChooseIndex == PAGE_SINGN_MONTH);
		m_btnWanHuaYan.isSelect = (m_nChooseIndex == PAGE_WAN_HUA_YAN);
		m_btnResRecover.isSelect = (m_nChooseIndex == PAGE_RES_RECOVER);

		if (m_nChooseIndex == PAGE_SINGN_DAY)
		{
			// The sign pages are initialised before being shown; the WanHuaYan and recovery pages
			// below are shown first.
			m_subSignDayPanel.InitPanel();
			m_subSignDayPanel.ShowPanel();
		}
		else
		{
			m_subSignDayPanel.HidePanel();
		}

		if (m_nChooseIndex == PAGE_SINGN_MONTH)
		{
			m_subSignMothPanel.InitPanel();
			m_subSignMothPanel.ShowPanel();
		}
		else
		{
			m_subSignMothPanel.HidePanel();
		}

		if (m_nChooseIndex == PAGE_WAN_HUA_YAN)
		{
			// ShowPanel activates the object first; on the first activation that runs
			// WanHuaYanPanel.Awake, so its CreateUI and status query happen before UpdateModule.
			m_subWanHuaYanPanel.ShowPanel();
			m_subWanHuaYanPanel.UpdateModule();
		}
		else
		{
			m_subWanHuaYanPanel.HidePanel();
		}

		if (m_nChooseIndex == PAGE_RES_RECOVER)
		{
			m_subResRecoverPanel.ShowPanel();
			m_subResRecoverPanel.InitPanel();
		}
		else
		{
			m_subResRecoverPanel.HidePanel();
		}
	}

	/// <summary>
	/// Recomputes every button's tip flag from player data, independent of which page is selected.
	/// </summary>
	private void UpdateFlag()
	{
		 // 月签到
		bool isMothSign = !CData.playerInfo.CheckSignMothTodaySign(Utils.GetServerTime().Day - 1)
			 && !CData.playerInfo.SignMonthToday();
		 m_btnSignMonth.showFlag = isMothSign;

		// 万花仙露
		m_btnWanHuaYan.showFlag = CData.playerInfo.wanHuaYanData.HasAward;

		// 天签到
		int daySignCount = CData.playerInfo.GetCanSignDays();
		// The day flag is on when at least one day can be signed.
		m_btnSignDay.showFlag = daySignCount > 0;

        // 资源找回
        bool backResCount = CData.active.IsHasBackAward();
        m_btnResRecover.showFlag = backResCount;
	}
}


/// <summary>
/// A menu entry whose background sprite reflects isSelect, whose tip sprite reflects showFlag, and
/// whose clicks are passed on to OnClickEvent.
/// </summary>
public class SignSubMenuButton : MonoBehaviour
{
	public VoidDelegateEventHandler OnClickEvent;
	
	private UISprite m_sprBackground;
	private UILabel m_labelNormalTitle;
	private UILabel m_labelSelectTitle;
	
	private GameObject m_goFlag;
	private bool m_isSelect;
	private bool m_isShowFlag;
	private bool m_isCreateUI = false;
	
	private void Awake()
	{
		Utils.AttachComponentByPath(ref m_sprBackground, transform, null);
		Utils.AttachComponentByPath(ref m_labelNormalTitle, transform, "NormalLabel");
		Utils.AttachComponentByPath(ref m_labelSelectTitle, transform, "SelectLabel");
		Utils.AttachGameObjectByPath(ref m_goFlag, transform, "TipsSprite");
		
		Utils.SetActiveSafety(m_goFlag, false);
		Utils.SetActiveSafety(m_labelNormalTitle, false);
		// The label visibility and gradients set here stay fixed: isSelect only swaps the
		// background sprite.
		Utils.SetActiveSafety(m_labelSelectTitle, true);
		
		if(m_labelNormalTitle != null)
		{
			m_labelNormalTitle.applyGradient = false;
		}
		if (m_labelSelectTitle != null)
		{
			m_labelSelectTitle.applyGradient = true;
		}

		// Assigning through the properties applies the unselected sprite and hides the tip sprite
		// at startup.
		isSelect = false;
		showFlag = false;
		
		Utils.UIOnClick(gameObject, OnSelfClickEvent);
	}
	
	public bool isSelect
	{
		get
		{
			return m_isSelect;
		}
		set
		{
			m_isSelect = value;
			// A missing background is skipped, but the selection state is still stored.
			if (m_sprBackground != null)
			{
				m_sprBackground.spriteName = m_isSelect ?  "fy2" : "fy3";
			}
		}
	}
	
	public bool showFlag
	{
		get
		{
			return m_isShowFlag;
		}
		set
		{
			m_isShowFlag = value;
			Utils.SetActiveSafety(m_goFlag, value);
		}
	}
	
	private void OnSelfClickEvent(GameObject go)
	{
		// Clicks are ignored until an owner assigns OnClickEvent.
		if (OnClickEvent != null)
		{
			OnClickEvent();
		}
	}
}
