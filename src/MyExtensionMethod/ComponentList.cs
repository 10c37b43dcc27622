/*
 * Binds data items to a pool of cell components cloned from a template under a parent. UpdateData
 * gets or creates the cell for each index through GetCell and passes it the item. Cells beyond the
 * data are hidden, not destroyed, so the pool only grows and is reused on later calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MyExtensionMethod
{
    public class ComponentList<T1, T2> where T1: Component, ICell<T2>
    {
        private readonly GameObject m_cell;
        private readonly GameObject m_parent;
        private readonly List<T1> m_componentList = new List<T1>();
        public ComponentList( GameObject parent, GameObject cell )
        {
            m_parent = parent;
            m_cell = cell;
        }

        private T1 GetCell( int idx )
        {
            // UpdateData asks for indices in order from 0, so each new clone is appended at its
            // own index and named by it.
            if( idx > m_componentList.Count - 1 )
            {
                var com = NGUITools.AddChild( m_parent, m_cell ).GetComponent<T1>();
                com.gameObject.name = idx.ToString();
                m_componentList.Add( com );
                return com;
            }

            return m_componentList[idx];
        }

        public void UpdateData( IEnumerable<T2> datas, Action<T1, T2, int> action = null )
        {
            var idx = 0;
            foreach( var data in datas )
            {
                var com = GetCell( idx );
                com.UpdateData( data );

                // Incremented before the callback, so the callback receives a 1-based position;
                // when a callback is given, showing the cell is left to it.
                ++idx;
                if( action != null )
                {
                    action( com, data, idx );
                }
                else if( !com.activeSelf )
                {
                    com.SetVisible( true );
                }
            }

            for( int i = idx; i < m_componentList.Count; ++i )
            {
                m_componentList[i].SetVisible( false );
            }
        }
    }
}
