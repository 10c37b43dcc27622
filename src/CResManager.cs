/*
 * Queues texture requests for UI widgets, fetches each file with a coroutine over WWW, and keeps a
 * bounded cache of the results, ranked by how often each name is requested. The public Load…
 * methods build a resource path and pass it to AddUIResLoad, which reuses or appends a request in
 * lstUIResLoad. FillUIRes gives an immediate fill from the cache, and AddPreUIResLoad queues a
 * preload that has no widget. Each LateUpdate, OnCheckUIResLoad fires the refresh events of
 * finished requests and drops them. On timer ticks it then serves the remaining requests from the
 * cache or starts a limited number of LoadTexture coroutines. LoadTexture fills the widget and
 * hands the texture to CheckAndSaveResTexture, which evicts a less-requested entry when the cache
 * is full.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CResManager : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake, so any read before an Awake has run returns null.
    /// </summary>
    private static CResManager _singleton;
    public static CResManager singleton
    {
        get
        {
            return _singleton;
        }
    }

    void Awake()
    {
        _singleton = this;
        // Init starts the load timer and sets the limits. Before it runs, nResCacheLimit is 0, so
        // with an empty cache the check 0 < 0 fails and CheckAndSaveResTexture would admit
        // nothing.
        this.Init();
    }

    void OnDestroy()
    {
        // Stopping coroutines first keeps a LoadTexture that is still waiting on WWW from resuming
        // and writing to widgets or the cache after teardown.
        this.StopAllCoroutines();
        this.lstUIResLoad.Clear();
        this.mapResTexture.Clear();
        this.mapResTextureHit.Clear();
    }

    /// <summary>
    /// Hit value given to preloaded names so they rank above ordinary counts. Eviction needs a
    /// strictly lower count than the newcomer's, so while this value stands, ordinary requests
    /// cannot evict them.
    /// </summary>
    private const int MAX_RES_HIT = 999999999;
    /// <summary>
    /// Number of timer ticks a request on an inactive widget is skipped while another queued widget
    /// is active; on the 41st tick it is served anyway.
    /// </summary>
    private const int MAX_QUEUE_WEIGHT = 40;
    /// <summary>
    /// Interval passed to timerLoad.Startup. OnCheckUIResLoad schedules loads only on passes where
    /// timerLoad.ToNextTime() returns true.
    /// </summary>
    private const float DEFAULT_LOAD_TIME = 0.03f;
    /// <summary>
    /// Coroutines started since the last memory unload; set back to 0 once it reaches
    /// nResLoadLimit.
    /// </summary>
    private int nResLoadCount = 0;
    private int nResLoadLimit = 0;
    /// <summary>
    /// Upper bound on mapResTexture entries, set by InitAssetsLoadLimit to 60 or 120 by default.
    /// </summary>
    private int nResCacheLimit = 0;
    /// <summary>
    /// These four public statics are read only in InitAssetsLoadLimit, so a change to them applies
    /// only once that method runs again.
    /// </summary>
    public static int UNLOAD_UNUSED_ASSETS_NORMAL = 100;
    public static int UNLOAD_UNUSED_ASSETS_HIGH = 200;
    public static int MAX_UIRESIFNO_CACHE_AMOUNT_NORMAL = 60;
    public static int MAX_UIRESIFNO_CACHE_AMOUNT_HIGH = 120;
    /// <summary>
    /// Cap on coroutines started in one scheduling pass when the requests are bSave ones; it is
    /// read on every pass.
    /// </summary>
    public static int MAX_SAVE_LOAD_TIMES = 3;

    private CTimer timerLoad = new CTimer();
    /// <summary>
    /// Cached textures keyed by the resolved resource name, or by the raw URL for downloads. Only
    /// CheckAndSaveResTexture fills it, bounded by nResCacheLimit.
    /// </summary>
    Dictionary<string, CUIResTexture> mapResTexture = new Dictionary<string, CUIResTexture>();
    /// <summary>
    /// Request counts per name, used to rank cache entries for eviction. A name's count stays here
    /// when its texture is evicted, and preloads pin theirs at MAX_RES_HIT.
    /// </summary>
    private Dictionary<string, int> mapResTextureHit = new Dictionary<string, int>();
    /// <summary>
    /// Pending requests in service order. Index 0 is served first, which is why priority requests
    /// are inserted there.
    /// </summary>
    List<CUIResLoad> lstUIResLoad = new List<CUIResLoad>();

    void Init()
    {
        this.timerLoad.Startup(DEFAULT_LOAD_TIME);
        InitAssetsLoadLimit();
    }

    /// <summary>
    /// Can be called again to re-read the device class and the public statics.
    /// </summary>
    public void InitAssetsLoadLimit()
    {
        // Only the high definition class raises both limits; every other class gets the normal
        // ones.
        if (SystemCheck.GetSystemDefinitionType() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH)
        {
            this.nResLoadLimit = CResManager.UNLOAD_UNUSED_ASSETS_HIGH;
            this.nResCacheLimit = CResManager.MAX_UIRESIFNO_CACHE_AMOUNT_HIGH;
        }
        else
        {
            this.nResLoadLimit = CResManager.UNLOAD_UNUSED_ASSETS_NORMAL;
            this.nResCacheLimit = CResManager.MAX_UIRESIFNO_CACHE_AMOUNT_NORMAL;
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {        
        // Running in LateUpdate lets requests queued during this frame's Update calls be seen in
        // the same frame.
        this.OnCheckUIResLoad();       
    }


    public void ClearUIResLoad()
    {
        // Drops every pending request without stopping coroutines already started. Those still
        // fill their widget and the cache, but no refresh event fires for them, since events are
        // only sent for entries still in the list.
        this.lstUIResLoad.Clear();
    }

    /// <summary>
    /// Counts one more request for a name; the count decides which cache entry
    /// CheckAndSaveResTexture may evict.
    /// </summary>
    private void AddUIResLoadHit(string strName)
    {
        if (this.mapResTextureHit.ContainsKey(strName))
        {
            ++this.mapResTextureHit[strName];
        }
        else
        {
            this.mapResTextureHit.Add(strName, 1);
        }
    }

    /// <summary>
    /// Queues a load with no widget whose result is cached with MAX_RES_HIT. If the name is already
    /// cached, the event fires at once and nothing is queued.
    /// </summary>
    private void AddPreUIResLoad(string strName ,string strEvent)
    {
        string strResName = Utils.GetResName(strName);
        this.AddUIResLoadHit(strResName);

        if (mapResTexture.ContainsKey(strResName))
        {
            if (!string.IsNullOrEmpty(strEvent))
            {
                //通知UI界面刷新
                EventDispatcher.GameWorld.DispatchEvent(strEvent, new object[] { strEvent });
            }
            return;
        }

        CUIResLoad resLoad = new CUIResLoad();
        resLoad.bRun = false;
        resLoad.fTimeNow = Time.time;
        resLoad.texture = null;
        resLoad.strName = strResName;
        resLoad.strEvent = strEvent;
        resLoad.bDone = false;
        resLoad.bSave = true;
        // bPreSave keeps this entry alive in OnCheckUIResLoad despite its null texture; without
        // it, the entry would be marked done without loading.
        resLoad.bPreSave = true;
        resLoad.bAdjustPixel = false;
        
        this.lstUIResLoad.Add(resLoad);
    }

    /// <summary>
    /// Fills the widget from the cache in the same call and fires strEvent. It returns false when
    /// the widget is null or the name is not cached, so the caller can queue a load instead.
    /// </summary>
    private bool FillUIRes(UITexture texture, string strName, string strEvent , bool bAdjustPixel)
    {
        if (null == texture)
        {
            return false;
        }

        if (this.mapResTextureHit.ContainsKey(strName))
        {
            this.mapResTextureHit[strName] = 1;
        }
        else
        {
            this.mapResTextureHit.Add(strName, 1);
        }
        string strResName = Utils.GetResName(strName);

        if (this.mapResTexture.ContainsKey(strResName))
        {
            CUIResTexture resTexture = this.mapResTexture[strResName];
            texture.mainTexture = resTexture.texture;

            if (bAdjustPixel)
            {
                texture.MakePixelPerfect();
            }


            if (!string.IsNullOrEmpty(strEvent))
            {
                //通知UI界面刷新
                EventDispatcher.GameWorld.DispatchEvent(strEvent, new object[] { strEvent });
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Binds one request to a widget. An existing request for the same GameObject is replaced, so
    /// only the latest call per widget is served, at the front of the queue when bPriority is set.
    /// </summary>
    private void AddUIResLoad(UITexture texture, string strName, string strEvent, bool bPriority, bool bAdjustPixel, bool bSave, bool bFixMode = false, bool bDownload = false)
    {
        if (null == texture)
        {
            return;
        }

        string strResName = string.Empty;
        // Download requests keep the URL as both fetch path and cache key; all other names go
        // through Utils.GetResName.
        if (!bDownload)
        {
            strResName = Utils.GetResName(strName);
        }
        else
        {
            strResName = strName;
        }

        this.AddUIResLoadHit(strResName);

        
        // Removing inside this foreach is allowed only because the loop is left before the
        // enumerator moves on.
        foreach(var clip in this.lstUIResLoad)
        {
            if (clip == null)
                continue;

            if (null == clip.texture)
                continue;

            // Matching uses the GameObject's instance ID rather than the UITexture reference.
            if(clip.texture.gameObject.GetInstanceID() == texture.gameObject.GetInstanceID())
            {
                //remvoe & replace
                this.lstUIResLoad.Remove(clip);
                if (clip.bRun)
                {
                    clip.texture = null;
                    // After detaching, control falls through to build a fresh request below. The
                    // detached coroutine still offers its texture to the cache if its own bSave
                    // was set.
                    break;
                }
                // Resetting bRun lets the reused entry start a fresh coroutine. An entry whose
                // coroutine is running is detached from the widget above and not reused.
                clip.nQueueWeight = 0;
                clip.bRun = false;
                // fTimeNow restarts the 5 second timeout that OnCheckUIResLoad measures from the
                // time a request is queued.
                clip.fTimeNow = Time.time;
                clip.texture = texture;
                clip.strName = strResName;
                clip.strEvent = strEvent;
                clip.bDone = false;
                clip.bSave = bSave;
                clip.bAdjustPixel = bAdjustPixel;
                clip.bFixMode = bFixMode;
                clip.bDownload = bDownload;

                //insert
                if (bPriority)
                    this.lstUIResLoad.Insert(0, clip);
                else
                    this.lstUIResLoad.Add(clip);
                return;
            }
        }

        // Reached when no queued request owns this widget, or when the owner's coroutine was
        // already running; bPreSave stays false here.
        CUIResLoad resLoad = new CUIResLoad();
        resLoad.bRun = false;
        resLoad.fTimeNow = Time.time;
        resLoad.texture = texture;
        resLoad.strName = strResName;
        resLoad.strEvent = strEvent;
        resLoad.bDone = false;
        resLoad.bSave = bSave;        
        resLoad.bAdjustPixel = bAdjustPixel;
        resLoad.bFixMode = bFixMode;
        resLoad.bDownload = bDownload;
        if (bPriority)
            this.lstUIResLoad.Insert(0, resLoad);
        else
            this.lstUIResLoad.Add(resLoad);
    }

    /// <summary>
    /// Runs one fetch for a request. Every exit except a null request sets bDone, so
    /// OnCheckUIResLoad fires the event and drops the entry on its next pass.
    /// </summary>
    IEnumerator LoadTexture(CUIResLoad resLoad)
    {
        if (resLoad == null)
        {
            yield break;
        }
       
        
        string strPath = string.Empty;
        if (resLoad.bDownload)
        {
            strPath = resLoad.strName;
        }
        else
        {
            // Non-download names are turned into a WWW path by CVersionManager; an empty result
            // ends the request as done without loading anything.
            strPath = Singleton<CVersionManager>.singleton.GetWWWFilePath(resLoad.strName);
        }

        if (string.IsNullOrEmpty(strPath))
        {
            resLoad.bDone = true;
            yield break;
        }

        WWW www = new WWW(strPath);
        // Yielding the WWW object suspends the coroutine until the fetch finishes.
        yield return www;

        // A failed fetch is still marked done, so the event fires and the widget keeps whatever
        // texture it had.
        if (www.error != null)
        {
            resLoad.bDone = true;
            yield break;
        }
        if (null == www.texture)
        {
            resLoad.bDone = true;
            yield break;
        }
        // texture is null for preloads and for requests detached by AddUIResLoad; those skip the
        // widget and only reach the cache.
        if (null != resLoad.texture)
        {
            resLoad.texture.mainTexture = www.texture;

            if (resLoad.bAdjustPixel)
            {                
                resLoad.texture.MakePixelPerfect();
            }
                
            if (resLoad.bFixMode)
            {
                resLoad.texture.mainTexture.filterMode = FilterMode.Point;
                resLoad.texture.mainTexture.wrapMode = TextureWrapMode.Clamp;
            }
        }

        resLoad.bDone = true;

        // bSave or bPreSave requests are offered to the cache. bDone was set first, but nothing
        // else runs in between because the coroutine does not yield again.
        if (resLoad.bSave || resLoad.bPreSave)
        {
            this.CheckAndSaveResTexture(resLoad.strName, www.texture, resLoad.bPreSave);
        }

        www.Dispose();
    }

    /// <summary>
    /// Admits a texture unless its name is already cached. When the cache is full, it evicts the
    /// first entry met whose count is strictly below the newcomer's, and skips caching the newcomer
    /// if no such entry exists.
    /// </summary>
    public void CheckAndSaveResTexture(string strName, Texture texture, bool bPreSave)
    {
        if (this.mapResTexture.ContainsKey(strName))
        {
            return;
        }

        bool bAddRes = false;

        // A preload pins its own count to MAX_RES_HIT before ranking, so it can displace any entry
        // with an ordinary count.
        if (bPreSave)
        {
            if (this.mapResTextureHit.ContainsKey(strName))
            {
                this.mapResTextureHit[strName] = MAX_RES_HIT;
            }
            else
            {
                this.mapResTextureHit.Add(strName, MAX_RES_HIT);
            }
        }

        // Example with the normal limit of 60: at 45 entries, a new texture is added directly; at
        // 60 entries, the eviction branch runs instead.
        if (this.mapResTexture.Count < this.nResCacheLimit)
        {
            bAddRes = true;
        }
        else
        {
            int nHit = 0;
            if (this.mapResTextureHit.ContainsKey(strName))
            {
                nHit = this.mapResTextureHit[strName];
            }
            // Example: the newcomer has 5 hits, the first cached entry visited has 7 and the next
            // has 3. The loop passes the first, removes the second and admits the newcomer. Names
            // with no count rank as 0, and the visiting order is the dictionary's.
            foreach (var item in this.mapResTexture)
            {
                int nRemoveHit = 0;

                if (this.mapResTextureHit.ContainsKey(item.Key))
                {
                    nRemoveHit = mapResTextureHit[item.Key];
                }

                if (nRemoveHit < nHit)
                {
                    bAddRes = true;
                    // Removing inside this foreach works only because break leaves the loop before
                    // the enumerator moves again.
                    this.mapResTexture.Remove(item.Key);
                    break;                    
                }
            }
        }

        if (bAddRes)
        {            
            CUIResTexture resTexture = new CUIResTexture();
            resTexture.texture = texture;
            // The name is known to be absent from the first check, so this always adds a new
            // entry.
            this.mapResTexture[strName] = resTexture;
        }
    }

    /// <summary>
    /// Predicate for RemoveAll: null entries and finished requests are dropped.
    /// </summary>
    static bool DoneUIResLoad(CUIResLoad resLoad)
    {
        if (resLoad == null || resLoad.bDone)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Runs in three phases each LateUpdate. It fires events for finished requests and removes
    /// them; then, on a timer tick, it serves the rest from the cache or starts coroutines; finally
    /// it asks for a memory unload after enough coroutine starts.
    /// </summary>
    void OnCheckUIResLoad()
    {
        // The count is captured once, but the index is re-checked against Count. An event handler
        // that shrinks the list, for example through ClearUIResLoad, therefore cannot cause an
        // out-of-range read.
        for (int i = lstUIResLoad.Count, j = 0; j < i; j++)
        {
            if (j >= lstUIResLoad.Count)
            {
                break;
            }

            CUIResLoad resLoad = this.lstUIResLoad[j];
            if (resLoad != null && resLoad.bDone && !string.IsNullOrEmpty(resLoad.strEvent))
            {
                //通知UI界面刷新
                EventDispatcher.GameWorld.DispatchEvent(resLoad.strEvent, new object[] { resLoad.strEvent });
            }
        }

        // Events fire before removal, so each finished request announces itself at most once.
        if (this.lstUIResLoad.Count > 0)
        {
            this.lstUIResLoad.RemoveAll(DoneUIResLoad);
        }

        if (this.lstUIResLoad.Count > 0 && timerLoad.ToNextTime())
        {
            // bImmidiateLoad stays true only when no queued widget is active in the hierarchy; in
            // that case inactive widgets are served without waiting.
            bool bImmidiateLoad = true;
            int i = this.lstUIResLoad.Count;
            for (int j = 0; j < i; j++)
            {
                CUIResLoad resLoad = this.lstUIResLoad[j];
                if (resLoad != null && resLoad.texture != null && resLoad.texture.gameObject != null && resLoad.texture.gameObject.activeInHierarchy)
                {
                    bImmidiateLoad = false;
                    break;
                }
            }


            i = this.lstUIResLoad.Count;
            int nThisFrameLoad = 0;
            for (int j = 0; j < i; j++)
            {

                CUIResLoad resLoad = this.lstUIResLoad[j];
                if (resLoad == null)
                {
                    continue;
                }

                // A request whose widget is gone, either detached or destroyed, is ended here
                // unless it is a preload.
                if (resLoad.texture == null && !resLoad.bPreSave)
                {
                    resLoad.bDone = true;
                    continue;
                }

                // Inactive widgets wait while something visible is queued. Their weight climbs on
                // each tick and the request is skipped until the weight passes 40; after that it
                // is served on every tick.
                if (resLoad.texture != null && resLoad.texture.gameObject != null && !resLoad.texture.gameObject.activeInHierarchy)
                {
                    if (!bImmidiateLoad)
                    {
                        resLoad.nQueueWeight++;
                        if (resLoad.nQueueWeight <= MAX_QUEUE_WEIGHT)
                        {
                            continue;
                        }
                    }                    
                }
                else
                {
                    // Active widgets and widget-less preloads reset their wait count.
                    resLoad.nQueueWeight = 0;
                }

                string _strName = resLoad.strName;

                // A cache hit fills the widget at once and marks the request done; its event fires
                // on the next LateUpdate.
                if (this.mapResTexture.ContainsKey(_strName))
                {
                    CUIResTexture resTexture = this.mapResTexture[_strName];
                    if (resLoad.texture != null)
                    {
                        resLoad.texture.mainTexture = resTexture.texture;
                        if (resLoad.bAdjustPixel)
                        {
                            resLoad.texture.MakePixelPerfect();
                        }

                        if (resLoad.bFixMode)
                        {
                            resLoad.texture.mainTexture.filterMode = FilterMode.Point;
                            resLoad.texture.mainTexture.wrapMode = TextureWrapMode.Clamp;
                        }
                    }                    
                    resLoad.bDone = true;
                }
                else
                {
                    // Each request starts at most one coroutine. Later ticks only check the 5
                    // second timeout, which counts from when the request was queued, not from when
                    // its coroutine started.
                    if (!resLoad.bRun)
                    {
                        resLoad.bRun = true;
                        StartCoroutine(LoadTexture(resLoad));
                        nThisFrameLoad += 1;
                        this.nResLoadCount += 1;
                    }
                    else if (Time.time - resLoad.fTimeNow > 5.0f)
                    {
                        // Timing out only ends the request; the coroutine is not stopped and can
                        // still fill the widget and the cache later.
                        resLoad.bDone = true;
                    }

                    // A request with bSave false that is not in the cache ends the pass right
                    // after itself, even while it is only waiting, so entries behind it wait.
                    // bSave requests end the pass after 3 starts: with four bSave requests queued,
                    // the first three start coroutines and the fourth waits for the next tick.
                    if (!resLoad.bSave || nThisFrameLoad >= MAX_SAVE_LOAD_TIMES)
                    {
                        nThisFrameLoad = 0;
                        break;
                    }
                }
            }
        }

        // Every nResLoadLimit coroutine starts (100 or 200 by default), the app is asked to unload
        // memory. The non-zero check keeps a zero limit from triggering an unload on every frame.
        if (nResLoadCount != 0 && this.nResLoadCount >= this.nResLoadLimit)
        {
            this.nResLoadCount = 0;
            CGameApp.singleton.TryToUnloadMemory();
        }
    }
    
    /// <summary>
    /// Background loaders pass bSave false, so these images are not cached after loading. For
    /// example, strName "login" becomes "Res/Background/login.jpg" before Utils.GetResName.
    /// </summary>
    public void LoadBackgroundUIRes(UITexture texture, string strName , string strEvent = "" , bool bPriority = true, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Background/{0}.jpg", strName);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    /// <summary>
    /// Preloads the same path form that LoadLoadingBackgroundUIRes later fills from the cache
    /// through FillUIRes.
    /// </summary>
    public void PreLoadLoadingBackgroundUIRes(string strName, string strEvent = "")
    {
        string strResName = String.Format("Res/Background/{0}.jpg", strName);
        this.AddPreUIResLoad(strResName , strEvent);
    }

    public void LoadLoadingBackgroundUIRes(UITexture texture, string strName, string strEvent = "", bool bPriority = true, bool bAdjustPixel = false)
    {
        // With no image name but an event, the event fires at once, so the caller's refresh still
        // runs.
        if (string.IsNullOrEmpty(strName) && !string.IsNullOrEmpty(strEvent))
        {
            //通知UI界面刷新
            EventDispatcher.GameWorld.DispatchEvent(strEvent, new object[] { strEvent });

            return ;
        }
            
        string strResName = String.Format("Res/Background/{0}.jpg", strName);
        // A preloaded image is applied in this call and nothing is queued.
        if (this.FillUIRes(texture, strResName, strEvent, bAdjustPixel))
        {
            return;
        }
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    public void LoadMapUIRes(UITexture texture,      string strName , string strEvent = "" , bool bPriority = true, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Map/{0}.jpg", strName);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }


    /// <summary>
    /// Shared by the LoadSpecial… methods: the given file name is placed under Res/Other/ and is
    /// not cached after loading, because bSave is false.
    /// </summary>
    void LoadSpecialUIRes(UITexture texture, string activeIconPath, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Other/{0}", activeIconPath);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    public void LoadCityIconUIRes(UITexture texture, int cityLevel, bool needAdjustPixel = false)
    {
        // Levels outside 0..4 fall back to 1; for example, level 7 loads "Res/City/c1.png".
        if (cityLevel < 0 || cityLevel > 4)
        {
            cityLevel = 1;
        }

        string strResName = String.Format("Res/City/c{0}.png", cityLevel);
        this.AddUIResLoad(texture, strResName, string.Empty, true, needAdjustPixel, false);
    }

    public void LoadDuplicateMapUIRes(UITexture texture, int nMapID, string strEvent = "", bool bPriority = true, bool bAdjustPixel = false)
    {
        // The d format writes the integer in decimal, so map 12 gives "Res/Duplicate/12.jpg".
        string strResName = String.Format("Res/Duplicate/{0:d}.jpg", nMapID);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    public void LoadDuplicateNameUIRes(UITexture texture, int nChapterID, string strEvent = "", bool bPriority = true, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Duplicate/Duplicate_{0:d}.png", nChapterID);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    public void LoadDuplicateImageUIRes(UITexture texture, int nMapID, string strEvent = "", bool bPriority = true, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Duplicate/{0:d}.png", nMapID);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    /// <summary>
    /// Item icons pass bSave true, as do role faces, peerage icons, HUD faces and skills. These are
    /// cached after loading, and up to three of them can start in one pass.
    /// </summary>
    public void LoadItemUIRes(UITexture texture, int nIcon, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Item/{0:d}.png", nIcon);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, true);
    }


    public void LoadRoleFaceUIRes(UITexture texture, int nLookFace, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/RoleFace/{0:d}.png", nLookFace);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, true);
    }

    public void LoadPeerageIconUIRes(UITexture texture, int nIcon, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/PeerageIcon/{0:d}.png", nIcon);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, true);
    }

    public void LoadRoleFaceListUIRes(UITexture texture, int nLookFace, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/RoleFace/roleList_{0:d}.png", nLookFace);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }


    /// <summary>
    /// bFixMode is forwarded so the loaded HUD face gets point filtering and clamped wrapping.
    /// </summary>
    public void LoadRoleFaceHUDUIRes(UITexture texture, int nLookFace, string strEvent = "", bool bPriority = true, bool bAdjustPixel = false, bool bFixMode = false)
    {
        string strResName = String.Format("Res/RoleFace/hud_{0:d}.png", nLookFace);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, true, bFixMode);
    }

    public void LoadNPCFaceUIRes(UITexture texture, int nLookFace, string strEvent = "", bool bPriority = true, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/RoleFace/npc_{0:d}.png", nLookFace);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false, false);
    }


    public void LoadRoleRankUIRes(UITexture texture, int nLookFace, string strEvent = "", bool bPriority = true, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/RoleRank/{0:d}.png", nLookFace);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false, false);
    }

    public void LoadFuncIconRes(UITexture texture, int nLookFace, string strEvent = "", bool bPriority = true, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/FuncIcon/{0:d}.png", nLookFace);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }


    public void LoadSkillUIRes(UITexture texture, int nSkillID, string strEvent = "", bool bPriority = true, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Skill/{0:d}.png", nSkillID);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, true);
    }
    
    public void LoadEventUIRes(UITexture texture, string strName , string strEvent = "" , bool bPriority = true, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Event/{0}.png", strName);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }


    public void LoadArmySelectionIconRes(UITexture texture, string textureName, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Arms/{0}.png", textureName);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }


    public void LoadArmyIconUIRes(UITexture texture, int nArmyID, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Arms/{0:d}.png", nArmyID);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }



    public void LoadArtifactUIRes(UITexture texture, int nArtifactID, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Artifact/{0:d}.png", nArtifactID);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    public void LoadCityBackgroundRes(UITexture texture, int nCityLevel, string strEvent = "", bool bPriority = true, bool bAdjustPixel = false)
    {
        string strResName = "Res/City/city.jpg";
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    public void LoadSpecialActiveUIRes(UITexture texture, int nActiveType, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string activeIconPath = String.Format("active_{0:d}.jpg", nActiveType);
        LoadSpecialUIRes(texture, activeIconPath, strEvent, bPriority, bAdjustPixel);
    }

    /// <summary>
    /// 7.0活动跳转入口icon加载
    /// </summary>
    public void LoadSpecialTaskUIRes(UITexture texture, int nTaskIcon, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string TaskIconPath = String.Format("task_{0:d}.png", nTaskIcon);
        LoadSpecialUIRes(texture, TaskIconPath, strEvent, bPriority, bAdjustPixel);
    }

    /// <summary>
    /// 加载7.0 特权系统fucOpenId 的Icon
    /// </summary>
    public void LoadSpecialPrivilegeTypeUIRes(UITexture texture,int  nFunOpenID, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string PrivilegeIconPath = String.Format("privilege_{0:d}.png", nFunOpenID);
        LoadSpecialUIRes(texture, PrivilegeIconPath, strEvent, bPriority, bAdjustPixel);
    }
    /// <summary>
    /// 加载7.0 特权系统fucOpenId 的背景图
    /// </summary>
    public void LoadSpecialPrivilegeTypeBackgroundUIRes(UITexture texture, int nFunOpenID, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string PrivilegeBackgroundPath = String.Format("privilegeBG_{0:d}.png", nFunOpenID);
        LoadSpecialUIRes(texture, PrivilegeBackgroundPath, strEvent, bPriority, bAdjustPixel);
    }
    public void LoadSpecialCorpIconUIRes(UITexture texture, int nIndex, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string corpIconPath = String.Format("corp_{0:d}.png", nIndex);
        LoadSpecialUIRes(texture, corpIconPath, strEvent, bPriority, bAdjustPixel);
    }


    public void LoadSpecialArenaGroupIconUIRes(UITexture texture, int nGroupLevel, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string arenaGroupIconPath = String.Format("arena_{0:d}.png", nGroupLevel);
        LoadSpecialUIRes(texture, arenaGroupIconPath, strEvent, bPriority, bAdjustPixel);
    }

    public void LoadSpecialLeagueGroupIconUIRes(UITexture texture, int nGroupLevel, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string leagueGroupIconPath = String.Format("league_{0:d}.png", nGroupLevel);
        LoadSpecialUIRes(texture, leagueGroupIconPath, strEvent, bPriority, bAdjustPixel);
    }

    /// <summary>
    /// 名将按钮图片
    /// </summary>
    public void LoadSpecialGeneralMapBtnIconUIRes(UITexture texture, string strName, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string generalsMapBtnPath = String.Format("gerenalsMapbtn_{0}.png", strName);
        LoadSpecialUIRes(texture, generalsMapBtnPath, strEvent, bPriority, bAdjustPixel);
    }
    /// <summary>
    /// 名将地图类型
    /// </summary>
    public void LoadSpecialGeneralMapTypeIconUIRes(UITexture texture, int nType, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string generalsMapTypePath = String.Format("gerenalsMaptype_{0:D}.png", nType);
        LoadSpecialUIRes(texture, generalsMapTypePath, strEvent, bPriority, bAdjustPixel);
    }
    /// <summary>
    /// 名将地图等级
    /// </summary>
    public void LoadSpecialGeneralMapLevelIconUIRes(UITexture texture, int nLevel, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string generalsMapLevelPath = String.Format("gerenalsMaplevel_{0:D}.png", nLevel);
        LoadSpecialUIRes(texture, generalsMapLevelPath, strEvent, bPriority, bAdjustPixel);
    }

    public void LoadSpecialFixActivityIconUIRes(UITexture texture, int nGroupLevel, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string fixActivityIconPath = String.Format("fix_actibity_{0:d}.png", nGroupLevel);
        LoadSpecialUIRes(texture, fixActivityIconPath, strEvent, bPriority, bAdjustPixel);
    }

    /// <summary>
    /// 为了做活动入口的小图标（活动副本）
    /// </summary>
    public void LoadSpecialFixActivitySIconUIRes(UITexture texture, int nGroupLevel, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string fixActivitySIconPath = String.Format("fix_actibity_s{0:d}.png", nGroupLevel);
        LoadSpecialUIRes(texture, fixActivitySIconPath, strEvent, bPriority, bAdjustPixel);
    }

    /// <summary>
    /// 反充界面icon
    /// </summary>
    public void LoadSpecialRechangeIconUIRes(UITexture texture, int nIcon, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string generalsMapLevelPath = String.Format("rechange_{0:d}.png", nIcon);
        LoadSpecialUIRes(texture, generalsMapLevelPath, strEvent, bPriority, bAdjustPixel);
    }

    /// <summary>
    /// Example: type 3 with param 0 gives "item_drop_3.png", and with param 2 gives
    /// "item_drop_3_2.png", both under Res/Other/.
    /// </summary>
    public void LoadSpecialItemDropIndexIconUIRes(UITexture texture, int nDropType, int nDropParam, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string generalsMapLevelPath = string.Empty;
        if (nDropParam == 0)
        {
            generalsMapLevelPath = String.Format("item_drop_{0:d}.png", nDropType);
        }
        else
        {
            generalsMapLevelPath = String.Format("item_drop_{0:d}_{1:d}.png", nDropType, nDropParam);
        }
        LoadSpecialUIRes(texture, generalsMapLevelPath, strEvent, bPriority, bAdjustPixel);
    }

    public void LoadSpecialVIPJumpIconUIRes(UITexture texture, int nIcon, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string vipJumpPath = String.Format("vipLink_{0:d}.jpg", nIcon);
        LoadSpecialUIRes(texture, vipJumpPath, strEvent, bPriority, bAdjustPixel);
    }

    /// <summary>
    /// 快捷栏EX类别图标
    /// </summary>
    public void LoadSpecialEXIconUIRes(UITexture texture, int nTypeID, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string RemindEXIconPath = String.Format("exIcon_{0:d}.png", nTypeID);
        LoadSpecialUIRes(texture, RemindEXIconPath, strEvent, bPriority, bAdjustPixel);
    }

    /// <summary>
    /// 快捷栏步步招类别图标
    /// </summary>
    public void LoadSpecialBGZIconUIRes(UITexture texture, int nTypeID, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string RemindBGZIconPath = String.Format("bgz_{0:d}.png", nTypeID);
        LoadSpecialUIRes(texture, RemindBGZIconPath, strEvent, bPriority, bAdjustPixel);
    }
    public void LoadTrueWillNameUIRes(UITexture texture, int nTrueWillRes, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/TrueWill/{0:d}.png", nTrueWillRes);
        AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    public void LoadBuffIconUIRes(UITexture texture, int nIcon, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        // Buff icons share the Res/Skill folder with LoadSkillUIRes but pass bSave false. A buff
        // request does not cache the file, though a skill request for the same name can, and both
        // then read the same cache entry.
        string strResName = String.Format("Res/Skill/{0:d}.png", nIcon);
        AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    public void LoadMountFaceUIRes(UITexture texture, int nLookFace, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Mount/mountFace_{0:d}.png", nLookFace);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    public void LoadMountNameUIRes(UITexture texture, int nLookFace, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/Mount/mountName_{0:d}.png", nLookFace);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }

    /// <summary>
    /// The address is used as-is for the WWW path and the cache key, bypassing Utils.GetResName and
    /// CVersionManager; it is not cached, since bSave is false.
    /// </summary>
    public void LoadDownloadUIRes(UITexture texture, string strWWWAddress, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = strWWWAddress;
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false, false, true);
    }

    public void LoadSpecialRankAcitveUIRes(UITexture texture, int nActiveType, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string activeIconPath = String.Format("RankActive_{0:d}.png", nActiveType);
        LoadSpecialUIRes(texture, activeIconPath, strEvent, bPriority, bAdjustPixel);
    }

    public void LoadGuildWarUIRes(UITexture texture, string strName, string strEvent = "", bool bPriority = false, bool bAdjustPixel = false)
    {
        string strResName = String.Format("Res/GuildWar/{0}.png", strName);
        this.AddUIResLoad(texture, strResName, strEvent, bPriority, bAdjustPixel, false);
    }
};
/// <summary>
/// One queued request. OnCheckUIResLoad and LoadTexture both read and write it, and bDone hands
/// control back to the scheduler.
/// </summary>
public class CUIResLoad
{
    /// <summary>
    /// Target widget; null for preloads and for requests detached when their widget was given a new
    /// request.
    /// </summary>
    public UITexture texture;
    public string strName = string.Empty;
    public string strEvent = string.Empty;
    /// <summary>
    /// Set once a coroutine has been started for this request.
    /// </summary>
    public bool bRun;
    public bool bDone;
    /// <summary>
    /// Time.time when the request was queued or reused; the 5 second timeout is measured from here.
    /// </summary>
    public float fTimeNow;
    public bool bSave;
    /// <summary>
    /// Marks a preload with no widget: it is kept alive without a widget and cached with
    /// MAX_RES_HIT.
    /// </summary>
    public bool bPreSave;
    public bool bAdjustPixel;
    public bool bFixMode;
    public bool bDownload;
    /// <summary>
    /// Ticks waited while the widget was inactive; the request is served once this exceeds
    /// MAX_QUEUE_WEIGHT.
    /// </summary>
    public int nQueueWeight;
};

/// <summary>
/// Cache entry that wraps one loaded texture.
/// </summary>
public class CUIResTexture
{
    public Texture texture;
};
