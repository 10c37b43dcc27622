/*
 * Creates the game's persistent objects when the login scene starts. Static flags allow each
 * object to be created only on the first pass, so returning to this scene does not duplicate them.
 * The UI root, GameApp and SDK interface survive scene loads directly, while the managers are
 * added as children of the GameApp instance and survive with it. Start then loads local settings
 * once and hands the UI root to CUIManager.
 */
using UnityEngine;

public class LoginScene : MonoBehaviour {


    private GameObject objUIRootClone = null;

    public static bool IsCreateUIRoot = false;
   
    public GameObject objSDKInterface;
    public static bool IsCreateSDKInterface = false;
    private GameObject objSDKInterfaceClone;

    public GameObject objGameApp;
    public static bool IsCreateGameApp = false;
    private GameObject objGameAppClone;

    public GameObject objUIManager;
    private static bool IsCreateUIManager = false;
    private GameObject objUIManagerClone;
                                                                                                          
    public GameObject objSoundManager;
    static private bool IsCreateSoundManager = false;
    private GameObject objSoundManagerClone;

    public GameObject objMovieManager;
    static private bool IsCreateMovieManager = false;
    private GameObject objMovieManagerClone;

    public GameObject objLoadingManager;
    static private bool IsCreateLoadingManager = false;
    private GameObject objLoadingManagerClone;

    public GameObject objResManager;
    static private bool IsCreateResManager = false;
    private GameObject objResManagerClone;

    public GameObject objNewbieGuideManager;
    static private bool IsCreateNewbieGuideManager = false;
    private GameObject objNewbieGuideManagerClone;

    static public bool IsLoadLocalData = false;

   
    void Awake()
    {
        //第1步：创建根节点。

        if (!IsCreateUIRoot)
        {
            // The UI root prefab comes from Resources at UI/UIRoot, not from an inspector field.
            objUIRootClone = Instantiate(Resources.Load("UI/UIRoot")) as GameObject;
            objUIRootClone.name = "UI Root";
            IsCreateUIRoot = true;
            DontDestroyOnLoad(objUIRootClone);
        }


        if (!IsCreateGameApp)
        {
            // GameApp must be created before the manager blocks below, because they parent their
            // instances under objGameAppClone.
            objGameAppClone = Instantiate(objGameApp) as GameObject;
            objGameAppClone.name = "GameApp";
            IsCreateGameApp = true;
            DontDestroyOnLoad(objGameAppClone);
        }


        if (!IsCreateUIManager)
        {
            // As children of the persistent GameApp clone, the managers need no DontDestroyOnLoad
            // of their own.
            objUIManagerClone = NGUITools.AddChild(objGameAppClone, objUIManager);
            objUIManagerClone.name = "UIManager";
            IsCreateUIManager = true;
        }

        if (!IsCreateSoundManager)
        {
            objSoundManagerClone = NGUITools.AddChild(objGameAppClone, objSoundManager);
            objSoundManagerClone.name = "SoundManager";
            IsCreateSoundManager = true;
        }

        if (!IsCreateMovieManager)
        {
            objMovieManagerClone = NGUITools.AddChild(objGameAppClone, objMovieManager);
            objMovieManagerClone.name = "MovieManager";
            IsCreateMovieManager = true;
        }

        if (!IsCreateLoadingManager)
        {
            objLoadingManagerClone = NGUITools.AddChild(objGameAppClone, objLoadingManager);
            objLoadingManagerClone.name = "LoadingManager";
            IsCreateLoadingManager = true;
        }

        if (!IsCreateResManager)
        {
            objResManagerClone = NGUITools.AddChild(objGameAppClone, objResManager);
            objResManagerClone.name = "ResManager";
            IsCreateResManager = true;
        }

        if (!IsCreateNewbieGuideManager)
        {
            objNewbieGuideManagerClone = NGUITools.AddChild(objGameAppClone, objNewbieGuideManager);
            objNewbieGuideManagerClone.name = "NewbieGuideManager";
            IsCreateNewbieGuideManager = true;
        }
              
        if (!IsCreateSDKInterface)
        {                      
            objSDKInterfaceClone = Instantiate(objSDKInterface) as GameObject;
            objSDKInterfaceClone.name = "SDKInterface";
            IsCreateSDKInterface = true;
            DontDestroyOnLoad(objSDKInterfaceClone);
        }
                                                                         
        //调用场景管理器，主要是设定当前加载场景     
        CSceneManager.singleton.OnBeginLoadScene("LoginScene");
    }

    void Start()
    {
        //本地数据只加载一次
        bool bIsLoadLocalData = IsLoadLocalData;
        // The flag's old value is saved in bIsLoadLocalData first, because this block flips the
        // flag and the check below needs the value from before.
        if (!IsLoadLocalData)
        {
            CLocalDataManager.singleton.LoadSetting();
            IsLoadLocalData = true;
        }
                
        CUIManager.singleton.SetRoot(objUIRootClone);

        //如果没有加载,场景管理器加载进度完成
        if (!bIsLoadLocalData)
        {
            // Only the first pass reports the scene as loaded from here. On later loads the
            // persistent CGameApp's OnLevelWasLoaded already makes the same OnSceneLoaded call.
            CSceneManager.singleton.OnSceneLoaded();
        }
    }
}
