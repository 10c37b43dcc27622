/*
 * Drives a five-slot equipment compose panel. Items arrive and leave through the
 * "EquipChangeRightComposeContainer" event; each one is checked for matching quality and placed in
 * the first empty child slot. Once every slot is filled, the panel shows the cost, the success
 * rate and the material needed for that quality, then asks for a book through
 * "EquipShowEquipBookChoose", whose choice comes back through "EquipChangeShowBook". CheckShowBook
 * and CheckShowComposeBtn work out which of the put-all, put-book and compose buttons is visible
 * from how full the slots are and whether the book icon is shown. Compose checks money and
 * materials, plays a one-second effect, then sends the slot item IDs and the chosen book type; a
 * success or failure event resets the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EquipPanelComposeContainer : MonoBehaviour
{
	/// <summary>
	/// Number of slots: Awake looks up this many children named AddSprite0 upward, and every slot
	/// loop here uses it as its bound.
	/// </summary>
	const int m_iConstComposeMaxCount = 5;
	/// <summary>
	/// Index i holds the child named AddSprite plus i under BG; a slot whose GetComposeEquipData is
	/// null counts as empty.
	/// </summary>
	private EquipPanelComposeContainerChild[] m_listComposeChildScript = new EquipPanelComposeContainerChild[m_iConstComposeMaxCount];
	private GameObject m_goComposeLight;
	private GameObject m_goPutAllBtn;
	private GameObject m_goPutBookBtn;
	private GameObject m_goComposeBtn;
	private GameObject m_goComposeStaticTip;
	private GameObject m_goComposePrice;
	private GameObject m_goComposeSucc;
	private UILabel m_labelComposePrice;
	private UILabel m_labelComposeSuccRate;
	private GameObject m_goComposeRateSmall;
	private GameObject m_goComposeRateMiddle;
	private GameObject m_goComposeRateLarge;
	private GameObject m_goUseBG;
	private ItemIconObject m_itemBook;
	/// <summary>
	/// Set while the one-second compose effect runs so further clicks on compose are ignored;
	/// cleared in HideComposeEffect on both its send and abort paths.
	/// </summary>
	private bool m_bCompose = false;
	private UILabel m_labelAskItem;
	private GameObject m_goAskItem;

	//选择的是哪本书
	private int m_nSelectItemTypeID = 0;

	//初始化面板
	private void Awake()
	{
		//gameObject
		m_goComposeLight = transform.FindChild("ComposeLight").gameObject;
		m_goPutAllBtn = transform.FindChild("PutAllButton").gameObject;
		m_goPutBookBtn = transform.FindChild("PutBookButton").gameObject;
		m_goComposeBtn = transform.FindChild("ComposeButton").gameObject;
		//中间子节点
		Transform tranBG = transform.FindChild("BG");
		for (int i = 0; i < m_iConstComposeMaxCount; i++)
		{
			m_listComposeChildScript[i] = tranBG.FindChild("AddSprite" + i.ToString()).GetComponent<EquipPanelComposeContainerChild>();
		}
		m_goUseBG = tranBG.FindChild("UseBG").gameObject;
		m_itemBook = tranBG.FindChild("Book").GetComponent<ItemIconObject>();

		//底部Label
		Transform tranTipsBG = transform.FindChild("TipsBG");
		m_goComposeStaticTip = tranTipsBG.FindChild("StaticTipLabel").gameObject;
		m_goComposePrice = tranTipsBG.FindChild("Price").gameObject;
		m_goComposeSucc = tranTipsBG.FindChild("Succ").gameObject;
		m_labelComposePrice = tranTipsBG.FindChild("Price/PriceLabel").GetComponent<UILabel>();
		m_labelComposeSuccRate = m_goComposeSucc.transform.FindChild("SuccessRateLabel").GetComponent<UILabel>();
		m_goComposeRateSmall = m_goComposeSucc.transform.FindChild("SmallSuccessRateLabel").gameObject;
		m_goComposeRateMiddle = m_goComposeSucc.transform.FindChild("MiddleSuccessRateLabel").gameObject;
		m_goComposeRateLarge = m_goComposeSucc.transform.FindChild("LargeSuccessRateLabel").gameObject;
		m_goAskItem = m_goComposePrice.transform.FindChild("NeedItem").gameObject;
		m_labelAskItem = m_goAskItem.transform.FindChild("AskItemLabel").GetComponent<UILabel>();

		// The put-book button, UseBG and the book icon share one handler, so clicking any of them
		// opens the book chooser.
		UIEventListener.Get(m_goPutAllBtn).onClick = OnClickPutAllBtn;
		UIEventListener.Get(m_goPutBookBtn).onClick = OnClickUseBook;
		UIEventListener.Get(m_goComposeBtn).onClick = OnClickComposeBtn;
		UIEventListener.Get(m_goUseBG).onClick = OnClickUseBook;
		UIEventListener.Get(m_itemBook.gameObject).onClick = OnClickUseBook;
		UIEventListener.Get(m_goAskItem.transform.FindChild("AddSprite").gameObject).onClick = OnClickComposeItem;

		// Each name registered here must match an UnRegist call in OnDestroy; every handler reads
		// its arguments from objs by position and returns null.
		EventDispatcher.GameWorld.Regist("EquipShowComposeContainer", ShowComposeContainer);
		EventDispatcher.GameWorld.Regist("EquipHideComposeContainer", HideComposeContainer);
		EventDispatcher.GameWorld.Regist("EquipChangeRightComposeContainer", OnChangeComposeContainer);
		EventDispatcher.GameWorld.Regist("itemTypeComposeSucc", ComposeEquipSucc);
		EventDispatcher.GameWorld.Regist("itemTypeComposeFail", ComposeEquipFail);
		EventDispatcher.GameWorld.Regist("EquipCheckShowBook", CheckShowBook);
		EventDispatcher.GameWorld.Regist("EquipChangeShowBook", ChangeChooseBook);

		// The compose effect starts hidden and is shown only during the delay before the request
		// is sent.
		m_goComposeLight.SetActive(false);
	}

	//当组件被销毁时
	private void OnDestroy()
	{
		// Mirrors the registrations in Awake so the dispatcher stops calling handlers of a
		// destroyed panel.
		EventDispatcher.GameWorld.UnRegist("EquipShowComposeContainer", ShowComposeContainer);
		EventDispatcher.GameWorld.UnRegist("EquipHideComposeContainer", HideComposeContainer);
		EventDispatcher.GameWorld.UnRegist("EquipChangeRightComposeContainer", OnChangeComposeContainer);
		EventDispatcher.GameWorld.UnRegist("itemTypeComposeSucc", ComposeEquipSucc);
		EventDispatcher.GameWorld.UnRegist("itemTypeComposeFail", ComposeEquipFail);
		EventDispatcher.GameWorld.UnRegist("EquipCheckShowBook", CheckShowBook);
		EventDispatcher.GameWorld.UnRegist("EquipChangeShowBook", ChangeChooseBook);
	}

	//合成界面显示
	private object ShowComposeContainer(params object[] objs)
	{
		// Showing the panel always starts from empty slots with only the put-all button visible.
		ComposeInitStatus();
		return null;
	}

	//退出面板，设置Activate false
	private object HideComposeContainer(params object[] objs)
	{
		gameObject.SetActive(false);
		return null;
	}

	//点击“一键放入”按钮事件
	private void OnClickPutAllBtn(GameObject go)
	{
		// The items already placed are sent with "EquipComposePutAll"; when all five slots are
		// filled, nothing is dispatched.
		List<CItemUnitData> listCompose = new List<CItemUnitData>();

		for (int i = 0; i < m_iConstComposeMaxCount; i++)
		{
			CItemUnitData compose = m_listComposeChildScript[i].GetComposeEquipData();
			if (compose != null)
				listCompose.Add(compose);
		}

		if (listCompose.Count < m_iConstComposeMaxCount)
			EventDispatcher.GameWorld.DispatchEvent("EquipComposePutAll", listCompose);
	}

	//点击合成按钮
	private void OnClickComposeBtn(GameObject go)
	{
		if (m_bCompose == true)
			return;

		// The cost is looked up by the quality of the first filled slot; if money falls short, the
		// money purchase panel opens instead of composing.
		if (CData.playerInfo.nMoney < CConfig.Config.GetItemCompCostByQuality(GetComposeQuality()))
		{
			CUIPanelContral.ShowMoneyBuyPanel();
			return;
		}
		// If this quality has no compose entry, the click does nothing. Otherwise the owned count
		// of the material type must reach nItemNum; owning 2 of a required 3, for example, shows
		// itemNotEnough.
		if (CConfig.Config.dictEquipComposeInfo.ContainsKey(GetComposeQuality()))
		{
			int iAmount = CData.item.GetAmountByTypeID(CConfig.Config.dictEquipComposeInfo[GetComposeQuality()].nItemTypeID);
			if (iAmount >= CConfig.Config.dictEquipComposeInfo[GetComposeQuality()].nItemNum)
			{
				m_goComposeLight.SetActive(true);
				m_goPutAllBtn.SetActive(false);
				m_bCompose = true;
				// The left-side buttons stay disabled until HideComposeEffect aborts or a success
				// or fail event arrives.
				EventDispatcher.GameWorld.DispatchEvent("EquipChangeCanClickLeftButtonStatus", false);
				// Invoke finds HideComposeEffect by its name string and runs it one second later,
				// so renaming that method breaks this call without a compile error.
				Invoke("HideComposeEffect", 1.0f);
			}
			else
			{
				CUIPanelContral.ShowTipByKey("itemNotEnough");
				return;
			}
		}
	}

	//隐藏合成特效并发送合成请求
	private void HideComposeEffect()
	{
		m_goComposeLight.SetActive(false);
		m_goPutAllBtn.SetActive(true);
		// The put-book and compose buttons are hidden here and put-all returns; the slot contents
		// are left for the result event to reset.
		m_goPutBookBtn.SetActive(false);
		m_goComposeBtn.SetActive(false);

		List<long> listCompose = new List<long>();
		for (int i = 0; i < m_iConstComposeMaxCount; i++)
		{
			CItemUnitData compose = m_listComposeChildScript[i].GetComposeEquipData();
			// Any empty or zero-ID slot aborts without sending; composing and the left buttons are
			// then enabled again.
			if (compose == null || compose.nItemID == 0)
			{
				m_bCompose = false;
				EventDispatcher.GameWorld.DispatchEvent("EquipChangeCanClickLeftButtonStatus", true);
				CheckShowComposeBtn();
				return;
			}
			listCompose.Add(compose.nItemID);
		}

		// Sends the five item IDs in slot order, with the book type stored by ChangeChooseBook as
		// the second argument.
		CData.item.ComposeItem(0, m_nSelectItemTypeID, listCompose);
		// The flag is cleared at once, but the left buttons stay disabled until
		// itemTypeComposeSucc or itemTypeComposeFail arrives.
		m_bCompose = false;
	}

	//"EquipChangeRightComposeContainer", long lDataID, bool bLeftType
	private object OnChangeComposeContainer(params object[] objs)
	{
		// Parameter 0 is the item's data ID and parameter 1 chooses add (true) or remove (false);
		// an ID that CData.item does not know is ignored.
		long lDataID = EventDispatcher.GetParamValue<long>(0,objs);
		bool bLeftType = EventDispatcher.GetParamValue<bool>(1, objs);
		CItemUnitData dataEquip = CData.item.GetItemByID(lDataID);
		if (dataEquip == null)
			return null;

		// Removal clears the slot whose item ID matches, resets the footer to the static tip and
		// returns; if no slot matches, only the checks at the end run.
		if (bLeftType == false)
		{
			for (int i = 0; i < m_iConstComposeMaxCount; i++)
			{
				CItemUnitData compose = m_listComposeChildScript[i].GetComposeEquipData();
				if (compose != null)
				{
					if (compose.nItemID == dataEquip.nItemID)
					{
						m_listComposeChildScript[i].InitComposeChild();
						m_goComposeStaticTip.SetActive(true);
						m_goComposePrice.SetActive(false);
						m_goComposeSucc.SetActive(false);
						m_goPutAllBtn.SetActive(true);
						m_goPutBookBtn.SetActive(false);
						m_goComposeBtn.SetActive(false);

						CheckShowBook();
						CheckShowComposeBtn();
						return null;
					}
				}
			}
		}
		else
		{
			//检查能否继续放装备
			int eCheckStatus = CheckCanAddCompose(dataEquip);
			// Status 0 puts the item in the first empty slot; if all five are already filled, the
			// item is not placed, but the full-panel refresh below still runs.
			if (eCheckStatus == 0)
			{
				//这个装备符合条件，可以放
				for (int i = 0; i < m_iConstComposeMaxCount; i++)
				{
					CItemUnitData compose = m_listComposeChildScript[i].GetComposeEquipData();
					if (compose == null)
					{
						m_listComposeChildScript[i].SetComposeChildData(dataEquip);
						break;
					}
				}
			}
			else if (eCheckStatus == 1)
			{
				//品质不一致
				CUIPanelContral.ShowTipByKey("quality_not_same");
				return null;
			}
			else if (eCheckStatus == 2)
			{
				//品质已经是最顶级
				CUIPanelContral.ShowTipByKey("quality_max");
				return null;
			}

			//检查左侧的装备是否全部选满
			if (CheckAddFull() == true)
			{
				// With every slot filled, the footer switches from the static tip to price,
				// success rate and material, all keyed by the first filled slot's quality.
				m_goComposeStaticTip.SetActive(false);
				m_goComposePrice.SetActive(true);
				m_goComposeSucc.SetActive(true);
				//显示合成价格
				int iquality = GetComposeQuality();
				m_labelComposePrice.text = CConfig.Config.GetItemCompCostByQuality(iquality).ToString();
				//显示成功率
				ShowEquipComposeSuccRate(CConfig.Config.GetItemCompRateByQuality(iquality));

				//显示需要的材料
				if (CConfig.Config.dictEquipComposeInfo.ContainsKey(iquality))
				{
					// A material type ID of 0 hides the requirement line.
					if (CConfig.Config.dictEquipComposeInfo[GetComposeQuality()].nItemTypeID != 0)
					{
						m_goAskItem.SetActive(true);
						int iAmount = CData.item.GetAmountByTypeID(CConfig.Config.dictEquipComposeInfo[iquality].nItemTypeID);
						// The owned count is drawn red until it reaches nItemNum and light grey
						// after that; for example, 1 of 2 shows red and 2 of 2 shows grey.
						string strColor = "[ff3131]";
						if (iAmount >= CConfig.Config.dictEquipComposeInfo[iquality].nItemNum)
							strColor = "[e7e7e7]";

						m_labelAskItem.text = CConfig.CString.FormatStr("equip_compose_ask_item",
							CConfig.ItemType.GetItemQulityName(CConfig.Config.dictEquipComposeInfo[iquality].nItemTypeID, true),
							strColor,
							iAmount,
							CConfig.Config.dictEquipComposeInfo[iquality].nItemNum);
					}
					else
					{
						m_goAskItem.SetActive(false);
					}
				}
				else
				{
					m_goAskItem.SetActive(false);
					m_labelAskItem.text = string.Empty;
				}

				// CheckShowComposeBtn at the end may replace this with the compose button if a
				// book icon is already visible.
				m_goPutAllBtn.SetActive(false);
				m_goPutBookBtn.SetActive(true);
				m_goComposeBtn.SetActive(false);
			}
			else
			{
				// While any slot is empty, the chosen book type is cleared.
				m_nSelectItemTypeID = 0;
			}
		}

		// Both branches end here so the book area and buttons match the new slot contents.
		CheckShowBook();
		CheckShowComposeBtn();
		return null;
	}

	//检查现在左侧的装备能否继续合成
	private int CheckCanAddCompose(CItemUnitData dataEquip)
	{
		// Returns 0 when the item may be added, 1 when a quality config is missing or the
		// qualities do not match, and 2 when its quality type is 5, which is reported as
		// quality_max.
		CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(dataEquip.nItemTypeID);
		if(itemTypeConfig == null)
			return 1;
		int iQuality = CConfig.Config.GetItemQualityType(itemTypeConfig.quality);
		if (iQuality == 5)
			return 2;
		// Only the first filled slot is compared: its raw quality must be among those
		// GetItemQualityListBySelect returns for the new item's quality type. If every slot is
		// empty, any item that reaches this point is accepted.
		for (int i = 0; i < m_iConstComposeMaxCount; i++)
		{
			CItemUnitData compose = m_listComposeChildScript[i].GetComposeEquipData();
			if (compose != null)
			{
				CItemTypeUnitConfig itemTypeConfig2 = CConfig.ItemType.GetItemTypeByID(compose.nItemTypeID);
				if (itemTypeConfig2 == null)
					return 1;

				List<int> listQulity = new List<int>();
				listQulity.Add(iQuality);
				Dictionary<int, bool> dictQulity = CConfig.Config.GetItemQualityListBySelect(listQulity);
				if (dictQulity.ContainsKey(itemTypeConfig2.quality) == true)
					return 0;
				else return 1;
			}
		}
		return 0;
	}

	//检查合成是否齐全
	private bool CheckAddFull()
	{
		// True only when all five slots hold data; this decides between the filling state and the
		// ready state throughout.
		for (int i = 0; i < m_iConstComposeMaxCount; i++)
		{
			CItemUnitData compose = m_listComposeChildScript[i].GetComposeEquipData();
			if (compose == null)
				return false;
		}
		return true;
	}

	//获取左侧面板当前品质
	private int GetComposeQuality()
	{
		// Gives the quality type of the first filled slot whose type config resolves, or -1 when
		// none does, in which case OnClickUseBook does nothing.
		for (int i = 0; i < m_iConstComposeMaxCount; i++)
		{
			CItemUnitData compose = m_listComposeChildScript[i].GetComposeEquipData();
			if (compose != null)
			{
				CItemTypeUnitConfig itemTypeConfig = CConfig.ItemType.GetItemTypeByID(compose.nItemTypeID);
				if (itemTypeConfig != null)
				{
					return CConfig.Config.GetItemQualityType(itemTypeConfig.quality);
				}
			}
		}
		return -1;
	}

	//物品合成成功
	private object ComposeEquipSucc(params object[] objs)
	{
		// Success and failure reset the panel the same way and re-enable the left buttons disabled
		// in OnClickComposeBtn.
		ComposeInitStatus();
		EventDispatcher.GameWorld.DispatchEvent("EquipChangeCanClickLeftButtonStatus", true);
		return null;
	}

	//物品合成失败
	private object ComposeEquipFail(params object[] objs)
	{
		ComposeInitStatus();
		EventDispatcher.GameWorld.DispatchEvent("EquipChangeCanClickLeftButtonStatus", true);
		return null;
	}

	//物品合成界面初始化
	private void ComposeInitStatus()
	{
		// Also reactivates the panel, which HideComposeContainer deactivates; all slots are
		// cleared and the book area hidden.
		gameObject.SetActive(true);
		m_goPutAllBtn.SetActive(true);
		m_goPutBookBtn.SetActive(false);
		m_goComposeBtn.SetActive(false);
		for (int i = 0; i < m_iConstComposeMaxCount; i++)
			m_listComposeChildScript[i].InitComposeChild();
		m_goComposeStaticTip.SetActive(true);
		m_goComposePrice.SetActive(false);
		m_goComposeSucc.SetActive(false);
		//book
		m_goUseBG.SetActive(false);
		((ItemIconObject)m_itemBook).gameObject.SetActive(false);
	}

	//检查是否显示使用道具，
	private object CheckShowBook(params object[] objs)
	{
		// If the slots are not full, the panel returns to the filling state and the chosen book
		// type is cleared. If they are full, the UseBG placeholder shows only while no book icon
		// is visible.
		if (CheckAddFull() == false)
		{
			m_goUseBG.SetActive(false);
			((ItemIconObject)m_itemBook).gameObject.SetActive(false);
			m_goComposeStaticTip.SetActive(true);
			m_goComposePrice.SetActive(false);
			m_goComposeSucc.SetActive(false);
			m_goPutAllBtn.SetActive(true);
			m_goPutBookBtn.SetActive(false);
			m_goComposeBtn.SetActive(false);
			m_nSelectItemTypeID = 0;
		}
		else if (((ItemIconObject)m_itemBook).gameObject.activeSelf == true)
		{
			m_goUseBG.SetActive(false);
		}
		else
		{
			m_goUseBG.SetActive(true);
		}
		return null;
	}

	//点击使用图书
	private void OnClickUseBook(GameObject go)
	{
		int composeQuality = GetComposeQuality();
		// Quality type 5 or above shows quality_max; 0 to 4 open the chooser with the list from
		// GetComposeRandomBook and the current selection; -1 (no usable slot) does nothing.
		if (composeQuality >= m_iConstComposeMaxCount)
		{
			CUIPanelContral.ShowTipByKey("quality_max");
			return;
		}

		if (composeQuality >= 0
			&& composeQuality <= 4)
		{
			List<int> pageOrder = CConfig.ItemType.GetComposeRandomBook(composeQuality, m_nSelectItemTypeID);
			EventDispatcher.GameWorld.DispatchEvent("EquipShowEquipBookChoose", pageOrder, m_nSelectItemTypeID);
		}
	}

	//改变当前选择的图书
	private object ChangeChooseBook(params object[] objs)
	{
		int itemTypeID = EventDispatcher.GetParamValue<int>(0, objs);
		// A type ID of 0 changes nothing. A non-zero ID is stored even when its config is missing,
		// but the book icon appears only for page types from epageBuffBook to epageIceBook.
		if (itemTypeID != 0)
		{
			m_nSelectItemTypeID = itemTypeID;
			CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(itemTypeID);
			if (itemType != null)
			{
				if (itemType.nPageType >= (int)ePageType.epageBuffBook && itemType.nPageType <= (int)ePageType.epageIceBook)
				{
					m_goUseBG.SetActive(false);
					((ItemIconObject)m_itemBook).gameObject.SetActive(true);
					m_itemBook.SetData(itemTypeID, 0, 0);
				}
				m_nSelectItemTypeID = itemTypeID;
				// Once the icon is visible and the slots are full, this swaps put-book for
				// compose.
				CheckShowComposeBtn();
			}
		}
		return null;
	}

	private void CheckShowComposeBtn()
	{
		// Button state: slots not full shows put-all; full with the book icon shows compose; full
		// without it shows put-book.
		if (CheckAddFull() == true)
		{
			if (((ItemIconObject)m_itemBook).gameObject.activeSelf == true)
			{
				//显示合成
				m_goPutAllBtn.SetActive(false);
				m_goPutBookBtn.SetActive(false);
				m_goComposeBtn.SetActive(true);
			}
			else
			{
				//显示放入图书
				m_goPutAllBtn.SetActive(false);
				m_goPutBookBtn.SetActive(true);
				m_goComposeBtn.SetActive(false);
			}
		}
		else
		{
			//显示一键放入
			m_goPutAllBtn.SetActive(true);
			m_goPutBookBtn.SetActive(false);
			m_goComposeBtn.SetActive(false);
		}
	}

	private void ShowEquipComposeSuccRate(int nSuccRate)
	{
		// Style 0 shows the rate as a number divided by 10 with integer division, so 755 becomes
		// 75%. Other styles show one of three fixed labels, and any style other than Large or
		// Medium falls back to the small one.
		if (CConfig.Config.GetEquipComposeShowStyle() == 0)
		{
			m_labelComposeSuccRate.gameObject.SetActive(true);
			m_goComposeRateSmall.SetActive(false);
			m_goComposeRateMiddle.SetActive(false);
			m_goComposeRateLarge.SetActive(false);
			m_labelComposeSuccRate.text = "[a2ff00]" + (nSuccRate / 10).ToString() + "%[-]";
		}
		else
		{
			int style = CConfig.Config.GetShowEquipComposeCharacterStyle(nSuccRate);
			if (style == (int)eEquipComposeShowCharacterStyle.Large)
			{
				m_goComposeRateSmall.SetActive(false);
				m_goComposeRateMiddle.SetActive(false);
				m_goComposeRateLarge.SetActive(true);
				m_labelComposeSuccRate.gameObject.SetActive(false);
			}
			else if (style == (int)eEquipComposeShowCharacterStyle.Medium)
			{
				m_goComposeRateSmall.SetActive(false);
				m_goComposeRateMiddle.SetActive(true);
				m_goComposeRateLarge.SetActive(false);
				m_labelComposeSuccRate.gameObject.SetActive(false);
			}
			else
			{
				m_goComposeRateSmall.SetActive(true);
				m_goComposeRateMiddle.SetActive(false);
				m_goComposeRateLarge.SetActive(false);
				m_labelComposeSuccRate.gameObject.SetActive(false);
			}
		}
	}

	//点击物品合成
	private void OnClickComposeItem(GameObject go)
	{
		// Opens the tip panel for the material type required by the current quality; if that
		// quality has no compose entry, nothing happens.
		if (CConfig.Config.dictEquipComposeInfo.ContainsKey(GetComposeQuality()))
		{
			CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0,
				CConfig.Config.dictEquipComposeInfo[GetComposeQuality()].nItemTypeID,
				0,
				-1,
				0,
				0,
				0,
				1),
				true,
				true,
				true);
		}
	}
}
