/*
 * Plays one scripted cutscene event on a prefab instance. UpdateAnimator parses strEventName as an
 * event ID, spawns a role model under each tagged container the visual config lists, and waits for
 * the matching "fightRoleModelLoaderComplete" events. Once every model is in, or when none needed
 * loading, OnEventLoadComplete either reports a preload and destroys the object or starts the
 * event. OnEventBegin copies tagged scene pieces into scene containers, plays strAniName on the
 * "animator" child and hides the fight camera when the prefab brings its own. OnEventFinish runs
 * once, triggered by the done animation ending, by "operaUIPassCG", or by a missing animator
 * child.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class COperaFightEvent : MonoBehaviour
{
    /// <summary>
    /// Numeric event ID kept as text. A value that fails to parse is treated as ID 0.
    /// </summary>
    public string strEventName = string.Empty;
    public string strAniName = string.Empty;
    /// <summary>
    /// Animation state whose full play-through, at normalized time 1 or more, ends the event.
    /// </summary>
    public string strDoneAniName = string.Empty;

    /// <summary>
    /// When zero, OnEventFinish calls CFightStage.ActionDone. Any other value skips that call.
    /// </summary>
    public int nRightNowDone = 0;
    /// <summary>
    /// When non-zero at finish, the fight camera drops its target and takes the position and
    /// rotation of the event's first active camera. It then resets to zero.
    /// </summary>
    public int nSyncCameraState = 0;

    /// <summary>
    /// When true the object only loads models. It dispatches
    /// "fightOperaFightEventModelLoaderComplete" with strEventName and destroys itself without
    /// playing.
    /// </summary>
    public bool bPreLoad = false;

    private Animator animatorEvent = null;
    /// <summary>
    /// Makes OnEventBegin and OnEventFinish no-ops once set, and stops LateUpdate polling.
    /// </summary>
    private bool bFinish = false;
    /// <summary>
    /// Set when the event disabled the fight camera, so finishing knows to re-enable it.
    /// </summary>
    private bool bCamera = false;

    private int nEventAvaterLayer = 0;
    /// <summary>
    /// Visual IDs still awaited, with one entry per container found. The same ID can therefore
    /// appear more than once.
    /// </summary>
    private List<int> lstRoleVisualLoad = new List<int>();

    void Awake()
    {
        nEventAvaterLayer = LayerMask.NameToLayer("Event");
		EventDispatcher.GameWorld.Regist("fightRoleModelLoaderComplete", OnFightRoleModelLoader);
		EventDispatcher.GameWorld.Regist("operaUIPassCG", OnPassCG);
    }

    void OnDestroy()
    {
		EventDispatcher.GameWorld.UnRegist("fightRoleModelLoaderComplete", OnFightRoleModelLoader);
		EventDispatcher.GameWorld.UnRegist("operaUIPassCG", OnPassCG);
    }

	/// <summary>
	/// Parameter 1 is the loaded visual ID, and each event removes at most one matching entry.
	/// Completion fires only when the list goes from non-empty to empty. Example: [5,5] becomes [5]
	/// after the first event for 5, then [] after the second, which starts the event.
	/// </summary>
	object OnFightRoleModelLoader(params object[] objs)
    {
		int iVisualID = EventDispatcher.GetParamValue<int>(1, objs);

        bool bNeedLoad = (lstRoleVisualLoad.Count > 0);
        for (int i = 0; i < lstRoleVisualLoad.Count; i++)
        {
            if (lstRoleVisualLoad[i] == iVisualID)
            {
                lstRoleVisualLoad.RemoveAt(i);
                break;
            }
        }

        if (bNeedLoad && lstRoleVisualLoad.Count <= 0)
        {
            OnEventLoadComplete();
        }

        return null;
    }

	/// <summary>
	/// Skipping ends the event early and stops the static sound effect. The bFinish guard makes a
	/// second skip leave the event untouched.
	/// </summary>
	object OnPassCG(params object[] objs)
	{
		OnEventFinish();
		CSoundManager.singleton.StopStaticEffect();
		return null;
	}

    /// <summary>
    /// Resets the finish flag and animator reference. The pending load list is left alone, because
    /// UpdateAnimator clears it itself.
    /// </summary>
    public void Init()
    {
        bFinish = false;
        animatorEvent = null;
    }
    /// <summary>
    /// Depth-first search that tests the object before its children, in child order. It returns the
    /// first object carrying the tag, or null.
    /// </summary>
    public static GameObject GetGoByTag(GameObject go, string strTag)
    {
        if (go == null)
        {
            return null;
        }

        if (go.CompareTag(strTag) == true)
        {
            return go;
        }
        else
        {
            for (int i = 0, imax = go.transform.childCount; i < imax; ++i)
            {
                Transform trans = go.transform.GetChild(i);

                GameObject tmpobj = GetGoByTag(trans.gameObject, strTag);
                if (tmpobj != null)
                {
                    return tmpobj;
                }
            }
			
			return null;
        }
    }

    public void UpdateAnimator()
    {
        bFinish = false;
        lstRoleVisualLoad.Clear();

        int iEventID = 0;
        try
        {
            // A non-numeric name throws, the exception is swallowed, and iEventID stays 0.
            iEventID = System.Convert.ToInt32(strEventName);
        }
        catch (System.Exception)
        {

        }

        bool bLoadModel = false;
        CEventVisualUnitConfig eventCfg = CConfig.EventVisual.GetEventVisual(iEventID);
        if (eventCfg != null)
        {
            // This first pass fills the wait list completely before any loader is created. A load
            // finishing during Create therefore cannot empty a partly filled list early.
            for (int v = 0; v < 10; v++)
            {
                if (eventCfg.nVisualID[v] != 0)
                {
                    int iVisualID = eventCfg.nVisualID[v];

                    // Slot v maps to tag roleContainerTag{v+1}, so slot 0 uses
                    // "roleContainerTag1". A slot whose container is missing is skipped in both
                    // passes.
                    string strRoleContainerTag = string.Format("roleContainerTag{0:d}", v + 1);
                    GameObject roleContainerObj = GetGoByTag(gameObject, strRoleContainerTag);
                    if (roleContainerObj != null)
                    {
                        lstRoleVisualLoad.Add(iVisualID);
                    }
                }
            }

            for (int v = 0; v < 10; v++)
            {
                if (eventCfg.nVisualID[v] != 0)
                {
                    int iVisualID = eventCfg.nVisualID[v];

                    string strRoleContainerTag = string.Format("roleContainerTag{0:d}", v + 1);
                    GameObject roleContainerObj = GetGoByTag(gameObject, strRoleContainerTag);
                    if (roleContainerObj != null)
                    {
                        bLoadModel = true;

                        // Each model goes into a new "Role" child at the container's origin with
                        // unit scale, loaded at low quality on the "Event" layer.
                        GameObject roleTmp = new GameObject();
                        roleTmp.name = "Role";
                        roleTmp.transform.parent = roleContainerObj.transform;
                        roleTmp.transform.localPosition = Vector3.zero;
                        roleTmp.transform.localScale = Vector3.one;
                        roleTmp.transform.localEulerAngles = Vector3.zero;

                        CStageRoleModelLoader roleModelLoader = roleTmp.AddComponent<CStageRoleModelLoader>();
						roleModelLoader.Create(iVisualID, CModelManager.LOW_QUALITY, nEventAvaterLayer, false, true);
                    }
                }
            }
        }

        // With nothing to load, completion runs at once instead of waiting for loader events.
        if (!bLoadModel)
        {
            OnEventLoadComplete();
        }
    }

    /// <summary>
    /// Polls layer 0 every frame until finished. It ends the event when the current state is
    /// strDoneAniName and normalized time has reached 1.
    /// </summary>
    void LateUpdate()
    {
        if (!bFinish)
        {
            if (animatorEvent != null)
            {
                AnimatorStateInfo stateInfo = animatorEvent.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.normalizedTime >= 1.0f && stateInfo.IsName(strDoneAniName))
                {
                    OnEventFinish();
                }
            }
        }
    }

    void OnEventLoadComplete()
    {
        if (bPreLoad)
        {
			EventDispatcher.GameWorld.DispatchEvent("fightOperaFightEventModelLoaderComplete", strEventName);
            bFinish = true;
            GameObject.Destroy(gameObject);
            return;
        }

        OnEventBegin();
    }

    void OnEventBegin()
    {
        if (bFinish)
        {
            return;
        }

        // Resets timeScale to 1 so the cutscene plays at normal speed.
        Time.timeScale = 1.0f;

        // Looked up on this object's own transform. Without it the event finishes immediately.
        Transform animatorTrans = transform.FindChild("animator");
        if (animatorTrans == null)
        {
            OnEventFinish();
            return;
        }

        // Slots 1 to 5: each sceneLoadTagN piece under this object is cloned under the scene-wide
        // object tagged sceneContainerTagN. If either is missing, that slot is skipped. The
        // container moves to the EventScene layer and the clone to the Event layer.
        for (int i = 1; i <= 5; i++)
        {
            GameObject sceneLoadObj = GetGoByTag(gameObject, string.Format("sceneLoadTag{0:d}", i));
            if (sceneLoadObj == null)
            {
                continue;
            }

            GameObject sceneContainerObj = GameObject.FindGameObjectWithTag(string.Format("sceneContainerTag{0:d}", i));
            if (sceneContainerObj == null)
            {
                continue;
            }

            GameObject animatorObjTmp = NGUITools.AddChild(sceneContainerObj, sceneLoadObj);
            if (animatorObjTmp == null)
            {
                continue;
            }

            animatorObjTmp.name = "animator";
            NGUITools.SetLayer(sceneContainerObj, LayerMask.NameToLayer("EventScene"));
            NGUITools.SetLayer(animatorObjTmp, LayerMask.NameToLayer("Event"));
        }

        animatorEvent = animatorTrans.gameObject.GetComponent<Animator>();
        animatorEvent.Play(strAniName);

        // A camera among the children means the event supplies its own view. The fight camera is
        // disabled until finish and bCamera records that.
        Camera cameraTmp = gameObject.GetComponentInChildren<Camera>();
        if (cameraTmp != null)
        {
            CFightCamera fightCameraTmp = CFightStage.singleton.GetCamera();
            if (fightCameraTmp != null && fightCameraTmp.gameObject != null && fightCameraTmp.gameObject.camera != null)
            {
                fightCameraTmp.gameObject.camera.enabled = false;
            }

            bCamera = true;
        }
    }

    /// <summary>
    /// Idempotent through bFinish. It restores timeScale and the fight camera before telling the
    /// stage the action is done.
    /// </summary>
    void OnEventFinish()
    {
        if (bFinish)
        {
            return;
        }

        bFinish = true;
        Time.timeScale = 1.0f;

        if (bCamera)
        {
            CFightCamera fightCameraTmp = CFightStage.singleton.GetCamera();
            if (fightCameraTmp != null && fightCameraTmp.gameObject != null && fightCameraTmp.gameObject.camera != null)
            {
                fightCameraTmp.gameObject.camera.enabled = true;

                if (nSyncCameraState != 0)
                {
                    // Only active cameras are considered, because includeInactive is false. The
                    // first one found is the source for the fight camera.
                    Camera[] cameraTmps = gameObject.GetComponentsInChildren<Camera>(false);
                    if (cameraTmps != null && cameraTmps.Length > 0)
                    {
                        fightCameraTmp.target = null;
                        fightCameraTmp.gameObject.transform.position = cameraTmps[0].transform.position;
                        fightCameraTmp.gameObject.transform.eulerAngles = cameraTmps[0].transform.eulerAngles;
                    }

                    nSyncCameraState = 0;
                }
            }

            bCamera = false;
        }

        // Both stage queries are taken before ActionDone, so they reflect the state before the
        // stage learns this action is done.
        bool bOperaNextExit = CFightStage.singleton.IsOperaNextExit();
        bool bOperaNextEventWait = CFightStage.singleton.IsOperaNextEventWait();

        if (nRightNowDone == 0)
        {
            CFightStage.singleton.ActionDone();
        }

        // The object survives when the next step exits or waits for another event. The drama panel
        // is hidden in every case.
        if (!bOperaNextExit && !bOperaNextEventWait)
        {
            GameObject.Destroy(gameObject);
        }

        CUIPanelContral.HideFightDramaPanel();
    }
}
