/*
 * Controls the wash tab of the treasure screen. It shows the selected item's wash level and up to
 * five current wash attributes, prices a single wash and a five-fold wash, and sends wash, confirm
 * and cancel requests. UpdateDisplay first resets everything through ClearDisplay, then rebuilds
 * from the item's wash config, found by quality, specific type, refine count and gold heart ID.
 * When CGlobalData holds a pending single-wash result for this same item, it also fills the five
 * next-attribute cells and swaps the wash buttons for confirm and cancel, so that result must be
 * settled before washing again. ShowWashAttrib turns one type/value pair into colored text, and
 * CreateUI lazily caches the widgets and registers each button handler once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 法宝界面-洗练 控制类
/// </summary>
public class TreasureItemInfoSubWashPage : MonoBehaviour
{
	private TreasureItemInfoObject m_itemObject;
	private UIImageItemObject m_costTotal;
	private UIImageItemObject m_costOnce;
	private UIImageItemObject m_costFive;
	private UILabel m_labelWashLevel;

	// 当前和下一次洗练属性
	private GameObject m_goWashNow;
	private GameObject m_goWashNext;
	/// <summary>
	/// Five cells each, from WashAttribNow/WashAttrib_1 to _5 and WashAttribNext/WashAttrib_1 to
	/// _5; index i in these lists is the attribute slot passed to the item or wash data.
	/// </summary>
	private List<TreasureWashAttribCell> m_lstWashNow = new List<TreasureWashAttribCell>();
	private List<TreasureWashAttribCell> m_lstWashNext = new List<TreasureWashAttribCell>();
	
	private ExButton m_btnWashOnce;
	private ExButton m_btnWashFive;
	private ExButton m_btnHelp;
	private ExButton m_btnWashLevelHelp;
	private ExButton m_btnWashOK;
	private ExButton m_btnWashCancel;
	
	void Awake()
    {
        CreateUI();
    }
	
	void OnDestroy()
    {
    }
	
	public void UpdateDisplay()
    {
        CreateUI();
		// Clearing first means that if the item or config lookup fails, the tab is left blank with
		// the wash buttons hidden rather than showing another item's data.
		ClearDisplay();

		CItemUnitData tItemData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
		if (tItemData != null)
		{
			m_itemObject.SetData(tItemData);

			// 显示洗练等级
			CItemRealUnitConfig cfgReal = CConfig.ItemReal.GetConfigByInfo(tItemData.nQuality, tItemData.SpecificType, tItemData.nRefineCnt, CData.playerInfo.GetGoldHeartID());
			if (cfgReal != null)
			{
                string strLevel = Utils.FormatString("[ffd97d]", CConfig.CString.FormatStr("comm_level_en", cfgReal.nWashLevel));
                m_labelWashLevel.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("item_wash_level_title", strLevel));
				
				for (int i = 0; i < m_lstWashNow.Count; ++i)
				{
					// Current slots pass true, so an empty slot still shows a gray no-attribute
					// line.
					ShowWashAttrib(m_lstWashNow[i], cfgReal, tItemData.GetRefineAttribType(i), tItemData.GetRefineAttribValue(i), true);
				}
                
				// 显示洗练按钮
				int nWashMaterialTotel = Utils.GetItemTotalAmount(cfgReal.nMaterialTypeID);
				// Per-wash e-money price that replaces the material; the once label uses it as is
				// and the five-wash label multiplies it by five.
				int nCostEMoney = Utils.GetEMoneyCost(cfgReal.nMaterialTypeID, cfgReal.nMaterialAmount);
				m_costTotal.gameObject.SetActive(true);
				m_costTotal.SetItemType(cfgReal.nMaterialTypeID, nWashMaterialTotel);
			
				m_btnWashOnce.gameObject.SetActive(true);
				// Each cost label shows material when enough is owned, otherwise item type 2 with
				// the e-money price; the click handlers choose their path with the same test. For
				// example, with 2 needed per wash and 7 owned, the once button shows 2 material,
				// but the five-wash button shows the e-money price times 5 because 10 exceeds 7.
				if (nWashMaterialTotel >= cfgReal.nMaterialAmount)
				{
					m_costOnce.SetItemType(cfgReal.nMaterialTypeID, cfgReal.nMaterialAmount);
				}
				else
				{
					m_costOnce.SetItemType(2, nCostEMoney);
				}
				
				m_btnWashFive.gameObject.SetActive(true);
				if (nWashMaterialTotel >= cfgReal.nMaterialAmount * 5)
				{
					m_costFive.SetItemType(cfgReal.nMaterialTypeID, cfgReal.nMaterialAmount * 5);
				}
				else
				{
					m_costFive.SetItemType(2, nCostEMoney * 5);
				}
				m_btnWashOnce.gameObject.SetActive(true);
				m_btnWashFive.gameObject.SetActive(true);
				
				m_btnWashOK.gameObject.SetActive(false);
				m_btnWashCancel.gameObject.SetActive(false);
				
				// 显示下一次洗练属性
				if (CGlobalData.saveTreasureWashData.IsSingleWash() &&
					CGlobalData.saveTreasureWashData.nItemID == CGlobalData.nowSelectTreasureItemID)
				{
					// Reached only for a single-wash result saved for this same item, whose first
					// entry holds the new slots; its config is looked up with the pending refine
					// count, so ranges and colors match the washed state.
					CTreasureWashUnitData tWashData = CGlobalData.saveTreasureWashData.subDataList[0];
					CItemRealUnitConfig cfgRealNext = CConfig.ItemReal.GetConfigByInfo(tItemData.nQuality, tItemData.SpecificType, tWashData.nRefineCnt, CData.playerInfo.GetGoldHeartID());
					for (int i = 0; i < m_lstWashNext.Count; ++i)
					{
						// Next slots pass false, so empty ones are hidden rather than labelled.
						ShowWashAttrib(m_lstWashNext[i], cfgRealNext, tWashData.GetType(i), tWashData.GetValue(i), false);
					}
					
					// While a result is pending, confirm and cancel replace both wash buttons.
					m_btnWashOnce.gameObject.SetActive(false);
					m_btnWashFive.gameObject.SetActive(false);
					
					m_btnWashOK.gameObject.SetActive(true);
					m_btnWashCancel.gameObject.SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the cached widgets without calling CreateUI, so it relies on Awake or UpdateDisplay
	/// having cached them first.
	/// </summary>
	public void ClearDisplay()
    {
		for (int i = 0; i < m_lstWashNow.Count; ++i)
		{
			m_lstWashNow[i].SetNullData();
		}
		for (int i = 0; i < m_lstWashNext.Count; ++i)
		{
			m_lstWashNext[i].SetNullData();
		}
		
		m_btnWashOnce.gameObject.SetActive(false);
		m_btnWashFive.gameObject.SetActive(false);
		
		// Buttons and the total counter stay hidden until UpdateDisplay finds a config and shows
		// them again.
		m_costTotal.gameObject.SetActive(false);
	}
	
	// 显示洗练属性
	private void ShowWashAttrib(TreasureWashAttribCell tCell, CItemRealUnitConfig cfg, int nAttribType, int nAttribValue, bool bShowNothing=false)
    {
		if (tCell != null)
		{
			// Both type and value must be positive for a slot to count as holding an attribute;
			// zero or less in either is treated as empty.
			if (nAttribType > 0 && nAttribValue > 0)
			{
                string strValue = CConfig.AttribEnum.GetAttribString(nAttribType, nAttribValue);
                string strSuffix = string.Empty;
			    
				// 显示属性范围
				if (cfg != null)
				{
					// Without a wash config or a library entry for this type, the value is shown
					// uncolored with no range suffix.
					CItemRealLibUnitConfig cfgRealLib = CConfig.ItemRealLib.GetConfigByInfo(cfg.nLibIndex, nAttribType);
					if (cfgRealLib != null)
					{
						// The suffix shows the displayed range; for example, a library min of 10
						// and max of 50 gives "(10 - 50)".
						strSuffix = Utils.FormatString("(", cfgRealLib.nClientMin, " - ", cfgRealLib.nClientMax, ")");
						
						// A value at or above the displayed maximum gets the max marker appended
						// before the quality color is applied to the whole string.
						if (nAttribValue >= cfgRealLib.nClientMax)
                        {
                            strValue += Utils.FormatString("[ffd97d]", CConfig.CString.GetStr("item_wash_attrib_max"), "[-]");
						}
						
						// 属性颜色根据品质分
						if (nAttribValue >= cfgRealLib.nValMin_1 && nAttribValue <= cfgRealLib.nValMax_1)
						{
							strValue = CStringUtils.GetStringByQuality(strValue, 1);
							strSuffix = CStringUtils.GetStringByQuality(strSuffix, 1);
						}
						else if (nAttribValue >= cfgRealLib.nValMin_2 && nAttribValue <= cfgRealLib.nValMax_2)
						{
							strValue = CStringUtils.GetStringByQuality(strValue, 2);
							strSuffix = CStringUtils.GetStringByQuality(strSuffix, 2);
						}
						else if (nAttribValue >= cfgRealLib.nValMin_3 && nAttribValue <= cfgRealLib.nValMax_3)
						{
							strValue = CStringUtils.GetStringByQuality(strValue, 3);
							strSuffix = CStringUtils.GetStringByQuality(strSuffix, 3);
						}
						else if (nAttribValue >= cfgRealLib.nValMin_4 && nAttribValue <= cfgRealLib.nValMax_4)
						{
							strValue = CStringUtils.GetStringByQuality(strValue, 4);
							strSuffix = CStringUtils.GetStringByQuality(strSuffix, 4);
						}
						else if (nAttribValue >= cfgRealLib.nValMin_5 && nAttribValue <= cfgRealLib.nValMax_5)
						{
							strValue = CStringUtils.GetStringByQuality(strValue, 5);
							strSuffix = CStringUtils.GetStringByQuality(strSuffix, 5);
						}
						// 传说
						else if (nAttribValue >= cfgRealLib.nValMin_6 && nAttribValue <= cfgRealLib.nValMax_6)
						{
							// The sixth range reuses quality color 5.
							strValue = CStringUtils.GetStringByQuality(strValue, 5);
							strSuffix = CStringUtils.GetStringByQuality(strSuffix, 5);
						}
						else
						{
							// A value that lies in none of the six ranges falls back to quality
							// color 1.
							strValue = CStringUtils.GetStringByQuality(strValue, 1);
							strSuffix = CStringUtils.GetStringByQuality(strSuffix, 1);
						}
					}
				}
				tCell.gameObject.SetActive(true);
				tCell.SetData(strValue, strSuffix);
			}
			else
			{
				// The caller decides whether an empty slot stays visible with a placeholder or is
				// hidden; the default hides it.
				if (bShowNothing)
				{
					tCell.gameObject.SetActive(true);
                    tCell.SetData(Utils.FormatString("[747474]", CConfig.CString.GetStr("tips_treasure_wash_no_attrib")), string.Empty);
				}
				else
				{
					tCell.gameObject.SetActive(false);
				}
			}
		}
	}
	
	private void CreateUI()
    {
		if (m_itemObject == null)
		{
			m_itemObject = transform.FindChild("ZYObjectInfo").GetComponent<TreasureItemInfoObject>();
		}
		if (m_goWashNow == null)
		{
			m_goWashNow = transform.FindChild("WashAttribNow").gameObject;
		}
		if (m_goWashNext == null)
		{
			m_goWashNext = transform.FindChild("WashAttribNext").gameObject;
		}
		// Filled only once; the count check stops repeated CreateUI calls from adding duplicate
		// cells.
		if (m_lstWashNow.Count == 0)
		{
			for (int i = 1; i <= 5; ++i)
			{
				string sPath = "WashAttribNow/WashAttrib_" + i;
				TreasureWashAttribCell tCell = transform.FindChild(sPath).GetComponent<TreasureWashAttribCell>();
				m_lstWashNow.Add(tCell);
			}
		}
		if (m_lstWashNext.Count == 0)
		{
			for (int i = 1; i <= 5; ++i)
			{
				string sPath = "WashAttribNext/WashAttrib_" + i;
				TreasureWashAttribCell tCell = transform.FindChild(sPath).GetComponent<TreasureWashAttribCell>();
				m_lstWashNext.Add(tCell);
			}
		}
		if (m_btnWashOnce == null)
		{
			m_btnWashOnce = transform.FindChild("BtnWashOnce").GetComponent<ExButton>();
			m_btnWashOnce.onClick.Add(new EventDelegate(OnBtnWashOnceClick));
            // Wash buttons start hidden and are shown only by UpdateDisplay once a config is
            // found.
            m_btnWashOnce.gameObject.SetActive(false);
		}
		if (m_btnWashFive == null)
		{
			m_btnWashFive = transform.FindChild("BtnWashFive").GetComponent<ExButton>();
			m_btnWashFive.onClick.Add(new EventDelegate(OnBtnWashFiveClick));
            m_btnWashFive.gameObject.SetActive(false);
		}
		if (m_btnHelp == null)
		{
			m_btnHelp = transform.FindChild("BtnHelp").GetComponent<ExButton>();
			m_btnHelp.onClick.Add(new EventDelegate(OnBtnHelpClick));
		}
		if (m_costOnce == null)
		{
			// The cost labels are children of their buttons, so they are hidden whenever the
			// buttons are.
			m_costOnce = transform.FindChild("BtnWashOnce/UIImageItemObject").GetComponent<UIImageItemObject>();
		}
		if (m_costFive == null)
		{
			m_costFive = transform.FindChild("BtnWashFive/UIImageItemObject").GetComponent<UIImageItemObject>();
		}
		if (m_costTotal == null)
		{
			m_costTotal = transform.FindChild("TotalMaterals").GetComponent<UIImageItemObject>();
			m_costTotal.gameObject.SetActive(false);
		}
		if (m_labelWashLevel == null)
		{
			m_labelWashLevel = transform.FindChild("txtWashLevel").GetComponent<UILabel>();
			m_labelWashLevel.text = string.Empty;
		}
		if (m_btnWashLevelHelp == null)
		{
			m_btnWashLevelHelp = transform.FindChild("txtWashLevel/BtnInfo").GetComponent<ExButton>();
			m_btnWashLevelHelp.onClick.Add(new EventDelegate(OnBtnWashLevelHelpClick));
		}
		
		if (m_btnWashOK == null)
		{
			m_btnWashOK = transform.FindChild("BtnWashOK").GetComponent<ExButton>();
			m_btnWashOK.onClick.Add(new EventDelegate(OnBtnWashOkClick));
            m_btnWashOK.gameObject.SetActive(false);
		}
		if (m_btnWashCancel == null)
		{
			m_btnWashCancel = transform.FindChild("BtnWashCancel").GetComponent<ExButton>();
			m_btnWashCancel.onClick.Add(new EventDelegate(OnBtnWashCancelClick));
            m_btnWashCancel.gameObject.SetActive(false);
		}
	}
	
    /// <summary>
    /// 洗练一次
    /// </summary>
    private void OnBtnWashOnceClick()
    {
		CItemUnitData tItemData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (tItemData != null)
        {
            CItemRealUnitConfig cfgReal = CConfig.ItemReal.GetConfigByInfo(tItemData.nQuality, tItemData.SpecificType, tItemData.nRefineCnt, CData.playerInfo.GetGoldHeartID());
            if (cfgReal != null)
            {
                int nWashMaterialTotel = Utils.GetItemTotalAmount(cfgReal.nMaterialTypeID);
                int nCostEMoney = Utils.GetEMoneyCost(cfgReal.nMaterialTypeID, cfgReal.nMaterialAmount);
				// Material is preferred. E-money is used only when material is short and nEMoney
				// covers the price; otherwise the pay tips panel opens and nothing is sent.
				if (nWashMaterialTotel >= cfgReal.nMaterialAmount)
				{
					CData.item.SendItemWashOnceByMateral(CGlobalData.nowSelectTreasureItemID);
				}
				else if (CData.playerInfo.nEMoney >= nCostEMoney)
				{
					CData.item.SendItemWashOnceByEMoney(CGlobalData.nowSelectTreasureItemID);
				}
				else
				{
					CUIPanelContral.ShowPayTipsPanel(string.Empty);
				}
            }
        }	
	}
	
	
    private void OnBtnWashFiveClick()
    {
		CItemUnitData tItemData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (tItemData != null)
        {
			CItemRealUnitConfig cfgReal = CConfig.ItemReal.GetConfigByInfo(tItemData.nQuality, tItemData.SpecificType, tItemData.nRefineCnt, CData.playerInfo.GetGoldHeartID());
            if (cfgReal != null)
            {
                int nWashMaterialTotel = Utils.GetItemTotalAmount(cfgReal.nMaterialTypeID);
                int nCostEMoney = Utils.GetEMoneyCost(cfgReal.nMaterialTypeID, cfgReal.nMaterialAmount);
				// Five washes need five times the material; if that is short, all five are paid
				// with five times the e-money price, with no mix of material and e-money.
				if (nWashMaterialTotel >= cfgReal.nMaterialAmount * 5)
				{
					CData.item.SendItemWashFiveByMateral(CGlobalData.nowSelectTreasureItemID);
				}
				else if (CData.playerInfo.nEMoney >= nCostEMoney * 5)
				{
					CData.item.SendItemWashFiveByEMoney(CGlobalData.nowSelectTreasureItemID);
				}
				else
				{
					CUIPanelContral.ShowPayTipsPanel(string.Empty);
				}
            }
        }	
	}
	
	private void OnBtnWashOkClick()
    {
		// Confirm and cancel act on the selected item's pending result, and UpdateDisplay offers
		// them only while such a result exists.
		CData.item.OKlItemWashInfo(CGlobalData.nowSelectTreasureItemID, 1);
	}
	
	private void OnBtnWashCancelClick()
    {
		CData.item.CancelItemWashInfo(CGlobalData.nowSelectTreasureItemID);
	}

	private void OnBtnHelpClick()
    {
		CUIPanelContral.ShowHelpPanel(2011);
	}
	
	private void OnBtnWashLevelHelpClick()
    {
		// Raises the named event on the game-world dispatcher instead of calling a panel directly,
		// leaving the response to whichever listener handles it.
		EventDispatcher.GameWorld.DispatchEvent("strShowTreasureWashLevelTip"); 
	}
	
	private object OnGetWashReponseEvent(params object[] objs)
    {
		Network.stItemRealResponse tProtocol = EventDispatcher.GetParamValue<Network.stItemRealResponse>(0, objs);
		if (tProtocol != null)
		{
		}
		return null;
	}
}
