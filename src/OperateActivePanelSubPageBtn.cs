/*
 * Acts as one tab button in the activity panel: it shows an activity's name and icon, a flag for
 * pending awards, and a selected or unselected look. UpdateUI stores the tab's index and activity
 * data and refreshes the flag. UpdateSelect compares the stored index with the selected one to
 * switch the look, and on the first selection it reports the click once. A click only broadcasts
 * the index. The "actUpdateSpecificTimesTask" event refreshes the flag from the task data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 活动主面板翻页按钮
/// </summary>
public class OperateActivePanelSubPageBtn : MonoBehaviour
{
    /// <summary>
    /// 选择标志位
    /// </summary>
    GameObject goSelect;
    /// <summary>
    /// Marker shown when something can be claimed, or when a click-tracked activity has not been
    /// clicked yet.
    /// </summary>
    GameObject goAwardTimes;

    /// <summary>
    /// Its sprite name is the config's nIcon number written as text.
    /// </summary>
    UISprite spriteFlag;

    UILabel m_labelActiveNameChoose;
    UILabel m_labelActiveNameUnChoose;
    UISprite m_spriteChoose;     //选中图标

    /// <summary>
    /// 活动的ID
    /// </summary>
    int nActiveID;
    /// <summary>
    /// Position of this tab. It is compared in UpdateSelect and sent when the tab is clicked.
    /// </summary>
    int nIndexCur;

    //点击活动当日是否清除
    int nClickDayClear;

    //活动配置数据
    CActivityTypeUnitConfig m_activityType = new CActivityTypeUnitConfig();
    /// <summary>
    /// Starts as an empty object, so UpdateAward can read an activity type id even before UpdateUI
    /// runs.
    /// </summary>
    CActiveUnitData m_activeData = new CActiveUnitData();

    void Awake()
    {
        goSelect = transform.FindChild("sprSelect").gameObject;
        goAwardTimes = transform.FindChild("flagAward").gameObject;
        spriteFlag = transform.FindChild("sprite_flag").GetComponent<UISprite>();

        m_labelActiveNameChoose = goSelect.transform.FindChild("txtTitle").GetComponent<UILabel>();
        m_labelActiveNameUnChoose = transform.FindChild("txtTitleUnChoose").GetComponent<UILabel>();

        m_spriteChoose = transform.GetComponent<UISprite>();

        GetComponent<ExButton>().onClick.Add(new EventDelegate(OnBtnPageBtnClick));
        goSelect.SetActive(false);
        goAwardTimes.SetActive(false);

        // Registered here and removed in OnDestroy, so a destroyed tab gets no more refresh
        // events.
        EventDispatcher.GameWorld.Regist("actUpdateSpecificTimesTask", OnUpdateStateEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("actUpdateSpecificTimesTask", OnUpdateStateEvent);
    }

    object OnUpdateStateEvent(params object[] objs)
    {
        UpdateAward();
        return null;
    }

    /// <summary>
    /// 根据信息显示UI
    /// </summary>
    public void UpdateUI(int nIndex, CActiveUnitData active)
    {
        // A null activity leaves all stored state and the display unchanged.
        if (active == null)
        {
            return;
        }
        nIndexCur = nIndex;
        nActiveID = active.nActiveID;
        // A local copy of the click state; UpdateSelect changes it without waiting for new data.
        nClickDayClear = active.ucClick;
        m_activeData = active;
        m_activityType = active.config;
        if (m_activityType != null)
        {
            m_labelActiveNameChoose.text = m_activityType.strName;
            m_labelActiveNameUnChoose.text = m_activityType.strName;
            spriteFlag.spriteName = m_activityType.nIcon.ToString();
        }
        UpdateAward();
    }

    /// <summary>
    /// 获取ID
    /// </summary>
    public int GetActiveID()
    {
        return nActiveID;
    }
    /// <summary>
    ///获取index值;
    /// </summary>
    public int GetIndex()
    {
        return nIndexCur;
    }
    public void UpdateAward()
    {
        // If the task data has entries for this activity type, the flag shows when any task is
        // finished but not rewarded. Otherwise the flag follows GetTotalFinishAward, and it is
        // also forced on while a config with nClick 1 is unclicked. For example, with 0 finished
        // awards, nClick 1 and ucClick 0, the flag is shown.
        if (CData.taskData.specificTimesTask.ContainsKey(m_activeData.nActiveTypeID))
        {
            List<CTaskUnitData> taskList = CData.taskData.specificTimesTask.GetTaskListByActiveType(m_activeData.nActiveTypeID);
            bool havaAward = false;
            foreach (CTaskUnitData task in taskList)
            {
                if (task.isFinish && !task.isGetReward)
                {
                    havaAward = true;
                    break;
                }
            }
            goAwardTimes.SetActive(havaAward);
        }
        else
        {
            CActiveUnitData unit = m_activeData;
            if (unit != null)
            {
                int nFinishAward = unit.GetTotalFinishAward();
                if (nFinishAward > 0)
                {
                    goAwardTimes.SetActive(true);
                }
                else
                {
                    goAwardTimes.SetActive(false);
                }

                if (m_activityType != null && m_activityType.nClick == 1)
                {
                    if (nClickDayClear == 0)
                    {
                        goAwardTimes.SetActive(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 设定选中状态
    /// </summary>
    public void UpdateSelect(int nIndexSelect)
    {
        // On the first selection of an unclicked activity, the local state is set to 1 before
        // ActClickActive is sent. This stops reselecting from resending, and the flag is then
        // refreshed so the click-driven part clears.
        bool bSelect = (nIndexCur == nIndexSelect) ? true : false;
        if (bSelect)
        {
            // While selected, the button's own sprite and the unselected title are hidden, and the
            // sprSelect child with its title is shown.
            m_spriteChoose.enabled = false;
            m_labelActiveNameUnChoose.gameObject.SetActive(false);
            goSelect.SetActive(true);
            if (nClickDayClear == 0)
            {
                nClickDayClear = 1;
                CData.active.ActClickActive(nActiveID);
                UpdateAward();
            }

        }
        else
        {
            m_spriteChoose.enabled = true;
            m_labelActiveNameUnChoose.gameObject.SetActive(true);
            goSelect.SetActive(false);
        }
    }

    void OnBtnPageBtnClick()
    {
        CSoundManager.singleton.PlayPageChangeEffect();
        // A click does not change the look by itself; the look changes only when UpdateSelect is
        // called with this index.
        EventDispatcher.GameWorld.DispatchEvent("strOperateActivePanelSelectPage", nIndexCur);
    }
}
