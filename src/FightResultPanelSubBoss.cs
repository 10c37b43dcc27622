/*
 * Plays the boss fight result: rank, damage, kill time and fixed boss prizes, plus up to five
 * damage-threshold markers on a bar that grows one marker at a time. UpdateUI resets the state and
 * starts the chain. CheckAwardItem tweens the foreground to the next threshold, and OnTweenFinish
 * then reveals that marker's award. The chain continues at once, or, if an award panel opened, it
 * waits until DestroyUIPanel reports that panel closed. CheckAllTweenFinish ends the chain: it
 * clears CGlobalData.awardListBoss, shows the exit tip and raises the tween-finish event.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightResultPanelSubBoss : MonoBehaviour
{
	private const int kMaxBossAward = 3;

	private const float fSpeed = 2f;

	private const int MAX_AWARD_INDEX = 5;

	private FightResultPanelSubBossAwardItem uiSubAward1;

	private FightResultPanelSubBossAwardItem uiSubAward2;

	private FightResultPanelSubBossAwardItem uiSubAward3;

	private FightResultPanelSubBossAwardItem uiSubAward4;

	private FightResultPanelSubBossAwardItem uiSubAward5;

	private UILabel uiLabelRank;

	private UILabel uiLabelDamage;

	private UILabel m_labelKillTime;

	private UISprite uiSpriteAwardBG;

	private UISprite uiSpriteAwardFG;

	private GameObject goExit;

	private float fPrecentTotal;

	/// <summary>
	/// Index of the next threshold step. nAwardIndexAward holds how many steps the earned awards
	/// cover.
	/// </summary>
	private int nAwardIndexCur;

	private int nAwardIndexAward;

	/// <summary>
	/// The foreground width captured in Awake, treated as 100% for every bar target and tween
	/// duration.
	/// </summary>
	private int nAwardFGWidthInit;

	private CommonAward[] m_arrayAward = new CommonAward[3];

	private void Awake()
	{
		uiLabelRank = base.transform.FindChild("Point1/Rank").GetComponent<UILabel>();
		uiLabelDamage = base.transform.FindChild("Point2/Damage").GetComponent<UILabel>();
		Utils.AttachComponentByPath(ref m_labelKillTime, base.transform, "Point2/LabelKillTime");
		m_labelKillTime.alpha = 0f;
		uiSpriteAwardBG = base.transform.FindChild("Award/Background").GetComponent<UISprite>();
		uiSpriteAwardFG = base.transform.FindChild("Award/Foreground").GetComponent<UISprite>();
		nAwardFGWidthInit = uiSpriteAwardFG.width;
		Transform trContainer = base.transform.FindChild("Award/Container");
		uiSubAward1 = trContainer.FindChild("AwardItem1").GetComponent<FightResultPanelSubBossAwardItem>();
		uiSubAward2 = trContainer.FindChild("AwardItem2").GetComponent<FightResultPanelSubBossAwardItem>();
		uiSubAward3 = trContainer.FindChild("AwardItem3").GetComponent<FightResultPanelSubBossAwardItem>();
		uiSubAward4 = trContainer.FindChild("AwardItem4").GetComponent<FightResultPanelSubBossAwardItem>();
		uiSubAward5 = trContainer.FindChild("AwardItem5").GetComponent<FightResultPanelSubBossAwardItem>();
		goExit = base.transform.FindChild("ExitTip").gameObject;
		for (int i = 0; i < 3; i++)
		{
			string inPath = $"Point3/Award_{i + 1}";
			Utils.AttachComponentByPath(ref m_arrayAward[i], base.transform, inPath);
		}
		// Registered for the object's whole lifetime and removed in OnDestroy; the handler resumes
		// the chain after an award panel closes.
		EventDispatcher.GameWorld.Regist("DestroyUIPanel", OnDestroyUI);
	}

	private void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("DestroyUIPanel", OnDestroyUI);
	}

	public void UpdateUI()
	{
		nAwardIndexCur = 0;
		nAwardIndexAward = 0;
		// The bar restarts empty, so each step tweens on from the previous threshold.
		uiSpriteAwardFG.width = 0;
		CAwardUnitConfig uniqueAwardByTypeID = CConfig.Award.GetUniqueAwardByTypeID(CAwardConfig.AWARD_TYPE_BOSS_PRIZE);
		if (uniqueAwardByTypeID != null)
		{
			List<AwardInfo> awardList = uniqueAwardByTypeID.GetAwardList(false);
			// Shows up to three fixed prizes and hides any unused slots.
			for (int i = 0; i < 3; i++)
			{
				if (i < awardList.Count)
				{
					m_arrayAward[i].InitAward(awardList[i].awardTypeID, awardList[i].awardValue, false, false);
				}
				else
				{
					Utils.SetActiveSafety(m_arrayAward[i].gameObject, false);
				}
			}
		}
		CMyBossResultUnitData bossResult = CData.duplicate.GetBossResult();
		if (bossResult != null)
		{
			uiLabelRank.text = bossResult.iRank.ToString();
			uiLabelDamage.text = bossResult.iTotalDamage.ToString();
			// Damage as a fraction of boss life, clamped to 0..1. For example, 30000 out of 120000
			// gives 0.25, which is the width the bar finally ends at.
			fPrecentTotal = (float)bossResult.iTotalDamage * 1f / (float)bossResult.iBossTotalLife;
			fPrecentTotal = Mathf.Clamp01(fPrecentTotal);
			if (bossResult.iTotalDamage >= bossResult.iBossTotalLife && CFightStage.singleton != null)
			{
				float fKillTime = CFightStage.singleton.fightTime;
				if (fKillTime < 0f)
				{
					fKillTime = 0f;
				}
				// Seconds are rounded up and printed as mm:ss, so 125.3 becomes 126 and shows as
				// 02:06.
				int nKillSeconds = Mathf.CeilToInt(fKillTime);
				m_labelKillTime.text = $"{nKillSeconds / 60:d2}:{nKillSeconds % 60:d2}";
				m_labelKillTime.alpha = 1f;
			}
			else
			{
				m_labelKillTime.alpha = 0f;
			}
		}
		CAwardUnitConfig awardConfig1 = CConfig.Award.GetUniqueAwardByTypeID(CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_1);
		// Markers are spread over the background width minus 50. Dividing data0 by 10 turns the
		// config value into a percent, so 250 becomes 25.
		int nWidth = uiSpriteAwardBG.width - 50;
		if (awardConfig1 != null)
		{
			uiSubAward1.UpdateUI(nWidth, awardConfig1.data0 / 10);
		}
		CAwardUnitConfig awardConfig2 = CConfig.Award.GetUniqueAwardByTypeID(CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_2);
		if (awardConfig2 != null)
		{
			uiSubAward2.UpdateUI(nWidth, awardConfig2.data0 / 10);
		}
		CAwardUnitConfig awardConfig3 = CConfig.Award.GetUniqueAwardByTypeID(CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_3);
		if (awardConfig3 != null)
		{
			uiSubAward3.UpdateUI(nWidth, awardConfig3.data0 / 10);
		}
		CAwardUnitConfig awardConfig4 = CConfig.Award.GetUniqueAwardByTypeID(CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_4);
		// Markers 4 and 5 are hidden when their config is absent, while markers 1 to 3 are left as
		// they are.
		if (awardConfig4 != null)
		{
			uiSubAward4.gameObject.SetActive(true);
			uiSubAward4.UpdateUI(nWidth, awardConfig4.data0 / 10);
		}
		else
		{
			uiSubAward4.gameObject.SetActive(false);
		}
		CAwardUnitConfig awardConfig5 = CConfig.Award.GetUniqueAwardByTypeID(CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_5);
		if (awardConfig5 != null)
		{
			uiSubAward5.gameObject.SetActive(true);
			uiSubAward5.UpdateUI(nWidth, awardConfig5.data0 / 10);
		}
		else
		{
			uiSubAward5.gameObject.SetActive(false);
		}
		Dictionary<int, List<AwardInfo>>.Enumerator enumerator = CGlobalData.awardListBoss.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<int, List<AwardInfo>> current = enumerator.Current;
			// Keys are award types offset from PRIZE_1, so the highest earned key sets the step
			// count. A key of PRIZE_1 + 2 gives 3 steps, which matches the PRIZE_1 +
			// nAwardIndexCur lookup in CheckAwardItem.
			int nAwardIndex = current.Key - CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_1 + 1;
			if (nAwardIndex > nAwardIndexAward)
			{
				nAwardIndexAward = nAwardIndex;
			}
		}
		goExit.SetActive(false);
		CheckAwardItem();
	}

	private void CheckAwardItem()
	{
		if (nAwardIndexCur >= nAwardIndexAward)
		{
			CheckAllTweenFinish();
			return;
		}
		CAwardUnitConfig uniqueAwardByTypeID = CConfig.Award.GetUniqueAwardByTypeID(CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_1 + nAwardIndexCur);
		if (uniqueAwardByTypeID == null)
		{
			CheckAllTweenFinish();
			return;
		}
		// Here data0 is read as thousandths, so 250 targets 25% of the initial width.
		float fPercent = (float)uniqueAwardByTypeID.data0 * 0.001f;
		fPercent = Mathf.Clamp01(fPercent);
		int width = uiSpriteAwardFG.width;
		int nTargetWidth = Mathf.RoundToInt((float)nAwardFGWidthInit * fPercent);
		TweenWidth tweenWidth = uiSpriteAwardFG.GetComponent<TweenWidth>();
		if (null == tweenWidth)
		{
			tweenWidth = uiSpriteAwardFG.gameObject.AddComponent<TweenWidth>();
		}
		tweenWidth.from = width;
		tweenWidth.to = nTargetWidth;
		// The duration scales with the distance covered. Growing 100 units on a 400 unit bar takes
		// 100 × 2 / 400 = 0.5 seconds.
		tweenWidth.duration = (float)(nTargetWidth - width) * 2f / (float)nAwardFGWidthInit;
		// Earlier callbacks are cleared first, so only this step's callback fires.
		tweenWidth.onFinished.Clear();
		tweenWidth.onFinished.Add(new EventDelegate(OnTweenFinish));
		tweenWidth.ResetToBeginning();
		tweenWidth.PlayForward();
	}

	private void OnTweenFinish()
	{
		bool bAwardShown = false;
		switch (nAwardIndexCur)
		{
		case 0:
			bAwardShown = uiSubAward1.UpdateAward(CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_1);
			break;
		case 1:
			bAwardShown = uiSubAward2.UpdateAward(CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_2);
			break;
		case 2:
			bAwardShown = uiSubAward3.UpdateAward(CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_3);
			break;
		case 3:
			bAwardShown = uiSubAward4.UpdateAward(CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_4);
			break;
		case 4:
			bAwardShown = uiSubAward5.UpdateAward(CAwardConfig.AWARD_TYPE_BOSS_DAMAGE_PRIZE_5);
			break;
		}
		nAwardIndexCur++;
		// When UpdateAward opened an award panel, the chain pauses here and OnDestroyUI resumes it
		// once that panel closes.
		if (!bAwardShown)
		{
			CheckAwardItem();
		}
	}

	private void CheckAllTweenFinish()
	{
		CGlobalData.awardListBoss.Clear();
		// After all five steps, the bar stays at the last threshold. Otherwise it grows to the
		// actual damage fraction, with no callback attached.
		if (nAwardIndexCur < 5)
		{
			int width = uiSpriteAwardFG.width;
			int nTargetWidth = Mathf.RoundToInt((float)nAwardFGWidthInit * fPrecentTotal);
			TweenWidth tweenWidth = uiSpriteAwardFG.GetComponent<TweenWidth>();
			if (null == tweenWidth)
			{
				tweenWidth = uiSpriteAwardFG.gameObject.AddComponent<TweenWidth>();
			}
			tweenWidth.from = width;
			tweenWidth.to = nTargetWidth;
			tweenWidth.duration = (float)(nTargetWidth - width) * 2f / (float)nAwardFGWidthInit;
			tweenWidth.onFinished.Clear();
			tweenWidth.ResetToBeginning();
			tweenWidth.PlayForward();
		}
		goExit.SetActive(true);
		EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
	}

	private object OnDestroyUI(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
		// Only the closing of the common award panel resumes the chain.
		if (nPanelID == CUIIDDefine.UI_COMM_AWARD_PANEL)
		{
			CheckAwardItem();
		}
		return null;
	}
}
