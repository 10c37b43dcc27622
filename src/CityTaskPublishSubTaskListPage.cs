/*
 * List page that binds every published city task to a pooled CityTaskPublishListItem cell in a
 * grid. When there are no tasks, it shows a tip in place of the grid.
 */
using MyExtensionMethod;
using System.Collections.Generic;
using UnityEngine;

public class CityTaskPublishSubTaskListPage : MonoBehaviour
{
    private UIScrollView scrollView;

    private UIGrid m_grid;

    private GameObject goTaskCell;

    private ComponentList<CityTaskPublishListItem, CCityTaskUnitData> m_taskList;

    private UILabel goTips;

    void Awake()
    {
        m_grid = transform.FindChild("ScrollView/Fill/Grid").GetComponent<UIGrid>();

        goTaskCell = transform.FindChild("CityTaskItem").gameObject;

        goTips = transform.FindChild("txtTips").GetComponent<UILabel>();

        m_taskList = new ComponentList<CityTaskPublishListItem, CCityTaskUnitData>(m_grid.gameObject, goTaskCell);
    }

    public void UpdateTaskList()
    {
        List<CCityTaskUnitData> taskList = CData.taskData.GetAllPublishCityTask();
        // An empty list returns before touching the cells, so cells from an earlier update stay
        // under the hidden grid.
        if (taskList.Count == 0)
        {
            goTips.cachedGameObject.SetActive(true);
            goTips.text = CConfig.CString.GetStr("city_task_no_one_tips");
            m_grid.gameObject.SetActive(false);
            return;
        }

        goTips.cachedGameObject.SetActive(false);

        m_taskList.UpdateData(taskList, null);

        // Reposition runs after the grid is active and the cells are bound, so it lays out the
        // current count.
        m_grid.gameObject.SetActive(true);
        m_grid.Reposition();
    }
}
