/*
 * Shows a recharge task row: one award, the task description, progress toward the target and the
 * number of claims still pending. UpdateUI finds the task template through the award config's
 * data0 and the player's task through the template ID. It then counts pending claims as nData2 /
 * needAmount - nData1. The button is grayed unless that count is positive. OnBtnAward sends
 * CompleteTaskQuery only when the button is not gray.
 */
using UnityEngine;

public class Layout131RechargeItem : MonoBehaviour{
	AwardItemObject m_awardItem;
	UILabel m_desc;
	UILabel m_desc1;
	UILabel m_desc2;
	ExButton m_btnAward;

	int m_nActiveID;
	int m_nActiveData0;
	int m_nActiveData1;

	bool m_bCanGetAward = false;
	
	long m_lTaskID = 0;
	
	CTaskUnitData m_taskData;


	void Awake()
	{
		m_awardItem = transform.FindChild("AwardItemCell").GetComponent<AwardItemObject>();
		m_desc = transform.FindChild("desc").GetComponent<UILabel>();
		m_desc1 = transform.FindChild("desc1").GetComponent<UILabel>();
		m_desc2 = transform.FindChild("desc2").GetComponent<UILabel>();
		m_btnAward = transform.FindChild("btnAward").GetComponent<ExButton>();

		m_btnAward.onClick.Add(new EventDelegate(OnBtnAward));
	}

	void OnBtnAward()
	{
		// The gray state set at the end of UpdateUI is the gate, so a click only claims while
		// pending claims exist.
		if(!m_btnAward.isGrayModel)
		{
			CData.taskData.CompleteTaskQuery(m_lTaskID);
		}
		else
		{
			CUIPanelContral.ShowTipByKey("collect_activity_pay_warning");
		}
	}

	public void UpdateUI(CActiveUnitData active,CActivityTypeUnitConfig activityType,CAwardUnitConfig awardConfig)
	{
		Utils.SetActiveSafety(gameObject,true);

		int needAmount = 0;
		int dayAmount = 0;
		// Cleared on every call, so a config without a matching task leaves dayAmount at 0.
		m_taskData = null;

		if(awardConfig != null)
		{
			m_nActiveData0 = awardConfig.data0;
			m_nActiveData1 = awardConfig.data1;

			AwardInfo awardInfo = new AwardInfo();
			awardInfo.awardTypeID = awardConfig.award0;
			awardInfo.awardValue = awardConfig.awardValue0;
			m_awardItem.SetData(awardInfo,true,false,false,false);
			CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(awardConfig.data0);
			if(taskConfig != null)
			{
				m_desc.text = taskConfig.strDesc;
				needAmount = taskConfig.nData1;//需要的数量
				
				m_taskData = CData.taskData.GetTaskBynTaskTemplateID(taskConfig.nID);
				if(m_taskData != null)
				{
					m_lTaskID = m_taskData.taskID;
				}
			}
		}

		if(m_taskData != null)
		{
			// Integer division counts how many times the target was reached. With nData2 250,
			// needAmount 100 and nData1 1, this gives 2 - 1 = 1 pending claim.
			dayAmount = m_taskData.nData2 / needAmount - m_taskData.nData1;

			// Clamped so more recorded claims than reached targets still displays 0.
			if(dayAmount < 0)
			{
				dayAmount = 0;
			}
			
			if(m_taskData.nData2 >= needAmount)
			{
				
				m_bCanGetAward = true;

				// NGUI color tags: green when the target is reached, red otherwise, with the same
				// text key.
				string dataStr = "[a2ff00]" + m_taskData.nData2.ToString() + "[-]";
				m_desc1.text = CConfig.CString.FormatStr("collect_activity_pay_1", dataStr, needAmount);
			}
			else
			{
				m_bCanGetAward = false;

				
				string dataStr = "[ff3131]" + m_taskData.nData2.ToString() + "[-]";
				
				m_desc1.text = CConfig.CString.FormatStr("collect_activity_pay_1",dataStr, needAmount);
			}

			// The pending count is shown green above zero and red at zero.
			if(dayAmount > 0)
			{
				string dataStr = "[a2ff00]" + dayAmount.ToString() + "[-]";
				m_desc2.text = CConfig.CString.FormatStr("collect_activity_pay_2",dataStr);
			}
			else
			{
				string dataStr = "[ff3131]" + dayAmount.ToString() + "[-]";
				m_desc2.text = CConfig.CString.FormatStr("collect_activity_pay_2",dataStr);
			}
		}

		// dayAmount is still 0 when no task was found, which keeps the button gray.
		if(dayAmount > 0)
		{
			
			m_btnAward.isGrayModel = false;
		}
		else
		{
			m_btnAward.isGrayModel = true;
		}

	}

}
