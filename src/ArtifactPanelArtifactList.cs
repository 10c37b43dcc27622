/*
 * Builds and drives the horizontal artifact strip. UpdateUI reloads artifact data in config order
 * and works out the selectable range and which index gets the next-unlock flag. It then creates or
 * refreshes one item per artifact from a hidden template and attaches a scroll adapter. Selection
 * goes through CenterOnItem, reached from ClickArtifactItem, InitFirstSelectItem or the adapter's
 * scroll-finish callback. CenterOnItem springs the scroll panel to the item, marks it selected and
 * dispatches "event_artifact_select" with its artifact ID. Indexes above m_nMaxSelectIdx cannot be
 * selected, and scrolling past them snaps back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArtifactPanelArtifactList : MonoBehaviour
{
    private GameObject m_goArtifactItem;
    private GameObject m_goScrollAdapter;
    private UIPanel m_panelScroll;
    /// <summary>
    /// Highest selectable index, set to 9 by ResetDataList.
    /// </summary>
    private int m_nMaxSelectIdx;
    /// <summary>
    /// Index whose item is flagged as next to unlock.
    /// </summary>
    private int m_nNextUnlockIdx;
    /// <summary>
    /// Currently centred index; it is -1 after a reset, so the next centring always reselects.
    /// </summary>
    private int m_nCenterIdx;
    private List<CArtifactUnitData> m_lstArtifactData = new List<CArtifactUnitData>();
    /// <summary>
    /// Items line up with m_lstArtifactData by index.
    /// </summary>
    private List<ArtifactPanelArtifactListItem> m_lstArtifactItem = new List<ArtifactPanelArtifactListItem>();

    private void Awake()
    {
        this.CreateUI();
    }

    private void CreateUI()
    {
        Utils.AttachGameObjectByPath(ref this.m_goArtifactItem, base.transform, "Scroll View/ArtifactItem", false, true);
        Utils.AttachGameObjectByPath(ref this.m_goScrollAdapter, base.transform, "Scroll View/ScrollAdapter", false, true);
        Utils.AttachComponentByPath<UIPanel>(ref this.m_panelScroll, base.transform, "Scroll View", false, true);
        // The template stays hidden; items are clones added under the scroll adapter.
        Utils.SetActiveSafety(this.m_goArtifactItem, false);
    }

    private void GenerateScrollItems()
    {
        UIWidget itemWidget = this.m_goArtifactItem.GetComponent<UIWidget>();
        int nStartX = 0;
        int width = itemWidget.width;
        int height = itemWidget.height;
        for (int i = 0; i < this.m_lstArtifactData.Count; i++)
        {
            // Null data entries are skipped, so no item is made or updated at that index.
            if (this.m_lstArtifactData[i] != null)
            {
                CArtifactUnitData data = this.m_lstArtifactData[i];
                // A new item is cloned when none exists at this index; otherwise the existing item
                // is updated in place.
                if (((i >= this.m_lstArtifactItem.Count) || (this.m_lstArtifactItem[i] == null)) || (i >= this.m_lstArtifactItem.Count))
                {
                    GameObject goItem = NGUITools.AddChild(this.m_goScrollAdapter, this.m_goArtifactItem);
                    // Item i sits at x = width * i; with a width of 200, the third item is at 400.
                    goItem.transform.localPosition = new Vector3((float) (nStartX + (width * i)), 0f, 0f);
                    ArtifactPanelArtifactListItem item = goItem.GetComponent<ArtifactPanelArtifactListItem>();
                    if (item != null)
                    {
                        // The flag is true only at the next-unlock index.
                        item.SetData(data, i, this.m_nNextUnlockIdx == i);
                        ((Component) item).gameObject.SetActive(true);
                    }
                    this.m_lstArtifactItem.Add(item);
                    if (i < this.m_lstArtifactItem.Count)
                    {
                        this.m_lstArtifactItem[i] = item;
                    }
                    else
                    {
                        this.m_lstArtifactItem.Add(item);
                    }
                }
                else
                {
                    this.m_lstArtifactItem[i].SetData(data, i, this.m_nNextUnlockIdx == i);
                }
            }
        }
        // The adapter gets the cell size and calls OnScrollFinish when scrolling stops.
        UIScrollAdapter.Attach(this.m_goScrollAdapter, new Vector3((float) width, (float) height, 0f), null, new UIScrollAdapter.OnScrollFinish(this.OnScrollFinish));
    }

    public void InitFirstSelectItem()
    {
        int itemIdx = -1;
        for (int i = 0; i < this.m_lstArtifactItem.Count; i++)
        {
            ArtifactPanelArtifactListItem item = this.m_lstArtifactItem[i];
            if (item != null)
            {
                // Once an index is chosen, the loop stops at the next non-null item.
                if (itemIdx >= 0)
                {
                    break;
                }
                // With nothing unlocked yet the first item is chosen. Otherwise the last refined
                // artifact, then the last unlocked artifact, is searched for, and the first match
                // wins.
                if (CData.artifact.nNextUnlockArtifactID == 0)
                {
                    // Example: with items for IDs a, b, c, last refined c and next unlock b, item
                    // 1 matches b first and is chosen.
                    itemIdx = 0;
                }
                else if ((CData.artifact.nLastRefineArtifactID != 0) && (item.GetArtifactID() == CData.artifact.nLastRefineArtifactID))
                {
                    itemIdx = i;
                }
                else if (item.GetArtifactID() == CData.artifact.nNextUnlockArtifactID)
                {
                    itemIdx = i;
                }
            }
        }
        // With no match, nothing is selected.
        if (itemIdx >= 0)
        {
            this.ClickArtifactItem(itemIdx);
        }
    }

    public void ClickArtifactItem(int itemIdx)
    {
        // With 12 items, indexes 10 and 11 are ignored, because only 0 to 9 are selectable.
        if ((itemIdx >= 0) && ((itemIdx < this.m_lstArtifactItem.Count) && (itemIdx <= this.m_nMaxSelectIdx)))
        {
            this.CenterOnItem(itemIdx);
        }
    }

    private void CenterOnItem(int centerIdx)
    {
        ArtifactPanelArtifactListItem item = this.m_lstArtifactItem[centerIdx];
        if (item != null)
        {
            GameObject target = ((Component) item).gameObject;
            // Nothing happens, not even the select event, unless the scroll panel clips.
            if ((target != null) && ((this.m_panelScroll != null) && (this.m_panelScroll.clipping != UIDrawCall.Clipping.None)))
            {
                UIScrollView scrollView = ((Component) this.m_panelScroll).GetComponent<UIScrollView>();
                // The item's position in panel space, negated; springing the panel there brings
                // the item to the panel's origin.
                Vector3 pos = -this.m_panelScroll.cachedTransform.InverseTransformPoint(target.transform.position);
                // On an axis the scroll view cannot move, the panel keeps its current position.
                if (!scrollView.canMoveHorizontally)
                {
                    pos.x = this.m_panelScroll.cachedTransform.localPosition.x;
                }
                if (!scrollView.canMoveVertically)
                {
                    pos.y = this.m_panelScroll.cachedTransform.localPosition.y;
                }
                SpringPanel.Begin(this.m_panelScroll.cachedGameObject, pos, 15f);
                // Selection visuals change only when the centre changes. The event is sent every
                // time, and ArtifactPanel filters out repeats.
                if (this.m_nCenterIdx != centerIdx)
                {
                    this.m_nCenterIdx = centerIdx;
                    this.SelectItem(centerIdx);
                }
                EventDispatcher.GameWorld.DispatchEvent("event_artifact_select", new object[] { item.GetArtifactID() });
            }
        }
    }

    private void OnScrollFinish(int centerIdx, int lhIdx, int rhIdx)
    {
        // The callback is ignored if any index reported by the adapter is out of range.
        if ((centerIdx < this.m_lstArtifactItem.Count) && ((lhIdx < this.m_lstArtifactItem.Count) && (rhIdx < this.m_lstArtifactItem.Count)))
        {
            // For example, a scroll ending centred on 12 snaps back to 9.
            if (centerIdx > this.m_nMaxSelectIdx)
            {
                centerIdx = this.m_nMaxSelectIdx;
            }
            this.CenterOnItem(centerIdx);
        }
    }

    private void ResetDataList()
    {
        this.m_lstArtifactData.Clear();
        List<int> artifactIDList = CConfig.Artifact.GetArtifactIDList();
        int nLastIdx = artifactIDList.Count - 1;
        this.m_nMaxSelectIdx = 9;
        this.m_nNextUnlockIdx = 0;
        if (CData.artifact.nNextUnlockArtifactID != 0)
        {
            // The next-unlock flag goes one past the index of nNextUnlockArtifactID, unless that
            // is the last index. Found at 3 gives 4, found at the last index stays there, and an
            // ID not in the list (IndexOf -1) gives 0.
            this.m_nNextUnlockIdx = artifactIDList.IndexOf(CData.artifact.nNextUnlockArtifactID);
            if (this.m_nNextUnlockIdx < nLastIdx)
            {
                this.m_nNextUnlockIdx++;
            }
        }
        this.m_nCenterIdx = -1;
        for (int i = 0; i < artifactIDList.Count; i++)
        {
            // One entry per config ID, null or not, keeps indexes aligned with the config order.
            CArtifactUnitData artifactDataByID = CData.artifact.GetArtifactDataByID(artifactIDList[i]);
            this.m_lstArtifactData.Add(artifactDataByID);
        }
    }

    private void SelectItem(int centerIdx)
    {
        for (int i = 0; i < this.m_lstArtifactItem.Count; i++)
        {
            ArtifactPanelArtifactListItem item = this.m_lstArtifactItem[i];
            // Exactly one index, the centre, is marked selected.
            item.SelectMe(i == centerIdx);
        }
    }

    public void UpdateUI()
    {
        // Data and indexes must be reset first, because GenerateScrollItems reads them. CreateUI
        // re-resolves references and hides the template again.
        this.ResetDataList();
        this.CreateUI();
        this.GenerateScrollItems();
    }
}
