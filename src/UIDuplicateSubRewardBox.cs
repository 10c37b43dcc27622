/*
 * Drives one chapter star-reward box with three looks: cannot claim (grey, star label, no effect),
 * can claim (effect, star label, tips off) and claimed (claimed sprite, label cleared).
 * SetRewardStatus picks one from the current model's chapter, the claimed flag and the chapter's
 * star total, and it runs on init, click, press and release. A click asks for the reward only if
 * the star check passes and the box is unclaimed; a press shows the award tips and a release hides
 * them through an event.
 */
using UnityEngine;

public class UIDuplicateSubRewardBox : MonoBehaviour
{
	private UILabel m_starLabel;

	private GameObject m_getObj;

	private ExDragButton m_exdragButtonBox;

	private GameObject m_goEffect;

	/// <summary>
	/// Zero-based box position. The star check, reward lookup and reward request use m_index + 1,
	/// while CheckDuplicateGetReward receives m_index itself.
	/// </summary>
	private int m_index;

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
		Utils.AttachComponentByPath<UILabel>(ref this.m_starLabel, base.transform, "StarLabel", false, true);
		Utils.AttachGameObjectByPath(ref this.m_getObj, base.transform, "GetSprite", false, true);
		Utils.AttachComponentByPath<ExDragButton>(ref this.m_exdragButtonBox, base.transform, "BoxSprite", false, true);
		Utils.AttachGameObjectByPath(ref this.m_goEffect, base.transform, "BoxSprite/UI_BaoXiang", false, true);
		this.m_exdragButtonBox.onClickEvent = new VoidDelegateEventHandler(this.OnClickGetReward);
		this.m_exdragButtonBox.onPressEvent = new VoidDelegateEventHandler(this.OnPressGetReward);
		this.m_exdragButtonBox.onReleaseEvent = new VoidDelegateEventHandler(this.OnReleaseGetReward);
		Utils.SetActiveSafety(this.m_getObj, false);
		Utils.SetActiveSafety<UILabel>(this.m_starLabel, false);
		Utils.SetActiveSafety(this.m_goEffect, false);
	}

	public void InitDuplicateRewardBox(int index, int starCount)
	{
		if (!this.m_bCreateUI)
		{
			this.CreateUI();
		}
		this.m_index = index;
		// starCount is only displayed; SetRewardStatus works out the required stars separately.
		this.m_starLabel.text = starCount.ToString();
		this.SetRewardStatus();
		// Set after SetRewardStatus, so it overrides the false that SetCanGetStatus sets.
		this.m_exdragButtonBox.showTips = true;
	}

	public void SetCannotGetStatus()
	{
		if (!this.m_bCreateUI)
		{
			this.CreateUI();
		}
		Utils.SetActiveSafety(this.m_getObj, false);
		Utils.SetActiveSafety<UILabel>(this.m_starLabel, true);
		Utils.SetActiveSafety(this.m_goEffect, false);
		this.m_exdragButtonBox.isGrayModel = true;
		this.m_exdragButtonBox.showTips = true;
	}

	public void SetCanGetStatus()
	{
		if (!this.m_bCreateUI)
		{
			this.CreateUI();
		}
		Utils.SetActiveSafety(this.m_getObj, false);
		Utils.SetActiveSafety<UILabel>(this.m_starLabel, true);
		Utils.SetActiveSafety(this.m_goEffect, true);
		this.m_exdragButtonBox.isGrayModel = false;
		this.m_exdragButtonBox.showTips = false;
	}

	public void SetGetStatus()
	{
		if (!this.m_bCreateUI)
		{
			this.CreateUI();
		}
		Utils.SetActiveSafety(this.m_getObj, true);
		Utils.SetActiveSafety<UILabel>(this.m_starLabel, false);
		Utils.SetActiveSafety(this.m_goEffect, false);
		this.m_starLabel.text = string.Empty;
		this.m_exdragButtonBox.isGrayModel = false;
		this.m_exdragButtonBox.showTips = true;
	}

	/// <summary>
	/// The box visuals are refreshed before the checks, so they update even when no request is
	/// sent.
	/// </summary>
	private void OnClickGetReward()
	{
		this.SetRewardStatus();
		int nChapterID = CGlobalData.nCurrentNormalDuplicateChapterID;
		if (CGlobalData.nDuplicateModel == 1)
		{
			nChapterID = CGlobalData.nCurrentEssenceDuplicateChapterID;
		}
		if (!CData.duplicate.CheckGetRewardStarIsEnough(nChapterID, this.m_index + 1))
		{
			return;
		}
		if (CData.duplicate.CheckDuplicateGetReward(nChapterID, this.m_index))
		{
			return;
		}
		// Box index 1 requests reward number 2, passed as a byte.
		CData.duplicate.GetDuplicateChapterReward(nChapterID, (byte)(this.m_index + 1));
	}

	private void OnPressGetReward()
	{
		int nChapterID = CGlobalData.nCurrentNormalDuplicateChapterID;
		if (CGlobalData.nDuplicateModel == 1)
		{
			nChapterID = CGlobalData.nCurrentEssenceDuplicateChapterID;
		}
		CAwardUnitConfig chapterReward = CConfig.Award.GetChapterReward(nChapterID, this.m_index + 1);
		if (chapterReward != null)
		{
			CUIPanelContral.ShowBoxAwardTipsPanel(chapterReward, string.Empty);
			this.m_exdragButtonBox.showTips = true;
		}
		this.SetRewardStatus();
	}

	private void OnReleaseGetReward()
	{
		this.SetRewardStatus();
		// Hides the tips panel that the press opened.
		EventDispatcher.GameWorld.DispatchEvent("strHiddenBoxAwardTips", new object[0]);
	}

	private void SetRewardStatus()
	{
		int nChapterID = CGlobalData.nCurrentNormalDuplicateChapterID;
		int nMaxChapterID = CData.duplicate.GetCurrentNormalMaxChapterID();
		if (CGlobalData.nDuplicateModel == 1)
		{
			nChapterID = CGlobalData.nCurrentEssenceDuplicateChapterID;
			nMaxChapterID = CData.duplicate.GetCurrentEssenceMaxChapterID();
		}
		// A chapter beyond the furthest one reached always shows as not claimable.
		if (nMaxChapterID >= nChapterID)
		{
			if (CData.duplicate.CheckDuplicateGetReward(nChapterID, this.m_index))
			{
				this.SetGetStatus();
			}
			else
			{
				// Required stars are the chapter's stage count times the box number: 8 stages and
				// index 1 need 8 × 2 = 16 stars.
				int nNeedStar = CConfig.DuplicateInfo.GetDuplicateCountByChapter(nChapterID) * (this.m_index + 1);
				int duplicateChapterStar = CData.duplicate.GetDuplicateChapterStar(nChapterID);
				if (duplicateChapterStar >= nNeedStar)
				{
					this.SetCanGetStatus();
				}
				else
				{
					this.SetCannotGetStatus();
				}
			}
		}
		else
		{
			this.SetCannotGetStatus();
		}
	}
}
