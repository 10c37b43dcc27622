/*
 * Runs a loading sequence. StartLoadEvent picks a tip group from the target scene, may show a
 * background picture, then switches to the loading scene; callers queue load entries and
 * placeholder events beforehand. Something outside must call OnTimer regularly. Each call steps
 * the head of the pre-load queue and the head of the main queue, one entry at a time, and async
 * entries wait for a named event dispatched through EventDispatcher.GameWorld. When the main queue
 * and placeholders are empty, or 30 seconds have passed, LoadManagerDone is dispatched with the
 * scene name, while the pre-load queue reports through one callback.
 */
using UnityEngine;
using System.Collections.Generic;

internal class CLoadingManager : MonoBehaviour
{
    /// <summary>
    /// Seconds after OnStartLoadEvent after which CheckLoadComplete ends loading even with entries
    /// pending; e.g. started at 12.0 and checked at 42.5, 30.5 &gt; 30, so LoadManagerDone is
    /// dispatched.
    /// </summary>
    const float MAX_LOADING_WAIT_TIME = 30f;
    /// <summary>
    /// Pre-load timeout in seconds, measured from StartPreLoadEvent; once it is exceeded the
    /// pre-load queue is dropped and its callback fired.
    /// </summary>
    const float MAX_PRE_LOADING_WAIT_TIME = 60f;

    /// <summary>
    /// Set by Awake; the singleton property returns null until a component has woken, and the last
    /// one to wake replaces any earlier one.
    /// </summary>
    static CLoadingManager _singleton = null;

    /// <summary>
    /// True from OnStartLoadEvent until LoadManagerDone is dispatched; while set, StartLoadEvent
    /// and ClearLoadEvent do nothing and LoadAsyncEvent accepts completions.
    /// </summary>
    bool bLoading = false;
    float fTimeStart;
    float fTimePreStart;
    /// <summary>
    /// Pre-load queue, stepped head first by CheckPreLoadComplete whether or not bLoading is set.
    /// </summary>
    List<CLoadEvent> lstPreLoadingHandler = new List<CLoadEvent>();
    /// <summary>
    /// Main queue, stepped head first by UpdateProcess; an entry leaves once its handler has run
    /// (sync) or its completion event has arrived (async).
    /// </summary>
    List<CLoadEvent> lstLoadingHandler = new List<CLoadEvent>();
    /// <summary>
    /// Names of placeholder events; each must be dispatched once, with its own name as first
    /// argument, before loading can finish.
    /// </summary>
    List<string> lstOccupiedEvent = new List<string>();
    /// <summary>
    /// Sent as the argument of LoadManagerDone.
    /// </summary>
    string strLoadScene = string.Empty;
    /// <summary>
    /// Background picture chosen for the current load, or empty when none was picked; the loading
    /// panel reads it through GetLoadingBG.
    /// </summary>
    string strLoadingBG = string.Empty;
    /// <summary>
    /// Called at most once per pre-load, then reset to null.
    /// </summary>
    CLoadEventHandler preLoadCompleteHander = null;
    CLoadingTipConfig.LOADING_TIP_ID emTipID = CLoadingTipConfig.LOADING_TIP_ID.Default;

    public static CLoadingManager singleton
    {
        get
        {
            return _singleton;
        }
    }

    /// <summary>
    /// Listens for the completion event name that LoadSceneLoadingBG passes to
    /// PreLoadLoadingBackgroundUIRes.
    /// </summary>
    void Awake()
    {
        _singleton = this;
        EventDispatcher.GameWorld.Regist("LoadManagerLoadingBG", this.OnLoadBGComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadManagerLoadingBG", this.OnLoadBGComplete);
    }

    /////////////////////////////////////////////////////
    //提供给LoadingPanel界面
    /////////////////////////////////////////////////////
    //Loading界面载入图片组
    public CLoadingTipConfig.LOADING_TIP_ID GetLoadTip() { return emTipID; }
    //Loading界面背景图片
    public string GetLoadingBG() { return strLoadingBG; }
    //清除所有事件
    public void ClearLoadEvent()
    {
        // Refuses to clear while a load is running, so queued entries and placeholder listeners
        // stay in place until LoadManagerDone.
        if (bLoading) { return; }

        bLoading = false;
        lstLoadingHandler.Clear();

        // Each placeholder was registered with LoadOccupiedEvent in AddOccupiedLoadEvent, so its
        // listener is removed before the list is emptied.
        foreach (string strOccupiedEvent in lstOccupiedEvent)
        {
            EventDispatcher.GameWorld.UnRegist(strOccupiedEvent, this.LoadOccupiedEvent);
        }
        lstOccupiedEvent.Clear();

        // Also drops the pre-load queue and any pending pre-load callback.
        ClearPreLoadEvent();
    }
    //添加同步执行事件
    public void AddSyncLoadEvent(CLoadEventHandler hander, int nWeight, string strDesc = "")
    {
        // A sync entry runs its handler on the tick it reaches the head of the queue and is
        // removed on that same tick.
        CLoadEvent loadEvent = new CLoadEvent();
        loadEvent.nWeight = nWeight;
        loadEvent.strDesc = strDesc;
        loadEvent.bRun = false;
        loadEvent.hander = hander;
        loadEvent.bAsync = false;
        lstLoadingHandler.Add(loadEvent);
    }
    //添加异步执行事件
    public void AddAsyncLoadEvent(CLoadEventHandler hander, int nWeight, string strAsyncEvent, string strDesc = "")
    {
        // An empty completion event name adds nothing; a null name throws at Length.
        if (strAsyncEvent.Length <= 0) { return; }
        CLoadEvent loadEvent = new CLoadEvent();
        loadEvent.nWeight = nWeight;
        loadEvent.strDesc = strDesc;
        loadEvent.bRun = false;
        loadEvent.hander = hander;
        loadEvent.handerParamInt = null;
        loadEvent.nParamInt = 0;
        loadEvent.bAsync = true;
        loadEvent.strAsyncEvent = strAsyncEvent;
        lstLoadingHandler.Add(loadEvent);
    }
    /// <summary>
    /// Like AddAsyncLoadEvent, but the handler receives nParam when the entry starts.
    /// </summary>
    public void AddAsyncLoadEventParamInt(CLoadEventHandlerParamInt hander, int nParam, int nWeight, string strAsyncEvent, string strDesc = "")
    {
        if (strAsyncEvent.Length <= 0) { return; }
        CLoadEvent loadEvent = new CLoadEvent();
        loadEvent.nWeight = nWeight;
        loadEvent.strDesc = strDesc;
        loadEvent.bRun = false;
        loadEvent.hander = null;
        loadEvent.handerParamInt = hander;
        loadEvent.nParamInt = nParam;
        loadEvent.bAsync = true;
        loadEvent.strAsyncEvent = strAsyncEvent;
        lstLoadingHandler.Add(loadEvent);
    }
    //添加事件占位符
    public void AddOccupiedLoadEvent(string strEvent)
    {
        // Duplicate names are ignored, so the listener is registered once per name.
        for (int i = 0; i < lstOccupiedEvent.Count; ++ i)
        {
            if (lstOccupiedEvent[i].Equals(strEvent))
            {
                return;
            }
        }

        // The placeholder is cleared by LoadOccupiedEvent when strEvent is dispatched with its own
        // name as first argument; e.g. CLoadingModelLoadManager dispatches
        // preLoadDuplicateAvatarComplete with that same string.
        EventDispatcher.GameWorld.Regist(strEvent, this.LoadOccupiedEvent);
        lstOccupiedEvent.Add(strEvent);
    }
    //开启载入界面并且一次执行或等待异步执行所有事件
    public void StartLoadEvent(string strScene)
    {
        if (bLoading) { return; }

        // Scenes that are neither fight nor social keep the Default tip group.
        emTipID = CLoadingTipConfig.LOADING_TIP_ID.Default;

        if (Singleton<CSceneManager>.singleton.IsFightScene(strScene))
        {
            // In fight scenes the duplicate type of the current fight data picks the tip group;
            // types not listed fall back to Fight.
            int nDuplicateType = CData.fight.GetDuplicateType();
            switch (nDuplicateType)
            {
                case (int)CDuplicateTypeUnitConfig.DUPLICATE_TYPE.ROLEPVP:
                    emTipID = CLoadingTipConfig.LOADING_TIP_ID.Arena;
                    break;
                case (int)CDuplicateTypeUnitConfig.DUPLICATE_TYPE.OFFLINEPVP:
                    emTipID = CLoadingTipConfig.LOADING_TIP_ID.Boss;
                    break;
                case (int)CDuplicateTypeUnitConfig.DUPLICATE_TYPE.TEAMBOSS:
                    emTipID = CLoadingTipConfig.LOADING_TIP_ID.TeamBoss;
                    break;
                case (int)CDuplicateTypeUnitConfig.DUPLICATE_TYPE.ACTIVITYBG:
                    emTipID = CLoadingTipConfig.LOADING_TIP_ID.BGMZ;
                    break;
                case (int)CDuplicateTypeUnitConfig.DUPLICATE_TYPE.ACTIVITYTREASURE:
                    emTipID = CLoadingTipConfig.LOADING_TIP_ID.Treasure;
                    break;
                case (int)CDuplicateTypeUnitConfig.DUPLICATE_TYPE.MILITARY:
                    emTipID = CLoadingTipConfig.LOADING_TIP_ID.Militray;
                    break;
                case (int)CDuplicateTypeUnitConfig.DUPLICATE_TYPE.ACTIVITYWAR:
                    emTipID = CLoadingTipConfig.LOADING_TIP_ID.NMRQ;
                    break;
                case (int)CDuplicateTypeUnitConfig.DUPLICATE_TYPE.REDCLOUDMOUTAIN:
                    emTipID = CLoadingTipConfig.LOADING_TIP_ID.RedCloudMoutain;
                    break;
                case (int)CDuplicateTypeUnitConfig.DUPLICATE_TYPE.FAMILYRES1:
                case (int)CDuplicateTypeUnitConfig.DUPLICATE_TYPE.FAMILYRES2:
                case (int)CDuplicateTypeUnitConfig.DUPLICATE_TYPE.FAMILYRES3:
                    emTipID = CLoadingTipConfig.LOADING_TIP_ID.FamilyResBoss;
                    break;
                default:
                    emTipID = CLoadingTipConfig.LOADING_TIP_ID.Fight;
                    break;
            }
        }
        else if (Singleton<CSceneManager>.singleton.IsSocialScene(strScene))
        {
            // Social scenes use World only when they are also world scenes.
            if (Singleton<CSceneManager>.singleton.IsWorldScene(strScene))
                emTipID = CLoadingTipConfig.LOADING_TIP_ID.World;
            else
                emTipID = CLoadingTipConfig.LOADING_TIP_ID.Unknow1;
        }
        
        OnStartLoadEvent(strScene);
    }
    void OnStartLoadEvent(string strScene)
    {
        if (bLoading) { return; }
        // Set before the background and scene loads start, so a second StartLoadEvent in between
        // is ignored.
        bLoading = true;
        // Start of the 30-second window checked in CheckLoadComplete.
        fTimeStart = Time.time;
        strLoadScene = strScene;
        Singleton<CSceneManager>.singleton.OnBeginLoadScene(strLoadScene);

        LoadSceneLoadingBG();
    }

    void LoadSceneLoadingBG()
    {
        strLoadingBG = string.Empty;
        CLoadingTipUnitConfig tipUnit = CConfig.LoadingTip.GetData(emTipID);
        // With no configured pictures, or when already in the loading scene, the picture is
        // skipped and OnLoadScene runs at once; otherwise the scene switch waits for
        // OnLoadBGComplete.
        if (tipUnit == null || tipUnit.lstBg.Count <= 0)
        {
            OnLoadScene();
        }
        else
        {
            if (Singleton<CSceneManager>.singleton.IsInLoadingScene())
            {
                OnLoadScene();
            }
            else
            {
                // Random.Range with int bounds excludes the upper bound, so with 3 pictures the
                // index is 0, 1 or 2.
                strLoadingBG = tipUnit.lstBg[UnityEngine.Random.Range(0, tipUnit.lstBg.Count)];
                // Completion comes back through the LoadManagerLoadingBG event registered in
                // Awake.
                CResManager.singleton.PreLoadLoadingBackgroundUIRes(strLoadingBG, "LoadManagerLoadingBG");
                CUIManager.singleton.ShowPanelLoadingPanel();
            }
        }
    }

    /// <summary>
    /// Runs once the chosen background is preloaded: hides the panel shown in LoadSceneLoadingBG
    /// and starts the switch to the loading scene.
    /// </summary>
    object OnLoadBGComplete(params object[] objs)
    {
        CUIManager.singleton.HidePanelLoadingPanel();
        OnLoadScene();
        return null;
    }

    void OnLoadScene()
    {
        // Avoids restarting the loading scene when it is already active.
        if (!Singleton<CSceneManager>.singleton.IsInLoadingScene())
        {
            Singleton<CSceneManager>.singleton.StartLoadScene("LoadingScene");
        }
    }

    /// <summary>
    /// Completion listener for async main entries; the event's first argument must equal the
    /// entry's event name.
    /// </summary>
    object LoadAsyncEvent(params object[] objs)
    {
        // Completions that arrive after loading has ended are ignored.
        if (!bLoading)
            return null;

        string strEvent = EventDispatcher.GetParamValue<string>(0, objs);
        for (int i = 0; i < lstLoadingHandler.Count; ++ i)
        {
            CLoadEvent loadEvent = lstLoadingHandler[i];
            // Only an entry already started by UpdateProcess can complete; the first matching
            // started entry is marked, and UpdateProcess removes it on the next tick.
            if (!loadEvent.bRun)
                continue;
            if (!loadEvent.bAsync)
                continue;
            if (!loadEvent.strAsyncEvent.Equals(strEvent))
                continue;
            loadEvent.bDone = true;
            break;
        }
        return null;
    }

    /// <summary>
    /// Clears the placeholder whose name equals the first event argument and stops listening for
    /// it, so the same name dispatched again has no effect until it is added again.
    /// </summary>
    object LoadOccupiedEvent(params object[] objs)
    {
        string strEvent = EventDispatcher.GetParamValue<string>(0, objs);
        for (int i = lstOccupiedEvent.Count - 1; i >= 0; -- i)
        {
            string strOccupied = lstOccupiedEvent[i];
            if (strOccupied.Equals(strEvent))
            {
                EventDispatcher.GameWorld.UnRegist(strEvent, this.LoadOccupiedEvent);
                lstOccupiedEvent.RemoveAt(i);
                break;
            }
        }
        return null;
    }
    /// <summary>
    /// Predicate for RemoveAll: drops entries flagged done by a completion event.
    /// </summary>
    static bool DoneLoadingHandler(CLoadEvent loadEvent)
    {
        if (loadEvent != null && loadEvent.bDone)
            return true;
        return false;
    }
    /// <summary>
    /// Must be called regularly from outside; nothing in this class advances either queue on its
    /// own.
    /// </summary>
    public void OnTimer()
    {
        CheckPreLoadComplete();
        UpdateProcess();
    }
    void UpdateProcess()
    {
        if (!bLoading)
            return;
        
        // Completed async entries are announced with LoadManagerSync and their completion
        // listeners removed before RemoveAll drops them.
        for (int i = 0; i < lstLoadingHandler.Count; ++ i)
        {
            CLoadEvent loadEvent = lstLoadingHandler[i];
            if (loadEvent != null && loadEvent.bAsync && loadEvent.bDone)
            {
                EventDispatcher.GameWorld.DispatchEvent("LoadManagerSync", loadEvent);
                EventDispatcher.GameWorld.UnRegist(loadEvent.strAsyncEvent, this.LoadAsyncEvent);
            }
        }
        lstLoadingHandler.RemoveAll(DoneLoadingHandler);

        //新等待列表：没有pending的事件直接开始执行异步，否则排队执行
        for (int i = 0; i < lstLoadingHandler.Count; ++ i)
        {
            CLoadEvent loadEvent = lstLoadingHandler[i];
            // Only the head entry is examined and the loop always breaks after it, so at most one
            // entry starts per tick. E.g. with [sync A, async B, sync C]: tick 1 runs A; tick 2
            // starts B; later ticks stop here while B runs; on the tick after B's event arrives, B
            // is removed and C runs.
            if (loadEvent.bRun) { break; }
            if (loadEvent.bAsync)
            {
                loadEvent.bRun = true;
                // The listener is registered before the handler runs, so a completion event
                // dispatched from inside the handler is still caught.
                EventDispatcher.GameWorld.Regist(loadEvent.strAsyncEvent, this.LoadAsyncEvent);
                if (loadEvent.hander != null)
                {
                    loadEvent.hander();
                }
                if (loadEvent.handerParamInt != null)
                {
                    loadEvent.handerParamInt(loadEvent.nParamInt);
                }
            }
            else
            {
                if (loadEvent.hander != null)
                {
                    loadEvent.hander();
                }
                if (loadEvent.handerParamInt != null)
                {
                    loadEvent.handerParamInt(loadEvent.nParamInt);
                }
                EventDispatcher.GameWorld.DispatchEvent("LoadManagerSync", loadEvent);
                // Removing at i is safe because the loop breaks right after.
                lstLoadingHandler.RemoveAt(i);
            }
            break;
        }

        // Checked on every tick while loading, including a tick on which an entry was just
        // started.
        CheckLoadComplete();
    }

    void CheckLoadComplete()
    {
        // The timeout takes priority over pending entries and placeholders, which stay in their
        // lists.
        if (Time.time - fTimeStart > MAX_LOADING_WAIT_TIME)
        {
            bLoading = false;
            EventDispatcher.GameWorld.DispatchEvent("LoadManagerDone", strLoadScene);
            return;
        }

        // Otherwise loading finishes only when both the main queue and the placeholder list are
        // empty.
        if (lstLoadingHandler.Count > 0)
            return;
        if (lstOccupiedEvent.Count > 0)
            return;

        bLoading = false;
        EventDispatcher.GameWorld.DispatchEvent("LoadManagerDone", strLoadScene);
    }

    /// <summary>
    /// Ends loading at once, first firing the pending pre-load callback if there is one; queued
    /// entries and placeholders are not cleared here.
    /// </summary>
    public void ForceLoadComplete()
    {
        if (preLoadCompleteHander != null)
        {
            preLoadCompleteHander();
            preLoadCompleteHander = null;
        }

        bLoading = false;
        EventDispatcher.GameWorld.DispatchEvent("LoadManagerDone", strLoadScene);
    }

    #region 预加载Loading相关
    //清除所有预加载事件
    public void ClearPreLoadEvent()
    {
        preLoadCompleteHander = null;
        lstPreLoadingHandler.Clear();
    }
    //添加同步执行预加载事件
    public void AddPreSyncLoadEvent(CLoadEventHandler hander, int nWeight, string strDesc = "")
    {
        CLoadEvent loadEvent = new CLoadEvent();
        loadEvent.nWeight = nWeight;
        loadEvent.strDesc = strDesc;
        loadEvent.bRun = false;
        loadEvent.hander = hander;
        loadEvent.bAsync = false;
        lstPreLoadingHandler.Add(loadEvent);
    }
    //添加异步执行预加载事件
    public void AddPreAsyncLoadEvent(CLoadEventHandler hander, int nWeight, string strAsyncEvent, string strDesc = "")
    {
        if (strAsyncEvent.Length <= 0) { return; }
        CLoadEvent loadEvent = new CLoadEvent();
        loadEvent.nWeight = nWeight;
        loadEvent.strDesc = strDesc;
        loadEvent.bRun = false;
        loadEvent.hander = hander;
        loadEvent.handerParamInt = null;
        loadEvent.nParamInt = 0;
        loadEvent.bAsync = true;
        loadEvent.strAsyncEvent = strAsyncEvent;
        lstPreLoadingHandler.Add(loadEvent);
    }
    public void AddPreAsyncLoadEventParamInt(CLoadEventHandlerParamInt hander, int nParam, int nWeight, string strAsyncEvent, string strDesc = "")
    {
        if (strAsyncEvent.Length <= 0) { return; }
        CLoadEvent loadEvent = new CLoadEvent();
        loadEvent.nWeight = nWeight;
        loadEvent.strDesc = strDesc;
        loadEvent.bRun = false;
        loadEvent.hander = null;
        loadEvent.handerParamInt = hander;
        loadEvent.nParamInt = nParam;
        loadEvent.bAsync = true;
        loadEvent.strAsyncEvent = strAsyncEvent;
        lstPreLoadingHandler.Add(loadEvent);
    }
    //开启预加载Loading界面并且一次执行或等待异步执行所有预加载事件
    public void StartPreLoadEvent(CLoadEventHandler hander)
    {
        // Start of the 60-second pre-load window; the queue itself only advances from OnTimer
        // through CheckPreLoadComplete.
        fTimePreStart = Time.time;
        preLoadCompleteHander = hander;
        if (!Singleton<CSceneManager>.singleton.IsInLoadingScene())
        {
            Singleton<CSceneManager>.singleton.StartLoadScene("LoadingScene");
        }
    }
    /// <summary>
    /// Pre-load counterpart of LoadAsyncEvent, but accepted whether or not bLoading is set.
    /// </summary>
    object PreLoadAsyncEvent(params object[] objs)
    {
        string strEvent = EventDispatcher.GetParamValue<string>(0, objs);
        for (int i = 0; i < lstPreLoadingHandler.Count; ++i)
        {
            CLoadEvent loadEvent = lstPreLoadingHandler[i];
            if (!loadEvent.bRun)
                continue;
            if (!loadEvent.bAsync)
                continue;
            if (!loadEvent.strAsyncEvent.Equals(strEvent))
                continue;
            loadEvent.bDone = true;
            break;
        }
        return null;
    }

    void CheckPreLoadComplete()
    {
        // An empty queue returns here, so the callback fires only from a tick that finds at least
        // one entry.
        if (lstPreLoadingHandler.Count <= 0)
            return;

        if (Time.time - fTimePreStart > MAX_PRE_LOADING_WAIT_TIME)
        {
            // On timeout the pending entries are discarded and the callback fires once.
            lstPreLoadingHandler.Clear();

            if (preLoadCompleteHander != null)
            {
                preLoadCompleteHander();
                preLoadCompleteHander = null;
            }
            return;
        }

        for (int i = 0; i < lstPreLoadingHandler.Count; ++i)
        {
            CLoadEvent loadEvent = lstPreLoadingHandler[i];
            if (loadEvent != null && loadEvent.bAsync && loadEvent.bDone)
            {
                EventDispatcher.GameWorld.DispatchEvent("LoadManagerSync", loadEvent);
                EventDispatcher.GameWorld.UnRegist(loadEvent.strAsyncEvent, this.PreLoadAsyncEvent);
            }
        }
        lstPreLoadingHandler.RemoveAll(DoneLoadingHandler);

        // Same head-only stepping as UpdateProcess: at most one entry starts per tick.
        for (int i = 0; i < lstPreLoadingHandler.Count; ++i)
        {
            CLoadEvent loadEvent = lstPreLoadingHandler[i];
            if (loadEvent.bRun) { break; }
            if (loadEvent.bAsync)
            {
                loadEvent.bRun = true;
                // Registered before the handler so that a completion raised inside it is caught.
                EventDispatcher.GameWorld.Regist(loadEvent.strAsyncEvent, this.PreLoadAsyncEvent);
                if (loadEvent.hander != null)
                {
                    loadEvent.hander();
                }
                if (loadEvent.handerParamInt != null)
                {
                    loadEvent.handerParamInt(loadEvent.nParamInt);
                }
            }
            else
            {
                if (loadEvent.hander != null)
                {
                    loadEvent.hander();
                }
                if (loadEvent.handerParamInt != null)
                {
                    loadEvent.handerParamInt(loadEvent.nParamInt);
                }
                EventDispatcher.GameWorld.DispatchEvent("LoadManagerSync", loadEvent);
                lstPreLoadingHandler.RemoveAt(i);
            }
            break;
        }

        // Fires on the tick the last entry leaves the queue, then resets so it runs only once.
        if (lstPreLoadingHandler.Count <= 0 && preLoadCompleteHander != null)
        {
            preLoadCompleteHander();
            preLoadCompleteHander = null;
        }
    }
    #endregion
}
