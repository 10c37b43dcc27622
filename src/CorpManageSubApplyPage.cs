/*
 * Lists pending join applications in a recycling scroll view. Awake builds a pool of rows from the
 * hidden template and records the scroll view's starting position. UpdateDisplay resets the
 * scroll, loads the application list into m_lstCorpsData, toggles the empty tip and asks the wrap
 * content to re-sort. The wrap content then calls OnInitializeItem per row, which binds the cell
 * to the entry at realIndex or hides the row when that index has no data.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 军团管理子界面->加入申请
/// </summary>
public class CorpManageSubApplyPage : MonoBehaviour
{
    private UIScrollView memberScrollView;
    private GameObject goMemberInfoCell;
    private ScrollViewWrapContent m_scWrap;

    private List<CorpManageApplyDetailCell> memberList = new List<CorpManageApplyDetailCell>();

    /// <summary>
    /// The same row height is passed to both InitChilds and InitWrapInfo.
    /// </summary>
    private int nHeight = 58;

    private Vector3 m_scViewPos = Vector3.zero;

    void Awake()
    {
        memberScrollView = transform.FindChild("ApplyUserList/Scroll View").GetComponent<UIScrollView>();
        goMemberInfoCell = transform.FindChild("ApplyUserList/ApplyMemberCell").gameObject;
        goMemberInfoCell.SetActive(false);

        m_scWrap = memberScrollView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        m_scWrap.onInitializeItem = OnInitializeItem;
        memberList = m_scWrap.InitChilds<CorpManageApplyDetailCell>(goMemberInfoCell, 1, 20, 0, nHeight);

        m_scViewPos = memberScrollView.transform.localPosition;

        m_scWrap.InitWrapInfo(nHeight);

        goNoInfoTips = transform.FindChild("txtTips").gameObject;
    }

    public void UpdateDisplay()
    {
        // Destroying any running SpringPanel stops spring motion from moving the list after its
        // position and clip offset are put back to the saved start.
        SpringPanel springPan = memberScrollView.GetComponent<SpringPanel>();
        if (springPan != null)
        {
            Object.Destroy(springPan);
        }
        memberScrollView.transform.localPosition = m_scViewPos;

        UIPanel panel = memberScrollView.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }
        //更新人员信息
        m_lstCorpsData = CData.corps.GetCorpApplyDetailsList();
        // The no-data tip is shown only when the list is empty.
        if(m_lstCorpsData.Count == 0)
        {
            goNoInfoTips.SetActive(true);
        }
        else
        {
            goNoInfoTips.SetActive(false);
        }

        m_scWrap.minIndex = 0;
        m_scWrap.maxIndex = m_lstCorpsData.Count;
        m_scWrap.SortBasedOnScrollMovement();
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go != null)
        {

            go.SetActive(true);

            // A negative index leaves the row active but does not bind it.
            if (realIndex < 0)
            {
                return;
            }

            int nIndex = realIndex;

            // Each row is looked up as holding a single cell, named "0", so the loop runs once.
            for (int i = 0; i < 1; ++i)
            {
                Transform childTransform = go.transform.FindChild(i.ToString());
                if (childTransform != null)
                {
                    CorpManageApplyDetailCell item = childTransform.GetComponent<CorpManageApplyDetailCell>();

                    if (item != null)
                    {
                        item.gameObject.SetActive(true);
                        //检测nIndex是否有效
                        if (nIndex < m_lstCorpsData.Count && nIndex >= 0)
                        {
                            item.data = m_lstCorpsData[nIndex];
                        }
                        else
                        {
                            item.gameObject.SetActive(false);
                            // When the first cell has no data, the whole row is hidden as well.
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

    /// <summary>
    /// Filled by UpdateDisplay and read by OnInitializeItem, so it has to be refreshed before
    /// SortBasedOnScrollMovement runs.
    /// </summary>
    private GameObject goNoInfoTips;
    private List<CCorpsApplyDetailUnitData> m_lstCorpsData = new List<CCorpsApplyDetailUnitData>();

}
