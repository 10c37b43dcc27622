/*
 * Holds the app's single persistent controller: Awake publishes the instance and sets up paths,
 * the resource version and asset-load limits, Start initializes other singletons, and Update
 * drives the network, timers, local data saves and the Escape key each frame. Asset-load counters
 * feed a deferred unload: a counter that reaches its limit sets a flag, and the next Update
 * consumes it, with a full garbage collection on every hundredth unload. Pausing and resuming swap
 * scheduled notifications and can force a logout after a long pause. Quitting tears down the SDK
 * and network before it kills the process.
 */
using System;
using UnityEngine;
using System.Diagnostics;
using Network;

public class CGameApp : MonoBehaviour
{
    public static int UNLOAD_UNUSED_ASSETS_NORMAL = 30;
    public static int UNLOAD_UNUSED_ASSETS_HIGH = 80;
    public static int UNLOAD_UNUSED_ASSETS_ROLE_NORMAL = 8;
    public static int UNLOAD_UNUSED_ASSETS_ROLE_HIGH = 20;
    private const int UNLOAD_UNUSED_ASSETS_LIMIT = 100;
    private const int MAX_PAUSE_TIME = 900;
    private const int UI_PANEL_GAME_EXIT = 1051;
    public static int FRAME_RATE_TYPE_NORMAL = 1;
    public static int FRAME_RATE_TYPE_FIGHT = 2;
    private static CGameApp _singleton;
    public static CGameApp singleton {get {return _singleton;}}

    public TextAsset assetVersion = null;
    private int nResVersion = 0;
    private bool bPause = false;
    private int nPauseTime = 0;
    /// <summary>
    /// Set by TryToUnloadMemory and cleared by Update, so several unload requests within one frame
    /// collapse into a single Resources.UnloadUnusedAssets call.
    /// </summary>
    private bool bUnloadMemory = false;
    private int nScreenSleepTimeoutInit = 0;
    private bool bInitEnv = false;

    private int nAssetsLoadCount = 0;
    private int nAssetsLoadLimit = 0;
    private int nAssetsLoadRoleCount = 0;
    private int nAssetsLoadRoleLimit = 0;
    private int nUnloadUnusedAssetsCount = 0;
    
    private void Awake()
    {
        _singleton = this;
        Init();
    }

    void Init()
    {
        // Every notification call here goes through the current activity of Android's UnityPlayer
        // class; this one clears anything left from an earlier background period.
        CleanNotificationMessage();
        InitAssetsLoadLimit();
        InitPath();
        LoadVersion();
    }

    public void InitEnv()
    {
        bInitEnv = true;
    }

    public bool IsInitEnv()
    {
        return bInitEnv;
    }

    public void InitAssetsLoadLimit()
    {
        // High-definition devices get the larger limits (80 general loads, 20 role loads); every
        // other definition type gets 30 and 8. The limits are static fields, not constants, so the
        // values they hold at this moment are the ones used.
        if (CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH == SystemCheck.GetSystemDefinitionType())
        {
            nAssetsLoadLimit = UNLOAD_UNUSED_ASSETS_HIGH;
            nAssetsLoadRoleLimit = UNLOAD_UNUSED_ASSETS_ROLE_HIGH;
        }
        else
        {
            nAssetsLoadLimit = UNLOAD_UNUSED_ASSETS_NORMAL;
            nAssetsLoadRoleLimit = UNLOAD_UNUSED_ASSETS_ROLE_NORMAL;
        }
    }

    void Start()
    {
        CLoadingModelLoadManager.singleton.Init();
        ModelActionJump.singleton.Init();
        NetworkMgr.singleton.Init();

        // Captured once startup has run so that OnApplicationQuit can restore the sleep timeout
        // the device had when the game began.
        nScreenSleepTimeoutInit = Screen.sleepTimeout;
    }
    
    


    void OnEnable()
    {
        bPause = false;
    }

    //A function you can declare that Unity will call when a level has completed loading.
    void OnLevelWasLoaded(int level)
    {
        CSceneManager.singleton.OnSceneLoaded();
    }

    //Sent to all GameObjects when the application pauses or resumes.
    void OnApplicationPause(bool isPause)
    {
        bPause = isPause;

        if (isPause)
        {
            // The pause moment is stored for the resume branch, and notifications are scheduled
            // from player data while the game is in the background.
            nPauseTime = Utils.ConvertDateTimeInt(System.DateTime.Now);
            NotificationMessage();
        }
        else
        {
            CleanNotificationMessage();
            
            int nNowTime = Utils.ConvertDateTimeInt(System.DateTime.Now);
            
            // nPauseTime stays 0 until the first pause, so a resume without an earlier pause never
            // reaches the timeout check.
            if (nPauseTime != 0)
            {
                // All UI is torn down and the SDK logs out only when the gap exceeds
                // MAX_PAUSE_TIME (900, as measured by Utils.ConvertDateTimeInt) and the network
                // reports a disconnect. A long pause with a live connection resumes normally.
                if ((nNowTime - nPauseTime) > MAX_PAUSE_TIME)
                {
                    if (NetworkMgr.singleton.IsDisconnect())
                    {
                        CUIManager.singleton.DestroyAllUI();
                        CSDKInterface.singleton.Logout();
                    }
                }
            }
        }
    }

    //设置推送
    void NotificationMessage()
    {
        CData.playerInfo.NotificationMessageByStrengthLimit();
        CData.playerInfo.NotificationMessageByProactivePointLimit();
        CData.playerInfo.NotificationMessageByBossBegin();
        CData.playerInfo.NotificationMessageByGuildWarActivity();
        CData.playerInfo.NotificationMessageByPushInformation();
    }

    //设置推送
    public void NotificationMessageWithDelay(string strTitle, string strContent, int nTime)
    {
        // A null or empty title or content skips the Java call entirely; nTime passes unchanged to
        // the activity's Notification method.
        if (string.IsNullOrEmpty(strTitle) || string.IsNullOrEmpty(strContent))
        {
            return;
        }
                
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Notification", strTitle, strContent, nTime);
            }
        }
    }

    void CleanNotificationMessage()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("CancelNotification");
            }
        }
    }

    public bool IsGamePause()
    {
        return bPause;
    }

    /// <summary>
    /// Each call increases its counter. An unload triggers once the count is nonzero and has
    /// reached the limit.
    /// </summary>
    public void AddAssetsLoadCount()
    {
        nAssetsLoadCount++;
        // Example with the high limit of 80: the 80th call resets the count to 0 and requests an
        // unload. The reset happens even when TryToUnloadMemory declines outside the world scene,
        // so that request is dropped, not retried.
        if (nAssetsLoadCount != 0 && nAssetsLoadCount >= nAssetsLoadLimit)
        {
            nAssetsLoadCount = 0;
            TryToUnloadMemory();
        }
    }

    public void AddAssetsLoadRoleCount()
    {
        nAssetsLoadRoleCount++;
        // Same scheme as AddAssetsLoadCount with its own counter and the role limit; at the normal
        // limit of 8, every 8th role load requests an unload.
        if (nAssetsLoadRoleCount != 0 && nAssetsLoadRoleCount >= nAssetsLoadRoleLimit)
        {
            nAssetsLoadRoleCount = 0;
            TryToUnloadMemory();
        }
    }

    void Update()
    {
        if (bUnloadMemory)
        {
            Resources.UnloadUnusedAssets();
            bUnloadMemory = false;
            nUnloadUnusedAssetsCount++;
            // Example: on the 100th deferred unload, 100 % 100 == 0, so the counter restarts and a
            // full System.GC.Collect follows the unload.
            if (nUnloadUnusedAssetsCount % UNLOAD_UNUSED_ASSETS_LIMIT == 0)
            {
                nUnloadUnusedAssetsCount = 0;
                System.GC.Collect();
            }
        }

        CLocalDataManager.singleton.OnCheckWriteToDisk();
        NetworkMgr.singleton.ProcessClient();
        CData.OnTimer();

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // An SDK-provided exit dialog takes priority. Only without one does Escape toggle the
            // game's exit panel (UI ID 1051), hiding it if it is visible and loading it otherwise.
            if (CSDKInterface.singleton.IsExistSDKExitDailog())
            {
                CSDKInterface.singleton.ShowSDKExitDailog();
            }
            else
            {
                if (CUIManager.singleton.IsUIPanelVisiableByID(UI_PANEL_GAME_EXIT))
                {
                    CUIManager.singleton.HideUIByID(UI_PANEL_GAME_EXIT);
                }
                else
                {
                    CUIManager.singleton.LoadUIPanelToScene(UI_PANEL_GAME_EXIT);                  
                }                 
            }
        }
    }

    public void TryToUnloadMemory()
    {
        if (CSceneManager.singleton.IsInWorldScene())
        {
            bUnloadMemory = true;
        }
    }

    public void OptimizeMemory(bool bClearGameData)
    {
        // Unlike the counter path, this unloads and collects at once and in any scene. Passing
        // true first clears stage lighting effects and all models; the parameterless overload
        // always does so.
        if (bClearGameData)
        {
            CStageLightingEffectManager.singleton.Clear();
            CModelManager.singleton.ClearAll();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void OptimizeMemory()
    {
        OptimizeMemory(true);
    }

    public void Quit()
    {
        Application.Quit();
    }

    void OnApplicationQuit()
    {
        //恢复屏幕睡眠时间
        Screen.sleepTimeout = GetScreenSleepTimeoutInit();
        //SDK退出
        CSDKInterface.singleton.UnInitSDK();
        NetworkMgr.singleton.Close();
        NetworkMgr.ReleaseInstance();
        // Notifications are cleared and then scheduled again from player data, so the reminders
        // remain set after the game exits.
        CleanNotificationMessage();
        NotificationMessage();
        CLocalDataManager.singleton.SaveSetting();
        // Kill ends the process at once, so every cleanup and save step must come before it.
        Process.GetCurrentProcess().Kill();
    }

    public int GetScreenSleepTimeoutInit()
    {
        return nScreenSleepTimeoutInit;
    }

    public int GetGameFrameRate(int rateType)
    {
        // Any rate type other than FIGHT, including unknown values, yields the normal frame rate.
        if (rateType == FRAME_RATE_TYPE_NORMAL)
        {
            return CStageDefine.FRAME_RATE_NORMAL;
        }
        else if (rateType == FRAME_RATE_TYPE_FIGHT)
        {
            return CStageDefine.FRAME_RATE_FIGHT;
        }
        else
        {
            return CStageDefine.FRAME_RATE_NORMAL;
        }           
    }

    void LoadVersion()
    {
        // Without an assigned assetVersion, nResVersion stays 0.
        if (null != assetVersion)
        {
            string strVersion = assetVersion.text;
            strVersion = strVersion.Replace("\r", string.Empty);
            string[] arrVersion = strVersion.Split('\n');
            foreach (string info in arrVersion)
            {
                // Example: the line ResVesion=12 splits into [ResVesion, 12] and sets nResVersion
                // to 12. Lines without '=' are skipped, text after a second '=' is ignored, and a
                // later matching line overwrites an earlier one. A non-numeric value makes
                // Convert.ToInt32 throw.
                string[] arrInfo = info.Split('=');
                if (arrInfo.Length > 1)
                {
                    if (arrInfo[0].Equals("ResVesion"))
                    {
                        nResVersion = System.Convert.ToInt32(arrInfo[1]);
                    }
                }
            }
        }
    }

    public int GetResVersion()
    {
        return nResVersion;
    }


    /********************************路径相关start*********************************/
    private string mstrDataPath = string.Empty;
    private string mstrWWWDataPath = string.Empty;
    private string mstrPersistentDataPath = string.Empty;
    private string mstrWWWPersistentDataPath = string.Empty;
    private string mstrPersistentDataVersionPath = string.Empty;
    private string mstrWWWPersistentDataVersionPath = string.Empty;

    void InitPath()
    {
        mstrDataPath = Application.dataPath;                                       
        // A jar:file URL into the assets/ folder of the archive at dataPath. Each WWW-prefixed
        // path is the URL form of its plain counterpart.
        mstrWWWDataPath = "jar:file://" + mstrDataPath + "!/assets/";

        //游戏私有目录，不依赖于系统版本
        mstrPersistentDataPath = Application.persistentDataPath + "/";
        // Both persistent forms end in '/', so the Version/ subfolder is appended directly.
        mstrWWWPersistentDataPath = "file://" + Application.persistentDataPath + "/";
              
        mstrPersistentDataVersionPath = mstrPersistentDataPath + "Version/";
        mstrWWWPersistentDataVersionPath = mstrWWWPersistentDataPath + "Version/";              
    }

    public string strDataPath
    {
        get
        {
            return mstrDataPath;
        }
    }

    public string strWWWDataPath
    {
        get
        {
            return mstrWWWDataPath;
        }
    }

    public string strPersistentDataPath
    {
        get
        {
            return mstrPersistentDataPath;
        }
    }

    public string strWWWPersistentDataPath
    {
        get
        {
            return mstrWWWPersistentDataPath;
        }
    }

    public string strPersistentDataVersionPath
    {
        get
        {
            return mstrPersistentDataVersionPath;
        }
    }

    public string strWWWPersistentDataVersionPath
    {
        get
        {
            return mstrWWWPersistentDataVersionPath;
        }
    }

    /********************************路径相关end*********************************/
}

public class CLoadEvent
{
    public string strDesc = string.Empty;
    public bool bAsync = false;
    public string strAsyncEvent = string.Empty;
    public bool bRun = false;
    public bool bDone = false;
    public int nWeight = 0;


    public CLoadEventHandler hander = null;
    public CLoadEventHandlerParamInt handerParamInt = null;
    public int nParamInt = 0;

    /// <summary>
    /// Reassigns the defaults the field initializers already give; strDesc and nWeight keep their
    /// initializer values.
    /// </summary>
    public CLoadEvent()
    {
        bAsync = false;
        bRun = false;
        bDone = false;
        hander = null;
        handerParamInt = null;
        nParamInt = 0;
        strAsyncEvent = string.Empty;
    }
}
