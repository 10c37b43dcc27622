/*
 * Loads, stacks, shows and destroys the game's NGUI panels and UI effects. The last awakened
 * instance is published through the static singleton. Load requests are queued by UI id, and at
 * most one queued item starts per LateUpdate. A coroutine then takes the panel prefab from a cache
 * or from a .gui asset bundle, resolves the fonts, atlases, textures and effects it references,
 * and parents the instance under the UI root. Panels are tracked by id in dictUIPanel and placed
 * in depth bands by type; normal and top panels also go on a call stack, which PopUIPanel unwinds
 * to decide what shows next. Results are reported through EventDispatcher events, and several
 * one-frame handoff fields are finished in Update. SaveScenePanel and the recover methods carry
 * panel state across scene switches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI Manager
/// responsible for what? these works below:
/// 1.camera and UIRoot?
/// 2.login and loading panel?
/// 3.load UI,Destroy UI
/// 4.Hide UI , Show UI
/// 5.UI Effect
/// </summary>

public partial class CUIManager : MonoBehaviour
{
    /// <summary>
    /// Width of one panel's depth band. A panel's base depth sits in its own band and its child
    /// panels sit at offsets 0 to 99 inside it. A new or raised panel of a type goes one step above
    /// the deepest existing panel of that type.
    /// </summary>
    public const int DEFAULT_UIPANEL_DEPTH_STEP = 100;

    /// <summary>
    /// These values match the last argument of the LoadUIComplete and LoadUILateComplete events: 0
    /// for a normal load and 1 for a delayed load.
    /// </summary>
    public const int NORMAL_LOAD_TO_SCENE_FLAG = 0;
    public const int DELAY_LOAD_TO_SCENE_FLAG = 1;

    /// <summary>
    /// Set in Awake and null before that. A later awakening instance overwrites it.
    /// </summary>
    private static CUIManager _singleton = null;
    public static CUIManager singleton
    {
        get
        {
            return _singleton;
        }
    }

    /// <summary>
    /// IsUIPanelVisiableByID counts a panel as visible only at local position zero. A panel parked
    /// at this position stays active, so its scripts keep running, yet it counts as hidden.
    /// UpdateUIPanelPos with Vector3.zero brings it back.
    /// </summary>
    public readonly Vector3 POS_PANEL_DISABLE_LOAD = new Vector3(10000f, 10000f, 10000f);//某些面板有时候会显示一闪而过，这个时候这个面板需要disable，但是不能setactive(false)，而应该将面板的位置设置移动到屏幕外面
    /// <summary>
    /// OnCheckResInfOutDate uses these two limits: entries older than the time limit are dropped,
    /// and of the younger ones only this many are kept.
    /// </summary>
    private const int MAX_UIRESIFNO_CACHE_AMOUNT = 2;   // UIRes信息缓存数目
    private const int MAX_UIRESIFNO_CACHE_TIME = 30;    // UIRes信息在Reslist里缓存时间（s）
    /// <summary>
    /// Used as a frame interval, not a rate: the resource expiry sweep runs only on frames whose
    /// frameCount is a multiple of this value.
    /// </summary>
    private const int DEFAULT_UPDATE_FRAME_RATE = 60;
    /// <summary>
    /// Offsets added to the owning panel's depth. The HUD top bar goes 50 above the owner, inside
    /// the owner's band, and the HUD background goes 10 below the owner's depth.
    /// </summary>
    private const int HUD_MAIN_TOP_PAENL_DEPTH = 50;
    private const int HUD_MAIN_BACKGROUND_PAENL_DEPTH = -10;
    public const string FONT_DEFAULT_NAME = "MSYH-Font";
    /// <summary>
    /// Seconds of real time that a panel open request may stay pending before
    /// OnCheckPanelLoadingPanel asks for the loading indicator. If HidePanelLoadingPanel runs
    /// before then, the indicator is never requested.
    /// </summary>
    private const float WAIT_TIME_PANEL_LOADING = 0.25f;

    /// <summary>
    /// Optional text. FixBrokenWord asks the dynamic font to rasterize every character in it.
    /// </summary>
    public TextAsset assetChinese = null;

    /// <summary>
    /// Registration table keyed by UI id, holding each panel's type, asset name and HUD settings.
    /// OnLoadUIPanel logs and drops any id that has no entry here.
    /// </summary>
    private Dictionary<int, CUINameRegister> dictUINameRegister = new Dictionary<int, CUINameRegister>();    // uiName register UIName注册表

    private GameObject objUIRoot = null;
    private GameObject objUIRootUIEffect = null;
    private GameObject objLoginPanel = null;
    private GameObject objLoadingPanel = null;

    /// <summary>
    /// Filled by SetRoot from fixed child names under the UI root. They stay null until SetRoot
    /// runs with a non-null root.
    /// </summary>
    private GameObject objUIBGCamera = null;
    private GameObject objUICamera = null;
    private GameObject objUIBottomAvaterCamera = null;
    private GameObject objUIAvaterCamera = null;
    private GameObject objUIAvaterHighLight = null;
    private GameObject objUIAvaterLowLight = null;
    private GameObject objUITopAvaterCamera = null;

    /// <summary>
    /// The scene object named HUD, found in world scenes by OnSceneLoadedBegin. objUIHUDRole is its
    /// Role child, and the transforms of Role1 to Role3 are copied into the vPosHUDRole and
    /// vEulerAnglesHUDRole fields.
    /// </summary>
    private GameObject objUIHUD = null;
    private GameObject objUIHUDRole = null;

    /// <summary>
    /// The last id passed to any of the three queue methods, whether or not that load has finished.
    /// </summary>
    private int nLastLoadUIPanelID = 0;
    /// <summary>
    /// One-slot handoffs from a finished coroutine or event to the next Update. A nonzero id means
    /// the visible load, preload or delayed load of that panel still needs its finishing steps.
    /// Update sets each slot back to 0 once handled.
    /// </summary>
    private int nCompleteLoadUIPanelID = 0;
    private int nCompletePreLoadUIPanelID = 0;
    private int nCompleteDelayLoadUIPanelID = 0;
    /// <summary>
    /// UI ids of the panels that last asked for the HUD top panel and the HUD background panel. The
    /// matching hide methods act only when the hidden or destroyed panel is that owner.
    /// </summary>
    private int nUIIDHUDTopPanelID = 0;
    private int nUIIDHUDBackgroundPanelID = 0;
    /// <summary>
    /// Counter behind the load number that LoadUIEffectToScene returns and that
    /// LoadUIEffectComplete carries back, so a caller can match a completion to its request.
    /// </summary>
    private int nUIEffecLoadNumber = 0;

    /// <summary>
    /// Loaded panel prefabs keyed by asset name. A later load of the same name instantiates from
    /// here with no bundle request. DestroyAllUI clears it.
    /// </summary>
    private Dictionary<string, GameObject> dictUIInfo = new Dictionary<string, GameObject>();   // gui资源
    /// <summary>
    /// Names starting with UICommon or with the default font name survive both the expiry sweep and
    /// DestroyAllUI.
    /// </summary>
    private Dictionary<string, CUIResInfo> dictResInfo = new Dictionary<string, CUIResInfo>(); // UIRes资源，Font，Sprite,Atlas...

    /// <summary>
    /// Effect prefabs kept by SaveUIEffectInfo, bounded by nMaxUIeffectCacheAmount. The request
    /// counts in dictUIEffectHit decide which entry is evicted.
    /// </summary>
    private Dictionary<string, GameObject> dictUIEffectInfo = new Dictionary<string, GameObject>();    // UIEffect资源
    private Dictionary<string, int> dictUIEffectHit = new Dictionary<string, int>();    // UIEffect点击频次
    /// <summary>
    /// Ids whose LoadUIPanel coroutine is between TriggerLoadUIPanelStart and its end or error. A
    /// second request for such an id is dropped. Each loading id of the same type also pushes a new
    /// panel one more depth step up.
    /// </summary>
    private HashSet<int> setLoadingUI = new HashSet<int>(); // UI是否在Loading

    /// <summary>
    /// Live panel instances by UI id, used by every lookup, visibility check and depth scan. An
    /// entry can hold a destroyed object; the loops skip it through Unity's overloaded null
    /// comparison.
    /// </summary>
    private Dictionary<int, GameObject> dictUIPanel = new Dictionary<int, GameObject>();// UIPanel面板
    /// <summary>
    /// Ids of opened normal and top panels, with the last element topmost. An id appears at most
    /// once, because PushUIPanelToStack removes it before adding it again.
    /// </summary>
    private List<int> lstUIPanelCallStack = new List<int>();    // UIPanel唤起栈
    /// <summary>
    /// The load queues are drained by OnCheckAndLoadUIPanel in a fixed priority: visible loads,
    /// then delayed, preload and recover loads, and finally effects.
    /// </summary>
    private List<int> lstLoadToSceneUIPanel = new List<int>();  // 需要显示的UIPanel列表
    private List<int> lstDelayLoadToSceneUIPanel = new List<int>(); // 需要延时加载的UIPanel列表
    private List<int> lstPreLoadToSceneUIPanel = new List<int>(); // 需要预加载信息的UIPanel列表
    private List<int> lstRecoverLoadToSceneUIPanel = new List<int>(); // 需要恢复信息的UIPanel列表
    private List<CUIEffectLoad> lstLoadUIEffectToScene = new List<CUIEffectLoad>();    // 需要显示的UIEffect列表
    //公用图集
    private List<string> lstAtlasCommonName = new List<string>();   // 公用图集名称列表

    // 记录需要Destroy的UIPanel列表,考虑到NGUI的UIButton对EventDelegate的响应方式是从Childer到Parent，
    // 那就只能在最后一个OnClick()，会调用到PostClick()的时候做Destroy了
    private HashSet<int> setTipUIPanelDestroy = new HashSet<int>();

    // HUD
    private Vector3 vPosHUDRole1 = Vector3.zero;
    private Vector3 vPosHUDRole2 = Vector3.zero;
    private Vector3 vPosHUDRole3 = Vector3.zero;
    private Vector3 vEulerAnglesHUDRole1 = Vector3.zero;
    private Vector3 vEulerAnglesHUDRole2 = Vector3.zero;
    private Vector3 vEulerAnglesHUDRole3 = Vector3.zero;

    // 场景需要保存的UIPanel
    private Dictionary<int, CUIRecoverPanel> dictScenePanel = new Dictionary<int, CUIRecoverPanel>();
    // 场景待恢复的UIPanel列表
    private List<KeyValuePair<int, CUIRecoverPanel>> lstRecoverScenePanel = new List<KeyValuePair<int, CUIRecoverPanel>>();
    // 场景待恢复的UIPanel栈
    private List<int> lstRecoverUIPanelCallStack = new List<int>();

    /// <summary>
    /// Counts destroyed panels other than tip and loading types. Once it reaches
    /// nUIPanelDestroyLimit it is reset and CGameApp is asked to unload memory. The limit is
    /// replaced in Awake by InitAssetsLoadLimit, so the initial 10 does not take effect.
    /// </summary>
    private int nUIPanelDestroyCount = 0;
    private int nUIPanelDestroyLimit = 10;// 10次销毁面板执行一次内存清理，面板加载时调用GC.Collect()

    /// <summary>
    /// Public, static and writable, so InitAssetsLoadLimit uses whatever values they hold when it
    /// runs.
    /// </summary>
    public static int UNLOAD_UNUSED_ASSETS_NORMAL = 4; // 正常卸载内存的频率
    public static int UNLOAD_UNUSED_ASSETS_HIGH = 10; // 高频卸载内存的频率

    public static int MAX_UIEFFECT_CACHE_AMOUNT_NORMAL = 8; // 正常特效缓存
    public static int MAX_UIEFFECT_CACHE_AMOUNT_HIGH = 20; // 大量特效缓存

    /// <summary>
    /// The initial value is replaced in Awake: 20 on high-definition devices and 8 otherwise.
    /// </summary>
    private int nMaxUIeffectCacheAmount = 10; // 特效缓存需要动态设置

    /// <summary>
    /// When assigned, Awake puts it into dictResInfo under FONT_DEFAULT_NAME. Labels whose resource
    /// name matches then use it without a download.
    /// </summary>
    public UIFont fontDefault = null;

    /// <summary>
    /// Real-time stamp of the first pending panel open request, with 0 meaning none is pending.
    /// RecordTimeOpenPanelReq keeps the earliest stamp and does not refresh it.
    /// </summary>
    private float fTimeOpenPanelReq = 0f;
    /// <summary>
    /// The last shield state sent by CheckShieldScoialWorld, so the show and hide social-stage
    /// events fire only when the state changes.
    /// </summary>
    private bool bShieldScoialWorldLast = false;
    /// <summary>
    /// Panel id and parameter to open once the next scene has loaded; an id of 0 means nothing is
    /// pending.
    /// </summary>
    private int nLoadPanelBySceneLoadedUIID = 0;
    private int nLoadPanelBySceneLoadedUIParam = 0;
    /// <summary>
    /// The panel JumpPanel expects to appear. When ShowUIToScreen reports that id,
    /// CheckJumpPanelDone tidies the other panels and resets this to 0.
    /// </summary>
    private int nJumpUIPanelID = 0;
    /// <summary>
    /// Set when a disconnect during a loading scene forces that load to finish. OnSceneLoaded then
    /// shows the reconnect panel and clears the flag.
    /// </summary>
    private bool bForceLoadCompleteByDisconnect = false;

    #region instance function
    /// <summary>
    /// Publishes the singleton and fills the name registry as soon as the object awakes. Every
    /// event registered here is unregistered again in OnDestroy.
    /// </summary>
    void Awake()
    {
        _singleton = this;

        // 初始化资源加载阀值
        InitAssetsLoadLimit();

        // 注册UI名称
        CUIRegister.RegisterUIName();
        // 添加默认字体资源
        AddFontDefaultRes();
        // 添加事件处理
        EventDispatcher.GameWorld.Regist("PreLoadUIComplete", OnPreLoadUIComplete);
        EventDispatcher.GameWorld.Regist("DelayLoadUICallBack", OnDelayLoadUICallBack);
        EventDispatcher.GameWorld.Regist("RecoverLoadUILoadEvent", OnRecoverLoadUIComplete);

        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("DestroyUIPanel", OnDestroyUI);
        EventDispatcher.GameWorld.Regist("definitionSettingChange", OnGraphicQualitySetting);
    }

    /// <summary>
    /// Chooses the memory-unload interval and the effect cache size from the device definition
    /// type. Only these two values change; caches already filled are left as they are.
    /// </summary>
    public void InitAssetsLoadLimit()
    {
        if (SystemCheck.GetSystemDefinitionType() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH)
        {
            nUIPanelDestroyLimit = UNLOAD_UNUSED_ASSETS_HIGH;
            nMaxUIeffectCacheAmount = MAX_UIEFFECT_CACHE_AMOUNT_HIGH;
        }
        else
        {
            nUIPanelDestroyLimit = UNLOAD_UNUSED_ASSETS_NORMAL;
            nMaxUIeffectCacheAmount = MAX_UIEFFECT_CACHE_AMOUNT_NORMAL;
        }
    }

    /// <summary>
    /// RegisterUIEvent replaces any UICamera click and drag handlers set before with this manager's
    /// own.
    /// </summary>
    void Start()
    {
        RegisterUIEvent();

        FixBrokenWord();
    }

    /// <summary>
    /// Also clears the static UICamera handlers, so clicks arriving after this object is gone are
    /// not routed to it.
    /// </summary>
    void OnDestroy()
    {
        UnRegisterUIEvent();
        EventDispatcher.GameWorld.UnRegist("PreLoadUIComplete", OnPreLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("DelayLoadUICallBack", OnDelayLoadUICallBack);
        EventDispatcher.GameWorld.UnRegist("RecoverLoadUILoadEvent", OnRecoverLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("DestroyUIPanel", OnDestroyUI);
        EventDispatcher.GameWorld.UnRegist("definitionSettingChange", OnGraphicQualitySetting);
    }

    /// <summary>
    /// 修复已损坏的汉字
    /// </summary>
    private void FixBrokenWord()
    {
        if (this.assetChinese == null)
        {
            return;
        }
        if (this.fontDefault.dynamicFont != null)
            this.fontDefault.dynamicFont.RequestCharactersInTexture(assetChinese.ToString());
    }

    /// <summary>
    /// Finishes work handed off by coroutines and events. A visible load shows the panel and its
    /// HUD parts, then re-runs the newbie-guide and social-shield checks. A preload only announces
    /// PreLoadUICompleteDone. A delayed load moves the panel on screen, hides the loading
    /// indicator, and sends DelayLoadUICompleteDone before ShowUIToScreen. Preload and delayed
    /// results are dropped if their panel was destroyed in between.
    /// </summary>
    void Update()
    {
        if (nCompleteLoadUIPanelID != 0)//完成载入一个panel
        {
            //应该是要显示出来了
            EventDispatcher.GameWorld.DispatchEvent("ShowUIToScreen", nCompleteLoadUIPanelID);
            // The visible path of LoadUIPanel leaves the panel at the prefab's own local position.
            // This moves it to zero and re-resolves its anchors.
            UpdateUIPanelPos(GetUIPanelByID(nCompleteLoadUIPanelID), Vector3.zero);
            CheckAndShowHUDTopPanel(nCompleteLoadUIPanelID);
            CheckAndShowHUDBackgroundPanel(nCompleteLoadUIPanelID);
            CNewbieGuideManager.singleton.CheckAndShowNewbieGuideWidget();
            CheckShieldScoialWorld();
            nCompleteLoadUIPanelID = 0;
        }
        if (nCompletePreLoadUIPanelID != 0)
        {
            if (dictUIPanel.ContainsKey(nCompletePreLoadUIPanelID))
            {
                EventDispatcher.GameWorld.DispatchEvent("PreLoadUICompleteDone", nCompletePreLoadUIPanelID);
            }
            nCompletePreLoadUIPanelID = 0;
        }
        if (nCompleteDelayLoadUIPanelID != 0)
        {
            if (dictUIPanel.ContainsKey(nCompleteDelayLoadUIPanelID))
            {
                GameObject objUIPanel = dictUIPanel[nCompleteDelayLoadUIPanelID];
                UpdateUIPanelPos(objUIPanel, Vector3.zero);
                HidePanelLoadingPanel();
                CheckAndShowHUDTopPanel(nCompleteDelayLoadUIPanelID);
                CheckAndShowHUDBackgroundPanel(nCompleteDelayLoadUIPanelID);
                EventDispatcher.GameWorld.DispatchEvent("DelayLoadUICompleteDone", nCompleteDelayLoadUIPanelID);
                EventDispatcher.GameWorld.DispatchEvent("ShowUIToScreen", nCompleteDelayLoadUIPanelID);
            }
            nCompleteDelayLoadUIPanelID = 0;
        }
    }

    /// <summary>
    /// Each call does a bounded amount of work per frame: at most one queued load starts, and the
    /// resource sweep runs only every sixtieth frame.
    /// </summary>
    void LateUpdate()
    {
        //处理间隔问题，避免函数调用栈层次过深导致错误
        OnCheckPanelLoadingPanel();
        OnCheckConectServerState();
        OnCheckAndLoadUIPanel();
        OnCheckResInfOutDate();
    }
    #endregion

    #region add delegate (事件绑定)
    /// <summary>
    /// Unregistering first means repeated calls still leave exactly one handler in each slot.
    /// Assignment replaces any handler that other code set, rather than adding to it.
    /// </summary>
    private void RegisterUIEvent()
    {
        UnRegisterUIEvent();

        UICamera.onClick = OnUIClick;
        UICamera.onClickPostfix = OnUIPostfixClick;
        UICamera.onDragStart = OnUIDragStart;
    }
    private void UnRegisterUIEvent()
    {
        UICamera.onClick = null;
        UICamera.onClickPostfix = null;
        UICamera.onDragStart = null;
    }
    #endregion

    /// <summary>
    /// Puts the inspector font into the resource cache. The expiry sweep and DestroyAllUI both skip
    /// names starting with FONT_DEFAULT_NAME, so this entry stays for the manager's lifetime. An
    /// existing entry under that name is not replaced.
    /// </summary>
    private void AddFontDefaultRes()
    {
        if (null == fontDefault)
        {
            return;
        }

        CUIResInfo uiResNew = new CUIResInfo();
        uiResNew.strResName = FONT_DEFAULT_NAME;
        uiResNew.fTime = Time.time;
        uiResNew.uiFont = fontDefault;

        if (!dictResInfo.ContainsKey(FONT_DEFAULT_NAME))
        {
            dictResInfo.Add(FONT_DEFAULT_NAME, uiResNew);
        }
    }

    /// <summary>
    /// A click inside a tip spares only that tip; a click anywhere else marks every tip. Example:
    /// tips 10 and 11 are open and the user clicks a button inside 11, so only 10 is recorded.
    /// Destruction waits for OnUIPostfixClick.
    /// </summary>
    private void OnUIClick(GameObject go)
    {
        if (IsExistUIByType(UI_TYPE.UI_TYPE_TIP))
        {
            GameObject goException = null;
            CUIName uiName = go.GetComponentInParent<CUIName>();
            if (null != uiName && uiName.nUIType == (int)UI_TYPE.UI_TYPE_TIP)
            {
                goException = uiName.gameObject;
            }

            RecordTipUIPanelDestroy(goException);
        }

        // 新手引导
        CNewbieGuideManager.singleton.NewbieGuideUIClick(go);
    }
    /// <summary>
    /// Destroys the tips recorded during this click. A tip reopened in between through one of the
    /// queue methods was removed from the set by ClearTipUIPanelDestroy, so it survives.
    /// </summary>
    private void OnUIPostfixClick(GameObject go)
    {
        if (setTipUIPanelDestroy.Count > 0)
        {
            foreach (int n in setTipUIPanelDestroy)
            {
                DestroyUIByID(n);
            }
            setTipUIPanelDestroy.Clear();
        }

        // 新手引导
        CNewbieGuideManager.singleton.NewbieGuideUIPostfixClick(go);
    }

    private void OnUIDragStart(GameObject go)
    {
        // 新手引导
        CNewbieGuideManager.singleton.NewbieGuideUIDragStart(go);
    }

    #region public function

    /// <summary>
    /// Expects child objects named BGCamera, Camera, BottomAvaterCamera, AvaterCamera and
    /// TopAvaterCamera under the root, and HighLight and LowLight under AvaterCamera. If one is
    /// missing, FindChild returns null and the .gameObject access throws. A null root is ignored
    /// and the earlier references stay.
    /// </summary>
    public void SetRoot(GameObject objUIRootCur)
    {
        if (null != objUIRootCur)
        {
            objUIRoot = objUIRootCur;
            objUIBGCamera = objUIRoot.transform.FindChild("BGCamera").gameObject;
            objUICamera = objUIRoot.transform.FindChild("Camera").gameObject;
            objUIBottomAvaterCamera = objUIRoot.transform.FindChild("BottomAvaterCamera").gameObject;
            objUIAvaterCamera = objUIRoot.transform.FindChild("AvaterCamera").gameObject;
            objUITopAvaterCamera = objUIRoot.transform.FindChild("TopAvaterCamera").gameObject;
            objUIAvaterHighLight = objUIAvaterCamera.transform.FindChild("HighLight").gameObject;
            objUIAvaterLowLight = objUIAvaterCamera.transform.FindChild("LowLight").gameObject;

            // Created only once. A later SetRoot with another root keeps the existing effect root
            // and its parking position.
            if (objUIRootUIEffect == null)
            {
                objUIRootUIEffect = NGUITools.AddChild(objUIRoot);
                objUIRootUIEffect.name = "UIEffectRoot";
                objUIRootUIEffect.transform.localPosition = POS_PANEL_DISABLE_LOAD;
            }

            // Avatar cameras and lights start disabled. Scene loads and the avatar light methods
            // turn them on when needed.
            Utils.SetActiveSafety(objUIBottomAvaterCamera, false);
            Utils.SetActiveSafety(objUIAvaterCamera, false);
            Utils.SetActiveSafety(objUITopAvaterCamera, false);
            objUIAvaterHighLight.SetActive(false);
            objUIAvaterLowLight.SetActive(false);
        }
    }

    public GameObject GetUIRoot()
    {
        return objUIRoot;
    }
    public GameObject GetUIBGamera()
    {
        return objUIBGCamera;
    }
    public GameObject GetUICamera()
    {
        return objUICamera;
    }
    public GameObject GetUIBottomAvaterCamera()
    {
        return objUIBottomAvaterCamera;
    }
    public GameObject GetUIAvaterCamera()
    {
        return objUIAvaterCamera;
    }
    public GameObject GetUITopAvaterCamera()
    {
        return objUITopAvaterCamera;
    }

    public GameObject GetUIHUDRole()
    {
        return objUIHUDRole;
    }

    /// <summary>
    /// Indexes 1 to 3 return the Role1 to Role3 local positions captured on the last world scene
    /// load. Any other index returns Vector3.zero, and so does a slot that was never captured.
    /// </summary>
    public Vector3 GetHUDRolePos(int nIndex)
    {
        switch (nIndex)
        {
            case 1: return vPosHUDRole1;
            case 2: return vPosHUDRole2;
            case 3: return vPosHUDRole3;
            default: break;
        }
        return Vector3.zero;
    }

    public Vector3 GetHUDRoleEulerAngles(int nIndex)
    {
        switch (nIndex)
        {
            case 1: return vEulerAnglesHUDRole1;
            case 2: return vEulerAnglesHUDRole2;
            case 3: return vEulerAnglesHUDRole3;
            default: break;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Loads from Resources rather than from a bundle, and parents the instance under objUIRoot as
    /// set by SetRoot.
    /// </summary>
    public void CreateLoadingPanel()
    {
        GameObject objLoadingPanelPrefab = Resources.Load("UI/LoadingPanel") as GameObject;
        objLoadingPanel = NGUITools.AddChild(objUIRoot, objLoadingPanelPrefab);
        objLoadingPanel.name = "LoadingPanel";
    }

    public void DestroyLoadingPanel()
    {
        if (null != objLoadingPanel)
        {
            Destroy(objLoadingPanel);
            objLoadingPanel = null;
        }
    }

    public GameObject GetLoadingPanel()
    {
        return objLoadingPanel;
    }

    public void CreateLoginPanel()
    {
        GameObject objUserLoginPanelPrefab = Resources.Load("UI/UserLoginPanel") as GameObject;
        objLoginPanel = NGUITools.AddChild(objUIRoot, objUserLoginPanelPrefab);
        objLoginPanel.name = "UserLoginPanel";
    }

    public void DestroyLoginPanel()
    {
        if (null != objLoginPanel)
        {
            Destroy(objLoginPanel);
            objLoginPanel = null;
        }
    }

    public int GetLastUIPanelID()
    {
        return nLastLoadUIPanelID;
    }

    /// <summary>
    /// Sets up UI cameras and the HUD for the kind of scene that is starting. Fight scenes switch
    /// all avatar cameras off. World scenes find the HUD object, capture the Role1 to Role3
    /// transforms, then show or hide the HUD by its model type. Any other scene turns the middle
    /// avatar camera on.
    /// </summary>
    public void OnSceneLoadedBegin()
    {
        if (Singleton<CSceneManager>.singleton.IsInFightScene())
        {
            Utils.SetActiveSafety(objUIBottomAvaterCamera, false);
            Utils.SetActiveSafety(objUIAvaterCamera, false);
            Utils.SetActiveSafety(objUITopAvaterCamera, false);
        }
        else if (Singleton<CSceneManager>.singleton.IsInWorldScene())
        {
            objUIHUD = GameObject.Find("HUD");//不在改方法里进行deactive
            if (objUIHUD != null)
            {
                // When a slot object comes back null, that slot keeps the values captured on an
                // earlier load.
                Utils.AttachGameObjectByPath(ref objUIHUDRole, objUIHUD, "Role", false, true);
                GameObject objUIHUDRole1 = null;
                Utils.AttachGameObjectByPath(ref objUIHUDRole1, objUIHUDRole, "Role1", false, true);
                if (objUIHUDRole1 != null)
                {
                    vPosHUDRole1 = objUIHUDRole1.transform.localPosition;
                    vEulerAnglesHUDRole1 = objUIHUDRole1.transform.localEulerAngles;
                }
                GameObject objUIHUDRole2 = null;
                Utils.AttachGameObjectByPath(ref objUIHUDRole2, objUIHUDRole, "Role2", false, true);
                if (objUIHUDRole2 != null)
                {
                    vPosHUDRole2 = objUIHUDRole2.transform.localPosition;
                    vEulerAnglesHUDRole2 = objUIHUDRole2.transform.localEulerAngles;
                }
                GameObject objUIHUDRole3 = null;
                Utils.AttachGameObjectByPath(ref objUIHUDRole3, objUIHUDRole, "Role3", false, true);
                if (objUIHUDRole3 != null)
                {
                    vPosHUDRole3 = objUIHUDRole3.transform.localPosition;
                    vEulerAnglesHUDRole3 = objUIHUDRole3.transform.localEulerAngles;
                }
            }
            CheckAndShowUIHUD();
        }
        else
        {
            if(objUIAvaterCamera != null)
            {
                objUIAvaterCamera.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Completes the disconnect path started in OnCheckConectServerState: after a forced load, the
    /// reconnect panel is shown if the new scene is active. The flag is cleared in both cases, so
    /// this fires at most once per forced load.
    /// </summary>
    public void OnSceneLoaded()
    {
        if (bForceLoadCompleteByDisconnect)
        {
            if (Singleton<CSceneManager>.singleton.IsInActiveScene())
            {
                CUIPanelContral.ShowReConnectServerPanel();
            }
            bForceLoadCompleteByDisconnect = false;
        }
    }

    /// <summary>
    /// Uses objUIAvaterCamera without a null check, so SetRoot must have run first.
    /// </summary>
    public void CheckAvaterCameraVisiable()
    {
        if (!objUIAvaterCamera.activeSelf)
        {
            objUIAvaterCamera.SetActive(true);
        }
    }

    #region UI公用图集
    /// <summary>
    /// Queues the two shared atlas names and starts the sequential loader. loadCommonAltasComplete
    /// is dispatched once the queue is empty.
    /// </summary>
    public void LoadCommonAtlas()
    {
        //加载公用图集
        lstAtlasCommonName.Add("UICommonAtlas");
        lstAtlasCommonName.Add("UICommonFaceAtlas");
        OnLoadCommonAtlas();
    }

    public UIAtlas GetDefaultCommonAtlas()
    {
        return GetCommonAtlasByName("UICommonAtlas");
    }

    /// <summary>
    /// Returns null until the atlas has been cached, either by LoadCommonAtlas or under the same
    /// name by a panel load.
    /// </summary>
    private UIAtlas GetCommonAtlasByName(string strName)
    {
        if (dictResInfo.ContainsKey(strName))
        {
            return dictResInfo[strName].uiAtlas;
        }
        return null;
    }
    /// <summary>
    /// Handles the queue one name at a time. A cached name is skipped at once by recursion. Any
    /// other name starts a coroutine that calls back here when it ends, whether it succeeded or
    /// failed, so failures do not stall the chain and the complete event still follows.
    /// </summary>
    private void OnLoadCommonAtlas()
    {
        if (lstAtlasCommonName.Count <= 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("loadCommonAltasComplete", new object[] { "loadCommonAltasComplete" });
            return;
        }
        string strName = lstAtlasCommonName[0];
        lstAtlasCommonName.RemoveAt(0);

        if (dictResInfo.ContainsKey(strName))
        {
            OnLoadCommonAtlas();
            return;
        }
        
       StartCoroutine(LoadCommonAtlas(strName));
    }

    /// <summary>
    /// Downloads the .gui bundle under UI/ named after the atlas and accepts it only if the
    /// bundle's main asset has the type name UIAtlas. Unload(false) frees the bundle but keeps
    /// objects already loaded from it, so the cached atlas stays usable afterwards.
    /// </summary>
    IEnumerator LoadCommonAtlas(string strName)
    {

        string strPath = Singleton<CVersionManager>.singleton.GetWWWFilePath("UI/" + strName + ".gui");
        WWW www = new WWW(strPath);
        yield return www;
        if (null != www.error)
        {
            OnLoadCommonAtlas();
            yield break;
        }
        //增加过期的WWW直接返回
        if (null == www.assetBundle)
        {
            OnLoadCommonAtlas();
            yield break;
        }
        if (!www.assetBundle.mainAsset.GetType().ToString().Equals("UIAtlas"))
        {
            www.assetBundle.Unload(false);
            OnLoadCommonAtlas();
            yield break;
        }

        // Checked again because another coroutine may have cached the same name while this
        // download was in flight, for example a panel load whose sprite uses this atlas name.
        if (!dictResInfo.ContainsKey(strName))
        {
            UIAtlas uiAtlasTemp = www.assetBundle.mainAsset as UIAtlas;
            CUIResInfo uiResNew = new CUIResInfo();
            uiResNew.strResName = strName;
            uiResNew.uiAtlas = uiAtlasTemp;

            dictResInfo.Add(strName, uiResNew);
            //特殊处理公用Face的图集
            if (strName.Equals("UICommonFaceAtlas"))
            {
                CGlobalData.lstFaceAtlas[0] = uiAtlasTemp;
            }
        }

        www.assetBundle.Unload(false);
        www.Dispose();

        OnLoadCommonAtlas();
    }
    #endregion

    #region UI Effect
    /// <summary>
    /// Counts every request for an effect name, whether it was served from the cache or downloaded.
    /// The counts only grow until DestroyAllUI clears them.
    /// </summary>
    private void AddUIEffectLoadHit(string strName)
    {
        if (dictUIEffectHit.ContainsKey(strName))
            dictUIEffectHit[strName]++;
        else
            dictUIEffectHit.Add(strName, 1);
    }

    /// <summary>
    /// 获取UIEffect使用频次
    /// </summary>
    /// <param name="strName"></param>
    /// <returns></returns>
    public int GetUIEffectLoadHit(string strName)
    {
        if (dictUIEffectHit.ContainsKey(strName))
            return dictUIEffectHit[strName];
        else
            return 0;
    }

    /// <summary>
    /// 保存UIEffect到缓存列表
    /// </summary>
    /// <param name="strName"></param>
    /// <param name="objEffect"></param>
    private void SaveUIEffectInfo(string strName, GameObject objEffect)
    {
        if (objEffect == null)
        {
            return;
        }
        bool bSaveFlag = false;
        if (dictUIEffectInfo.Count < nMaxUIeffectCacheAmount)
        {
            bSaveFlag = true;
        }
        else
        {
            int nHit = GetUIEffectLoadHit(strName);
            foreach (KeyValuePair<string, GameObject> kvp in dictUIEffectInfo)
            {
                int tempHit = GetUIEffectLoadHit(kvp.Key);
                if (tempHit < nHit)
                {
                    bSaveFlag = true;
                    dictUIEffectInfo.Remove(kvp.Key);
                    break;
                }
            }
        }
        if (bSaveFlag && !dictUIEffectInfo.ContainsKey(strName))
        {
            dictUIEffectInfo.Add(strName, objEffect);
        }
    }
    #endregion

    #region 切換場景時的恢復操作
    /// <summary>
    /// Tips and the listed HUD, loading and tip-style ids are left out of the scene snapshot, so
    /// RecoverScenePanel neither reopens nor moves them.
    /// </summary>
    private bool IsNeedSavePanel(int nUIType, int nUIID)
    {
        if (nUIType == (int)UI_TYPE.UI_TYPE_TIP)
        {
            return false;
        }
        switch (nUIID)
        {
            case UIWidgetDefine.UIID_MAIN_HUD_TOP_PANEL:
            case UIWidgetDefine.UIID_MAIN_HUD_BACKGROUND_PANEL:
            case CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID:
            case CUIIDDefine.UI_COMM_TEXT_TIPS_PANEL:
            case CUIIDDefine.UI_COMMON_TIP_PANEL_ID:
            case CUIIDDefine.UI_BGMZ_CHOOSE_PANEL_ID:
                {
                    return false;
                }
            default:
                break;
        }
        return true;
    }

    /// <summary>
    /// Takes a snapshot of the UI before a scene change, discarding any earlier snapshot first. The
    /// call stack is copied, and each savable panel records its depth, its active flag and whether
    /// it sits off zero. Example: a panel at depth 10100 that is active and at zero gets bShow true
    /// and bDisabelPos false, so RecoverScenePanel later shows it with ShowUIByID.
    /// </summary>
    public void SaveScenePanel()
    {
        dictScenePanel.Clear();
        lstRecoverScenePanel.Clear();
        lstRecoverUIPanelCallStack.Clear();
        lstRecoverUIPanelCallStack.AddRange(lstUIPanelCallStack);

        foreach (KeyValuePair<int, GameObject> kvp in dictUIPanel)
        {
            GameObject objUIPanel = kvp.Value;
            if (null == objUIPanel)
            {
                continue;
            }
            CUIName uiName = objUIPanel.GetComponent<CUIName>();
            UIPanel uiPanel = objUIPanel.GetComponent<UIPanel>();
            if (null == uiName || null == uiPanel)
            {
                continue;
            }

            if (!IsNeedSavePanel(uiName.nUIType, uiName.nUIID))
            {
                continue;
            }

            if (!dictScenePanel.ContainsKey(uiName.nUIID))
            {
                CUIRecoverPanel recoverPanel = new CUIRecoverPanel();
                recoverPanel.nUIID = uiName.nUIID;
                recoverPanel.nDepth = uiPanel.depth;
                recoverPanel.bShow = objUIPanel.activeSelf;
                recoverPanel.bDisabelPos = (objUIPanel.transform.localPosition != Vector3.zero);

                dictScenePanel[uiName.nUIID] = recoverPanel;
            }
        }
    }

    /// <summary>
    /// 顶到上面
    /// </summary>
    /// <param name="nUIID"></param>
    public void TopUIPanelDepth(int nUIID)
    {
        GameObject objUIPanel = GetUIPanelByID(nUIID);
        if (null == objUIPanel)
        {
            return;
        }

        TopUIPanelDepth(objUIPanel);
    }
    /// <summary>
    /// 修改UIPanel类型
    /// </summary>
    /// <param name="objUIPanel"></param>
    public void ChangeUIPanelType(GameObject objUIPanel, int nUIType)
    {
        CUIName uiName = objUIPanel.GetComponent<CUIName>();
        if (null == uiName)
        {
            return;
        }
        if (uiName.nUIType == nUIType)
        {
            return;
        }

        PushUIPanelToStack(uiName);

        AdjustUIPanelDepth(objUIPanel, nUIType);

        uiName.nUIType = nUIType;
    }

    /// <summary>
    /// Restores the registered type on a reused panel whose type was changed at run time.
    /// Unregistered panels, and panels already at their registered type, are left as they are.
    /// </summary>
    private void ResetUIPanelType(GameObject objUIPanel)
    {
        CUIName uiName = objUIPanel.GetComponent<CUIName>();
        if (null == uiName)
        {
            return;
        }

        CUINameRegister uiNameRegister = GetUINameRegisterByID(uiName.nUIID);
        if (null == uiNameRegister)
        {
            return;
        }
        if (uiName.nUIType == uiNameRegister.nUIType)
        {
            return;
        }

        ChangeUIPanelType(objUIPanel, uiNameRegister.nUIType);
    }
    /// <summary>
    /// 顶到最上面
    /// </summary>
    /// <param name="objUIPanel"></param>
    public void TopUIPanelDepth(GameObject objUIPanel)
    {
        CUIName uiName = objUIPanel.GetComponent<CUIName>();
        if (null == uiName)
        {
            return;
        }

        PushUIPanelToStack(uiName);

        AdjustUIPanelDepth(objUIPanel, uiName.nUIType);
    }

    //AdjustUISubPanelDepth : set the specific child panel to a specific depth inside the parent panel
    public void AdjustUISubPanelDepth(GameObject objUIPanel, GameObject objChildren, int nDepth)
    {
        UIPanel uiPanel = objUIPanel.GetComponent<UIPanel>();
        UIPanel uiChildrenPanel = objChildren.GetComponent<UIPanel>();
        if (null == uiPanel || null == uiChildrenPanel)
        {
            return;
        }

        if (nDepth > 99)
        {
            nDepth = 99;
        }
        uiChildrenPanel.depth = uiPanel.depth + nDepth;
    }

    /// <summary>
    /// Places the child in the last slot of the parent's band, at the parent's depth plus 99.
    /// </summary>
    public void TopUISubPanelDepth(GameObject objUIPanel, GameObject objChildren)
    {
        AdjustUISubPanelDepth(objUIPanel, objChildren, 99);
    }

    /// <summary>
    /// Moves a panel to an explicit depth and carries its child panels along. Each child's offset
    /// is measured from the parent's old base, which is its depth rounded down to a multiple of
    /// 100. A positive offset is wrapped modulo 100 and capped at 99. Example: parent at 10150 has
    /// base 10100; a child at 10160 has offset 60; with a new depth of 20000 the child goes to
    /// 20060. A child below the old base keeps its negative offset.
    /// </summary>
    private void AdjustUIPanelDepthWithDepth(GameObject objUIPanel, int nExplicitDepth)
    {
        if (objUIPanel == null)
        {
            return;
        }

        UIPanel uiPanel = objUIPanel.GetComponent<UIPanel>();
        if (null == uiPanel)
        {
            return;
        }

        // 计算当前面板基数
        int nBasePanelDepth = (uiPanel.depth / DEFAULT_UIPANEL_DEPTH_STEP) * DEFAULT_UIPANEL_DEPTH_STEP;
        // 计算新的基数
        int nNewPanelDepth = nExplicitDepth;

        // 赋值
        uiPanel.depth = nNewPanelDepth;//UI特效会覆盖最上面的Panel
        UIPanel[] childrenPanels = objUIPanel.GetComponentsInChildren<UIPanel>(true);
        foreach (UIPanel panel in childrenPanels)
        {
            if (panel.GetInstanceID() == uiPanel.GetInstanceID())
            {
                continue;
            }

            int nOffsetDepth = panel.depth - nBasePanelDepth;
            if (nOffsetDepth > 0)
            {
                nOffsetDepth = nOffsetDepth % DEFAULT_UIPANEL_DEPTH_STEP;
            }
            if (nOffsetDepth > 99)
            {
                nOffsetDepth = 99;
            }
            panel.depth = nNewPanelDepth + nOffsetDepth;
        }
    }

    /// <summary>
    /// Rebases the panel and its children the same way as AdjustUIPanelDepthWithDepth. The new
    /// depth comes from GetNextUIPanelDepth for the given type, so the panel lands one step above
    /// the deepest panel already of that type.
    /// </summary>
    private void AdjustUIPanelDepth(GameObject objUIPanel, int nUIType)
    {
        UIPanel uiPanel = objUIPanel.GetComponent<UIPanel>();
        if (null == uiPanel)
        {
            return;
        }

        int nBasePanelDepth = (uiPanel.depth / DEFAULT_UIPANEL_DEPTH_STEP) * DEFAULT_UIPANEL_DEPTH_STEP;
        int nNewPanelDepth = GetNextUIPanelDepth(nUIType);

        uiPanel.depth = nNewPanelDepth;
        UIPanel[] childrenPanels = objUIPanel.GetComponentsInChildren<UIPanel>(true);
        foreach (UIPanel panel in childrenPanels)
        {
            if (panel.GetInstanceID() == uiPanel.GetInstanceID())
            {
                continue;
            }

            int nOffsetDepth = panel.depth - nBasePanelDepth;
            if (nOffsetDepth > 0)
            {
                nOffsetDepth = nOffsetDepth % DEFAULT_UIPANEL_DEPTH_STEP;
            }
            if (nOffsetDepth > 99)
            {
                nOffsetDepth = 99;
            }
            panel.depth = nNewPanelDepth + nOffsetDepth;
        }
    }

    /// <summary>
    /// Anchors are refreshed even when the position did not change. A null panel makes the whole
    /// call a no-op.
    /// </summary>
    private void UpdateUIPanelPos(GameObject objUIPanel, Vector3 vPos)
    {
        if (objUIPanel != null)
        {
            objUIPanel.transform.localPosition = vPos;// UIPanel如果不先归零好像会出现锚点错位问题
        }
        UpdateAnchors(objUIPanel);
    }

    /// <summary>
    /// Visits every widget under the panel, inactive ones included, and resets only the anchored
    /// ones.
    /// </summary>
    public void UpdateAnchors(GameObject objUIPanel)
    {
        if (null == objUIPanel)
        {
            return;
        }

        UIWidget[] uiWidgets = objUIPanel.GetComponentsInChildren<UIWidget>(true);
        if (uiWidgets != null)
        {
            foreach (UIWidget uiWidget in uiWidgets)
            {
                if (uiWidget.isAnchored)
                {
                    uiWidget.ResetAndUpdateAnchors();//ResetAndUpdateAnchors()虽然开销不小，但是UpdateAnchors()在高分辨率设备会出现一些位置显示异常
                }
            }
        }
    }

    /// <summary>
    /// Only normal and top panels are stacked, and the listed ids are excluded even then, so
    /// closing them never changes what PopUIPanel returns to. An id already on the stack is moved
    /// to the end rather than added twice. Example: stack A, B, C and push B gives A, C, B.
    /// </summary>
    private void PushUIPanelToStack(CUIName uiName)
    {
        if (null == uiName)
        {
            return;
        }
        if (uiName.nUIType != (int)UI_TYPE.UI_TYPE_NORMAL && uiName.nUIType != (int)UI_TYPE.UI_TYPE_TOP)
        {
            return;
        }

        switch (uiName.nUIID)
        {
            case CUIIDDefine.UI_COMMON_BUY_TIMES_PANEL:
            case CUIIDDefine.UI_COMMON_CLEAR_CD_TIME_PANEL:
            case CUIIDDefine.UI_COMMON_COST_PANEL:
            case CUIIDDefine.UI_COMMON_CONFIRM_ITEM_PANEL_ID:
            case CUIIDDefine.UI_COMMON_CONFIRM_PANEL_ID:
            case UIWidgetDefine.UIID_STRENGTH_BUY_PANEL:
            case CUIIDDefine.UI_COMMON_NORMAL_BUY_PANEL:
            case CUIIDDefine.UI_HONOR_BUY_PANEL_ID:
            case UIWidgetDefine.UIID_PLAYER_ACTOR_PANEL:
            case UIWidgetDefine.UIID_MESSAGE_FLOAT_PANEL:
            case UIWidgetDefine.UIID_PROACTIVE_BUY_PANEL:
            case CUIIDDefine.UI_PAY_PANEL:
            case CUIIDDefine.UI_TREASURE_ITEM_INFO_PANEL_ID:
            case UIWidgetDefine.UIID_MONEY_BUY_PANEL:
            case CUIIDDefine.UI_DRAMA_DIALOG_PANEL_ID:
            case CUIIDDefine.UI_VIP_LEVEL_UP_PANEL:
                {
                    return; // don't need add to stack
                }
        }

        if (lstUIPanelCallStack.Contains(uiName.nUIID))
        {
            lstUIPanelCallStack.Remove(uiName.nUIID);
        }
        lstUIPanelCallStack.Add(uiName.nUIID);
    }

    /// <summary>
    /// Closes the panel whose id is last on the call stack. If that id has no live panel,
    /// PopUIPanel receives null, which only tidies the stack and restores whatever lies beneath.
    /// </summary>
    public void PopTopUIPanel()
    {
        bool bResult = (lstUIPanelCallStack.Count > 0);
        if (!bResult)
        {
            return;
        }

        int nTopUIID = lstUIPanelCallStack[lstUIPanelCallStack.Count - 1];
        GameObject objDestroy = GetUIPanelByID(nTopUIID);
        PopUIPanel(objDestroy);
    }

    public int GetUIPanelStackCount()
    {
        return lstUIPanelCallStack.Count;
    }

    /// <summary>
    /// Destroys a panel and shows what should come next. Stale ids are removed from the stack
    /// first. If the stack is then empty, the current scene's main HUD is requested, unless a
    /// normal panel waits in the visible load queue. Otherwise the topmost live stacked panel is
    /// shown again without ShowUIToScreen, and the HUD top and background parts are reattached to
    /// the highest stacked panel that asks for them.
    /// </summary>
    public void PopUIPanel(GameObject objDestroy)
    {
        if (objDestroy != null)
        {
            HidePanelLoadingPanel();
        }

        List<int> lstCleanFlag = new List<int>();
        foreach (int n in lstUIPanelCallStack)
        {
            GameObject objTemp = GetUIPanelByID(n);
            if (null == objTemp)
            {
                lstCleanFlag.Add(n);
            }
        }
        foreach (int n in lstCleanFlag)
        {
            lstUIPanelCallStack.Remove(n);
        }

        // Captured before DestroyUI, which removes the destroyed id from the stack. True means
        // this pop closes the last stacked panel; false means the stack was already empty, in
        // which case no HUD is requested.
        bool bVisiable = (lstUIPanelCallStack.Count > 0);

        DestroyUI(objDestroy);
            
        if (lstUIPanelCallStack.Count <= 0)
        {
            // pop默认主界面
            if (bVisiable)
            {
                // 判断依赖HUD的面板是否需要处理
                bool bNormalPanel = false;
                // A normal panel still queued for a visible load is about to take over the screen,
                // so the main HUD is not requested in that case.
                foreach (int n in lstLoadToSceneUIPanel)
                {
                    CUINameRegister uiNameReg = GetUINameRegisterByID(n);
                    if (null != uiNameReg)
                    {
                        if (uiNameReg.nUIType == (int)UI_TYPE.UI_TYPE_NORMAL)
                        {
                            bNormalPanel = true;
                        }
                    }
                }

                if (!bNormalPanel)
                {
                    if (Singleton<CSceneManager>.singleton.IsInWorldScene())
                    {
                        EventDispatcher.GameWorld.DispatchEvent("strShowMainHUDMainPanel");
                    }
                    else if (Singleton<CSceneManager>.singleton.IsInMinScene())
                    {
                        EventDispatcher.GameWorld.DispatchEvent("strShowMinHUDMainPanel");
                    }
                    else if (Singleton<CSceneManager>.singleton.IsInFamilyScene())
                    {
                        EventDispatcher.GameWorld.DispatchEvent("strShowFamilyHUDMainPanel");
                    }
					else if (Singleton<CSceneManager>.singleton.IsInGuildWarScene())
					{
						EventDispatcher.GameWorld.DispatchEvent("show_guild_war_hud_main_panel");
					}

                    CNewbieGuideManager.singleton.CheckAndShowNewbieGuideWidget();
                }
            }
            return;
        }

        int nVisiableUIID = 0;
        // Walks down from the top, discarding ids whose panel is gone, until one live panel is
        // found and shown.
        while (lstUIPanelCallStack.Count > 0)
        {
            int nTempUIID = lstUIPanelCallStack[lstUIPanelCallStack.Count - 1];

            GameObject objTop = GetUIPanelByID(nTempUIID);
            if (null != objTop)
            {
                nVisiableUIID = nTempUIID;
                ShowUIByID(nTempUIID, true);
                EventDispatcher.GameWorld.DispatchEvent("UpdateUIPanel", nTempUIID, objTop);
                break;
            }
            else
            {
                lstUIPanelCallStack.RemoveAt(lstUIPanelCallStack.Count - 1);
            }
        }

        // Reset HUD
        if (!IsUIPanelVisiableByID(UIWidgetDefine.UIID_MAIN_HUD_TOP_PANEL) && nVisiableUIID != 0)
        {
            for (int n = lstUIPanelCallStack.Count - 1; n >= 0; --n)
            {
                CheckAndShowHUDTopPanel(lstUIPanelCallStack[n]);
                if (IsUIPanelVisiableByID(UIWidgetDefine.UIID_MAIN_HUD_TOP_PANEL))
                {
                    break;
                }
            }
        }
        if (!IsUIPanelVisiableByID(UIWidgetDefine.UIID_MAIN_HUD_BACKGROUND_PANEL) && nVisiableUIID != 0)
        {
            for (int n = lstUIPanelCallStack.Count - 1; n >= 0; --n)
            {
                CheckAndShowHUDBackgroundPanel(lstUIPanelCallStack[n]);
                if (IsUIPanelVisiableByID(UIWidgetDefine.UIID_MAIN_HUD_BACKGROUND_PANEL))
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the depth for a new or raised panel of a type: one step above the deepest existing
    /// panel of that type, with a floor per type. The floors are 1000 for normal HUD, 100000 for
    /// top, 200000 for tip, 300000 for HUD tip, 400000 for loading, and 10000 for normal and
    /// anything else. Battle panels count as normal in the scan, and the HUD top panel is ignored.
    /// Example: normal panels at 10100 and 10300 give 10400; with no normal panels the result is
    /// 10100.
    /// </summary>
    private int GetNextUIPanelDepth(int nUIType)
    {
        int nDepth = 0;
        if (nUIType == (int)UI_TYPE.UI_TYPE_NORMAL_HUD)
        {
            nDepth = 1000;
        }
        else if (nUIType == (int)UI_TYPE.UI_TYPE_TOP)
        {
            nDepth = 100000;
        }
        else if (nUIType == (int)UI_TYPE.UI_TYPE_LOADING)
        {
            nDepth = 400000;
        }
        else if (nUIType == (int)UI_TYPE.UI_TYPE_TIP)
        {
            nDepth = 200000;
        }
        else if (nUIType == (int)UI_TYPE.UI_TYPE_HUD_TIP)
        {
            nDepth = 300000;
        }
        else
        {
            nDepth = 10000;
        }

        int nFindType = nUIType;
        if (nFindType == (int)UI_TYPE.UI_TYPE_BATTLE)
        {
            nFindType = (int)UI_TYPE.UI_TYPE_NORMAL;
        }
        foreach (KeyValuePair<int, GameObject> kvp in dictUIPanel)
        {
            GameObject objUIPanel = kvp.Value;
            if (null == objUIPanel)
            {
                continue;
            }
            CUIName uiName = objUIPanel.GetComponent<CUIName>();
            UIPanel uiPanel = objUIPanel.GetComponent<UIPanel>();
            if (null == uiName || null == uiPanel)
            {
                continue;
            }
            //在某些时候不能以depth最大的面板为准，这时候零时解决
            if (uiName.nUIID == UIWidgetDefine.UIID_MAIN_HUD_TOP_PANEL)
            {
                continue;
            }
            int nUITempType = uiName.nUIType;
            if (nUITempType == (int)UI_TYPE.UI_TYPE_BATTLE)
            {
                nUITempType = (int)UI_TYPE.UI_TYPE_NORMAL;
            }
            if (nUITempType == nFindType && uiPanel.depth > nDepth)
            {
                nDepth = uiPanel.depth;
            }
        }

        nDepth += DEFAULT_UIPANEL_DEPTH_STEP; // DEFAULT
        return nDepth;
    }

    /// <summary>
    /// Reapplies the SaveScenePanel snapshot once the panels exist again, in ascending saved depth.
    /// Panels that were active and at zero are shown with ShowUIByID, which sends ShowUIToScreen
    /// and the HUD checks. All others only get their active flag and their parked or zero position
    /// back, with no events. Ids without a live panel are skipped.
    /// </summary>
    public void RecoverScenePanel()
    {
        List<CUIRecoverPanel> lstRecoverPanel = new List<CUIRecoverPanel>();// 增加排序机制【防止UI面版层级不正确看见还有其它UI面版处于开启状态】
        foreach (KeyValuePair<int, CUIRecoverPanel> kvp in dictScenePanel)
        {
            if (kvp.Value != null)
            {
                lstRecoverPanel.Add(kvp.Value);
            }
        }
        lstRecoverPanel.Sort(SortUIPanelByDepth);

        foreach (CUIRecoverPanel recoverPanel in lstRecoverPanel)
        {
            bool bShow = recoverPanel.bShow;
            bool bDisabelPos = recoverPanel.bDisabelPos;
            if (bShow && !bDisabelPos)
            {
                ShowUIByID(recoverPanel.nUIID);
            }
            else
            {
                if (dictUIPanel.ContainsKey(recoverPanel.nUIID))
                {
                    GameObject objUIPanel = dictUIPanel[recoverPanel.nUIID];
                    if (objUIPanel != null)
                    {
                        if (bShow)
                        {
                            if (!objUIPanel.activeSelf)
                            {
                                objUIPanel.SetActive(true);
                            }
                        }
                        else
                        {
                            if (objUIPanel.activeSelf)
                            {
                                objUIPanel.SetActive(false);
                            }
                        }
                        if (bDisabelPos)
                        {
                            UpdateUIPanelPos(objUIPanel, POS_PANEL_DISABLE_LOAD);
                        }
                        else
                        {
                            UpdateUIPanelPos(objUIPanel, Vector3.zero);
                        }
                    }
                }
            }
        }
        dictScenePanel.Clear();
        lstRecoverScenePanel.Clear();
        // The saved stack replaces the live one completely, so panels stacked after SaveScenePanel
        // drop out of it.
        lstUIPanelCallStack.Clear();
        lstUIPanelCallStack.AddRange(lstRecoverUIPanelCallStack);
    }

    //增加对单个场景中UI面板的排序[防止同一面版在有动态加载并隐藏/显示时导致UI面板层级错乱]
    public int SortUIPanelByDepth(CUIRecoverPanel t1, CUIRecoverPanel t2)
    {
        if (t1.nDepth < t2.nDepth)
            return -1;
        if (t1.nDepth > t2.nDepth)
            return 1;
        return 0;
    }

    /// <summary>
    /// Drops snapshot records, and their saved stack entries, for panels whose registered type
    /// matches, except the listed ids. Ids without a registration are kept. DestroyUIByType calls
    /// it so that panels it destroyed are not restored after a scene switch.
    /// </summary>
    public void ClearRecoverScenePanelByType(UI_TYPE nUIType, List<int> lstExceptUIPanelID)
    {
        List<int> lstCleanFlag = new List<int>();
        foreach (KeyValuePair<int, CUIRecoverPanel> kvp in dictScenePanel)
        {
            CUIRecoverPanel recoverPanel = kvp.Value;
            if (null == recoverPanel)
            {
                continue;
            }
            if (null != lstExceptUIPanelID)
            {
                if (lstExceptUIPanelID.Contains(recoverPanel.nUIID))
                {
                    continue;
                }
            }

            CUINameRegister uiNameRegister = GetUINameRegisterByID(recoverPanel.nUIID);
            if (null == uiNameRegister)
            {
                continue;
            }
            if (uiNameRegister.nUIType != (int)nUIType)
            {
                continue;
            }

            lstCleanFlag.Add(uiNameRegister.nUIID);
        }

        foreach (int n in lstCleanFlag)
        {
            dictScenePanel.Remove(n);
            lstRecoverUIPanelCallStack.Remove(n);
        }
    }

    public void ClearRecoverScenePanelByType(UI_TYPE nUIType)
    {
        ClearRecoverScenePanelByType(nUIType, null);
    }

    /// <summary>
    /// Appends to the saved call stack only. No snapshot record is created, so after
    /// RecoverScenePanel the id affects stack order, but nothing is shown for it.
    /// </summary>
    public void AddRecoverScenePanelByID(int nUIID)
    {
        lstRecoverUIPanelCallStack.Add(nUIID);
    }

    /// <summary>
    /// Overrides the snapshot so the main HUD comes back visible and the actor, HUD background and
    /// HUD top panels come back hidden. Records are created for any of them that were not saved.
    /// </summary>
    public void ResetHudRecoverScenePanel()
    {
        // 强行设置HUD可见
        CheckInRecoverScenePanel(UIWidgetDefine.UIID_MAIN_HUD_MAIN_PANEL, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_FORCE_SHOW);

        // 强行设置HUD不可见
        CheckInRecoverScenePanel(UIWidgetDefine.UIID_PLAYER_ACTOR_PANEL, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_FORCE_HIDE);
        CheckInRecoverScenePanel(UIWidgetDefine.UIID_MAIN_HUD_BACKGROUND_PANEL, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_FORCE_HIDE);
        CheckInRecoverScenePanel(UIWidgetDefine.UIID_MAIN_HUD_TOP_PANEL, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_FORCE_HIDE);
    }

    /// <summary>
    /// Copies the snapshot into a list sorted by saved depth and starts the reload chain.
    /// OnRecoverScenePanel takes one id and RecoverLoadUIPanelToScene reuses or loads it. The
    /// RecoverLoadUILoadEvent that follows comes back through OnRecoverLoadUIComplete for the next
    /// id, and RecoverAllUILoadEvent fires when the list is empty.
    /// </summary>
    public void PreRecoverScenePanel()
    {
        lstRecoverScenePanel = new List<KeyValuePair<int, CUIRecoverPanel>>(dictScenePanel);
        lstRecoverScenePanel.Sort(delegate(KeyValuePair<int, CUIRecoverPanel> s1, KeyValuePair<int, CUIRecoverPanel> s2) { return s1.Value.nDepth.CompareTo(s2.Value.nDepth); });

        OnRecoverScenePanel();
    }

    public bool IsInRecoverScenePanel(int nUIID)
    {
        if (dictScenePanel.ContainsKey(nUIID))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True while any panel coroutine is between its start trigger and its end or error trigger.
    /// </summary>
    public bool IsLoadingUI()
    {
        if (setLoadingUI.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IsVisiableRecoverScenePanel(int nUIID)
    {
        if (dictScenePanel.ContainsKey(nUIID))
        {
            CUIRecoverPanel recoverPanel = dictScenePanel[nUIID];
            if (recoverPanel != null)
            {
                return recoverPanel.bShow;
            }
        }
        return false;
    }

    /// <summary>
    /// Forces the saved visibility of one panel. An existing record only has bShow set by
    /// FORCE_SHOW or FORCE_HIDE. A missing record is created with bShow true only for FORCE_SHOW.
    /// Normal and top types then get the next free depth of their type and are appended to the
    /// saved stack, so they are reopened above the others; other types keep depth 0.
    /// </summary>
    public void CheckInRecoverScenePanel(int nUIID, UI_RECOVER_SCENE_PANEL_TYPE nShowType)
    {
        if (dictScenePanel.ContainsKey(nUIID))
        {
            CUIRecoverPanel recoverPanel = dictScenePanel[nUIID];
            if (recoverPanel != null)
            {
                if (nShowType == UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_FORCE_SHOW)
                {
                    // 强行显示
                    recoverPanel.bShow = true;
                }
                else if (nShowType == UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_FORCE_HIDE)
                {
                    // 强行隐藏
                    recoverPanel.bShow = false;
                }
            }
        }
        else
        {
            CUIRecoverPanel recoverPanel = new CUIRecoverPanel();
            recoverPanel.nUIID = nUIID;
            recoverPanel.nDepth = 0;
            if (nShowType == UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_FORCE_SHOW)
            {
                // 强行显示
                recoverPanel.bShow = true;
            }
            else
            {
                recoverPanel.bShow = false;
            }

            dictScenePanel[nUIID] = recoverPanel;

            // GetUITypeByID returns normal for unregistered ids, so an unknown id is treated as a
            // stacked panel here.
            int nType = GetUITypeByID(nUIID);
            if (nType == (int)UI_TYPE.UI_TYPE_NORMAL || nType == (int)UI_TYPE.UI_TYPE_TOP)
            {
                recoverPanel.nDepth = GetNextUIPanelDepth(nType);
                lstRecoverUIPanelCallStack.Add(nUIID);
            }
        }
    }

    /// <summary>
    /// Takes the lowest-depth remaining record each time it is called.
    /// </summary>
    private void OnRecoverScenePanel()
    {
        if (lstRecoverScenePanel.Count <= 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("RecoverAllUILoadEvent", new object[] { "RecoverAllUILoadEvent" });
            return;
        }


        KeyValuePair<int, CUIRecoverPanel> kvp = lstRecoverScenePanel[0];
        lstRecoverScenePanel.RemoveAt(0);

        int nUIID = kvp.Key;
        RecoverLoadUIPanelToScene(nUIID);
    }
    #endregion [Scene Recover]

    #region UINameRegister

    /// <summary>
    /// Adds an id's registration, or overwrites it. A repeated id logs an error but still replaces
    /// the type, name and HUD types of the existing record. The changes affect later loads only;
    /// panels already loaded keep the values copied into their CUIName.
    /// </summary>
    public void RegisterUIName(int nUIID, int nUIType, string strUIName, int nUIHUDTopPanelType = (int)UI_HUD_TOP_PANEL_TYPE.UI_HUD_TOP_PANEL_TYPE_NONE, int nUIHUDBackgroundPanelType = (int)UI_HUD_BACKGROUND_PANEL_TYPE.UI_HUD_BACKGROUND_PANEL_TYPE_NONE)
    {
        if (dictUINameRegister.ContainsKey(nUIID))
        {
            UnityEngine.Debug.LogError("UIID Repeat:" + nUIID);

            CUINameRegister uiNameRegister = dictUINameRegister[nUIID];
            uiNameRegister.nUIType = nUIType;
            uiNameRegister.nUIHUDTopPanelType = nUIHUDTopPanelType;
            uiNameRegister.nUIHUDBackgroundPanelType = nUIHUDBackgroundPanelType;
            uiNameRegister.strUIName = strUIName;

            return;
        }

        CUINameRegister uiNameRegisterNew = new CUINameRegister();
        uiNameRegisterNew.nUIID = nUIID;
        uiNameRegisterNew.nUIType = nUIType;
        uiNameRegisterNew.nUIHUDTopPanelType = nUIHUDTopPanelType;
        uiNameRegisterNew.nUIHUDBackgroundPanelType = nUIHUDBackgroundPanelType;
        uiNameRegisterNew.strUIName = strUIName;

        dictUINameRegister[nUIID] = uiNameRegisterNew;
    }

    public CUINameRegister GetUINameRegisterByID(int nID)
    {
        if (dictUINameRegister.ContainsKey(nID))
        {
            return dictUINameRegister[nID];
        }

        return null;
    }

    /// <summary>
    /// Unregistered ids count as normal.
    /// </summary>
    public int GetUITypeByID(int nID)
    {
        CUINameRegister uiNameRegister = GetUINameRegisterByID(nID);
        if (null != uiNameRegister)
        {
            return uiNameRegister.nUIType;
        }

        return (int)UI_TYPE.UI_TYPE_NORMAL;
    }

    /// <summary>
    /// Reads the panel's current type, which can differ from the registered one after
    /// ChangeUIPanelType. A panel without CUIName counts as normal.
    /// </summary>
    public int GetUITypeByPanel(GameObject goUIPanel)
    {
        CUIName cUIName = goUIPanel.GetComponent<CUIName>();
        if(cUIName != null)
        {
            return cUIName.nUIType;
        }
        return (int)UI_TYPE.UI_TYPE_NORMAL;
    }

    #endregion

    #region Ui Load
    /// <summary>
    /// Queues a visible load. Queuing an id again moves it to the end rather than adding it twice.
    /// Clearing its tip mark keeps a tip that is reopened during a click from being destroyed by
    /// OnUIPostfixClick.
    /// </summary>
    public void LoadUIPanelToScene(int nUIID)
    {
        ClearTipUIPanelDestroy(nUIID);

        //保存最近一次加载的UI面板ID
        nLastLoadUIPanelID = nUIID;

        lstLoadToSceneUIPanel.Remove(nUIID);
        lstLoadToSceneUIPanel.Add(nUIID);
    }

    // delay加载UI，确保announce Load complete总是在最后
    public void DelayLoadUIPanelToScene(int nUIID)
    {
        // The panel is loaded and kept parked off screen, and the loading indicator stays pending.
        // It moves on screen only after the caller reports readiness through DelayLoadUIPanelDone,
        // which Update finishes on the next frame.
        ClearTipUIPanelDestroy(nUIID);

        //保存最近一次加载的UI面板ID
        nLastLoadUIPanelID = nUIID;

        lstDelayLoadToSceneUIPanel.Remove(nUIID);
        lstDelayLoadToSceneUIPanel.Add(nUIID);
    }

    //预加载UI增改
    public void PreLoadUIPanelToScene(int nUIID)
    {
        // The panel is loaded and parked. The PreLoadUIComplete event raised at the end sets the
        // preload handoff and sends the per-id event from GetPreLoadUILoadEventString; Update then
        // sends PreLoadUICompleteDone on the next frame.
        ClearTipUIPanelDestroy(nUIID);

        //保存最近一次加载的UI面板ID
        nLastLoadUIPanelID = nUIID;

        lstPreLoadToSceneUIPanel.Remove(nUIID);
        lstPreLoadToSceneUIPanel.Add(nUIID);
    }

    /// <summary>
    /// Step of the recovery chain. An existing panel is activated, parked and reported at once;
    /// otherwise the id is queued and the load coroutine raises RecoverLoadUILoadEvent when done.
    /// Either way the panel ends up parked, and RecoverScenePanel later sets its final visibility.
    /// </summary>
    public void RecoverLoadUIPanelToScene(int nUIID)
    {
        GameObject objUIPanel = GetUIPanelByID(nUIID);
        if (null != objUIPanel)
        {
            if (!objUIPanel.activeSelf)
            {
                objUIPanel.SetActive(true);
            }
            UpdateUIPanelPos(objUIPanel, POS_PANEL_DISABLE_LOAD);
            EventDispatcher.GameWorld.DispatchEvent("LoadUIComplete", nUIID, objUIPanel, 0);
            EventDispatcher.GameWorld.DispatchEvent("RecoverLoadUILoadEvent", nUIID, objUIPanel);
            return;
        }

        lstRecoverLoadToSceneUIPanel.Remove(nUIID);
        lstRecoverLoadToSceneUIPanel.Add(nUIID);
    }

    /// <summary>
    ///  加载UI特效
    /// </summary>
    /// <param name="strEffectName"></param>
    /// <returns>Load Number</returns>
    public int LoadUIEffectToScene(string strEffectName)
    {
        // Without a parent, LoadUIEffect puts the instance under the effect root, or under the UI
        // root if there is no effect root, and marks it top.
        return LoadUIEffectToScene(null, strEffectName, true);
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    /// <param name="goParent"></param>
    /// <param name="strEffectName"></param>
    /// <returns> Load Number</returns>
    public int LoadUIEffectToScene(GameObject goParent, string strEffectName, bool bTop = false)
    {
        // Post-increment, so the first request gets 0. The returned value is the counter modulo
        // 2100000000.
        int nLoadNumber = nUIEffecLoadNumber++ % 2100000000;// 2147483647
        CUIEffectLoad effectLoad = new CUIEffectLoad();
        effectLoad.goParent = goParent;
        effectLoad.strUIEffectName = strEffectName;
        effectLoad.bTop = bTop;
        effectLoad.nLoadNumber = nLoadNumber;
        lstLoadUIEffectToScene.Add(effectLoad);

        return nLoadNumber;
    }
    /// <summary>
    /// 检测是否需要重连
    /// </summary>
    private void OnCheckConectServerState()
    {
        if (CGameApp.singleton.IsGamePause())
        {
            return;
        }
        if (CData.playerInfo.CheckDisconnectServer())
        {
            CNewbieGuideManager.singleton.SaveNewbieStepByDisconnect();//记录新手引导状态存档

            EventDispatcher.GameWorld.DispatchEvent("clientDisconnet");

            //增加对新手引导断开服务器的处理
            if (CNewbieGuideManager.singleton.IsNewbieGuideChooseName() && CNewbieGuideManager.singleton.IsNewbieGuideDuplicate())
            {
                if (Singleton<CSceneManager>.singleton.IsInLoadingScene())
                {
                    CData.playerInfo.TryToReConnectServer();  // 设置重联状态
                    bForceLoadCompleteByDisconnect = true;
                    CLoadingManager.singleton.ForceLoadComplete();
                }
                else if (Singleton<CSceneManager>.singleton.IsInLoginScene())
                {
                    CData.playerInfo.TryToReConnectServer();  // 设置重联状态
                    bForceLoadCompleteByDisconnect = false;
                    CUIPanelContral.ShowTipByKey("loginServerError");
                }
                else
                {
                    CData.playerInfo.TryToReConnectServer();  // 设置重联状态
                    bForceLoadCompleteByDisconnect = false;
                    CUIPanelContral.ShowReConnectServerPanel();
                }
            }
            else
            {
                bForceLoadCompleteByDisconnect = false;
                CUIPanelContral.ShowTipByKey("loginServerError");

                CData.playerInfo.TryToReConnectServer();  // 设置重联状态

                CSDKInterface.singleton.Logout();
            }
        }
    }

    /// <summary>
    /// Starts at most one item per call, taking the first entry of the highest-priority queue that
    /// is not empty. Example: with two visible loads and one preload queued, the next three calls
    /// start the two visible loads and then the preload. The flags select LoadUIPanel's path:
    /// visible uses true, false; delayed uses true, true; preload and recover use false, false with
    /// their completion event names.
    /// </summary>
    private void OnCheckAndLoadUIPanel()
    {
        if (lstLoadToSceneUIPanel.Count > 0)
        {
            int nUIID = lstLoadToSceneUIPanel[0];
            lstLoadToSceneUIPanel.RemoveAt(0);
            OnLoadUIPanel(nUIID, true);

            return;
        }

        if (lstDelayLoadToSceneUIPanel.Count > 0)
        {
            int nUIID = lstDelayLoadToSceneUIPanel[0];
            lstDelayLoadToSceneUIPanel.RemoveAt(0);
            OnLoadUIPanel(nUIID, true, true, "DelayLoadUIComplete");

            return;
        }

        if (lstPreLoadToSceneUIPanel.Count > 0)
        {
            int nUIID = lstPreLoadToSceneUIPanel[0];
            lstPreLoadToSceneUIPanel.RemoveAt(0);
            OnLoadUIPanel(nUIID, false, false, "PreLoadUIComplete");

            return;
        }

        if (lstRecoverLoadToSceneUIPanel.Count > 0)
        {
            int nUIID = lstRecoverLoadToSceneUIPanel[0];
            lstRecoverLoadToSceneUIPanel.RemoveAt(0);
            OnLoadUIPanel(nUIID, false, false, "RecoverLoadUILoadEvent");

            return;
        }

        if (lstLoadUIEffectToScene.Count > 0)
        {
            CUIEffectLoad loadEffect = lstLoadUIEffectToScene[0];
            lstLoadUIEffectToScene.RemoveAt(0);
            OnLoadUIEffect(loadEffect);

            return;
        }
    }

    /// <summary>
    /// Trims the font and atlas cache every sixtieth frame outside loading scenes. Protected names
    /// are skipped, and entries unused for more than 30 seconds are removed. Of the remaining
    /// entries, the first two in enumeration order are kept and the rest removed. Example: five
    /// fresh entries A to E means A and B stay while C, D and E go. LoadUIPanel refreshes fTime
    /// whenever it reuses an entry.
    /// </summary>
    private void OnCheckResInfOutDate()
    {
        if (Time.frameCount % DEFAULT_UPDATE_FRAME_RATE != 0)
        {
            return;
        }
        if (Singleton<CSceneManager>.singleton.IsInLoadingScene())
        {
            return;
        }

        float fCurTime = Time.time;
        List<string> lstDeleteEntities = null;
        List<string> lstCacheEntities = null;
        foreach (KeyValuePair<string, CUIResInfo> kvp in dictResInfo)
        {
            CUIResInfo uiResInfo = kvp.Value;
            // IndexOf returning 0 means the name starts with the prefix.
            if (uiResInfo.strResName.IndexOf("UICommon") == 0)
            {
                continue;
            }
            if (uiResInfo.strResName.IndexOf(FONT_DEFAULT_NAME) == 0)
            {
                continue;
            }

            if (fCurTime - uiResInfo.fTime > MAX_UIRESIFNO_CACHE_TIME)
            {
                if (null == lstDeleteEntities)
                {
                    lstDeleteEntities = new List<string>();
                }
                lstDeleteEntities.Add(kvp.Key);
            }
            else
            {
                if (null == lstCacheEntities)
                {
                    lstCacheEntities = new List<string>();
                }
                lstCacheEntities.Add(kvp.Key);
            }
        }

        if (null != lstCacheEntities && lstCacheEntities.Count > MAX_UIRESIFNO_CACHE_AMOUNT)
        {
            lstCacheEntities.RemoveRange(0, MAX_UIRESIFNO_CACHE_AMOUNT);

            foreach (string strKey in lstCacheEntities)
            {
                if (null == lstDeleteEntities)
                {
                    lstDeleteEntities = new List<string>();
                }
                lstDeleteEntities.Add(strKey);
            }
        }

        if (null != lstDeleteEntities)
        {
            int nDeleteAmount = lstDeleteEntities.Count;
            for (int i = 0; i < nDeleteAmount; ++i)
            {
                dictResInfo.Remove(lstDeleteEntities[i]);
            }
        }
    }

    /// <summary>
    /// An unregistered id is logged and dropped, so no completion event is raised for it.
    /// </summary>
    private void OnLoadUIPanel(int nUIID, bool bVisiable, bool bDelaye = false, string strCompleteEvent = "")
    {
        CUINameRegister uiNameRegister = GetUINameRegisterByID(nUIID);
        if (null == uiNameRegister)
        {
            UnityEngine.Debug.LogError("OnLoadUIPanel Panel Not Register: " + nUIID);
            return;
        }
        
        StartCoroutine(LoadUIPanel(uiNameRegister, bVisiable, bDelaye, strCompleteEvent));
    }

    /// <summary>
    /// Produces one panel instance and reports it. An existing panel is reused along the delayed,
    /// visible or silent path. Otherwise the prefab comes from dictUIInfo or from a downloaded .gui
    /// bundle, is instantiated and tagged with a CUIName. Label fonts, sprite atlases, textures and
    /// effects are then resolved one download at a time. Finally the panel is parented, given its
    /// depth and recorded. LoadUIComplete comes first, then the caller's event, then
    /// LoadUILateComplete.
    /// </summary>
    IEnumerator LoadUIPanel(CUINameRegister uiNameRegister, bool bVisiable, bool bDelaye, string strCompleteEvent)
    {
        if (null != uiNameRegister)
        {
            int nUIID = uiNameRegister.nUIID;
            int nUIType = uiNameRegister.nUIType;
            int nUIHUDTopPanelType = uiNameRegister.nUIHUDTopPanelType;
            int nUIHUDBackgroundPanelType = uiNameRegister.nUIHUDBackgroundPanelType;
            string strUIName = uiNameRegister.strUIName;

            // 先在列表中找
            GameObject objExist = GetUIPanelByID(nUIID);
            if (null != objExist)
            {
                // Delayed reuse starts the indicator timer, parks the panel and reports delay flag
                // 1. The caller must still call DelayLoadUIPanelDone to bring the panel on screen.
                if (bDelaye)
                {
                    RecordTimeOpenPanelReq();
                    if (!objExist.activeSelf)
                    {
                        objExist.SetActive(true);
                    }

                    UpdateUIPanelPos(objExist, POS_PANEL_DISABLE_LOAD);
                    ResetUIPanelType(objExist);
                    TopUIPanelDepth(objExist);

                    EventDispatcher.GameWorld.DispatchEvent("LoadUIComplete", nUIID, objExist, 1);
                    EventDispatcher.GameWorld.DispatchEvent("DelayLoadUIComplete", nUIID, objExist);
                }
                else if (bVisiable)
                {
                    // Visible reuse finishes everything here, including the HUD parts and
                    // ShowUIToScreen, instead of going through the Update handoff.
                    if (!objExist.activeSelf)
                    {
                        objExist.SetActive(true);
                    }

                    UpdateUIPanelPos(objExist, Vector3.zero);
                    ResetUIPanelType(objExist);
                    TopUIPanelDepth(objExist);
                    CheckAndShowHUDTopPanel(nUIID);
                    CheckAndShowHUDBackgroundPanel(nUIID);

                    EventDispatcher.GameWorld.DispatchEvent("LoadUIComplete", nUIID, objExist, 0);
                    EventDispatcher.GameWorld.DispatchEvent("ShowUIToScreen", nUIID);
                    CNewbieGuideManager.singleton.CheckAndShowNewbieGuideWidget();
                }
                else
                {
                    // Preload and recover reuse: the panel is parked and reported under the
                    // caller's event name.
                    if (!objExist.activeSelf)
                    {
                        objExist.SetActive(true);
                    }
                    UpdateUIPanelPos(objExist, POS_PANEL_DISABLE_LOAD);
                    ResetUIPanelType(objExist);
                    TopUIPanelDepth(objExist);
                    EventDispatcher.GameWorld.DispatchEvent("LoadUIComplete", nUIID, objExist, 0);
                    EventDispatcher.GameWorld.DispatchEvent(strCompleteEvent, nUIID, objExist);
                }
                yield break;
            }
            else if (setLoadingUI.Contains(nUIID))//防止重复加载
            {
                yield break;
            }

            // Panels of the same type that are still loading are not yet in dictUIPanel, so
            // GetNextUIPanelDepth cannot see them. One extra step per such load keeps concurrent
            // loads from getting the same depth. Example: a scan result of 10300 with two normal
            // loads in flight gives 10500.
            int nPanelDepth = GetNextUIPanelDepth(nUIType);
            HashSet<int>.Enumerator it = setLoadingUI.GetEnumerator();
            while (it.MoveNext())
            {
                int value = it.Current;
                int nTempUIType = GetUITypeByID(value);
                if (nTempUIType == (int)UI_TYPE.UI_TYPE_BATTLE)
                {
                    nTempUIType = (int)UI_TYPE.UI_TYPE_NORMAL;
                }
                int nPassUIType = nUIType;
                if (nPassUIType == (int)UI_TYPE.UI_TYPE_BATTLE)
                {
                    nPassUIType = (int)UI_TYPE.UI_TYPE_NORMAL;
                }
                if (nTempUIType == nPassUIType)
                {
                    nPanelDepth = nPanelDepth + DEFAULT_UIPANEL_DEPTH_STEP;
                }
            }
            // From here on the id is in setLoadingUI. Every exit below goes through
            // TriggerLoadUIPanelError or TriggerLoadUIPanelEnd to release it.
            TriggerLoadUIPanelStart(nUIID);

            GameObject objUIPanel = null;
            // A prefab cached by an earlier load is instantiated directly, with no download.
            if (dictUIInfo.ContainsKey(strUIName))
            {
                objUIPanel = Instantiate(dictUIInfo[strUIName]) as GameObject;
            }
            else
            {
                GameObject uiTemp = null;
                string strPath = Singleton<CVersionManager>.singleton.GetWWWFilePath("UI/" + strUIName + ".gui");

                WWW www = new WWW(strPath);
                yield return www;
                if (null != www.error)
                {
                    TriggerLoadUIPanelError(nUIID);

                    UnityEngine.Debug.LogError("LoadUIPanelError:" + nUIID + " , " + strUIName);
                    yield break;
                }

                //增加过期的WWW直接返回
                if (null == www.assetBundle)
                {
                    TriggerLoadUIPanelError(nUIID);
                    yield break;
                }

                // The prefab is cached before Unload(false), which leaves objects already loaded
                // from the bundle usable.
                uiTemp = www.assetBundle.mainAsset as GameObject;
                dictUIInfo.Add(strUIName, uiTemp);
                objUIPanel = Instantiate(uiTemp) as GameObject;
                www.assetBundle.Unload(false);
                www.Dispose();
            }

            if (null == objUIPanel)
            {
                TriggerLoadUIPanelError(nUIID);
                yield break;
            }
            // The registry values are copied onto the instance here. Later type changes act on
            // this component, not on the registry.
            CUIName uiNameScript = objUIPanel.AddComponent<CUIName>();
            if (null != uiNameScript)
            {
                uiNameScript.nUIID = nUIID;
                uiNameScript.nUIType = nUIType;
                uiNameScript.nUIHUDTopPanelType = nUIHUDTopPanelType;
                uiNameScript.nUIHUDBackgroundPanelType = nUIHUDBackgroundPanelType;
                uiNameScript.strUIName = strUIName;
            }
            //取得当前面板的label资源文件
            UILabel[] uiLabels = objUIPanel.GetComponentsInChildren<UILabel>(true);
            foreach (UILabel uiLabel in uiLabels)
            {
                string strUILabelResName = uiLabel.sResource;
                if (dictResInfo.ContainsKey(strUILabelResName))
                {
                    CUIResInfo uiLabelResInfo = dictResInfo[strUILabelResName];
                    uiLabelResInfo.fTime = Time.time;
                    uiLabel.bitmapFont = uiLabelResInfo.uiFont;
                }
                else
                {
                    if (strUILabelResName.Length > 0)
                    {
                        string strpath = Singleton<CVersionManager>.singleton.GetWWWFilePath("UI/" + strUILabelResName + ".gui");
                        WWW www = new WWW(strpath);
                        yield return www;
                        if (null != www.error)
                        {
                            continue;
                        }
                        //增加过期的WWW直接返回
                        if (null == www.assetBundle)
                        {
                            continue;
                        }
                        if (www.assetBundle.mainAsset.GetType().ToString().Equals("UIFont"))
                        {
                            UIFont uiFontTemp = www.assetBundle.mainAsset as UIFont;
                            uiLabel.bitmapFont = uiFontTemp;
                            CUIResInfo uiLabelResNew = new CUIResInfo();
                            uiLabelResNew.strResName = strUILabelResName;
                            uiLabelResNew.fTime = Time.time;
                            uiLabelResNew.uiFont = uiFontTemp;
                            // Covers another coroutine having cached the same name while this
                            // download was in flight.
                            if (!dictResInfo.ContainsKey(strUILabelResName))
                            {
                                dictResInfo.Add(strUILabelResName, uiLabelResNew);
                            }

                            //非常重要，如果去掉GUI包自带的文件，可以避免重复加载资源
                            www.assetBundle.Unload(false);
                            www.Dispose();
                        }
                        else//不是字体直接销毁
                        {
                            www.assetBundle.Unload(false);
                        }
                    }
                }
            }
            //look for sprites
            //取得当前面板的sprite资源文件
            UISprite[] uiSprites = objUIPanel.GetComponentsInChildren<UISprite>(true);
            // Same resolution as for labels, but for UIAtlas assets assigned to sprite.atlas.
            foreach (UISprite uiSprite in uiSprites)
            {
                string strUISpriteResName = uiSprite.sResource;
                if (dictResInfo.ContainsKey(strUISpriteResName))
                {
                    CUIResInfo uiSpriteResInfo = dictResInfo[strUISpriteResName];
                    uiSpriteResInfo.fTime = Time.time;
                    uiSprite.atlas = uiSpriteResInfo.uiAtlas;
                }
                else
                {
                    if (strUISpriteResName.Length > 0)
                    {
                        string strpath = Singleton<CVersionManager>.singleton.GetWWWFilePath("UI/" + strUISpriteResName + ".gui");
                        WWW www = new WWW(strpath);
                        yield return www;
                        if (null != www.error)
                        {
                            continue;
                        }
                        //增加过期的WWW直接返回
                        if (null == www.assetBundle)
                        {
                            continue;
                        }
                        if (www.assetBundle.mainAsset.GetType().ToString().Equals("UIAtlas"))
                        {
                            UIAtlas uiAtlasTemp = www.assetBundle.mainAsset as UIAtlas;
                            uiSprite.atlas = uiAtlasTemp;
                            CUIResInfo uiSpriteResNew = new CUIResInfo();
                            uiSpriteResNew.strResName = strUISpriteResName;
                            uiSpriteResNew.fTime = Time.time;
                            uiSpriteResNew.uiAtlas = uiAtlasTemp;
                            if (!dictResInfo.ContainsKey(strUISpriteResName))
                            {
                                dictResInfo.Add(strUISpriteResName, uiSpriteResNew);
                            }

                            //非常重要，如果去掉GUI包自带的文件，可以避免重复加载资源
                            www.assetBundle.Unload(false);
                            www.Dispose();
                        }
                        else//不是图集直接销毁
                        {
                            www.assetBundle.Unload(false);
                        }
                    }
                }
            }
            //look textures
            UITexture[] uiTextures = objUIPanel.GetComponentsInChildren<UITexture>(true);
            // A texture's sResource is passed to GetWWWFilePath as it is, with no UI/ prefix or
            // .gui suffix, and is loaded as a plain texture rather than a bundle. Textures are not
            // cached, so every panel instance downloads them again.
            foreach (UITexture uiTexture in uiTextures)
            {
                string strUITextureResPath = uiTexture.sResource;
                if(string.IsNullOrEmpty(strUITextureResPath))
                {
                    continue;
                }

                string strpath = Singleton<CVersionManager>.singleton.GetWWWFilePath(strUITextureResPath);
                if(string.IsNullOrEmpty(strpath))
                {
                    continue;
                }
                WWW www = new WWW(strpath);
                yield return www;
                if (null != www.error)
                {
                    continue;
                }
                //增加过期的WWW直接返回
                if (null == www.texture)
                {
                    continue;
                }
                uiTexture.mainTexture = www.texture as Texture;
                www.Dispose();
            }

            //UI特效
            Dictionary<string, GameObject> effectInfoTemp = new Dictionary<string, GameObject>();
            UIEffectRegister[] uiEffectRegisters = objUIPanel.GetComponentsInChildren<UIEffectRegister>(true);
            foreach (UIEffectRegister effectRegister in uiEffectRegisters)
            {
                string strUIEffectName = effectRegister.gameObject.name;
                if (string.IsNullOrEmpty(strUIEffectName))
                {
                    continue;
                }
                AddUIEffectLoadHit(strUIEffectName);
                GameObject objEffectClone = null;

                if (dictUIEffectInfo.ContainsKey(strUIEffectName))//缓存中已经有UIEffect了,直接加载
                {
                    GameObject objEffect = dictUIEffectInfo[strUIEffectName];
                    objEffectClone = NGUITools.AddChild(effectRegister.gameObject, objEffect);
                }
                else if (effectInfoTemp.ContainsKey(strUIEffectName))//如果找到该名称的特效了
                {
                    GameObject objEffect = effectInfoTemp[strUIEffectName];
                    objEffectClone = NGUITools.AddChild(effectRegister.gameObject, objEffect);
                }
                else//从WWW中加载
                {
                    string strEffectpath = Singleton<CVersionManager>.singleton.GetWWWFilePath("UI/UIEffect/" + strUIEffectName + ".uie");
                    WWW wwwEffect = new WWW(strEffectpath);
                    yield return wwwEffect;
                    if (null != wwwEffect.error)
                    {
                        continue;
                    }
                    //增加过期的WWW直接返回
                    if (null == wwwEffect.assetBundle)
                    {
                        continue;
                    }
                    GameObject objEffect = wwwEffect.assetBundle.mainAsset as GameObject;

                    SaveUIEffectInfo(strUIEffectName, objEffect);

                    if (!effectInfoTemp.ContainsKey(strUIEffectName))
                    {    effectInfoTemp.Add(strUIEffectName, objEffect); }

                    objEffectClone = NGUITools.AddChild(effectRegister.gameObject, objEffect);

                    //非常重要，如果去掉GUI包自带的文件，可以避免重复加载资源
                    wwwEffect.assetBundle.Unload(false);
                    wwwEffect.Dispose();
                }
                if (objEffectClone != null)
                {
                    if (Singleton<CLocalDataManager>.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH)
                    {
                        // 默认开启高级特效
                        Transform transHighTransform = objEffectClone.transform.FindChild("Effect/High");
                        if (transHighTransform != null)
                        {
                            transHighTransform.gameObject.SetActive(true); // 开启高级特效
                        }
                    }
                    // The clone takes the register object's layer, so camera culling treats it
                    // like the rest of the panel.
                    NGUITools.SetLayer(objEffectClone, effectRegister.gameObject.layer);
                    UIEffect uiEffectComponent = objEffectClone.GetComponent<UIEffect>();
                    if (uiEffectComponent != null)
                    {
                        uiEffectComponent.Top = effectRegister.sTop;   // 是否置顶
                    }
                    else
                    {
                        uiEffectComponent = objEffectClone.AddComponent<UIEffect>();
                        uiEffectComponent.Top = effectRegister.sTop;   // 是否置顶
                    }

                    if (uiEffectComponent != null)
                    {
                        // The effect's path relative to its enclosing UIPanel is appended to that
                        // panel's top or bottom effect list, ending with a semicolon. Example:
                        // effect E under Panel/Content/Btn adds Content/Btn/E;.
                        UIPanel parentNGUIPanel = NGUITools.FindInParents<UIPanel>(uiEffectComponent.gameObject);
                        if (parentNGUIPanel != null)
                        {
                            if (uiEffectComponent.Top)
                            {
                                parentNGUIPanel.mUIEffectTop += GetPath(parentNGUIPanel.gameObject, uiEffectComponent.gameObject) + ";";
                            }
                            else
                            {
                                parentNGUIPanel.mUIEffectBottom += GetPath(parentNGUIPanel.gameObject, uiEffectComponent.gameObject) + ";";
                            }
                        }
                        Utils.SetEditorShader(uiEffectComponent.gameObject);
                    }

                }
            }

            // Without a UI root the prepared instance is discarded and reported as an error, and
            // no completion event is sent.
            GameObject objRoot = GetUIRoot();
            if (null == objRoot)
            {
                Destroy(objUIPanel);
                TriggerLoadUIPanelError(nUIID);
                yield break;
            }

            // Activated regardless of how the prefab was saved. Non-visible loads are hidden by
            // parking them, not by deactivating them.
            objUIPanel.SetActive(true);

            if (objUIPanel != null && objRoot != null)
            {
                Vector3 vTemp = objUIPanel.transform.localPosition;
                Transform panelTrans = objUIPanel.transform;
                panelTrans.parent = objRoot.transform;// parent it to the root and normalize the scale
                // Reparenting keeps the world position, so the prefab's local offset is written
                // back. Update or UpdateUIPanelPos later sets the final position.
                panelTrans.localPosition = vTemp;
                panelTrans.localRotation = Quaternion.identity;
                panelTrans.localScale = Vector3.one;
            }

            // Released from setLoadingUI before the depth is applied and the panel recorded.
            TriggerLoadUIPanelEnd(nUIID);

            // 调整到显示层面
            AdjustUIPanelDepthWithDepth(objUIPanel, nPanelDepth);

            // If the id already has a tracked object, that object is destroyed and replaced,
            // keeping one instance per id.
            if (!dictUIPanel.ContainsKey(nUIID))
            {
                dictUIPanel.Add(nUIID, objUIPanel);
            }
            else
            {
                NGUITools.Destroy(dictUIPanel[nUIID]);
                dictUIPanel[nUIID] = objUIPanel;
            }
            // Pushed only after the panel is in dictUIPanel, so at push time the stack refers to a
            // tracked panel.
            PushUIPanelToStack(uiNameScript);

            // id强制转换位bool
            EventDispatcher.GameWorld.DispatchEvent("LoadUIComplete", nUIID, objUIPanel, bDelaye ? 1 : 0);

            // Delayed loads stay parked and keep the indicator timer until DelayLoadUIPanelDone.
            // Preloads and recover loads are parked but hide the indicator. Visible loads are
            // handed to Update through nCompleteLoadUIPanelID.
            if (bDelaye)
            {
                UpdateUIPanelPos(objUIPanel, POS_PANEL_DISABLE_LOAD);
            }
            else
            {
                HidePanelLoadingPanel();
                if (!bVisiable)
                {
                    UpdateUIPanelPos(objUIPanel, POS_PANEL_DISABLE_LOAD);
                }
                else
                {
                    // If Update has not yet finished an earlier visible load, it is finished here
                    // first, so the slot can take the new id without losing the earlier one.
                    if (nCompleteLoadUIPanelID != 0)//完成载入一个panel
                    {
                        //应该是要显示出来了
                        EventDispatcher.GameWorld.DispatchEvent("ShowUIToScreen", nCompleteLoadUIPanelID);
                        UpdateUIPanelPos(GetUIPanelByID(nCompleteLoadUIPanelID), Vector3.zero);
                        CheckAndShowHUDTopPanel(nCompleteLoadUIPanelID);
                        CheckAndShowHUDBackgroundPanel(nCompleteLoadUIPanelID);
                        CNewbieGuideManager.singleton.CheckAndShowNewbieGuideWidget();
                        CheckShieldScoialWorld();
                        nCompleteLoadUIPanelID = 0;
                    }
                    nCompleteLoadUIPanelID = nUIID;
                }
            }

            // The caller's event (DelayLoadUIComplete, PreLoadUIComplete or
            // RecoverLoadUILoadEvent) follows LoadUIComplete. Visible loads pass an empty name and
            // skip this step.
            if (!string.IsNullOrEmpty(strCompleteEvent))
            {
                EventDispatcher.GameWorld.DispatchEvent(strCompleteEvent, nUIID, objUIPanel);
            }
            EventDispatcher.GameWorld.DispatchEvent("LoadUILateComplete", nUIID, objUIPanel, bDelaye ? 1 : 0);
        }
    }
    #endregion
    #region LoadUIEffect
    private void OnLoadUIEffect(CUIEffectLoad effectLoad)
    {
        StartCoroutine(LoadUIEffect(effectLoad));
    }
    /// <summary>
    /// Resolves the effect prefab from the cache or from its .uie bundle, then instantiates it
    /// under the requested parent or the effect root. A failed download ends quietly without
    /// LoadUIEffectComplete. Each Animator in the new instance is stepped once by Time.deltaTime
    /// before the completion event is sent.
    /// </summary>
    IEnumerator LoadUIEffect(CUIEffectLoad effectLoad)
    {
        if (effectLoad == null)
        {
            yield break;
        }
        string strUIEffectName = effectLoad.strUIEffectName;
        GameObject objEffect = null;

        AddUIEffectLoadHit(strUIEffectName);

        if (dictUIEffectInfo.ContainsKey(strUIEffectName))//缓存中已经有UIEffect了,直接加载
        {
            objEffect = dictUIEffectInfo[strUIEffectName];
        }
        else
        {
            string strEffectPath = Singleton<CVersionManager>.singleton.GetWWWFilePath("UI/UIEffect/" + strUIEffectName + ".uie");
            WWW wwwEffect = new WWW(strEffectPath);
            yield return wwwEffect;
            if (null != wwwEffect.error)
            {
                yield break;
            }
            //增加过期的WWW直接返回
            if (null == wwwEffect.assetBundle)
            {
                yield break;
            }

            objEffect = wwwEffect.assetBundle.mainAsset as GameObject;

            UIEffect effect = objEffect.GetComponent<UIEffect>();
            if (effect == null)
            {
                // The UIEffect is added to the loaded prefab itself before caching, so later
                // clones made from this cache entry already carry it.
                effect = objEffect.AddComponent<UIEffect>();
            }

            // 增加缓存
            SaveUIEffectInfo(strUIEffectName, objEffect);

            //非常重要，如果去掉GUI包自带的文件，可以避免重复加载资源
            wwwEffect.assetBundle.Unload(false);
            wwwEffect.Dispose();
        }
        if (objEffect == null)
        {
            yield break;
        }

        GameObject objEffectNew = null;
        UIEffect effectNew = null;

        // Parentless clones only get their Top flag. Clones with a parent also take the parent's
        // layer and are registered through NGUITools.RegisterUIEffect. Both steps are skipped when
        // the clone has no UIEffect.
        if (effectLoad.goParent == null)
        {
            if (objUIRootUIEffect == null)
            {
                objEffectNew = NGUITools.AddChild(objUIRoot, objEffect);
            }
            else
            {
                objEffectNew = NGUITools.AddChild(objUIRootUIEffect, objEffect);
            }
            effectNew = objEffectNew.GetComponent<UIEffect>();
            if (effectNew != null)
            {
                effectNew.Top = effectLoad.bTop;
            }
        }
        else
        {
            objEffectNew = NGUITools.AddChild(effectLoad.goParent, objEffect);
            effectNew = objEffectNew.GetComponent<UIEffect>();
            if (effectNew != null)
            {
                effectNew.Top = effectLoad.bTop;
                NGUITools.SetLayer(objEffectNew, effectLoad.goParent.layer);
                NGUITools.RegisterUIEffect(objEffectNew);
            }
        }

        if (objEffectNew != null)
        {
            // 设置默认高级
            if (Singleton<CLocalDataManager>.singleton.GetDefiniton() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH)
            {
                Transform highTransform = objEffectNew.transform.FindChild("Effect/High");
                if (highTransform != null)
                {
                    highTransform.gameObject.SetActive(true); // 开启高级特效
                }
            }

            objEffectNew.name = strUIEffectName;

            Animator[] animatorsInfo = objEffectNew.GetComponentsInChildren<Animator>();
            foreach (Animator ani in animatorsInfo)
            {
                ani.Update(Time.deltaTime);
            }

            EventDispatcher.GameWorld.DispatchEvent("LoadUIEffectComplete", effectLoad.strUIEffectName, objEffectNew, effectLoad.goParent, effectLoad.bTop, effectLoad.nLoadNumber);
        }
    }
    #endregion

    #region UIPanel 查询
    /// <summary>
    /// Returns null for unknown ids, and may return a destroyed object that compares equal to null
    /// in Unity; callers test the result with == null.
    /// </summary>
    public GameObject GetUIPanelByID(int nID)
    {
        if (dictUIPanel.ContainsKey(nID))
        {
            return dictUIPanel[nID];
        }
        return null;
    }

    public int GetUIPanelDepthByID(int nID)
    {
        GameObject objUIPanel = GetUIPanelByID(nID);
        if (objUIPanel != null)
        {
            UIPanel uiPanel = objUIPanel.GetComponent<UIPanel>();
            if (uiPanel != null)
            {
                return uiPanel.depth;
            }
        }
        return 0;
    }

    /// <summary>
    /// Visible means tracked, active and exactly at local position zero. Parked panels, and any
    /// panel moved off zero, count as hidden.
    /// </summary>
    public bool IsUIPanelVisiableByID(int nID)
    {
        GameObject objUIPanel = GetUIPanelByID(nID);
        if (null != objUIPanel && objUIPanel.activeSelf && objUIPanel.transform.localPosition == Vector3.zero)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts inactive panels too. IsExistVisiableUIByType skips inactive panels but still counts
    /// parked ones.
    /// </summary>
    public bool IsExistUIByType(UI_TYPE nUIType)
    {
        foreach (KeyValuePair<int, GameObject> kvp in dictUIPanel)
        {
            GameObject objUIPanel = kvp.Value;
            if (null == objUIPanel)
            {
                continue;
            }
            CUIName uiName = objUIPanel.GetComponent<CUIName>();
            if (null == uiName)
            {
                continue;
            }
            if (uiName.nUIType == (int)nUIType)
            {
                return true;
            }
        }
        return false;
    }

    private bool IsExistVisiableUIByType(UI_TYPE nUIType)
    {
        foreach (KeyValuePair<int, GameObject> kvp in dictUIPanel)
        {
            GameObject objUIPanel = kvp.Value;
            if (null == objUIPanel)
            {
                continue;
            }
            if (!objUIPanel.activeSelf)
            {
                continue;
            }
            CUIName uiName = objUIPanel.GetComponent<CUIName>();
            if (null == uiName)
            {
                continue;
            }
            if (uiName.nUIType == (int)nUIType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Marks every tracked tip panel except objExcept. Marks stay until OnUIPostfixClick destroys
    /// the panels and clears the set.
    /// </summary>
    private void RecordTipUIPanelDestroy(GameObject objExcept)
    {
        foreach (KeyValuePair<int, GameObject> kvp in dictUIPanel)
        {
            GameObject objUIPanel = kvp.Value;
            if (null == objUIPanel)
            {
                continue;
            }
            if (null != objExcept && objUIPanel.GetInstanceID() == objExcept.GetInstanceID())
            {
                continue;
            }
            CUIName uiName = objUIPanel.GetComponent<CUIName>();
            if (null == uiName)
            {
                continue;
            }
            if (uiName.nUIType == (int)UI_TYPE.UI_TYPE_TIP && !setTipUIPanelDestroy.Contains(kvp.Key))
            {
                setTipUIPanelDestroy.Add(kvp.Key);
            }
        }
    }

    private void ClearTipUIPanelDestroy(int nUIPanelID)
    {
        if (setTipUIPanelDestroy.Contains(nUIPanelID))
        {
            setTipUIPanelDestroy.Remove(nUIPanelID);
        }
    }

    /// <summary>
    /// Builds a slash-separated path from the child up to the parent, without including the parent.
    /// If the parent is null or not an ancestor, the path runs up to the scene root. A null child
    /// gives an empty string.
    /// </summary>
    private string GetPath(GameObject parent, GameObject child)
    {
        if (null == child)
        {
            return string.Empty;
        }
        string strPath = child.name;
        Transform transCur = child.transform;
        while (transCur != null)
        {
            transCur = transCur.parent;
            if (transCur == null || transCur.gameObject == null)
            {
                break;
            }
            if (parent != null && transCur.gameObject.GetInstanceID() == parent.GetInstanceID())
            {
                break;
            }
            strPath = transCur.gameObject.name + "/" + strPath;
        }
        return strPath;
    }
    #endregion

    /// <summary>
    /// 预加载UI领取路径
    /// </summary>
    /// <param name="nUIID"></param>
    /// <returns></returns>
    public string GetPreLoadUILoadEventString(int nUIID)
    {
        return string.Format("{0}{1:d}", "PreLoadUILoadEvent", nUIID);
    }

    /// <summary>
    /// Load阶段自定义事件路径
    /// </summary>
    /// <param name="nUIID"></param>
    /// <returns></returns>
    public string GetLoadUILoadEventStepString(int nUIID, int nStep)
    {
        return string.Format("{0}{1:d}_{2:d}", "LoadUILoadEventStep", nUIID, nStep);
    }
    #region 事件触发
    /// <summary>
    /// Handles the event raised at the end of a preload. It stores the id for Update and at once
    /// sends the per-id event, with its own name as the only argument.
    /// </summary>
    private object OnPreLoadUIComplete(params object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
        nCompletePreLoadUIPanelID = nUIID;

        string strStepEvent = GetPreLoadUILoadEventString(nUIID);
        EventDispatcher.GameWorld.DispatchEvent(strStepEvent, strStepEvent);
        return null;
    }

    /// <summary>
    /// Moves the recovery chain forward by one panel each time a recover load or reuse completes.
    /// </summary>
    private object OnRecoverLoadUIComplete(params object[] objs)
    {
        OnRecoverScenePanel();
        return null;
    }

    /// <summary>
    /// Receives the event sent by DelayLoadUIPanelDone. Id 0 is ignored; any other id is finished
    /// by Update on the next frame if its panel still exists.
    /// </summary>
    private object OnDelayLoadUICallBack(params object[] objs)
    {
        int nUIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIID == 0)
        {
            return null;
        }

        nCompleteDelayLoadUIPanelID = nUIID;

        return null;
    }
    #endregion

    // Panel ids some panels compare with under other names: the enUIPanelID / CUIIDDefine numbers
    // of the same panels.
    public enum CPanelId
    {
        CP_BuyProactivePanel = (int)enUIPanelID.ProactiveBuyPanel,       // 1523
        CP_SimpleTipsPanel = (int)enUIPanelID.SimpleTipsPanel,           // 1560
        CP_BuyStrenthPanel = (int)enUIPanelID.StrengthBuyPanel,          // 6005
    }

    public enum UI_PANEL_DEFINE
    {
        UI_HONOR_BUY_PANEL = (int)enUIPanelID.HonorBuyPanel,             // 1125
    }

    public enum eUIPanelSetting
    {
        SevenCarnival = (int)enUIPanelID.SevenCarnivalPanel,             // 3013
    }

    public enum enumPanelID
    {
        GetPlayerLevelUp = (int)enUIPanelID.PlayerLevelUpPanel,          // 1107
        roleStarSuccess = (int)enUIPanelID.RoleUpgradeStarSuccessPanel,  // 1620
    }
}
#endregion
