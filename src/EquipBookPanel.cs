/*
 * Shows a scrollable list of equip books and lets the player pick one. The
 * "EquipShowEquipBookChoose" event passes the list of item type ids and a preselected id to
 * ShowEquipBookPanel. That method rebuilds at most ten row objects in the wrap content and resets
 * scrolling. The wrap content then calls OnInitializeItem to fill each row with the book at its
 * real index. A row click comes back as "EquipChangeSelectBoo", which toggles m_nSelectItemTypeID
 * and refreshes the ticks. The confirm button dispatches "EquipChangeShowBook" with the chosen id,
 * or shows a tip when nothing is chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipBookPanel : MonoBehaviour
{
    const int CHILD_INIT_POS_X = 0;
    const int CHILD_INIT_POS_Y = 0;
    /// <summary>
    /// At most this many row objects are created. Longer lists are shown by the wrap content
    /// recycling these rows while scrolling.
    /// </summary>
    const int TOTAL_COMPONENT_AMOUNT = 10;
    /// <summary>
    /// The same spacing is passed to both InitChilds and InitWrapInfo, so the row layout and the
    /// wrap distance agree.
    /// </summary>
    const int CHILD_ITEM_HEIGHT = 100;
    private List<EquipBookPanelChild> m_listChild = new List<EquipBookPanelChild>();

    private readonly Vector3 INIT_SCROLL_VIEW_POS = Vector3.zero;

    /// <summary>
    /// Template row, hidden in Awake and cloned by InitChilds for each visible row.
    /// </summary>
    private EquipBookPanelChild m_scriptChild;
    private UIScrollView m_scrollviewParent;
    private ScrollViewWrapContent m_wrapBook;

    // book order list
    private List<Int32> m_listBook = new List<Int32>();

    // the selected itemTypeID
    // if user not select return 0
    private Int32 m_nSelectItemTypeID = 0;
    // Use this for initialization
    void Awake()
    {
        Transform tForm = transform.FindChild("GameObject");
        m_scriptChild = tForm.FindChild("BookChild").GetComponent<EquipBookPanelChild>();
        m_scrollviewParent = tForm.FindChild("ScrollView").GetComponent<UIScrollView>();
        m_wrapBook = m_scrollviewParent.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();

        //sure btn
        UIEventListener.Get(transform.FindChild("SureBtn").gameObject).onClick = ClickSureBtn;

        //close btn
        UIEventListener.Get(transform.FindChild("CloseBtn").gameObject).onClick = ClickCloseBtn;

        // close mask
        Utils.UIOnClick(gameObject, "MaskSprite", ClickCloseBtn);

        // These names must match the strings dispatched by EquipBookPanelChild and other senders.
        // They are removed with the same handlers in OnDestroy.
        EventDispatcher.GameWorld.Regist("EquipShowEquipBookChoose", ShowEquipBookPanel);
        EventDispatcher.GameWorld.Regist("EquipHideEquipBookChoose", HideEquipBookPanel);
        EventDispatcher.GameWorld.Regist("EquipChangeSelectBoo", ChangeSelectBook);

        // Hiding the template keeps it out of the list, so only its clones show.
        m_scriptChild.gameObject.SetActive(false);

        // Hooked here, before any show, so the first SortBasedOnScrollMovement already fills rows.
        m_wrapBook.onInitializeItem = OnInitializeItem;
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("EquipShowEquipBookChoose", ShowEquipBookPanel);
        EventDispatcher.GameWorld.UnRegist("EquipHideEquipBookChoose", HideEquipBookPanel);
        EventDispatcher.GameWorld.UnRegist("EquipChangeSelectBoo", ChangeSelectBook);
    }

    /// <summary>
    /// show panel and init show data
    /// </summary>
    /// <param name="objs">
    /// objs[0] :List<Int32> equip book item type ids to show
    /// objs[1] :Int32 default selected item type id, 0 if none
    /// </param>
    /// <returns></returns>
    private object ShowEquipBookPanel(params object[] objs)
    {
        gameObject.SetActive(true);

        m_listBook = EventDispatcher.GetParamValue<List<Int32>>(0, objs);
        m_nSelectItemTypeID = EventDispatcher.GetParamValue<Int32>(1, objs);

        for (int i = 0; i < m_listChild.Count; i++)
        {
            // Each row sits under its own parent object. Destroying the parent removes the whole
            // clone from the previous show before new rows are built.
            Destroy(m_listChild[i].transform.parent.gameObject);
        }

        m_listChild.Clear();

        int amount = TOTAL_COMPONENT_AMOUNT;

        // For example, 25 books give 10 rows and 3 books give 3 rows.
        if (m_listBook.Count < TOTAL_COMPONENT_AMOUNT)
        {
            amount = m_listBook.Count;
        }

        m_listChild = m_wrapBook.InitChilds<EquipBookPanelChild>(m_scriptChild.gameObject, 1, amount,
                                                                          CHILD_INIT_POS_X, CHILD_ITEM_HEIGHT, false);

        m_wrapBook.InitWrapInfo(CHILD_ITEM_HEIGHT);

        // Resetting the position and, below, the clip offset makes a reopened list start at the
        // top instead of at the old scroll point.
        m_scrollviewParent.transform.localPosition = Vector3.zero;

        UIPanel panel = m_scrollviewParent.GetComponent<UIPanel>();

        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }

        m_wrapBook.minIndex = 0;
        // Real indexes run from 0 to Count - 1. With an empty list maxIndex becomes -1.
        m_wrapBook.maxIndex = m_listBook.Count - 1;

        // Arranges the rows and triggers OnInitializeItem for each of them.
        m_wrapBook.SortBasedOnScrollMovement();

        return null;
    }

    private object HideEquipBookPanel(params object[] objs)
    {
        gameObject.SetActive(false);

        return null;
    }

    public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            // Recycled rows can report real indexes outside the book list. Those rows are left as
            // they are.
            if (realIndex < 0 || realIndex >= m_listBook.Count)
            {
                return;
            }

            // get script
            EquipBookPanelChild scriptEquipBook = go.transform.FindChild("0").GetComponent<EquipBookPanelChild>();
            if (null != scriptEquipBook)
            {
                scriptEquipBook.gameObject.SetActive(true);

                scriptEquipBook.SetBookChildInfo(m_listBook[realIndex]);

                // The tick is recomputed from m_nSelectItemTypeID each time a row is refilled, so
                // a recycled row shows the right state after scrolling.
                if (scriptEquipBook.GetItemTypeID() == m_nSelectItemTypeID)
                {
                    scriptEquipBook.SetTick(true);
                }
                else
                {
                    scriptEquipBook.SetTick(false);
                }
            }
        }
    }

    private object ChangeSelectBook(params object[] objs)
    {
        Int32 nItemTypeID = EventDispatcher.GetParamValue<Int32>(0, objs);

        // user not select any effective book
        if (nItemTypeID <= 0)
        {
            return null;
        }
        else
        {
            // select same book user cancel this select
            if (nItemTypeID == m_nSelectItemTypeID)
            {
                m_nSelectItemTypeID = 0;

                UpdateSelectStatus();

                return null;
            }
            else
            {
                m_nSelectItemTypeID = nItemTypeID;
                UpdateSelectStatus();
                return null;
            }
        }
    }

    void UpdateSelectStatus()
    {
        // Only the current row objects are updated. Rows filled later get their tick from
        // OnInitializeItem.
        for (int i = 0; i < m_listChild.Count; i++)
        {
            if (m_listChild[i].GetItemTypeID() == m_nSelectItemTypeID)
            {
                m_listChild[i].SetTick(true);
            }
            else
            {
                m_listChild[i].SetTick(false);
            }
        }
    }

    private void ClickSureBtn(GameObject go)
    {
        // A value of 0 means nothing is selected, so the panel stays open and a tip is shown.
        if (m_nSelectItemTypeID > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeShowBook", m_nSelectItemTypeID);
            gameObject.SetActive(false);
        }
        else
        {
            CUIPanelContral.ShowTipByKey("select_book");
        }
    }

    void ClickCloseBtn(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
