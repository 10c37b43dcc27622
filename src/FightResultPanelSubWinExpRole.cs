/*
 * Shows one role row of the win experience view and animates its exp bar level by level, like the
 * hero bar in FightResultPanelSubWinExp. UpdateUI loads the role's values and icon, and
 * CheckExpTween then starts the chain. When the level passes the target, it dispatches
 * fightHudPanelResultWinExpRoleTweenFinish for the parent to count.
 */
using UnityEngine;

public class FightResultPanelSubWinExpRole : MonoBehaviour
{
	const float fExpSpeed = 1.0f;
		
	UIRoleIconObject m_uiSubRoleIcon;
	UISlider m_sliderExp;
	UISprite m_sprExpNew;
	UILabel m_labelExp;
	UILabel m_labelName;
	
	int m_nExpNewWidth;
		
	int m_nLevCur;
	int m_nExpCur;
	int m_nLevTotal;
	int m_nExpTotal;		
		
	#region MonoBehaviour
	
	void Awake()
	{
		m_uiSubRoleIcon = transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
		m_labelName = transform.FindChild("Name").GetComponent<UILabel>();
		m_labelExp = transform.FindChild("Exp").GetComponent<UILabel>();
		m_sliderExp = transform.FindChild("ProExp").GetComponent<UISlider>();
		m_sprExpNew = m_sliderExp.transform.FindChild("ProNew").GetComponent<UISprite>();
		
		m_nExpNewWidth = m_sprExpNew.width;		
	}

	#endregion
	
	#region Method
	
	public void UpdateUI(FightResultPanelRoleUnit roleUnit)
	{
		if (null == roleUnit)
		{
			return;
		}
		// A non-zero role type takes precedence over the look face; when both are 0, the icon
		// keeps its earlier look.
		if (roleUnit.nRoleTypeID != 0)
		{
			m_uiSubRoleIcon.roleType = roleUnit.nRoleTypeID;
		}
		else if (roleUnit.nLookface != 0)
		{
			m_uiSubRoleIcon.lookFace = roleUnit.nLookface;
		}
		m_uiSubRoleIcon.roleRank = roleUnit.nRank;
		m_labelName.text = roleUnit.strName;
		m_labelExp.text = string.Format("+{0:d}", roleUnit.nExpAward);		
		m_nLevCur = roleUnit.nLevLast;
		m_nExpCur = roleUnit.nExpLast;
		m_nLevTotal = roleUnit.nLevNew;
		m_nExpTotal = roleUnit.nExpNew;
		
		// The icon level starts at the old level and is raised by OnTween as each level's tween
		// begins.
		m_uiSubRoleIcon.roleLevel = m_nLevCur;
	}
	
	public void CheckExpTween()
	{
		
		// Reports the finish immediately when no level is left, which can happen inside the
		// parent's UpdateUI.
		if (m_nLevCur > m_nLevTotal)
		{
			OnRoleTweenFinish();
			return;
		}
		OnTween();
	}
		
	void OnTween()
	{    
		m_uiSubRoleIcon.roleLevel = m_nLevCur;
		
		float fExpRatioFrom = 0;
		float fExpRatioTo = 0;
		
		int nTotalExp = CConfig.LevUp.GetRoleExp(m_nLevCur);
		if (nTotalExp != 0)
		{
			fExpRatioFrom = (float)m_nExpCur / (float)nTotalExp;
			if (m_nLevTotal != m_nLevCur)
			{
				fExpRatioTo = 1.0f;
			}
			else
			{
				fExpRatioTo = (float)m_nExpTotal / (float)nTotalExp;
			}
		}
		else
		{
			fExpRatioFrom = 1.0f;
			fExpRatioTo = 1.0f;
		}
		
		fExpRatioFrom = Mathf.Clamp(fExpRatioFrom,0.0f,1.0f);
		fExpRatioTo = Mathf.Clamp(fExpRatioTo,0.0f,1.0f);
		m_sliderExp.value = fExpRatioFrom;
		
		// Widths scale the sprite's Awake width by the ratio; for example, 200 px at ratio 0.25
		// gives 50.
		int nExpWidthFrom = (int)(m_nExpNewWidth * fExpRatioFrom);
		int nExpWidthTo = (int)(m_nExpNewWidth * fExpRatioTo);
		m_sprExpNew.width = nExpWidthFrom;
		
		TweenWidth tweener = m_sprExpNew.GetComponent<TweenWidth>();
		if (null == tweener)
		{
			tweener = m_sprExpNew.gameObject.AddComponent<TweenWidth>();		
		}
		tweener.from = nExpWidthFrom;
		tweener.to = nExpWidthTo;
		tweener.duration = (fExpRatioTo - fExpRatioFrom) * fExpSpeed;
		tweener.onFinished.Clear();
		tweener.onFinished.Add(new EventDelegate(OnTweenFinish));
		tweener.ResetToBeginning();
		tweener.PlayForward();	
	}
	
	void OnTweenFinish()
	{
		// Advances to the next level with empty exp and checks again, continuing until the target
		// level is passed.
		m_nLevCur ++;
		m_nExpCur = 0;	
		
		CheckExpTween();
	}
	
	void OnRoleTweenFinish()
	{
		EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultWinExpRoleTweenFinish");
	}
	#endregion	
    
	
}
