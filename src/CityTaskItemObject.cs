/*
 * Shows a city task entry whose content is set through the data property. Awake caches fixed
 * widgets, three award icons and five stars, and hides the countdown, state flags and buttons.
 * Setting data fills the name, face, stars and publisher, and picks the background and buttons by
 * acceptance (nData4 above 0) and the finish flag. It also centres the award icons. Update
 * rewrites the remaining-time label every few frames from m_endTime. The battle and cancel buttons
 * check the task and forward to duplicate entry or task drop.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityTaskItemObject : MonoBehaviour
{
	private UISprite sprBackground = null;
	private UITexture imgRoleFace = null;

	private UILabel txtPublishPlayerName = null;
	private UILabel txtRoleName = null;

	private GameObject goLastTime = null;
	private UILabel txtLastTime = null;

	private GameObject goAwardList = null;
	private List<ItemIconObject> itemList = new List<ItemIconObject>();
	private List<UISprite> starList = new List<UISprite>();

	private GameObject goTaskComplete = null;
	private GameObject goTaskAcceptFlag = null;

	private ExButton btnBattle = null;
	private ExButton btnCancel = null;

	private CTaskUnitData saveData = null;

	private int m_endTime = 0;
	/// <summary>
	/// The counter is incremented before the comparison, so with 5 the label is rewritten on every
	/// sixth frame.
	/// </summary>
	private int maxDelayFrame = 5;
	private int nowDelayFrame = 0;

	/// <summary>
	/// Holds the icon id of the face last loaded, so setting a task with the same icon does not
	/// reload the texture.
	/// </summary>
	private int m_saveLookFace = 0;

	private void Awake()
	{
		sprBackground = this.GetComponent<UISprite>();
		imgRoleFace = transform.FindChild("imageRole").GetComponent<UITexture>();

		txtPublishPlayerName = transform.FindChild("txtRoleName").GetComponent<UILabel>();
		txtRoleName = transform.FindChild("sprCityMaster/txtCityMasterName").GetComponent<UILabel>();

		goLastTime = transform.FindChild("sprLastTime").gameObject;
		txtLastTime = goLastTime.transform.FindChild("txtCityMasterName").GetComponent<UILabel>();

		goAwardList = transform.FindChild("AwardList").gameObject;
		// Only the three slots ItemPrefab_1 to ItemPrefab_3 exist, so at most three awards are
		// shown.
		for (int i = 1; i <= 3; i++)
		{
			string strName = "ItemPrefab_" + i;
			ItemIconObject itemIconObj = goAwardList.transform.FindChild(strName).GetComponent<ItemIconObject>();
			itemList.Add(itemIconObj);
		}

		for (int i = 1; i <= 5; i++)
		{
			string strName = "StarList/Star" + i;
			UISprite starSprite = transform.FindChild(strName).GetComponent<UISprite>();
			starList.Add(starSprite);
		}


		goTaskComplete = transform.FindChild("sprSuccess").gameObject;
		goTaskAcceptFlag = transform.FindChild("flagSuccess").gameObject;
		
		btnBattle = transform.FindChild("btnBattle").GetComponent<ExButton>();
		btnBattle.onClick.Add(new EventDelegate(OnBtnBattleClick));
		// The buttons and state flags stay hidden until data with an accepted task is assigned.
		btnBattle.gameObject.SetActive(false);

		btnCancel = transform.FindChild("btnCancel").GetComponent<ExButton>();
		btnCancel.onClick.Add(new EventDelegate(OnBtnCancelClick));
		btnCancel.gameObject.SetActive(false);

		goLastTime.SetActive(false);
		goTaskComplete.SetActive(false);
		goTaskAcceptFlag.SetActive(false);
	}

	public CTaskUnitData data
	{
		get
		{
			return saveData;
		}
		set
		{
			// Assigning null stores null but leaves every widget showing the previous task.
			saveData = value;

			if(saveData != null)
			{
				CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(saveData.nTaskTemplateID);
				if(taskConfig != null)
				{
					txtRoleName.text = CStringUtils.GetStringByQuality(taskConfig.strName, taskConfig.nQuery);

					if (m_saveLookFace != taskConfig.nTaskIcon)
					{
						m_saveLookFace = taskConfig.nTaskIcon;

						// The previous face texture is cleared before the new icon is requested.
						imgRoleFace.mainTexture = null;
						CResManager.singleton.LoadNPCFaceUIRes(imgRoleFace, taskConfig.nTaskIcon);
					}

					int starCount = taskConfig.nQuery;
					string strActiveName = "star1";
					for (int i = 0; i < starList.Count; i++)
					{
						starList[i].spriteName = i < starCount ? strActiveName : "star2";
					}

					// The publisher line is always formatted with the stored name, whatever its
					// length. It is prefixed with a colour tag.
					txtPublishPlayerName.text = Utils.FormatString("[ffd97d]", CConfig.CString.FormatStr("city_task_publish_info", saveData.strPublicUserName));

					// An accepted task shows the countdown and the cancel button. The finish flag
					// then chooses between the "xbg1" complete look and the "xbg2" in-progress
					// look with a battle button.
					if (saveData.nData4 > 0)
					{
						m_endTime = saveData.nCompleteTime;

						goLastTime.gameObject.SetActive(true);
						btnCancel.gameObject.SetActive(true);

						if(saveData.isFinish)
						{
							sprBackground.spriteName = "xbg1";
							goTaskAcceptFlag.SetActive(false);
							btnBattle.gameObject.SetActive(false);
							goTaskComplete.SetActive(true);
						}
						else
						{
							sprBackground.spriteName = "xbg2";
							goTaskAcceptFlag.SetActive(true);
							btnBattle.gameObject.SetActive(true);
							goTaskComplete.SetActive(false);
						}
					}
					else
					{
						// With m_endTime at 0, Update writes the dashed text into the label. The
						// countdown object stays hidden in this branch.
						m_endTime = 0;

						goLastTime.gameObject.SetActive(false);
						btnCancel.gameObject.SetActive(false);

						sprBackground.spriteName = "xbg";
						goTaskAcceptFlag.SetActive(false);
						btnBattle.gameObject.SetActive(false);
						goTaskComplete.SetActive(false);
					}



					CAwardUnitConfig awardConfig = CConfig.Award.GetTaskAwardByID(saveData.nTaskTemplateID);
					if (awardConfig != null)
					{
						List<AwardInfo> awardInfoList = awardConfig.GetAwardList(false);
						int itemCount = awardInfoList.Count;
						// The start x centres the icons 60 apart. Three awards sit at -60, 0 and
						// 60, two at -30 and 30, and one at 0. Four or more start at 0, and only
						// the first three are shown.
						float PosX = (itemCount == 3) ? -60 : (itemCount == 2) ? -30 : 0;

						for(int i = 0; i < itemList.Count; i++)
						{
							if(i < awardInfoList.Count)
							{
								itemList[i].gameObject.SetActive(true);
								itemList[i].SetData(awardInfoList[i].awardTypeID, 0, awardInfoList[i].awardValue, false);
								itemList[i].transform.localPosition = new Vector3(PosX, 0, 0);
								PosX += 60;
							}
							else
							{
								itemList[i].gameObject.SetActive(false);
							}
						}
					}
				}
			}
		}
	}

	void Update()
	{
		if (++nowDelayFrame > maxDelayFrame)
		{
			nowDelayFrame = 0;
			// When the time left is zero or less, m_endTime is reset to 0 and the label shows
			// dashes. Update keeps rewriting it on each cycle.
			int delay = m_endTime - Utils.GetServerTimeStamp();
			if (delay > 0)
			{ 
			    txtLastTime.text = Utils.FormatString("[ff3131]", CConfig.CString.FormatStr("city_task_last_time", Utils.FormatTimeBySec(delay, ":")));
            }
            else
            {
				m_endTime = 0;
			    txtLastTime.text = Utils.FormatString("[ff3131]", CConfig.CString.FormatStr("city_task_last_time", "--:--:--"));
            }
        }
	}

	private void OnBtnBattleClick()
	{
		if(saveData != null)
		{
			int now = Utils.GetServerTimeStamp();
			// Battle has the same time, task-type and role checks as the other city task cell, but
			// no loading panel is opened before the duplicate is entered.
			if (now >= saveData.nCompleteTime)
			{
				
				CUIPanelContral.ShowTipByKey("city_task_tip_time_over_battle");
			}
			else
			{
				CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(saveData.nTaskTemplateID);
				if ((taskConfig != null) && (taskConfig.nRequireType == CTaskTemplateConfig.ACTION_TASK_BATTLE_COMMON))
				{
					if (CData.role.HaveDuplicateAttRole() == false)
					{
						CUIPanelContral.ShowTipByKey("not_engough_role");
					}
					else
					{
						CGlobalData.nowSelectTaskID = saveData.taskID;
						CData.duplicate.EnterDuplicate(taskConfig.nData2);
					}
				}
			}
		}
	}

	private void OnBtnCancelClick()
	{
		if(saveData != null)
		{
            // The drop request uses the stored task id. Any change on screen depends on the task
            // data refreshing this entry.
            CData.taskData.DropCityTask(saveData.taskID);
		}
	}
}
