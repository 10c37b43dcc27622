/*
 * Shows a double-reward activity: background picture, a date range or permanent label, the
 * config's description, and a go button. Show runs once from Start and looks up the activity by
 * the base class's nActiveID. It stops early if the data or its config is missing. The go button
 * opens the game activity panel, or the unlock tip if the arena function is not open.
 */
using UnityEngine;

public class OperateActiveCopyDouble : OperateActivePanelSubLayout
{
	UITexture m_uiTextureBG;
	UILabel m_uiLabelTime;
	UILabel m_uiLabelContent;
	
	ExButton m_btnGO;
	
	CActivityTypeUnitConfig m_activityType;
	
	/// <summary>
	/// Replaced by the lookup in Show, which can set it to null.
	/// </summary>
	CActiveUnitData m_data = new CActiveUnitData();
	
	void Awake()
	{
		m_uiTextureBG = transform.FindChild("Texture").GetComponent<UITexture>();
		
		m_uiLabelTime = transform.FindChild("Time/txtTime").GetComponent<UILabel>();
		m_uiLabelContent = transform.FindChild("Content/txtContent").GetComponent<UILabel>();
		
		m_btnGO = transform.FindChild("btnGO").GetComponent<ExButton>();
		UIEventListener.Get(m_btnGO.gameObject).onClick = onBtnGO;
		
		EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
	}
	
	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
	}
	
	void Start()
	{
		Show();
	}
	
	/// <summary>
	/// Registered in Awake and removed in OnDestroy; it returns null without touching the panel.
	/// </summary>
	object OnUpdateActiveState(params object[] objs)
	{
		if (gameObject.activeSelf)
		{
		}
		return null;
	}
	
	
	void Show()
	{
		m_data = CData.active.GetActiveDataByID(nActiveID);
		if (m_data == null)
			return;
		
		m_activityType = m_data.config;
		if( m_activityType == null) return;
		
		CResManager.singleton.LoadSpecialActiveUIRes(m_uiTextureBG,m_activityType.nPicture,string.Empty,false,false);
		
		// An nEndDay of 0 shows the permanent label; otherwise the range runs from the data's
		// nStartTime to nOverTime.
		if (m_activityType.nEndDay == 0)
			m_uiLabelTime.text = CConfig.CString.FormatStr("activeTimeTypePermanent");
		else
		{
			string strTime = Utils.getMonthDayFormatTimeBySec(m_data.nStartTime);
			int endTime = m_data.nOverTime;
			strTime += " - ";
			strTime += Utils.getMonthDayFormatTimeBySec(endTime);
			m_uiLabelTime.text = strTime;
		}	
		
		m_uiLabelContent.text = m_activityType.strDesc;
	}
	
	void onBtnGO(GameObject go)
	{
		// Blocks the jump with the unlock tip until the arena function is open.
		if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARENA) == false)
		{
			CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ARENA);
			return;
		}
		
		CUIPanelContral.ShowGameActivePanel();
	}

}
