/*
 * Shows a scrolling ranking list for one ranking type through a recycling wrap container. Awake
 * hides the template cell and records the scroll view's start position. It then has the wrap
 * content create cells from the template, with OnInitializeItem as the callback that binds data to
 * them. SetPageData loads the entries for the type, shows a tip only when the list is empty, and
 * resets the scroll view back to its start.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForceRankPanelSubRankInfoPage : MonoBehaviour
{
    UIScrollView m_rankInfoScrollView;
    ScrollViewWrapContent m_scWrap;
    GameObject m_rankInfoCell;
    UILabel m_labelTips;
    /// <summary>
    /// Holds the cells created by InitChilds in Awake; the rows are bound later through
    /// OnInitializeItem.
    /// </summary>
    List<ForceRankActiveRankInfoCell> m_cellList = new List<ForceRankActiveRankInfoCell>();

    /// <summary>
    /// Entries for the current ranking type, indexed by realIndex in OnInitializeItem.
    /// </summary>
    List<CRankUnitData> m_cfgList = new List<CRankUnitData>();
    int m_rankType;
    Vector3 m_scViewPos;
    /// <summary>
    /// Row height, passed both to InitChilds and to InitWrapInfo.
    /// </summary>
    private int m_nHeight = 106;
    void Awake()
    {
        m_rankInfoCell = transform.FindChild("RankInfoScrollView/RankItemCell").gameObject;
        m_rankInfoCell.SetActive(false);

        m_rankInfoScrollView = transform.FindChild("RankInfoScrollView").GetComponent<UIScrollView>();
        // Saved so InitScrollViewWrapInfo can move the view back to this spot for each new ranking
        // type.
        m_scViewPos = m_rankInfoScrollView.transform.localPosition;
        Utils.AttachComponentByPath(
            ref m_labelTips
            , transform, "txtTips"
            , false, true);
        m_scWrap = m_rankInfoScrollView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        m_scWrap.onInitializeItem = OnInitializeItem;
        m_cellList = m_scWrap.InitChilds<ForceRankActiveRankInfoCell>(m_rankInfoCell, 1, 6, 0, m_nHeight, false);
        m_scWrap.InitWrapInfo(m_nHeight,"");
    }

    public void SetPageData(int rankType)
    {
        m_rankType = rankType;
        m_cfgList = GetRankList(rankType);
        if (m_labelTips != null)
        {
            if ((byte)rankType == (byte)Protocol.RankListType.RANK_LIGHTSPEAR_COST)
            {
                m_labelTips.text = CConfig.CString.GetStr("str_forcerank_tips_cost");
            }
            else
            {
                m_labelTips.text = CConfig.CString.GetStr("str_forcerank_tips_force");
            }
            // The tip text is chosen in both cases but is visible only when there are no entries.
            Utils.SetActiveSafety(m_labelTips, m_cfgList.Count == 0);
        }
        InitScrollViewWrapInfo();
    }

    List<CRankUnitData> GetRankList(int rankType)
    {
        List<CRankUnitData> cfgList = new List<CRankUnitData>();
        // When no info exists for the type, the empty list created above is returned.
        CRankInfoUnitData crankInfo = CData.rankData.GetRankInfoByType((byte)rankType);
        if (crankInfo != null)
        {
            cfgList = crankInfo.GetAllData();
        }
        return cfgList;
    }


    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go != null)
        {
            go.SetActive(true);
            // A negative realIndex leaves the row active without binding any data.
            if (realIndex < 0) return;
            int dataIndex = realIndex;
            // The loop runs once and looks up the child named "0", the single cell in each wrapped
            // row.
            for (int i = 0; i < 1; i++)
            {
                Transform child = go.transform.FindChild(i.ToString());
                if (child != null)
                {
                    ForceRankActiveRankInfoCell js = child.GetComponent<ForceRankActiveRankInfoCell>();
                    if (js != null)
                    {
                        js.gameObject.SetActive(true);
                        // Indexes outside the data hide the cell and its row; with five entries,
                        // realIndex 5 is hidden.
                        if (dataIndex < m_cfgList.Count && dataIndex >= 0)
                        {
                            js.SetCellData(m_cfgList[dataIndex], m_rankType);
                        }
                        else
                        {
                            js.gameObject.SetActive(false);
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

    void InitScrollViewWrapInfo()
    {
        SpringPanel sp = m_rankInfoScrollView.GetComponent<SpringPanel>();
        if (sp != null)
        {
            // The SpringPanel is removed so that any spring motion still running cannot move the
            // view after the reset below.
            Destroy(sp);
        }
        m_rankInfoScrollView.transform.localPosition = m_scViewPos;
        UIPanel up = m_rankInfoScrollView.GetComponent<UIPanel>();
        if (up != null)
        {
            // A zero clip offset, together with the restored position, shows the list from its
            // top.
            up.clipOffset = Vector2.zero;
        }
        m_scWrap.minIndex = 0;
        // maxIndex is set to the count itself; a realIndex equal to the count fails the range
        // check in OnInitializeItem and is hidden.
        m_scWrap.maxIndex = m_cfgList.Count;
        // Re-sorts the wrapped rows from the reset position once the new bounds are set.
        m_scWrap.SortBasedOnScrollMovement();
    }
}
