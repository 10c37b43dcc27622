/*
 * Virtualised NGUI list: a pool of count item views scrolls over a longer data list by recycling
 * views that leave the panel. Init caches direction and item size from the template via
 * CacheScrollView and scrolls to startIdx. It then places each pooled item at its data index times
 * the item size and binds its data. When the data outnumbers the pool, the panel's onClipMove runs
 * WrapContent, which moves far-off items across the pool's span and rebinds them to the data at
 * their new index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyExtensionMethod
{
    public class WrapList<T1, T2> where T1 : MonoBehaviour, IItem<T2>
    {
        private readonly List<T1> m_itemList = new List<T1>();
        private List<T2> m_dataList = new List<T2>();
        private readonly Transform m_parent;
        private readonly GameObject m_cell;

        private readonly UIScrollView m_scrollview;
        private readonly UIPanel m_svPanel;
        /// <summary>
        /// Captured at construction so each Init positions from these, not from the current scroll,
        /// and repeated calls do not accumulate.
        /// </summary>
        private readonly Vector3 m_pos;
        private readonly Vector2 m_offset;
        private bool m_isHorizontal;

        /// <summary>
        /// Range of data indices WrapContent may bind: m_maxIndex is the last data index, and
        /// m_minIndex comes from Init.
        /// </summary>
        private int m_maxIndex;
        private int m_minIndex;

        private int m_itemSize = 1;

        public WrapList( UIScrollView sv, Transform parent, GameObject cell )
        {
            m_scrollview = sv;
            m_parent = parent;
            m_cell = cell;
            m_svPanel = sv.GetComponent<UIPanel>();
            m_pos = sv.transform.localPosition;
            m_offset = m_svPanel.clipOffset;
        }

        public void Init( int count, List<T2> list, int startIdx = 0, int minIdx = 0 )
        {
            // Nothing changes when there is no scroll view or its movement is neither horizontal
            // nor vertical.
            if( !CacheScrollView( startIdx ) )
                return;

            // The caller's list is kept by reference, not copied.
            m_dataList = list;
            m_maxIndex = list.Count - 1;

            Vector3 offset = Vector3.zero;
            // Recycling is hooked up only when data outnumbers the pool; otherwise items are
            // offset by the cell's local position instead of moving the parent.
            if( m_dataList.Count > count )
            {
                m_parent.localPosition = m_cell.transform.localPosition;
                m_svPanel.onClipMove = OnMove;
            }
            else
            {
                offset = m_cell.transform.localPosition;
                startIdx = Mathf.Min( startIdx, count );
            }
            m_minIndex = minIdx;

            var parent = m_parent.gameObject;
            m_cell.SetActive( true );
            m_parent.GetComponent<UIWidget>().enabled = m_maxIndex < count;
            // Clamp so the pool never runs past the data: 20 items, pool 5 and startIdx 18 give
            // 15, showing 15 to 19; fewer items than the pool give 0.
            startIdx = Mathf.Max( 0, Mathf.Min( startIdx, m_dataList.Count - count ) );
            for( int i = 0; i < count && i <= m_maxIndex; ++i )
            {
                var item = GetItem( ref parent, i );
                int idx = startIdx + i;
                // Size 100 and idx 3 give x 300 or y -300; WrapContent's index math inverts this.
                var pos = m_isHorizontal ? new Vector3( idx * m_itemSize, 0, 0 ) : new Vector3( 0, -idx * m_itemSize, 0 );
                item.CacheTransform.localPosition = pos + offset;
                item.UpdateData( m_dataList[idx], idx );
            }

            int used = Mathf.Min( count, m_maxIndex + 1 );
            // Pool entries beyond those now used are destroyed, so a shorter list shrinks the
            // pool.
            for( int i = m_itemList.Count - 1; i >= used; --i )
            {
                UnityEngine.Object.Destroy( m_itemList[i].gameObject );
                m_itemList.RemoveAt( i );
            }

            // The template is active only while AddChild clones it, so clones start active and the
            // template stays hidden.
            m_cell.SetActive( false );
        }

        private T1 GetItem( ref GameObject parent, int idx )
        {
            if( idx > m_itemList.Count - 1 )
            {
                var itemCom = NGUITools.AddChild( parent, m_cell ).GetComponent<T1>();
                m_itemList.Add( itemCom );
                return itemCom;
            }
            return m_itemList[idx];
        }

        private void OnMove( UIPanel panel )
        {
            WrapContent();
        }

        private bool CacheScrollView( int startIdx )
        {
            if( m_scrollview == null )
                return false;

            if( m_scrollview.movement == UIScrollView.Movement.Horizontal )
                m_isHorizontal = true;
            else if( m_scrollview.movement == UIScrollView.Movement.Vertical )
                m_isHorizontal = false;
            else
                return false;

            var uiWidget = m_cell.GetComponent<UIWidget>();
            m_itemSize = m_isHorizontal ? uiWidget.width : uiWidget.height;

            if( m_isHorizontal )
            {
                m_itemSize = uiWidget.width;
                m_scrollview.transform.localPosition = m_pos + startIdx * m_itemSize * Vector3.left;
                // Position and clip offset move opposite ways by the same amount: size 100 and
                // startIdx 3 shift x by -300 and clip offset x by +300.
                m_svPanel.clipOffset = m_offset - new Vector2( -startIdx * m_itemSize, 0 );
            }
            else
            {
                m_itemSize = uiWidget.height;
                m_scrollview.transform.localPosition = m_pos + startIdx * m_itemSize * Vector3.up;
                m_svPanel.clipOffset = m_offset - new Vector2( 0, startIdx * m_itemSize );
            }

            return true;
        }

        private void WrapContent()
        {
            // Half the pool's span: 5 items of 100 give 250, so items more than 250 from the panel
            // centre are moved by the full 500.
            float extents = m_itemSize * m_itemList.Count * 0.5f;
            Vector3[] corners = m_svPanel.worldCorners;

            // Corners go into the parent's local space to compare with item positions; corners 0
            // and 2 are opposite, so their midpoint is the centre.
            for( int i = 0; i < 4; ++i )
            {
                Vector3 v = corners[i];
                v = m_parent.InverseTransformPoint( v );
                corners[i] = v;
            }

            Vector3 center = Vector3.Lerp( corners[0], corners[2], 0.5f );
            float ext2 = extents * 2.0f;

            bool restrictWithinPanel = m_isHorizontal ? CalculateHorizontal( extents, center, ext2 ) : CalculateVertical( extents, center, ext2 );

            // The helpers return false when an item could not wrap because its index fell outside
            // the data; only then is the scroll view restricted within the panel. Bounds are
            // recalculated because items have moved.
            m_scrollview.restrictWithinPanel = !restrictWithinPanel;
            m_scrollview.InvalidateBounds();
        }

        private bool CalculateVertical( float extents, Vector3 center, float ext2 )
        {
            bool restrictWithinPanel = true;
            for( int i = 0, imax = m_itemList.Count; i < imax; ++i )
            {
                T1 item = m_itemList[i];

                float diff = item.CacheTransform.localPosition.y - center.y;
                // Vertical: with size 100 and 5 items, an item at y -800 with centre y -300 has
                // diff -500, so it moves to y -300 and shows index 3.
                if( diff < -extents )
                {
                    Vector3 temp = item.CacheTransform.localPosition;
                    temp.y += ext2;
                    int realIndex = -Mathf.RoundToInt( temp.y / m_itemSize );

                    // The index must lie in [m_minIndex, m_maxIndex]; when the two are equal the
                    // check is skipped.
                    if( m_minIndex == m_maxIndex || (m_minIndex <= realIndex && realIndex <= m_maxIndex) )
                    {
                        item.CacheTransform.localPosition = temp;
                        item.UpdateData( m_dataList[realIndex], realIndex );
                    }
                    else
                    {
                        // The item stays where it is, still showing its old data.
                        restrictWithinPanel = false;
                    }
                }
                else if( diff > extents )
                {
                    Vector3 temp = item.CacheTransform.localPosition;
                    temp.y -= ext2;
                    int realIndex = -Mathf.RoundToInt( temp.y / m_itemSize );

                    if( m_minIndex == m_maxIndex || (m_minIndex <= realIndex && realIndex <= m_maxIndex) )
                    {
                        item.CacheTransform.localPosition = temp;
                        item.UpdateData( m_dataList[realIndex], realIndex );
                    }
                    else
                    {
                        restrictWithinPanel = false;
                    }
                }
            }

            return restrictWithinPanel;
        }

        private bool CalculateHorizontal( float extents, Vector3 center, float ext2 )
        {
            bool restrictWithinPanel = true;
            for( int i = 0, imax = m_itemList.Count; i < imax; ++i )
            {
                T1 item = m_itemList[i];

                float diff = item.CacheTransform.localPosition.x - center.x;
                // Horizontal: an item at x 0 with centre x 300 has diff -300, so it moves to x 500
                // and shows index 5 when the data reaches that far.
                if( diff < -extents )
                {
                    Vector3 temp = item.CacheTransform.localPosition;
                    temp.x += ext2;
                    int realIndex = Mathf.RoundToInt( temp.x / m_itemSize );

                    if( m_minIndex == m_maxIndex || (m_minIndex <= realIndex && realIndex <= m_maxIndex) )
                    {
                        item.CacheTransform.localPosition = temp;
                        item.UpdateData( m_dataList[realIndex], realIndex );
                    }
                    else
                    {
                        restrictWithinPanel = false;
                    }
                }
                else if( diff > extents )
                {
                    Vector3 temp = item.CacheTransform.localPosition;
                    temp.x -= ext2;
                    int realIndex = Mathf.RoundToInt( temp.x / m_itemSize );

                    if( m_minIndex == m_maxIndex || (m_minIndex <= realIndex && realIndex <= m_maxIndex) )
                    {
                        item.CacheTransform.localPosition = temp;
                        item.UpdateData( m_dataList[realIndex], realIndex );
                    }
                    else
                    {
                        restrictWithinPanel = false;
                    }
                }
            }

            return restrictWithinPanel;
        }
    }
}
