/*
 * Shows the guild war reward list for one of three city sizes (big, middle, small), switched by
 * three tab buttons. Awake binds the widgets and builds a pool of recycled list cells. When the UI
 * manager reports that this form has loaded, the big-city tab is selected. Each tab click sets
 * m_nState, restyles the tabs and reloads m_lstAward from the award config. It then resets the
 * scroll view, and the wrap content calls OnInitializeItem to fill each visible cell from
 * m_lstAward by its real index.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildWarSubAwardPanel : MonoBehaviour
{
    private const int PAGE_BIG_CITY = 1;
    private const int PAGE_MIDDLE_CITY = 2;
    private const int PAGE_SMALL_CITY = 3;
    /// <summary>
    /// Row spacing of the list, passed to both InitChilds and InitWrapInfo so that cell layout and
    /// wrap recycling use the same 97-unit step.
    /// </summary>
    private const int COL_SPACE = 97;
    
    private UISprite m_spriteBtnBigCity;
    private UILabel m_labelBtnBigCityNormal;
    private UILabel m_labelBtnBigCitySelect;

    private UISprite m_spriteBtnMiddleCity;
    private UILabel m_labelBtnMiddleCityNormal;
    private UILabel m_labelBtnMiddleCitySelect;

    private UISprite m_spriteBtnSmallCity;
    private UILabel m_labelBtnSmallCityNormal;
    private UILabel m_labelBtnSmallCitySelect;

    private UILabel m_txtContent;
    private UIScrollView m_scView;
    private UIPanel m_panelScrollView;
    private Vector3 posScView;
    private GameObject m_itemCell;
    /// <summary>
    /// Recycles a fixed set of cell objects as the list scrolls and reports each reuse through
    /// onInitializeItem.
    /// </summary>
    private ScrollViewWrapContent m_wrapBag;
    private List<GuildWarSubAwardItem> m_listChilds = new List<GuildWarSubAwardItem>();

    /// <summary>
    /// Selected tab: 1 is big city, 2 is middle city, 3 is small city. It starts at 0, so the first
    /// tab click always passes the equality guard.
    /// </summary>
    private int m_nState;
    /// <summary>
    /// Awards for the selected tab. It is read by the wrap callback, so it must be replaced before
    /// the wrap is re-sorted.
    /// </summary>
    private List<CAwardUnitConfig> m_lstAward = new List<CAwardUnitConfig>();

    /// <summary>
    /// Function: Awake.
    /// </summary>
    private void Awake()
    {
        Utils.AttachComponentByPath<UISprite>(ref m_spriteBtnBigCity, transform, "BtnBigCity", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelBtnBigCityNormal, transform, "BtnBigCity/LabelNormal", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelBtnBigCitySelect, transform, "BtnBigCity/LabelSelect", false, true);

        Utils.AttachComponentByPath<UISprite>(ref m_spriteBtnMiddleCity, transform, "BtnMiddleCity", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelBtnMiddleCityNormal, transform, "BtnMiddleCity/LabelNormal", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelBtnMiddleCitySelect, transform, "BtnMiddleCity/LabelSelect", false, true);

        Utils.AttachComponentByPath<UISprite>(ref m_spriteBtnSmallCity, transform, "BtnSmallCity", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelBtnSmallCityNormal, transform, "BtnSmallCity/LabelNormal", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelBtnSmallCitySelect, transform, "BtnSmallCity/LabelSelect", false, true);

        Utils.AttachComponentByPath<UIScrollView>(ref m_scView, transform, "Scroll View", false, true);
        // The cell template is hidden straight away. Only the copies made by InitChilds are shown.
        Utils.AttachGameObjectByPath(ref m_itemCell, transform, "Scroll View/AwardCell", false, true);
        Utils.SetActiveSafety(m_itemCell, false);

        m_panelScrollView = m_scView.transform.GetComponent<UIPanel>();
        // The scroll view's starting position is saved so that InitScrollViewWrapInfo can scroll
        // back to the top on every tab change.
        posScView = m_scView.transform.localPosition;

        Utils.AttachComponentByPath<ScrollViewWrapContent>(ref m_wrapBag, transform, "Scroll View/GameObject", false, true);
        // The callback is set before the cells are created, so every cell initialized from here on
        // goes through OnInitializeItem.
        m_wrapBag.onInitializeItem = OnInitializeItem;
        m_listChilds = m_wrapBag.InitChilds<GuildWarSubAwardItem>(m_itemCell, 1, 8, 0, COL_SPACE, false);
        m_wrapBag.InitWrapInfo(COL_SPACE, string.Empty);

        Utils.AttachComponentByPath<UILabel>(ref m_txtContent, transform, "Content", false, true);

        Utils.UIOnClick(gameObject, "BtnBigCity", OnClickBtnBigCity);
        Utils.UIOnClick(gameObject, "BtnMiddleCity", OnClickBtnMiddleCity);
        Utils.UIOnClick(gameObject, "BtnSmallCity", OnClickBtnSmallCity);
        Utils.UIOnClick(gameObject, "BtnClose", OnClickBtnClose);
        Utils.UIOnClick(gameObject, "Mask", OnClickBtnClose);

        // The panel waits for the load-complete broadcast before filling itself. OnDestroy removes
        // this handler again.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
    }

    /// <summary>
    /// Function: OnDestroy.
    /// </summary>
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
    }

    /// <summary>
    /// Function: OnLoadUIComplete.
    /// </summary>
    private object OnLoadUIComplete(params object[] objs)
    {
        int nFormID = EventDispatcher.GetParamValue<int>(Defines.First, objs);
        // Load-complete is broadcast for every form, so every other form ID is ignored.
        if ((int)FormClassID.FormGuildWarSubAwardPanel != nFormID)
            return null;

        // Selects the big-city tab as the default view. Because of the state guard, this does
        // nothing if m_nState is already 1.
        OnClickBtnBigCity(null);

        return null;
    }

    /// <summary>
    /// Function: OnClickBtnClose.
    /// </summary>
    private void OnClickBtnClose(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    /// <summary>
    /// Function: OnClickBtnBigCity.
    /// </summary>
    private void OnClickBtnBigCity(GameObject go)
    {
        // Clicking the tab that is already selected does nothing, which avoids reloading the
        // config and resetting the scroll position.
        if (1 == m_nState)
            return;

        m_nState = 1;

        UpdateButtonState();
    }

    /// <summary>
    /// Function: OnClickBtnMiddleCity.
    /// </summary>
    private void OnClickBtnMiddleCity(GameObject go)
    {
        if (2 == m_nState)
            return;

        m_nState = 2;

        UpdateButtonState();
    }

    /// <summary>
    /// Function: OnClickBtnSmallCity.
    /// </summary>
    private void OnClickBtnSmallCity(GameObject go)
    {
        if (3 == m_nState)
            return;

        m_nState = 3;

        UpdateButtonState();
    }

    /// <summary>
    /// Function: UpdateButtonState.
    /// </summary>
    private void UpdateButtonState()
    {
        // The selected tab gets sprite "fy2" with its select label shown (alpha 1) and its normal
        // label hidden. The other two tabs get "fy3" with the labels the other way round. A state
        // outside 1 to 3 matches no branch, so m_lstAward keeps its old contents.
        if (1 == m_nState)
        {
            m_spriteBtnBigCity.spriteName = "fy2";
            m_labelBtnBigCitySelect.alpha = 1;
            m_labelBtnBigCityNormal.alpha = 0;

            m_spriteBtnMiddleCity.spriteName = "fy3";
            m_labelBtnMiddleCitySelect.alpha = 0;
            m_labelBtnMiddleCityNormal.alpha = 1;

            m_spriteBtnSmallCity.spriteName = "fy3";
            m_labelBtnSmallCitySelect.alpha = 0;
            m_labelBtnSmallCityNormal.alpha = 1;

            m_lstAward = CConfig.Award.GetAwardByTypeID((int)AwardType.GuildWarWinBig);
        }
        else if (2 == m_nState)
        {
            m_spriteBtnBigCity.spriteName = "fy3";
            m_labelBtnBigCitySelect.alpha = 0;
            m_labelBtnBigCityNormal.alpha = 1;

            m_spriteBtnMiddleCity.spriteName = "fy2";
            m_labelBtnMiddleCitySelect.alpha = 1;
            m_labelBtnMiddleCityNormal.alpha = 0;

            m_spriteBtnSmallCity.spriteName = "fy3";
            m_labelBtnSmallCitySelect.alpha = 0;
            m_labelBtnSmallCityNormal.alpha = 1;

            m_lstAward = CConfig.Award.GetAwardByTypeID((int)AwardType.GuildWarWinMid);
        }
        else if (3 == m_nState)
        {
            m_spriteBtnBigCity.spriteName = "fy3";
            m_labelBtnBigCitySelect.alpha = 0;
            m_labelBtnBigCityNormal.alpha = 1;

            m_spriteBtnMiddleCity.spriteName = "fy3";
            m_labelBtnMiddleCitySelect.alpha = 0;
            m_labelBtnMiddleCityNormal.alpha = 1;

            m_spriteBtnSmallCity.spriteName = "fy2";
            m_labelBtnSmallCitySelect.alpha = 1;
            m_labelBtnSmallCityNormal.alpha = 0;

            m_lstAward = CConfig.Award.GetAwardByTypeID((int)AwardType.GuildWarWinSmall);
        }

        // The description text is the same string key for all three tabs.
        m_txtContent.text = CConfig.CString.FormatStr("guild_war_content_rank");

        InitScrollViewWrapInfo();
    }

    /// <summary>
    /// Function: InitScrollViewWrapInfo.
    /// </summary>
    private void InitScrollViewWrapInfo()
    {
        //重置滚动条位置
        SpringPanel sp = m_scView.GetComponent<SpringPanel>();
        // Destroying any running SpringPanel stops the scroll animation already in motion, so it
        // cannot move the view away from the reset position.
        if (null != sp)
        {
            Destroy(sp);
        }

        m_scView.transform.localPosition = posScView;
        if (null != m_panelScrollView)
        {
            // Clearing the clip offset together with restoring the local position puts the view
            // back at the first row.
            m_panelScrollView.clipOffset = Vector3.zero;
        }

        m_wrapBag.minIndex = 0;
        // The wrap range is set to the award count before re-sorting, so every cell is
        // re-initialized against the new list.
        m_wrapBag.maxIndex = m_lstAward.Count;
        m_wrapBag.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Function: OnInitializeItem.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null == go)
            return;

        // The cell is activated first. The branch below hides it again when it has no award.
        go.SetActive(true);

        if (realIndex < 0)
            return;

        // Each cell shows one award, looked up by the cell's real list position, not by its pool
        // slot (wrapIndex).
        int nIndexBase = realIndex;

        for(int i = 0; i < 1; i++)
        {
            int nIndex = nIndexBase + i;

            // Each pooled cell is expected to hold its item under a child named "0". A cell
            // without that child or without the item component is left unchanged.
            Transform trans = go.transform.FindChild("0");
            if (null == trans)
                continue;

            GuildWarSubAwardItem item = trans.GetComponent<GuildWarSubAwardItem>();
            if (null == item)
                continue;

            item.gameObject.SetActive(true);
            // The tab state is passed along with the award data. For example, with 5 awards a cell
            // at realIndex 4 shows m_lstAward[4], while realIndex 5 fails this check and takes the
            // else branch.
            if (nIndex < m_lstAward.Count && nIndex >= 0)
            {
                item.SetData(m_lstAward[nIndex], m_nState);
            }
            else
            {
                item.gameObject.SetActive(false);

                // The whole cell is hidden, not just the item, so positions past the end of the
                // list leave no blank rows.
                if (i == 0)
                    go.SetActive(false);
            }
        }
    }
}
