/*
 * Fills a two-column shop grid whose rows are recycled by a wrap content. The display list comes
 * either from the configured items for the current shop type and display level, or from
 * server-provided shop item ids. It is sorted with unlocked goods first and handed to ShopItemCell
 * instances as the wrap content initializes each row. Each wrapped row holds two cells named "0"
 * and "1", and row r shows list entries 2r and 2r+1.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;

public class ShopItemList : MonoBehaviour {
    private const int CELL_WIDTH = 182;
    private const int CELL_HEIGHT = 227;

    private UIScrollView scrollView;
    private GameObject goItemCell;

    private List<ShopItemCell> itemList = new List<ShopItemCell>();
    private List<CShopItemUnitConfig> m_dispDataList = new List<CShopItemUnitConfig>();
    ScrollViewWrapContent m_scWrap;
    int m_saveShopType;
    void Awake() {
        scrollView = transform.FindChild("ItemScrollView").GetComponent<UIScrollView>();
        goItemCell = transform.FindChild("ShopItemCell").gameObject;   
        goItemCell.SetActive(false);
        m_scWrap = transform.FindChild("ItemScrollView/GameObject").GetComponent<ScrollViewWrapContent>();
        m_scWrap.onInitializeItem = OnInitializeItem;
        // Cells are created once here and reused for every shop. UpdateShopPanel(false) walks this
        // list to refresh them.
        itemList = m_scWrap.InitChilds<ShopItemCell>(goItemCell, 10, 2, CELL_WIDTH, CELL_HEIGHT);
        m_scWrap.InitWrapInfo(CELL_WIDTH);
    }

    public void UpdateShopPanel(bool isReset = true) {
        if (isReset) {
            // A reset for the shop type already shown does nothing, so the list, order and scroll
            // stay. A non-reset call redraws every cell without reloading icons.
            if (CGlobalData.nowShopType == m_saveShopType) {
                return;
            }
            CResManager.singleton.ClearUIResLoad();
            m_saveShopType = CGlobalData.nowShopType;
            List<CShopItemUnitConfig> cfgList = CConfig.ShopItem.GetShopItems(CGlobalData.nowShopType, CGlobalData.nowShopDisplayLevel);
            m_dispDataList = cfgList;
            InitScrollViewWrapInfo(); 
        }else 
        {
            for (var i = 0; i < itemList.Count; i++) 
            {
                itemList[i].UpdateDisplay(false);
            }
        }
    }

    public void UpdateMysteriousShopList(stQueryShopItemOpt st) {
        if (st != null) 
        {
            CResManager.singleton.ClearUIResLoad(); 
            m_saveShopType = CGlobalData.nowShopType;
            m_dispDataList.Clear();
            for (var i = 0; i < st.shop_item_list.Count; i++) 
            {
                // Ids without a shop item config are skipped, so the grid can hold fewer entries
                // than the server list.
                CShopItemUnitConfig cfg = CConfig.ShopItem.GetShopItemByID(st.shop_item_list[i].nShopItemID);
                if (cfg != null) 
                {
                    m_dispDataList.Add(cfg);
                }
            }
                    
            InitScrollViewWrapInfo(); 
        }
    }

    public void ShowGeneralExchangeInfo() {
        if(CGlobalData.nowShopType == 15){
            EventDispatcher.GameWorld.DispatchEvent("ShowGeneralShopExchangeInfo");
        }
    }


    private void InitScrollViewWrapInfo() {
        //移除回弹组件
        SpringPanel springPanel = scrollView.GetComponent<SpringPanel>();
        // Removing the SpringPanel stops a running snap from moving the view after it is put back
        // at the top with a zero clip offset.
        if (springPanel != null) {
            Destroy(springPanel);
        }
        scrollView.transform.localPosition = Vector3.zero;
        UIPanel uipanel = scrollView.GetComponent<UIPanel>();
        if (uipanel != null) {
            uipanel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        // The row count is count/2 rounded up. For example, 7 items give 3 + 1 = 4 rows, and 8
        // items give 4.
        m_scWrap.maxIndex = m_dispDataList.Count / 2;
        if (m_dispDataList.Count % 2 > 0) {
            m_scWrap.maxIndex += 1;
        }
        // Sorting happens before the cells are cleared, so any later OnInitializeItem call reads
        // the list in sorted order.
        m_dispDataList.Sort(SortShopItem);
        for (int i = 0; i < itemList.Count; i++) {
            itemList[i].data = null;
            itemList[i].gameObject.SetActive(false);
        }
        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <param name="go"></param>
    /// <param name="wrapIndex">表示实际GameObject所在位置的索引</param>
    /// <param name="realIndex">表示真实的下标,可能为负值</param>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex) {
        if (null != go) {
            Utils.SetActiveSafety(go, true);
            if (realIndex < 0) {
                return;
            }
            // For example, realIndex 3 maps to entries 6 and 7. With 7 items, child "1" is cleared
            // and hidden. If entry 6 is also past the end, the whole row is hidden. A negative
            // index only activates the row and returns.
            int tempIndex = realIndex * 2;
            for (int i = 0; i < 2; i++) {
                int dex = tempIndex + i; 
                Transform trans = go.transform.FindChild((dex % 2).ToString());
                if (trans != null) {
                    ShopItemCell cell = trans.GetComponent<ShopItemCell>();
                    if (null != cell) {
                        Utils.SetActiveSafety(cell, true);
                        if (dex < m_dispDataList.Count && dex >= 0) {
                            Utils.SetActiveSafety(cell, true);
                            cell.data = m_dispDataList[dex];
                        } else {
                            cell.data = null;
                            Utils.SetActiveSafety(cell, false);
                            if (i == 0) {
                                Utils.SetActiveSafety(go, false);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unlocked items come first, then higher nShopFlagWiget, then lower nID. For example, two
    /// unlocked items with weights 2 and 5 order the weight-5 item first, and equal weights fall
    /// back to ascending id.
    /// </summary>
    private int SortShopItem(CShopItemUnitConfig cfg1, CShopItemUnitConfig cfg2) {
        bool unlock1 = CheckUnlock(cfg1);
        bool unlock2 = CheckUnlock(cfg2);

        if (unlock1 && !unlock2)
            return -1;
        if (!unlock1 && unlock2)
            return 1;

        int w1 = cfg1.nShopFlagWiget;
        int w2 = cfg2.nShopFlagWiget;
        if (w1 > w2)
            return -1;
        else if (w1 < w2)
            return 1;

        if (cfg1.nID < cfg2.nID)
            return -1;
        else if (cfg1.nID > cfg2.nID)
            return 1;

        return 0;
    }

    private bool CheckUnlock(CShopItemUnitConfig cfg) {
        // Arena items count as unlocked when their level is 0 or at least the current shop level.
        // Other shops need their level at or below it. For example, with nowShopLevel 5, an arena
        // item at 3 is locked and one at 7 is open, while another shop's item at 7 is locked.
        if (cfg.nShopType == 1) {
            return (cfg.nShopLev >= CGlobalData.nowShopLevel) || 
                   (cfg.nShopLev == 0);
        } else {
            return cfg.nShopLev <= CGlobalData.nowShopLevel;
        }
    }


}
