/*
 * Draws one chapter's map. The first time it is used, it clones a point template into ten map
 * points and a step template into ten rows of ten step sprites, then destroys both templates. Each
 * time the map is enabled, it points the current chapter globals at the furthest chapters reached
 * and rebuilds the view. InitDuplicateChapter picks the chapter from CGlobalData.nDuplicateModel,
 * hides everything, fills the labels, loads the map texture and calls SetDuplicatePointInfo.
 * SetDuplicatePointInfo lays out one point and its step trail for each stage config. CreateUI must
 * run before any other method, so both entry points guard on m_bCrateUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDuplicateSubCapterMapInfo : MonoBehaviour
{
	/// <summary>
	/// Same count as the literal 10 that CreateUI uses for both loops, so the two have to change
	/// together.
	/// </summary>
	private const int MAX_POINT_COUNT = 10;

	private const int MAX_STEP_COUNT = 10;

	private UILabel m_labelCapterIndex;

	private UILabel m_labelCapterName;

	private UITexture m_imgChapterteMapTexture;

	/// <summary>
	/// Pooled point widgets, built once and reused for every chapter. Point i is drawn together
	/// with the step row stored under key i in m_dicStep.
	/// </summary>
	private List<UIDuplicateSubDuplicatePoint> m_pointList = new List<UIDuplicateSubDuplicatePoint>();

	/// <summary>
	/// Maps a point index (0 to 9) to the step sprites that lead to that point. SetStep positions
	/// and colours them.
	/// </summary>
	private Dictionary<int, List<UISprite>> m_dicStep = new Dictionary<int, List<UISprite>>();

	private int m_nActionPointIndex;

	private int m_nActionCurrentStepIndex;

	/// <summary>
	/// Set at the start of CreateUI, so the cloning runs only once even though Awake and
	/// InitDuplicateChapter can both trigger it.
	/// </summary>
	private bool m_bCrateUI;

	private void Awake()
	{
		if (!this.m_bCrateUI)
		{
			this.CreateUI();
		}
	}

	/// <summary>
	/// The screen opens on the chapter of the furthest stage reached.
	/// </summary>
	private void OnEnable()
	{
		CGlobalData.nCurrentNormalDuplicateChapterID = CData.duplicate.GetCurrentNormalMaxChapterID();
		CGlobalData.nCurrentEssenceDuplicateChapterID = CData.duplicate.GetCurrentEssenceMaxChapterID();
		this.InitDuplicateChapter();
	}

	private void CreateUI()
	{
		this.m_bCrateUI = true;
		Utils.AttachComponentByPath<UILabel>(ref this.m_labelCapterIndex, base.transform, "txtCapterIndex", false, true);
		Utils.AttachComponentByPath<UILabel>(ref this.m_labelCapterName, base.transform, "txtCapterName", false, true);
		Utils.AttachComponentByPath<UITexture>(ref this.m_imgChapterteMapTexture, base.transform, "MapTexture", false, true);
		// The index label is blanked and the name label hidden until InitDuplicateChapter has a
		// chapter to show.
		this.m_labelCapterIndex.text = string.Empty;
		Utils.SetActiveSafety<UILabel>(this.m_labelCapterName, false);
		GameObject goPointCell = base.transform.FindChild("PointCell").gameObject;
		GameObject goStepList = base.transform.FindChild("StepList").gameObject;
		GameObject goStepCell = base.transform.FindChild("StepList/StepCell").gameObject;
		// Points and step rows are made in the same loop, so each point and its row share the
		// index i.
		for (int i = 0; i < 10; i++)
		{
			UIDuplicateSubDuplicatePoint uIDuplicateSubDuplicatePoint = NGUITools.AddChild(base.gameObject, goPointCell).GetComponent<UIDuplicateSubDuplicatePoint>();
			if (uIDuplicateSubDuplicatePoint != null)
			{
				uIDuplicateSubDuplicatePoint.name = "NormalPoint" + i;
				this.m_pointList.Add(uIDuplicateSubDuplicatePoint);
			}
			// AddChild with no prefab creates an empty object under StepList that groups this
			// point's ten step sprites.
			GameObject goStepRow = NGUITools.AddChild(goStepList);
			goStepRow.name = "Step_" + i;
			List<UISprite> lstStep = new List<UISprite>();
			for (int j = 0; j < 10; j++)
			{
				UISprite sprStep = NGUITools.AddChild(goStepRow, goStepCell).GetComponent<UISprite>();
				if (sprStep != null)
				{
					sprStep.name = "Step" + j;
					lstStep.Add(sprStep);
				}
			}
			this.m_dicStep.Add(i, lstStep);
		}
		this.m_nActionPointIndex = 0;
		this.m_nActionCurrentStepIndex = 0;
		// The templates are removed once cloning is done, so they do not stay on screen as an
		// extra point and step. Unity defers Destroy to the end of the frame.
		UnityEngine.Object.Destroy(goPointCell);
		UnityEngine.Object.Destroy(goStepCell);
	}

	/// <summary>
	/// Public entry point that can run before Awake, because it builds the UI itself if needed.
	/// </summary>
	public void InitDuplicateChapter()
	{
		if (!this.m_bCrateUI)
		{
			this.CreateUI();
		}
		// Hiding everything first means points and steps from a previously shown chapter stay
		// hidden unless this chapter reuses them.
		this.ClearPoint();
		int nChapterID = 0;
		// Model 0 reads the normal chapter ID and model 1 the essence one. Any other model leaves
		// nChapterID at 0.
		if (CGlobalData.nDuplicateModel == 0)
		{
			nChapterID = CGlobalData.nCurrentNormalDuplicateChapterID;
			// Listeners of ChangeDuplicateShowStatus get true only when bFirstOpenDuplicatePanel
			// is false and the chapter is not 101 (or 701 in the other branch).
			if (CGlobalData.nCurrentNormalDuplicateChapterID != 101 && !CGlobalData.bFirstOpenDuplicatePanel)
			{
				EventDispatcher.GameWorld.DispatchEvent("ChangeDuplicateShowStatus", new object[]
				{
					true
				});
			}
		}
		else if (CGlobalData.nDuplicateModel == 1)
		{
			nChapterID = CGlobalData.nCurrentEssenceDuplicateChapterID;
			CData.playerInfo.QueryFunUsersInfo();
			if (CGlobalData.nCurrentEssenceDuplicateChapterID != 701 && !CGlobalData.bFirstOpenDuplicatePanel)
			{
				EventDispatcher.GameWorld.DispatchEvent("ChangeDuplicateShowStatus", new object[]
				{
					true
				});
			}
		}
		CData.duplicate.QueryChapterDuplicateStar(nChapterID);
		// The string key uses only the last two digits of the chapter ID: chapter 103 gives 103 %
		// 100 = 3, so the key is duplicate_chapter_num_3.
		this.m_labelCapterIndex.text = CConfig.CString.GetStr("duplicate_chapter_num_" + nChapterID % 100);
		base.gameObject.name = "Map_" + nChapterID;
		CDuplicateInfoUnitConfig firstDuplicateByChapter = CConfig.DuplicateInfo.GetFirstDuplicateByChapter(nChapterID);
		Utils.SetActiveSafety<UITexture>(this.m_imgChapterteMapTexture, true);
		// SetDuplicatePointInfo reads the chapter ID from CGlobalData again rather than taking
		// nChapterID, so it sees the same chapter.
		this.SetDuplicatePointInfo();
		// Without a first-stage config for the chapter, the name label and map texture are not
		// updated on this call.
		if (firstDuplicateByChapter != null)
		{
			Utils.SetActiveSafety<UILabel>(this.m_labelCapterName, true);
			this.m_labelCapterName.text = firstDuplicateByChapter.strChapterName;
			// Only the callback name passed to the loader changes. StartChangeDuplicateModelAction
			// is used when the panel is not opening for the first time and nDuplicateShowModel is
			// 1; every other case gets LoadDuplicateMapComplete.
			if (CGlobalData.bFirstOpenDuplicatePanel)
			{
				CResManager.singleton.LoadDuplicateMapUIRes(this.m_imgChapterteMapTexture, firstDuplicateByChapter.mapID, "LoadDuplicateMapComplete", true, false);
			}
			else if (CGlobalData.nDuplicateShowModel == 1)
			{
				CResManager.singleton.LoadDuplicateMapUIRes(this.m_imgChapterteMapTexture, firstDuplicateByChapter.mapID, "StartChangeDuplicateModelAction", true, false);
			}
			else
			{
				CResManager.singleton.LoadDuplicateMapUIRes(this.m_imgChapterteMapTexture, firstDuplicateByChapter.mapID, "LoadDuplicateMapComplete", true, false);
			}
		}
	}

	/// <summary>
	/// Walks the ten pooled points. Point i is shown and set up from config entry i if that entry
	/// exists, and hidden otherwise, so config entries past the tenth are never drawn.
	/// </summary>
	public void SetDuplicatePointInfo()
	{
		List<CDuplicateTypeUnitConfig> lstDuplicate = new List<CDuplicateTypeUnitConfig>();
		if (CGlobalData.nDuplicateModel == 0)
		{
			lstDuplicate = CConfig.DuplicateType.GetNormalChapterDuplicateList(CGlobalData.nCurrentNormalDuplicateChapterID);
		}
		if (CGlobalData.nDuplicateModel == 1)
		{
			lstDuplicate = CConfig.DuplicateType.GetEssenseChapterDuplicateList(CGlobalData.nCurrentEssenceDuplicateChapterID);
			CData.playerInfo.QueryFunUsersInfo();
		}
		// Progress value for the current model. A step trail is drawn black when its stage ID is
		// greater than this, for example nStep 5 with nID 6 gives 6 > 5, which is black.
		int nStep = 0;
		if (CGlobalData.nDuplicateModel == 0)
		{
			nStep = CData.duplicate.nNormalDuplicateStep;
		}
		else if (CGlobalData.nDuplicateModel == 1)
		{
			nStep = CData.duplicate.nEssenceDuplicateStep;
		}
		for (int i = 0; i < this.m_pointList.Count; i++)
		{
			if (i < lstDuplicate.Count)
			{
				Utils.SetActiveSafety<UIDuplicateSubDuplicatePoint>(this.m_pointList[i], true);
				this.m_pointList[i].ClearDisplay();
				CDuplicateTypeUnitConfig cDuplicateTypeUnitConfig = lstDuplicate[i];
				if (cDuplicateTypeUnitConfig != null)
				{
					CDuplicateInfoUnitConfig duplicateInfoByID = CConfig.DuplicateInfo.GetDuplicateInfoByID(cDuplicateTypeUnitConfig.nID);
					if (duplicateInfoByID != null)
					{
						if (i < this.m_pointList.Count)
						{
							this.m_pointList[i].InitPoint(cDuplicateTypeUnitConfig, duplicateInfoByID.duplicateType);
							this.m_pointList[i].transform.localPosition = new Vector3((float)duplicateInfoByID.posx, (float)duplicateInfoByID.posy, 0f);
						}
						bool isGrayModel = cDuplicateTypeUnitConfig.nID > nStep;
						this.SetStep(i, duplicateInfoByID.listStepPos, isGrayModel);
					}
				}
			}
			else
			{
				Utils.SetActiveSafety<UIDuplicateSubDuplicatePoint>(this.m_pointList[i], false);
			}
		}
	}

	/// <summary>
	/// Hides all points and all step sprites but leaves label text alone. InitPoint and SetStep
	/// rewrite what they reuse.
	/// </summary>
	public void ClearPoint()
	{
		for (int i = 0; i < this.m_pointList.Count; i++)
		{
			Utils.SetActiveSafety<UIDuplicateSubDuplicatePoint>(this.m_pointList[i], false);
		}
		foreach (KeyValuePair<int, List<UISprite>> pair in this.m_dicStep)
		{
			for (int j = 0; j < pair.Value.Count; j++)
			{
				Utils.SetActiveSafety<UISprite>(pair.Value[j], false);
			}
		}
	}

	/// <summary>
	/// Shows the first listVec.Count sprites of row nIndex at those positions and hides the rest.
	/// With 3 positions, steps 0 to 2 are shown and 3 to 9 hidden; positions beyond ten are
	/// ignored. A missing key returns without changes.
	/// </summary>
	private void SetStep(int nIndex, List<Vector3> listVec, bool isGrayModel)
	{
		if (!this.m_dicStep.ContainsKey(nIndex))
		{
			return;
		}
		List<UISprite> lstStep = this.m_dicStep[nIndex];
		if (lstStep == null)
		{
			return;
		}
		for (int i = 0; i < lstStep.Count; i++)
		{
			if (i < listVec.Count)
			{
				Utils.SetActiveSafety<UISprite>(lstStep[i], true);
				lstStep[i].transform.localPosition = listVec[i];
				lstStep[i].color = (isGrayModel ? Color.black : Color.white);
			}
			else
			{
				Utils.SetActiveSafety<UISprite>(lstStep[i], false);
			}
		}
	}

	/// <summary>
	/// Recolours every sprite of a row without changing which ones are visible.
	/// </summary>
	private void SetStepGray(int nIndex, bool isGrayModel)
	{
		if (!this.m_dicStep.ContainsKey(nIndex))
		{
			return;
		}
		List<UISprite> lstStep = this.m_dicStep[nIndex];
		if (lstStep == null)
		{
			return;
		}
		for (int i = 0; i < lstStep.Count; i++)
		{
			lstStep[i].color = (isGrayModel ? Color.black : Color.white);
		}
	}

	/// <summary>
	/// Acts only for indices from 1 to Count - 1; any other index leaves the point unchanged.
	/// </summary>
	private void SetPointGray(int nPointIndex)
	{
		if (nPointIndex > 0 && nPointIndex < this.m_pointList.Count)
		{
			this.m_pointList[nPointIndex].SetGrayModle();
			this.m_pointList[nPointIndex].HideMaxProcessEffect();
		}
	}
}
