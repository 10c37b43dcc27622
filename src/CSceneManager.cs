/*
 * Drives scene changes for a Unity client. Scene names are built from a prefix plus a numeric ID,
 * and each change fills a CLoadingManager queue with data queries, UI panel preloads and a step
 * that loads a scene object from an asset bundle. LoadScene hands the prefixed name to
 * StartLoadEvent. StartLoadScene or StartLoadSceneAsync strips the prefix before asking Unity for
 * the level and remembers it. OnSceneLoaded rebuilds the full name, moves the previous names into
 * the history fields, and sets up the UI, frame rate, newbie-guide checks and one-shot tips for
 * the new scene. The Is* queries match names by substring, and several also ask CData.social which
 * kind of social map is active.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene history is kept in this one Singleton instance, so the IsIn* and IsFrom* answers are only
/// current if OnSceneLoaded has run after every completed level load.
/// </summary>
public class CSceneManager : Singleton<CSceneManager>
{
    /// <summary>
    /// Only picks a branch in LoadScene. SCENE_TYPE_LOADING reaches the default case there and
    /// queues nothing.
    /// </summary>
    public enum SCENE_TYPE
    {
        SCENE_TYPE_LOGIN = 0,
        SCENE_TYPE_SOCIAL,
        SCENE_TYPE_FIGHT,
        SCENE_TYPE_LOADING,
    }
    /// <summary>
    /// These constants are matched with Contains, so a name matches if it includes the constant
    /// anywhere. The social and fight strings are prefixes joined to a numeric ID, e.g.
    /// "SocialScene" and 3 give "SocialScene3".
    /// </summary>
    public const string STR_SCENE_LOADING = "LoadingScene";
    public const string STR_SCENE_LOGIN = "LoginScene";
    public const string STR_SCENE_MAIN = "MainScene";
    public const string STR_SCENE_SOCIAL_PRE = "SocialScene";
    public const string STR_SCENE_FIGHT_PRE = "FightScene";

    /// <summary>
    /// Filled by OnLoadSceneOBJ from the scene asset bundle, instantiated once in OnSceneLoaded,
    /// then set to null so the next scene does not instantiate it again.
    /// </summary>
    private GameObject objSceneOBJMain;
    /// <summary>
    /// Light probe asset from the second bundle; it is used once in OnSceneLoaded and then cleared,
    /// the same way as objSceneOBJMain.
    /// </summary>
    private UnityEngine.Object objSceneOBJLightProbes;
    // state

    private string strLastScene = string.Empty;
    /// <summary>
    /// Previous scene with loading scenes skipped. For Login, then Loading, then SocialScene3, it
    /// stays "LoginScene" after the social scene loads, while strLastScene becomes "LoadingScene".
    /// </summary>
    private string strRealLastScene = string.Empty;
    /// <summary>
    /// Prefix recorded when a load starts. The Unity level itself is named without it, so
    /// OnSceneLoaded adds it back.
    /// </summary>
    private string strCurScenePre = string.Empty;
    /// <summary>
    /// Empty until the first OnSceneLoaded. Contains on an empty string finds nothing, so every
    /// IsIn* check returns false before then.
    /// </summary>
    private string strCurScene = string.Empty;
    /// <summary>
    /// Changed through SetHUDModelType; OnSceneLoaded resets it to HUD_MODEL_TYPE_NORMAL only when
    /// the login scene loads.
    /// </summary>
    private CommonDefine.HUD_MODEL_TYPE m_nHUDModelType;
    /// <summary>
    /// Tip shown once after the next non-loading scene finishes loading; RecordSceneLoadedTip sets
    /// it and CheckAndShowSceneLoadedTip clears it.
    /// </summary>
    private string strSceneLoadedTip = string.Empty;

    // state

    public bool IsFromLoginScene()
    {
        // True while in the login scene itself, or while the loading scene that follows it is
        // showing. strRealLastScene never holds a loading scene, so a chain of loading scenes
        // still traces back to login.
        if (IsInLoginScene())
        {
            return true;
        }
        else if (IsInLoadingScene())
        {
            return IsLoginScene(strRealLastScene);
        }
        return false;
    }

    /// <summary>
    /// Same rule as IsFromLoginScene, applied to fight scenes.
    /// </summary>
    public bool IsFromFightScene()
    {
        if (IsInFightScene())
        {
            return true;
        }
        else if (IsInLoadingScene())
        {
            return IsFightScene(strRealLastScene);
        }
        return false;
    }

    public bool IsLoginScene(string strScene)
    {
        // String.Contains is an ordinal, case-sensitive test. An empty name gives false, and a
        // null name throws, because the call is made on strScene.
        return strScene.Contains(STR_SCENE_LOGIN);
    }

    public bool IsLoadingScene(string strScene)
    {
        return strScene.Contains(STR_SCENE_LOADING);
    }

    public bool IsFightScene(string strScene)
    {
        return strScene.Contains(STR_SCENE_FIGHT_PRE);
    }

    public bool IsSocialScene(string strScene)
    {
        return strScene.Contains(STR_SCENE_SOCIAL_PRE);
    }

    public bool IsWorldScene(string strScene)
    {
        // Only the name is checked for the social prefix. Which social map is active comes from
        // CData.social's current state, so any social scene name gets the answer for the map
        // currently entered.
        if (!IsSocialScene(strScene))
        {
            return false;
        }
        return CData.social.IsInWorldMap();
    }

    public bool IsMinScene(string strScene)
    {
        if (!IsSocialScene(strScene))
        {
            return false;
        }
        return CData.social.IsInMinMap();
    }

    public bool IsFamilyScene(string strScene)
    {
        if (!IsSocialScene(strScene))
        {
            return false;
        }
        return CData.social.IsInFamilyMap();
    }

    public bool IsGuildWarScene(string strScene)
    {
        if (!IsSocialScene(strScene))
        {
            return false;
        }
        return CData.social.IsInGuildWarMap();
    }

    public bool IsActiveScene(string strScene)
    {
        // "Active" means social or fight. Login and loading scenes, and the empty initial name,
        // are not active.
        if (IsSocialScene(strScene) || IsFightScene(strScene))
        {
            return true;
        }
        return false;
    }

    public bool IsInLoginScene()
    {
        // These IsIn* wrappers read strCurScene, which changes only in OnSceneLoaded. While a load
        // is in progress they still describe the scene being left.
        return IsLoginScene(strCurScene);
    }

    public bool IsInLoadingScene()
    {
        return IsLoadingScene(strCurScene);
    }

    public bool IsInSocialScene()
    {
        return IsSocialScene(strCurScene);
    }

    public bool IsInFightScene()
    {
        return IsFightScene(strCurScene);
    }

    public bool IsInWorldScene()
    {
        return IsWorldScene(strCurScene);
    }

    public bool IsInMinScene()
    {
        return IsMinScene(strCurScene);
    }

    public bool IsInFamilyScene()
    {
        return IsFamilyScene(strCurScene);
    }

    public bool IsInGuildWarScene()
    {
        return IsGuildWarScene(strCurScene);
    }

    public bool IsInActiveScene()
    {
        return IsActiveScene(strCurScene);
    }

    // func

    public void LoadLoginScene()
    {
        // The login scene has no ID; the 0 is ignored by the login branch.
        LoadScene(SCENE_TYPE.SCENE_TYPE_LOGIN, 0);
    }

    public void LoadSocialScene(int nSceneID)
    {
        LoadScene(SCENE_TYPE.SCENE_TYPE_SOCIAL, nSceneID);
    }

    public void LoadFightScene(int nSceneID)
    {
        LoadScene(SCENE_TYPE.SCENE_TYPE_FIGHT, nSceneID);
    }

    /// <summary>
    /// Chooses one of three pre-load chains after login, based on two newbie-guide checks. Each
    /// branch clears the pre-load queue first so no stale events run, queues the common atlas load,
    /// and passes StartPreLoadEvent the On* method that enters the drama map, the guide duplicate,
    /// or the saved map.
    /// </summary>
    public void SwitchSceneByLoginSuccess()
    {
        //登录成功获得玩家数据后，判断是否新手引导
        if (!CNewbieGuideManager.singleton.IsNewbieGuideGeneralsRecruit())
        {//新手引导
            CLoadingManager.singleton.ClearPreLoadEvent();
            CLoadingManager.singleton.AddPreAsyncLoadEvent(CUIManager.singleton.LoadCommonAtlas, 20, "loadCommonAltasComplete");
            CLoadingManager.singleton.AddPreAsyncLoadEvent(CLoadingModelLoadManager.singleton.LoadWorldEventWorldPrologue, 1, "loadWorldEventWorldPrologueComplete");
            CLoadingManager.singleton.StartPreLoadEvent(OnLoadSceneByNewbieGuideDrama);
        }
        else if (!CNewbieGuideManager.singleton.IsNewbieGuideDuplicate())
        {//新手引导
            // In this branch the SDK login event and EnterNewbieGuideDuplicate run right away,
            // before pre-loading starts. SwitchSceneByNewbieGuideDramaDone instead queues
            // EnterNewbieGuideDuplicate as a sync pre-load step.
            CSDKInterface.singleton.SyncLoginEvent(CSDKInterface.LOGIN_EVENT.LOGIN_EVENT_NEWBIEFIGHT);
            CNewbieGuideManager.singleton.EnterNewbieGuideDuplicate();
            CLoadingManager.singleton.ClearPreLoadEvent();
            CLoadingManager.singleton.AddPreAsyncLoadEvent(CUIManager.singleton.LoadCommonAtlas, 20, "loadCommonAltasComplete");
            CLoadingManager.singleton.StartPreLoadEvent(OnLoadSceneByNewbieGuideDuplicate);
        }
        else
        {
            CLoadingManager.singleton.ClearPreLoadEvent();
            CLoadingManager.singleton.AddPreAsyncLoadEvent(CUIManager.singleton.LoadCommonAtlas, 20, "loadCommonAltasComplete");
            CLoadingManager.singleton.StartPreLoadEvent(OnLoadSceneByLogin);
        }
    }

    /// <summary>
    /// Follows the drama branch of SwitchSceneByLoginSuccess and ends in the same duplicate entry
    /// callback as its second branch.
    /// </summary>
    public void SwitchSceneByNewbieGuideDramaDone()
    {
        //新手引导完成，开始新手引导战斗
        CSDKInterface.singleton.SyncLoginEvent(CSDKInterface.LOGIN_EVENT.LOGIN_EVENT_NEWBIEFIGHT);
        CLoadingManager.singleton.ClearPreLoadEvent();
        CLoadingManager.singleton.AddPreSyncLoadEvent(CNewbieGuideManager.singleton.EnterNewbieGuideDuplicate, 100);
        CLoadingManager.singleton.StartPreLoadEvent(OnLoadSceneByNewbieGuideDuplicate);
    }

    private void OnLoadSceneByNewbieGuideDrama()
    {
        CNewbieGuideManager.singleton.StartNewbieGuideDrama();
        CData.social.EnterMapByNewbieGuideDrama();
    }

    private void OnLoadSceneByNewbieGuideDuplicate()
    {
        // The duplicate to enter comes from config, not from player data.
        CData.duplicate.EnterDuplicate(CConfig.Config.newbieGuideDuplicateID);
    }

    private void OnLoadSceneByLogin()
    {
        // The player's saved map ID from login data picks the map.
        CData.social.EnterMapByLogin(CData.playerInfo.nMapID);
    }

    public void SwitchSceneByFightOver()
    {
        //战斗胜利后，判断是否新手引导
        if (CNewbieGuideManager.singleton.IsInNewbieGuideDuplicateFight())
        {
            //新手引导战斗胜利，开始新手引导开启天龙八部和招募第一个武将演出
            CSDKInterface.singleton.SyncLoginEvent(CSDKInterface.LOGIN_EVENT.LOGIN_EVENT_NEWBIEFIGHT_OVER);
            // After this guide-specific map entry the method does not return, so the social scene
            // for the current map is still loaded below.
            CData.social.EnterMapByNewbieGuideDuplicate();
        }
        int nMapID = CData.social.GetCurrentMapID();
        // A map ID of 0 means no current map, so the default world map is used. For example, 0
        // becomes DEFAULT_WORLD_MAP_ID, which the Map config turns into a scene ID for
        // LoadSocialScene.
        if (nMapID == 0)
        {
            nMapID = CSocialData.DEFAULT_WORLD_MAP_ID;
        }
        int nSceneID = CConfig.Map.GetSceneIDByMapID(nMapID);
        LoadSocialScene(nSceneID);
    }

    /// <summary>
    /// Fills the regular load-event queue for the target scene type, then starts it with the full
    /// prefixed scene name. Every branch clears the queue first, so events from an earlier load
    /// never carry over.
    /// </summary>
    private void LoadScene(SCENE_TYPE nSceneType, int nSceneData)
    {
        switch (nSceneType)
        {
            case SCENE_TYPE.SCENE_TYPE_LOGIN:
                CLoadingManager.singleton.ClearLoadEvent();
                // The sync step clears player data before the loading panel preload is queued.
                CLoadingManager.singleton.AddSyncLoadEvent(CData.playerInfo.ClearDataByLogoutServer, 100); //登出，清除玩家相关数据
                CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID, 1, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID));
                CLoadingManager.singleton.StartLoadEvent(STR_SCENE_LOGIN);
                break;
            case SCENE_TYPE.SCENE_TYPE_SOCIAL:
                // For example, nSceneData 12 gives "SocialScene12", the name StartLoadScene later
                // splits back into prefix and level "12".
                string strLevelSocial = string.Format("{0}{1:d}", STR_SCENE_SOCIAL_PRE, nSceneData);
                // Both flags are read before the load begins, while strCurScene still names the
                // outgoing scene, such as the loading scene shown after login.
                bool bFromLoginScene = CSceneManager.singleton.IsFromLoginScene();
                bool bFromFightScene = CSceneManager.singleton.IsFromFightScene();

                CLoadingManager.singleton.ClearLoadEvent();
                if (bFromLoginScene)
                {   //特殊处理玩家相关消息数据查询，与战斗场景异步查询
                    // When both guide checks pass, the avatar/duplicate and login-query end events
                    // are also registered. QueryDataByLogin is queued in either case whenever the
                    // player is coming from login.
                    if (CNewbieGuideManager.singleton.IsNewbieGuideGeneralsRecruit() && CNewbieGuideManager.singleton.IsNewbieGuideDuplicate())
                    {//新手引导时，主角数据与城市数据共用，所以此时也查询副本数据等玩家相关信息数据
                        CLoadingModelLoadManager.singleton.RegisterLoadRoleAvatarDuplicateEstablishEvent();
                        CData.playerInfo.RegisterActionLoginQueryEndEvent();
                    }
                    CLoadingManager.singleton.AddSyncLoadEvent(CData.playerInfo.QueryDataByLogin, 30);
                }
                // The min, family and guild war maps are tested first using CData.social, so the
                // from-fight and newbie-guide handling further down only applies to other social
                // maps.
                if (CData.social.IsInMinMap())
                {
                    // Coming back from a fight, the panels are only marked for recovery, and one
                    // PreRecoverScenePanel step restores them. Otherwise each panel gets its own
                    // preload step.
                    if (bFromFightScene)
                    {
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_MIN_HUD_MAIN_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);

                        CLoadingManager.singleton.AddAsyncLoadEvent(CUIManager.singleton.PreRecoverScenePanel, 100, "RecoverAllUILoadEvent");
                    }
                    else
                    {
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_MIN_HUD_MAIN_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_MIN_HUD_MAIN_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID, 1, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID));
                    }
                }
                else if (CData.social.IsInFamilyMap())
                {
                    if (bFromFightScene)
                    {
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_FAMILY_HUD_MAIN_PANEL, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);

                        CLoadingManager.singleton.AddAsyncLoadEvent(CUIManager.singleton.PreRecoverScenePanel, 100, "RecoverAllUILoadEvent");
                    }
                    else
                    {
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_FAMILY_HUD_MAIN_PANEL, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_FAMILY_HUD_MAIN_PANEL));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID, 1, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID));
                    }
                }
                else if (CData.social.IsInGuildWarMap())
                {
                    // Unlike the min and family maps, the guild war panel set has no main top
                    // panel.
                    if (bFromFightScene)
                    {
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_GUILD_WAR_HUD_MAIN_PANEL, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                        CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);

                        CLoadingManager.singleton.AddAsyncLoadEvent(CUIManager.singleton.PreRecoverScenePanel, 100, "RecoverAllUILoadEvent");
                    }
                    else
                    {
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_GUILD_WAR_HUD_MAIN_PANEL, 30, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_GUILD_WAR_HUD_MAIN_PANEL));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID, 30, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID, 1, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID, 30, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID));
                        CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID, 10, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID));
                    }
                }
                else if (bFromFightScene)
                {
                    // On other social maps after a fight, the main HUD and avatar panels are
                    // forced to show during the newbie guide duplicate fight. All other panels use
                    // NONE.
                    UI_RECOVER_SCENE_PANEL_TYPE nForceShowType = UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE;

                    if (CNewbieGuideManager.singleton.IsInNewbieGuideDuplicateFight())
                    {
                        nForceShowType = UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_FORCE_SHOW;
                    }

                    CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_MAIN_HUD_MAIN_PANEL_ID, nForceShowType);
                    CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                    CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                    CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                    CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID, nForceShowType);
                    CUIManager.singleton.CheckInRecoverScenePanel(CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID, UI_RECOVER_SCENE_PANEL_TYPE.UI_RECOVER_SCENE_PANEL_TYPE_NONE);
                    CLoadingManager.singleton.AddAsyncLoadEvent(CUIManager.singleton.PreRecoverScenePanel, 100, "RecoverAllUILoadEvent");
                }
                else if (CNewbieGuideManager.singleton.IsNewbieGuideGeneralsRecruit() && CNewbieGuideManager.singleton.IsNewbieGuideDuplicate())
                {
                    CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_MAIN_HUD_MAIN_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_MAIN_HUD_MAIN_PANEL_ID));
                    CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_MAIN_HUD_MAIN_TOP_PANEL_ID));
                    CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID));
                    CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID, 1, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID));
                    CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID));
                    CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID));
                }

                // Every social load queues the scene-object step. Its event name matches the one
                // LoadSceneOBJDone dispatches.
                CLoadingManager.singleton.AddAsyncLoadEventParamInt(LoadSceneOBJ, nSceneData, 1, "LoadSceneOBJComplete");

                CLoadingManager.singleton.StartLoadEvent(strLevelSocial);
                break;
            case SCENE_TYPE.SCENE_TYPE_FIGHT:
                string strLevelFight = string.Format("{0}{1:d}", STR_SCENE_FIGHT_PRE, nSceneData);

                CLoadingManager.singleton.ClearLoadEvent();
                // While IsNewbieGuideChooseName is false, the choose-name panel is preloaded along
                // with the result panel. When it is true, player data is queried only if the
                // player is coming from login.
                if (!CNewbieGuideManager.singleton.IsNewbieGuideChooseName())
                {
                    CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_FGIHT_RESULT_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_FGIHT_RESULT_PANEL_ID));
                    CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_NEWBIE_GUIDE_CHOOSE_NAME_PANEL_ID, 0, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_NEWBIE_GUIDE_CHOOSE_NAME_PANEL_ID));
                }
                else
                {
                    //特殊处理玩家相关消息数据查询，与战斗场景异步查询
                    bFromLoginScene = CSceneManager.singleton.IsFromLoginScene();
                    if (bFromLoginScene)
                    {
                        CLoadingManager.singleton.AddSyncLoadEvent(CData.playerInfo.QueryDataByLogin, 1);
                    }
                    CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_FGIHT_RESULT_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_FGIHT_RESULT_PANEL_ID));
                }

                // Registers the duplicate's opera fight data before the LoadOperaFightEvent sync
                // step that is queued further down.
                CLoadingModelLoadManager.singleton.RegisterLoadOperaFightEvent(CData.fight.GetDuplicateID());
                CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_FIGHT_HUD_MAIN_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_FIGHT_HUD_MAIN_PANEL_ID));
                CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_MAIN_HUD_MAIN_BACKGROUND_PANEL_ID));
                CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID));
                CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID));
                CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_FIGHT_DRAMA_PANEL, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_FIGHT_DRAMA_PANEL));
                CLoadingManager.singleton.AddAsyncLoadEventParamInt(CUIManager.singleton.PreLoadUIPanelToScene, CUIIDDefine.UI_FGIHT_RESULT_PANEL_ID, 20, CUIManager.singleton.GetPreLoadUILoadEventString(CUIIDDefine.UI_FGIHT_RESULT_PANEL_ID));

                CLoadingManager.singleton.AddSyncLoadEvent(CLoadingModelLoadManager.singleton.LoadOperaFightEvent, 1);
                CLoadingManager.singleton.AddAsyncLoadEventParamInt(LoadSceneOBJ, nSceneData, 1, "LoadSceneOBJComplete");

                // The full prefixed name, e.g. "FightScene7", is passed on; the prefix is removed
                // only when the level is actually loaded.
                CLoadingManager.singleton.StartLoadEvent(strLevelFight);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Starts the target scene's music before loading begins; no panel state is saved here.
    /// </summary>
    public void OnPreBeginLoadScene(string strScene)
    {
        PlaySceneMuisc(strScene);
    }

    public void OnBeginLoadScene(string strScene)
    {
        // Panels are saved only when moving from a non-fight scene into a fight. IsInFightScene
        // still reflects the outgoing scene, so fight-to-fight loads keep the state saved earlier.
        if (!IsInFightScene() && IsFightScene(strScene))
        {
            CUIManager.singleton.SaveScenePanel();
        }

        PlaySceneMuisc(strScene);
    }

    /// <summary>
    /// Picks music from the scene name. Loading scenes and names that match nothing make no
    /// PlayMusic call.
    /// </summary>
    private void PlaySceneMuisc(string strScene)
    {
        if (IsFightScene(strScene))
        {
            // If the duplicate type is missing or has no music name, no music call is made for the
            // fight.
            CDuplicateTypeUnitConfig kDuplicateType = CConfig.DuplicateType.GetDuplicateTypeByID(CData.fight.GetDuplicateID());
            if (kDuplicateType != null
                && !string.IsNullOrEmpty(kDuplicateType.strMusic))
            {
                CSoundManager.singleton.PlayMusic(kDuplicateType.strMusic);
            }
        }
        else if (IsSocialScene(strScene))
        {
            // Priority order is duplicate panel, then game active panel, then city panel, then the
            // per-scene key. The first panel marked for recovery wins.
            if (CUIManager.singleton.IsInRecoverScenePanel(CUIIDDefine.UI_DUPLICATE_PANEL_ID))
            {
                // Only a model value of exactly 1 selects "duplicate_rare"; any other value plays
                // "duplicate_normal".
                if (CGlobalData.nDuplicateModel == 1)
                {
                    CSoundManager.singleton.PlayMusic("duplicate_rare");
                }
                else
                {
                    CSoundManager.singleton.PlayMusic("duplicate_normal");
                }
            }
            else if (CUIManager.singleton.IsInRecoverScenePanel(CUIIDDefine.UI_GAME_ACTIVE_PANEL))
            {
                CSoundManager.singleton.PlayMusic("challenge");
            }
            else if (CUIManager.singleton.IsInRecoverScenePanel(CUIIDDefine.UI_CITY_MAIN_PANEL))
            {
                CSoundManager.singleton.PlayMusic("city");
            }
            else
            {
                // The key includes the full prefixed name, e.g. "SocialScene3" gives
                // "socialMusicSocialScene3".
                string strMusic = string.Format("socialMusic{0}", strScene);
                CSoundManager.singleton.PlayMusic(strMusic);
            }
        }
        else if (IsLoginScene(strScene))
        {
            CSoundManager.singleton.PlayMusic("main_theme_2");
        }
    }

    /// <summary>
    /// Loads a level synchronously after splitting off the prefix. "FightScene7" sets
    /// strCurScenePre to "FightScene" and loads level "7"; "LoginScene" clears the prefix and loads
    /// as is. Replace removes every occurrence of the prefix, not just the first.
    /// </summary>
    public void StartLoadScene(string strScene)
    {
        // Memory is optimized before the level request, and only when the target is a loading
        // scene.
        CheckOptimizeMemory(strScene);
        string strRealLoad = strScene;
        if (strScene.Contains(STR_SCENE_SOCIAL_PRE))
        {
            strCurScenePre = STR_SCENE_SOCIAL_PRE;
            strRealLoad = strRealLoad.Replace(STR_SCENE_SOCIAL_PRE, string.Empty);
        }
        else if (strScene.Contains(STR_SCENE_FIGHT_PRE))
        {
            strCurScenePre = STR_SCENE_FIGHT_PRE;
            strRealLoad = strRealLoad.Replace(STR_SCENE_FIGHT_PRE, string.Empty);
        }
        else
        {
            strCurScenePre = string.Empty;
        }
        Application.LoadLevel(strRealLoad);
    }

    /// <summary>
    /// Same prefix handling as StartLoadScene, but the load is asynchronous and the AsyncOperation
    /// is returned so the caller can wait on it.
    /// </summary>
    public AsyncOperation StartLoadSceneAsync(string strScene)
    {
        CheckOptimizeMemory(strScene);
        string strRealLoad = strScene;
        if (strScene.Contains(STR_SCENE_SOCIAL_PRE))
        {
            strCurScenePre = STR_SCENE_SOCIAL_PRE;
            strRealLoad = strRealLoad.Replace(STR_SCENE_SOCIAL_PRE, string.Empty);
        }
        else if (strScene.Contains(STR_SCENE_FIGHT_PRE))
        {
            strCurScenePre = STR_SCENE_FIGHT_PRE;
            strRealLoad = strRealLoad.Replace(STR_SCENE_FIGHT_PRE, string.Empty);
        }
        else
        {
            strCurScenePre = string.Empty;
        }
        return Application.LoadLevelAsync(strRealLoad);
    }

    private void CheckOptimizeMemory(string strScene)
    {
        if (IsLoadingScene(strScene))
        {
            CGameApp.singleton.OptimizeMemory();
        }
    }

    /// <summary>
    /// Must run after every level load. It moves strCurScene into the history fields before
    /// rebuilding it, and the rest of the method relies on that order.
    /// </summary>
    public void OnSceneLoaded()
    {
        // Example: going from "LoadingScene" to "SocialScene3", strLastScene becomes
        // "LoadingScene" and strRealLastScene keeps the scene before the loading scene.
        strLastScene = strCurScene;
        if (!IsLoadingScene(strCurScene))
        {
            strRealLastScene = strCurScene;
        }
        // Application.loadedLevelName gives the bare level, e.g. "3"; adding the stored prefix
        // gives "SocialScene3" again.
        strCurScene = strCurScenePre + Application.loadedLevelName;

        if (IsInSocialScene() || IsInFightScene())
        {
            // Stays null if the bundle failed to load or hasn't finished, and then no scene object
            // is created.
            if (objSceneOBJMain != null)
            {
                GameObject objSceneOBJ = UnityEngine.Object.Instantiate(objSceneOBJMain) as GameObject;
                // Instantiate appends "(Clone)" to the name; copying the source name keeps the
                // bundle's original name.
                objSceneOBJ.name = objSceneOBJMain.name;
                Utils.SetEditorShader(objSceneOBJ);
                // Static batching runs after instantiation, so the static children are combined at
                // their placed positions.
                StaticBatchingUtility.Combine(objSceneOBJ);     // combine

                // Only the reference is dropped, so the next scene does not instantiate this
                // object again; the instantiated copy stays in the scene.
                objSceneOBJMain = null;
            }

            if (objSceneOBJLightProbes != null)
            {
                // The "as" cast yields null if the bundle's main asset isn't LightProbes, and that
                // null would be assigned.
                LightmapSettings.lightProbes = objSceneOBJLightProbes as LightProbes;
                objSceneOBJLightProbes = null;
            }

            if (IsInSocialScene())
            {
                // A new driver object is created for each social or fight scene.
                GameObject objSceneMain = new GameObject("CSocialMain");
                objSceneMain.AddComponent<CSocialMain>();
            }
            else
            {
                GameObject objSceneMain = new GameObject("CFightMain");
                objSceneMain.AddComponent<CFightMain>();
            }
        }

        // Resets time scale to normal so a pause or slow-motion from the previous scene does not
        // carry over.
        Time.timeScale = 1.0f;
        CLoadingModelLoadManager.singleton.Clear();

        CUIManager.singleton.OnSceneLoadedBegin();

        if (IsInFightScene())
        {
            Application.targetFrameRate = CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_FIGHT);
        }
        else
        {
            Application.targetFrameRate = CGameApp.singleton.GetGameFrameRate(CGameApp.FRAME_RATE_TYPE_NORMAL);
        }

        // These branches remove the login or loading panel left over from the scene just exited.
        if (IsLoginScene(strLastScene))
        {
            CUIManager.singleton.DestroyLoginPanel();
        }
        else if (IsLoadingScene(strLastScene))
        {
            CUIManager.singleton.DestroyLoadingPanel();
        }

        if (IsInLoginScene())
        {
            CUIManager.singleton.CreateLoginPanel();
            // The login scene is the only place the HUD model is reset.
            m_nHUDModelType = CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL;
        }
        else if (IsInLoadingScene())
        {
            // After the login scene the existing UI is kept; after any other scene all UI is
            // destroyed before the loading panel is created.
            if (!IsLoginScene(strLastScene))
            {
                CUIManager.singleton.DestroyAllUI();
            }
            CUIManager.singleton.CreateLoadingPanel();
            CData.role.ClearRoleFateTip();
            // Runs after the frame-rate choice above and overrides it. In Unity, -1 means the
            // platform default rate.
            Application.targetFrameRate = -1;
        }
        else if (IsInFightScene())
        {
            //只需要加载即可，等候切换战斗时，即可自动显示
            CUIManager.singleton.LoadUIPanelToScene(CUIIDDefine.UI_FIGHT_HUD_MAIN_PANEL_ID);
            // While IsNewbieGuideChooseName is false, the choose-name panel is shown as soon as
            // the fight scene loads.
            if (!CNewbieGuideManager.singleton.IsNewbieGuideChooseName())
            {//新手引导的战斗屏蔽剧情
                CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_NEWBIE_GUIDE_CHOOSE_NAME_PANEL_ID);
            }
        }
        else if (IsInSocialScene())
        {
            if (IsInWorldScene())
            {
                // strRealLastScene skips the loading scene in between. Coming from login or
                // another social map loads fresh HUD panels (skipped during the newbie drama);
                // coming from a fight restores the saved panels instead.
                if (IsLoginScene(strRealLastScene) || IsSocialScene(strRealLastScene))
                {
                    if (!CNewbieGuideManager.singleton.IsInNewbieGuideDrama())
                    {
                        CUIManager.singleton.LoadUIPanelToScene(CUIIDDefine.UI_MAIN_HUD_MAIN_PANEL_ID);
                        CUIManager.singleton.LoadUIPanelToScene(CUIIDDefine.UI_ROLE_AVATAR_PANEL_ID);
                    }
                }
                else if (IsFightScene(strRealLastScene))
                {
                    CUIManager.singleton.RecoverScenePanel();
                }
                CUIManager.singleton.InitShieldScoialWorld();
                CUIManager.singleton.CheckShieldScoialWorld();
                // Runs once, on the first world-map entry. High-definition devices keep the high
                // setting; others get the normal setting and a tip. The change event is dispatched
                // and the init flag is saved, so this block doesn't run again.
                if (!CLocalDataManager.singleton.IsInitQualitySystem())
                {
                    if (SystemCheck.GetSystemDefinitionType() == CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH)
                    {
                        CLocalDataManager.singleton.SaveDefinitionChange(CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH);
                    }
                    else
                    {
                        CUIPanelContral.ShowTipByKey("qualitySystemLowTip");
                        CLocalDataManager.singleton.SaveDefinitionChange(CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL);
                    }

                    EventDispatcher.GameWorld.DispatchEvent("definitionSettingChange");
                    CLocalDataManager.singleton.SaveInitQualitySystem(true);
                }
            }
            else if (IsInMinScene())
            {
                if (IsLoginScene(strRealLastScene) || IsSocialScene(strRealLastScene))
                {
                    CUIManager.singleton.LoadUIPanelToScene(CUIIDDefine.UI_MIN_HUD_MAIN_PANEL_ID);
                }
                else if (IsFightScene(strRealLastScene))
                {
                    CUIManager.singleton.RecoverScenePanel();
                }
                CUIManager.singleton.InitShieldScoialWorld();
                CUIManager.singleton.CheckShieldScoialWorld();
            }
            else if (IsInFamilyScene())
            {
                if (IsLoginScene(strRealLastScene) || IsSocialScene(strRealLastScene))
                {
                    CUIManager.singleton.LoadUIPanelToScene(CUIIDDefine.UI_FAMILY_HUD_MAIN_PANEL);
                }
                else if (IsFightScene(strRealLastScene))
                {
                    CUIManager.singleton.RecoverScenePanel();
                }
                CUIManager.singleton.InitShieldScoialWorld();
                CUIManager.singleton.CheckShieldScoialWorld();
            }
            else if (IsInGuildWarScene())
            {
                if (IsLoginScene(strRealLastScene) || IsSocialScene(strRealLastScene))
                {
                    CUIManager.singleton.LoadUIPanelToScene(CUIIDDefine.UI_GUILD_WAR_HUD_MAIN_PANEL);
                }
                else if (IsFightScene(strRealLastScene))
                {
                    CUIManager.singleton.RecoverScenePanel();
                }
                CUIManager.singleton.InitShieldScoialWorld();
                CUIManager.singleton.CheckShieldScoialWorld();
            }

            Utils.UpdatePeerageFlag();
        }

        // Keeps the device screen on in every scene.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        CUIManager.singleton.OnSceneLoaded();

        if (IsInActiveScene())
        {
            CUIManager.singleton.CheckLoadPanelBySceneLoaded();
        }

        // No tip is shown in a loading scene, so a tip recorded before a loading screen appears
        // when the destination scene loads.
        if (!IsInLoadingScene())
        {
            CheckAndShowSceneLoadedTip();
        }

        if (!IsInLoadingScene())
        {
            // The common loading panel is hidden once a non-loading scene is ready.
            CUIManager.singleton.HideUIByID(CUIIDDefine.UI_COMMON_PANEL_LOADING_PANEL_ID);
        }

        CUIManager.singleton.CheckAndClearFunTip();
        CUIManager.singleton.CheckFunTip();

        // Newbie guide progress is checked only in gameplay scenes, not during login or loading.
        if (!IsInLoadingScene() && !IsInLoginScene())
        {
            CNewbieGuideManager.singleton.CheckNewbieGuide();
        }

        CNewbieGuideManager.singleton.CheckAndShowNewbieGuideWidget();
    }

    //场景加载
    private void LoadSceneOBJ(int nSceneID)
    {
        // Both references are cleared before the new fetch, so a failed download can't leave the
        // previous scene's object to be instantiated.
        if (objSceneOBJMain != null)
        {
            objSceneOBJMain = null;
        }

        if (objSceneOBJLightProbes != null)
        {
            objSceneOBJLightProbes = null;
        }

        // The coroutines run through CGameApp's StartCoroutine. Loading the main object, then the
        // light probes, then dispatching completion happens strictly in that order.
        CGameApp.singleton.StartCoroutine(OnLoadSceneOBJ(nSceneID));
    }

    private IEnumerator OnLoadSceneOBJ(int nSceneID)
    {
        // For scene ID 5 this requests "Stage/Scene/5.assetbundle", with the final URL coming from
        // GetWWWFilePath.
        string strPath = Singleton<CVersionManager>.singleton.GetWWWFilePath(string.Format("Stage/Scene/{0:d}.assetbundle", nSceneID));
        WWW www = new WWW(strPath);

        yield return www;

        // A download error or a missing bundle skips the main object but still moves on to the
        // light probes, so the chain always reaches completion.
        if (www.error != null)
        {
            LoadSceneOBJLightProbes(nSceneID);
            yield break;
        }

        if (null == www.assetBundle)
        {
            LoadSceneOBJLightProbes(nSceneID);
            yield break;
        }

        // The "as GameObject" cast leaves the field null if the main asset is of another type.
        objSceneOBJMain = www.assetBundle.mainAsset as GameObject;

        // Unload(false) frees the bundle while keeping the already loaded main asset usable.
        www.assetBundle.Unload(false);

        LoadSceneOBJLightProbes(nSceneID);
    }

    private void LoadSceneOBJLightProbes(int nSceneID)
    {
        CGameApp.singleton.StartCoroutine(OnLoadSceneOBJLightProbes(nSceneID));
    }

    private IEnumerator OnLoadSceneOBJLightProbes(int nSceneID)
    {
        string strPath = Singleton<CVersionManager>.singleton.GetWWWFilePath(string.Format("Stage/Scene/LightProbes/{0:d}.assetbundle", nSceneID));
        WWW www = new WWW(strPath);

        yield return www;

        // Every exit of this coroutine calls LoadSceneOBJDone, so the completion event fires
        // whether or not either bundle loaded.
        if (www.error != null)
        {
            LoadSceneOBJDone();
            yield break;
        }

        if (null == www.assetBundle)
        {
            LoadSceneOBJDone();
            yield break;
        }

        objSceneOBJLightProbes = www.assetBundle.mainAsset;

        www.assetBundle.Unload(false);

        LoadSceneOBJDone();
    }

    private void LoadSceneOBJDone()
    {
        // The event name and its argument are both "LoadSceneOBJComplete", the same string given
        // when the step was queued in LoadScene.
        EventDispatcher.GameWorld.DispatchEvent("LoadSceneOBJComplete", "LoadSceneOBJComplete");
    }

    public void PlayCurSceneMusic()
    {
        // Passes the full prefixed current name, so social scenes resolve the same music keys as
        // during loading.
        PlaySceneMuisc(strCurScene);
    }

    public bool IsHUDModelWorld()
    {
        return GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD;
    }

    public CommonDefine.HUD_MODEL_TYPE GetHUDModelType()
    {
        return m_nHUDModelType;
    }

    public void SetHUDModelType(CommonDefine.HUD_MODEL_TYPE nHUDModelType)
    {
        m_nHUDModelType = nHUDModelType;
    }

    /// <summary>
    /// Only one tip is held; a second call before the tip is shown replaces the first.
    /// </summary>
    public void RecordSceneLoadedTip(string strTip)
    {
        strSceneLoadedTip = strTip;
    }

    public void CheckAndShowSceneLoadedTip()
    {
        // Null or empty means no tip. After showing, the tip is cleared so it appears only once.
        if (!string.IsNullOrEmpty(strSceneLoadedTip))
        {
            CUIPanelContral.ShowTip(strSceneLoadedTip);
            strSceneLoadedTip = string.Empty;
        }
    }

    // HUD model the top panel shows the strength bar for: the normal HUD (CommonDefine.HUD_MODEL_TYPE).
    public enum EHUDModelType
    {
        Strength = (int)CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL,
    }
}
