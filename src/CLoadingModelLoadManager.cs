/*
 * Preloads role avatar models and event models during loading and reports each batch through an
 * event that CLoadingManager placeholders wait on. Register methods add the placeholder before
 * loading starts. Load methods record pending visual ids or event names, then create a GameObject
 * with a loader component for each item. Loader completion events remove entries, and once a list
 * is empty its Check method dispatches the batch event with its own name as argument, which is
 * what CLoadingManager.LoadOccupiedEvent matches. A separate map tracks single role avatars loaded
 * off-screen and destroys their objects on completion.
 */
using UnityEngine;
using System.Collections.Generic;

public class CLoadingModelLoadManager : Singleton<CLoadingModelLoadManager>
{
    /// <summary>
    /// Off-screen position for objects in mapWaitEstablishRoleAvatar.
    /// </summary>
    readonly Vector3 vPosDisable = new Vector3(10000f, 10000f, 10000f);

    /// <summary>
    /// Pending visual ids for each avatar batch; the matching completion event removes an id.
    /// </summary>
    List<int> lstLoadRoleAvatarDuplicateEstablish = new List<int>();
    List<int> lstLoadRoleAvatarNewbieGuide = new List<int>();
    /// <summary>
    /// Pending event names; each list empties on its own and fires its own batch event.
    /// </summary>
    List<string> lstLoadWorldEventWorldPrologue = new List<string>();
    List<string> lstLoadOperaFightEvent = new List<string>();

    /// <summary>
    /// Off-screen loader objects keyed by visual id, at most one per id; each is removed and
    /// destroyed when that id finishes loading, or all are destroyed by Clear.
    /// </summary>
    Dictionary<int, GameObject> mapWaitEstablishRoleAvatar = new Dictionary<int, GameObject>();

    /// <summary>
    /// Listeners stay registered for the object's lifetime; the finalizer removes them.
    /// </summary>
    public CLoadingModelLoadManager()
    {
        EventDispatcher.GameWorld.Regist("fightRoleModelLoaderComplete", this.OnFightRoleModelLoader);
        EventDispatcher.GameWorld.Regist("loadEventModelComplete", this.OnEventModelLoader);
        EventDispatcher.GameWorld.Regist("fightOperaFightEventModelLoaderComplete", this.OnOperaFightEventModelLoader);
    }

    ~CLoadingModelLoadManager()
    {
        EventDispatcher.GameWorld.UnRegist("fightRoleModelLoaderComplete", this.OnFightRoleModelLoader);
        EventDispatcher.GameWorld.UnRegist("loadEventModelComplete", this.OnEventModelLoader);
        EventDispatcher.GameWorld.UnRegist("fightOperaFightEventModelLoaderComplete", this.OnOperaFightEventModelLoader);
    }

    /// <summary>
    /// Resets the pending lists only; objects in mapWaitEstablishRoleAvatar are handled by Clear.
    /// </summary>
    public void Init()
    {
        lstLoadRoleAvatarDuplicateEstablish.Clear();
        lstLoadRoleAvatarNewbieGuide.Clear();
        lstLoadWorldEventWorldPrologue.Clear();
        lstLoadOperaFightEvent.Clear();
    }

    /// <summary>
    /// Destroys every waiting off-screen loader object and forgets it, so later completions for
    /// those ids find no map entry.
    /// </summary>
    public void Clear()
    {
        var iter = mapWaitEstablishRoleAvatar.GetEnumerator();
        while (iter.MoveNext())
        {
            GameObject.Destroy(iter.Current.Value);
        }
        mapWaitEstablishRoleAvatar.Clear();
    }

    /// <summary>
    /// Makes CLoadingManager wait for preLoadDuplicateAvatarComplete, which CheckLoadAvaterComplete
    /// dispatches.
    /// </summary>
    public void RegisterLoadRoleAvatarDuplicateEstablishEvent()
    {
        CLoadingManager.singleton.AddOccupiedLoadEvent("preLoadDuplicateAvatarComplete");
    }

    public void LoadRoleAvatarDuplicateEstablish()
    {
        // Outside the loading scene nothing is loaded and no completion event is dispatched from
        // here.
        if (!Singleton<CSceneManager>.singleton.IsInLoadingScene())
            return;

        var iter = ((IEnumerable<long>)CData.role.nowSaveDuplicateAttRoleList).GetEnumerator();
        while (iter.MoveNext())
        {
            // Zero ids in the saved list are skipped, as are roles or role types missing from
            // data.
            if (iter.Current == 0)
                continue;
            CRoleUnitData role = CData.role.GetRoleByID(iter.Current);
            if (role == null)
                continue;
            CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeByID(role.nTypeID);
            if (roleType == null)
                continue;
            CRoleSkinUnitConfig roleSkinConfig = CConfig.RoleSkin.GetRoleTypeByID(role.nTypeID, role.nSkinID);
            // A skin's visual takes precedence over the role type's default visual.
            int nVisualID = roleSkinConfig != null ? roleSkinConfig.nSkinVisual : roleType.nRoleVisualID;
            // Two roles sharing a visual id load it once; e.g. visual ids [5, 5] give one pending
            // entry and one loader.
            if (IsExistModelID(nVisualID))
                continue;

            // The pending list holds the visual id that is actually loaded. The completion event
            // carries the loaded id, so the entry is removed when it arrives.
            lstLoadRoleAvatarDuplicateEstablish.Add(nVisualID);

            GameObject obj = new GameObject();
            obj.name = string.Format("DuplicateEstablish_{0:d}", role.nTypeID);
            if (roleSkinConfig != null)
                obj.AddComponent<CStageRoleModelLoader>().Create(roleSkinConfig.nSkinVisual, CModelManager.HIGH_QUALITY);
            else
                obj.AddComponent<CStageRoleModelLoader>().Create(roleType.nRoleVisualID, CModelManager.HIGH_QUALITY);
        }

        // With no roles to load the list stays empty and the completion event fires immediately.
        CheckLoadAvaterComplete();
    }

    public void LoadRoleAvatarNewbieGuide()
    {
        // Each of the three configured type ids is optional: zero skips it, and an unknown type is
        // skipped too.
        if(CConfig.Config.newbieGuideRoleTypeID1 != 0)
        {
            CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeByID(CConfig.Config.newbieGuideRoleTypeID1);
            if (roleType != null)
            {
                // The id is recorded before Create, so a completion raised during Create still
                // finds its entry.
                lstLoadRoleAvatarNewbieGuide.Add(roleType.nRoleVisualID);
                GameObject obj = new GameObject();
                obj.name = "RoleAvatarNewbieGuide1";
                obj.AddComponent<CStageRoleModelLoader>().Create(roleType.nRoleVisualID, CModelManager.HIGH_QUALITY);
            }
        }

        if (CConfig.Config.newbieGuideRoleTypeID2 != 0)
        {
            CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeByID(CConfig.Config.newbieGuideRoleTypeID2);
            if (roleType != null)
            {
                lstLoadRoleAvatarNewbieGuide.Add(roleType.nRoleVisualID);
                GameObject obj = new GameObject();
                obj.name = "RoleAvatarNewbieGuide2";
                obj.AddComponent<CStageRoleModelLoader>().Create(roleType.nRoleVisualID, CModelManager.HIGH_QUALITY);
            }
        }

        if (CConfig.Config.newbieGuideRoleTypeID3 != 0)
        {
            CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeByID(CConfig.Config.newbieGuideRoleTypeID3);
            if (roleType != null)
            {
                lstLoadRoleAvatarNewbieGuide.Add(roleType.nRoleVisualID);
                GameObject obj = new GameObject();
                obj.name = "RoleAvatarNewbieGuide3";
                obj.AddComponent<CStageRoleModelLoader>().Create(roleType.nRoleVisualID, CModelManager.HIGH_QUALITY);
            }
        }

        // Dispatches immediately when no guide role was queued.
        CheckNewbieGuideLoadAvaterComplete();
    }

    public void LoadWorldEventWorldPrologue()
    {
        string strEventName = "WorldPrologue";
        // Each call adds one more name, so two calls need two completion events before the batch
        // event fires.
        lstLoadWorldEventWorldPrologue.Add(strEventName);
        GameObject obj = new GameObject();
        obj.name = "WorldEventWorldPrologue";
        obj.AddComponent<CStageEventModelLoader>().Create(strEventName);

        CheckWorldEventWorldPrologueComplete();
    }

    public void RegisterLoadOperaFightEvent(int nDuplicateID)
    {
        // Rebuilds the list for the given duplicate from scratch.
        lstLoadOperaFightEvent.Clear();

        List<int> lstDuplicateDynamicEventID = new List<int>();

        CDuplicateTypeUnitConfig duplicateTypeConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if(duplicateTypeConfig != null)
        {
            // Up to ten event ids, with zero meaning an empty slot.
            if (duplicateTypeConfig.nEvent1 != 0)
                lstDuplicateDynamicEventID.Add(duplicateTypeConfig.nEvent1);
            if (duplicateTypeConfig.nEvent2 != 0)
                lstDuplicateDynamicEventID.Add(duplicateTypeConfig.nEvent2);
            if (duplicateTypeConfig.nEvent3 != 0)
                lstDuplicateDynamicEventID.Add(duplicateTypeConfig.nEvent3);
            if (duplicateTypeConfig.nEvent4 != 0)
                lstDuplicateDynamicEventID.Add(duplicateTypeConfig.nEvent4);
            if (duplicateTypeConfig.nEvent5 != 0)
                lstDuplicateDynamicEventID.Add(duplicateTypeConfig.nEvent5);
            if (duplicateTypeConfig.nEvent6 != 0)
                lstDuplicateDynamicEventID.Add(duplicateTypeConfig.nEvent6);
            if (duplicateTypeConfig.nEvent7 != 0)
                lstDuplicateDynamicEventID.Add(duplicateTypeConfig.nEvent7);
            if (duplicateTypeConfig.nEvent8 != 0)
                lstDuplicateDynamicEventID.Add(duplicateTypeConfig.nEvent8);
            if (duplicateTypeConfig.nEvent9 != 0)
                lstDuplicateDynamicEventID.Add(duplicateTypeConfig.nEvent9);
            if (duplicateTypeConfig.nEvent10 != 0)
                lstDuplicateDynamicEventID.Add(duplicateTypeConfig.nEvent10);
        }

        for(int i=0;i< lstDuplicateDynamicEventID.Count;++i)
        {
            List<CEventUnitConfig> lstEvent = CConfig.Event.GetData(lstDuplicateDynamicEventID[i]);
            if(lstEvent != null)
            {
                for(int j=0;j< lstEvent.Count;++j)
                {
                    CEventUnitConfig eventConfig = lstEvent[j];
                    // Only opera-fight trigger events contribute; their action string is the event
                    // name to preload.
                    if(eventConfig != null && eventConfig.nType == (int)CEventUnitConfig.EVENT_TYPE.OPERAFIGHTTRIGGER)
                    {
                        // Remove then Add keeps a single copy of each name, moved to the end of
                        // the list.
                        lstLoadOperaFightEvent.Remove(eventConfig.strAction);
                        lstLoadOperaFightEvent.Add(eventConfig.strAction);
                    }
                }
            }
        }

        // The placeholder is added only when there is something to wait for; otherwise loading
        // does not wait on this batch.
        if (lstLoadOperaFightEvent.Count > 0)
        {
            CLoadingManager.singleton.AddOccupiedLoadEvent("loadOperaFightEventComplete");
        }
    }

    /// <summary>
    /// Uses the list filled by RegisterLoadOperaFightEvent; each name gets an object carrying a
    /// COperaFightEvent flagged for preloading plus a model loader.
    /// </summary>
    public void LoadOperaFightEvent()
    {
        for(int i=0;i< lstLoadOperaFightEvent.Count;++i)
        {
            string strEventName = lstLoadOperaFightEvent[i];
            GameObject obj = new GameObject();
            obj.name = "PreLoadEvent" + strEventName;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            COperaFightEvent operaFightEvent = obj.AddComponent<COperaFightEvent>();
            operaFightEvent.strEventName = strEventName;
            operaFightEvent.bPreLoad = true;
            operaFightEvent.gameObject.AddComponent<CStageEventModelLoader>().Create(strEventName);
        }

        // An empty list dispatches loadOperaFightEventComplete at once.
        CheckLoadOperaFightEventComplete();
    }

    /// <summary>
    /// Starts a background high-quality load of one role's visual, unless the role, type or visual
    /// config is missing, the model is already held by CModelManager, or a load for that visual is
    /// already waiting.
    /// </summary>
    public void LoadWaitEstablishRoleAvatar(long nRoleID)
    {
        CRoleUnitData roleData = CData.role.GetRoleByID(nRoleID);
        if (roleData == null)
            return;
        CRoleTypeUnitConfig roleTypeConfig = CConfig.RoleType.GetRoleTypeByID(roleData.nTypeID);
        if (roleTypeConfig == null)
            return;

        int nVisualID = 0;
        CRoleSkinUnitConfig roleSkinConfig = CConfig.RoleSkin.GetRoleTypeByID(roleData.nTypeID, roleData.nSkinID);
        if (roleSkinConfig != null)
            nVisualID = roleSkinConfig.nSkinVisual;
        else
            nVisualID = roleTypeConfig.nRoleVisualID;

        CRoleVisualUnitConfig roleVisualConfig = CConfig.RoleVisual.GetData(nVisualID);
        if (roleVisualConfig == null)
            return;

        if (Singleton<CModelManager>.singleton.HaveRoleData(roleVisualConfig.nModelID, CModelManager.HIGH_QUALITY))
            return;

        if (mapWaitEstablishRoleAvatar.ContainsKey(nVisualID))
            return;

        GameObject obj = new GameObject();
        obj.name = "WaitRole";
        // Placed far away so the loading model stays out of view.
        obj.transform.localPosition = vPosDisable;
        mapWaitEstablishRoleAvatar.Add(nVisualID, obj);

        obj.AddComponent<CStageRoleModelLoader>().Create(nVisualID, CModelManager.HIGH_QUALITY);
    }

    object OnFightRoleModelLoader(params object[] objs)
    {
        // The loaded visual id arrives as the second event argument.
        int nID = EventDispatcher.GetParamValue<int>(1, objs);

        // The count checks stop a completion from dispatching a batch event again for a list that
        // is already empty.
        if (lstLoadRoleAvatarDuplicateEstablish.Count > 0)
        {
            // List.Remove drops a single occurrence, so each completion satisfies one pending
            // entry.
            lstLoadRoleAvatarDuplicateEstablish.Remove(nID);
            CheckLoadAvaterComplete();
        }

        if (lstLoadRoleAvatarNewbieGuide.Count > 0)
        {
            lstLoadRoleAvatarNewbieGuide.Remove(nID);
            CheckNewbieGuideLoadAvaterComplete();
        }

        // Also finishes any off-screen load for the same visual id by destroying its object.
        if(mapWaitEstablishRoleAvatar.ContainsKey(nID))
        {
            GameObject obj = mapWaitEstablishRoleAvatar[nID];
            if (obj != null)
                GameObject.Destroy(obj);
            mapWaitEstablishRoleAvatar.Remove(nID);
        }

        return null;
    }

    object OnEventModelLoader(params object[] objs)
    {
        string strEventName = EventDispatcher.GetParamValue<string>(0, objs);
        // Null or empty names, and completions arriving when the list is already empty, are
        // ignored.
        if(!string.IsNullOrEmpty(strEventName) && lstLoadWorldEventWorldPrologue.Count > 0)
        {
            lstLoadWorldEventWorldPrologue.Remove(strEventName);
            CheckWorldEventWorldPrologueComplete();
        }
        return null;
    }

    /// <summary>
    /// Same handling as OnEventModelLoader, for the opera-fight batch.
    /// </summary>
    object OnOperaFightEventModelLoader(params object[] objs)
    {
        string strEventName = EventDispatcher.GetParamValue<string>(0, objs);
        if (!string.IsNullOrEmpty(strEventName) && lstLoadOperaFightEvent.Count > 0)
        {
            lstLoadOperaFightEvent.Remove(strEventName);
            CheckLoadOperaFightEventComplete();
        }
        return null;
    }

    /// <summary>
    /// Linear scan of the pending duplicate-establish visual ids.
    /// </summary>
    bool IsExistModelID(int nID)
    {
        var iter = lstLoadRoleAvatarDuplicateEstablish.GetEnumerator();
        while (iter.MoveNext())
        {
            if (iter.Current == nID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Each batch event carries its own name as first argument, so
    /// CLoadingManager.LoadOccupiedEvent can match it and clear the placeholder.
    /// </summary>
    void CheckLoadAvaterComplete()
    {
        if(lstLoadRoleAvatarDuplicateEstablish.Count <= 0)
            EventDispatcher.GameWorld.DispatchEvent("preLoadDuplicateAvatarComplete", "preLoadDuplicateAvatarComplete");
    }

    void CheckNewbieGuideLoadAvaterComplete()
    {
        if (lstLoadRoleAvatarNewbieGuide.Count <= 0)
            EventDispatcher.GameWorld.DispatchEvent("loadNewbieGuideRoleAvaterComplete", "loadNewbieGuideRoleAvaterComplete");
    }

    void CheckWorldEventWorldPrologueComplete()
    {
        if(lstLoadWorldEventWorldPrologue.Count <= 0)
            EventDispatcher.GameWorld.DispatchEvent("loadWorldEventWorldPrologueComplete", "loadWorldEventWorldPrologueComplete");
    }

    void CheckLoadOperaFightEventComplete()
    {
        if(lstLoadOperaFightEvent.Count <= 0)
            EventDispatcher.GameWorld.DispatchEvent("loadOperaFightEventComplete", "loadOperaFightEventComplete");
    }
}
