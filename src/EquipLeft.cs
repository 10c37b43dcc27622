/*
 * Drives the left-hand list of the equipment panel, showing either filtered equipment or equipment
 * fragments in a pooled NGUI scroll view. Callers set a show mode with SetShowModel, rebuild a
 * list through ChangeEquipChoose, ChangeComposeEquipFragmentChoose or ChangeEquipComposeChoose,
 * and then call RefreshScrollView, which resets selection and re-lays out the pool. The wrap
 * content calls OnInitializeItem for each visible row, filling it from the list for the current
 * mode and restoring its highlight or tick from the selection state. Most other behaviour runs
 * through named GameWorld events registered in Awake and removed in OnDestroy: clicks are routed
 * to EquipChangeEquipLeftChoose and to right-hand container events, and item upgrade results
 * update the matching visible row. Two pieces of state are shared by all of these:
 * m_nSelectItemID, the single highlighted item, and m_dictSelectItemID, the set of ticked items
 * used in the multi-select modes.
 */
using UnityEngine;
using System.Collections.Generic;

#region 装备左侧容器
public class EquipLeft : MonoBehaviour
{
	#region 属性
    private readonly Vector3 INIT_SCROLL_VIEW_POS = Vector3.zero;  //ScrollView初始坐标   
    
	/// <summary>
	/// Upper limit on how many items can be ticked for composing; RefreshScrollView also uses it as
	/// the row count below which scrolling is switched off.
	/// </summary>
	private const int COMPOSE_MAX_COUNT = 5;
	
		
	private const int CHILD_INIT_POS_X = 45;
	private const int CHILD_INIT_POS_Y = 196;          //刚开始时的孩子坐标
	
	/// <summary>
	/// Number of pooled row objects the wrap content recycles, no matter how long the data list is.
	/// </summary>
	private const int TOTAL_COMPONENT_AMOUNT = 10;			//ScrollView包含的子Component总数	
	private const int CHILD_ITEM_HEIGHT = 110;			//ScrollView子项的高度	
	
	private UIScrollView m_scrollviewParent;			//ScrollView父容器
	private UIPanel m_panelScrollView;
	private EquipLeftChild m_scriptChild;				//ScrollView的子Component的原型
	private ScrollViewWrapContent m_wrapEquip;	
	/// <summary>
	/// Pooled rows returned by InitChilds; handlers that react to an item ID search this list, so
	/// only rows currently bound to that item are affected.
	/// </summary>
	private List<EquipLeftChild> m_listEquipLeftChildScript = new List<EquipLeftChild>();
	
	private GameObject m_goSelectAllBtn;
	
	private EquipPanel m_scriptEquipPanel;
	
	private GameObject m_goNoEquipLabel;
	private GameObject m_goNoBookLabel;
	private GameObject m_goNoComposeEquipFragmentLabel;
	private GameObject m_goChooseBtn;
	
	private List<CItemUnitData> m_listEquip = new List<CItemUnitData>();
	/// <summary>
	/// Worn items (nSaverID != 0) captured by ChooseDressEquip, so that ChooseAll can add them back
	/// after ChooseUnDress has removed them.
	/// </summary>
	private List<CItemUnitData> m_listDressEquip = new List<CItemUnitData>();
	
	private List<CItemUnitData> m_listForgeBook = new List<CItemUnitData>();
	private List<CItemUnitData> m_listComposeEquipFragment = new List<CItemUnitData>();
	
	/// <summary>
	/// Selects the data list and row behaviour: 0 equipment, 1 equipment fragments, 2 equipment
	/// compose, 3 strengthen, as the case labels in OnInitializeItem mark them.
	/// </summary>
	private int m_nLeftShowModel;
	private long m_nSelectItemID;
	/// <summary>
	/// Used as a set of ticked item IDs; the byte value is never read.
	/// </summary>
	private Dictionary<long, byte> m_dictSelectItemID = new Dictionary<long, byte>();
	
	/// <summary>
	/// Fragment ID saved from ChangeSelectEquipFragment and consumed once by the next OnUpdateUI.
	/// </summary>
	private long m_nSkipFragmentID;
	#endregion
	
	#region 功能函数
	private void Awake()
	{
		// All lookups are by child name, so renaming a child in the prefab makes the matching
		// FindChild return null and the chained call fail here.
		Transform goParent = transform.FindChild("GameObject");
		m_scrollviewParent = goParent.FindChild("EquipScrollView").GetComponent<UIScrollView>();
		m_panelScrollView = m_scrollviewParent.transform.GetComponent<UIPanel>();
		m_goSelectAllBtn = transform.FindChild("SelectAllButton").gameObject;
		m_scriptEquipPanel = transform.parent.GetComponent<EquipPanel>();
		m_goNoEquipLabel = transform.FindChild("NoEquipLabel").gameObject;
		m_goNoComposeEquipFragmentLabel = transform.FindChild("NoComposeEquipFragmentLabel").gameObject;
		m_goNoBookLabel = transform.FindChild("NoBookLabel").gameObject;
		m_goChooseBtn = transform.FindChild("ChooseButton").gameObject;
		
		m_scriptChild = goParent.FindChild("EquipChild").GetComponent<EquipLeftChild>();
	    
        m_wrapEquip = m_scrollviewParent.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        // The fill callback is set before the pool is built, and InitWrapInfo is called again with
        // fresh counts in RefreshScrollView.
        m_wrapEquip.onInitializeItem = OnInitializeItem;
        //开始初始化Wrap Content
        m_listEquipLeftChildScript = m_wrapEquip.InitChilds<EquipLeftChild>(m_scriptChild.gameObject,1,TOTAL_COMPONENT_AMOUNT,
                                        0,CHILD_ITEM_HEIGHT,false);
         //初始化其他
        m_wrapEquip.InitWrapInfo(CHILD_ITEM_HEIGHT, string.Empty);
		
		UIEventListener.Get(transform.FindChild("ChooseButton").gameObject).onClick = OnClickChooseBtn;
		UIEventListener.Get(m_goSelectAllBtn).onClick = OnClickSelectAllBtn;
		
		//Event Regist
		EventDispatcher.GameWorld.Regist("EquipShowEquipLeftSelectAllBtn", ShowSelectAllBtn);
		EventDispatcher.GameWorld.Regist("EquipHideEquipLeftSelectAllBtn", HideSelectAllBtn);
		EventDispatcher.GameWorld.Regist("EquipChangeEquipLeftChoose", ChangeEquipLeftChoose);
		EventDispatcher.GameWorld.Regist("EquipChangeEquipLeftStatusHero", ChangeEquipLeftStatusHero);
		EventDispatcher.GameWorld.Regist("EquipChangeEquipLeftStatusMultipleTick", ChangeEquipLeftStatusMultipleTick);
		EventDispatcher.GameWorld.Regist("EquipClickEquipLeftChild", ClickEquipLeftChild);
		
		EventDispatcher.GameWorld.Regist("itemStrengthSuccess", OnEquipStrengthLevSuccess);
		EventDispatcher.GameWorld.Regist("itemUpgradeStarSuccess", OnEquipUpgradeStarSuccess);
		EventDispatcher.GameWorld.Regist("itemUpgradeStarFail", OnEquipUpgradeStarFail);
		EventDispatcher.GameWorld.Regist("itemStrengthToTop", OnEquipStrengthLevToTopSuccess);
		
		EventDispatcher.GameWorld.Regist("EquipSelectOrCancleAll", SelectOrCancleAll);
		EventDispatcher.GameWorld.Regist("EquipDelComposeChild", DelComposeChild);
		EventDispatcher.GameWorld.Regist("EquipComposePutAll", ComposePutAll);
		
		EventDispatcher.GameWorld.Regist("EquipShowEquipLeftChooseBtn", ShowChooseBtn);
		EventDispatcher.GameWorld.Regist("EquipHideEquipLeftChooseBtn", HideChooseBtn);
		EventDispatcher.GameWorld.Regist("itemTypeComposeSucc", InitComposeStatus);
		EventDispatcher.GameWorld.Regist("itemTypeComposeFail", InitComposeStatus);
		EventDispatcher.GameWorld.Regist("ChangeSelectEquipFragment", ChangeSelectEquipFragment);
		EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
		
		
		// The prototype row is only a template for InitChilds, so it is hidden once the pool
		// exists.
		m_scriptChild.gameObject.SetActive(false);
		m_goNoEquipLabel.SetActive(false);
		m_goNoComposeEquipFragmentLabel.SetActive(false);
		m_goNoBookLabel.SetActive(false);
		
		
	}
	
	void OnDestroy()
	{
		//Cancel Event Regist
		EventDispatcher.GameWorld.UnRegist("EquipShowEquipLeftSelectAllBtn", ShowSelectAllBtn);
		EventDispatcher.GameWorld.UnRegist("EquipHideEquipLeftSelectAllBtn", HideSelectAllBtn);
		EventDispatcher.GameWorld.UnRegist("EquipChangeEquipLeftChoose", ChangeEquipLeftChoose);
		EventDispatcher.GameWorld.UnRegist("EquipChangeEquipLeftStatusHero", ChangeEquipLeftStatusHero);
		EventDispatcher.GameWorld.UnRegist("EquipChangeEquipLeftStatusMultipleTick", ChangeEquipLeftStatusMultipleTick);
		EventDispatcher.GameWorld.UnRegist("EquipClickEquipLeftChild", ClickEquipLeftChild);
		
		EventDispatcher.GameWorld.UnRegist("itemStrengthSuccess", OnEquipStrengthLevSuccess);
		EventDispatcher.GameWorld.UnRegist("itemUpgradeStarSuccess", OnEquipUpgradeStarSuccess);
		EventDispatcher.GameWorld.UnRegist("itemUpgradeStarFail", OnEquipUpgradeStarFail);
		EventDispatcher.GameWorld.UnRegist("itemStrengthToTop", OnEquipStrengthLevToTopSuccess);
		
		EventDispatcher.GameWorld.UnRegist("EquipSelectOrCancleAll", SelectOrCancleAll);
		EventDispatcher.GameWorld.UnRegist("EquipDelComposeChild", DelComposeChild);
		EventDispatcher.GameWorld.UnRegist("EquipComposePutAll", ComposePutAll);
		
		EventDispatcher.GameWorld.UnRegist("EquipShowEquipLeftChooseBtn", ShowChooseBtn);
		EventDispatcher.GameWorld.UnRegist("EquipHideEquipLeftChooseBtn", HideChooseBtn);
		
		EventDispatcher.GameWorld.UnRegist("itemTypeComposeSucc", InitComposeStatus);
		EventDispatcher.GameWorld.UnRegist("itemTypeComposeFail", InitComposeStatus);
		EventDispatcher.GameWorld.UnRegist("ChangeSelectEquipFragment", ChangeSelectEquipFragment);
		EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
	}
	
	//选择按钮
	private void OnClickChooseBtn(GameObject go)
	{
		// Sends the panel's current choose-button index along so the listener opens the chooser
		// for that tab.
		EventDispatcher.GameWorld.DispatchEvent("EquipShowEquipChoose", new object[] { m_scriptEquipPanel.GetChooseBtnIndex() } );
	}
	
	//选中全部按钮
	private void OnClickSelectAllBtn(GameObject go)
	{
		EventDispatcher.GameWorld.DispatchEvent("EquipClickSelectAllButton");
	}
	//给孩子赋值
    public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            EquipLeftChild child = go.transform.FindChild("0").GetComponent<EquipLeftChild>();
            if (null == child)
            {
                return;
            }

            switch (m_nLeftShowModel)
            {
                case 0://装备
                    {
                        if (realIndex < 0 || realIndex >= m_listEquip.Count)
                        {
                            child.gameObject.SetActive(false);
                            return;
                        }

                        child.gameObject.SetActive(true);
                        child.SetChildData(realIndex, m_listEquip[realIndex], 0);

                        // Highlight is only ever switched on here; clearing a previous highlight
                        // is left to ChangeEquipLeftChoose.
                        if (m_nSelectItemID != 0 && child.GetEquipID() == m_nSelectItemID)
                        {
                            child.ShowChooseLight();
                        }

                        child.ChooseLeftStatusHero();
                        // The separator line is drawn under every row except the last; with 4
                        // items, rows 0 to 2 get it and row 3 does not.
                        child.showEndLine = realIndex < m_listEquip.Count - 1;
                        
                        break;
                    }
                case 1:
                    {
                        if (realIndex < 0 || realIndex >= m_listComposeEquipFragment.Count)
                        {
                            child.gameObject.SetActive(false);
                            return;
                        }

                        child.gameObject.SetActive(true);
                        // Fragments are bound with display type 2, while equipment modes use 0.
                        child.SetChildData(realIndex, m_listComposeEquipFragment[realIndex], 2);

                        if (m_nSelectItemID != 0 && child.GetEquipID() == m_nSelectItemID)
                        {
                            child.ShowChooseLight();
                        }
                        child.showEndLine = realIndex < m_listComposeEquipFragment.Count - 1;
                        break;
                    }
                case 2://装备合成
                    {
                        if (realIndex < 0 || realIndex >= m_listEquip.Count)
                        {
                            child.gameObject.SetActive(false);
                            return;
                        }

                        child.gameObject.SetActive(true);
                        child.SetChildData(realIndex, m_listEquip[realIndex], 0);

                        if (m_nSelectItemID != 0 && child.GetEquipID() == m_nSelectItemID)
                        {
                            child.ShowChooseLight();
                        }

                        // Modes 2 and 3 show rows in multi-tick style instead of the hero style
                        // used in mode 0.
                        child.ChooseLeftStatusMutiple();
                        if (m_dictSelectItemID.ContainsKey(child.GetEquipID()))
                        {
                            child.SetMutipleTickStatus(true);
                        }
                        child.showEndLine = realIndex < m_listEquip.Count - 1;
                        break;
                    }
                case 3://强化
                    {
                        if (realIndex < 0 || realIndex >= m_listEquip.Count)
                        {
                            child.gameObject.SetActive(false);
                            return;
                        }

                        child.gameObject.SetActive(true);
                        child.SetChildData(realIndex, m_listEquip[realIndex], 0);

                        if (m_nSelectItemID != 0 && child.GetEquipID() == m_nSelectItemID)
                        {
                            child.ShowChooseLight();
                        }

                        child.ChooseLeftStatusMutiple();
                        if (m_dictSelectItemID.ContainsKey(child.GetEquipID()))
                        {
                            child.SetMutipleTickStatus(true);
                        }
                        child.showEndLine = realIndex < m_listEquip.Count - 1;
                        break;
                    }
            }
        }
    }

    public void RefreshScrollView()
    {
        m_nSelectItemID = 0;
        m_dictSelectItemID.Clear();
        if (m_nLeftShowModel == 1)//装备碎片
        {
            if (m_listComposeEquipFragment.Count == 0)
            {
                m_goNoComposeEquipFragmentLabel.SetActive(true);
                // An empty list also clears the right-hand container so it stops showing an item
                // that is no longer listed.
                EventDispatcher.GameWorld.DispatchEvent("EquipClearRightEquipContainer");
            }
            else
            {
                m_goNoComposeEquipFragmentLabel.SetActive(false);
                // In fragment mode the first fragment becomes the default highlight.
                m_nSelectItemID = m_listComposeEquipFragment[0].nItemID;
            }
            m_goNoBookLabel.SetActive(false);
            m_goNoEquipLabel.SetActive(false);
        }
        else
        {
            if (m_listEquip.Count == 0)
            {
                m_goNoEquipLabel.SetActive(true);
                EventDispatcher.GameWorld.DispatchEvent("EquipClearRightEquipContainer");
            }
            else
            {
                m_goNoEquipLabel.SetActive(false);
                if (m_nLeftShowModel == 0)//装备
                {
                    // Only mode 0 preselects the first item; compose and strengthen modes start
                    // with nothing highlighted.
                    m_nSelectItemID = m_listEquip[0].nItemID;
                }
                else
                {
                    m_nSelectItemID = 0;
                }
            }
            m_goNoBookLabel.SetActive(false);
            m_goNoComposeEquipFragmentLabel.SetActive(false);
        }
		
		SpringPanel springPanel = m_scrollviewParent.GetComponent<SpringPanel>();
		// Removing an active SpringPanel stops a running spring animation from pulling the view
		// away after the position is reset below.
		if(null != springPanel)
			Destroy(springPanel);
		//移动到ScrollView容器初始的位置
		m_scrollviewParent.transform.localPosition = INIT_SCROLL_VIEW_POS;
		
		if (null != m_panelScrollView)
		{
			// The clip offset is reset together with the local position so the panel and its
			// content line up again at the top.
			m_panelScrollView.clipOffset = Vector2.zero;
		}
		
		// iNum is the list length capped at the pool size: 3 items give 3, 12 items give 10.
		int iNum = TOTAL_COMPONENT_AMOUNT;
		if (m_nLeftShowModel == 1)//装备碎片
        {
			if (m_listComposeEquipFragment.Count < TOTAL_COMPONENT_AMOUNT)
			{
				iNum = m_listComposeEquipFragment.Count;
			}
			m_wrapEquip.minIndex = 0;
            m_wrapEquip.maxIndex = m_listComposeEquipFragment.Count - 1;
        }
        else
        {
			if (m_listEquip.Count < TOTAL_COMPONENT_AMOUNT)
			{
				iNum = m_listEquip.Count;
			}
			m_wrapEquip.minIndex = 0;
            m_wrapEquip.maxIndex = m_listEquip.Count;
        }
		// Scrolling is disabled when fewer than 5 rows are filled; with 3 items it is off, and
		// with 12 (iNum 10) it is on.
		m_scrollviewParent.enabled = (iNum < COMPOSE_MAX_COUNT) ? false : true;
        //更新数据信息
        m_wrapEquip.InitWrapInfo(CHILD_ITEM_HEIGHT, string.Empty);
		// Repositions the pooled rows for the reset scroll position so they are bound again
		// through OnInitializeItem.
		m_wrapEquip.SortBasedOnScrollMovement();
    }
	#endregion
	
	#region 逻辑处理
	
	private object ShowSelectAllBtn(params object[] objs)
	{
		m_goSelectAllBtn.SetActive(true);
		return null;
	}
	private object HideSelectAllBtn(params object[] objs)
	{
		m_goSelectAllBtn.SetActive(false);
		return null;
	}
	
	/// <summary>
	/// Handles a change of selection for item nItemID. In modes 0 and 1, re-selecting the current
	/// item or passing 0 does nothing. Otherwise it moves the highlight from the previously
	/// selected visible row to the new one, records the new ID, and in modes 2 and 3 toggles the
	/// item in m_dictSelectItemID and its row tick, so a second click on the same item unticks it.
	/// </summary>
	private object ChangeEquipLeftChoose(params object[] objs)
	{
		long nItemID = EventDispatcher.GetParamValue<long>(0, objs);
		if (m_nLeftShowModel == 0 || m_nLeftShowModel == 1)
		{
			if (nItemID == m_nSelectItemID || nItemID == 0)
			{
				return null;
			}
		}
		// Only pooled rows currently bound to the item are touched; rows scrolled out of view pick
		// up the state later in OnInitializeItem.
		for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
		{
			if (m_listEquipLeftChildScript[i].GetEquipID() == m_nSelectItemID)
			{
				m_listEquipLeftChildScript[i].HideChooseLight();
				break;
			}
		}
		for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
		{
			if (m_listEquipLeftChildScript[i].GetEquipID() == nItemID)
			{
				m_listEquipLeftChildScript[i].ShowChooseLight();
				break;
			}
		}
		m_nSelectItemID = nItemID;
		if (m_nLeftShowModel == 2 || m_nLeftShowModel == 3)//装备合成||强化
		{
			if (m_dictSelectItemID.ContainsKey(nItemID))
			{
				m_dictSelectItemID.Remove(nItemID);
				for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
				{
					if (m_listEquipLeftChildScript[i].GetEquipID() == nItemID)
					{
						m_listEquipLeftChildScript[i].SetMutipleTickStatus(false);
						break;
					}
				}
			}
			else
			{
				m_dictSelectItemID.Add(nItemID, 0);
				for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
				{
					if (m_listEquipLeftChildScript[i].GetEquipID() == nItemID)
					{
						m_listEquipLeftChildScript[i].SetMutipleTickStatus(true);
						break;
					}
				}
			}
		}
		return null;
	}
	
	private object ChangeEquipLeftStatusHero(params object[] objs)
	{		
		// Applies hero style to every pooled row, including hidden ones.
		for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
		{
			m_listEquipLeftChildScript[i].ChooseLeftStatusHero();
		}
		return null;
	}
	
	private object ChangeEquipLeftStatusMultipleTick(params object[] objs)
	{
		for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
		{
			m_listEquipLeftChildScript[i].ChooseLeftStatusMutiple();
		}
		return null;
	}
	
	private object ClickEquipLeftChild(params object[] objs)
	{
		CItemUnitData EquipData = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);
		if (EquipData != null)
		{
			int iChooseIndex = m_scriptEquipPanel.GetChooseBtnIndex();
			switch (iChooseIndex)
			{
				case 0://全部装备
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", new object[] { EquipData.nItemID } );
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightEquipContainer", new object[] { 0, EquipData } );
					break;
					
				case 1://堆分解
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", new object[] { EquipData.nItemID } );
					break;
					
				case 2://块装备回收
					// Whether the item is being added is read before dispatching, because the
					// EquipChangeEquipLeftChoose handler in this class toggles the same
					// dictionary.
					bool bAdd = false;	
					if (!m_dictSelectItemID.ContainsKey(EquipData.nItemID))
					{
						bAdd = true;
					}					
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", new object[] { EquipData.nItemID } );
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightSellContainer", new object[] { EquipData, bAdd } );
					break;
				case 3://装备合成
					bool bAddCompose = false;
					if (!m_dictSelectItemID.ContainsKey(EquipData.nItemID))
					{
						// A new item is refused once 5 are ticked; with 5 ticked, clicking a sixth
						// returns silently, while clicking one of the five still goes through with
						// bAddCompose false so it can be removed.
						if (m_dictSelectItemID.Count >= COMPOSE_MAX_COUNT)
						{
							return null;
						}
						bAddCompose = true;
					}
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", new object[] { EquipData.nItemID } );
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightComposeContainer", new object[] { EquipData.nItemID, bAddCompose } );
					break;
				case 4://强化
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", new object[] { EquipData.nItemID } );
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightForgeContainer", new object[] { EquipData } );
					break;
				case 5://橙装回收
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", new object[] { EquipData.nItemID } );
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightEquipContainer", new object[] { 2, EquipData } );		
					break;
				default:
					break;
			}
		}
		return null;
	}
	
	private object OnEquipStrengthLevSuccess(params object[] objs)
	{
		// Refreshes only a visible row bound to the strengthened item; other rows get current data
		// when they are bound again.
		CItemUnitData EquipData = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);
		if (EquipData != null)
		{
			for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
			{
				if (m_listEquipLeftChildScript[i].GetEquipID() == EquipData.nItemID)
				{
					m_listEquipLeftChildScript[i].ChangeEquipLev(EquipData);
					break;
				}
			}
		}
		return null;
	}
	
	private object OnEquipUpgradeStarSuccess(params object[] objs)
	{
		CItemUnitData EquipData = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);
		if (EquipData != null)
		{
			// Stars are refreshed on both success and failure of a star upgrade, since both
			// handlers call this.
			ChangeEquipStar(EquipData);			
		}
		return null;
	}
	
	private object OnEquipUpgradeStarFail(params object[] objs)
	{
		CItemUnitData EquipData = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);
		if (EquipData != null)
		{
           ChangeEquipStar(EquipData);
		}
		return null;
	}
	
	void ChangeEquipStar(CItemUnitData dataEquip)
	{
		if (dataEquip != null)
		{
			for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
			{
				if (m_listEquipLeftChildScript[i].GetEquipID() == dataEquip.nItemID)
				{
					m_listEquipLeftChildScript[i].ChangeEquipStar(dataEquip);
					break;
				}
			}
		}
	}
	
	private object OnEquipStrengthLevToTopSuccess(params object[] objs)
	{
		CItemUnitData EquipData = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);
		if (EquipData != null)
		{
			for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
			{
				if (m_listEquipLeftChildScript[i].GetEquipID() == EquipData.nItemID)
				{
					m_listEquipLeftChildScript[i].ChangeEquipLev(EquipData);
					break;
				}
			}
		}
		return null;
	}
	
	private object SelectOrCancleAll(params object[] objs)
	{
		bool bAdd = EventDispatcher.GetParamValue<bool>(0, objs);
		if (bAdd)
		{
			for (int i = 0; i < m_listEquip.Count; i++)
			{
				if (!m_dictSelectItemID.ContainsKey(m_listEquip[i].nItemID))
				{
					m_dictSelectItemID.Add(m_listEquip[i].nItemID, 0);
				}
			}
		}
		else
		{
			m_dictSelectItemID.Clear();
		}
		
		for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
		{
			m_listEquipLeftChildScript[i].SetMutipleTickStatus(bAdd);
		}
		return null;
	}
	
	private object DelComposeChild(params object[] objs)
	{
		long nItemID = EventDispatcher.GetParamValue<long>(0, objs);
		if (nItemID != 0)
		{
			if (m_dictSelectItemID.ContainsKey(nItemID))
			{
				m_dictSelectItemID.Remove(nItemID);
			}
			for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
			{
				if (m_listEquipLeftChildScript[i].GetEquipID() == nItemID)
				{
					m_listEquipLeftChildScript[i].SetMutipleTickStatus(false);
					break;
				}
			}			
		}
		EventDispatcher.GameWorld.DispatchEvent("EquipCheckShowBook");
		return null;
	}
	
	private object ComposePutAll(params object[] objs)
	{
		if (m_listEquip.Count == 0)
		{
			// With no listed equipment the tip is shown before the parameter is read.
			CUIPanelContral.ShowTipByKey("no_compose_equipment");
			return null;
		}
		List<CItemUnitData> listEquip = EventDispatcher.GetParamValue<List<CItemUnitData>>(0, objs);
		int iNeedQuality = -1;
		if (listEquip.Count > 0)
		{
			CItemTypeUnitConfig itemTyprUnitConfig = CConfig.ItemType.GetItemTypeByID(listEquip[0].nItemTypeID);
			if (itemTyprUnitConfig == null)
			{
				// If the first slotted item has no item-type config, nothing is added and no tip
				// is shown.
				return null;
			}
			iNeedQuality = CConfig.Config.GetItemQualityType(itemTyprUnitConfig.quality);
		}
		
		List<long> listAdd = new List<long>();
		if (iNeedQuality != -1)
		{
			bool iResult = GetComposePutAll(iNeedQuality, listEquip, ref listAdd);
			if (iResult)
			{
				for (int i = 0; i < listAdd.Count; i++)
				{
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", new object[] { listAdd[i] } );
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightComposeContainer", new object[] { listAdd[i], true } );
				}	
				return null;
			}
			else
			{
				CUIPanelContral.ShowTipByKey("equip_compose_num_not_enough");
				return null;
			}
		}
		
		int j = 0;
		for (j = 0; j < 5; j++)
		{
			if (CConfig.Config.GetItemCompRateByQuality(j) == -1)
			{
				continue;
			}
			bool iResult2 = GetComposePutAll(j, listEquip, ref listAdd);
			if (iResult2)
			{
				for (int iCount = 0; iCount < listAdd.Count; iCount++)
				{
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", new object[] { listAdd[iCount] } );
					EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightComposeContainer", new object[] { listAdd[iCount], true } );
				}		
				return null;
			}
		}
		// The loop only ends without returning when no tier could fill the slots, so j is 5 at
		// this point.
		if (j == 5)
		{
			CUIPanelContral.ShowTipByKey("equip_compose_num_not_enough");
			return null;
		}
		return null; 
	}
	public bool GetComposePutAll(int iNeedQuality , List<CItemUnitData> listEquip, ref List<long> listAdd)
	{
		if (listEquip.Count >= COMPOSE_MAX_COUNT)
		{
			return false;
		}
		if (m_listEquip.Count < COMPOSE_MAX_COUNT)
		{
			return false;
		}
		listAdd.Clear();
		int iNeedCount = COMPOSE_MAX_COUNT - listEquip.Count;
		// The list is scanned from its end, skipping items without config, items already ticked
		// and items worn by a hero (nSaverID != 0).
		for (int i = m_listEquip.Count - 1; i >= 0 ; i--)
		{
			CItemTypeUnitConfig itemTyprUnitConfig = CConfig.ItemType.GetItemTypeByID(m_listEquip[i].nItemTypeID);
			if ( itemTyprUnitConfig != null)
			{
				if (CheckHaveSelect(m_listEquip[i].nItemID))
				{
					continue;
				}	
				if (m_listEquip[i].nSaverID != 0)
				{
					continue;
				}			
				int iQuality = CConfig.Config.GetItemQualityType(itemTyprUnitConfig.quality);
				if (iNeedQuality == iQuality)
				{
					listAdd.Add(m_listEquip[i].nItemID);
					--iNeedCount;
					if (iNeedCount <= 0)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	
	private bool CheckHaveSelect(long lEquipID)
	{
		if (m_dictSelectItemID.ContainsKey(lEquipID))
		{
			return true;
		}
		return false;
	}
	public void ChangeEquipChoose()
	{
        bool[] bEquipChoose = m_scriptEquipPanel.GetEquipChooseList();
		
		List<CItemUnitData> tmpEquipList = CData.item.GetAllEquipment();
		
		for (int i = 0; i < bEquipChoose.Length; i++)
		{
			switch (i)
			{
				case 0://佩戴过滤
					ChooseEquipOn(ref tmpEquipList , bEquipChoose[0], bEquipChoose[1]);					
					break;	
				case 2:
					if (!bEquipChoose[i])
					{
						ChooseEquipPosition(ref tmpEquipList , 1);
						ChooseEquipPosition(ref tmpEquipList , 2);
					}
					break;
				case 3:
					if (!bEquipChoose[i])
					{
						ChooseEquipPosition(ref tmpEquipList , 3);
					}
					break;
				case 4:
					if (!bEquipChoose[i])
					{
						ChooseEquipPosition(ref tmpEquipList , 4);
					}
					break;
				case 5:
					if (!bEquipChoose[i])
					{
						ChooseEquipPosition(ref tmpEquipList , 5);
					}
					break;
				case 6:
					if (!bEquipChoose[i])
					{
						ChooseEquipPosition(ref tmpEquipList , 6);
					}
					break;
				case 7:
					if (!bEquipChoose[i])
					{
						ChooseEquipQuality(ref tmpEquipList , 5);
					}
					break;
				case 8:
					if (!bEquipChoose[i])
					{
						ChooseEquipQuality(ref tmpEquipList , 4);
					}
					break;
				case 9:
					if (!bEquipChoose[i])
					{
						ChooseEquipQuality(ref tmpEquipList , 3);
					}
					break;
				case 10:
					if (!bEquipChoose[i])
					{
						ChooseEquipQuality(ref tmpEquipList , 2);
					}
					break;
				case 11:
					if (!bEquipChoose[i])
					{
						ChooseEquipQuality(ref tmpEquipList , 1);
					}
					break;
				default:
					break;
			}
		}
		m_listEquip.Clear();
		for (int i = 0; i < tmpEquipList.Count; i++)
		{
			m_listEquip.Add(tmpEquipList[i]);
		}
		ChooseDressEquip();
	}
	//装备碎片界面，装备碎片筛选
	public void ChangeComposeEquipFragmentChoose()
	{
		bool[] bEquipChoose = m_scriptEquipPanel.GetEquipChooseList();
		
		List<CItemUnitData> tmpEquipFragmentList = CData.item.GetEquipFragmentList();
		
		for (int i = 0; i < bEquipChoose.Length; i++)
		{
			switch (i)
			{
				case 2:
					if (!bEquipChoose[i])
					{
						ChooseEquipPosition(ref tmpEquipFragmentList , 1);
					}
					break;
				case 3:
					if (!bEquipChoose[i])
					{
						ChooseEquipPosition(ref tmpEquipFragmentList , 3);
					}
					break;
				case 4:
					if (!bEquipChoose[i])
					{
						ChooseEquipPosition(ref tmpEquipFragmentList , 4);
					}
					break;
				case 5:
					if (!bEquipChoose[i])
					{
						ChooseEquipPosition(ref tmpEquipFragmentList , 5);
					}
					break;
				case 6:
					if (!bEquipChoose[i])
					{
						ChooseEquipPosition(ref tmpEquipFragmentList , 6);
					}
					break;
				case 7:
					if (!bEquipChoose[i])
					{
						ChooseEquipQuality(ref tmpEquipFragmentList , 5);
					}
					break;
				case 8:
					if (!bEquipChoose[i])
					{
						ChooseEquipQuality(ref tmpEquipFragmentList , 4);
					}
					break;
				case 9:
					if (!bEquipChoose[i])
					{
						ChooseEquipQuality(ref tmpEquipFragmentList , 3);
					}
					break;
				case 10:
					if (!bEquipChoose[i])
					{
						ChooseEquipQuality(ref tmpEquipFragmentList , 2);
					}
					break;
				case 11:
					if (!bEquipChoose[i])
					{
						ChooseEquipQuality(ref tmpEquipFragmentList , 1);
					}
					break;
				default:
					break;
			}
		}
		m_listComposeEquipFragment.Clear();
		for (int i = 0; i < tmpEquipFragmentList.Count; i++)
		{
			m_listComposeEquipFragment.Add(tmpEquipFragmentList[i]);
		}
	}
	
	
	//装备合成界面，筛选可合成的装备
	public void ChangeEquipComposeChoose()
	{
		List<CItemUnitData> tmpEquipList = CData.item.GetAllEquipment();
		
		List<int> listRemove = new List<int>();//此处主要是 需要剔除不是已经不是装备 或者 已经装备上的英雄
		for (int i = 0; i < tmpEquipList.Count; i++)
		{
			if (tmpEquipList[i].nSaverID != 0)
			{
				listRemove.Add(i);
			}
			else
			{
				CItemTypeUnitConfig itemTyprUnitConfig = CConfig.ItemType.GetItemTypeByID(tmpEquipList[i].nItemTypeID);
				if (itemTyprUnitConfig != null)
				{
					if (itemTyprUnitConfig.quality < CConfig.Config.nEquipComposeQualityLimit || itemTyprUnitConfig.quality > CConfig.Config.nEquipComposeQualityMax)
					{
						listRemove.Add(i);
					}
				}
			}
		}
		// Indices were collected in ascending order and are removed from the back, so earlier
		// removals never shift later ones; indices [1, 3] remove 3 first and then 1.
		for (int i = listRemove.Count - 1; i >= 0; i--)
		{
			tmpEquipList.RemoveAt(listRemove[i]);
		}
		m_listEquip.Clear();
		for (int i = 0; i < tmpEquipList.Count; i++)
		{			
			int nQuality = CConfig.Config.GetItemQualityType(tmpEquipList[i].nQuality);
			if (nQuality >= 3)
			{
				m_listEquip.Add(tmpEquipList[i]);
			}
		}
		ChooseDressEquip();		
	}
	
	public void ChooseEquipOn(ref List<CItemUnitData> listEquip , bool bIndex0, bool bIndex1)
	{
		if (bIndex0 && bIndex1)
		{
			return;
		}
		List<int> listRemove = new List<int>();
		for (int i = 0; i < listEquip.Count; i++)
		{
			if (bIndex1)
			{
				if (listEquip[i].nSaverID == 0)//未佩戴
				{
					listRemove.Add(i);
				}
			}
			else
			{
				if (listEquip[i].nSaverID != 0)//已佩戴
				{
					listRemove.Add(i);
				}
			}
		}
		for (int i = listRemove.Count - 1; i >= 0; i--)
		{
			listEquip.RemoveAt(listRemove[i]);
		}
	}
	
	//选择对应位置类型的装备
	public void ChooseEquipPosition(ref List<CItemUnitData> listEquip ,int position)
	{
		List<int> listRemove = new List<int>();
		for (int i = 0; i < listEquip.Count; i++)
		{
			CItemTypeUnitConfig itemTyprUnitConfig = CConfig.ItemType.GetItemTypeByID(listEquip[i].nItemTypeID);
			if (itemTyprUnitConfig != null)
			{
				if (position == itemTyprUnitConfig.nSpecificType)
				{
					listRemove.Add(i);
				}
			}
		}
		for (int i = listRemove.Count - 1; i >= 0; i--)
		{
			listEquip.RemoveAt(listRemove[i]);
		}
	}
	
	//选择对应品质的装备
	public void ChooseEquipQuality(ref List<CItemUnitData> listEquip, int nQuality)
	{
		//需要的品质竟然是一个函数，先变成数组
		List<int> listQuality = new List<int>();
		listQuality.Add(nQuality);
		Dictionary<int, bool> dictQuality = CConfig.Config.GetItemQualityListBySelect(listQuality);
		
		List<int> listRemove = new List<int>();
		for (int i = 0; i < listEquip.Count; i++)
		{
			CItemTypeUnitConfig itemTyprUnitConfig = CConfig.ItemType.GetItemTypeByID(listEquip[i].nItemTypeID);
			if (itemTyprUnitConfig != null)
			{
				if (dictQuality.ContainsKey(itemTyprUnitConfig.quality))
				{
					listRemove.Add(i);
				}
			}
		}
		for (int i = listRemove.Count - 1; i >= 0; i--)
		{
			listEquip.RemoveAt(listRemove[i]);
		}
	}
	
	private void EquipSort()
	{
		//对装备列表进行排序
		// 第一个佩戴的装备不动
		for (int i = 1; i < m_listEquip.Count; i++)
		{
			for (int j = m_listEquip.Count - 1; j >= i; j--)
			{
				
				bool bExchange = false;
				bool bBeforOn = false;//false佩戴, true未佩戴
				// The flag is true when the earlier item has a non-zero nSaverID.
				if (m_listEquip[j - 1].nSaverID != 0)
				{
					bBeforOn = true;
				}
				bool bAfterOn = false;//false佩戴, true未佩戴
				if (m_listEquip[j].nSaverID != 0)
				{
					bAfterOn = true;
				}
				CItemTypeUnitConfig itemTyprUnitConfigBefore = CConfig.ItemType.GetItemTypeByID(m_listEquip[j - 1].nItemTypeID);
				CItemTypeUnitConfig itemTyprUnitConfigAfter = CConfig.ItemType.GetItemTypeByID(m_listEquip[j].nItemTypeID);
				
				// Earlier item worn and later unworn is already in order, so no swap.
				if (bBeforOn && !bAfterOn)
				{//前否后是
				}
				else if (!bBeforOn && bAfterOn)
				{//前是后否
					bExchange = true;
				}
				else if (itemTyprUnitConfigBefore != null && itemTyprUnitConfigAfter != null)
				{					
					if (itemTyprUnitConfigAfter.quality > itemTyprUnitConfigBefore.quality)
					{//品质和装备状态相同比品质
						bExchange = true;
					}
					else if (itemTyprUnitConfigAfter.quality == itemTyprUnitConfigBefore.quality)
					{//品质一样，比强化等级
						if (m_listEquip[j].nStar > m_listEquip[j - 1].nStar)
						{//星级高
							bExchange = true;
						}
						else if (m_listEquip[j].nStar == m_listEquip[j - 1].nStar)
						{
							if (m_listEquip[j].nStrengthLev > m_listEquip[j - 1].nStrengthLev)
							{//强化等级差
								bExchange = true;
							}
						}
					}						
				}
				
				if (bExchange)
				{
					CItemUnitData dataTmp = new CItemUnitData();
					dataTmp = m_listEquip[j - 1];
					m_listEquip[j - 1] = m_listEquip[j];
					m_listEquip[j] = dataTmp;
				}					
			}
		}			
	}
	
	public List<CItemUnitData> GetEquipList()
	{
		return m_listEquip;
	}
	
	public void ChooseDressEquip()
	{
		m_listDressEquip.Clear();
		if (m_listEquip.Count != 0)
		{
			for (int i = 0; i < m_listEquip.Count; i++)
			{
				if (m_listEquip[i].nSaverID != 0)
				{
					m_listDressEquip.Add(m_listEquip[i]);
				}
			}
		}
	}
	public void ChooseUnDress()
	{
		if (m_listEquip.Count != 0)
		{
			List<CItemUnitData> tmpList = new List<CItemUnitData>();
			for (int i = 0; i < m_listEquip.Count; i++)
			{
				if (m_listEquip[i].nSaverID == 0)
				{
					tmpList.Add(m_listEquip[i]);
				}
			}
			m_listEquip.Clear();
			for (int i = 0; i < tmpList.Count; i++)
			{
				m_listEquip.Add(tmpList[i]);
			}
		}
	}
	public void ChooseAll()
	{
		if (m_listDressEquip.Count != 0)
		{
			for (int i = 0; i < m_listDressEquip.Count; i++)
			{
				m_listEquip.Add(m_listDressEquip[i]);
			}
		}
	}
	//显示选择按钮
	private object ShowChooseBtn(params object[] objs)
	{
		m_goChooseBtn.SetActive(true);
		return null;
	}
	
	//隐藏选择按钮
	private object HideChooseBtn(params object[] objs)
	{
		m_goChooseBtn.SetActive(false);
		return null;
	}
	public void ChooseFirstItem(int nModel)
	{
		if (m_listEquip.Count != 0)
		{
			EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightEquipContainer", new object[] { nModel, m_listEquip[0] } );
			EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", new object[] { m_listEquip[0].nItemID } );
		}
		else
		{			
			EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightEquipContainer", new object[] { nModel, null } );
		}
	}
	
	public CItemUnitData GetFirstSelectEquipData()
	{
		if (m_nLeftShowModel == 1)//装备碎片
        {
			if (m_listComposeEquipFragment.Count > 0)
			{
				return m_listComposeEquipFragment[0];
			}
        }
        else
		{
			if (m_listEquip.Count > 0)
			{
				return m_listEquip[0];
			}
		}
		return null;
	}
	
	public void SetShowModel(int nShowModel)
	{
		m_nLeftShowModel = nShowModel;
	}
	
	private object InitComposeStatus(params object[] objs)
	{
		m_nSelectItemID = 0;
		m_dictSelectItemID.Clear();
		return null;
	}
	
	private object ChangeSelectEquipFragment(params object[] objs)
	{
		m_nSkipFragmentID = EventDispatcher.GetParamValue<long>(0, objs);
		return null;
	}
	
	private object OnUpdateUI(params object[] objs)
	{
		if (m_nLeftShowModel == 1 && m_nSkipFragmentID > 0)
		{
			CItemUnitData ItemData = CData.item.GetItemByID(m_nSkipFragmentID);
			if (ItemData == null)
			{
				ChangeComposeEquipFragmentChoose();
				long nEquipID = 0;
				if (GetFirstSelectEquipData() != null)
				{
					nEquipID = GetFirstSelectEquipData().nItemID;
				}
				EventDispatcher.GameWorld.DispatchEvent("EquipChangeEquipLeftChoose", new object[] { nEquipID } );
				// RefreshScrollView also resets m_nSelectItemID to the first fragment, matching
				// the selection event sent just before it.
				RefreshScrollView();
				EventDispatcher.GameWorld.DispatchEvent("EquipChangeRightEquipContainer", new object[] { 2, GetFirstSelectEquipData() } );	
			}
			else
			{
				for (int i = 0; i < m_listEquipLeftChildScript.Count; i++)
				{
					if (m_listEquipLeftChildScript[i].GetEquipID() == m_nSkipFragmentID)
					{
						m_listEquipLeftChildScript[i].UpdateFragmentAmount();
						break;
					}
				}
			}
			// Cleared so later UpdateUIPanel events do nothing until a new fragment ID is saved.
			m_nSkipFragmentID = 0;
		}
		
		return null;
	}
	#endregion
}
#endregion
