/*
 * Shows one treasure in the wash-inheritance view: its icon, wash level cap, wash count and five
 * wash attribute rows. SetData stores the shown item ID, an optional base item ID and a flag, then
 * UpdateDisplay redraws everything from the item data and the ItemReal config. A base item with a
 * positive refine count adds "(+n)" gains to the level and count. With the flag set, the attribute
 * rows show the base item's attributes under the combined config. When the shown item cannot be
 * found, ClearDisplay resets the stored values and shows the empty state.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreasureInheritInfoObject : MonoBehaviour
{
    // UI相关
    private TreasureItemListCell m_itemCell;
    private GameObject m_goNothing;
    private UILabel m_labelWashLevLimit;//洗练等级上限
    private UILabel m_labelWashTimes;//洗练次数
    private ExButton m_btnMore;
    private GameObject m_goNoAttrib;//洗练属性为空
    private List<TreasureWashAttribCell> m_washList = new List<TreasureWashAttribCell>();//洗练属性列表
    /// <summary>
    /// CreateUI sets this itself, so Awake and UpdateDisplay can both call it lazily and the child
    /// lookups run once.
    /// </summary>
    private bool m_bCreateUI = false;

    // 数据相关
    private long m_nNowItemID = 0;//数据
    /// <summary>
    /// Its refine count is added to the current item's to look up the post-inheritance config, and
    /// its attributes replace the current ones when m_bIsFull is set.
    /// </summary>
    private long m_nBaseItemID = 0;//洗练继承，用来对比数据
    private bool m_bIsFull = false;//洗练上限部分变更为目标后的显示

    /// <summary>
    /// UpdateDisplay repeats this check because SetData may run before Awake has been called on
    /// this object.
    /// </summary>
    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }
    // 如果数据为0，则对应设为不显示状态
    public void SetData(long nNowItemID, long nBaseItemID = 0, bool isFull = false)
    {
        // All three values are overwritten before redrawing, so passing only an item ID resets the
        // base ID to 0 and the flag to false.
        m_nNowItemID = nNowItemID;
        m_nBaseItemID = nBaseItemID;
        m_bIsFull = isFull;
        UpdateDisplay();
    }

    public long GetData()
    {
        return m_nNowItemID;
    }

    /// <summary>
    /// Resets the stored IDs and flag, hides the item cell and More button, shows both empty
    /// markers, writes 0 as the value in both title labels and blanks every attribute row.
    /// </summary>
    public void ClearDisplay()
    {
        m_nNowItemID = 0;
        m_nBaseItemID = 0;
        m_bIsFull = false;
        Utils.SetActiveSafety(m_itemCell, false);
        Utils.SetActiveSafety(m_goNothing, true);
        Utils.SetActiveSafety(m_goNoAttrib, true);
        Utils.SetActiveSafety(m_btnMore, false);
        // 设置等级显示
        string strColorHead = Utils.FormatString("[ffd97d]", 0, "[-]");
        m_labelWashLevLimit.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("item_wash_level_title", strColorHead));
        // 设置次数显示
        m_labelWashTimes.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("item_wash_times_title", strColorHead));
        // 设置词条显示
        for (int i = 0; i < m_washList.Count; i++)
        {
            m_washList[i].SetNullData();
        }
        
    }

    /// <summary>
    /// Activates the item cell, More button and every attribute row, then looks up the ItemReal
    /// config by quality, specific type, refine count and the player's gold heart ID. Labels and
    /// rows are rewritten only when that config exists.
    /// </summary>
    public void UpdateDisplay()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        var itemData = CData.item.GetItemByID(m_nNowItemID);
        if (itemData != null)
        {
            Utils.SetActiveSafety(m_itemCell, true);
            Utils.SetActiveSafety(m_goNothing, false);
            Utils.SetActiveSafety(m_goNoAttrib, false);
            Utils.SetActiveSafety(m_btnMore, true);
            for (int i = 0; i < m_washList.Count; i++)
            {
                Utils.SetActiveSafety(m_washList[i], true);
            }
            
            m_itemCell.SetData(itemData);

            CItemRealUnitConfig cfg_now = CConfig.ItemReal.GetConfigByInfo(itemData.nQuality, itemData.SpecificType, itemData.nRefineCnt, CData.playerInfo.GetGoldHeartID());
            CItemRealUnitConfig cfg_nextNow = null;//当前材料影响下的物品洗练配置（主要用于次数）
            CItemUnitData baseItemData = CData.item.GetItemByID(m_nBaseItemID);
            // Only a base item with at least one refine changes the lookup; e.g. 3 refines now
            // plus 2 on the base looks up the config for 5 refines.
            if (baseItemData != null && baseItemData.nRefineCnt > 0)
            {
                cfg_nextNow = CConfig.ItemReal.GetConfigByInfo(itemData.nQuality, itemData.SpecificType, itemData.nRefineCnt + baseItemData.nRefineCnt, CData.playerInfo.GetGoldHeartID());
            }
            if (cfg_now != null)
            {
                // 设置等级显示
                string strColorHead = Utils.FormatString("[ffd97d]", CConfig.CString.FormatStr("comm_level_en", cfg_now.nWashLevel));
                string strColorNext = string.Empty;
                // The level gain appears only when the combined config has a higher wash level;
                // e.g. level 3 now and 4 after inheritance gives " (+1)".
                if (cfg_nextNow != null && cfg_nextNow.nWashLevel > cfg_now.nWashLevel)
                {
                    strColorNext = Utils.FormatString("[a2ff00]", " (+", cfg_nextNow.nWashLevel- cfg_now.nWashLevel, ")");
                }
                m_labelWashLevLimit.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("item_wash_level_title", strColorHead), strColorNext);

                // 设置次数显示
                string strdColorHead = Utils.FormatString("[ffd97d]", itemData.nRefineCnt);
                string strdColorNext = string.Empty;
                // The count gain appears whenever the base has refines, even when the wash level
                // would not change.
                if(baseItemData != null && baseItemData.nRefineCnt>0)
                {
                    strdColorNext = Utils.FormatString("[a2ff00]", " (+", baseItemData.nRefineCnt, ")");
                }
                m_labelWashTimes.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("item_wash_times_title", strdColorHead), strdColorNext);

                // cfg_nextNow is non-null only when baseItemData was found with refines, so
                // baseItemData is set inside this branch.
                if (m_bIsFull && cfg_nextNow != null)
                {
                    for (int i = 0; i < m_washList.Count; i++)
                    {
                        ShowWashAttrib(m_washList[i], cfg_nextNow, baseItemData.GetRefineAttribType(i), baseItemData.GetRefineAttribValue(i), true);
                    }
                }
                else
                {
                    // Row i shows the current item's attribute slot i, judged against the current
                    // config.
                    for (int i = 0; i < m_washList.Count; i++)
                    {
                        ShowWashAttrib(m_washList[i], cfg_now, itemData.GetRefineAttribType(i), itemData.GetRefineAttribValue(i), true);
                    }
                }
            }
        }
        else
        {
            ClearDisplay();
        }
    }

    /// <summary>
    /// A row counts as filled only when both type and value are positive; otherwise it shows grey
    /// no-attribute text if bShowNothing is true, as at every call here, or is hidden. Range and
    /// colour come from the ItemRealLib entry for the config's library index and the attribute
    /// type; without a config or entry the name keeps its plain text and the range stays empty.
    /// </summary>
    void ShowWashAttrib(TreasureWashAttribCell tCell, CItemRealUnitConfig cfg,int nAttribType, int nAttribValue, bool bShowNothing = false)
    {
        if (tCell != null)
        {
            if (nAttribType>0 && nAttribValue > 0)
            {
                string strAttribName = CConfig.AttribEnum.GetAttribString(nAttribType, nAttribValue, string.Empty, ": +");
                string strAttribRange = string.Empty;
                if (cfg != null)
                {
                    CItemRealLibUnitConfig realLibConfig = CConfig.ItemRealLib.GetConfigByInfo(cfg.nLibIndex, nAttribType);
                    if (realLibConfig != null)
                    {
                        strAttribRange = Utils.FormatString("(", realLibConfig.nClientMin, " - ", realLibConfig.nClientMax, ")");
                        // 如果是满属性显示满属性
                        if (nAttribValue >= realLibConfig.nClientMax)
                        {
                            // The max tag is appended before colouring, so the quality colour step
                            // below receives the name together with the tag.
                            strAttribName = strAttribName + Utils.FormatString("[ffd97d]", CConfig.CString.GetStr("item_wash_attrib_max"), "[-]");
                        }
                        // 染色根据判定条件来
                        // 染成对应的资质颜色
                        if (nAttribValue >= realLibConfig.nValMin_1 && nAttribValue <= realLibConfig.nValMax_1)
                        {
                            // Bands are tested in order with inclusive bounds, so the first match
                            // wins; e.g. with band 2 at 20-40 and band 3 at 40-60, a value of 40
                            // gets colour 2.
                            strAttribName = CStringUtils.GetStringByQuality(strAttribName, 1);
                            strAttribRange = CStringUtils.GetStringByQuality(strAttribRange, 1);
                        }
                        else if (nAttribValue >= realLibConfig.nValMin_2 && nAttribValue <= realLibConfig.nValMax_2)
                        {
                            strAttribName = CStringUtils.GetStringByQuality(strAttribName, 2);
                            strAttribRange = CStringUtils.GetStringByQuality(strAttribRange, 2);
                        }
                        else if (nAttribValue >= realLibConfig.nValMin_3 && nAttribValue <= realLibConfig.nValMax_3)
                        {
                            strAttribName = CStringUtils.GetStringByQuality(strAttribName, 3);
                            strAttribRange = CStringUtils.GetStringByQuality(strAttribRange, 3);
                        }
                        else if (nAttribValue >= realLibConfig.nValMin_4 && nAttribValue <= realLibConfig.nValMax_4)
                        {
                            strAttribName = CStringUtils.GetStringByQuality(strAttribName, 4);
                            strAttribRange = CStringUtils.GetStringByQuality(strAttribRange, 4);
                        }
                        else if (nAttribValue >= realLibConfig.nValMin_5 && nAttribValue <= realLibConfig.nValMax_5)
                        {
                            strAttribName = CStringUtils.GetStringByQuality(strAttribName, 5);
                            strAttribRange = CStringUtils.GetStringByQuality(strAttribRange, 5);
                        }
                        else if (nAttribValue >= realLibConfig.nValMin_6 && nAttribValue <= realLibConfig.nValMax_6)
                        {
                            strAttribName = CStringUtils.GetStringByQuality(strAttribName, 5);
                            strAttribRange = CStringUtils.GetStringByQuality(strAttribRange, 5);
                        }
                        else
                        {
                            // A value outside every band falls back to colour 1.
                            strAttribName = CStringUtils.GetStringByQuality(strAttribName, 1);
                            strAttribRange = CStringUtils.GetStringByQuality(strAttribRange, 1);
                        }

                    }
                }
                // Reactivated here because an earlier call may have hidden this cell.
                tCell.gameObject.SetActive(true);
                tCell.SetData(strAttribName, strAttribRange);
            }
            else
            {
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
    /// <summary>
    /// Marks the UI as built first, then binds children by name; the item cell and More button
    /// start hidden and both labels blank.
    /// </summary>
    void CreateUI()
    {
        m_bCreateUI = true;
        // 获得配置和属性面板
        if (Utils.AttachComponentByPath<TreasureItemListCell>(ref m_itemCell, transform, "ZYItemCell"))
        {
            Utils.SetActiveSafety(m_itemCell, false);
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelWashLevLimit, transform, "txtLevLimit"))
        {
            m_labelWashLevLimit.text = string.Empty;
        }
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelWashTimes, transform, "txtTimes"))
        {
            m_labelWashTimes.text = string.Empty;
        }
        Utils.AttachGameObjectByPath(ref m_goNothing, transform, "ZYNothing");

        if (Utils.AttachComponentByPath<ExButton>(ref m_btnMore, transform, "BtnMore"))
        {
            Utils.SetActiveSafety(m_btnMore, false);
            Utils.UIOnClick(m_btnMore.gameObject, OnBtnMoreClickEvent);
        }

        // Collects the five rows WashAttrib_1 to WashAttrib_5, whose list index i is used as the
        // item's attribute slot i. The count check stops the list from growing if this runs again.
        if (m_washList.Count == 0)
        {
            for (int i = 1; i <= 5; i++)
            {
                string strPath = "WashAttrib/WashAttrib_" + i;
                TreasureWashAttribCell cell = transform.FindChild(strPath).GetComponent<TreasureWashAttribCell>();
                m_washList.Add(cell);
            }
        }
    }

    /// <summary>
    /// Raises strTreasureInheritShowLevTipPage with the current item ID, but only while that ID
    /// still resolves to an item.
    /// </summary>
    void OnBtnMoreClickEvent(GameObject go)
    {
        var itemData = CData.item.GetItemByID(m_nNowItemID);
        if (itemData != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("strTreasureInheritShowLevTipPage", m_nNowItemID);
        }
    }
}
