/*
 * Shows the star-upgrade tab for the currently selected treasure item and sends its upgrade
 * request. UpdateDisplay looks the item up by CGlobalData.nowSelectTreasureItemID, finds its
 * current upgrade config by item type and star, and follows that config's nNextID. If a next star
 * exists, the tab shows next-star attributes, up to three material cells and the upgrade button;
 * if not, the max-star tip replaces them. CreateUI lazily caches child nodes by path and runs from
 * Awake and again before each display, so repeated calls are harmless. The click handler repeats
 * the same lookups rather than relying on what is on screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 法宝界面-升星 控制类
/// </summary>
public class TreasureItemInfoSubUpgradeStarPage : MonoBehaviour
{
	// 上部
	private TreasureItemInfoObject m_itemObject;
    
	// 中部
	private TreasureAttribListObject m_itemAttribInfo;

	// 升级材料
	private GameObject m_goMetailLayer;
    /// <summary>
    /// Material cells found under UpgradeInfo/UIMetailItem_1 to _3, filled once and reused, so at
    /// most three materials can be shown at a time.
    /// </summary>
    private List<UIMetailItemObject> m_lstMetails = new List<UIMetailItemObject>(); 
    /// <summary>
    /// Local position of the last material cell found; only its y and z are reused when the cells
    /// are laid out again horizontally.
    /// </summary>
    private Vector3 m_posBase = Vector3.zero;

	private ExButton m_btnUpgrade;
    private GameObject m_goMaxStarTip;
   
	void Awake()
    {
        CreateUI();
	}

	public void UpdateDisplay()
    {
        // Lets UpdateDisplay work even if it runs before Awake, since CreateUI skips every lookup
        // that is already cached.
        CreateUI();

        // When the item or its current-star config is missing, nothing is changed and the previous
        // display stays on screen.
        CItemUnitData tItemData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (tItemData != null)
        {
            m_itemObject.SetData(tItemData);

            CTreasureUpgradeUnitConfig cfg = CConfig.TreasureUpgrade.GetConfigByInfo(tItemData.nItemTypeID, tItemData.nStar);
            if (cfg != null)
            {
                CAttribUnitData tAttribUnitData = CAttribData.GetEquipAttribData(tItemData);

                CTreasureUpgradeUnitConfig cfgNext = CConfig.TreasureUpgrade.GetUnitByID(cfg.nNextID);
                if (cfgNext != null)
                {
                    // Next-star attributes keep quality, strengthen level and breakthrough level
                    // and raise only the star by one, so the panel compares a single star step.
                    CAttribUnitData tAttribUnitNextData = CAttribData.GetEquipAttribData(tItemData, tItemData.nQuality, tItemData.nStar + 1, tItemData.nStrengthLev, tItemData.nBreakThroughLev);
                    m_itemAttribInfo.SetData(tAttribUnitData, tAttribUnitNextData, false, 30);

                    m_goMetailLayer.SetActive(true);
                    // 显示升级材料
                    List<AwardInfo> lstMaterals = cfgNext.GetMaterials();
                    int nOffset = 84;
                    // Centres the cells around x = 0 with a gap of 84: one material sits at 0, two
                    // at -42 and 42, three at -84, 0 and 84.
                    int nBaseX = lstMaterals.Count == 1 ? 0 : (lstMaterals.Count == 2) ? -nOffset / 2 : -nOffset;
                    // Loops over the cells, not the materials, so unused cells are cleared and
                    // hidden and any material past the third is not shown.
                    for (int i = 0; i < m_lstMetails.Count; ++i)
                    {
                        if (i < lstMaterals.Count)
                        {
                            m_lstMetails[i].gameObject.SetActive(true);

                            m_lstMetails[i].SetData(lstMaterals[i].awardTypeID, lstMaterals[i].awardValue);
                            m_lstMetails[i].transform.localPosition = new Vector3(nBaseX + i * nOffset, m_posBase.y, m_posBase.z);
                        }
                        else
                        {
                            m_lstMetails[i].ClearDisplay();
                            m_lstMetails[i].gameObject.SetActive(false);
                        }
                    }

                    m_btnUpgrade.gameObject.SetActive(true);
                    m_goMaxStarTip.SetActive(false);
                }
                else
                {
                    // At max star the same attribute data is passed as both current and next, so
                    // no increase appears.
                    m_itemAttribInfo.SetData(tAttribUnitData, tAttribUnitData, false, 24);
                    m_goMetailLayer.SetActive(false);
                    for (int i = 0; i < m_lstMetails.Count; ++i)
                    {
                        m_lstMetails[i].ClearDisplay();
                    }

                    m_btnUpgrade.gameObject.SetActive(false);
                    m_goMaxStarTip.SetActive(true);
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

        if (m_itemAttribInfo == null)
        {
            m_itemAttribInfo = transform.FindChild("TreasureAttrib").GetComponent<TreasureAttribListObject>();
        }

        // 升级所需材料
        if (m_goMetailLayer == null)
        {
            m_goMetailLayer = transform.FindChild("UpgradeInfo").gameObject;
            m_goMetailLayer.SetActive(false);
        }
        if (m_lstMetails.Count == 0)
        {
            for (int i = 1; i <= 3; ++i)
            {
                string sPath = "UpgradeInfo/UIMetailItem_" + i;
                UIMetailItemObject tCell = transform.FindChild(sPath).GetComponent<UIMetailItemObject>();
                tCell.isShowDrop = true;
                tCell.gameObject.SetActive(false);

                m_lstMetails.Add(tCell);
                m_posBase = tCell.transform.localPosition;
            }
        }
        
        if (m_btnUpgrade == null)
        {
            m_btnUpgrade = transform.FindChild("BtnUpgrade").GetComponent<ExButton>();
            // The handler is added only when the button is first cached, so repeated CreateUI
            // calls never register it twice.
            m_btnUpgrade.onClick.Add(new EventDelegate(OnBtnUpgradeClick));
        }
         
        if (m_goMaxStarTip == null)
        {
            m_goMaxStarTip = transform.FindChild("txtMaxLevelTip").gameObject;
            m_goMaxStarTip.SetActive(false);
        }
    }
	
	/// <summary>
    /// 升星
    /// </summary>
    private void OnBtnUpgradeClick()
    {
        CItemUnitData tItemData = CData.item.GetItemByID(CGlobalData.nowSelectTreasureItemID);
        if (tItemData != null)
        {
            CTreasureUpgradeUnitConfig cfg = CConfig.TreasureUpgrade.GetConfigByInfo(tItemData.nItemTypeID, tItemData.nStar);
            if (cfg != null)
            {
                CTreasureUpgradeUnitConfig cfgNext = CConfig.TreasureUpgrade.GetUnitByID(cfg.nNextID);
                if (cfgNext != null)
                {
                    // 计算升星材料是否够
                    List<AwardInfo> lstMaterals = cfgNext.GetMaterials();
                    // The first material whose owned total is below its required amount shows a
                    // not-enough tip naming that item and returns without sending anything.
                    for (int i = 0; i < lstMaterals.Count; ++i)
                    {
                        int nTotalAmount = Utils.GetItemTotalAmount(lstMaterals[i].awardTypeID);
                        if (nTotalAmount < lstMaterals[i].awardValue)
                        {
                            CUIPanelContral.ShowTipByKey("err_item_not_enough", new 
                                object[] { CConfig.ItemType.GetItemQulityName(lstMaterals[i].awardTypeID, true) });
                            return;
                        }
                    }

                    // Reached only after every material check passes; the request is keyed by the
                    // item's nItemID.
                    CData.item.UpgradeTreasureStar(tItemData.nItemID, 0);
                }

            }
        }
    }
}
