/*
 * Drives the game's login screen from startup to entering a server: unpack local files, play the
 * opening movie once, initialise the SDK, log the user in, load the server list, check for
 * updates, then log in to the chosen server. Most steps start an asynchronous job and resume in a
 * handler registered on EventDispatcher.GameWorld in Awake, so control moves back and forth
 * between the step methods and the event handlers. The flags bDecompressFileDone,
 * bNewVersionChecked and bNewVersionCheckDone, plus nServerID, record how far the chain has got.
 * OnBtnLoginGameClick re-runs the first stage that is not yet done. ShowLoading and HideLoading
 * wrap each wait, and Update clears the overlay when its timer runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security;

public class UserLoginPanel : MonoBehaviour
{
    /// <summary>
    /// Passed to CTimer.Startup by ShowLoading; once it runs out, Update hides the overlay even if
    /// no handler has called HideLoading.
    /// </summary>
    const float TIME_LOADING = 5;
    /// <summary>
    /// Started by ShowLoading and cleared by HideLoading; Update polls it every frame.
    /// </summary>
    CTimer timerLoading = new CTimer();

    //BottomWidget
    UILabel lblServerName = null;
    UISprite sprServerState = null;

    //TopRightWidget
    ExButton btnChangeUser = null;
    ExButton btnSG = null;
    ExButton btnNotice = null;
    ExButton btnLincense = null;
    /// <summary>
    /// Scene positions of the four top-right buttons, taken in Awake in the order License, Notice,
    /// SG, ChangeUser before any button is hidden, and used as fixed slots by UpdateTopRightBtnPos.
    /// </summary>
    List<Vector3> m_lstTopRightBtnPos = new List<Vector3>();

    //TopLeftWidget
    UILabel lblVersion = null;

    GameObject uiSubLoading = null;
    GameObject uiSubMain = null;
    UserLoginPanelSubSelectServerPanel uiSubSelectServer = null;
    UserLoginPanelSubAccount uiSubAccount = null;
    UserLoginPanelSubBigVersionUpdate uiSubBigVersionUpdate = null;
    UserLoginPanelSubResVersionUpdate uiSubResVersionUpdate = null;
    UserLoginPanelSubTip uiSubTip = null;
    UserLoginPanelSubDecompressFile uiSubDescompressFile = null;
    UserLoginPanelSubNotice uiSubNotice = null;
    UserLoginPanelSubBG uiSubBG = null;

    CSDKLogin sdkLogin = null;
    UILabel lblPublication = null;

    /// <summary>
    /// The server the login button will use; set by SelectServer, OnLoadServerListSuccess and
    /// OnSelectServerEvent, and also passed to LoginServer after SDK verification.
    /// </summary>
    private int nServerID = 0;
    /// <summary>
    /// Set when no unpacking is needed or the unpack succeeds; while false, the login button
    /// restarts DecompressFile.
    /// </summary>
    private bool bDecompressFileDone = false;
    /// <summary>
    /// Makes the first successful server-list load start CheckNewVersion automatically, and only
    /// once; the two version-error handlers clear it so the next list load checks again.
    /// </summary>
    private bool bNewVersionChecked = false;
    /// <summary>
    /// True only after a check reports no update or an update has been applied; while false, the
    /// login button restarts CheckNewVersion instead of logging in.
    /// </summary>
    private bool bNewVersionCheckDone = false;

    // Unity Call
    void Awake()
    {
        // Looks up every widget and sub-panel by its path under this transform, then hides the
        // overlay panels. It also registers each login-chain handler here, before Start runs, so
        // events raised during the chain are caught. The main panel and the background are not in
        // the hide list, so they keep their scene state.
        GameObject goTemp = null;

        //BottomWidget
        Utils.AttachGameObjectByPath(ref goTemp, transform, "MainPanel/BottomWidget");
        Utils.AttachComponentByPath<UILabel>(ref lblServerName, goTemp, "BtnChangeServer/ServerName");
        Utils.AttachComponentByPath<UISprite>(ref sprServerState, goTemp, "BtnChangeServer/State");

        Utils.UIOnClick(goTemp, "BtnChangeServer", OnBtnShowServerSelectClick);
        Utils.UIOnClick(goTemp, "BtnLogin", OnBtnLoginGameClick);

        //TopRightWidget
        goTemp = null;
        Utils.AttachGameObjectByPath(ref goTemp, transform, "MainPanel/TopRightWidget");
        Utils.AttachComponentByPath<ExButton>(ref btnLincense, goTemp, "BtnLincense");
        Utils.AttachComponentByPath<ExButton>(ref btnNotice, goTemp, "BtnNotice");
        Utils.AttachComponentByPath<ExButton>(ref btnSG, goTemp, "BtnSG");
        Utils.AttachComponentByPath<ExButton>(ref btnChangeUser, goTemp, "BtnChangeUser");
        // The positions must be captured before UpdateTopRightBtnPos or any SetActive call moves
        // the buttons, because these become the fixed slots later buttons are packed into.
        m_lstTopRightBtnPos.Add(btnLincense.transform.localPosition);
        m_lstTopRightBtnPos.Add(btnNotice.transform.localPosition);
        m_lstTopRightBtnPos.Add(btnSG.transform.localPosition);
        m_lstTopRightBtnPos.Add(btnChangeUser.transform.localPosition);

        Utils.UIOnClick(btnLincense.gameObject, OnBtnLincenseClick);
        Utils.UIOnClick(btnNotice.gameObject, OnBtnNoticeClick);
        Utils.UIOnClick(btnSG.gameObject, OnBtnSGClick);
        Utils.UIOnClick(btnChangeUser.gameObject, OnChangeUserClick);

        UpdateTopRightBtnPos();

        //TopLeftWidget
        goTemp = null;
        Utils.AttachGameObjectByPath(ref goTemp, transform, "MainPanel/TopLeftWidget");
        Utils.AttachComponentByPath<UILabel>(ref lblVersion, goTemp, "Version");

        Utils.AttachGameObjectByPath(ref uiSubMain, transform, "MainPanel");
        Utils.AttachGameObjectByPath(ref uiSubLoading, transform, "LoadingPanel");
        Utils.AttachComponentByPath<UserLoginPanelSubAccount>(ref uiSubAccount, transform, "AccountPanel");
        Utils.AttachComponentByPath<UserLoginPanelSubSelectServerPanel>(ref uiSubSelectServer, transform, "SelectServerPanel");
        Utils.AttachComponentByPath<UserLoginPanelSubBigVersionUpdate>(ref uiSubBigVersionUpdate, transform, "BigVersionUpdatePanel");
        Utils.AttachComponentByPath<UserLoginPanelSubResVersionUpdate>(ref uiSubResVersionUpdate, transform, "ResVersionUpdatePanel");
        Utils.AttachComponentByPath<UserLoginPanelSubTip>(ref uiSubTip, transform, "TipPanel");
        Utils.AttachComponentByPath<UserLoginPanelSubDecompressFile>(ref uiSubDescompressFile, transform, "DecompressFilePanel");
        Utils.AttachComponentByPath<UserLoginPanelSubNotice>(ref uiSubNotice, transform, "NoticePanel");
        Utils.AttachComponentByPath<UserLoginPanelSubBG>(ref uiSubBG, transform, "BGPanel");
        Utils.AttachComponentByPath<UILabel>(ref lblPublication, transform, "BGPanel/Publication");
        Utils.AttachComponentByPath<CSDKLogin>(ref sdkLogin, transform, "SDKPanel");

        // Every overlay starts hidden; the Init and the login steps later show only the ones the
        // current platform and stage need.
        Utils.SetActiveSafety(uiSubLoading, false);
        Utils.SetActiveSafety(uiSubAccount, false);
        Utils.SetActiveSafety(uiSubSelectServer, false);
        Utils.SetActiveSafety(uiSubBigVersionUpdate, false);
        Utils.SetActiveSafety(uiSubResVersionUpdate, false);
        Utils.SetActiveSafety(uiSubTip, false);
        Utils.SetActiveSafety(uiSubNotice, false);
        Utils.SetActiveSafety(uiSubDescompressFile, false);
        Utils.SetActiveSafety(sdkLogin, false);

        // Each name registered here has a matching UnRegist in OnDestroy; a new event must be
        // added to both lists.
        EventDispatcher.GameWorld.Regist("LoginPanelShowLoading", OnShowLoading);
        EventDispatcher.GameWorld.Regist("LoginPanelHideLoading", OnHideLoading);
        EventDispatcher.GameWorld.Regist("SDKLoginSuccess", OnSDKLoginSuccess);
        EventDispatcher.GameWorld.Regist("SDKLoginFail", OnSDKLoginFail);
        EventDispatcher.GameWorld.Regist("SDKLoginCancel", OnSDKLoginCancel);
        EventDispatcher.GameWorld.Regist("SDKLoginLogining", OnSDKLoginLogining);
        EventDispatcher.GameWorld.Regist("SDKLoginAutoFail", OnSDKLoginAutoFail);
        EventDispatcher.GameWorld.Regist("SDKLoginVerifySuccess", OnSDKLoginVerifySuccess);
        EventDispatcher.GameWorld.Regist("SDKLoginVerifyFail", OnSDKLoginVerifyFail);
        EventDispatcher.GameWorld.Regist("SDKLoginVerifyAppVersionError", OnSDKLoginVerifyAppVersionError);
        EventDispatcher.GameWorld.Regist("SDKLoginVerifyResVersionError", OnSDKLoginVerifyResVersionError);
        EventDispatcher.GameWorld.Regist("strLoginPanelDecompressFileSuccess", OnDecompressFileSuccess);
        EventDispatcher.GameWorld.Regist("strNewVersionDecompressFileFail", OnDecompressFileFail);
        EventDispatcher.GameWorld.Regist("strServerSelect", OnSelectServerEvent);
        EventDispatcher.GameWorld.Regist("loginSuccess", OnLoginServerSuccess);
        EventDispatcher.GameWorld.Regist("loginFailByRoleNotExist", OnLoginServerFailRoleNotExist);
        EventDispatcher.GameWorld.Regist("loginFailByProhibit", OnLoginServerFailProhibit);
        EventDispatcher.GameWorld.Regist("loginFailByCommon", OnLoginServerFailCommon);
        EventDispatcher.GameWorld.Regist("loginFailByWallow", OnLoginServerFailWallow);
        EventDispatcher.GameWorld.Regist("loginFailByOnlineFull", OnLoginServerFailOnlineFull);
        EventDispatcher.GameWorld.Regist("loginFailByRegisterFull", OnLoginServerFailRegisterFull);
        EventDispatcher.GameWorld.Regist("loginFailByLowVersion", OnLoginServerFailLowVersion);
        EventDispatcher.GameWorld.Regist("loginInitSDKComplete", OnInitSDKComplete);
        EventDispatcher.GameWorld.Regist("loadMovieSGComplete", OnPlayMovieSGComplete);
        EventDispatcher.GameWorld.Regist("strNewVersionCheckFail", OnNewVersionCheckFail);
        EventDispatcher.GameWorld.Regist("strNewVersionBigVersionUpdate", OnNewVersionBigVersionUpdate);
        EventDispatcher.GameWorld.Regist("strNewVersionCheckUpdate", OnNewVersionCheckUpdate);
        EventDispatcher.GameWorld.Regist("strNewVersionCheckNone", OnNewVersionCheckNone);
        EventDispatcher.GameWorld.Regist("strNewVersionLoginPanelNewVersionSuccess", OnNewVersionUpdateNewVersionSuccess);
        EventDispatcher.GameWorld.Regist("loginResVersionPanelUpdate", OnResVersionPanelUpdate);
        EventDispatcher.GameWorld.Regist("str_login_panel_show_selvaria_eula", OnShowSelvariaEULA);
    }

    void OnDestroy()
    {
        // Mirrors the registration list in Awake one for one, so no handler of this panel stays
        // registered with GameWorld after the panel is destroyed.
        EventDispatcher.GameWorld.UnRegist("LoginPanelShowLoading", OnShowLoading);
        EventDispatcher.GameWorld.UnRegist("LoginPanelHideLoading", OnHideLoading);
        EventDispatcher.GameWorld.UnRegist("SDKLoginSuccess", OnSDKLoginSuccess);
        EventDispatcher.GameWorld.UnRegist("SDKLoginFail", OnSDKLoginFail);
        EventDispatcher.GameWorld.UnRegist("SDKLoginCancel", OnSDKLoginCancel);
        EventDispatcher.GameWorld.UnRegist("SDKLoginLogining", OnSDKLoginLogining);
        EventDispatcher.GameWorld.UnRegist("SDKLoginAutoFail", OnSDKLoginAutoFail);
        EventDispatcher.GameWorld.UnRegist("SDKLoginVerifySuccess", OnSDKLoginVerifySuccess);
        EventDispatcher.GameWorld.UnRegist("SDKLoginVerifyFail", OnSDKLoginVerifyFail);
        EventDispatcher.GameWorld.UnRegist("SDKLoginVerifyAppVersionError", OnSDKLoginVerifyAppVersionError);
        EventDispatcher.GameWorld.UnRegist("SDKLoginVerifyResVersionError", OnSDKLoginVerifyResVersionError);
        EventDispatcher.GameWorld.UnRegist("strLoginPanelDecompressFileSuccess", OnDecompressFileSuccess);
        EventDispatcher.GameWorld.UnRegist("strNewVersionDecompressFileFail", OnDecompressFileFail);
        EventDispatcher.GameWorld.UnRegist("strServerSelect", OnSelectServerEvent);
        EventDispatcher.GameWorld.UnRegist("loginSuccess", OnLoginServerSuccess);
        EventDispatcher.GameWorld.UnRegist("loginFailByRoleNotExist", OnLoginServerFailRoleNotExist);
        EventDispatcher.GameWorld.UnRegist("loginFailByProhibit", OnLoginServerFailProhibit);
        EventDispatcher.GameWorld.UnRegist("loginFailByCommon", OnLoginServerFailCommon);
        EventDispatcher.GameWorld.UnRegist("loginFailByWallow", OnLoginServerFailWallow);
        EventDispatcher.GameWorld.UnRegist("loginFailByOnlineFull", OnLoginServerFailOnlineFull);
        EventDispatcher.GameWorld.UnRegist("loginFailByRegisterFull", OnLoginServerFailRegisterFull);
        EventDispatcher.GameWorld.UnRegist("loginFailByLowVersion", OnLoginServerFailLowVersion);
        EventDispatcher.GameWorld.UnRegist("loginInitSDKComplete", OnInitSDKComplete);
        EventDispatcher.GameWorld.UnRegist("loadMovieSGComplete", OnPlayMovieSGComplete);
        EventDispatcher.GameWorld.UnRegist("strNewVersionCheckFail", OnNewVersionCheckFail);
        EventDispatcher.GameWorld.UnRegist("strNewVersionBigVersionUpdate", OnNewVersionBigVersionUpdate);
        EventDispatcher.GameWorld.UnRegist("strNewVersionCheckUpdate", OnNewVersionCheckUpdate);
        EventDispatcher.GameWorld.UnRegist("strNewVersionCheckNone", OnNewVersionCheckNone);
        EventDispatcher.GameWorld.UnRegist("strNewVersionLoginPanelNewVersionSuccess", OnNewVersionUpdateNewVersionSuccess);
        EventDispatcher.GameWorld.UnRegist("loginResVersionPanelUpdate", OnResVersionPanelUpdate);
        EventDispatcher.GameWorld.UnRegist("str_login_panel_show_selvaria_eula", OnShowSelvariaEULA);
    }

	// Use this for initialization
	void Start () 
    {
        // Init must run first: it resets the progress flags and sets platform visibility that the
        // login chain relies on.
        Init();

        StartLogin();
	}

    void Update()
    {
        // Acts as a timeout for the loading overlay, so a lost or never-sent completion event
        // cannot leave the overlay up.
        if (timerLoading.TimeOver())
        {
            HideLoading();
        }
    }

    // Message Call
    object OnShowLoading(params object[] objs)
    {
        // Event wrappers let other code toggle the overlay and its timeout through the dispatcher;
        // the return value is always null.
        ShowLoading();
        return null;
    }
    object OnHideLoading(params object[] objs)
    {
        HideLoading();
        return null;
    }

    // Loading
    void ShowLoading()
    {
        // Every ShowLoading restarts the timeout, so a later call extends how long the overlay may
        // stay up.
        uiSubLoading.SetActive(true);
        timerLoading.Startup(TIME_LOADING);
    }
    void HideLoading()
    {
        uiSubLoading.SetActive(false);
        timerLoading.Clear();
    }

    // Init
    void Init()
    {
        //更新版本参考数据
        Singleton<CVersionManager>.singleton.CheckResVersionVersion();
        //初始化统计平台
        CSDKInterface.singleton.InitStatSDK();

        //标题版本显示
        bDecompressFileDone = false;
        // Resets the progress state of the chain. bNewVersionChecked is not reset here, so the
        // once-only automatic version check still holds if Init runs again.
        bNewVersionCheckDone = false;
        nServerID = 0;
        // The title shows the app version and the resource version joined with a dot. For example,
        // an app version of "1.0" and a resource version of 12 give "v1.0.12".
        lblVersion.text = string.Format("v{0}.{1:d}", Singleton<CVersionManager>.singleton.GetAppVersion(), Singleton<CVersionManager>.singleton.GetResVersion());

        //背景
        uiSubBG.UpdateUI();

        //服务器
        SelectServer(Singleton<CLocalDataManager>.singleton.GetServerID());

        // Picks which login widgets the platform uses. The TW SDK platform uses the sdkLogin
        // panel, the base platform uses the account panel, and others use neither and hide the
        // change-user button. Each branch repacks the top-right buttons because btnChangeUser's
        // visibility may have changed.
        if (CSDKInterface.singleton.IsTWSDKPlatform())
        {
            Utils.SetActiveSafety(uiSubAccount, false);
            Utils.SetActiveSafety(btnChangeUser, true);
            Utils.SetActiveSafety(sdkLogin, true);
            UpdateTopRightBtnPos();
        }
        else if (CSDKInterface.singleton.IsBasePlatform())
        {
            Utils.SetActiveSafety(uiSubAccount, true);
            Utils.SetActiveSafety(btnChangeUser, true);
            Utils.SetActiveSafety(sdkLogin, false);
            UpdateTopRightBtnPos();
        }
        else
        {
            Utils.SetActiveSafety(uiSubAccount, false);
            Utils.SetActiveSafety(btnChangeUser, false);
            Utils.SetActiveSafety(sdkLogin, false);
            UpdateTopRightBtnPos();
        }
    }

    // Login
    void StartLogin()
    {
        // First link of the chain: DecompressFile → PlayMovieSG → OnPlayMovieSGComplete →
        // StartLoginBegin → InitSDK → OnInitSDKComplete → SDKLogin.
        DecompressFile();
    }
    void DecompressFile()
    {
        // Reports the stage to the SDK, then either skips straight to the movie or shows the
        // unpack panel and waits for strLoginPanelDecompressFileSuccess or
        // strNewVersionDecompressFileFail.
        CSDKInterface.singleton.SyncLoginEvent(CSDKInterface.LOGIN_EVENT.LOGIN_EVENT_DECOMPRESSFILE);
        if (!Singleton<CVersionManager>.singleton.IsNeedDecompressFile())
        {
            bDecompressFileDone = true;
            PlayMovieSG();
            return;
        }
        uiSubDescompressFile.gameObject.SetActive(true);
        uiSubDescompressFile.UpdateUI();
    }
    /// <summary>
    /// Raised when the unpack panel finishes; it marks the stage done and continues the chain at
    /// the movie.
    /// </summary>
    object OnDecompressFileSuccess(params object[] objs)
    {
        bDecompressFileDone = true;
        uiSubDescompressFile.gameObject.SetActive(false);
        PlayMovieSG();
        return null;
    }
    object OnDecompressFileFail(params object[] objs)
    {
        // bDecompressFileDone stays false, so the next login click starts DecompressFile again.
        uiSubDescompressFile.gameObject.SetActive(false);
        CUIPanelContral.ShowTipByKey("strLoginDecompressFileFail");
        return null;
    }
    void PlayMovieSG()
    {
        // Each of the three exits ends in OnPlayMovieSGComplete, which hides the overlay shown
        // here: there is no movie path (the SG button is hidden too), the movie was already shown,
        // or the movie finishes and raises loadMovieSGComplete.
        CSDKInterface.singleton.SyncLoginEvent(CSDKInterface.LOGIN_EVENT.LOGIN_EVENT_MOVIESG);
        ShowLoading();

        string strPath = CConfig.CString.GetStr("moviesg");
        if (string.IsNullOrEmpty(strPath))
        {
            Utils.SetActiveSafety(btnSG, false);
            UpdateTopRightBtnPos();

            OnPlayMovieSGComplete(null);
            return;
        }

        if (Singleton<CLocalDataManager>.singleton.IsMovieSG())
        {
            OnPlayMovieSGComplete(null);
            return;
        }

        // The flag is saved before playback, so the movie plays at most once while the local data
        // keeps this flag.
        Singleton<CLocalDataManager>.singleton.SaveMovieSG(true);
        CMovieManager.singleton.PlayMovie(strPath, "loadMovieSGComplete");
    }
    object OnPlayMovieSGComplete(params object[] objs)
    {
        // Reached either directly from PlayMovieSG or from the loadMovieSGComplete event, and
        // continues to environment and SDK setup.
        HideLoading();
        CSoundManager.singleton.PlayMusic("main_theme_2");
        StartLoginBegin();
        return null;
    }
    void StartLoginBegin()
    {
        CGameApp.singleton.InitEnv();
        InitSDK();
    }
    void InitSDK()
    {
        // If the SDK is not ready, this starts initialisation and returns; loginInitSDKComplete
        // later calls OnInitSDKComplete. If it is already ready, the handler is called at once.
        ShowLoading();
        if (!CSDKInterface.singleton.IsInitSDK())
        {
            CSDKInterface.singleton.InitSDK();
            return;
        }
        OnInitSDKComplete(null);
    }
    object OnInitSDKComplete(params object[] objs)
    {
        HideLoading();
        // When auto-login is allowed, the full SDKLogin runs. When it is forbidden, the user is
        // taken as logged in only if the SDK already holds a session; otherwise nothing happens
        // until the login button is pressed. The forbid flag is cleared in both branches, so it
        // affects a single pass.
        if (!CSDKInterface.singleton.IsForbidAutoLoginSDK())
        {
            SDKLogin();
            CSDKInterface.singleton.ClearForbidAutoLoginSDK();
        }
		else
		{
            if(CSDKInterface.singleton.CheckUserLogin())
            {
                OnSDKLoginSuccess(null);
            }

            CSDKInterface.singleton.ClearForbidAutoLoginSDK();
        }
        return null;
    }

    // Success Login
    void SDKLogin()
    {
        // Starts the platform's login UI. The TW SDK branch leaves the overlay up for sdkLogin's
        // result events or the timeout to clear. The base branch shows the account panel and hides
        // the overlay at once. Other platforms hand off to CSDKInterface.Login and wait for the
        // SDKLogin* events.
        CSDKInterface.singleton.SyncLoginEvent(CSDKInterface.LOGIN_EVENT.LOGIN_EVENT_SDKLOGIN);
        ShowLoading();

        if (CSDKInterface.singleton.IsTWSDKPlatform())
        {
            Utils.SetActiveSafety(sdkLogin, true);
            Utils.SetActiveSafety(btnChangeUser, true);
            Utils.SetActiveSafety(uiSubAccount, false);

            sdkLogin.InitLogin();
        }
        else if (CSDKInterface.singleton.IsBasePlatform())
        {
            Utils.SetActiveSafety(uiSubAccount, true);
            Utils.SetActiveSafety(btnChangeUser, true);
            Utils.SetActiveSafety(sdkLogin, false);
            UpdateTopRightBtnPos();
            uiSubAccount.UpdateUI();
            HideLoading();
        }
        else
        {
            Utils.SetActiveSafety(uiSubAccount, false);
            Utils.SetActiveSafety(btnChangeUser, false);
            Utils.SetActiveSafety(sdkLogin, false);
            UpdateTopRightBtnPos();
            CSDKInterface.singleton.Login();
        }
    }
    /// <summary>
    /// Results that arrive before the SDK is initialised only clear the overlay. Otherwise the
    /// handler closes the tip and the base platform's account panel, then loads the server list.
    /// </summary>
    object OnSDKLoginSuccess(object[] objs)
    {
        HideLoading();

        if (!CSDKInterface.singleton.IsInitSDK())
            return null;

        CUIPanelContral.HideTip();

        if (CSDKInterface.singleton.IsBasePlatform())
        {
            Utils.SetActiveSafety(uiSubAccount, false);
        }

        LoadServerList();
        return null;
    }
    object OnSDKLoginFail(object[] objs)
    {
        HideLoading();

        if (!CSDKInterface.singleton.IsInitSDK())
            return null;

        // The first event parameter may carry an SDK error text. If it is empty or missing, a
        // localised generic failure tip is shown.
        string strError = EventDispatcher.GetParamValue<string>(0, objs);
        if (!string.IsNullOrEmpty(strError))
        {
            CUIPanelContral.ShowTip(strError);
        }
        else
        {
            CUIPanelContral.ShowTipByKey("strPlatformAndroidLoginFail");
        }
        return null;
    }
    object OnSDKLoginCancel(object[] objs)
    {
        HideLoading();
        CUIPanelContral.ShowTipByKey("strPlatformAndroidLoginCancel");
        return null;
    }
    object OnSDKLoginLogining(object[] objs)
    {
        HideLoading();
        CUIPanelContral.ShowTipByKey("strPlatformAndroidLoginLogining");
        return null;
    }
    /// <summary>
    /// Hides the overlay and shows no tip; the user can still log in manually.
    /// </summary>
    object OnSDKLoginAutoFail(object[] objs)
    {
        HideLoading();
        return null;
    }

    // Server
    void LoadServerList()
    {
        // Shows the main panel and loads the list with bSelectServer true, so a server is picked
        // automatically when the load ends.
        CSDKInterface.singleton.SyncLoginEvent(CSDKInterface.LOGIN_EVENT.LOGIN_EVENT_LOADSERVERLIST);
        ShowLoading();
        Utils.SetActiveSafety(uiSubMain, true);
        StartCoroutine(OnLoadServerList(true));
    }
    /// <summary>
    /// Used by the login button when the list is empty or the chosen server is missing; unlike
    /// LoadServerList, it does not report a stage or touch the main panel.
    /// </summary>
    void ReLoadServerList()
    {
        ShowLoading();
        StartCoroutine(OnLoadServerList(true));
    }
    IEnumerator OnLoadServerList(bool bSelectServer)
    {
        // The coroutine clears the SDK's server list, downloads the list XML and retries once on a
        // network error. It decodes the bytes as UTF-8 and parses them, then reads an optional
        // config file for the resource update path. It pushes the parsed servers, whitelist, time
        // and version limits into CSDKInterface and CVersionManager. Any failure before the config
        // fetch ends in OnLoadServerListFail. Because the list is cleared first, a failed load
        // leaves CSDKInterface with no servers.
        CSDKInterface.singleton.ClearServerList();

        string strPath = Singleton<CVersionManager>.singleton.GetServerListURL();
        // With no list URL, the overlay is hidden and no tip is shown.
        if (string.IsNullOrEmpty(strPath))
        {
            HideLoading();
            yield break;
        }

        string strServerList = string.Empty;
        WWW www = new WWW(strPath);
        yield return www;
        if (www.error != null)
        {
            // A single retry with a fresh request; a second error is reported as a list failure.
            WWW wwwAgain = new WWW(strPath);
            yield return wwwAgain;
            if (wwwAgain.error != null)
            {
                // error second 
                OnLoadServerListFail();
                yield break;
            }        
            try
            {
                strServerList = System.Text.Encoding.UTF8.GetString(wwwAgain.bytes);
                strServerList = strServerList.Trim();
            }
            catch (System.Exception)
            {
                OnLoadServerListFail();
                yield break;
            }
        }
        else
        {
            try
            {
                strServerList = System.Text.Encoding.UTF8.GetString(www.bytes);
                strServerList = strServerList.Trim();
            }
            catch (System.Exception)
            {
                OnLoadServerListFail();
                yield break;
            }
        }

        //decode service list
        Mono.Xml.SecurityParser securityParser = new Mono.Xml.SecurityParser();
        // The text is parsed as XML; malformed text or a missing root or Setting element counts as
        // a list failure.
        try
        {
            securityParser.LoadXml(strServerList);
        }
        catch (System.Exception)
        {
            OnLoadServerListFail();
            yield break;
        }

        SecurityElement securityElementRoot = securityParser.ToXml();
        if (securityElementRoot == null)
        {
            OnLoadServerListFail();
            yield break;
        }

        SecurityElement securityElementSetting = securityElementRoot.SearchForChildByTag("Setting");
        if (securityElementSetting == null)
        {
            OnLoadServerListFail();
            yield break;
        }
        string strResUpdatePath = string.Empty;
        // Failing to fetch the config is not fatal. strResUpdatePath then stays empty and is
        // passed to SetVersionLimit like that.
        string configPath = Singleton<CVersionManager>.singleton.GetServerConfigURL();
        WWW cofigWWW = new WWW(configPath);
        yield return cofigWWW;
        if (cofigWWW.error == null)
        {
            string configText = System.Text.Encoding.UTF8.GetString(cofigWWW.bytes);
            ParseServerConfig(configText, ref strResUpdatePath);
        }
        // check version
        string strLimitPakVersion = string.Empty;
        string strLimitResVersion = string.Empty;
        string strReviewPakVersion = string.Empty;
        string strMaxPakVersion = string.Empty;
        string strWhiteDevice = string.Empty;
        string strServerTime = string.Empty;
        string strIOSUpdateURL = string.Empty;
        ParseServerList(securityElementSetting, ref strLimitPakVersion, ref strLimitResVersion, ref strReviewPakVersion, ref strMaxPakVersion, ref strWhiteDevice, ref strServerTime, ref strIOSUpdateURL);

        // The order matters: LoadServerListDone and the version limits must be set before
        // OnLoadServerListSuccess, which reads the servers and starts the version check.
        CSDKInterface.singleton.LoadServerListDone();
        CSDKInterface.singleton.SetWhiteDevice(strWhiteDevice);
        CSDKInterface.singleton.SetServerListTime(strServerTime);
        Singleton<CVersionManager>.singleton.SetVersionLimit(strLimitPakVersion, strLimitResVersion, strReviewPakVersion, strMaxPakVersion, strResUpdatePath, strIOSUpdateURL);
        OnLoadServerListSuccess(bSelectServer);
    }
    void ParseServerList(SecurityElement securityElementSetting, ref string strLimitPakVersion, ref string strLimitResVersion, ref string strReviewPakVersion, ref string strMaxPakVersion, ref string strWhiteDevice, ref string strServerTime, ref string strIOSUpdateURL)
    {
        // Reads the direct children of Setting. A Servers element gives one ServerList per Server
        // child, added to CSDKInterface. Tags named Version1 to Version4, WhiteList, ServerTime
        // and channel fill the matching out values when their text is not empty. Tags are compared
        // with case-sensitive Equals, and a repeated tag overwrites the value read before it.
        foreach (SecurityElement securityChild in securityElementSetting.Children)
        {
            if (string.IsNullOrEmpty(securityChild.Tag))
                continue;

            if (securityChild.Tag.Equals("Servers"))
            {
                foreach (SecurityElement securityChildSub in securityChild.Children)
                {
                    if (securityChildSub.Tag.Equals("Server"))
                    {
                        // A Server element is always added, even when some fields are missing;
                        // those fields keep ServerList's own defaults.
                        ServerList serverList = new ServerList();
                        foreach (SecurityElement securityChildServer in securityChildSub.Children)
                        {
                            // The try sits inside the field loop, so a value that fails
                            // Convert.ToInt32 drops only that field and the rest of the server is
                            // still read.
                            try
                            {
                                if (string.IsNullOrEmpty(securityChildServer.Tag))
                                    continue;
                                if (string.IsNullOrEmpty(securityChildServer.Text))
                                    continue;

                                // IsNew and IsRecommend count any non-zero integer as true. For
                                // example, "2" gives true and "0" gives false.
                                if (securityChildServer.Tag.Equals("ID"))
                                    serverList.nID = System.Convert.ToInt32(securityChildServer.Text);
                                else if (securityChildServer.Tag.Equals("Name"))
                                    serverList.strName = securityChildServer.Text;
                                else if (securityChildServer.Tag.Equals("IP"))
                                    serverList.strIP = securityChildServer.Text;
                                else if (securityChildServer.Tag.Equals("Port"))
                                    serverList.nPort = System.Convert.ToInt32(securityChildServer.Text);
                                else if (securityChildServer.Tag.Equals("OpenDate"))
                                    serverList.strOpenTime = securityChildServer.Text;
                                else if (securityChildServer.Tag.Equals("PubDate"))
                                    serverList.strPubTime = securityChildServer.Text;
                                else if (securityChildServer.Tag.Equals("IsNew"))
                                    serverList.bNew = !(System.Convert.ToInt32(securityChildServer.Text) == 0);
                                else if (securityChildServer.Tag.Equals("IsRecommend"))
                                    serverList.bRecommend = !(System.Convert.ToInt32(securityChildServer.Text) == 0);
                                else if (securityChildServer.Tag.Equals("State"))
                                    serverList.nState = System.Convert.ToInt32(securityChildServer.Text);
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                        
                        CSDKInterface.singleton.AddServer(serverList);
                    }
                }
            }
            else if (securityChild.Tag.Equals("Version1") && !string.IsNullOrEmpty(securityChild.Text))
            {
                strLimitPakVersion = securityChild.Text;
            }
            else if (securityChild.Tag.Equals("Version2") && !string.IsNullOrEmpty(securityChild.Text))
            {
                strLimitResVersion = securityChild.Text;
            }
            else if (securityChild.Tag.Equals("Version3") && !string.IsNullOrEmpty(securityChild.Text))
            {
                strReviewPakVersion = securityChild.Text;
            }
            else if(securityChild.Tag.Equals("Version4") && !string.IsNullOrEmpty(securityChild.Text))
            {
                strMaxPakVersion = securityChild.Text;
            }
            else if (securityChild.Tag.Equals("WhiteList") && !string.IsNullOrEmpty(securityChild.Text))
            {
                strWhiteDevice = securityChild.Text;
            }
            else if (securityChild.Tag.Equals("ServerTime") && !string.IsNullOrEmpty(securityChild.Text))
            {
                strServerTime = securityChild.Text;
            }
            else if(securityChild.Tag.Equals("channel") && !string.IsNullOrEmpty(securityChild.Text))
            {
                // The channel tag's text is stored as strIOSUpdateURL.
                strIOSUpdateURL = securityChild.Text;
            }
        }
    }

    /// <summary>
    /// Any exception from LoadBriefConfig is ignored; strResUpdatePath keeps whatever value it held
    /// when the exception was thrown.
    /// </summary>
    void ParseServerConfig(string str, ref string strResUpdatePath)
    {
        try
        {
            Singleton<CVersionManager>.singleton.LoadBriefConfig(str, ref strResUpdatePath);
        }
        catch (System.Exception)
        {
        }		
    }
    void OnLoadServerListSuccess(bool bSelectServer)
    {
        HideLoading();

        //新版本会更换服务器ID
        int nCurServerID = Singleton<CLocalDataManager>.singleton.GetServerID();
        // A saved server whose review status does not match the build's review status is discarded
        // by saving 0 as the server ID. The selection below then falls back to GetNewServerID when
        // no server matches that ID.
        ServerList curServerList = CSDKInterface.singleton.GetServerByID(nCurServerID);
        if (curServerList != null)
        {
            if (Singleton<CVersionManager>.singleton.IsReviewVersion() && !curServerList.IsReviewServer())
            {
                Singleton<CLocalDataManager>.singleton.SaveServerIDChange(0);
            }
            else if (!Singleton<CVersionManager>.singleton.IsReviewVersion() && curServerList.IsReviewServer())
            {
                Singleton<CLocalDataManager>.singleton.SaveServerIDChange(0);
            }
        }

        // Only loads started with bSelectServer choose a server. The reload from the server-select
        // button passes false, so the user's current choice is kept.
        if (bSelectServer)
        {
            nServerID = Singleton<CLocalDataManager>.singleton.GetServerID();
            ServerList serverList = CSDKInterface.singleton.GetServerByID(nServerID);
            if (serverList == null)
            {
                nServerID = CSDKInterface.singleton.GetNewServerID();
                serverList = CSDKInterface.singleton.GetServerByID(nServerID);
            }
            SelectServer(nServerID);
        }
        // Refreshes the select panel only while it is visible, so an open list shows the freshly
        // loaded servers.
        if(uiSubSelectServer.gameObject.activeInHierarchy)
        {
            uiSubSelectServer.UpdateUI(nServerID);
        }
          
        // Starts the version check only after the first successful list load, because the version
        // limits it uses come from this list.
        if (!bNewVersionChecked)
        {
            bNewVersionChecked = true;
            CheckNewVersion();
        }
    }
    void OnLoadServerListFail()
    {
        HideLoading();
        CUIPanelContral.ShowTipByKey("loginLoadServerListFail");
    }
    /// <summary>
    /// The ID is stored even when no listed server matches; in that case the name label and state
    /// sprite keep their old values.
    /// </summary>
    void SelectServer(int nServerIDCur)
    {
        nServerID = nServerIDCur;
        ServerList serverList = CSDKInterface.singleton.GetServerByID(nServerID);
        if (serverList == null)
            return;

        lblServerName.text = serverList.strName;
        // The state sprite name is built from the server state. For example, nState 3 selects the
        // sprite "state3".
        sprServerState.spriteName = string.Format("state{0:d}", serverList.nState);
    }
    object OnSelectServerEvent(object[] objs)
    {
        // An ID of 0 is ignored and the select panel stays open.
        int nServerIDCur = EventDispatcher.GetParamValue<int>(0, objs);
        if (nServerIDCur == 0)
            return null;

        Utils.SetActiveSafety(uiSubSelectServer, false);
        SelectServer(nServerIDCur);
        return null;
    }

    // OnBtn
    public void OnBtnShowServerSelectClick(GameObject go)
    {
        // Opens the panel with the servers already known, then reloads the list in the background
        // without changing the selection.
        Utils.SetActiveSafety(uiSubSelectServer, true);
        uiSubSelectServer.UpdateUI(nServerID);

        ShowLoading();
        StartCoroutine(OnLoadServerList(false));
    }
    void CheckNewVersion()
    {
        // Resets the done flag before asking CVersionManager, so the login button stays blocked
        // until one of the strNewVersion* result events arrives.
        CSDKInterface.singleton.SyncLoginEvent(CSDKInterface.LOGIN_EVENT.LOGIN_EVENT_VERSION_UPDATE);
        ShowLoading();
        bNewVersionCheckDone = false;
        Singleton<CVersionManager>.singleton.CheckNewVersion();
    }
    object OnNewVersionBigVersionUpdate(object[] objs)
    {
        HideLoading();
        // The app itself needs updating; the overlay is swapped for the big-version panel and the
        // chain stops here.
        uiSubBigVersionUpdate.gameObject.SetActive(true);
        uiSubBigVersionUpdate.UpdateUI();
        return null;
    }
    object OnResVersionPanelUpdate(object[] objs)
    {
        // Hides the main panel while the resource update panel works; the update-success and
        // check-fail handlers show it again.
        uiSubMain.SetActive(false);
        return null;
    }

    object OnNewVersionCheckNone(object[] objs)
    {
        HideLoading();
        // No update is needed, so the login button may proceed. The notice opens and the config
        // tables are initialised without the ReLoadConfigData step that the update-success path
        // uses.
        bNewVersionCheckDone = true;
        ShowNotice();
        CConfig.Config.Init();
        CConfig.StageConfig.Init();
        return null;
    }
    object OnNewVersionUpdateNewVersionSuccess(object[] objs)
    {
        HideLoading();
        // Rebuilds the title with the new versions, reloads config data changed by the update, and
        // then unblocks login.
        lblVersion.text = string.Format("v{0}.{1:d}", Singleton<CVersionManager>.singleton.GetAppVersion(), Singleton<CVersionManager>.singleton.GetResVersion());
        CUIPanelContral.ShowTipByKey("strLoginNewVersionSuccess");

        uiSubBigVersionUpdate.gameObject.SetActive(false);
        uiSubResVersionUpdate.gameObject.SetActive(false);
        Utils.SetActiveSafety(uiSubMain, true);
        CConfigLoader.ReLoadConfigData();
        CConfig.Config.Init();
        CConfig.StageConfig.Init();
        bNewVersionCheckDone = true;

        ShowNotice();
        return null;
    }
    object OnNewVersionCheckUpdate(object[] objs)
    {
        // Parameter 0 is the update size and parameter 1 the target version. A version of 0 only
        // clears the overlay.
        int nSize = EventDispatcher.GetParamValue<int>(0, objs);
        int nVersion = EventDispatcher.GetParamValue<int>(1, objs);
        if (nVersion == 0)
        {
            HideLoading();
            return null;
        }

        // Repeated update events while the panel is already open are ignored; the overlay stays
        // until the timer or another handler clears it.
        if (uiSubResVersionUpdate.gameObject.activeSelf)
        {
            return null;
        }

        HideLoading();
        uiSubResVersionUpdate.gameObject.SetActive(true);
        uiSubResVersionUpdate.UpdateUI(nSize, nVersion);
        return null;
    }
    object OnNewVersionCheckFail(object[] objs)
    {
        HideLoading();
        // Both update panels close and the main panel returns; bNewVersionCheckDone stays false,
        // so the next login click runs the check again.
        CUIPanelContral.ShowTipByKey("strLoginNewVersionFail");
        Utils.SetActiveSafety(uiSubResVersionUpdate, false);
        Utils.SetActiveSafety(uiSubBigVersionUpdate, false);
        Utils.SetActiveSafety(uiSubMain, true);
        return null;
    }
    void ShowNotice()
    {
        // Reuses the button handler; the null GameObject is not read.
        OnBtnNoticeClick(null);
    }
    // OnBtn
    public void OnBtnLoginGameClick(GameObject go)
    {
        // Walks the stages in order and re-runs the first one not yet done, returning without
        // logging in; the user presses again once it completes. The stages are unpack, SDK user
        // login, a non-empty server list, a finished version check, and the chosen server being in
        // the list.
        if (!bDecompressFileDone)
        {
            DecompressFile();
            return;
        }

        if (!CSDKInterface.singleton.CheckUserLogin())
        {
            SDKLogin();
            return;
        }

        if (CSDKInterface.singleton.GetServerAmount() <= 0)
        {
            ReLoadServerList();
            return;
        }

        if (!bNewVersionCheckDone)
        {
            CheckNewVersion();
            return;
        }

        ServerList serverList = CSDKInterface.singleton.GetServerByID(nServerID);
        if (serverList == null)
        {
            ReLoadServerList();
            return;
        }

        // Checks apply only to devices outside the whitelist. Servers in state 4 or 5 are refused.
        // So is a server whose publish time is later than the list's server time: for example, a
        // list time of 100 and a publish time of 200 show serverCloseTip.
        if (!CSDKInterface.singleton.IsWhiteDevice())
        {
            if (serverList.nState == 4 || serverList.nState == 5)
            {
                CUIPanelContral.ShowTipByKey("serverCloseTip");
                return;
            }
            if (CSDKInterface.singleton.GetCurServerListTime() < serverList.GetPubTime())
            {
                CUIPanelContral.ShowTipByKey("serverCloseTip");
                return;
            }
        }

        ShowLoading();
        // TW SDK and other platforms first verify the session with the chosen server's ID and log
        // in to the game server in OnSDKLoginVerifySuccess. The base platform logs in directly
        // with the SDK's uin and session.
        if (CSDKInterface.singleton.IsTWSDKPlatform())
        {
            CSDKInterface.singleton.SyncLoginEvent(CSDKInterface.LOGIN_EVENT.LOGIN_EVENT_QUERYLOGINSERVER);
            sdkLogin.LoginVerify(serverList.nID.ToString());
        }
        else if (CSDKInterface.singleton.IsBasePlatform())
        {
            CSDKInterface.singleton.SyncLoginEvent(CSDKInterface.LOGIN_EVENT.LOGIN_EVENT_QUERYLOGINSERVER);
            CData.playerInfo.LoginServer(CSDKInterface.singleton.GetUserUin(), CSDKInterface.singleton.GetUserSession(), nServerID);
        }
        else
        {
            CSDKInterface.singleton.LoginVerify(serverList.nID.ToString());
        }
    }
    void OnChangeUserClick(GameObject go)
    {
        // TW SDK shows its own login page and the base platform reopens the account panel. Other
        // platforms log out of the SDK and rerun SDKLogin.
        if (CSDKInterface.singleton.IsTWSDKPlatform())
        {
            sdkLogin.gameObject.SetActive(true);
            sdkLogin.ShowLoginPage();
        }
        else if (CSDKInterface.singleton.IsBasePlatform())
        {
            uiSubAccount.gameObject.SetActive(true);
            uiSubAccount.UpdateUI();
        }
        else
        {
            CSDKInterface.singleton.Logout();
            SDKLogin();
        }        
    }
    void OnBtnSGClick(GameObject go)
    {
        // Passes an empty event name where PlayMovieSG passes loadMovieSGComplete, so replaying
        // from the button does not name the handler that advances the login chain.
        string strMovieSG = CConfig.CString.GetStr("moviesg");
        CMovieManager.singleton.PlayMovie(strMovieSG, string.Empty);
    }
    void OnBtnNoticeClick(GameObject go)
    {
        uiSubNotice.gameObject.SetActive(true);
        uiSubNotice.UpdateUI();
    }
    void OnBtnLincenseClick(GameObject go)
    {
        uiSubTip.gameObject.SetActive(true);
        uiSubTip.UpdateUI(UserLoginPanelSubTip.TIP_TYPE.TIP_TYPE_LINCENSE);
    }

    object OnShowSelvariaEULA(object[] objs)
    {
        uiSubTip.gameObject.SetActive(true);
        uiSubTip.UpdateUI(UserLoginPanelSubTip.TIP_TYPE.TIP_TYPE_SELVARIA_EULA);
        return null;
    }

    //selfsdk
    object OnSDKLoginVerifySuccess(object[] objs)
    {
        // Hiding and then showing again restarts the loading timeout, giving the game-server login
        // a full period of its own.
        HideLoading();
        ShowLoading();
        CData.playerInfo.LoginServer(CSDKInterface.singleton.GetUserUin(), CSDKInterface.singleton.GetUserSession(), nServerID);
        return null;
    }
    object OnSDKLoginVerifyFail(object[] objs)
    {
        HideLoading();
        CUIPanelContral.ShowTipByKey("strPlatformAndroidLoginFail");
        return null;
    }
    object OnSDKLoginVerifyAppVersionError(object[] objs)
    {
        // Clearing both flags makes the list reload below start CheckNewVersion again, and keeps
        // the login button blocked until that check finishes.
        bNewVersionChecked = false;
        bNewVersionCheckDone = false;
        LoadServerList();
        return null;
    }
    object OnSDKLoginVerifyResVersionError(object[] objs)
    {
        bNewVersionChecked = false;
        bNewVersionCheckDone = false;
        LoadServerList();
        return null;
    }

    // Login Server
    object OnLoginServerSuccess(params object[] objs)
    {
        // Restarts the overlay timeout before switching scenes.
        HideLoading();
        ShowLoading();
        Singleton<CSceneManager>.singleton.SwitchSceneByLoginSuccess();
        return null;
    }
    object OnLoginServerFailRoleNotExist(params object[] objs)
    {
        // A missing role is answered by registering one with zero values and an empty name; the
        // overlay is left up for the result.
        CData.playerInfo.RegisterUser(0, 0, 0, string.Empty);
        return null;
    }
    object OnLoginServerFailProhibit(params object[] objs)
    {
        HideLoading();
        CUIPanelContral.ShowTipByKey("loginFailByUserProhibit");
        return null;
    }
    object OnLoginServerFailWallow(params object[] objs)
    {
        HideLoading();
        CUIPanelContral.ShowTipByKey("loginFailByWallow");
        return null;
    }
    /// <summary>
    /// Full-server results only clear the overlay and show no tip.
    /// </summary>
    object OnLoginServerFailOnlineFull(params object[] objs)
    {
        HideLoading();
        return null;
    }
    object OnLoginServerFailRegisterFull(params object[] objs)
    {
        HideLoading();
        return null;
    }
    object OnLoginServerFailCommon(params object[] objs)
    {
        HideLoading();
        CUIPanelContral.ShowTipByKey("loginFailByCommon");
        return null;
    }
    object OnLoginServerFailLowVersion(params object[] objs)
    {
        HideLoading();
        CUIPanelContral.ShowTipByKey("loginFailByLowVersion");
        return null;
    }

    /// <summary>
    /// Packs the visible top-right buttons into the saved slots in the fixed order License, Notice,
    /// SG, ChangeUser, so hidden buttons leave no gap. For example, with SG hidden, License takes
    /// slot 0, Notice slot 1 and ChangeUser slot 2, which is SG's scene position. The Count checks
    /// keep the index within the four slots.
    /// </summary>
    private void UpdateTopRightBtnPos()
    {
        int nIndex = 0;
        if (btnLincense.gameObject.activeSelf && nIndex < m_lstTopRightBtnPos.Count)
            btnLincense.transform.localPosition = m_lstTopRightBtnPos[nIndex++];
        if (btnNotice.gameObject.activeSelf && nIndex < m_lstTopRightBtnPos.Count)
            btnNotice.transform.localPosition = m_lstTopRightBtnPos[nIndex++];
        if (btnSG.gameObject.activeSelf && nIndex < m_lstTopRightBtnPos.Count)
            btnSG.transform.localPosition = m_lstTopRightBtnPos[nIndex++];
        if (btnChangeUser.gameObject.activeSelf && nIndex < m_lstTopRightBtnPos.Count)
            btnChangeUser.transform.localPosition = m_lstTopRightBtnPos[nIndex++];
    }

}
