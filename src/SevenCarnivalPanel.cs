/*
 * Runs the activity panel. When "LoadUIComplete" names this panel, it creates one page button per
 * configured activity and requests activity data. Query and award success events then refresh the
 * buttons, the overall progress bar and the final reward icon. If the load reports step 1, the
 * panel registers one load-step event and stores its name. The first data refresh dispatches that
 * event, and its handler then raises "DelayLoadUICallBack" with the panel ID, so the UI manager's
 * delayed load waits for the data. Page selection comes from "strSevenCanivalPanelSelectPage",
 * which InitUI fires for index 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class SevenCarnivalPanel : MonoBehaviour
{
    private UIScrollView scrollViewBtn;
    private GameObject goPageBtn;
    private int nPageCur;

    private UISlider m_sliderProgress;
    private UILabel m_uiLabelCurProcess;

    private ItemIconObject m_ItemIcon;

    private List<SevenCarnivalPageBtn> lstPageBtn = new List<SevenCarnivalPageBtn>();
    private Vector3 baseBtnPos = Vector3.zero;

    /// <summary>
    /// Together with the two step counters and strQueryActiveInfoEvent, this tracks the pending
    /// load step. ClearUILoadStepEvent restores the defaults.
    /// </summary>
    private int nUIPanelID = (int)(CUIManager.eUIPanelSetting.SevenCarnival);
    private int nUILoadStepCur = 0;
    private int nUILoadStep = 0;
    string strQueryActiveInfoEvent = string.Empty;

    void Awake()
    {
        GameObject go = transform.FindChild("MainPanel").gameObject;
        scrollViewBtn = go.transform.FindChild("ActiveItemList/ItemScrollView").GetComponent<UIScrollView>();
        goPageBtn = scrollViewBtn.transform.FindChild("ActiveItemCell").gameObject;
        goPageBtn.SetActive(false);
        baseBtnPos = goPageBtn.transform.localPosition;

        m_sliderProgress = go.transform.FindChild("ProgressBar").GetComponent<UISlider>();
        m_sliderProgress.gameObject.SetActive(false);
        m_uiLabelCurProcess = go.transform.FindChild("curProcess").GetComponent<UILabel>();

        m_ItemIcon = go.transform.FindChild("ItemPrefab").GetComponent<ItemIconObject>();

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("strSevenCanivalPanelSelectPage", OnSelectPage);
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("strGetActiveAwardSuccess", OnUpdateActiveState);
    }

    void OnDestroy()
    {
        UnRegisterUILoadStepEvent();

        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strSevenCanivalPanelSelectPage", OnSelectPage);
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("strGetActiveAwardSuccess", OnUpdateActiveState);
    }

    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nID != (int)CUIManager.eUIPanelSetting.SevenCarnival)
            return null;

        CData.active.QueryActiveInfo();

        InitUI();

        // check load step
        int nStep = EventDispatcher.GetParamValue<int>(2, objs);
        if (nStep == 1)
            RegisterUILoadStepEvent();
        else
            CData.active.QueryActiveInfo();

        return null;
    }

    object OnSelectPage(params object[] objs)
    {
        int nIndex = EventDispatcher.GetParamValue<int>(0, objs);
        ChangeSelect(nIndex);
        return null;
    }

    object OnUpdateActiveState(params object[] objs)
    {
        for (int i = 0; i < lstPageBtn.Count; i++)
        {
            lstPageBtn[i].UpdateUI();
        }

        // ShowInfo reads the counters on CData.active right after this call, so this call has to
        // come first.
        CData.active.GetAllSevenCarnivalCount();
        ShowInfo();

        // The stored step event is dispatched once, on the first refresh after registration, and
        // then cleared so later refreshes do not fire it again.
        if(!string.IsNullOrEmpty(strQueryActiveInfoEvent))
        {
            EventDispatcher.GameWorld.DispatchEvent(strQueryActiveInfoEvent, new object[] { strQueryActiveInfoEvent });
            strQueryActiveInfoEvent = string.Empty;
        }

        return null;
    }

    void ClearUILoadStepEvent()
    {
        nUIPanelID = (int)(CUIManager.eUIPanelSetting.SevenCarnival);
        nUILoadStepCur = 0;
        nUILoadStep = 0;
        strQueryActiveInfoEvent = string.Empty;
    }

    void RegisterUILoadStepEvent()
    {
        // A previous registration is removed first, so at most one step handler stays subscribed.
        if (nUILoadStep > 0)
            UnRegisterUILoadStepEvent();

        nUILoadStepCur = 0;
        nUILoadStep = 0;
        string strEvent = string.Empty;

        // The post-increment leaves nUILoadStep at 1, so the first step event is enough to finish
        // the load.
        strEvent = CUIManager.singleton.GetLoadUILoadEventStepString(nUIPanelID, nUILoadStep++);
        EventDispatcher.GameWorld.Regist(strEvent, OnUILoadStepEvent);
        strQueryActiveInfoEvent = strEvent;
        CData.active.QueryActiveInfo();
    }

    void UnRegisterUILoadStepEvent()
    {
        // Unsubscribes every step index registered so far, then resets the counters and the stored
        // event name.
        for (int i = 0; i < nUILoadStep; ++i)
        {
            string strEvent = CUIManager.singleton.GetLoadUILoadEventStepString(nUIPanelID, i);
            EventDispatcher.GameWorld.UnRegist(strEvent, OnUILoadStepEvent);
        }
        ClearUILoadStepEvent();
    }

    object OnUILoadStepEvent(object[] objs)
    {
        ++nUILoadStepCur;

        // With one registered step, the first call reaches the count, unsubscribes, and tells the
        // UI manager to continue the delayed load of this panel.
        if (nUILoadStepCur >= nUILoadStep)
        {
            UnRegisterUILoadStepEvent();
            EventDispatcher.GameWorld.DispatchEvent("DelayLoadUICallBack", new object[] { nUIPanelID });
        }

        return null;
    }

    void ChangeSelect(int nIndex)
    {
        // Out-of-range indexes are ignored and keep the current page. Each button is then given
        // the new index so it can update its own selected state.
        if (nIndex < 0 || nIndex >= lstPageBtn.Count)
            return;

        nPageCur = nIndex;

        foreach (SevenCarnivalPageBtn item in lstPageBtn)
        {
            item.UpdateSelect(nPageCur);
        }
    }

    void InitUI()
    {
        List<CActivityTypeUnitConfig> lstData = CConfig.ActivityType.GetSevenCarnivalActivity();

        // Each clone of the hidden template is placed 72 units below the previous one. For
        // example, index 2 sits at the template's y minus 144. The template itself stays inactive.
        for (int i = 0; i < lstData.Count; i++)
        {
            GameObject go = NGUITools.AddChild(scrollViewBtn.gameObject, goPageBtn);
            SevenCarnivalPageBtn comp = go.GetComponent<SevenCarnivalPageBtn>();
            comp.transform.localPosition = new Vector3(baseBtnPos.x, baseBtnPos.y - i * 72);
            comp.gameObject.SetActive(true);
            comp.InitUI(i, lstData[i]);

            lstPageBtn.Add(comp);
        }

        // Init Select
        if (lstData.Count > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("strSevenCanivalPanelSelectPage", new object[] { 0, lstData[0] });
        }
    }

    void ShowInfo()
    {
        int nAll = CData.active.m_nAllSevenCarnivalCount;
        int nFinish = CData.active.m_nFinishSevenCarnivalCount;
        int nAward = CData.active.m_nAwardedCarnivalCount;

        // With no activities, the progress bar stays hidden, which avoids dividing by zero. For
        // example, 3 finished out of 7 sets the slider to about 0.43.
        if (nAll != 0)
        {
            m_sliderProgress.value = nFinish / (float)nAll;
            m_sliderProgress.gameObject.SetActive(true);
        }

        m_uiLabelCurProcess.text = CConfig.CString.FormatStr("active_current_process", nFinish, nAll);

        CAwardUnitConfig _finalActConfig = CConfig.ActivityType.GetFinalAwardUnitConfig();
        if (_finalActConfig != null)
        {
            List<AwardInfo> _rewardlist = _finalActConfig.GetAwardList(false);
            // Only the first reward of the final award is shown, with the effect looked up for
            // that item type.
            if (0 < _rewardlist.Count)
            {
                m_ItemIcon.gameObject.SetActive(true);
                m_ItemIcon.SetData(_rewardlist[0].awardTypeID, 0, 0);
                int na = CConfig.ItemEffect.GetEffectByItemTypeID(_rewardlist[0].awardTypeID);
                m_ItemIcon.SetIconEffect(na, true);
            }
        }
    }
}
