/*
 * Drives one stage point on the chapter map. CreateUI finds the child widgets, hides the labels,
 * drop item and effect, collects three star sprites, and wires click, press and the
 * syncDuplicateStar event. InitPoint compares the stage ID with the furthest stage reached in the
 * current model: stages beyond it are greyed and locked, the reached stage shows an effect, and
 * earlier stages show stars. It then picks the background sprite and star offset from the icon
 * type and shows either a feature-unlock label or one drop item. OnChangeStar repeats only the
 * star part when stars sync, and a click opens the info panel for reached stages. m_duplicateID
 * links all of these.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDuplicateSubDuplicatePoint : MonoBehaviour
{
	/// <summary>
	/// Background sprite names. CreateUI and InitPoint write the same values as literal strings.
	/// </summary>
	private const string BG_NORMAL_DUPLICATE = "f1";

	private const string BG_ESSENCE_DUPLICATE = "f2";

	private const string BG_NORMAL_EX_DUPLICATE = "boss-1";

	private const string BG_ESSENCE_EX_DUPLICATE = "boss-3";

	private const string BG_NORMAL_BOSS = "boss-2";

	private const string BG_ESSENCE_BOSS = "boss-4";

	private UISprite m_sprBackground;

	private UILabel m_labelIndex;

	private UILabel m_labelIndexEssence;

	private UILabel m_labelFunOpen;

	private CommonAward m_itemDrop;

	private ExButton m_btnDuplicateInfo;

	private GameObject m_goStarLayer;

	private GameObject m_goEffect;

	/// <summary>
	/// Stage ID set by InitPoint and read by the star, award and click code. It stays 0 until
	/// InitPoint runs.
	/// </summary>
	private int m_duplicateID;

	/// <summary>
	/// HiddenStar and SetStar index entries 0 to 2 directly, so all three Star children must be
	/// found here.
	/// </summary>
	private List<UISprite> m_starList = new List<UISprite>();

	private bool m_bCreateUI;

	private void Awake()
	{
		if (!this.m_bCreateUI)
		{
			this.CreateUI();
		}
	}

	private void CreateUI()
	{
		this.m_bCreateUI = true;
		Utils.AttachComponentByPath<UISprite>(ref this.m_sprBackground, base.transform, "sprBackground", false, true);
		Utils.AttachComponentByPath<UILabel>(ref this.m_labelIndex, base.transform, "txtIndex", false, true);
		Utils.AttachComponentByPath<UILabel>(ref this.m_labelIndexEssence, base.transform, "txtIndexEss", false, true);
		Utils.AttachComponentByPath<UILabel>(ref this.m_labelFunOpen, base.transform, "txtFunName", false, true);
		Utils.AttachComponentByPath<CommonAward>(ref this.m_itemDrop, base.transform, "CommonAward", false, true);
		// The button sits on the background object, so tapping the background is what triggers the
		// point.
		Utils.AttachComponentByPath<ExButton>(ref this.m_btnDuplicateInfo, base.transform, "sprBackground", false, true);
		Utils.AttachGameObjectByPath(ref this.m_goEffect, base.transform, "UI_AnNiu", false, true);
		Utils.SetActiveSafety<UILabel>(this.m_labelIndex, false);
		Utils.SetActiveSafety<UILabel>(this.m_labelIndexEssence, false);
		Utils.SetActiveSafety<UILabel>(this.m_labelFunOpen, false);
		Utils.SetActiveSafety<CommonAward>(this.m_itemDrop, false);
		Utils.SetActiveSafety(this.m_goEffect, false);
		this.m_labelIndex.text = string.Empty;
		this.m_labelIndexEssence.text = string.Empty;
		this.m_sprBackground.spriteName = "f1";
		// Starts disabled; InitPoint enables it through SetNormalModle for stages that have been
		// reached.
		this.m_btnDuplicateInfo.isEnabled = false;
		Utils.AttachGameObjectByPath(ref this.m_goStarLayer, base.transform, "Star", false, true);
		for (int i = 0; i < 3; i++)
		{
			string path = "Star/Star" + i;
			UISprite sprStar = base.transform.FindChild(path).GetComponent<UISprite>();
			if (sprStar != null)
			{
				Utils.SetActiveSafety<UISprite>(sprStar, false);
				this.m_starList.Add(sprStar);
			}
		}
		UIEventListener.Get(this.m_btnDuplicateInfo.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickPoint);
		UIEventListener.Get(this.m_btnDuplicateInfo.gameObject).onPress = new UIEventListener.BoolDelegate(this.OnPressPoint);
		// OnDestroy unregisters this same handler when the point is destroyed.
		EventDispatcher.GameWorld.Regist("syncDuplicateStar", new MyEventHandler(this.OnChangeStar));
	}

	private void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("syncDuplicateStar", new MyEventHandler(this.OnChangeStar));
	}

	public void InitPoint(CDuplicateTypeUnitConfig cfg, int nIconType)
	{
		if (cfg == null)
		{
			return;
		}
		this.m_duplicateID = cfg.nID;
		int nMaxDuplicateID = CData.duplicate.GetCurrentNormalMaxDuplicateID();
		if (CGlobalData.nDuplicateModel == 1)
		{
			nMaxDuplicateID = CData.duplicate.GetCurrentEssenceMaxDuplicateID();
		}
		// Three cases against the furthest stage reached. For example, with a maximum of 5, stage
		// 6 is greyed with no stars, stage 5 shows the progress effect, and stage 4 shows its
		// stars. The reached stage shows stars instead of the effect when it is the last stage.
		if (this.m_duplicateID > nMaxDuplicateID)
		{
			this.HiddenStar();
			this.HideMaxProcessEffect();
			this.SetGrayModle();
		}
		else if (this.m_duplicateID == nMaxDuplicateID)
		{
			if (CConfig.DuplicateType.IsLastDuplicate(this.m_duplicateID))
			{
				this.SetStar();
				this.HideMaxProcessEffect();
			}
			else
			{
				this.HiddenStar();
				this.ShowMaxProcessEffect();
			}
			this.SetNormalModle();
		}
		else
		{
			this.SetStar();
			this.HideMaxProcessEffect();
			this.SetNormalModle();
		}
		// A config type of 1 selects the second sprite of each pair and the second label.
		bool bEssence = cfg.nType == 1;
		// Icon type 0 shows an index label with the small background and no star offset. Types 1
		// and 2 hide both labels, use the boss sprites and move the stars down: -15 for
		// non-essence, and -5 or -25 for essence. Any other value keeps the previous sprite and
		// offset.
		if (nIconType == 0)
		{
			Utils.SetActiveSafety<UILabel>(this.m_labelIndex, !bEssence);
			Utils.SetActiveSafety<UILabel>(this.m_labelIndexEssence, bEssence);
			this.m_sprBackground.spriteName = ((!bEssence) ? "f1" : "f2");
			this.m_goStarLayer.transform.localPosition = Vector3.zero;
		}
		else if (nIconType == 1)
		{
			Utils.SetActiveSafety<UILabel>(this.m_labelIndex, false);
			Utils.SetActiveSafety<UILabel>(this.m_labelIndexEssence, false);
			this.m_sprBackground.spriteName = ((!bEssence) ? "boss-1" : "boss-3");
			this.m_goStarLayer.transform.localPosition = ((!bEssence) ? new Vector3(0f, -15f, 0f) : new Vector3(0f, -5f, 0f));
		}
		else if (nIconType == 2)
		{
			Utils.SetActiveSafety<UILabel>(this.m_labelIndex, false);
			Utils.SetActiveSafety<UILabel>(this.m_labelIndexEssence, false);
			this.m_sprBackground.spriteName = ((!bEssence) ? "boss-2" : "boss-4");
			this.m_goStarLayer.transform.localPosition = ((!bEssence) ? new Vector3(0f, -15f, 0f) : new Vector3(0f, -25f, 0f));
		}
		// NGUI resizes the widget to the new sprite's native size, since the backgrounds differ in
		// size.
		this.m_sprBackground.MakePixelPerfect();
		this.m_labelIndex.text = cfg.nDuplicateIndex.ToString();
		this.m_labelIndexEssence.text = cfg.nDuplicateIndex.ToString();
		// Model 0 looks for an item of page type 13 and any other model for page type 3. A result
		// of 0 means no match.
		int nDropItemTypeID = 0;
		if (CGlobalData.nDuplicateModel == 0)
		{
			nDropItemTypeID = this.GetDuplicateEquipFragmentAwardItemTypeID();
		}
		else
		{
			nDropItemTypeID = this.GetDuplicateGeneralAwardItemTypeID();
		}
		CFunOpenUnitConfig cFunOpenUnitConfig = CConfig.FunOpen.GetFunOpenConfigByDuplicateID(cfg.nID);
		// A feature that is not yet open takes precedence over the drop item: the drop is hidden
		// and the feature name is shown instead.
		if (cFunOpenUnitConfig != null && !CData.playerInfo.IsFunOpen(cFunOpenUnitConfig.nID))
		{
			Utils.SetActiveSafety<CommonAward>(this.m_itemDrop, false);
			Utils.SetActiveSafety<UILabel>(this.m_labelFunOpen, true);
			this.m_labelFunOpen.text = CConfig.CString.FormatStr("new_fun", new object[]
			{
				cFunOpenUnitConfig.strFunName
			});
		}
		else
		{
			Utils.SetActiveSafety<UILabel>(this.m_labelFunOpen, false);
			if (nDropItemTypeID > 0)
			{
				Utils.SetActiveSafety<CommonAward>(this.m_itemDrop, true);
				this.m_itemDrop.InitAward(nDropItemTypeID, 1, false, false, false);
			}
			else
			{
				Utils.SetActiveSafety<CommonAward>(this.m_itemDrop, false);
			}
		}
	}

	/// <summary>
	/// Resets only the text, the feature label and the drop item. Stars, background and effect are
	/// set again by InitPoint.
	/// </summary>
	public void ClearDisplay()
	{
		this.m_labelIndex.text = string.Empty;
		this.m_labelIndexEssence.text = string.Empty;
		Utils.SetActiveSafety<UILabel>(this.m_labelFunOpen, false);
		Utils.SetActiveSafety<CommonAward>(this.m_itemDrop, false);
	}

	/// <summary>
	/// Checks the four item slots in order and returns the first non-zero one whose item type has
	/// page type 13. It returns 0 when no slot matches or the stage info is missing.
	/// </summary>
	private int GetDuplicateEquipFragmentAwardItemTypeID()
	{
		int result = 0;
		CDuplicateInfoUnitConfig duplicateInfoByID = CConfig.DuplicateInfo.GetDuplicateInfoByID(this.m_duplicateID);
		if (duplicateInfoByID != null)
		{
			if (duplicateInfoByID.nItemTypeID1 != 0 && this.IsEquipFragmentAward(duplicateInfoByID.nItemTypeID1))
			{
				return duplicateInfoByID.nItemTypeID1;
			}
			if (duplicateInfoByID.nItemTypeID2 != 0 && this.IsEquipFragmentAward(duplicateInfoByID.nItemTypeID2))
			{
				return duplicateInfoByID.nItemTypeID2;
			}
			if (duplicateInfoByID.nItemTypeID3 != 0 && this.IsEquipFragmentAward(duplicateInfoByID.nItemTypeID3))
			{
				return duplicateInfoByID.nItemTypeID3;
			}
			if (duplicateInfoByID.nItemTypeID4 != 0 && this.IsEquipFragmentAward(duplicateInfoByID.nItemTypeID4))
			{
				return duplicateInfoByID.nItemTypeID4;
			}
		}
		return result;
	}

	/// <summary>
	/// Same scan as the equipment-fragment lookup, but matching page type 3.
	/// </summary>
	private int GetDuplicateGeneralAwardItemTypeID()
	{
		int result = 0;
		CDuplicateInfoUnitConfig duplicateInfoByID = CConfig.DuplicateInfo.GetDuplicateInfoByID(this.m_duplicateID);
		if (duplicateInfoByID != null)
		{
			if (duplicateInfoByID.nItemTypeID1 != 0 && this.IsGeneralAward(duplicateInfoByID.nItemTypeID1))
			{
				return duplicateInfoByID.nItemTypeID1;
			}
			if (duplicateInfoByID.nItemTypeID2 != 0 && this.IsGeneralAward(duplicateInfoByID.nItemTypeID2))
			{
				return duplicateInfoByID.nItemTypeID2;
			}
			if (duplicateInfoByID.nItemTypeID3 != 0 && this.IsGeneralAward(duplicateInfoByID.nItemTypeID3))
			{
				return duplicateInfoByID.nItemTypeID3;
			}
			if (duplicateInfoByID.nItemTypeID4 != 0 && this.IsGeneralAward(duplicateInfoByID.nItemTypeID4))
			{
				return duplicateInfoByID.nItemTypeID4;
			}
		}
		return result;
	}

	/// <summary>
	/// An unknown item type ID counts as no match.
	/// </summary>
	private bool IsGeneralAward(int nItemTypeID)
	{
		CItemTypeUnitConfig itemTypeByID = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
		return itemTypeByID != null && itemTypeByID.nPageType == 3;
	}

	private bool IsEquipFragmentAward(int nItemTypeID)
	{
		CItemTypeUnitConfig itemTypeByID = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
		return itemTypeByID != null && itemTypeByID.nPageType == 13;
	}

	private void HiddenStar()
	{
		for (int i = 0; i < 3; i++)
		{
			this.m_starList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stars below the earned count are white and the rest black, for example 2 earned gives white,
	/// white, black. All three are made visible, a count of 3 or more whitens all of them, and 0
	/// blackens all of them.
	/// </summary>
	private void SetStar()
	{
		int duplicateStar = CData.duplicate.GetDuplicateStar(this.m_duplicateID);
		for (int i = 0; i < 3; i++)
		{
			if (i >= duplicateStar)
			{
				this.m_starList[i].color = Color.black;
			}
			else
			{
				this.m_starList[i].color = Color.white;
			}
			this.m_starList[i].gameObject.SetActive(true);
		}
	}

	public void ShowMaxProcessEffect()
	{
		NGUITools.RegisterUIEffect(this.m_goEffect);
		Utils.SetActiveSafety(this.m_goEffect, true);
	}

	public void HideMaxProcessEffect()
	{
		Utils.SetActiveSafety(this.m_goEffect, false);
	}

	/// <summary>
	/// Locks the button and darkens both index labels; SetNormalModle undoes exactly these four
	/// settings.
	/// </summary>
	public void SetGrayModle()
	{
		this.m_btnDuplicateInfo.isGrayModel = true;
		this.m_btnDuplicateInfo.isEnabled = false;
		this.m_labelIndex.color = Color.black;
		this.m_labelIndexEssence.color = Color.black;
	}

	public void SetNormalModle()
	{
		this.m_btnDuplicateInfo.isGrayModel = false;
		this.m_btnDuplicateInfo.isEnabled = true;
		this.m_labelIndex.color = Color.white;
		this.m_labelIndexEssence.color = Color.white;
	}

	/// <summary>
	/// Same three-way comparison as InitPoint, but it updates only the stars, leaving the effect
	/// and the grey state as they are. It returns null as the handler result.
	/// </summary>
	private object OnChangeStar(params object[] objs)
	{
		int nMaxDuplicateID = CData.duplicate.GetCurrentNormalMaxDuplicateID();
		if (CGlobalData.nDuplicateModel == 1)
		{
			nMaxDuplicateID = CData.duplicate.GetCurrentEssenceMaxDuplicateID();
		}
		if (this.m_duplicateID > nMaxDuplicateID)
		{
			this.HiddenStar();
		}
		else if (this.m_duplicateID == nMaxDuplicateID)
		{
			if (CConfig.DuplicateType.IsLastDuplicate(this.m_duplicateID))
			{
				this.SetStar();
			}
			else
			{
				this.HiddenStar();
			}
		}
		else
		{
			this.SetStar();
		}
		return null;
	}

	/// <summary>
	/// Checks progress again at click time and sets the global stage ID before loading the panel,
	/// so the panel can read which stage was chosen.
	/// </summary>
	public void OnClickPoint(GameObject go)
	{
		int nMaxDuplicateID = CData.duplicate.GetCurrentNormalMaxDuplicateID();
		if (CGlobalData.nDuplicateModel == 1)
		{
			nMaxDuplicateID = CData.duplicate.GetCurrentEssenceMaxDuplicateID();
		}
		if (nMaxDuplicateID >= this.m_duplicateID)
		{
			CGlobalData.nDuplicateInfoCfgID = this.m_duplicateID;
			CUIManager.singleton.LoadUIPanelToScene(CUIIDDefine.UI_DUPLICATE_INFO_PANEL_ID);
		}
	}

	/// <summary>
	/// Records the pointer position on both press and release, because state is not checked.
	/// </summary>
	public void OnPressPoint(GameObject go, bool state)
	{
		CGlobalData.vecDuplicatePressPos = Input.mousePosition;
	}
}
