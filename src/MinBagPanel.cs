/*
 * Shows the sprite item bag as a scrolling grid of five cells per row. When the panel finishes
 * loading, it asks CData.social for the item list. The QueryMinIem event then takes the list
 * reference and resets the wrap content's row range, and the wrap content calls OnInitializeItem
 * to fill each visible row from that list. The backdrop and the close button both pop the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class MinBagPanel : MonoBehaviour {
    const int EVERY_ROW_AMOUNT = 5;
    const int ROW_SPACE = 90;
    const int COL_SPACE = 90;

    ExButton m_btnClose;
    UIScrollView m_scView;
    GameObject m_itemCell;
    ScrollViewWrapContent m_wrapBag;

    //小精灵道具存储数据
    List<CMinItemUnitData> m_listItem = new List<CMinItemUnitData>();
    List<CommonAward> m_listChilds = new List<CommonAward>();

    void Awake()
    {
        Utils.UIOnClick(gameObject, "sprMark", OnClickCloseEvent);
        m_btnClose = transform.FindChild("MainPanel/close").GetComponent<ExButton>();
        UIEventListener.Get(m_btnClose.gameObject).onClick = OnClickCloseEvent;

        UILabel des = transform.FindChild("MainPanel/line/Desc").GetComponent<UILabel>();
        if (des != null)
            des.text = CConfig.CString.FormatStr("MinBagDesc");

        m_scView = transform.FindChild("MainPanel/Scroll View").GetComponent<UIScrollView>();
        m_itemCell = m_scView.transform.FindChild("UICommonAward").gameObject;
        Utils.SetActiveSafety(m_itemCell, false);
        //wrapBag
        m_wrapBag = m_scView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        m_wrapBag.onInitializeItem = OnInitializeItem;
        // Builds the reusable row objects from the hidden template cell, which is why the template
        // itself is deactivated above.
        m_listChilds = m_wrapBag.InitChilds<CommonAward>(m_itemCell, 5, 6, 90, 90);
        m_wrapBag.InitWrapInfo(ROW_SPACE, string.Empty);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("QueryMinIem", OnQueryMinItemEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("QueryMinIem", OnQueryMinItemEvent);
    }

    object OnLoadUIComplete(params object[] objs)
    {
        int nUIId = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIId != (int)EPanelId.UIMinBagPanel)
            return null;
        CData.social.QueryMinItemInfo();

        return null;
    }

    void OnClickCloseEvent(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    object OnQueryMinItemEvent(params object[] objs)
    {
        SetData();
        return null;
    }

    void SetData()
    {
        // Keeps a reference to the social data list rather than a copy, so rows read its current
        // contents whenever they are redrawn.
        m_listItem = CData.social.lstMinItem;
        InitWrapBagInfo();
    }

    void InitWrapBagInfo()
    {
        m_wrapBag.minIndex = 0;
        // Row count from items: 12 items give 12 / 5 + 1 = 3 rows (5, 5 and 2 cells); 10 items
        // also give 3 rows, with every cell of the last row hidden.
        m_wrapBag.maxIndex = m_listItem.Count / EVERY_ROW_AMOUNT + 1;
        m_wrapBag.SortBasedOnScrollMovement();
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            // A negative row index leaves the row active but unfilled.
            if (realIndex < 0)
                return;
            int nStart = realIndex * EVERY_ROW_AMOUNT;
            for (int i = nStart; i < nStart + EVERY_ROW_AMOUNT; i++)
            {
                // Cells in a row are named 0 to 4 and are found by the item index modulo five; for
                // example, item 7 is cell 2 of row 1.
                CommonAward awardShow = go.transform.FindChild((i % EVERY_ROW_AMOUNT).ToString())
                    .GetComponent<CommonAward>();
                if (null != awardShow)
                {
                    awardShow.gameObject.SetActive(true);
                    if (i < m_listItem.Count && i >= 0)
                    {
                        awardShow.InitAward(m_listItem[i].nItemTypeID, m_listItem[i].nAmount, false, false, false);
                    }
                    else
                    {
                        awardShow.gameObject.SetActive(false);
                        // Only item 0 can reach this branch, so an empty list hides the first row
                        // entirely.
                        if (i == 0)
                        {
                            go.SetActive(false);
                        }
                    }
                }
            }
        } 
    }
}
