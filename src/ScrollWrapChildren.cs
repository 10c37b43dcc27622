using UnityEngine;

/// <summary>
/// Reuses the rows placed under it, itemSize apart, in a vertical UIScrollView. When the view
/// scrolls, a row that leaves the top moves to the bottom (isUp false: the next entry) and a row
/// that leaves the bottom moves to the top (isUp true: the previous entry); onInitializeItem
/// refills the row, and if it calls StopWrap(true) (no entry left that way) the row stays where
/// it was.
/// </summary>
public class ScrollWrapChildren : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex, bool isUp);

    public OnInitializeItem onInitializeItem;

    public int itemSize = 100;

    private bool m_bStopWrap = false;

    public void StopWrap(bool bStop)
    {
        m_bStopWrap = bStop;
    }

    void Update()
    {
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        int nCount = transform.childCount;
        if (itemSize <= 0 || nCount == 0 || null == scrollView || null == scrollView.panel || null == onInitializeItem)
        {
            return;
        }

        float fExtents = itemSize * nCount * 0.5f;
        float fCenter = ScrollViewWrapContent.GetViewCenter(transform, scrollView.panel, false);
        for (int i = 0; i < nCount; ++i)
        {
            Transform child = transform.GetChild(i);
            Vector3 pos = child.localPosition;
            float fDistance = pos.y - fCenter;
            bool bUp;
            if (fDistance > fExtents)
            {
                bUp = false;
            }
            else if (fDistance < -fExtents)
            {
                bUp = true;
            }
            else
            {
                continue;
            }

            float fMove = bUp ? fExtents * 2f : -fExtents * 2f;
            child.localPosition = new Vector3(pos.x, pos.y + fMove, pos.z);
            m_bStopWrap = false;
            onInitializeItem(child.gameObject, i, Mathf.RoundToInt(-(pos.y + fMove) / itemSize), bUp);
            if (m_bStopWrap)
            {
                child.localPosition = pos;
            }
        }
    }
}
