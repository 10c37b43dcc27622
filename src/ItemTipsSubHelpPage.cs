/*
 * Fills the drop-source help page with one row for each way to obtain the shown item.
 * UpdateDisplay resolves the item's type config, fetches its drop list, reorders it with
 * SortByDropInfo and lays out pooled rows with GetCell, which stacks them downward from a hidden
 * template cell. ResetHelpPanelDisplay must run before any GetCell call because it rewinds the row
 * cursor and hides every pooled row. The close button only dispatches the visibility event, which
 * the parent panel handles by closing the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemTipsSubHelpPage : MonoBehaviour {

    private UIScrollView m_scHelpList;

    private GameObject m_goHelpCell;

    private GameObject m_goNoDropTip;

    private ExButton m_btnHelpClose;

    /// <summary>
    /// Rows created so far. They are reused by index across refreshes and only hidden, never
    /// removed.
    /// </summary>
    private List<ItemTipsHelpCell> helpCellList = new List<ItemTipsHelpCell>();
    /// <summary>
    /// nowIndex is the next pool slot to hand out; xNow and yNow are where that row will be placed.
    /// </summary>
    private int nowIndex;
    private int xNow;
    private int yNow;
    /// <summary>
    /// Vertical spacing between rows, so the third row sits 190 units below the first.
    /// </summary>
    private int nHeight = 95;

    private void Awake()
    {
        CreateUI();
    }
 
    public void UpdateDisplay()
    {
        // Repeated because the parent can call this while the object is inactive, when Unity has
        // not yet run Awake.
        CreateUI();
        ItemTipsInfo info = CGlobalData.nowShowTipsItemInfo;
        if (info != null)
        {
            CItemTypeUnitConfig typeConfig = null;
            ResetHelpPanelDisplay();
            // An owned item ID takes precedence over a bare type ID. With neither positive,
            // typeConfig stays null and the no-drop tip is shown.
            if (info.nItemID > 0)
            {
                CItemUnitData item = CData.item.GetItemByID(info.nItemID);
                if (item != null)
                {
                    typeConfig = CConfig.ItemType.GetItemTypeByID(item.nItemTypeID); 
                }
            }
            else if (info.nItemTypeID > 0)
            {
                typeConfig = CConfig.ItemType.GetItemTypeByID(info.nItemTypeID); 
            }

            if (typeConfig != null)
            {
                CItemDropUnitConfig dropConfig = CConfig.ItemDrop.GetItemDropConfig(typeConfig.nID);
                if (dropConfig != null)
                {
                    if (dropConfig.listItemDrop.Count > 0)
                    {
                        List<CItemDropSubUnitConfig> tempList = dropConfig.listItemDrop;
                        // SortByDropInfo builds a new list, so the config's own list keeps its
                        // order; entries it leaves out are simply not shown.
                        tempList = SortByDropInfo(tempList);

                        for (int i = 0; i < tempList.Count; i++)
                        {
                            ItemTipsHelpCell cell =  GetCell();
                            cell.SetData(tempList[i]);
                            cell.ShowLine(i <= tempList.Count - 1);
                        }
                    }
                    else
                    {
                        m_goNoDropTip.SetActive(true);
                    }
                }
            }
            else
            {
                m_goNoDropTip.SetActive(true);
            }
        }
        else
        {
            m_goNoDropTip.SetActive(true);
        }     
    }

    /// <summary>
    /// Sorts the entries into buckets and concatenates them in this order: limited duplicates,
    /// unlimited duplicates, shop, main duplicates, honour, other jumpable sources, and last the
    /// entries that cannot be jumped to yet. Only the two duplicate buckets are sorted; every other
    /// bucket keeps config order.
    /// </summary>
    private List<CItemDropSubUnitConfig> SortByDropInfo(List<CItemDropSubUnitConfig> lstDrop)
    {
        List<CItemDropSubUnitConfig> storeList = new List<CItemDropSubUnitConfig>();
        List<CItemDropSubUnitConfig> duplicateList = new List<CItemDropSubUnitConfig>();
        List<CItemDropSubUnitConfig> mainDuplicateList = new List<CItemDropSubUnitConfig>();
        List<CItemDropSubUnitConfig> nolimitList = new List<CItemDropSubUnitConfig>();
        List<CItemDropSubUnitConfig> shopList = new List<CItemDropSubUnitConfig>();
        List<CItemDropSubUnitConfig> honourList = new List<CItemDropSubUnitConfig>();
        List<CItemDropSubUnitConfig> propList = new List<CItemDropSubUnitConfig>();
        for (int i = 0; i < lstDrop.Count; i++)
        {
            // A manual-activity entry with param 2 is kept only while the eight-day login check
            // passes and the continue-login check does not.
            if (lstDrop[i].nDropType == (int)EItemDropType.ManualActivity &&
                lstDrop[i].nDropParam == 2 &&
                (!CData.playerInfo.CheckShowEightDaysLogin() || CData.playerInfo.CheckShowContinueLogin()))
            {
                continue;
            }
            CItemDropSubUnitConfig subUnit = lstDrop[i];
            //获取上一个配置(用来排序的)
            CItemDropSubUnitConfig preUnit = null;
            if (i > 0)
            {
                // This is the raw previous entry, even when that entry was skipped above.
                preUnit = lstDrop[i - 1];   
            }

            bool jump = Utils.IsCanJump(subUnit);
            if (!jump)
            {
                // Among adjacent entries of the same wipe type, a non-jumpable entry is kept only
                // when the one before it is jumpable. For example, a jumpable A followed by locked
                // B and C of the same type keeps B and drops C.
                if (subUnit != null && preUnit != null && subUnit.IsDuplicateModel() && preUnit.IsDuplicateModel())
                {
                    if (((subUnit.nDropType == (int)EItemDropType.NormalDuplicateWipe) && (preUnit.nDropType == (int)EItemDropType.NormalDuplicateWipe)) ||
                        ((subUnit.nDropType == (int)EItemDropType.EssenceDuplicateWipe) && (preUnit.nDropType == (int)EItemDropType.EssenceDuplicateWipe)))
                    {
                        if (!Utils.IsCanJump(subUnit) && Utils.IsCanJump(preUnit))
                        {
                            propList.Add(subUnit);
                        }
                        continue;
                    }
                    else
                    {
                        propList.Add(subUnit);
                    }
                }
                // A non-jumpable entry that is not duplicate-model always lands in propList, as
                // does a duplicate-model entry at index 0.
                if (!subUnit.IsDuplicateModel() || (subUnit.IsDuplicateModel() && i == 0))
                {
                    propList.Add(subUnit);
                }
            }
            else if (subUnit.nDropType == (int)EItemDropType.Shop)
            {
                shopList.Add(subUnit);
            }
            else if (subUnit.nDropType == (int)EItemDropType.Honour)
            {
                honourList.Add(subUnit);    
            }
            else if ((subUnit.nDropType == (int)EItemDropType.NormalDuplicate) || (subUnit.nDropType == (int)EItemDropType.EssenceDuplicate))
            {
                mainDuplicateList.Add(subUnit);    
            }
            else if (!subUnit.IsDuplicateModel())
            {
                storeList.Add(subUnit);
            }
            else
            {
                // If the duplicate type config is missing, the entry goes into no bucket and drops
                // out of the list.
                CDuplicateTypeUnitConfig duplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(subUnit.nDropParam);
                if (duplicateConfig != null)
                {
                    int nLimitTimes = duplicateConfig.nLimitTimes;
                    //无限次的往后移
                    if (nLimitTimes == 999)
                    {
                        nolimitList.Add(subUnit);
                    }
                    else
                    {
                        duplicateList.Add(subUnit);   
                    }
                }
            }
        }
        List<CItemDropSubUnitConfig> tempList = new List<CItemDropSubUnitConfig>();

        duplicateList.Sort(SortbyID);
        tempList.AddRange(duplicateList);

        nolimitList.Sort(SortbyID);
        tempList.AddRange(nolimitList);

        tempList.AddRange(shopList);
        tempList.AddRange(mainDuplicateList);
        tempList.AddRange(honourList);
        tempList.AddRange(storeList);
        tempList.AddRange(propList);
        return tempList;
    }

    /// <summary>
    /// Descending by nDropParam, so params 3, 7, 5 come out as 7, 5, 3. A null entry compares equal
    /// to anything, and ties have no fixed order because List.Sort is not stable.
    /// </summary>
    private int SortbyID(CItemDropSubUnitConfig a, CItemDropSubUnitConfig b)
    {
        if (a != null && b != null)
        {
            if (a.nDropParam > b.nDropParam)
            {
                return -1;
            }
            else if (a.nDropParam < b.nDropParam)
            {
                return 1;
            }
        }

        return 0;
    }

    private void ResetHelpPanelDisplay()
    {
        // The template cell's position is the top of the column.
        Vector3 pos = m_goHelpCell.transform.localPosition;
        xNow = (int)pos.x;
        yNow = (int)pos.y;
        nowIndex = 0;
        if (m_scHelpList != null)
        {
            m_scHelpList.ResetPosition();     
        }

        for (int i = 0; i < helpCellList.Count; i++)
        {
            helpCellList[i].gameObject.SetActive(false);
            // Every pooled row is hidden and moved back to the template position; GetCell then
            // places and shows only the rows it hands out.
            helpCellList[i].transform.localPosition = pos;
        }

        m_goNoDropTip.SetActive(false);
    }

    private ItemTipsHelpCell GetCell()
    {
        ItemTipsHelpCell cell;
        // Reuses the pooled row at this index if one exists; otherwise it clones the template
        // under the scroll view and adds the clone to the pool.
        if (helpCellList.Count > nowIndex)
        {
            cell = helpCellList[nowIndex];
            
        }
        else
        {
            cell =  NGUITools.AddChild(m_scHelpList.gameObject, m_goHelpCell).GetComponent<ItemTipsHelpCell>();
            cell.gameObject.name = "HelpCell_" + nowIndex;
            helpCellList.Add(cell); 
        } 

        nowIndex++;
        if (cell != null)
        {
            // With the template at y 0, successive calls place rows at 0, -95 and -190.
            cell.transform.localPosition = new Vector3(xNow, yNow, 0);
            cell.gameObject.SetActive(true); 
            yNow -= nHeight;
        }

        return cell;
    }

    private void CreateUI()
    {
        if (m_scHelpList == null)
        {
            m_scHelpList = transform.FindChild("Scroll View").GetComponent<UIScrollView>();    
        }
        if (m_goHelpCell == null)
        {
            m_goHelpCell = transform.FindChild("Scroll View/HelpCell").gameObject;
            // The template stays inactive so only its clones appear; clones copy that inactive
            // state, which is why GetCell activates them.
            m_goHelpCell.SetActive(false);
        }
        if (m_goNoDropTip == null)
        {
            m_goNoDropTip = transform.FindChild("txtTips").gameObject;    
        }
        if (m_btnHelpClose == null)
        {
            m_btnHelpClose = transform.FindChild("btnClose").GetComponent<ExButton>();
            m_btnHelpClose.onClick.Add(new EventDelegate(OnBtnCloseClick));    
        }
    }

    private void OnBtnCloseClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("strItemTipChangeHelpPageVisible");
    }
}
