/*
 * Adds page-by-page horizontal scrolling to an NGUI scroll view with left and right buttons. The
 * panel's clip offset x is read as the scroll distance, from 0 at the start to m_allMovePageWidth
 * at the end. Clicks move one page by SpringPanel or MoveRelative, landing on cell boundaries.
 * When scrolling stops, the view snaps onto an end within 25 units, and button visibility follows
 * the offset.
 */
using UnityEngine;

namespace MyExtensionMethod
{
    public class PageTurn
    {
        private readonly UIScrollView m_scrollView;
        private readonly GameObject m_svGo;
        private readonly GameObject m_left;
        private readonly GameObject m_right;
        private readonly float m_perCellWidth;
        private readonly float m_perPageWidth;
        private readonly float m_allPageWidth;
        private readonly float m_allMovePageWidth;
        private readonly bool m_needSmoothMove;

        public PageTurn( UIScrollView scrollView, GameObject left, GameObject right, int totalCount, int perPageCount,
                         float perCellWidth, bool needSmoothMove = true )
        {
            m_svGo = scrollView.gameObject;
            m_scrollView = scrollView;
            m_left = left;
            m_right = right;
            m_perCellWidth = perCellWidth;
            m_needSmoothMove = needSmoothMove;

            m_perPageWidth = perPageCount * perCellWidth;
            m_allPageWidth = totalCount * perCellWidth;
            // Largest offset, one page short of the full width: 10 cells of 100 with 3 per page
            // give 700.
            m_allMovePageWidth = (totalCount - perPageCount) * perCellWidth;

            // Plain assignment replaces handlers already on the scroll view; delegates run in
            // subscription order, so the snap happens before the button update.
            m_scrollView.onStoppedMoving = AdaptivePosition;
            m_scrollView.onStoppedMoving += UpdateButtonState;
            m_scrollView.onMomentumMove = UpdateButtonState;

            UIEventListener.Get( m_left ).onClick = OnLeftClick;
            UIEventListener.Get( m_right ).onClick = OnRightClick;
        }

        private void AdaptivePosition()
        {
            float clipOffsetX = m_scrollView.panel.clipOffset.x;
            // Snaps only when 1 to 25 units off zero, or else off the maximum; exact and distant
            // positions are left alone.
            if( Mathf.Abs( clipOffsetX ) > 1 && Mathf.Abs( clipOffsetX ) < 25 )
            {
                m_scrollView.MoveRelative( Vector3.right * clipOffsetX );
            }
            else
            {
                float cor = Mathf.Abs( clipOffsetX - m_allMovePageWidth );
                if( cor > 1 && cor < 25 )
                {
                    m_scrollView.MoveRelative( Vector3.left * (m_allMovePageWidth - clipOffsetX) );
                }
            }
        }

        private void OnRightClick( GameObject go )
        {
            float clipOffsetX = m_scrollView.panel.clipOffset.x;
			
            // Offset rounded down to a whole cell: 250 with cell width 100 gives 200.
            float moveSurPlus = Mathf.FloorToInt( clipOffsetX / m_perCellWidth ) * m_perCellWidth;

            // True while more than two pages of content lie past the offset; with 10 cells of 100
            // and 3 per page, that means below 400. Otherwise the view jumps to the last page.
            bool haveNextPage = clipOffsetX < m_allPageWidth - 2 * m_perPageWidth;

            if( haveNextPage )
            {
                if( m_needSmoothMove )
                {
                    // Aims at page width plus the snapped offset: from 250 the spring target is x
                    // -500, and MoveRelative shifts by 300 - 250 + 200 = 250, reaching the same
                    // offset 500.
                    var sp = SpringPanel.Begin( m_svGo, Vector3.left * (m_perPageWidth + moveSurPlus), 8.0f );
                    sp.onFinished = UpdateButtonState;
                }
                else
                {
                    m_scrollView.MoveRelative( Vector3.left * (m_perPageWidth - clipOffsetX + moveSurPlus) );
                }
            }
            else
            {
                if( m_needSmoothMove )
                {
                    var sp = SpringPanel.Begin( m_svGo, Vector3.left * m_allMovePageWidth, 8.0f );
                    sp.onFinished = UpdateButtonState;
                }
                else
                {
                    m_scrollView.MoveRelative( Vector3.left * (m_allMovePageWidth - clipOffsetX) );
                }
            }

            UpdateButtonState();
        }

        private void OnLeftClick( GameObject go )
        {
            float clipOffsetX = m_scrollView.panel.clipOffset.x;

            // Rounded up to a whole cell: 650 gives 700, so from 650 the spring target is x 300 -
            // 700 = -400. MoveRelative shifts by 300 - 700 + 650 = 250, and both reach offset 400.
            float moveSurplus = Mathf.CeilToInt( clipOffsetX / m_perCellWidth ) * m_perCellWidth;

            bool haveNextPage = clipOffsetX - m_perPageWidth > 0;

            if( haveNextPage )
            {
                if( m_needSmoothMove )
                {
                    var sp = SpringPanel.Begin( m_svGo, Vector3.right * (m_perPageWidth - moveSurplus), 8.0f );
                    sp.onFinished = UpdateButtonState;
                }
                else
                {
                    m_scrollView.MoveRelative( Vector3.right * (m_perPageWidth - moveSurplus + clipOffsetX) );
                }
            }
            else
            {
                if( m_needSmoothMove )
                {
                    var sp = SpringPanel.Begin( m_svGo, Vector3.zero, 8.0f );
                    sp.onFinished = UpdateButtonState;
                }
                else
                {
                    m_scrollView.MoveRelative( Vector3.right * clipOffsetX );
                }
            }

            UpdateButtonState();
        }

        public void UpdateButtonState()
        {
            float clipOffsetX = m_scrollView.panel.clipOffset.x;
            // Each button hides within 4 units of its end; with a maximum of 700 the right one
            // shows below 696.
            m_left.SetVisiable( clipOffsetX > 4 );
            m_right.SetVisiable( clipOffsetX < m_allMovePageWidth - 4 );
        }
    }
}
