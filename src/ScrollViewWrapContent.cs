using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A long list shown with a few pooled lines under a UIScrollView. InitChilds builds the lines
/// (children named "0", "1" ... holding the cells named "0", "1" ...); InitWrapInfo gives the
/// spacing of the lines along the scroll direction. SortBasedOnScrollMovement puts the lines back
/// at the start, line i holding data index (realIndex) i. While the view scrolls, a line that
/// leaves one end of the view moves to the other end with the next index, as long as that index
/// stays within [minIndex, maxIndex] (no limit when they are equal); onInitializeItem is called
/// for every line placed, and the owner fills or hides it from realIndex.
/// </summary>
public class ScrollViewWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public OnInitializeItem onInitializeItem;

    public int minIndex = 0;
    public int maxIndex = 0;

    private int m_nItemSize = 100;
    private UIScrollView m_scrollView = null;
    private List<Transform> m_lstLine = new List<Transform>();

    /// <summary>
    /// Makes a grid of nColumns x nRows cells cloned from goCell: a vertical list has nRows lines of
    /// nColumns cells nCellWidth apart, a horizontal one nColumns lines of nRows cells nCellHeight
    /// apart; returns the cells' T components, line by line. With bDragScroll each cell also drags
    /// the scroll view.
    /// </summary>
    public List<T> InitChilds<T>(GameObject goCell, int nColumns, int nRows, int nCellWidth = 0, int nCellHeight = 0, bool bDragScroll = true) where T : Component
    {
        FindScrollView(string.Empty);
        bool bHorizontal = IsHorizontal();
        int nLineCount = bHorizontal ? nColumns : nRows;
        int nPerLine = bHorizontal ? nRows : nColumns;
        List<T> lstCell = new List<T>();
        for (int i = 0; i < nLineCount; ++i)
        {
            GameObject goLine = NGUITools.AddChild(gameObject);
            goLine.name = i.ToString();
            m_lstLine.Add(goLine.transform);
            for (int j = 0; j < nPerLine; ++j)
            {
                GameObject go = NGUITools.AddChild(goLine, goCell);
                go.name = j.ToString();
                go.SetActive(true);
                go.transform.localScale = goCell.transform.localScale;
                go.transform.localPosition = bHorizontal ? new Vector3(0f, -j * nCellHeight, 0f) : new Vector3(j * nCellWidth, 0f, 0f);
                if (bDragScroll && null == go.GetComponent<UIDragScrollView>())
                {
                    go.AddComponent<UIDragScrollView>().scrollView = m_scrollView;
                }
                T cell = go.GetComponent<T>();
                if (null != cell)
                {
                    lstCell.Add(cell);
                }
            }
        }
        return lstCell;
    }

    /// <summary>
    /// nItemSize is the distance between two lines; strScrollViewPath names the scroll view from
    /// this object's parent when it is not the nearest one above.
    /// </summary>
    public void InitWrapInfo(int nItemSize, string strScrollViewPath = "")
    {
        m_nItemSize = nItemSize;
        FindScrollView(strScrollViewPath);
    }

    public void SortBasedOnScrollMovement()
    {
        bool bHorizontal = IsHorizontal();
        for (int i = 0; i < m_lstLine.Count; ++i)
        {
            m_lstLine[i].localPosition = bHorizontal ? new Vector3(i * m_nItemSize, 0f, 0f) : new Vector3(0f, -i * m_nItemSize, 0f);
            UpdateItem(m_lstLine[i], i);
        }
    }

    /// <summary>
    /// Fills the lines again for new data; bSort also puts them back at the start.
    /// </summary>
    public void UpdateCellData(bool bSort)
    {
        if (bSort)
        {
            SortBasedOnScrollMovement();
            return;
        }
        UpdateCurrItems();
    }

    public void UpdateCurrItems()
    {
        for (int i = 0; i < m_lstLine.Count; ++i)
        {
            UpdateItem(m_lstLine[i], i);
        }
    }

    void Update()
    {
        if (m_lstLine.Count == 0 || m_nItemSize <= 0 || null == m_scrollView || null == m_scrollView.panel)
        {
            return;
        }

        bool bHorizontal = IsHorizontal();
        float fCenter = GetViewCenter(transform, m_scrollView.panel, bHorizontal);
        float fExtents = m_nItemSize * m_lstLine.Count * 0.5f;
        for (int i = 0; i < m_lstLine.Count; ++i)
        {
            Transform line = m_lstLine[i];
            Vector3 pos = line.localPosition;
            float fPos = bHorizontal ? pos.x : -pos.y;
            float fDistance = fPos - (bHorizontal ? fCenter : -fCenter);
            float fMove = 0f;
            if (fDistance < -fExtents)
            {
                fMove = fExtents * 2f;
            }
            else if (fDistance > fExtents)
            {
                fMove = -fExtents * 2f;
            }
            if (fMove == 0f)
            {
                continue;
            }

            int nRealIndex = Mathf.RoundToInt((fPos + fMove) / m_nItemSize);
            if (minIndex != maxIndex && (nRealIndex < minIndex || nRealIndex > maxIndex))
            {
                continue;
            }
            line.localPosition = bHorizontal ? new Vector3(pos.x + fMove, pos.y, pos.z) : new Vector3(pos.x, pos.y - fMove, pos.z);
            UpdateItem(line, i);
        }
    }

    private void UpdateItem(Transform line, int nWrapIndex)
    {
        if (null == onInitializeItem)
        {
            return;
        }
        float fPos = IsHorizontal() ? line.localPosition.x : -line.localPosition.y;
        int nRealIndex = m_nItemSize > 0 ? Mathf.RoundToInt(fPos / m_nItemSize) : nWrapIndex;
        onInitializeItem(line.gameObject, nWrapIndex, nRealIndex);
    }

    private void FindScrollView(string strScrollViewPath)
    {
        if (!string.IsNullOrEmpty(strScrollViewPath) && null != transform.parent)
        {
            Transform t = transform.parent.FindChild(strScrollViewPath);
            if (null != t)
            {
                m_scrollView = t.GetComponent<UIScrollView>();
            }
        }
        // The nearest scroll view held by this object or one above it (the one its owner moves).
        for (Transform t = transform; null == m_scrollView && null != t; t = t.parent)
        {
            UIScrollView[] held = t.GetComponents<UIScrollView>();
            m_scrollView = held.Length > 0 ? held[0] : null;
        }
        if (null == m_scrollView)
        {
            m_scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        }
    }

    private bool IsHorizontal()
    {
        return null != m_scrollView && m_scrollView.movement == UIScrollView.Movement.Horizontal;
    }

    /// <summary>
    /// Centre of the panel's visible area along the scroll axis, in t's local space.
    /// </summary>
    internal static float GetViewCenter(Transform t, UIPanel panel, bool bHorizontal)
    {
        Vector3[] corners = panel.worldCorners;
        Vector3 center = t.InverseTransformPoint((corners[0] + corners[2]) * 0.5f);
        return bHorizontal ? center.x : center.y;
    }
}
