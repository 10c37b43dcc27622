/*
 * Plays the win experience view: the player's level and exp bar animate level by level, and up to
 * three role rows animate alongside. Once all have finished, fightHudPanelResultTweenFinish is
 * dispatched. UpdateUI resets the tallies, fills and counts the role rows, then starts the hero
 * chain and each active role's chain. Each role reports through
 * fightHudPanelResultWinExpRoleTweenFinish, which raises m_nRoleTweenFinishAmount.
 * CheckAllTweenFinish fires only once the hero is done and that count reaches m_nRoleAmount.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightResultPanelSubWinExp : MonoBehaviour
{
	const float fExpSpeed = 1.0f;
	
	UILabel m_labelHeroName;
	UILabel m_labelHeroLev;
	UILabel m_labelHeroExp;
	UISlider m_sliderHeroExp;
	UISprite m_sprHeroExpNew;
	FightResultPanelSubWinExpRole m_uiSubRole1;
	FightResultPanelSubWinExpRole m_uiSubRole2;
	FightResultPanelSubWinExpRole m_uiSubRole3;
	
	bool m_bHeroTweenFinish;
	int m_nHeroExpNewWidth;
	
	int m_nHeroLevCur;
	int m_nHeroExpCur;
	int m_nHeroLevTotal;
	int m_nHeroExpTotal;

	int m_nRoleAmount;
	int m_nRoleTweenFinishAmount;
	
	#region MonoBehaviour
	
	void Awake()
	{
		Transform grand_hero = transform.FindChild("Hero");
		m_labelHeroName = grand_hero.FindChild("HeroName").GetComponent<UILabel>();
		m_labelHeroLev = grand_hero.FindChild("HeroLev").GetComponent<UILabel>();
		m_labelHeroExp = grand_hero.FindChild("HeroExp").GetComponent<UILabel>();
		m_sliderHeroExp = grand_hero.FindChild("ProHeroExp").GetComponent<UISlider>();
		m_sprHeroExpNew = m_sliderHeroExp.transform.FindChild("ProNew").GetComponent<UISprite>();
		
		// Full width of the ProNew sprite as laid out, used as the 100% width for every tween.
		m_nHeroExpNewWidth = m_sprHeroExpNew.width;
		
		m_uiSubRole1 = transform.FindChild("Role1").GetComponent<FightResultPanelSubWinExpRole>();
		m_uiSubRole2 = transform.FindChild("Role2").GetComponent<FightResultPanelSubWinExpRole>();
		m_uiSubRole3 = transform.FindChild("Role3").GetComponent<FightResultPanelSubWinExpRole>();
		
		EventDispatcher.GameWorld.Regist("fightHudPanelResultWinExpRoleTweenFinish",OnResultWinExpRoleTweenFinish);
	}
	
	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("fightHudPanelResultWinExpRoleTweenFinish",OnResultWinExpRoleTweenFinish);
	}
	
	object OnResultWinExpRoleTweenFinish(params object[] objs)
	{
		// The event carries no sender, so a finish from any role row raises the count.
		m_nRoleTweenFinishAmount ++;
		
		CheckAllTweenFinish();
		
		return null;
	}
	
	void CheckAllTweenFinish()
	{
		if (m_bHeroTweenFinish == false)
		{
			return;
		}
		
		if (m_nRoleTweenFinishAmount < m_nRoleAmount)
		{
			return;
		}
		
		EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
	}
	
	#endregion
	
	#region Method

	public void UpdateUI(FightResultPanelHeroUnit heroUnitCur,Dictionary<long,FightResultPanelRoleUnit> dictRoleUnitCur)
	{
		// A null hero leaves the view as it is, and no finish event is ever sent.
		if (null == heroUnitCur)
		{
			return;
		}
		
		InitHeroExp(heroUnitCur.nHeroLevLast,heroUnitCur.nHeroExpLast,heroUnitCur.nHeroLevNew,heroUnitCur.nHeroExpNew,heroUnitCur.nHeroExpAward);
		m_uiSubRole1.gameObject.SetActive(false);
		m_uiSubRole2.gameObject.SetActive(false);
		m_uiSubRole3.gameObject.SetActive(false);
		// Both counts are reset here, so each UpdateUI call starts a fresh tally.
		m_nRoleAmount = 0;
		m_nRoleTweenFinishAmount = 0;
		int nRoleCur = 0;
	    // Dictionary order picks the row: the first entry goes to Role1, the second to Role2, the
	    // third to Role3, and later entries are ignored. An entry with both role type and look
	    // face 0 keeps its row hidden but still uses up its position.
	    foreach(KeyValuePair<long, FightResultPanelRoleUnit> kvp in dictRoleUnitCur)
		{
			if (nRoleCur == 0)
			{
				if (kvp.Value.nRoleTypeID != 0 || kvp.Value.nLookface != 0)
				{
					m_uiSubRole1.gameObject.SetActive(true);					
				    m_uiSubRole1.UpdateUI(kvp.Value);
					m_nRoleAmount ++;
				}
			}
			else if (nRoleCur == 1)
			{
				if (kvp.Value.nRoleTypeID != 0 || kvp.Value.nLookface != 0)
				{
					m_uiSubRole2.gameObject.SetActive(true);
					m_uiSubRole2.UpdateUI(kvp.Value);
					m_nRoleAmount ++;
				}
			}
			else if (nRoleCur == 2)
			{
				if (kvp.Value.nRoleTypeID != 0 || kvp.Value.nLookface != 0)
				{
					m_uiSubRole3.gameObject.SetActive(true);
					m_uiSubRole3.UpdateUI(kvp.Value);
					m_nRoleAmount ++;
				}
			}
			nRoleCur ++;
		}
        // The chains start only after m_nRoleAmount is final, because a chain whose level is
        // already past its target reports its finish at once.
        CheckHeroExpTween();
		if (m_uiSubRole1.gameObject.activeSelf)
		{
			m_uiSubRole1.CheckExpTween();
		}
		if (m_uiSubRole2.gameObject.activeSelf)
		{        
			m_uiSubRole2.CheckExpTween();
		}
		if (m_uiSubRole3.gameObject.activeSelf)
		{			
		    m_uiSubRole3.CheckExpTween();
		}		
	}	
	
	void InitHeroExp(int nHeroLevLast, int nHeroExpLast, int nHeroLevNew, int nHeroExpNew, int nHeroExpAward)
	{
		m_bHeroTweenFinish = false;
		m_labelHeroName.text = CData.playerInfo.strPlayerName;
		m_labelHeroExp.text = string.Format("+{0:d}", nHeroExpAward);
		m_nHeroLevCur = nHeroLevLast;
		m_nHeroExpCur = nHeroExpLast;
		m_nHeroLevTotal = nHeroLevNew;
		m_nHeroExpTotal = nHeroExpNew;
		m_labelHeroLev.text = string.Format("Lv.{0:d}", m_nHeroLevCur);
	}
	
	void CheckHeroExpTween()
	{
		if (m_nHeroLevCur > m_nHeroLevTotal)
		{
			m_bHeroTweenFinish = true;
			CheckAllTweenFinish();
			return;
		}
		OnHeroTween();
	}
	
	/// <summary>
	/// Tweens the bar over one level, from the current exp to the end of the level, or to the final
	/// exp on the last level. For example, level 3 with 50 of 200 exp rising to level 4 with 30 of
	/// 300 gives 0.25 to 1.0 over 0.75 s, then 0.0 to 0.1 over 0.1 s, and then level 5 ends the
	/// chain.
	/// </summary>
	void OnHeroTween()
	{    
		m_labelHeroLev.text = string.Format("Lv.{0:d}", m_nHeroLevCur);
		
		float fExpRatioFrom = 0;
		float fExpRatioTo = 0;
		
		int nTotalExp = CConfig.LevUp.GetPlayerExp(m_nHeroLevCur);
		if (nTotalExp != 0)
		{
			fExpRatioFrom = (float)m_nHeroExpCur / (float)nTotalExp;
			if (m_nHeroLevTotal != m_nHeroLevCur)
			{
				fExpRatioTo = 1.0f;
			}
			else
			{
				fExpRatioTo = (float)m_nHeroExpTotal / (float)nTotalExp;
			}	
		}
		else
		{
			// A level with no configured exp shows as full.
			fExpRatioFrom = 1.0f;
			fExpRatioTo = 1.0f;
		}
		
		fExpRatioFrom = Mathf.Clamp(fExpRatioFrom,0.0f,1.0f);
		fExpRatioTo = Mathf.Clamp(fExpRatioTo,0.0f,1.0f);
		m_sliderHeroExp.value = fExpRatioFrom;
		
		int nExpWidthFrom = (int)(m_nHeroExpNewWidth * fExpRatioFrom);
		int nExpWidthTo = (int)(m_nHeroExpNewWidth * fExpRatioTo);	
		m_sprHeroExpNew.width = nExpWidthFrom;
		
		TweenWidth tweener = m_sprHeroExpNew.GetComponent<TweenWidth>();
		if (null == tweener)
		{
			tweener = m_sprHeroExpNew.gameObject.AddComponent<TweenWidth>();		
		}
		
		// Forces a non-empty tween with a positive duration; for example, 1.0 to 1.0 becomes a
		// 0.01 s tween, so onFinished still fires and the chain moves on.
		if (nExpWidthTo ==  nExpWidthFrom)
		{
			nExpWidthTo = nExpWidthFrom + 1;
		}
		
		if (fExpRatioTo ==  fExpRatioFrom)
		{
			fExpRatioTo = fExpRatioFrom + 0.01f;
		}			
		tweener.from = nExpWidthFrom;
		tweener.to = nExpWidthTo;
		tweener.duration = (fExpRatioTo - fExpRatioFrom) * fExpSpeed;
		tweener.onFinished.Clear();
		tweener.onFinished.Add(new EventDelegate(OnHeroTweenFinish));
		tweener.ResetToBeginning();
		tweener.PlayForward();	
	}
	
	/// <summary>
	/// Each finished tween moves to the next level, starting from empty exp.
	/// </summary>
	void OnHeroTweenFinish()
	{
		m_nHeroLevCur ++;
		m_nHeroExpCur = 0;	
		
		CheckHeroExpTween();
	}	
	
	#endregion
	
}
