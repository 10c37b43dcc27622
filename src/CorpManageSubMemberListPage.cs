/*
 * Shows the player's guild members in a recycled scrolling list. Awake builds a fixed pool of row
 * objects from a hidden template cell and registers OnInitializeItem with ScrollViewWrapContent.
 * UpdateDisplay puts the scroll view back at its starting offset, takes a new snapshot of the
 * member list and sets the wrap index range. The wrap component then calls OnInitializeItem to
 * bind each visible row to its member by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CorpManageSubMemberListPage : MonoBehaviour
{
    private UIScrollView memberScrollView = null;

    private GameObject goMemberInfoCell = null;

    private ScrollViewWrapContent m_scWrap;

    /// <summary>
    /// Rows created from the template; only a fixed number exist, and they are reused as the list
    /// scrolls.
    /// </summary>
    private List<CorpManageMemberCell> memberList = new List<CorpManageMemberCell>();

    private int nHeight = 45;

    /// <summary>
    /// Resting position of the scroll view from the prefab, used by UpdateDisplay to scroll back to
    /// the top.
    /// </summary>
    private Vector3 m_scViewPos = Vector3.zero;

    private List<CCorpsMemberUnitData> m_lstCorpsData = new List<CCorpsMemberUnitData>();

    private void Awake()
    {
        this.memberScrollView = base.transform.FindChild("MemberList/Scroll View").GetComponent<UIScrollView>();
        this.goMemberInfoCell = base.transform.FindChild("MemberList/MemberCell").gameObject;
        // The template is only a source to copy from, so it is hidden and never shows as a row
        // itself.
        this.goMemberInfoCell.SetActive(false);
        this.m_scWrap = this.memberScrollView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        this.m_scWrap.onInitializeItem = new ScrollViewWrapContent.OnInitializeItem(this.OnInitializeItem);
        this.memberList = this.m_scWrap.InitChilds<CorpManageMemberCell>(this.goMemberInfoCell, 1, 20, 0, this.nHeight, false);
        this.m_scViewPos = this.memberScrollView.transform.localPosition;
        this.m_scWrap.InitWrapInfo(this.nHeight, string.Empty);
    }

    /// <summary>
    /// Does nothing when the player's guild cannot be found, so the previous list stays on screen.
    /// </summary>
    public void UpdateDisplay()
    {
        CCorpsUnitData corpInfoByID = CData.corps.GetCorpInfoByID(CData.playerInfo.nCorpsID);
        if (corpInfoByID != null)
        {
            // Removing any SpringPanel stops a scroll animation still in progress, so it cannot
            // pull the view away from the position restored on the next line.
            SpringPanel springPanel = this.memberScrollView.GetComponent<SpringPanel>();
            if (springPanel != null)
            {
                UnityEngine.Object.Destroy(springPanel);
            }
            this.memberScrollView.transform.localPosition = this.m_scViewPos;
            UIPanel uiPanel = this.memberScrollView.GetComponent<UIPanel>();
            if (uiPanel != null)
            {
                // The clip offset has to be reset along with the position; otherwise the visible
                // window and the row content would be misaligned.
                uiPanel.clipOffset = Vector2.zero;
            }
            this.m_lstCorpsData = corpInfoByID.GetAlllMembers();
            this.m_scWrap.minIndex = 0;
            // maxIndex is set to Count, so with 5 members realIndex runs from 0 to 5. Index 5 is
            // caught by the bounds check in OnInitializeItem.
            this.m_scWrap.maxIndex = this.m_lstCorpsData.Count;
            this.m_scWrap.SortBasedOnScrollMovement();
        }
    }

    /// <summary>
    /// Binds the data for row realIndex into the pooled object go. A negative realIndex returns
    /// early and leaves the row active with its old content.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go != null)
        {
            go.SetActive(true);
            if (realIndex < 0)
            {
                return;
            }
            int nDataIndex = realIndex;
            int nCol = 0;
            // Runs once per row, only for the child named "0", because each row holds one cell.
            while (nCol < 1)
            {
                Transform childTrans = go.transform.FindChild("" + nCol);
                if (childTrans != null)
                {
                    CorpManageMemberCell memberCell = childTrans.GetComponent<CorpManageMemberCell>();
                    if (memberCell != null)
                    {
                        memberCell.gameObject.SetActive(true);
                        if (nDataIndex < this.m_lstCorpsData.Count && nDataIndex >= 0)
                        {
                            memberCell.data = this.m_lstCorpsData[nDataIndex];
                        }
                        else
                        {
                            // An index past the end hides the cell, and because this is column 0
                            // it also hides the whole row. Example: 5 members and realIndex 5
                            // leaves that row hidden.
                            memberCell.gameObject.SetActive(false);
                            if (nCol == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                }
                nCol++;
            }
        }
    }
}
