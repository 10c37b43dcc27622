/*
 * Manages the bag panel's five tab buttons. Each tab writes its page to the shared
 * CGlobalData.nBagPageType and calls m_scriptCenter.InitBag() to rebuild the contents. After a tab
 * change, further clicks are locked until m_timerChangeBtn times out, and Update lifts the lock.
 * Each load of this panel resets it to the All tab.
 */
using UnityEngine;

public class BagPanel : MonoBehaviour
{
	/// <summary>
	/// The selected tab is kept disabled so it cannot be pressed again; ChangeSelectButton restores
	/// the previous one.
	/// </summary>
	private UITabMenuButton m_btnNowSelect;		//当前选择的按钮
	private UITabMenuButton m_btnAll;
	private UITabMenuButton m_btnFragment;
	private UITabMenuButton m_btnBox;
	private UITabMenuButton m_btnJewel;
	private UITabMenuButton m_btnMaterial;

	private BagPanelCenter m_scriptCenter;

	/// <summary>
	/// Minimum gap between tab changes, in seconds.
	/// </summary>
	private const float CLICK_BTN_SPACE_TIME = 0.1f;
	private CTimer m_timerChangeBtn = new CTimer();
	/// <summary>
	/// False from a tab change until the timer ends; click handlers return early while it is false.
	/// </summary>
	private bool m_bCanSelect = true;
	
	void Awake()
	{
		Transform transLeft = this.transform.FindChild("Left");

		m_btnAll = transLeft.FindChild("BtnAll").GetComponent<UITabMenuButton>();
		m_btnAll.onClick.Add(new EventDelegate(ClickAllBtn));

		m_btnFragment = transLeft.FindChild("BtnFragment").GetComponent<UITabMenuButton>();
		m_btnFragment.onClick.Add(new EventDelegate(ClickFragmentBtn));

		m_btnBox = transLeft.FindChild("BtnBox").GetComponent<UITabMenuButton>();
		m_btnBox.onClick.Add(new EventDelegate(ClickBoxBtn));

		m_btnJewel = transLeft.FindChild("BtnJewel").GetComponent<UITabMenuButton>();
		m_btnJewel.onClick.Add(new EventDelegate(ClickJewelBtn));

		m_btnMaterial = transLeft.FindChild("BtnMaterial").GetComponent<UITabMenuButton>();
		m_btnMaterial.onClick.Add(new EventDelegate(ClickMaterialBtn));

		m_scriptCenter = this.transform.FindChild("Center").GetComponent<BagPanelCenter>();

		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
	}

	void Update()
	{
		// Update polls the timer every frame and lifts the click lock once the timer reports it is
		// over.
		if(m_timerChangeBtn.TimeOver())
		{
			if(false == m_bCanSelect)
			{
				m_bCanSelect = true;
			}
		}
	}

	//加载面板完成事件
	private object OnLoadUICompleteEvent(params object[] objs)
	{
		int nPID = EventDispatcher.GetParamValue<int>(0,objs);
		// Reset order on load: tab visuals and the lock, then the shared page type, then the
		// content rebuild.
		if(nPID == (int)CommonDefine.PanelID.BAG)
		{
			InitBtnStatus();			//初始化页签状态	
			CGlobalData.nBagPageType = (int)CommonDefine.BagPage.TYPE_ALL;
			m_scriptCenter.InitBag();	//初始化背包定点	

		}
		return null;
	}
	//按下全部按钮
	private void ClickAllBtn()
	{
		// Each tab handler follows the same steps: it checks the lock, ignores a click on the
		// current page, switches the tab visuals, sets the page type, rebuilds the content, and
		// starts the lock timer.
		if(false == m_bCanSelect)
		{	//不能选择按钮
			return;
		}

		if(CGlobalData.nBagPageType == (int)CommonDefine.BagPage.TYPE_ALL)
		{	//按下的按钮与当前按钮相同,直接返回
			return;
		}

		ChangeSelectButton(m_btnAll);
		CGlobalData.nBagPageType = (int)CommonDefine.BagPage.TYPE_ALL;
		m_scriptCenter.InitBag(); //重新初始化背包定点

		m_bCanSelect = false;
		m_timerChangeBtn.Startup(CLICK_BTN_SPACE_TIME);
	}
	//按下碎片按钮
	private void ClickFragmentBtn()
	{
		if(false == m_bCanSelect)
		{	//不能选择按钮
			return;
		}

		// This handler sets TYPE_FRAGEMNT.
		if(CGlobalData.nBagPageType == (int)CommonDefine.BagPage.TYPE_FRAGEMNT)
		{	//按下的按钮与当前按钮相同,直接返回
			return;
		}
		ChangeSelectButton(m_btnFragment);
		CGlobalData.nBagPageType = (int)CommonDefine.BagPage.TYPE_FRAGEMNT;
		m_scriptCenter.InitBag(); //重新初始化背包定点
		
		m_bCanSelect = false;
		m_timerChangeBtn.Startup(CLICK_BTN_SPACE_TIME);
	}
	//按下宝箱按钮
	private void ClickBoxBtn()
	{
		if(false == m_bCanSelect)
		{	//不能选择按钮
			return;
		}

		if(CGlobalData.nBagPageType == (int)CommonDefine.BagPage.TYPE_BOX)
		{	//按下的按钮与当前按钮相同,直接返回
			return;
		}
		ChangeSelectButton(m_btnBox);
		CGlobalData.nBagPageType = (int)CommonDefine.BagPage.TYPE_BOX;
		m_scriptCenter.InitBag(); //重新初始化背包定点
		
		m_bCanSelect = false;
		m_timerChangeBtn.Startup(CLICK_BTN_SPACE_TIME);
	}
	//按下宝石按钮
	private void ClickJewelBtn()
	{
		if(false == m_bCanSelect)
		{	//不能选择按钮
			return;
		}

		if(CGlobalData.nBagPageType == (int)CommonDefine.BagPage.TYPE_GEM)
		{	//按下的按钮与当前按钮相同,直接返回
			return;
		}
		ChangeSelectButton(m_btnJewel);
		CGlobalData.nBagPageType = (int)CommonDefine.BagPage.TYPE_GEM;
		m_scriptCenter.InitBag(); //重新初始化背包定点

		m_bCanSelect = false;
		m_timerChangeBtn.Startup(CLICK_BTN_SPACE_TIME);
	}
	//按下材料按钮
	private void ClickMaterialBtn()
	{
		if(false == m_bCanSelect)
		{	//不能选择按钮
			return;
		}

		if(CGlobalData.nBagPageType == (int)CommonDefine.BagPage.TYPE_MATERIAL)
		{	//按下的按钮与当前按钮相同,直接返回
			return;
		}
		ChangeSelectButton(m_btnMaterial);
		CGlobalData.nBagPageType = (int)CommonDefine.BagPage.TYPE_MATERIAL;
		m_scriptCenter.InitBag(); //重新初始化背包定点

		m_bCanSelect = false;
		m_timerChangeBtn.Startup(CLICK_BTN_SPACE_TIME);
	}

	//改变当前选择的页签按钮
	private void ChangeSelectButton(UITabMenuButton exButton)
	{
		// The previous tab can be null if no tab has been selected yet.
		if(null != m_btnNowSelect)
		{//之前存在按钮
			m_btnNowSelect.isSelect = false;
			m_btnNowSelect.isEnabled = true;
		}

		m_btnNowSelect = exButton;
		m_btnNowSelect.isSelect = true;
		// Disabling the selected tab is a second guard on top of the same-page check in the
		// handlers.
		m_btnNowSelect.isEnabled = false;
	}

	//初始化页签按钮
	private void InitBtnStatus()
	{
		// Marks All as selected and the other four as selectable, and clears the click lock so
		// that the first click after loading is accepted.
		m_btnNowSelect = m_btnAll;
		m_btnAll.isSelect = true;
		m_btnAll.isEnabled = false;

		m_btnFragment.isSelect = false;
		m_btnFragment.isEnabled = true;

		m_btnBox.isSelect = false;
		m_btnBox.isEnabled = true;

		m_btnJewel.isSelect = false;
		m_btnJewel.isEnabled = true;

		m_btnMaterial.isSelect = false;
		m_btnMaterial.isEnabled = true;

		m_bCanSelect = true;
	}
}
