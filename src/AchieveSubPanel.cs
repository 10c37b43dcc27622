/*
 * Shows the achievement list as a pool of at most eight AchieveChild rows, recycled by a
 * ScrollWrapChildren. RefreshAchieveScrollView pulls the list, clones rows from the template as
 * needed, fills the first eight entries and hides spare rows. As the wrap recycles rows,
 * UpdateItem slides a data window from nIndexTop to nIndexBottom. The header and list reload when
 * the panel is shown and when the "actTaskListQuery" event fires, but only while the panel is
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveSubPanel : MonoBehaviour
{
    private UILabel m_labelAchieveProcess;                                                          // 成就进度标签
    private UIScrollView m_scrollviewAchieve;                                                       // 成就列表

    private const int MAX_TASK_ITEM_COUNT = 8;                                                      // 任务item总个数
    private GameObject m_goAchieveChild;
    private ScrollWrapChildren m_wrap;
    private List<AchieveChild> m_listAchieve = new List<AchieveChild>();
    List <CTaskUnitData> m_taskDataList = new List<CTaskUnitData>();
    /// <summary>
    /// nIndexTop and nIndexBottom are the data indices shown by the first and last pooled row; they
    /// start at 0 and 7 and always move together.
    /// </summary>
    private int nIndexTop = 0;
    private int nIndexBottom = 7;
    /// <summary>
    /// Row spacing in pixels, used both as the wrap item size and for the first placement of cloned
    /// rows.
    /// </summary>
    private int nHeight = 115;

    void Awake()
    {
        m_labelAchieveProcess = transform.FindChild("AchieveProcessLabel").GetComponent<UILabel>();
        m_scrollviewAchieve = transform.FindChild("ScrollView").GetComponent<UIScrollView>();
        m_wrap = m_scrollviewAchieve.transform.FindChild("wrap").GetComponent<ScrollWrapChildren>();
        m_wrap.onInitializeItem = UpdateItem;
        m_wrap.itemSize = nHeight;
        m_goAchieveChild = transform.FindChild("ScrollView/AchieveChild").gameObject;


        EventDispatcher.GameWorld.Regist("actTaskListQuery", CompleteAchieve);
    }

    void OnDestroy()
    {
        // Removes the handler registered in Awake along with the panel.
        EventDispatcher.GameWorld.UnRegist("actTaskListQuery", CompleteAchieve);
    }

    public void SetPanelShowStatus(bool bShow)
    {
        this.gameObject.SetActive(bShow);
        if (bShow == true)
        {
            // The panel is activated first because InitAchievePanel returns early while inactive
            // in the hierarchy.
            InitAchievePanel();
        }
    }

    // 初始化成就窗口信息
    public void InitAchievePanel() 
    {
        // A refresh event that arrives while the panel is hidden is skipped; showing the panel
        // reloads everything.
        if (gameObject.activeInHierarchy == false) return;

        m_labelAchieveProcess.text = CConfig.CString.FormatStr("common_process", CData.playerInfo.nAchievementCompleteTimes, CConfig.Task.GetAchieveTotalScore());
        RefreshAchieveScrollView();
    }

    // 刷新成就滚屏
    private void RefreshAchieveScrollView()
    {
        // 重置
        m_scrollviewAchieve.ResetPosition();
        // After the scroll reset, the window again covers entries 0 to 7.
        nIndexTop = 0;
        nIndexBottom = MAX_TASK_ITEM_COUNT - 1;

        m_taskDataList = CData.taskData.GetAchieveList();
        int nCount = m_listAchieve.Count;
        for (int i = 0; i < MAX_TASK_ITEM_COUNT; i++)
        {
            if (i >= m_taskDataList.Count) break;
            // Rows past the current pool size are cloned from the template under the wrap and
            // placed at y = -115 * i, so row 2 sits at -230. nCount grows only when the clone
            // carries an AchieveChild.
            if (i >= nCount)
            {
                GameObject goTemp = NGUITools.AddChild(m_wrap.gameObject, m_goAchieveChild);
                if (null == goTemp) continue;
                goTemp.SetActive(true);
                goTemp.transform.localPosition = new Vector3(m_goAchieveChild.transform.localPosition.x, (0 - nHeight * i), m_goAchieveChild.transform.localPosition.z);
                AchieveChild child = goTemp.GetComponent<AchieveChild>();
                if(null != child)
                {
                    child.InitAchieveChildData(m_taskDataList[i].taskID, m_taskDataList[i].nTaskTemplateID);
                    m_listAchieve.Add(child);
                    nCount++;
                }
            }
            else
            {
                // A reused row may have been hidden by the loop below on an earlier, shorter list,
                // so it is shown again here.
                m_listAchieve[i].gameObject.SetActive(true);
                m_listAchieve[i].InitAchieveChildData(m_taskDataList[i].taskID, m_taskDataList[i].nTaskTemplateID);
            }

        }

        // Hides pooled rows left over from a longer earlier list; eight rows and five entries
        // hides rows 5 to 7.
        for (int i = m_taskDataList.Count; i < m_listAchieve.Count; i++)
        {
            m_listAchieve[i].gameObject.SetActive(false);
        }
    }

    // 成就完成，刷新成就界面信息
    private object CompleteAchieve(params object[] objs)
    {
        InitAchievePanel();
        return null;
    }


    /// <summary>
    /// Called by the wrap when it recycles a row. Scrolling up moves the window back one entry and
    /// loads the new top entry; scrolling down moves it forward and loads the new bottom entry.
    /// With 10 entries, starting from 0 to 7, two downward recycles load entries 8 and 9. The next
    /// one finds nIndexBottom at 9, which is Count - 1, and calls StopWrap(true) instead.
    /// </summary>
    private void UpdateItem(GameObject go, int wrapIndex, int realIndex, bool isUp)
    {     
        AchieveChild achieveChild = go.GetComponent<AchieveChild>();
        if (isUp && nIndexTop > 0)
        {
            nIndexTop--;
            nIndexBottom--;
            achieveChild.InitAchieveChildData(m_taskDataList[nIndexTop].taskID, m_taskDataList[nIndexTop].nTaskTemplateID);
            m_wrap.StopWrap(false);
        }
        else if (!isUp && nIndexBottom < m_taskDataList.Count - 1)
        {
            nIndexTop++;
            nIndexBottom++;
            achieveChild.InitAchieveChildData(m_taskDataList[nIndexBottom].taskID, m_taskDataList[nIndexBottom].nTaskTemplateID);
            m_wrap.StopWrap(false);
        }
        else
        {
            m_wrap.StopWrap(true);
        }
    }
}/*       End Class        */
