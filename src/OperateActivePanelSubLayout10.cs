/*
 * Shows one activity as a scrolling list of award rows, with a purchase button or a bought marker
 * above it. UpdateUI only stores the activity data. UpdateActive builds the rows: it resets the
 * scroll view, hides every pooled cell through ClearCell, sorts the award configs with SortAward
 * and takes one cell per award from GetCell. When a query or claim succeeds, ResetScrollView
 * refreshes the cells already in the pool in place. Drag and scroll callbacks turn each cell's
 * effect on or off according to whether IsInVisiableArea places it inside the clipped view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OperateActivePanelSubLayout10 : OperateActivePanelSubLayout
{
    /// <summary>
    /// Vertical step between rows. Row i sits i * 120 units below the template, so row 3 is 360
    /// units below it.
    /// </summary>
    const int ITEM_HEIGHT = 120;

    private UILabel lblBuy;
    private ExButton btnBuy;
    private GameObject goBuyEd;

    /// <summary>
    /// Template cell found inside the scroll view. GetCell clones it, and its local position is the
    /// origin for every row's layout.
    /// </summary>
    GameObject goAwardPrefab;

    private UIScrollView scrollView;
    /// <summary>
    /// Next pool slot GetCell hands out. ClearCell resets it to 0, so a rebuild reuses cells from
    /// the start of the pool.
    /// </summary>
    private int m_nCellIndex;
    /// <summary>
    /// True between drag start and drag end, so LateUpdate re-checks visibility every frame while
    /// the list is being dragged.
    /// </summary>
    bool m_bCheckEffectInArea;


    /// <summary>
    /// Pool of row cells. GetCell only ever appends to it; unused cells are hidden through bActive
    /// rather than destroyed.
    /// </summary>
    List<OperateActivePanelSubLayoutItem10> lstAward = new List<OperateActivePanelSubLayoutItem10>();
    CActiveUnitData m_data = new CActiveUnitData();
    void Awake ()
    {
        lblBuy = this.transform.FindChild( "Title/buy" ).GetComponent<UILabel>();
        btnBuy = this.transform.FindChild( "Title/btnbuy" ).GetComponent<ExButton>();
        goBuyEd = this.transform.FindChild( "Title/buyed" ).gameObject;

        btnBuy.onClick.Add( new EventDelegate( OnBtnBuyClickEvent ) );

        scrollView = this.transform.FindChild( "AwardScrollView" ).GetComponent<UIScrollView>();
        goAwardPrefab = scrollView.transform.FindChild( "AwardItemCell" ).gameObject;
        // The template is marked inactive so it does not show up as an extra row beside its
        // clones.
        goAwardPrefab.GetComponent<OperateActivePanelSubLayoutItem10>().bActive = false;

        // Drag start and end switch per-frame checking on and off, while momentum and stop events
        // each run a single visibility check when they fire.
        scrollView.onDragStarted = OnCheckEffectInAreaBegin;
        scrollView.onDragFinished = OnCheckEffectInAreaEnd;
        scrollView.onMomentumMove = OnCheckEffectInArea;
        scrollView.onStoppedMoving = OnCheckEffectInArea;

        // Both events share one handler, and OnDestroy removes them with the same handler so the
        // dispatcher drops its references to this object.
        EventDispatcher.GameWorld.Regist( "strQueryActivitySuccess", OnUpdateActiveState );
        EventDispatcher.GameWorld.Regist( "strGetActiveAwardSuccess", OnUpdateActiveState );
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist( "strQueryActivitySuccess", OnUpdateActiveState );
        EventDispatcher.GameWorld.UnRegist( "strGetActiveAwardSuccess", OnUpdateActiveState );
    }

    /// <summary>
    /// Only stores the data; rows are built later by UpdateActive. A null argument leaves the
    /// previously stored data in place.
    /// </summary>
    public override void UpdateUI( CActiveUnitData active )
    {
        if ( active == null )
        { return; }
        m_data = active;
        nActiveID = active.nActiveID;

    }
    
    public override void UpdateActive()
    {
        base.UpdateActive();

        CActiveUnitData data = m_data;
        if ( data == null )
        { return; }

        CActivityTypeUnitConfig config = m_data.config;
        if ( config == null )
        { return; }
        // The label shows the activity's nAdditonData value as plain text.
        lblBuy.text = data.nAdditonData.ToString();

        // The buy button and the bought marker are mutually exclusive, driven by
        // CData.active.IsBuyLayout9.
        bool bb = CData.active.IsBuyLayout9();
        this.btnBuy.gameObject.SetActive( !bb );
        this.goBuyEd.SetActive( bb );

        // The scroll position is reset and the pool cleared before the loop, so GetCell starts
        // again from slot 0 and rows lay out from the top.
        scrollView.ResetPosition();
        ClearCell();
        int yellowAmount = 0;
        int greyAmount = 0;

        List<CAwardUnitConfig> list = CConfig.Award.GetAwardByTypeID( config.nAwardType0 );
        // SortAward puts unclaimed awards before claimed ones.
        list.Sort( SortAward );
        for ( int i = 0; i < list.Count; i++ )
        {
            int amount = 0;
            OperateActivePanelSubLayoutItem10 c = GetCell();
            if ( c != null )
            {
                c.transform.localPosition = new Vector3( this.goAwardPrefab.transform.localPosition.x, this.goAwardPrefab.transform.localPosition.y - i * ITEM_HEIGHT, goAwardPrefab.transform.localPosition.z );
                amount = c.UpdateUI( data, config, list[i] );
                // Every row except the last shows a separator line.
                c.showEndLine = (i < list.Count - 1);
            }
            if ( data.IsAward( list[i].data0 ) )
            {
                yellowAmount += amount;
            }
            else
            {
                greyAmount += amount;
            }
        }
    }

    /// <summary>
    /// Moves every pooled cell back onto the template position and marks it inactive. Null entries
    /// are skipped; the list is never shrunk.
    /// </summary>
    void ClearCell()
    {
        for ( int i = 0; i < lstAward.Count; i++ )
        {
            OperateActivePanelSubLayoutItem10 itemView = lstAward[i];
            if ( itemView == null )
            { continue; }

            itemView.transform.localPosition = goAwardPrefab.transform.localPosition;
            itemView.bActive = false;
        }
        m_nCellIndex = 0;
    }

    /// <summary>
    /// Returns the pooled cell at m_nCellIndex, or clones the template under the scroll view and
    /// appends it when the pool is exhausted. The returned cell is marked active and the index
    /// advances, but only when a cell was obtained.
    /// </summary>
    OperateActivePanelSubLayoutItem10 GetCell()
    {
        OperateActivePanelSubLayoutItem10 item = null;
        if ( m_nCellIndex < lstAward.Count && lstAward[m_nCellIndex] != null )
        {
            item = lstAward[m_nCellIndex];
        }
        else
        {
            item = NGUITools.AddChild( scrollView.gameObject, goAwardPrefab ).GetComponent<OperateActivePanelSubLayoutItem10>();
            lstAward.Add( item );
        }
        if ( item != null )
        {
            item.bActive = true;
            m_nCellIndex++;

        }
        return item;
    }

    /// <summary>
    /// Re-fetches and re-sorts the awards, then updates only cells that already exist in the pool,
    /// matching them by index. Awards beyond the pool size are skipped, since this method never
    /// calls GetCell. It ends with a visibility pass because re-sorting can move rows.
    /// </summary>
    void ResetScrollView()
    {
        CActiveUnitData data = m_data;
        if ( data == null )
        { return; }

        CActivityTypeUnitConfig config = m_data.config;
        if ( config == null )
        { return; }

        List<CAwardUnitConfig> list = CConfig.Award.GetAwardByTypeID( config.nAwardType0 );
        list.Sort( SortAward );
        for ( int i = 0; i < list.Count; i++ )
        {
            if ( i < lstAward.Count )
            {
                lstAward[i].gameObject.SetActive( true );
                lstAward[i].transform.localPosition = new Vector3( this.goAwardPrefab.transform.localPosition.x, this.goAwardPrefab.transform.localPosition.y - i * ITEM_HEIGHT, goAwardPrefab.transform.localPosition.z );
                lstAward[i].showEndLine = ( i < list.Count - 1 );
                lstAward[i].UpdateUI( data, config, list[i] );
            }
        }

        OnCheckEffectInArea();
    }


    /// <summary>
    /// Refreshes the list only while this panel's GameObject is active. The dispatcher handler
    /// signature needs a return value, so it returns null.
    /// </summary>
    private object OnUpdateActiveState( params object[] objs )
    {
        if ( gameObject.activeSelf )
        {
            ResetScrollView();
        }
        return null;
    }
    /// <summary>
    /// Comparator ranking unclaimed before claimed, then by ascending id. For example, claimed id 5
    /// against unclaimed id 9 returns 1, so id 9 comes first. It returns 0 only when no data is
    /// stored.
    /// </summary>
    int SortAward( CAwardUnitConfig award1, CAwardUnitConfig award2 )
    {
        CActiveUnitData data = this.m_data;
        if ( data != null )
        {
            bool bAward1 = data.IsAward( award1.data0 );
            bool bAward2 = data.IsAward( award2.data0 );
            if ( bAward1 && !bAward2 )
            {
                return 1;
            }
            else if ( !bAward1 && bAward2 )
            {
                return -1;
            }
            else
            {
                return ( award1.id < award2.id ) ? -1 : 1;
            }
        }
        return 0;
    }

    #region 事件

    /// <summary>
    /// Raises the strOperateActivePanelSelectPageLayout9 event with no arguments; this panel
    /// performs no purchase itself.
    /// </summary>
    void OnBtnBuyClickEvent()
    {
        EventDispatcher.GameWorld.DispatchEvent( "strOperateActivePanelSelectPageLayout9", new object[] { } );
    }

    void OnCheckEffectInAreaBegin()
    {
        m_bCheckEffectInArea = true;
    }

    /// <summary>
    /// Stops per-frame checking and runs one last check so the final resting position is evaluated.
    /// </summary>
    void OnCheckEffectInAreaEnd()
    {
        m_bCheckEffectInArea = false;
        OnCheckEffectInArea();
    }

    /// <summary>
    /// Visits every pooled cell, hidden ones included, and switches its effect according to its
    /// local position.
    /// </summary>
    void OnCheckEffectInArea()
    {
        for ( int i = 0; i < lstAward.Count; i++ )
        {
            OperateActivePanelSubLayoutItem10 itemView = lstAward[i];
            if ( null != itemView )
            {
                bool bShow = IsInVisiableArea( itemView.transform.localPosition.x, itemView.transform.localPosition.y );
                itemView.UpdateEffect( bShow );
            }
        }
    }

    /// <summary>
    /// Runs after the scroll view has moved this frame, but only while a drag is in progress.
    /// </summary>
    void LateUpdate()
    {
        if ( m_bCheckEffectInArea )
        {
            OnCheckEffectInArea();
        }
    }

    /// <summary>
    /// Tests only the y position against a window around the panel's clip centre. For example, with
    /// the centre at local y 0: -170 + 64 = -106 and 170 - 64 = 106, so y values from -121 to 141
    /// count as visible.
    /// </summary>
    bool IsInVisiableArea( float nPosX, float nPosY )
    {
        UIScrollView curScrollView = scrollView;
        if ( null == scrollView )
        {
            return false;
        }

        int nFrameY = 340;

        int nClipCheckH = 128;
        Vector3[] v = curScrollView.panel.worldCorners;

        // Corners 0 and 2 are opposite corners, so their midpoint is the centre of the clipped
        // area; converting it to local space makes the window follow scrolling.
        Vector3 scrollCenter = ( v[2] + v[0] ) * 0.5f;
        Transform trans = curScrollView.panel.cachedTransform;
        Vector3 localCenter = trans.InverseTransformPoint( scrollCenter );
        int yMin = -nFrameY / 2;
        int yMax = nFrameY / 2;
        yMin += nClipCheckH / 2;
        yMax -= nClipCheckH / 2;
        yMin += (int)( localCenter.y );
        yMax += (int)( localCenter.y );
        bool bShow = false;

        // The margins are asymmetric: 15 units below yMin and 35 units above yMax.
        if ( nPosY >= yMin - 15 && nPosY <= yMax + 35 )
        {
            bShow = true;
        }
        return bShow;
    }

    #endregion
}
