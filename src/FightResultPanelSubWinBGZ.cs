/*
 * Shows the BGMZ win result: the count of entries in CData.duplicate.lstBGMZDuplicateID, up to
 * three award icons, and exit and continue buttons. UpdateUI stores the award list and marks the
 * panel initialised. UpdateDisplayUI runs from UpdateUI and from OnEnable, but returns until the
 * data is set and the object is active. Continue requests the lucky draw log, and the reply event
 * opens the choose panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightResultPanelSubWinBGZ : MonoBehaviour
{
	/// <summary>
	/// Matches the AwardItem_1 to AwardItem_3 children looked up in CreateUI.
	/// </summary>
	const int MAX_AWARD_ITEM_AMOUNT = 3;	
	
	bool m_bInit = false;
	GameObject m_goAwardTitle;
	GameObject m_goNoAwardTitle;
	GameObject m_goBtnExit;
	GameObject m_goBtnContinue;
	UILabel m_labelBreakZhen;
	Vector3 kLeftPosition = new Vector3(-105f,-245f,0f);	
	Vector3 kCenterPosition = new Vector3(0f,-245f,0f);
	List<AwardInfo> m_lstAward = new List<AwardInfo>();
	ItemIconObject[] m_arrayAwardItem = new ItemIconObject[MAX_AWARD_ITEM_AMOUNT];
	
	#region MonoBehaviour

	void Awake()
	{
		CreateUI();
        // Registered in Awake and removed in OnDestroy, so the handler stays registered while the
        // object is inactive.
        EventDispatcher.GameWorld.Regist("strActBGMZQueryLuckyDrawLog", OnQueryBgmzLuckyDrawLog);
    }

    void OnEnable()
	{
		UpdateDisplayUI();
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strActBGMZQueryLuckyDrawLog", OnQueryBgmzLuckyDrawLog);      
    }

	void CreateUI()
	{
		Utils.AttachGameObjectByPath(ref m_goAwardTitle, transform, "LabelAwardTitle");
		Utils.AttachGameObjectByPath(ref m_goNoAwardTitle, transform, "LabelNoAwardTitle");
		Utils.AttachGameObjectByPath(ref m_goBtnExit, transform, "BtnExit");
		Utils.AttachGameObjectByPath(ref m_goBtnContinue, transform, "BtnContinue");
		Utils.AttachComponentByPath<UILabel>(ref m_labelBreakZhen, transform, "LabelBreakZhen");
		Utils.SetActiveSafety(m_goNoAwardTitle,false);
		
		for (int i=0;i<MAX_AWARD_ITEM_AMOUNT;++i)
		{
			string strAwardName = string.Format("AwardItem_{0}",i+1);
			m_arrayAwardItem[i] = Utils.FindChildComponentByPath<ItemIconObject>(transform,strAwardName);
			Utils.SetActiveSafety(m_arrayAwardItem[i],false);
		}
		
		Utils.UIOnClick(m_goBtnExit,OnClickBtnExit);
		Utils.UIOnClick(m_goBtnContinue,OnClickBtnContinue);
	}
	#endregion
	
	#region Method

	public void UpdateUI(List<AwardInfo> lstAwardInfo)
	{
		m_lstAward = lstAwardInfo;
		m_bInit = true;
		
		UpdateDisplayUI();
	}

    void UpdateDisplayUI()
	{
		if (!m_bInit || !gameObject.activeInHierarchy) 
		{
			return;
		}
			
		if (CData.duplicate.lstBGMZDuplicateID != null && CData.duplicate.lstBGMZDuplicateID.Count > 0)
		{
			int nBreakZhen = CData.duplicate.lstBGMZDuplicateID.Count;
			m_labelBreakZhen.text = nBreakZhen.ToString();
			
			// Below 8 entries the exit button moves left to make room for continue; for example, 5
			// gives a left exit plus continue. At 8 or more, exit is centred and continue is
			// hidden.
			if (nBreakZhen < 8)
			{
				m_goBtnExit.transform.localPosition = kLeftPosition;
				Utils.SetActiveSafety(m_goBtnContinue,true);
			}
			else
			{
				m_goBtnExit.transform.localPosition = kCenterPosition;
				Utils.SetActiveSafety(m_goBtnContinue,false);					
			}
		}
		else
		{
			Utils.SetActiveSafety(m_labelBreakZhen,false);
			Utils.SetActiveSafety(m_goBtnContinue,false);
		}
		
		if ((null == m_lstAward) || m_lstAward.Count == 0)
		{
			Utils.SetActiveSafety(m_goNoAwardTitle,true);
			Utils.SetActiveSafety(m_goAwardTitle,false);
		}
		else
		{
			// Counts filled slots, not list positions. Null or zero-ID entries are skipped without
			// using a slot, so [null, A, B, C, D] shows A, B and C. Slots are only switched on
			// here, never off.
			int nShowAwardCount = 0;
			for (int i=0;i<m_lstAward.Count;++i)
			{
				if (nShowAwardCount >= m_arrayAwardItem.Length)
				{
					break;
				}			
				
				AwardInfo info = m_lstAward[i];
				if ((null == info) || info.awardTypeID == 0)
				{
					continue;
				}
				m_arrayAwardItem[nShowAwardCount].SetData(info.awardTypeID, 0, info.awardValue, false, false, 0, false, true);
				Utils.SetActiveSafety(m_arrayAwardItem[nShowAwardCount],true);
				nShowAwardCount++;
			}
		}
	}

	void OnClickBtnExit(GameObject go)
	{
		EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultrReturnMainScene");
	}

	void OnClickBtnContinue(GameObject go)
	{
		CData.duplicate.QueryBGMZLuckyDrawLog();
	}
	
    object OnQueryBgmzLuckyDrawLog(params object[] objs)
    {
            CUIPanelContral.ShowBGMZChoosePanel();
        return null;
    }

    #endregion
}
