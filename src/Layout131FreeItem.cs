/*
 * Shows one free-award task row: a first award icon, the task's description and progress, a row of
 * award icons and a claim button. UpdateUI looks up the task template through the award config's
 * data0 and then the player's task instance through the template ID. The instance's nData2 is
 * compared with the template's nData1 to decide whether the award can be claimed, and the
 * instance's nData1 being above zero marks it as already claimed. OnBtnAward reads the flags and
 * task ID that UpdateUI stored, so UpdateUI has to run before a click can send CompleteTaskQuery.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout131FreeItem : MonoBehaviour{
	/// <summary>
	/// Clones of m_awardItem, kept across UpdateUI calls; entry i shows entry i of the current
	/// award list.
	/// </summary>
	List<ItemIconObject> m_lstAwardItem = new List<ItemIconObject>();

	UILabel m_labelTitle;
	UILabel m_labelProcess;
	
	GameObject m_goHaveGet;

	GameObject m_awardList;
	ItemIconObject m_awardItem;

	ExButton m_btnAward;

	int m_nActiveID;
	/// <summary>
	/// True only when a task instance was found and its nData2 has reached m_nNeedAmount.
	/// </summary>
	bool m_bCanGetAward = false;
	/// <summary>
	/// True once the task instance's nData1 is above zero, meaning the award was already taken.
	/// </summary>
	bool m_bGetAward = false;
	//需要的数量
	int m_nNeedAmount = 0;
	
	long m_lTaskID = 0;

	CTaskUnitData m_taskData;

	void Awake()
	{
		m_labelTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
		m_labelProcess = transform.FindChild("txtProcess").GetComponent<UILabel>();
		
		m_goHaveGet = transform.FindChild("btnHaveAward").gameObject;

		m_awardList = transform.FindChild("AwardList").gameObject;
		m_awardItem = transform.FindChild("AwardList/ItemPrefab").GetComponent<ItemIconObject>();
		// The template icon stays hidden and serves as the clone source, so only its copies appear
		// in the award list.
		Utils.SetActiveSafety(m_awardItem,false);	

		m_btnAward = transform.FindChild("btnAward").GetComponent<ExButton>();
		m_btnAward.onClick.Add(new EventDelegate(OnBtnAward));
	}

	void OnBtnAward()
	{
		// Anything other than unclaimed-and-reached shows the warning tip, including the case
		// where UpdateUI found no task.
		if(!m_bGetAward && m_bCanGetAward)//领取
		{
			CData.taskData.CompleteTaskQuery(m_lTaskID);
		}
		else
		{
			CUIPanelContral.ShowTipByKey("collect_activity_mission_warning");
		}
	}

	public void UpdateUI(CActiveUnitData active,CActivityTypeUnitConfig activityType,CAwardUnitConfig awardConfig)
	{ 
		Utils.SetActiveSafety(gameObject,true);
		if(awardConfig != null)
		{
			m_awardItem.SetData(awardConfig.award0, 0, awardConfig.awardValue0,false,false,0,false,false);
			// Reset before the lookups so a missing template or task leaves the row unclaimable
			// with task ID 0.
			m_taskData = null;
			m_lTaskID = 0;
			m_bCanGetAward = false;
			m_bGetAward = false;
			CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(awardConfig.data0);
			if(taskConfig != null)
			{
				m_labelTitle.text = taskConfig.strDesc;
				m_nNeedAmount = taskConfig.nData1;
				m_taskData = CData.taskData.GetTaskBynTaskTemplateID(taskConfig.nID);
				if(m_taskData != null)
				{
					m_lTaskID = m_taskData.taskID;

					// With a need of 10, progress 10 allows claiming and progress 9 does not.
					if(m_taskData.nData2 >= m_nNeedAmount)
					{
						m_bCanGetAward = true;
					}
					else
					{
						m_bCanGetAward = false;
					}
				}
			}

			//奖励
			List<AwardInfo> awardList = awardConfig.GetAwardList(false);
			for(int i = 0; i < awardList.Count; i++)
			{
				// Existing icons are reused before new ones are cloned; icons past the new list's
				// count are hidden.
				if(i < m_lstAwardItem.Count)
				{
					m_lstAwardItem[i].SetData(awardList[i].awardTypeID , 0, awardList[i].awardValue,false,false,0,false,false);
					Utils.SetActiveSafety(m_lstAwardItem[i].gameObject,true);
				}
				else
				{
					GameObject go = NGUITools.AddChild(m_awardList, m_awardItem.gameObject);
					ItemIconObject item = go.GetComponent<ItemIconObject>();
					// Clones are spaced 60 units apart along x from the template, so index 2 sits
					// at template x + 120 on the same y.
					go.transform.localPosition = new Vector3(m_awardItem.transform.localPosition.x + (i * 60),m_awardItem.transform.localPosition.y);
					go.transform.localScale = m_awardItem.transform.localScale;
					item.SetData(awardList[i].awardTypeID , 0, awardList[i].awardValue,false,false,0,false,false);
					Utils.SetActiveSafety(go,true);

					m_lstAwardItem.Add(item);
				}
			}
			// Icons left over from a longer earlier list are hidden, not destroyed.
			for(int j = awardList.Count; j < m_lstAwardItem.Count; j++)
			{
				Utils.SetActiveSafety(m_lstAwardItem[j].gameObject,false);
			}
		}

		if(activityType != null)
		{
			m_nActiveID = activityType.nActivityType;
		}

		// Only a task found by this call's award config is used here; a null award config keeps the earlier task.
		if(m_taskData != null)
		{
			//是否有领取
			if(m_taskData.nData1 > 0)
			{
				m_bGetAward = true;
			}
			else
			{
				m_bGetAward = false;
			}

			if(!m_bGetAward)
			{
				Utils.SetActiveSafety(m_labelProcess.gameObject,true);
				Utils.SetActiveSafety(m_btnAward.gameObject,true);
				// Progress reads as the task's current nData2 against the needed amount.
				m_labelProcess.text = CConfig.CString.FormatStr("activeLayout2Process",m_taskData.nData2.ToString(),m_nNeedAmount.ToString());
				Utils.SetActiveSafety(m_goHaveGet.gameObject,false);
			}
			else
			{
				Utils.SetActiveSafety(m_labelProcess.gameObject,false);
				Utils.SetActiveSafety(m_btnAward.gameObject,false);
				Utils.SetActiveSafety(m_goHaveGet.gameObject,true);
			}


			// The button only loses its gray look when the award is unclaimed and the target is
			// reached.
			if(!m_bGetAward && m_bCanGetAward)
			{
				m_btnAward.isGrayModel = false;
			}
			else
			{
				m_btnAward.isGrayModel = true;
			}
		}
		else
		{
			// With no task, the button's active state is left as it was and it is only grayed.
			Utils.SetActiveSafety(m_labelProcess.gameObject,false);
			Utils.SetActiveSafety(m_goHaveGet.gameObject,false);
			m_btnAward.isGrayModel = true;
		}
	}
}
