/*
 * Runs the equipment screen's four tabs: equip, equipment fragment, compose and sell. Each tab
 * handler clears pending UI resource loads, shows one container and hides the rest through events,
 * sets the left list's mode, rebuilds it and announces a selection, then records the tab in
 * m_iChooseIndex so that clicking the same tab again does nothing. Events registered in Awake
 * rebuild the left list after filter changes, transfers, sales and compose results, depending on
 * the current tab. A dispatched flag can block all tab clicks.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipPanel : MonoBehaviour
{
	/// <summary>
	/// Seconds that m_bCanSelect stays false after a tab change; m_timerChangeBtn is started with
	/// this value and Update sets the flag back once the timer runs out.
	/// </summary>
	private const float CLICK_BTN_SPACE_TIME = 0.25f;
	private UITabMenuButton m_btnNowSelect;      //现在选择的按钮
	private UITabMenuButton m_btnEquip;
	private UITabMenuButton m_btnFragment;      //碎片按钮
	private UITabMenuButton m_btnCompose;
	private UITabMenuButton m_btnSell;

	/// <summary>
	/// Current tab: -1 before setup, 0 equip, 2 sell, 3 compose, 5 equipment fragment. Handlers
	/// compare against it to skip repeat clicks, and ChangeChoose branches on it.
	/// </summary>
	private int m_iChooseIndex;

	private EquipChoose m_scriptEquipChoose;
	private EquipLeft m_scriptEquipLeft;

	private bool m_bCanSelect = true;
	private CTimer m_timerChangeBtn = new CTimer();
	/// <summary>
	/// Starts false and becomes true at the end of Awake; after that only the
	/// EquipChangeCanClickLeftButtonStatus event changes it, and while it is false every tab click
	/// returns at once.
	/// </summary>
	private bool m_bCanClickStatus = false;

	void Awake()
	{
		Transform transBtn = transform.FindChild("ButtonList");

		m_btnEquip = transBtn.FindChild("BtnEquip").GetComponent<UITabMenuButton>();
		m_btnFragment = transBtn.FindChild("BtnFragment").GetComponent<UITabMenuButton>();
		m_btnCompose = transBtn.FindChild("BtnCompose").GetComponent<UITabMenuButton>();
		m_btnSell = transBtn.FindChild("BtnSell").GetComponent<UITabMenuButton>();

		m_scriptEquipChoose = transform.FindChild("EquipChoosePanel").GetComponent<EquipChoose>();
		m_scriptEquipLeft = transform.FindChild("Left").GetComponent<EquipLeft>();

		UIEventListener.Get(m_btnEquip.gameObject).onClick = OnClickEquipBtn;
		UIEventListener.Get(m_btnFragment.gameObject).onClick = OnClickComposeEquipFragmentBtn;
		UIEventListener.Get(m_btnCompose.gameObject).onClick = OnClickComposeBtn;
		UIEventListener.Get(m_btnSell.gameObject).onClick = OnClickSellBtn;

		// Each registration here has a matching UnRegist with the same handler in OnDestroy; keep
		// the two lists in step when adding events.
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
		EventDispatcher.GameWorld.Regist("EquipChangeChoose", ChangeChoose);
		EventDispatcher.GameWorld.Regist("itemTransferSuccess", EquipTransferSucc);
		EventDispatcher.GameWorld.Regist("SellItemBatch", BatchSellEquip);
		// Success and failure share one handler, because both only rebuild the compose list.
		EventDispatcher.GameWorld.Regist("itemTypeComposeSucc", ComposeEquipResult);
		EventDispatcher.GameWorld.Regist("itemTypeComposeFail", ComposeEquipResult);

		EventDispatcher.GameWorld.Regist("EquipChangeCanClickLeftButtonStatus", ChangeCanClickLeftButtonStatus);

		m_bCanClickStatus = true;
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
		EventDispatcher.GameWorld.UnRegist("EquipChangeChoose", ChangeChoose);
		EventDispatcher.GameWorld.UnRegist("itemTransferSuccess", EquipTransferSucc);
		EventDispatcher.GameWorld.UnRegist("SellItemBatch", BatchSellEquip);
		EventDispatcher.GameWorld.UnRegist("itemTypeComposeSucc", ComposeEquipResult);
		EventDispatcher.GameWorld.UnRegist("itemTypeComposeFail", ComposeEquipResult);
		EventDispatcher.GameWorld.UnRegist("EquipChangeCanClickLeftButtonStatus", ChangeCanClickLeftButtonStatus);
	}

	void Update()
	{
		// Both conditions are needed: a finished timer does nothing unless a tab change has set
		// the lock.
		if (m_timerChangeBtn.TimeOver() && m_bCanSelect == false)
		{
			m_bCanSelect = true;
		}
	}

	/// <summary>
	/// UI加载完成
	/// </summary>
	/// <param name="objs"></param>
	private object OnLoadUIComplete(params object[] objs)
	{
		int iUIType = EventDispatcher.GetParamValue<int>(0, objs);
		// This load event is sent for every UI; only this panel's ID triggers the reset.
		if (iUIType != CUIIDDefine.UI_EQUIP_PANEL_ID)
		{
			return null;
		}
		EventDispatcher.GameWorld.DispatchEvent("EquipHideEquipChoose");
		EventDispatcher.GameWorld.DispatchEvent("EquipHideEquipBookChoose");
		// InitBtnStatus sets m_iChooseIndex to -1, so the following OnClickEquipBtn(null) passes
		// its != 0 check and builds the equip view, unless m_bCanClickStatus is false.
		InitBtnStatus();
		OnClickEquipBtn(null);
		return null;
	}

	/// <summary>
	/// 初始化按钮状态
	/// </summary>
	private void InitBtnStatus()
	{
		m_iChooseIndex = -1;
		m_btnNowSelect = m_btnEquip;
		m_btnEquip.isSelect = true;
		// The selected tab is disabled so it cannot be clicked again, while the other three stay
		// enabled.
		m_btnEquip.isEnabled = false;
		m_btnFragment.isSelect = false;
		m_btnFragment.isEnabled = true;
		m_btnCompose.isSelect = false;
		m_btnCompose.isEnabled = true;
		m_btnSell.isSelect = false;
		m_btnSell.isEnabled = true;
	}

	/// <summary>
	/// 改变选择的按钮
	/// </summary>
	/// <param name="exButton"></param>
	private void ChangeSelectButton(UITabMenuButton exButton)
	{
		// Null only before InitBtnStatus has run; the previous tab is re-enabled before the new
		// one is disabled.
		if (null != m_btnNowSelect)
		{
			m_btnNowSelect.isSelect = false;
			m_btnNowSelect.isEnabled = true;
		}
		m_btnNowSelect = exButton;
		m_btnNowSelect.isSelect = true;
		m_btnNowSelect.isEnabled = false;
	}
	
	/// <summary>
	/// 点击装备按钮
	/// </summary>
	/// <param name="go"></param>
	private void OnClickEquipBtn(GameObject go)
	{
		if(!m_bCanClickStatus)
		{
			return;
		}
		if (m_iChooseIndex != 0)
		{
            // Pending UI resource loads from the previous view are cleared before the containers
            // switch.
            CResManager.singleton.ClearUIResLoad();
            EventDispatcher.GameWorld.DispatchEvent("EquipShowEquipContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipHideSellContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipHideComposeContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipHideForgeContainer");
            m_scriptEquipLeft.SetShowModel(0);
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipChoosePanelEquipTickStatus", true);
            // The list is rebuilt after SetShowModel so that it uses the new mode, and the first
            // selected item is read only after the rebuild.
            m_scriptEquipLeft.ChangeEquipChoose();
            m_iChooseIndex = 0;
            // Zero is sent as the item ID when the list has no first selected item.
            long iItemID = 0;
            if (m_scriptEquipLeft.GetFirstSelectEquipData() != null)
            {
                iItemID = m_scriptEquipLeft.GetFirstSelectEquipData().nItemID;
            }
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", iItemID);
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightEquipContainer", 0, m_scriptEquipLeft.GetFirstSelectEquipData());
            m_scriptEquipLeft.RefreshScrollView();
            EventDispatcher.GameWorld.DispatchEvent("EquipHideEquipLeftSelectAllBtn");
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftStatusHero");
            EventDispatcher.GameWorld.DispatchEvent("EquipShowEquipLeftChooseBtn");
            ChangeSelectButton(m_btnEquip);

            m_bCanSelect = false;
            m_timerChangeBtn.Startup(CLICK_BTN_SPACE_TIME);
		}
	}
	
	/// <summary>
	/// 点击合成的按钮
	/// </summary>
	/// <param name="go"></param>
	private void OnClickComposeEquipFragmentBtn(GameObject go)
	{
		if(!m_bCanClickStatus)
		{
			return;
		}
		// 5 marks the fragment tab; here the index is set before the list is rebuilt, while the
		// sell and compose handlers set it last.
		if (m_iChooseIndex != 5)
		{
            CResManager.singleton.ClearUIResLoad();
            EventDispatcher.GameWorld.DispatchEvent("EquipShowEquipContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipHideSellContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipHideComposeContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipHideForgeContainer");
            m_iChooseIndex = 5;
            // The left list is set to mode 1 and rebuilt with ChangeComposeEquipFragmentChoose
            // rather than ChangeEquipChoose, and the right container is then given mode 2.
            m_scriptEquipLeft.SetShowModel(1);
            m_scriptEquipLeft.ChangeComposeEquipFragmentChoose();
			long iItemID = 0;
			if (m_scriptEquipLeft.GetFirstSelectEquipData() != null)
			{
				iItemID = m_scriptEquipLeft.GetFirstSelectEquipData().nItemID;
			}
			EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose",iItemID);
			m_scriptEquipLeft.RefreshScrollView();
			EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightEquipContainer", 2, m_scriptEquipLeft.GetFirstSelectEquipData());
			EventDispatcher.GameWorld.DispatchEvent("EquipHideEquipLeftSelectAllBtn");
			EventDispatcher.GameWorld.DispatchEvent("EquipHideEquipLeftChooseBtn");
			ChangeSelectButton(m_btnFragment);

			m_bCanSelect = false;
			m_timerChangeBtn.Startup(CLICK_BTN_SPACE_TIME);
		}
	}
	
	/// <summary>
	/// 点击出售按钮
	/// </summary>
	/// <param name="go"></param>
	private void OnClickSellBtn(GameObject go)
	{
		if(!m_bCanClickStatus)
		{
			return;
		}
		if (m_iChooseIndex != 2)
		{
            CResManager.singleton.ClearUIResLoad();
            EventDispatcher.GameWorld.DispatchEvent("EquipHideEquipContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipShowSellContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipHideComposeContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipHideForgeContainer");
            // The sell tab uses left mode 3, turns the choose panel's equip tick off, clears the
            // left selection with ID 0 and puts the rows into multi-tick state with a select-all
            // button.
            m_scriptEquipLeft.SetShowModel(3);
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipChoosePanelEquipTickStatus", false);
            m_scriptEquipLeft.ChangeEquipChoose();
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", 0);
			m_scriptEquipLeft.RefreshScrollView();
			EventDispatcher.GameWorld.DispatchEvent("EquipShowEquipLeftSelectAllBtn");
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftStatusMultipleTick");
			EventDispatcher.GameWorld.DispatchEvent("EquipShowEquipLeftChooseBtn");
			ChangeSelectButton(m_btnSell);

			m_bCanSelect = false;
			m_timerChangeBtn.Startup(CLICK_BTN_SPACE_TIME);
            m_iChooseIndex = 2;
		}
	}
	
	/// <summary>
	/// 点击合成按钮
	/// </summary>
	/// <param name="go"></param>
	private void OnClickComposeBtn(GameObject go)
	{
		if(!m_bCanClickStatus)
		{
			return;
		}
		// The function-open check runs before the repeat-click check, so while compose is locked
		// each click shows the tip panel and the tab never switches.
		if(!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_COMPOSE))
		{
			CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_EQUIP_COMPOSE);
			return;
		}
		if (m_iChooseIndex != 3)
		{
            CResManager.singleton.ClearUIResLoad();
            EventDispatcher.GameWorld.DispatchEvent("EquipHideEquipContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipHideSellContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipShowComposeContainer");
            EventDispatcher.GameWorld.DispatchEvent("EquipHideForgeContainer");
            m_scriptEquipLeft.SetShowModel(2);
            m_scriptEquipLeft.ChangeEquipComposeChoose();
            // Compose sends null rather than 0 as the selected item ID.
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", null);
			m_scriptEquipLeft.RefreshScrollView();
			EventDispatcher.GameWorld.DispatchEvent("EquipHideEquipLeftSelectAllBtn");
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftStatusMultipleTick");
			EventDispatcher.GameWorld.DispatchEvent("EquipHideEquipLeftChooseBtn");
			ChangeSelectButton(m_btnCompose);

			m_bCanSelect = false;
			m_timerChangeBtn.Startup(CLICK_BTN_SPACE_TIME);
            m_iChooseIndex = 3;
		}
	}

	/// <summary>
	/// 获取现在按钮选择的位置
	/// </summary>
	/// <returns></returns>
	public int GetChooseBtnIndex()
	{
		return m_iChooseIndex;
	}

	/// <summary>
	/// 获取装备评级按钮的选择列表
	/// </summary>
	/// <returns></returns>
	public bool[] GetEquipChooseList()
	{
		return m_scriptEquipChoose.GetEquipChooseList();
	}

	/// <summary>
	/// 获取装备列表
	/// </summary>
	/// <returns></returns>
	public List<CItemUnitData> GetEquipList()
	{
		return m_scriptEquipLeft.GetEquipList();
	}

	#region 事件部分

	/// <summary>
	/// 改变选择
	/// </summary>
	/// <param name="objs"></param>
	private object ChangeChoose(params object[] objs)
	{
		if (m_iChooseIndex != 5)
		{
			m_scriptEquipLeft.ChangeEquipChoose();
			// For every tab except the fragment tab, the list is rebuilt with ChangeEquipChoose,
			// and indexes 1, 2 and 3 also run ChooseUnDress before the refresh.
			if (m_iChooseIndex == 1 || m_iChooseIndex == 2 || m_iChooseIndex == 3)
			{
				m_scriptEquipLeft.ChooseUnDress();
			}
			m_scriptEquipLeft.RefreshScrollView();
			if (m_iChooseIndex == 0)
			{
				EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftStatusHero");
			}
			if (m_iChooseIndex == 2 || m_iChooseIndex == 3)
			{
				EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftStatusMultipleTick");
			}
			EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", 0);
		}
		else
		{
			m_scriptEquipLeft.ChangeComposeEquipFragmentChoose();
			m_scriptEquipLeft.RefreshScrollView();
			EventDispatcher.GameWorld.DispatchEvent("EquipHideEquipLeftSelectAllBtn");
			EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", 0);
		}
		// After the rebuild, the equip tab selects its first item with argument 0 and the fragment
		// tab with 2, while sell and compose show their containers again; at -1 only the rebuild
		// and deselection run.
		if (m_iChooseIndex == 0)
		{
			m_scriptEquipLeft.ChooseFirstItem(0);
		}
		else if( m_iChooseIndex == 2 )
		{
            EventDispatcher.GameWorld.DispatchEvent("EquipShowSellContainer");
		}
		else if( m_iChooseIndex == 3 )
		{
            EventDispatcher.GameWorld.DispatchEvent("EquipShowComposeContainer");
		}
        else if (m_iChooseIndex == 5)
        {
            m_scriptEquipLeft.ChooseFirstItem(2);
        }
		return null;
	}
	
	/// <summary>
	/// 装备转换成功
	/// </summary>
	/// <param name="objs"></param>
	private object EquipTransferSucc(params object[] objs)
	{
		// Transfer, batch sale and compose result each rebuild the list without checking which tab
		// is current.
		m_scriptEquipLeft.ChangeEquipChoose();
		m_scriptEquipLeft.ChooseUnDress();
		m_scriptEquipLeft.RefreshScrollView();

		EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", 0);
		return null;
	}
	
	/// <summary>
	/// 批量出售装备
	/// </summary>
	/// <param name="objs"></param>
	private object BatchSellEquip(params object[] objs)
	{
		m_scriptEquipLeft.ChangeEquipChoose();
		m_scriptEquipLeft.ChooseUnDress();
        m_scriptEquipLeft.RefreshScrollView();
        // Sent with no argument, unlike the other handlers, which pass 0.
        EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose");
        EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftStatusMultipleTick");
        return null;
	}
	
	/// <summary>
	/// 装备合成结果
	/// </summary>
	/// <param name="objs"></param>
	private object ComposeEquipResult(params object[] objs)
	{
		m_scriptEquipLeft.ChangeEquipComposeChoose();
        m_scriptEquipLeft.RefreshScrollView();
        EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", 0);
        EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftStatusMultipleTick");
		return null;
	}

	/// <summary>
	/// 改变能否点击左侧按钮的状态
	/// </summary>
	/// <param name="objs"></param>
	/// <returns></returns>
	private object ChangeCanClickLeftButtonStatus(params object[] objs)
	{
		// Reads the first event argument as a bool; false blocks all four tab handlers until a
		// later event sets it to true.
		m_bCanClickStatus = EventDispatcher.GetParamValue<bool>(0, objs);
		return null;
	}
	#endregion
}
