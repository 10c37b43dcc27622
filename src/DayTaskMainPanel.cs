/*
 * Shows the daily tasks or the achievements, filling task rows and score boxes from CData.taskData
 * and CConfig.Award. Awake finds the child objects and registers four GameWorld events, which
 * OnDestroy unregisters. A task list reply redraws the rows and then the boxes; a score reply
 * redraws only the boxes. Opening the daily page draws the cached data at once, then asks the
 * server for the task list and score, and redraws when the replies arrive.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily tasks (1511, from the HUD's task button), one tab each: the daily tasks' page, its rows
/// (one a daily task, up to the rows the page holds) and the score's boxes (award_config's
/// integral draws), and the achievements' page.
/// </summary>
public class DayTaskMainPanel : MonoBehaviour
{
    GameObject m_goDayTask;
    UILabel m_labelScore;
    AchieveSubPanel m_subAchieve;
    DayTaskItemCell[] m_arrCell;
    DayTaskAwardBoxCell[] m_arrBox;

    void Awake()
    {
        m_goDayTask = transform.FindChild("DayTaskPanel").gameObject;
        m_labelScore = m_goDayTask.transform.FindChild("txtScore").GetComponent<UILabel>();
        // Passing true also collects rows that are inactive in the scene, so every cell is found
        // even while hidden.
        m_arrCell = m_goDayTask.transform.FindChild("TaskList").GetComponentsInChildren<DayTaskItemCell>(true);
        m_arrBox = m_goDayTask.transform.FindChild("AwardBoxList").GetComponentsInChildren<DayTaskAwardBoxCell>(true);
        m_subAchieve = transform.FindChild("AchievePanel").GetComponent<AchieveSubPanel>();

        Utils.UIOnClick(gameObject, "BtnDayTask", OnClickBtnDayTask);
        Utils.UIOnClick(gameObject, "BtnAchieve", OnClickBtnAchieve);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("actTaskListQuery", OnUpdateTaskListEvent);
        EventDispatcher.GameWorld.Regist("actUpdateTaskIntergarl", OnUpdateIntergarlEvent);
        EventDispatcher.GameWorld.Regist("actUpdateTaskIntergarlReward", OnUpdateIntergarlEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("actTaskListQuery", OnUpdateTaskListEvent);
        EventDispatcher.GameWorld.UnRegist("actUpdateTaskIntergarl", OnUpdateIntergarlEvent);
        EventDispatcher.GameWorld.UnRegist("actUpdateTaskIntergarlReward", OnUpdateIntergarlEvent);
    }

    object OnLoadUICompleteEvent(params object[] objs)
    {
        // LoadUIComplete fires for every panel; only this panel's own load opens the daily page as
        // its default tab.
        if (EventDispatcher.GetParamValue<int>(0, objs) == (int)enUIPanelID.DayTaskMainPanel)
        {
            OnClickBtnDayTask(null);
        }
        return null;
    }

    void OnClickBtnDayTask(GameObject go)
    {
        m_subAchieve.SetPanelShowStatus(false);
        // The page must be active before UpdateDayTask, which returns early while it is hidden.
        m_goDayTask.SetActive(true);
        UpdateDayTask();
        CData.taskData.QueryTaskList((int)taskType.dayTask);
        CData.taskData.QueryTaskIntergarl();
    }

    void OnClickBtnAchieve(GameObject go)
    {
        // When the function is closed, the tip is shown and the daily page stays as it is.
        if (!CData.playerInfo.IsFunOpen((int)PlayerFuncType.AchieveBtn))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)PlayerFuncType.AchieveBtn);
            return;
        }
        m_goDayTask.SetActive(false);
        m_subAchieve.SetPanelShowStatus(true);
        CData.taskData.QueryTaskList((int)taskType.achieveTask);
    }

    object OnUpdateTaskListEvent(params object[] objs)
    {
        UpdateDayTask();
        return null;
    }

    object OnUpdateIntergarlEvent(params object[] objs)
    {
        UpdateBoxes();
        return null;
    }

    void UpdateDayTask()
    {
        // A list reply that arrives while the achievement page is shown is skipped; reopening the
        // daily tab redraws it.
        if (!m_goDayTask.activeSelf) return;

        List<CTaskUnitData> tasks = CData.taskData.GetAllDayTask();
        for (int i = 0; i < m_arrCell.Length; i++)
        {
            // Extra cells are hidden: with 5 cells and 3 tasks, cells 0-2 show and 3-4 hide. Tasks
            // beyond the cell count are not shown.
            Utils.SetActiveSafety(m_arrCell[i], i < tasks.Count);
            if (i < tasks.Count)
            {
                m_arrCell[i].SetData(tasks[i]);
            }
        }
        UpdateBoxes();
    }

    // A box is claimed (3) once its bit is set, claimable (2) once the score reaches its data1.
    void UpdateBoxes()
    {
        int nScore = CData.taskData.GetPlayerDayTaskScore();
        m_labelScore.text = nScore + "/" + CData.taskData.GetTotalDayTaskScore();
        List<CAwardUnitConfig> awards = CConfig.Award.GetAllDayTaskAward();
        for (int i = 0; i < m_arrBox.Length; i++)
        {
            Utils.SetActiveSafety(m_arrBox[i], i < awards.Count);
            if (i < awards.Count)
            {
                m_arrBox[i].SetAward(awards[i]);
                // Example: with a score of 60 and an unclaimed box, a data1 of 50 gives 2
                // (claimable) and a data1 of 80 gives 1.
                m_arrBox[i].SetStatus(CData.taskData.IsGetRewardComplete(awards[i].data0) ? 3 : (nScore >= awards[i].data1 ? 2 : 1));
            }
        }
    }
}
