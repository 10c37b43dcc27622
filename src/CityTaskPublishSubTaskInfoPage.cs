/*
 * Detail page for one published task: it shows the task card, a title with progress, and one label
 * per entry in a stQueryCityTaskProcess reply. Labels are pooled. ResetDisplayObject hides them
 * and rewinds the layout cursor, then GetCell hands them out top to bottom and clones the hidden
 * template label when the pool runs short. UpdateDisplay needs the task to be present in
 * CData.taskData under the reply's publish id.
 */
using Network;
using System.Collections.Generic;
using UnityEngine;

public class CityTaskPublishSubTaskInfoPage : MonoBehaviour
{
    private CityTaskPublishItem taskItem;

    private UILabel txtTitle;

    private UIScrollView scrollView;

    private GameObject goStateCell;

    private ExButton btnReturn;

    /// <summary>
    /// Layout cursor: the index of the next pooled label and the position where it goes.
    /// </summary>
    private int nowIndex = 0;
    private int xNow = 0;
    private int yNow = 0;
    List<UILabel> infoList = new List<UILabel>();

    /// <summary>
    /// Vertical step between rows; with the template at y 0, three rows land at 0, -30 and -60.
    /// </summary>
    int nHeight = 30;

    void Awake()
    {
        taskItem = transform.FindChild("CityTaskItem").GetComponent<CityTaskPublishItem>();

        txtTitle = transform.FindChild("CityTaskInfo/txtTitle").GetComponent<UILabel>();

        scrollView = transform.FindChild("CityTaskInfo/ScrollView").GetComponent<UIScrollView>();

        goStateCell = scrollView.transform.FindChild("txtDesc").gameObject;
        goStateCell.SetActive(false);

        btnReturn = transform.FindChild("btnReturn").GetComponent<ExButton>();
        btnReturn.onClick.Add(new EventDelegate(OnBtnReturnClick));
    }

    private void OnBtnReturnClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("strCityTaskPublishReturnToList");
    }

    public void UpdateDisplay(stQueryCityTaskProcess st)
    {
        // Resetting before the null checks hides stale rows even when nothing new is shown.
        ResetDisplayObject();

        if (st == null)
            return;

        CCityTaskUnitData cityTask = CData.taskData.GetPublishCityTaskByID(st.nPublishID);
        if (cityTask == null)
            return;

        taskItem.UpdateData(cityTask.nTaskTemplateID);

        CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(cityTask.nTaskTemplateID);
        if (taskConfig == null)
            return;

        // The title shows completions against the template's nData8, the same pair as the list
        // cell's progress.
        txtTitle.text = CConfig.CString.FormatStr("city_task_log_title", cityTask.nCompleteTimes, taskConfig.nData8);

        for (int i = 0; i < st.infoList.Count; ++i)
        {
            UILabel cell = GetCell();
            cell.text = CConfig.CString.FormatStr("city_task_log_desc", st.infoList[i].strUserName, CStringUtils.GetStringByQuality(taskConfig.strName, taskConfig.nQuery));
        }
    }

    private void ResetDisplayObject()
    {
        Vector3 goStateCellPos = goStateCell.transform.localPosition;
        xNow = (int)goStateCellPos.x;
        yNow = (int)goStateCellPos.y;

        nowIndex = 0;

        if (scrollView != null)
            scrollView.ResetPosition();

        for (int i = 0; i < infoList.Count; ++i)
        {
            infoList[i].gameObject.SetActive(false);
            infoList[i].transform.localPosition = goStateCellPos;
        }
    }

    private UILabel GetCell()
    {
        UILabel cell;
        if (infoList.Count > nowIndex)
        {
            cell = infoList[nowIndex];
        }
        else
        {
            // The clone copies the inactive template, so it is activated below once positioned.
            cell = NGUITools.AddChild(scrollView.gameObject, goStateCell).GetComponent<UILabel>();
            infoList.Add(cell);
        }

        nowIndex++;
        if (cell != null)
        {
            cell.transform.localPosition = new Vector3(xNow, yNow, 0);
            cell.gameObject.SetActive(true);
            yNow -= nHeight;
        }
        return cell;
    }
}
