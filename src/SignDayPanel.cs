/*
 * Builds the seven-day consecutive sign-in reward panel and keeps its highlight current. CreateUI
 * runs once, from Awake or from InitPanel, whichever comes first; it caches the background parent
 * and the hidden template, fills the fixed slot positions and clears CGlobalData.bSignDaysLock.
 * InitPanel then clones the template under the parent once per configured reward and tracks the
 * SignDayChild scripts. The UpdateSignDaysInfo event is registered in Awake and removed in
 * OnDestroy, and it reaches the tracked children by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignDayPanel : MonoBehaviour
{
    /// <summary>
    /// 最大连续签到奖励
    /// </summary>
    private const int MAX_CONTINUE_DAYS = 7;

    private GameObject m_goParent = null;

    private GameObject m_goChild = null;

    List<SignDayChild> m_listSignDayChildScript = new List<SignDayChild>();
    /// <summary>
    /// Slot positions in local space, three on the upper row and four on the lower; a child's index
    /// in the tracked list equals its slot.
    /// </summary>
    Vector3[] listPos = new Vector3[MAX_CONTINUE_DAYS];

    private bool m_isCreateUI = false;

    private bool m_isInit = false;

    void Awake()
    {
        if (!m_isCreateUI)
        {
            CreateUI();
        }

        EventDispatcher.GameWorld.Regist("UpdateSignDaysInfo", UpdateSignDaysInfo);

    }

    void CreateUI()
    {
        m_isCreateUI = true;

        m_goParent = transform.FindChild("BG").gameObject;
        m_goChild = transform.FindChild("SignDayChild").gameObject;

        listPos[0] = new Vector3(-140, 80, 0);
        listPos[1] = new Vector3(5, 80, 0);
        listPos[2] = new Vector3(150, 80, 0);

        listPos[3] = new Vector3(-210, -55, 0);
        listPos[4] = new Vector3(-65, -55, 0);
        listPos[5] = new Vector3(80, -55, 0);
        listPos[6] = new Vector3(225, -55, 0);

        //隐藏模板
        m_goChild.SetActive(false);
        //可以进行签到操作
        CGlobalData.bSignDaysLock = false;

    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("UpdateSignDaysInfo", UpdateSignDaysInfo);
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void HidePanel()
    {
        gameObject.SetActive(false);
    }

    public void InitPanel()
    {
        if (m_isInit)
        {
            return;
        }

        m_isInit = true;

        if (!m_isCreateUI)
        {
            CreateUI();
        }

        List<CAwardUnitConfig> listConfig = CConfig.Award.GetSignContinueDaysList();

        for (int i = 0; i < listConfig.Count; i++)
        {
            GameObject goTemp = NGUITools.AddChild(m_goParent, m_goChild);

            if (null != goTemp)
            {
                goTemp.SetActive(true);

                // Clones past the seventh config entry are still activated, but they get no slot
                // position and are not added to the tracked list, so events never reach them.
                if (i < MAX_CONTINUE_DAYS)
                {
                    goTemp.transform.localPosition = listPos[i];

                    SignDayChild sign_day_Script = goTemp.GetComponent<SignDayChild>();
                    if (null != sign_day_Script)
                    {
                        sign_day_Script.InitSignDayChild(i, listConfig[i]);

                        m_listSignDayChildScript.Add(sign_day_Script);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 处理更新连续签到 事件
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object UpdateSignDaysInfo(params object[] objs)
    {
        // The event's first argument is a 1-based day, so a value of 3 addresses the child at
        // index 2. An out-of-range value skips this step, but the highlight scan below still runs.
        int nIndex = EventDispatcher.GetParamValue<int>(0, objs) - 1;
        if (m_listSignDayChildScript.Count > nIndex && 0 <= nIndex)
        {
            m_listSignDayChildScript[nIndex].DealSignContinueDays();
        }

        //查找第一个未领奖的
        int nContinueDays = CData.playerInfo.GetSignContinueDay();
        // Of the first nContinueDays children, the earliest whose 1-based day is not yet claimed
        // gets the effect, and the scan stops there.
        for (int i = 0; i < nContinueDays; i++)
        {
            //需要考虑列表的越界
            if (m_listSignDayChildScript.Count > i && 0 <= i && false == CData.playerInfo.CheckSignContinueDays(i + 1))
            {
                m_listSignDayChildScript[i].ShowEffect();

                break;
            }
        }

        return null;
    }
}
