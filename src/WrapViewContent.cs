using UnityEngine;

/// <summary>
/// Wraps the item children placed under it in rows itemSize apart (as many per row as the owner
/// lays out) inside a UIScrollView: when the view scrolls, a child whose row leaves one end of the
/// view moves to the other end, as long as its new row (realIndex, counted from the highest child
/// as the wrap first saw them) stays within 0 .. dataCount - 1,
/// and onInitializeItem(child, its sibling index, its row) lets the owner fill it.
/// </summary>
public class WrapViewContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public OnInitializeItem onInitializeItem;

    public int itemSize = 100;
    public int dataCount = 0;

    // Height of row 0: the highest child's when the wrap first sees its children.
    private bool m_bHasOrigin = false;
    private float m_fOrigin = 0f;

    void Update()
    {
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (itemSize <= 0 || transform.childCount == 0 || null == scrollView || null == scrollView.panel)
        {
            return;
        }

        // Rows are counted down from the highest child.
        float fTop = float.MinValue;
        float fBottom = float.MaxValue;
        for (int i = 0; i < transform.childCount; ++i)
        {
            float y = transform.GetChild(i).localPosition.y;
            fTop = Mathf.Max(fTop, y);
            fBottom = Mathf.Min(fBottom, y);
        }
        if (!m_bHasOrigin)
        {
            m_bHasOrigin = true;
            m_fOrigin = fTop;
        }
        int nRowCount = Mathf.RoundToInt((fTop - fBottom) / itemSize) + 1;
        float fExtents = itemSize * nRowCount * 0.5f;
        float fCenter = ScrollViewWrapContent.GetViewCenter(transform, scrollView.panel, false);

        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            Vector3 pos = child.localPosition;
            float fDistance = pos.y - fCenter;
            float fMove = 0f;
            if (fDistance > fExtents)
            {
                fMove = -fExtents * 2f;
            }
            else if (fDistance < -fExtents)
            {
                fMove = fExtents * 2f;
            }
            if (fMove == 0f)
            {
                continue;
            }

            int nRealIndex = Mathf.RoundToInt((m_fOrigin - (pos.y + fMove)) / itemSize);
            if (nRealIndex < 0 || nRealIndex >= dataCount)
            {
                continue;
            }
            child.localPosition = new Vector3(pos.x, pos.y + fMove, pos.z);
            if (null != onInitializeItem)
            {
                onInitializeItem(child.gameObject, i, nRealIndex);
            }
        }
    }
}
