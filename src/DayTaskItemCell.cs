/*
 * Fills one task row from a CTaskUnitData. Awake clones a hidden award-item template seven times
 * into the award strip and hides the buttons and flags. SetData looks up the task template and its
 * award config to set the icon, name, description, progress text and award items, and to choose
 * which of the go-to button, claim button or done flag is visible. The row keeps only the task ID;
 * both button handlers look the task up again through CData.taskData by that ID, so they act on
 * its current state rather than the state SetData saw.
 */
using System.Collections.Generic;
using UnityEngine;

public class DayTaskItemCell : MonoBehaviour
{
    private UITexture taskIcon;
    private UILabel taskDesc;
    private UILabel taskStatus;
    private UILabel txtTaskName;
    private GameObject goAward;
    private GameObject itemPrefab;

    private ExButton btnGoTo;
    private ExButton btnAward;
    private GameObject goSuccessFlag;
    private GameObject goNewFlag;

    /// <summary>
    /// Set by the last SetData call with non-null data; stays 0 until then.
    /// </summary>
    private long nowTaskID = 0;

    private List<AwardItemObject> awardList = new List<AwardItemObject>();

    private void Awake()
    {
        taskIcon = transform.FindChild("TaskIcon/icon").GetComponent<UITexture>();
        taskDesc = transform.FindChild("TaskDesc").GetComponent<UILabel>();
        taskStatus = transform.FindChild("TaskState").GetComponent<UILabel>();
        txtTaskName = transform.FindChild("TaskIcon/txtName").GetComponent<UILabel>();
        goAward = transform.FindChild("TaskAward").gameObject;
        itemPrefab = goAward.transform.FindChild("AwardItemCell").gameObject;
        itemPrefab.SetActive(false);

        Vector3 pos = itemPrefab.transform.localPosition;
        Vector3 scale = itemPrefab.transform.localScale;

        // Seven slots are built up front, so a row shows at most seven rewards and later entries
        // in the award list are not displayed. Slot i sits i * 65 units right of the template; for
        // example, slot 3 sits at pos.x + 195.
        for (int i = 0; i < 7; i++)
        {
            AwardItemObject newObject = NGUITools.AddChild(goAward, itemPrefab).GetComponent<AwardItemObject>();
            newObject.gameObject.SetActive(false);
            newObject.transform.localPosition = new Vector3(pos.x + i * 65, pos.y, pos.z);
            newObject.transform.localScale = scale;

            awardList.Add(newObject);
        }

        btnGoTo = transform.FindChild("BtnGoTo").GetComponent<ExButton>();
        btnGoTo.onClick.Add(new EventDelegate(onBtnGotoClick));
        btnGoTo.gameObject.SetActive(false);

        btnAward = transform.FindChild("BtnGetAward").GetComponent<ExButton>();
        btnAward.onClick.Add(new EventDelegate(onBtnAwardClick));
        btnAward.gameObject.SetActive(false);

        goSuccessFlag = transform.FindChild("sprFlag").gameObject;
        goSuccessFlag.SetActive(false);

        goNewFlag = transform.FindChild("flagNew").gameObject;
        goNewFlag.SetActive(false);
    }

    public void SetData(CTaskUnitData tData,bool isNewTask = false)
    {
        if (tData != null)
        {
            nowTaskID = tData.taskID;

            // If the template lookup fails, every widget keeps its previous contents; only
            // nowTaskID and the new-task flag below change.
            CTaskTemplateUnitConfig tConfig = CConfig.Task.GetTaskByID(tData.nTaskTemplateID);
            if(tConfig != null)
            {
                Utils.SetActiveSafety(btnGoTo, false);
                Utils.SetActiveSafety(btnAward, false);

                Utils.SetActiveSafety(taskIcon, true);
                CResManager.singleton.LoadSpecialTaskUIRes(taskIcon, tConfig.nTaskIcon, string.Empty, false, false);

                // Progress reads as the current count over the template's target, for example 3/5
                // when the nData1 values are 3 and 5. It is cleared again below once the task is
                // finished or rewarded.
                taskStatus.text = tData.nData1.ToString() + "/" + tConfig.nData1.ToString();
                txtTaskName.text = tConfig.strName;
                taskDesc.text = tConfig.strDesc;

                // Starts empty, so a task with no award config hides every slot.
                List<AwardInfo> awInfoList = new List<AwardInfo>();

                CAwardUnitConfig tAward = CConfig.Award.GetTaskAwardByID(tConfig.nID);
                if (tAward != null)
                {
                    awInfoList = tAward.GetAwardList(false);
                }

                // Slots are filled in order from the front, and the second loop hides every slot
                // past the last one used. For example, with 2 awards, slots 2 to 6 are hidden.
                int nAwardIndex = 0;
                for (int i = 0; i < awardList.Count; i++)
                {
                    if (i < awInfoList.Count)
                    {
                        Utils.SetActiveSafety(awardList[nAwardIndex],true);
                        awardList[nAwardIndex].SetData(awInfoList[i], true, true, false, false);
                        nAwardIndex++;
                    }
                }

                for (int i = nAwardIndex; i < awardList.Count; i++)
                {
                    Utils.SetActiveSafety(awardList[i], false);
                }

                // Exactly one state is shown. Rewarded shows the done flag; finished but not
                // rewarded shows the claim button and clears the progress text; anything else
                // shows the go-to button.
                if (tData.isGetReward)
                {
                    taskStatus.text = string.Empty;
                    Utils.SetActiveSafety(btnAward, false);
                    Utils.SetActiveSafety(goSuccessFlag, true);
                    Utils.SetActiveSafety(btnGoTo, false);
                }
                else
                {
                    Utils.SetActiveSafety(btnAward, false);
                    Utils.SetActiveSafety(btnGoTo, false);
                    Utils.SetActiveSafety(goSuccessFlag, false);
                    if (tData.isFinish)
                    {
                        Utils.SetActiveSafety(btnAward, true);
                        taskStatus.text = string.Empty;
                    }
                    else
                    {
                        Utils.SetActiveSafety(btnGoTo, true);
                    }
                }
            }
        }

        // Runs even for null data or a missing template, so the new-task flag always follows
        // isNewTask.
        Utils.SetActiveSafety(goNewFlag, isNewTask);
    }

    private void onBtnGotoClick()
    {
        CTaskUnitData tData = CData.taskData.GetTaskByID(nowTaskID);
        if(tData != null)
        {
            CTaskTemplateUnitConfig tConfig = CConfig.Task.GetTaskByID(tData.nTaskTemplateID);
            if(tConfig != null)
            {
                // Only day-type tasks jump, and the event carries the template's nRequireType as
                // its single argument.
                if(tConfig.nTaskType == CTaskTemplateConfig.TYPE_DAY)
                {
                    EventDispatcher.GameWorld.DispatchEvent("strJumpToPanel", new object[] { tConfig.nRequireType });
                }
            }
        }
    }

    private void onBtnAwardClick()
    {
        CTaskUnitData tData = CData.taskData.GetTaskByID(nowTaskID);
        if (tData != null)
        {
            // Checks isFinish again on the freshly fetched task before asking CData.taskData to
            // complete it.
            if(tData.isFinish)
            {
                CData.taskData.CompleteTaskQuery(tData.taskID);
            }
        }
    }
}
