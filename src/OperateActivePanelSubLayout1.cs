/*
 * Shows one activity's awards as a vertical stack of cells in a scroll view, reusing a pool of
 * cells cloned from a template child. UpdateActive resets the scroll, returns every cell to the
 * pool and lays out one cell per sorted award of the config's nAwardType0. Activity-query and
 * award events refresh cells in place through ResetScrollView. A cell's effect is on only while
 * its Y lies in a band around the panel centre, rechecked after layout, on scroll callbacks, every
 * frame while dragging, and when a UI effect finishes loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Network;


/// <summary>
/// 运营活动
/// </summary>
public class OperateActivePanelSubLayout1 : OperateActivePanelSubLayout
{
	/// <summary>
	/// Vertical step between award cells: cell i sits i * 120 below the template, e.g. the fourth
	/// cell (i = 3) at template y - 360.
	/// </summary>
	private const int						ITEM_HEIGHT 			= 120;

	private GameObject						goAwardPrefab			= null;
	private UIScrollView						scrollView			= null;

	/// <summary>
	/// Pool of cells cloned from the template; cells are reused across refreshes and are not
	/// destroyed by this class.
	/// </summary>
	private List<OperateActivePanelSubLayoutItem1>	lstAward				= new List<OperateActivePanelSubLayoutItem1>();

	private CActiveUnitData					m_data					= new CActiveUnitData();

	/// <summary>
	/// Number of pool cells handed out since the last ClearCell; GetCell reuses
	/// lstAward[m_nCellIndex] before cloning a new one.
	/// </summary>
	private int 							m_nCellIndex			= 0;

	/// <summary>
	/// True from drag start to drag end, so LateUpdate rechecks cell effects every frame while
	/// dragging.
	/// </summary>
	private bool							m_bCheckEffectInArea	= false;

	protected void Awake()
	{
		scrollView			= transform.FindChild("AwardScrollView").GetComponent<UIScrollView> ();
		goAwardPrefab		= scrollView.transform.FindChild ("AwardItemCell").gameObject;
		// The template stays inside the scroll view but is marked inactive so it does not appear
		// as an award cell.
		goAwardPrefab.GetComponent<OperateActivePanelSubLayoutItem1> ().bActive = false;

		scrollView.onDragStarted 		= OnCheckEffectInAreaBegin;
		scrollView.onDragFinished 		= OnCheckEffectInAreaEnd;
		scrollView.onMomentumMove 		= OnCheckEffectInArea;
		scrollView.onStoppedMoving 		= OnCheckEffectInArea;

		EventDispatcher.GameWorld.Regist ("strQueryActivitySuccess", OnUpdateActiveState);
		EventDispatcher.GameWorld.Regist ("strGetActiveAwardSuccess", OnUpdateActiveState);

		EventDispatcher.GameWorld.Regist ("LoadUIEffectComplete", OnUpdateEffect);
	}
	protected void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist ("strQueryActivitySuccess", OnUpdateActiveState);
		EventDispatcher.GameWorld.UnRegist ("strGetActiveAwardSuccess", OnUpdateActiveState);

		EventDispatcher.GameWorld.UnRegist ("LoadUIEffectComplete", OnUpdateEffect);
	}
	/// <summary>
	/// Keeps the whole activity so UpdateActive and SortAward can read its config and its IsAward
	/// results.
	/// </summary>
	public override void UpdateUI(CActiveUnitData active)
	{
		if(active == null){return;}
		
		m_data = active;

		this.nActiveID = active.nActiveID;
	}

	public override void UpdateActive()
	{
		base.UpdateActive ();

		CActiveUnitData activeData = m_data;
		if (activeData == null) 
			{
			return;
			}

		CActivityTypeUnitConfig config = m_data.config;
		if (config == null) 
			{
			return;
			}
		
		// Resetting scroll and pool first leaves cells from an earlier, longer list inactive and
		// stacked on the template.
		scrollView.ResetPosition ();
		ClearCell ();

		List<CAwardUnitConfig> lstAwardData = CConfig.Award.GetAwardByTypeID(config.nAwardType0);
		// SortAward reads m_data, so UpdateUI must have set it before this runs.
		lstAwardData.Sort (SortAward);

		for (int i = 0;i < lstAwardData.Count; ++i)
			{
			OperateActivePanelSubLayoutItem1 item = GetCell ();
			if (item != null) 
				{
				item.transform.localPosition = new Vector3(goAwardPrefab.transform.localPosition.x,goAwardPrefab.transform.localPosition.y - i * ITEM_HEIGHT,goAwardPrefab.transform.localPosition.z);
				item.UpdateUI (activeData, config, lstAwardData[i]);
				// Every cell except the last shows its end line.
				item.showEndLine = i < lstAwardData.Count - 1;
				}
			}

		OnCheckEffectInArea ();
	}

	/// <summary>
	/// Moves each pooled cell back to the template position and deactivates it, then restarts
	/// handing out from index 0.
	/// </summary>
	private void ClearCell()
	{
		for (int i = 0; i < lstAward.Count; ++i) 
			{
			OperateActivePanelSubLayoutItem1 item = lstAward [i];
			if (item == null) 
				{
				continue;
				}

			item.transform.localPosition = goAwardPrefab.transform.localPosition;
			item.bActive = false;
			}

		m_nCellIndex = 0;
	}

	/// <summary>
	/// Hands out the next pooled cell, or clones the template under the scroll view when the pool
	/// is exhausted or the slot is null, then marks it active and advances the index.
	/// </summary>
	private OperateActivePanelSubLayoutItem1 GetCell()
	{
		OperateActivePanelSubLayoutItem1 item = null;

		if (m_nCellIndex < lstAward.Count && lstAward [m_nCellIndex] != null)
		{
			item = lstAward [m_nCellIndex];
		} else
		{
			GameObject goCell = NGUITools.AddChild (scrollView.gameObject, goAwardPrefab);
			item = goCell.GetComponent<OperateActivePanelSubLayoutItem1> ();
			lstAward.Add (item);
		}

		if (item != null)
		{
			item.bActive = true;
			m_nCellIndex++;
		}
		return item;
	}

	/// <summary>
	/// Refreshes data, position and end line only of cells already in the pool, without resetting
	/// the scroll or cloning; awards past the pool size get no cell.
	/// </summary>
	private void ResetScrollView()
	{
		CActiveUnitData activeData = m_data;
		if (activeData == null) 
			{
			return;
			}
		
		CActivityTypeUnitConfig config = m_data.config;
		if (config == null) 
			{
			return;
			}

		List<CAwardUnitConfig> lstAwardData = CConfig.Award.GetAwardByTypeID(config.nAwardType0);
        lstAwardData.Sort(SortAward);

		for (int i = 0;i < lstAwardData.Count; ++i)
			{
			if (i < lstAward.Count)
				{
				lstAward[i].gameObject.SetActive(true);
				lstAward[i].transform.localPosition = new Vector3(goAwardPrefab.transform.localPosition.x,goAwardPrefab.transform.localPosition.y - i * ITEM_HEIGHT,goAwardPrefab.transform.localPosition.z);
				lstAward[i].UpdateUI(activeData,config,lstAwardData[i]);
                lstAward[i].showEndLine = i < lstAwardData.Count - 1;
				}
			}

		OnCheckEffectInArea ();
	}
	/// <summary>
	/// Events are ignored while this page is hidden; it is rebuilt through UpdateActive when
	/// selected again.
	/// </summary>
	private object OnUpdateActiveState(params object[] objs)
	{
        if (this.gameObject.activeSelf)
        {
            ResetScrollView();
        }
		return null;
	}
	private object OnUpdateEffect(params object[] objs)
	{
		OnCheckEffectInArea ();
		return null;
	}
	/// <summary>
	/// Awards for which IsAward returns true go after those for which it returns false, and each
	/// group is ordered by ascending id; e.g. true for id 1, false for ids 5 and 2 gives 2, 5, 1.
	/// </summary>
	private int SortAward(CAwardUnitConfig award1, CAwardUnitConfig award2)
	{
		CActiveUnitData activeData = m_data;
		if (activeData != null)
		{
			bool bAward1 = activeData.IsAward(award1.data0);
			bool bAward2 = activeData.IsAward(award2.data0);
			if (bAward1 && !bAward2) 
			{
				return 1;
			}
			if (!bAward1 && bAward2) 
			{
				return -1;
			}
            return award1.id < award2.id ? -1 : 1;
		}

		return 0;
	}

	private void OnCheckEffectInAreaBegin()
	{
		m_bCheckEffectInArea = true;
	}

	/// <summary>
	/// On release one final check runs; momentum and stop callbacks keep checking afterwards.
	/// </summary>
	private void OnCheckEffectInAreaEnd()
	{
		m_bCheckEffectInArea = false;
		OnCheckEffectInArea ();
	}

	/// <summary>
	/// Tests every pooled cell, including inactive ones, by its local Y and switches its effect on
	/// or off.
	/// </summary>
	private void OnCheckEffectInArea()
	{
		for (int i = 0;i < lstAward.Count; ++i) 
			{
			OperateActivePanelSubLayoutItem1 item = lstAward [i];
			if (null != item) 
				{
				bool bInAre = IsInVisiableArea (item.transform.localPosition.x, item.transform.localPosition.y);
				item.UpdateEffect (bInAre);
				}
			}
	}

	/// <summary>
	/// LateUpdate runs after the frame's scroll movement, so the drag check sees positions already
	/// moved this frame.
	/// </summary>
	private void LateUpdate()
	{
		if (m_bCheckEffectInArea) 
			{
			OnCheckEffectInArea ();
			}
	}

	/// <summary>
	/// Only Y is tested. The band runs from centre - 121 to centre + 141, centre being the panel's
	/// world centre in panel-local Y; with centre 0 and template at 0, cells at 0 and -120 pass and
	/// -240 fails.
	/// </summary>
	private bool IsInVisiableArea(float nPosX, float nPosY)
	{
		UIScrollView scroll = scrollView;
		if (null == scrollView) 
			{
			return false;
			}
		int nHeight = 340;
		int nItemHeight = 128;
		Vector3[] corners = scroll.panel.worldCorners;
		var centre = (corners [2] + corners [0]) * 0.5f;
		Transform cachedTransform = scroll.panel.cachedTransform;
		Vector3 localPosition = cachedTransform.InverseTransformPoint (centre);

		// Despite the names, nMax ends up as the lower bound and nMin as the upper: -170 + 64 =
		// -106 and 170 - 64 = 106.
		int nMax = -nHeight / 2;
		int nMin = nHeight / 2;
		nMax += nItemHeight / 2;
		nMin -= nItemHeight / 2;

		nMax += (int)localPosition.y;
		nMin += (int)localPosition.y;

		bool bInArea = false;
		if (nPosY >= nMax - 15 && nPosY <= nMin + 35) 
			{
			bInArea = true;
			}
		return bInArea;
	}
}
