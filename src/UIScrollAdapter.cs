/*
 * Tracks which child of a scrolling list sits nearest the centre of its clipping panel. Attach
 * reuses or adds the component and calls Init. Init finds the parent UIPanel and the UIScrollView
 * under it, and assigns its own handlers to the panel's clip-move callback and the view's
 * drag-finished callback. It also records the children present at that moment. On each clip move,
 * UpdateUI reports each item's distance from centre through onUpdateItem. When a drag ends, it
 * reports the centre index and the indices half a panel to either side through onScrollFinish.
 * Only horizontal movement computes these indices.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 水平滚动列表
/// </summary>
public class UIScrollAdapter : MonoBehaviour {
    public delegate void OnUpdateItem(int itemIdx, float interpolate);
    public delegate void OnScrollFinish(int centerIdx, int lhIdx, int rhIdx);

    //================================================================
    float itemWidth;                //单物体宽
    float itemHeight;               //单物体高

    Transform m_trans;
    UIPanel m_panel;
    UIScrollView m_scroll;
    bool m_bHorizontal;             //true 水平，false垂直

    List<Transform> m_lstChild = new List<Transform>();

    OnUpdateItem onUpdateItem;
    OnScrollFinish onScrollFinish;

    //================================================================
    public static UIScrollAdapter Attach(GameObject goAdatper, Vector3 itemSize, OnUpdateItem onUpdateItem = null, OnScrollFinish onScrollFinish = null) {
        UIScrollAdapter helper = goAdatper.GetComponent<UIScrollAdapter>();
        if (helper == null) {
            helper = goAdatper.AddComponent<UIScrollAdapter>();
        }

        helper.Init(itemSize.x, itemSize.y, onUpdateItem, onScrollFinish);

        return helper;
    }

    /// <summary>
    /// The callbacks are assigned, not added, so any earlier handler on the panel or scroll view is
    /// replaced. Without a parent panel or scroll view, UpdateUI does nothing.
    /// </summary>
    void Init(float itemWidth, float itemHeight, OnUpdateItem onUpdateItem, OnScrollFinish onScrollFinish) {
        if (transform == null) {
            return;
        }

        this.itemWidth = itemWidth;
        this.itemHeight = itemHeight;

        this.onUpdateItem = onUpdateItem;
        this.onScrollFinish = onScrollFinish;

        m_trans = transform;

        m_panel = NGUITools.FindInParents<UIPanel>(transform);
        if (m_panel != null) {
            m_panel.onClipMove = OnMove;
            m_scroll = Utils.FindChildComponentByPath<UIScrollView>(m_panel.transform, null, true);
            if (m_scroll != null) {
                m_bHorizontal = m_scroll.movement == UIScrollView.Movement.Horizontal;
                m_scroll.onDragFinished = OnScrollStop;
            }
        }

        // The children are recorded once here, so children added later are ignored until Init runs
        // again.
        ResetList();
        UpdateUI();
    }

    void OnMove(UIPanel panel) {
        UpdateUI();
    }

    void OnScrollStop() {
        UpdateUI(true);
    }

    /// <summary>
    /// When bStopDrag is false, only the per-item callback fires. When it is true, only the finish
    /// callback fires. In the vertical direction, the scan is skipped and the finish callback gets
    /// index 0 three times.
    /// </summary>
    void UpdateUI(bool bStopDrag = false) {
        if (m_lstChild.Count == 0 || m_scroll == null) {
            return;
        }

        var corners = m_panel.localCorners;
        int idx = 0;
        int idx_l = 0;
        int idx_r = 0;
        if (m_bHorizontal) {
            var offset = m_panel.clipOffset.x;
            // Half the panel width, taken from the x of the left and right corners.
            var panelCenter = (corners[2].x - corners[0].x) / 2;
            // The starting bound is unlimited, so the nearest item always becomes the
            // centre.
            var newOffsetX = float.MaxValue;
            // This is the number of items that fit in half the panel. For example, a half-width of
            // 300 with items 100 wide gives 3.
            var len = Mathf.RoundToInt(panelCenter / itemWidth);
            for (int i = 0; i < m_lstChild.Count; i++) {
                var trans = m_lstChild[i];
                if (trans == null) {
                    continue;
                }

                // Distance is measured from the clip offset to each child's local x. Divided by
                // the half-width, it gives 0 for an item at the centre and 1 for one at the edge.
                float itemOffset = Mathf.Abs(offset - trans.localPosition.x);
                if (itemOffset < newOffsetX) {
                    newOffsetX = itemOffset;
                    idx = CalIndex(i);
                }

                if (!bStopDrag && onUpdateItem != null) {
                    float interpolate = itemOffset / panelCenter;
                    onUpdateItem(i, interpolate);
                }
            }

            // The side indices are taken len items away and clamped. For example, with centre 5,
            // len 3 and 7 children, left is 2 and right is 8, which clamps to 6.
            idx_l = idx - len;
            idx_l = CalIndex(idx_l);
            idx_r = idx + len;
            idx_r = CalIndex(idx_r);
        }
        if (bStopDrag && onScrollFinish != null) {
            onScrollFinish(idx, idx_l, idx_r);
        }
    }

    /// <summary>
    /// Null children are skipped, so list positions can differ from sibling indices.
    /// </summary>
    void ResetList() {
        m_lstChild.Clear();
        for (int i = 0; i < m_trans.childCount; i++) {
            var child = m_trans.GetChild(i);
            if (child != null) {
                m_lstChild.Add(child);
            }
        }
    }

    /// <summary>
    /// The index is clamped to the range 0 to Count - 1. UpdateUI returns earlier for an empty
    /// list, so the lower bound here is always a valid position.
    /// </summary>
    int CalIndex(int idx) {
        if (idx >= m_lstChild.Count) {
            idx = m_lstChild.Count - 1;
        }

        if (idx < 0) {
            idx = 0;
        }

        return idx;
    }
}
