/*
 * Drives the activity panel: a scrolling column of page buttons, each paired with a page cloned
 * from a prefab chosen by the activity's layout type. When an activity-info update arrives,
 * OnUpdateActiveState destroys all existing buttons and pages, sorts activities by configured
 * display order and rebuilds one button-page pair per showable activity. It then appends at most
 * one pair each for the rush shop, the seven-rush shop and layout type 131. Selecting shows one
 * page and hides the rest. In blur mode a one-step load event is held until that rebuild finishes,
 * and only then is DelayLoadUICallBack dispatched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Network;


/// <summary>
/// 运营活动
/// </summary>
public class OperateActivePanel : MonoBehaviour
{
///////////////////////////////////////////////////////////UILoadStep
	private int 							nUIPanelID				= CUIIDDefine.UI_OPERATE_ACTIVE_PANEL;
	/// <summary>
	/// nUILoadStep counts step events registered and nUILoadStepCur counts those fired;
	/// ClearUILoadStepEvent resets both together.
	/// </summary>
	private int 							nUILoadStepCur			= 0;
	private int 							nUILoadStep				= 0;
	/// <summary>
	/// Name of the pending load-step event; OnUpdateActiveState dispatches it once and empties it,
	/// so an empty string means no load is waiting on the activity query.
	/// </summary>
	private string							strQueryActiveInfoEvent	= string.Empty;

	/// <summary>
	/// Vertical spacing between page buttons: button n, counting from 0, sits n * 82 below the
	/// template, e.g. the third at y - 164.
	/// </summary>
	private	const int 						PAGE_BTN_HEIGHT 		= 82;

	private 	GameObject		 			goMainPanel				= null;
	private		GameObject					goPanelLayer			= null;
	private		GameObject					goPerfabLayer			= null;
	private UIScrollView					scrollViewPageBtn	= null;
	private		GameObject					goPageBtn				= null;
	
	private		List<OperateActivePanelSubPageBtn>			lstPageBtn				= new List<OperateActivePanelSubPageBtn>();
	/// <summary>
	/// Keys are layout type numbers; values are prefab children named Layout{type}, with Layout105
	/// also stored under 101.
	/// </summary>
	private Dictionary<int, GameObject>			mapPageSrc				= new Dictionary<int, GameObject>(); // 活动布局
	/// <summary>
	/// ChangeSelect uses one index into both this list and lstPageBtn.
	/// </summary>
	private List<OperateActivePanelSubLayout>	lstPage					= new List<OperateActivePanelSubLayout>();	// 实际活动列表

	private int 							nPageCur				= 0;

	/// <summary>
	/// Caches panel parts, hides the button template so only clones show, collects layout prefabs
	/// and registers the handlers that OnDestroy removes.
	/// </summary>
	protected void Awake()
	{
		goMainPanel			= transform.FindChild("MainPanel").gameObject;
		goPanelLayer		= goMainPanel.transform.FindChild ("ActiveSubPanel").gameObject;
		goPerfabLayer		= goMainPanel.transform.FindChild ("ActivePrefab").gameObject;
		scrollViewPageBtn	= goMainPanel.transform.FindChild ("ActiveItemList/ItemScrollView").GetComponent<UIScrollView> ();
		goPageBtn			= scrollViewPageBtn.transform.FindChild ("ActiveItemCell").gameObject;
		goPageBtn.SetActive (false);

	// Probes Layout1 to Layout110; missing children are skipped, so the map holds only layouts
	// present under ActivePrefab.
	for (int i = 1; i <= 110; ++i)
		{
		Transform trans_go = goPerfabLayer.transform.FindChild(string.Format("Layout{0:d}", i));
		if (trans_go != null && trans_go.gameObject != null)
			{
			mapPageSrc.Add(i,trans_go.gameObject);

			// Type 101 shares the Layout105 prefab; if Layout105 is absent, 101 has no entry and
			// its activities are skipped.
			if (i == 105)
				{
				mapPageSrc.Add (101, trans_go.gameObject);
				}
			}
		}

		// Types 111, 121 and 131 serve only the dedicated sections at the end of
		// OnUpdateActiveState; the main loop skips types above 110.
		int nLayoutType = 111;
		Transform trans_1 = goPerfabLayer.transform.FindChild(string.Format("Layout{0:d}", nLayoutType));
		if (trans_1 != null)
			{
			mapPageSrc.Add (nLayoutType, trans_1.gameObject);
			}

		nLayoutType = 121;
		Transform trans_2 = goPerfabLayer.transform.FindChild(string.Format("Layout{0:d}", nLayoutType));
		if (trans_2 != null)
			{
			mapPageSrc.Add (nLayoutType, trans_2.gameObject);
			}

		nLayoutType = 131;
		Transform trans_3 = goPerfabLayer.transform.FindChild(string.Format("Layout{0:d}", nLayoutType));
		if (trans_3 != null)
			{
			mapPageSrc.Add (nLayoutType, trans_3.gameObject);
			}

		// Hiding the prefab layer keeps the source layouts off screen; clones live under
		// ActiveSubPanel instead.
		goPerfabLayer.SetActive (false);

		EventDispatcher.GameWorld.Regist ("LoadUIComplete", OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.Regist ("UpdateUIPanel", OnShowUIToScreenEvent);
		EventDispatcher.GameWorld.Regist ("DelayLoadUICompleteDone", OnDelayLoadUICompleteDone);

		EventDispatcher.GameWorld.Regist ("strQueryActivitySuccess", OnUpdateActiveState);
		EventDispatcher.GameWorld.Regist ("strGetActiveAwardSuccess", OnActiveAwardSuccess);

		EventDispatcher.GameWorld.Regist ("strOperateActiveJumpPay", OnJumpPayPanelEvent);

		EventDispatcher.GameWorld.Regist ("strOperateActivePanelSelectPage", OnSelectPage);
		EventDispatcher.GameWorld.Regist ("strOperateActivePanelSelectPageLayout9", OnSelectPageLayout9);
	}
	protected void OnDestroy()
	{
		// Runs before the fixed unregisters so step events still counted by nUILoadStep are
		// removed too.
		UnRegisterUILoadStepEvent ();

		EventDispatcher.GameWorld.UnRegist ("LoadUIComplete", OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.UnRegist ("UpdateUIPanel", OnShowUIToScreenEvent);
		EventDispatcher.GameWorld.UnRegist ("DelayLoadUICompleteDone", OnDelayLoadUICompleteDone);

		EventDispatcher.GameWorld.UnRegist ("strQueryActivitySuccess", OnUpdateActiveState);
		EventDispatcher.GameWorld.UnRegist ("strGetActiveAwardSuccess", OnActiveAwardSuccess);

		EventDispatcher.GameWorld.UnRegist ("strOperateActiveJumpPay", OnJumpPayPanelEvent);

		EventDispatcher.GameWorld.UnRegist ("strOperateActivePanelSelectPage", OnSelectPage);
		EventDispatcher.GameWorld.UnRegist ("strOperateActivePanelSelectPageLayout9", OnSelectPageLayout9);
	}
	/// <summary>
	/// Hiding this panel also hides the single role avatar through a global event.
	/// </summary>
	protected void OnDisable()
	{
		EventDispatcher.GameWorld.DispatchEvent ("strHideRoleAvatarSingle");
	}
	/// <summary>
	/// Handles load completion for this panel only: parameter 2 equal to 1 defers showing until the
	/// activity query answers through the step event; any other value just queries.
	/// </summary>
	private object OnLoadUICompleteEvent(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int> (0, objs);
		if (nPanelID != nUIPanelID)
			{
			return null;
			}

		ClearUILoadStepEvent ();

		int nBlurMode = EventDispatcher.GetParamValue<int> (2, objs);
		if (nBlurMode == 1)
			{
			RegisterUILoadStepEvent ();
			}
		else
			{
			CData.active.QueryActiveInfo ();
			}
		return null;
	}
	/// <summary>
	/// Refreshes only visible pages; hidden ones refresh when ChangeSelect shows them.
	/// </summary>
	private object OnShowUIToScreenEvent(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int> (0, objs);
		if (nPanelID != nUIPanelID)
			{
			return null;
			}
		for (int i = 0; i < lstPage.Count; ++i)
			{
			if (lstPage [i].gameObject.activeSelf)
				{
				lstPage [i].UpdateActive ();
				}
			}
		return null;
	}
	private object OnDelayLoadUICompleteDone(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int> (0, objs);
		if (nPanelID != nUIPanelID)
			{
			return null;
			}

		ShowScreen ();
		return null;
	}
	private void ClearUILoadStepEvent()
	{
		nUIPanelID				= CUIIDDefine.UI_OPERATE_ACTIVE_PANEL;
		nUILoadStepCur			= 0;
		nUILoadStep				= 0;
		strQueryActiveInfoEvent	= string.Empty;
	}
	/// <summary>
	/// Registers one step event, index 0, so nUILoadStep becomes 1 and the first firing completes
	/// the load; its name is kept so OnUpdateActiveState can fire it after rebuilding.
	/// </summary>
	private void RegisterUILoadStepEvent() 
	{
		if (nUILoadStep > 0){UnRegisterUILoadStepEvent ();}

		nUILoadStepCur = 0;
		nUILoadStep = 0;
		
		string strLoadStepEvent = string.Empty;
		strLoadStepEvent = CUIManager.singleton.GetLoadUILoadEventStepString (nUIPanelID, nUILoadStep++);
		EventDispatcher.GameWorld.Regist(strLoadStepEvent, OnUILoadStepEvent);

		strQueryActiveInfoEvent = strLoadStepEvent;
		CData.active.QueryActiveInfo ();
	}
	/// <summary>
	/// Rebuilds each step name from the panel ID and indices 0 to nUILoadStep - 1, so it must run
	/// before the counters are cleared.
	/// </summary>
	private void UnRegisterUILoadStepEvent()
	{
		for (int i = 0;i < nUILoadStep;++i)
			{
			string strLoadStepEvent = CUIManager.singleton.GetLoadUILoadEventStepString (nUIPanelID, i);
			EventDispatcher.GameWorld.UnRegist (strLoadStepEvent, OnUILoadStepEvent);
			}
		ClearUILoadStepEvent ();
	}
	/// <summary>
	/// Counts fired steps; once all registered steps have fired, 1 of 1 in the usual path, removes
	/// the handlers and reports the delayed load done.
	/// </summary>
	private object OnUILoadStepEvent(object[] objs)
	{
		nUILoadStepCur++;
		if (nUILoadStepCur >= nUILoadStep) 
			{
			UnRegisterUILoadStepEvent ();
			EventDispatcher.GameWorld.DispatchEvent ("DelayLoadUICallBack", nUIPanelID);
			}

		return null;
	}
	/// <summary>
	/// Destroys every cloned button and page so the rebuild starts from an empty panel.
	/// </summary>
	private void ClearAllActive()
	{
		foreach (OperateActivePanelSubPageBtn pageBtn in lstPageBtn)
			{
			GameObject.Destroy (pageBtn.gameObject);
			}
		lstPageBtn.Clear ();

		foreach (OperateActivePanelSubLayout layout in lstPage)
			{
			GameObject.Destroy (layout.gameObject);
			}
		lstPage.Clear ();
	}
	private object OnUpdateActiveState(params object[] objs)
	{
		// Only updates with ucType 1 rebuild the panel; other stActive updates are ignored.
		stActive stActiveData = EventDispatcher.GetParamValue<stActive>(0, objs);
		if(stActiveData == null){return null;}
		if(stActiveData.ucType != 1){return null;}// 不是活动信息更新事件

		ClearAllActive ();

		int nPageIndex = 0;

		// 载入显示活动
		List<CActiveUnitData> lstActive = CData.active.GetAllActive();

		// 进行排序
		lstActive.Sort((CActiveUnitData x, CActiveUnitData y) => {

			// Types without config get int.MaxValue and sort after configured ones; e.g. nDisplay
			// 3, 1 and none order as 1, 3, none.
			int nDisplayX = int.MaxValue;
			int nDisplayY = int.MaxValue;

			CActivityTypeUnitConfig configX = CConfig.ActivityType.GetActiveConfigByTypeID(x.nActiveTypeID);
			if(configX != null)
			{
				nDisplayX = configX.nDisplay;
			}

			CActivityTypeUnitConfig configY = CConfig.ActivityType.GetActiveConfigByTypeID(y.nActiveTypeID);
			if(configY != null)
			{
				nDisplayY = configY.nDisplay;
			}
			return nDisplayX.CompareTo(nDisplayY);
		});

		// Types 101 and 105 each get at most one page; later activities of the same type are
		// skipped.
		bool isShowFestivalSalePage = false;
		bool isShowFestivalSaleShop = false;

		foreach (CActiveUnitData activeData in lstActive)
		{
			if(activeData == null){continue;}

			CActivityTypeUnitConfig config = activeData.config;
			if(config == null){continue;}
			
			int 		nPageType 		= config.nLayoutType;
			if (!mapPageSrc.ContainsKey(nPageType))
				{
				continue;
				}
			if (nPageType > 110)
				{
				continue;
				}
				GameObject	goPageSrc 		= mapPageSrc[nPageType];

			if (null == goPageSrc)
				{
				continue;
				}

			if(nPageType == 101)
			{
				if(isShowFestivalSalePage)
				{
					continue;
				}else
				{
					isShowFestivalSalePage = true;
				}
			}
			if(nPageType == 105)
			{
				if(isShowFestivalSaleShop)
				{
					continue;
				} else {
					isShowFestivalSaleShop = true;
				}
			}

			// Activity type 16 is listed only while IsShowOpenServiceActive returns true.
			if(activeData.nActiveTypeID == 16 && !CData.active.IsShowOpenServiceActive()){
				continue;
			}

			// Counted before placement, so the first button uses nPageIndex - 1 = 0 and sits on
			// the template; the sections below place first and count after, keeping the same
			// spacing.
			nPageIndex++;

			OperateActivePanelSubPageBtn pageBtn = NGUITools.AddChild(scrollViewPageBtn.gameObject, goPageBtn).GetComponent<OperateActivePanelSubPageBtn>();
			if (pageBtn != null)
				{
				pageBtn.gameObject.SetActive (true);
				pageBtn.transform.localPosition = new Vector3 (goPageBtn.transform.localPosition.x, goPageBtn.transform.localPosition.y - (nPageIndex - 1) * PAGE_BTN_HEIGHT, goPageBtn.transform.localPosition.z);
				// The index passed is lstPageBtn.Count before adding, the button's own list
				// position, which ChangeSelect and OnSelectPage use.
				pageBtn.UpdateUI (lstPageBtn.Count, activeData);
				lstPageBtn.Add (pageBtn);
				}
			// The page gets its activity through the virtual UpdateUI, so derived layouts keep
			// their own data.
			OperateActivePanelSubLayout layout = NGUITools.AddChild (goPanelLayer, goPageSrc).GetComponent<OperateActivePanelSubLayout> ();
			if (layout != null)
				{
				layout.UpdateUI (activeData);
				lstPage.Add (layout);
				}
			}

		// 秒杀商店
		List<CActivityTypeUnitConfig> lstRushShop = CConfig.ActivityType.GetRushShop ();
		// Only the first rush-shop config with live activity data gets a button and a Layout111
		// page; the loop breaks after it.
		if (lstRushShop.Count > 0)
			{
			for (int i = 0;i < lstRushShop.Count;++i)
				{
				CActiveUnitData activeData = CData.active.GetActiveDataByID (lstRushShop[i].nID);
				if (activeData == null) 
					{
					continue;
					}

				{
				OperateActivePanelSubPageBtn pageBtn = NGUITools.AddChild(scrollViewPageBtn.gameObject, goPageBtn).GetComponent<OperateActivePanelSubPageBtn>();
				if (pageBtn != null)
					{
					pageBtn.gameObject.SetActive (true);
					pageBtn.transform.localPosition = new Vector3 (goPageBtn.transform.localPosition.x, goPageBtn.transform.localPosition.y - nPageIndex * PAGE_BTN_HEIGHT, goPageBtn.transform.localPosition.z);
					pageBtn.UpdateUI (lstPageBtn.Count, activeData);
					lstPageBtn.Add (pageBtn);
					nPageIndex++;
					}
				}
				{
				int nPageType = 111;
				OperateActiveRushShopPanel layout = NGUITools.AddChild (goPanelLayer, mapPageSrc[nPageType]).GetComponent<OperateActiveRushShopPanel> ();
				if (layout != null)
					{
					layout.UpdateUI (activeData);
					lstPage.Add (layout);
					}
				}

				break;
				}
			}

				// 7折秒杀商店
		List<CActivityTypeUnitConfig> lstSevenRushShop = CConfig.ActivityType.GetSevenRushShop ();
		// Same as the rush shop but with Layout121, and the page is also given this panel's
		// GameObject through SetParent.
		if (lstSevenRushShop.Count > 0)
			{
			for (int i = 0;i < lstSevenRushShop.Count;++i)
				{
				CActiveUnitData activeData = CData.active.GetActiveDataByID (lstSevenRushShop[i].nID);
				if (activeData == null) 
					{
					continue;
					}

				{
				OperateActivePanelSubPageBtn pageBtn = NGUITools.AddChild(scrollViewPageBtn.gameObject, goPageBtn).GetComponent<OperateActivePanelSubPageBtn>();
				if (pageBtn != null)
					{
					pageBtn.gameObject.SetActive (true);
					pageBtn.transform.localPosition = new Vector3 (goPageBtn.transform.localPosition.x, goPageBtn.transform.localPosition.y - nPageIndex * PAGE_BTN_HEIGHT, goPageBtn.transform.localPosition.z);
					pageBtn.UpdateUI (lstPageBtn.Count, activeData);
					lstPageBtn.Add (pageBtn);
					}
				}
				{
				int nPageType = 121;
				OperateActiveRushShopPanel layout = NGUITools.AddChild (goPanelLayer, mapPageSrc[nPageType]).GetComponent<OperateActiveRushShopPanel> ();
				if (layout != null)
					{
					layout.SetParent(this.gameObject);
					layout.UpdateUI (activeData);
					lstPage.Add (layout);
					}
					nPageIndex++;
				}

				break;
				}
			}

		// 领皮肤活动
		CActivityTypeUnitConfig config131 = CConfig.ActivityType.GetFirstActiveConfigByType (131);
		// Layout 131 adds one more pair when its first config has active data for its activity
		// type.
		if (config131 != null)
			{
			CActiveUnitData data = CData.active.GetActiveData (config131.nActivityType);
			if (data != null)
				{
				{
				OperateActivePanelSubPageBtn pageBtn = NGUITools.AddChild(scrollViewPageBtn.gameObject, goPageBtn).GetComponent<OperateActivePanelSubPageBtn>();
				if (pageBtn != null)
					{
					pageBtn.gameObject.SetActive (true);
					pageBtn.transform.localPosition = new Vector3 (goPageBtn.transform.localPosition.x, goPageBtn.transform.localPosition.y - nPageIndex * PAGE_BTN_HEIGHT, goPageBtn.transform.localPosition.z);
					pageBtn.UpdateUI (lstPageBtn.Count, data);
					lstPageBtn.Add (pageBtn);
					}
				}
					{
				int nPageType = 131;
				OperateActivePanelSubLayout131 layout = NGUITools.AddChild (goPanelLayer, mapPageSrc[nPageType]).GetComponent<OperateActivePanelSubLayout131> ();
				if (layout != null)
					{
					layout.UpdateUI (data);
					lstPage.Add (layout);
					}
					nPageIndex++;
					}
				}
			}

		// 默认选中
		if (lstPageBtn.Count > 0)
			{
			// Opens the layout 9 page when the data layer asks for it, otherwise the first page;
			// with no buttons nothing is selected.
			if (CData.active.IsSelectPageLayout9 ()) 
				{
				ChangeSelectLayout9 ();
				}
			else
				{
				ChangeSelect (0);
				}
			}

		// 通知加载步骤完成
		if(!string.IsNullOrEmpty(strQueryActiveInfoEvent))
			{
			// Firing the stored step event after the rebuild lets OnUILoadStepEvent finish a
			// blur-mode load; emptying it stops later updates firing it again.
			EventDispatcher.GameWorld.DispatchEvent (strQueryActiveInfoEvent, strQueryActiveInfoEvent);
			strQueryActiveInfoEvent = string.Empty;
			}
		return null;
	}
	/// <summary>
	/// Buttons refresh their award state here; pages such as OperateActivePanelSubLayout1 listen
	/// for the same event themselves.
	/// </summary>
	private object OnActiveAwardSuccess(params object[] objs)
	{
		for (int i = 0;i < lstPageBtn.Count; ++i)
			{
			lstPageBtn [i].UpdateAward ();
			}
		return null;
	}
	private object OnJumpPayPanelEvent(params object[] objs)
	{
		CUIPanelContral.ShowPayPanel ();
		return null;
	}
	private object OnSelectPage (params object[] objs)
	{
		int nPage = EventDispatcher.GetParamValue<int> (0, objs);
		ChangeSelect (nPage);

		return null;
	}
	private object OnSelectPageLayout9 (params object[] objs)
	{
		ChangeSelectLayout9 ();

		return null;
	}
	/// <summary>
	/// Resolves each button's config by ID, then that type's current data, and keeps the last
	/// button whose layout type is 9; with no match the selection is unchanged.
	/// </summary>
	private void ChangeSelectLayout9() // 强制跳转
	{
		int nPage = -1;
		foreach (OperateActivePanelSubPageBtn subPage in lstPageBtn) 
			{
			CActivityTypeUnitConfig config = CConfig.ActivityType.GetActivityConfigByID (subPage.GetActiveID ());
			if (config == null)
				{
				continue;
				}
			CActiveUnitData data = CData.active.GetActiveData (config.nActivityType);
			if (data == null)
				{
				continue;
				}
			CActivityTypeUnitConfig configData = data.config;
			if (configData != null && configData.nLayoutType == 9)
				{
				nPage = subPage.GetIndex ();
				}
			}

		if (nPage >= 0) 
			{
			ChangeSelect (nPage);
			}
	}
	/// <summary>
	/// Ignores indices outside either list. Buttons redraw their selected state from the index, and
	/// only the chosen page is activated and refreshed; e.g. index 2 shows lstPage[2] and hides all
	/// others.
	/// </summary>
	private void ChangeSelect(int nIndex)
	{
		if (nIndex < 0 || nIndex >= lstPageBtn.Count || nIndex >= lstPage.Count)
			{
			return;
			}

		nPageCur = nIndex;

		foreach (OperateActivePanelSubPageBtn pageBtn in lstPageBtn) 
			{
			pageBtn.UpdateSelect (nPageCur);
			}

		for (int i = 0; i < lstPage.Count; ++i)
			{
			bool bActive = (i == nPageCur);
				lstPage[i].gameObject.SetActive (bActive);
			if (lstPage [i].gameObject.activeSelf) 
				{
				lstPage [i].UpdateActive ();
				}
			}
	}
	private void ShowScreen()
	{

	}
}
