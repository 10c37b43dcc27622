/*
 * Shows a multiplied-times activity with the same background, time and description layout as the
 * double-reward panel. Here the refresh runs in UpdateActive, after the base class update, instead
 * of in Start. The date range comes from CData.active.GetActivityInfo rather than from the
 * activity data's own times. The go button routes by the config's activity type, and some routes
 * are gated by function-unlock checks.
 */
using UnityEngine;

public class OperateActiveCopyTimes : OperateActivePanelSubLayout
{
	UITexture m_uiTextureBG;
	UILabel m_uiLabelTime;
	UILabel m_uiLabelContent;
	
	ExButton m_btnGO;
	
	CActivityTypeUnitConfig m_activityType;
	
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
	
	
	object OnUpdateActiveState(params object[] objs)
	{
		if (gameObject.activeSelf)
		{
		}
		return null;
	}
	
	/// <summary>
	/// The base update runs first, and then Show re-reads the data for the current nActiveID.
	/// </summary>
	public override void UpdateActive()
	{
		base.UpdateActive();
		
		Show();
	}
	
	void Show()
	{
		m_data = CData.active.GetActiveDataByID(nActiveID);
		if (m_data == null)
			return;
		
		m_activityType = m_data.config;
		if( m_activityType == null) return;
		
		CResManager.singleton.LoadSpecialActiveUIRes(m_uiTextureBG,m_activityType.nPicture,string.Empty,false,false);
		
		if (m_activityType.nEndDay == 0)
			m_uiLabelTime.text = CConfig.CString.FormatStr("activeTimeTypePermanent");
		else
		{
			string strTime = string.Empty;
			
			bool bIsOpenActive = false;
			int time = 0;
			int endTime = 0;
			int nDay = 0;
			
			// Only the start and end seconds are used; the open flag and day count returned by
			// reference are ignored.
			CData.active.GetActivityInfo(m_activityType.nID, ref bIsOpenActive, ref time, ref endTime, ref nDay);
			strTime = Utils.getMonthDayFormatTimeBySec(time);
			strTime += " - ";
			strTime += Utils.getMonthDayFormatTimeBySec(endTime);
			
			m_uiLabelTime.text = strTime;
			
		}
		
		m_uiLabelContent.text = m_activityType.strDesc;
	}
	
	void onBtnGO(GameObject go)
	{
		// Show can leave m_data null when the lookup fails, and then a click does nothing.
		if(m_data == null || m_data.config == null)
			return;
		
		// Several activity type values share one jump target. Gated types show the unlock tip and
		// return without jumping. Types not listed fall to default and do nothing.
		switch(m_data.config.nActivityType)
		{
		case 41:
			Utils.JumpPanel(1, 0);
			break;
		case 47:
			Utils.JumpPanel(2, 0);
			break;
		case 51:
		case 151:
			CUIPanelContral.ShowMoneyBuyPanel();
			break;
		case 52:
			CUIPanelContral.ShowStrengthBuyPanel();
			break;
		case 53:
		case 61:
		case 153:
			Utils.JumpPanel(4, 0);
			break;
		case 54:
		case 62:
		case 154:
			Utils.JumpPanel(5, 0);
			break;
		case 12: 
			// Type 12 jumps with JumpPanel(3, 1) only after the arena function is open.
			if(!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARENA))
			{
				CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ARENA);
				return;
			}
			Utils.JumpPanel(3, 1);
			break;
		
		case 55:
		case 63:
			if(!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EXPEDITION))
			{
				CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_EXPEDITION);
				return;
			}
			Utils.JumpPanel(3, 6);
			break;
		
		case 56:
		case 64:
			if(!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_BOSS))
			{
				CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ROLE_BOSS);
				return;
			}
			Utils.JumpPanel(3, 4);
			break;
		default :
			break;
		}
	}
}
