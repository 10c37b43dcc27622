/*
 * Lays widgets out in a row centred on a parent widget. UpdatePos sets the parent's width to the
 * summed child widths and gives it a centre pivot. It then left-pivots each child at the running
 * width from the row's left edge and moves the parent to local x 0. A null parent makes it do
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MyExtensionMethod
{
    public class CenterObject
    {
        private readonly UIWidget m_parent;
        private readonly List<UIWidget> m_list = new List<UIWidget>();
        public CenterObject( UIWidget parent, params UIWidget[] objs )
        {
            m_parent = parent;
            m_list.AddRange(objs);
        }

        public void UpdatePos()
        {
            if( m_parent == null )
                return;

            m_parent.pivot = UIWidget.Pivot.Center;

            int total = 0;
            for( int i = 0; i < m_list.Count; ++i )
            {
                total += m_list[i].width;
            }
            m_parent.width = total;

            int width = 0;
            for( int i = 0; i < m_list.Count; ++i )
            {
                var item = m_list[i];
                item.pivot = UIWidget.Pivot.Left;
                // Integer division; widths 40 and 60 give total 100 and child x positions -50 and
                // -10.
                item.cachedTransform.localPosition = new Vector3( -total / 2 + width, 0 );
                width += item.width;
            }

            Vector3 pos = m_parent.cachedTransform.localPosition;
            pos.x = 0;
            m_parent.cachedTransform.localPosition = pos;
        }

    }
}
