/*
 * Timed collection bar shown while the player gathers for a selected task. Start locks the
 * controlled role's movement when a task is selected, or else reports the step and asks CUIManager
 * to destroy the panel at once. Update then advances the bar each frame. Once the bar reaches 1,
 * Update unlocks movement, dispatches strActionTaskCheckNextStep with this panel's id and destroys
 * the panel. When this panel's own load completes, it calls DestroyUIByType for normal UIs with
 * the task panel and this panel listed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionTaskCollectPanel : MonoBehaviour
{
    private UIProgressBar uiProLoading;
    private UILabel uiLabelProValue;

    private float nowValue;             //当前采集等待的进度  1 代表进度已到最大
    /// <summary>
    /// Added once per frame rather than scaled by frame time, so the bar takes roughly 40 frames (1
    /// / 0.025) however long those frames are.
    /// </summary>
    private float speed = 0.025f;       //进度条的加速度

    void Awake()
    {
        GameObject loadingObj = transform.FindChild("Anchor-bottom/GameObject").gameObject;
        uiProLoading = loadingObj.transform.FindChild("Progress Bar").GetComponent<UIProgressBar>();
        uiLabelProValue = loadingObj.transform.FindChild("ProValue").GetComponent<UILabel>();
        uiProLoading.value = 0f;
        uiLabelProValue.text = string.Empty;

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // LoadUIComplete is broadcast for every panel, so only this panel's id triggers the
        // cleanup.
        int panelID = EventDispatcher.GetParamValue<int>(0, objs);

        if (panelID == CUIIDDefine.UI_ACTION_TASK_COLLECT_PANEL)
        {
            List<int> needTypeList = new List<int>();
            needTypeList.Add(CUIIDDefine.UI_ACTION_TASK_PANEL);
            needTypeList.Add(CUIIDDefine.UI_ACTION_TASK_COLLECT_PANEL);
            CUIManager.singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, needTypeList);
        }
        
        return null;
    }

    // Use this for initialization
    void Start ()
    {
        if (CGlobalData.nowSelectTaskID > 0)
        {
            if (CSocialRole.controlRole != null)
            {
                CSocialRole.controlRole.SetLockMove(true);
                nowValue = 0; 
            }
        }
        else
        {
            EventDispatcher.GameWorld.DispatchEvent("strActionTaskCheckNextStep", CUIIDDefine.UI_ACTION_TASK_COLLECT_PANEL);
            CUIManager.singleton.DestroyUI(this.gameObject);
        }
    }
	
	
	// Update is called once per frame
	void Update ()
    {
        nowValue += speed;

        if (nowValue < 1)
        {
            uiProLoading.value = nowValue;
            // The percentage is truncated, so nowValue 0.526 shows 52.
            uiLabelProValue.text = string.Empty + CConfig.CString.FormatStr("action_task_collect_tips", (int)(nowValue * 100));
        }
        else {
            if (CSocialRole.controlRole != null)
            {
                CSocialRole.controlRole.SetLockMove(false);
            }
            EventDispatcher.GameWorld.DispatchEvent("strActionTaskCheckNextStep", CUIIDDefine.UI_ACTION_TASK_COLLECT_PANEL);
            CUIManager.singleton.DestroyUI(this.gameObject);
        }
	}
}
