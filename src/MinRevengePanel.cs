/*
 * Shows the players the user can take revenge on, with the remaining revenge count, in a recycled
 * scroll list. Awake builds the list from a hidden template cell and subscribes to two game
 * events. When the panel-loaded event names this panel, it requests fresh data and draws the
 * cached list at once, and the query-result event redraws the list when the reply arrives. Each
 * redraw copies the list from CData.social and hands its size to the wrap content, which calls
 * OnInitializeItem for each row it lays out.
 */
using UnityEngine;
using System.Collections.Generic;

public class MinRevengePanel : MonoBehaviour {
    const int COL_SPACE = 100;
    List<CMinRevengePlayerListUnitData> m_listRevenge = new List<CMinRevengePlayerListUnitData>();
    List<MinRevengePanelSubInfoCell> m_listChilds = new List<MinRevengePanelSubInfoCell>();
    ExButton m_btnClose;
    UILabel m_txtLeftTime;
    UIScrollView m_scView;
    GameObject m_itemCell;
    ScrollViewWrapContent m_wrapBag;
    void Awake() {
        Utils.UIOnClick(gameObject, "sprMark", OnClickCloseEvent, true);
        m_btnClose = transform.FindChild("MainPanel/close").GetComponent<ExButton>();
        UIEventListener.Get(m_btnClose.gameObject).onClick = OnClickCloseEvent;
        m_txtLeftTime = transform.FindChild("MainPanel/LeftTime").GetComponent<UILabel>();
        m_scView = transform.FindChild("MainPanel/Scroll View").GetComponent<UIScrollView>();
        m_itemCell = m_scView.transform.FindChild("infoCell").gameObject;
        // The template only serves as the source for cloned rows, so it is hidden itself.
        Utils.SetActiveSafety(m_itemCell, false);
        m_wrapBag = m_scView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        m_wrapBag.onInitializeItem = OnInitializeItem;
        m_listChilds = m_wrapBag.InitChilds<MinRevengePanelSubInfoCell>(m_itemCell, 1, 12, 0, COL_SPACE, false);
        m_wrapBag.InitWrapInfo(COL_SPACE, string.Empty);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("strDigQueryMinRevenge", OnQueryMinRevengeEvent);
    }

    void OnDestroy()
    {
        // Unsubscribing here stops the dispatcher from calling into a destroyed panel.
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("strDigQueryMinRevenge", OnQueryMinRevengeEvent);
    }

    object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // The load event fires for every panel, so loads of any other panel are ignored.
        if (nPanelID != CUIIDDefine.UI_MIN_REVENGE_PANEL)
            return null;
        CData.social.QueryMinRevengePlayerInfo();
        SetData();
        return null;
    }

    void OnClickCloseEvent(GameObject go) {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    object OnQueryMinRevengeEvent(params object[] objs)
    {
        SetData();
        return null;
    }

    void SetData()
    {
        m_listRevenge = CData.social.GetMinRevengePlayerList();
        m_txtLeftTime.text = CConfig.CString.FormatStr("MinRevengeLeftTime", CData.social.ucMinRevengeLeftTimes);
        InitScrollViewWrapInfo();
    }

    void InitScrollViewWrapInfo()
    {
        m_wrapBag.minIndex = 0;
        // Setting the index range from the list size tells the wrap content how many rows exist
        // before it lays them out again.
        m_wrapBag.maxIndex = m_listRevenge.Count;

        m_wrapBag.SortBasedOnScrollMovement();
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go != null)
        {
            go.SetActive(true);
            // A negative real index leaves the row active with no data written.
            if (realIndex < 0)
                return;
            int id = realIndex;
            for (int i = 0; i < 1; ++i)
            {
                int curId = id + i;
                Transform trans = go.transform.FindChild(i.ToString());
                if (trans != null)
                {
                    MinRevengePanelSubInfoCell cell = trans.GetComponent<MinRevengePanelSubInfoCell>();
                    if (cell != null)
                    {
                        cell.gameObject.SetActive(true);
                        // An index past the end of the list hides the cell, and for child 0 the
                        // whole row, so a reused row does not keep showing an earlier player.
                        if (curId < m_listRevenge.Count && curId >= 0)
                        {
                            cell.SetData(m_listRevenge[curId]);
                        }
                        else
                        {
                            cell.gameObject.SetActive(false);
                            if (i == 0)
                                go.SetActive(false);
                        }
                    }
                }
            }
        }
    }
}
