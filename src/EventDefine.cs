/// <summary>
/// Holds the string names of events as compile-time constants, grouped by regions and comments into
/// game features such as loading, login and version update, fighting, items, guilds, bosses, maps,
/// HUD panels and role avatars. The class has no instance state and no methods; every member is an
/// implicitly static const read as EventDefine.NAME, so a sender and a listener can share one
/// spelling of a name instead of two typed literals. Because each member is const, its value is
/// copied into every referencing call site when that code is compiled, so a changed value only
/// takes effect once all referencing code is rebuilt. Events are told apart by the string value,
/// not by the field name, so the value is what any lookup or comparison sees.
/// </summary>
public class EventDefine
{
    #region  加载相关
    /// <summary>
    /// "LoadUIComplete", "LoadUILateComplete" and "LoadUICompleteDone" are three separate names
    /// even though the first is a prefix of the third. Under exact comparison, whether with string
    /// == or as keys of a dictionary with the default comparer, a listener keyed on one never
    /// matches another. A test built on StartsWith or Contains would lump "LoadUIComplete" and
    /// "LoadUICompleteDone" together, so whole-string comparison is what keeps these stages apart.
    /// </summary>
    public const string STR_LOAD_UI_COMPLETE = "LoadUIComplete";
    /// <summary>
    /// The word Late sits inside the value rather than at either end, so a text search for
    /// "LoadUIComplete" finds this name as well as the plain one. When tracing who raises or
    /// handles one event, search for the field name STR_LOAD_UI_LATE_COMPLETE rather than for part
    /// of the value.
    /// </summary>
    public const string STR_LOAD_UI_LATE_COMPLETE = "LoadUILateComplete";
    public const string STR_LOAD_UI_COMPLETE_DONE = "LoadUICompleteDone";
    /// <summary>
    /// The preload stage has its own Complete and CompleteDone pair, parallel to the plain UI load
    /// pair above. The two stages never share a string, so a listener waiting on "LoadUIComplete"
    /// does not match "PreLoadUIComplete" even though one contains the other. A Contains test on
    /// the shorter name would match both, which is another reason to compare whole values.
    /// </summary>
    public const string STR_PRE_LOAD_UI_COMPLETE = "PreLoadUIComplete";
    public const string STR_PRE_LOAD_UI_COMPLETE_DONE = "PreLoadUICompleteDone";
    /// <summary>
    /// Three distinct names cover the delayed load: a completion, a callback and a completion-done.
    /// The callback value is spelled "CallBack" with a capital B; because string comparison in C#
    /// is case-sensitive by default, "DelayLoadUICallback" would be a different name that nothing
    /// declared here matches.
    /// </summary>
    public const string STR_DELAY_LOAD_UI_COMPLETE = "DelayLoadUIComplete";
    public const string STR_DELAY_LOAD_UI_CALLBACK = "DelayLoadUICallBack";
    public const string STR_DELAY_LOAD_UI_COMPLETE_DONE = "DelayLoadUICompleteDone";
    /// <summary>
    /// "ShowUIToScreen" has no Load in it though it sits in the loading region. Regions and #region
    /// labels only group source text for the editor; they change nothing about the value, so a
    /// constant's region tells nothing about how or where its name is compared.
    /// </summary>
    public const string STR_SHOW_UI_TO_SCREEN = "ShowUIToScreen";
    /// <summary>
    /// The effect-load completion is separate from the UI-load completion above. Code that needs
    /// both a panel and its effect finished has to match both names, since neither value appears
    /// inside the other.
    /// </summary>
    public const string STR_LOAD_UI_EFFECT_COMPLETE = "LoadUIEffectComplete";

    /// <summary>
    /// In the values of this and the next two constants the word Event appears in the middle or at
    /// the end, while the next two field names end in COMPLETE. When matching against logged or
    /// serialized names, read the literal value, not the field name, because the field name does
    /// not predict the text.
    /// </summary>
    public const string STR_PRE_LOAD_UI_LOAD_EVENT = "PreLoadUILoadEvent";
    public const string STR_RECOVER_LOAD_UI_COMPLETE = "RecoverLoadUILoadEvent";
    public const string STR_RECOVER_ALL_UI_COMPLETE = "RecoverAllUILoadEvent";
    /// <summary>
    /// "LoadUILoadEventStep" and "PreLoadUILoadEvent" share the segment "LoadUILoadEvent", so a
    /// search for that segment returns both the preload name and this step name. Use the full field
    /// name to find the senders of just one of them.
    /// </summary>
    public const string STR_LOAD_UI_LOAD_EVENT_STEP = "LoadUILoadEventStep";
    /// <summary>
    /// Icon loading has its own name, apart from the UI, effect and atlas completions around it.
    /// Each completion stands alone, so nothing here groups them under a shared prefix that a
    /// single listener could match.
    /// </summary>
    public const string STR_LOAD_UI_LOAD_ICON = "LoadUILoadIcon";
    /// <summary>
    /// This value starts with a lower-case letter while most neighbours in the region start
    /// upper-case. Case-sensitive comparison makes "LoadCommonAltasComplete" a different string
    /// from this one, so copy the literal exactly when a name must be typed by hand in data or
    /// tools.
    /// </summary>
    public const string STR_LOAD_COMMON_ALTAS_COMPLETE = "loadCommonAltasComplete";
    /// <summary>
    /// The values of this and the next two constants end in "UIPanel" although the field names end
    /// in UI. A value cannot be derived from its field name by a fixed rule anywhere in this class,
    /// so generate nothing from field names; refer to the constant itself.
    /// </summary>
    public const string STR_DESTROY_UI = "DestroyUIPanel";
    public const string STR_UPDATE_UI = "UpdateUIPanel";
    public const string STR_HIDE_UI = "HideUIPanel";

    /// <summary>
    /// OBJ stays upper case inside the value, so "LoadSceneObjComplete" would be a different name.
    /// Any name produced by joining words with a casing rule will not line up with values like this
    /// one.
    /// </summary>
    public const string STR_LOAD_SCENE_OBJ_COMPLETE = "LoadSceneOBJComplete";

    /// <summary>
    /// To find every use of this event, search for the field name as written; the last word of the
    /// field name and of the value are spelled differently, so searching for the value text finds
    /// only this declaration and any literal copies.
    /// </summary>
    public const string STR_SCENE_HUD_MODEL_CHAGNE = "SceneHUDModelChange";

    /*************** 连接服务器相关 ***************/
    public const string STR_CLIENT_DISCONNECT = "clientDisconnet";
    /// <summary>
    /// The value writes ReConnect with an upper-case C. Since string equality is case-sensitive and
    /// ordinal by default, a literal typed as "ReconnectServerSuccess" elsewhere would never equal
    /// this constant.
    /// </summary>
    public const string STR_RECONNECT_SERVER_SUCCESS = "ReConnectServerSuccess";

    /// <summary>
    /// 防止加速所针对事件数据是否超时
    /// </summary>
    public const string PREVENT_ACCELERATE = "preventAccelerate";

    /*************** load manager 相关 ***************/
    public const string STR_LOAD_MANAGER_DONE = "LoadManagerDone";
    /// <summary>
    /// Sync and Done are separate names for one manager. Code that shows progress and then reacts
    /// to the end must match both values; matching only Done skips every intermediate step, and
    /// matching only Sync never sees the end.
    /// </summary>
    public const string STR_LOAD_MANAGER_SYNC = "LoadManagerSync";

    //配置加载完成的消息
    public const string STR_LOAD_CONFIG_COMPLETE = "loadConfigComplete";
    //加载界面
    public const string STR_LOAD_MANAGER_LOADING_BG = "LoadManagerLoadingBG";

    /*************** 文件系统相关 ***************/
    public const string STR_NEWBIE_GUIDE_FUN_OPEN_TRIGGER = "NewbieGuideFunOpenTrigger";
    /// <summary>
    /// Values in this group begin lower-case with "load", unlike the upper-case starts of the
    /// loading region. Because casing differs between neighbouring groups, a new name's casing
    /// cannot be inferred from the constants around it; check the literal against every other value
    /// before adding one.
    /// </summary>
    public const string STR_LOAD_MAP_DATA_COMPLETE = "loadMapDataComplete";
    /// <summary>
    /// The fight UI atlas completion differs from the common atlas completion only in the middle
    /// words and the first letter's case. Both are distinct, so a listener for one does not see the
    /// other.
    /// </summary>
    public const string STR_LOAD_FIGHT_UI_ATLAS_COMPLETE = "loadFightUIAtlasComplete";
    public const string STR_LOAD_NEWBIE_GUIDE_ROLE_AVATER_COMPLETE = "loadNewbieGuideRoleAvaterComplete";
    public const string STR_LOAD_WORLD_EVENT_WORLD_PROLOGUE_COMPLETE = "loadWorldEventWorldPrologueComplete";
    public const string STR_LOAD_OPERA_FIGHT_EVENT_COMPLETE = "loadOperaFightEventComplete";
    /// <summary>
    /// The field name says PLAY while the value begins with load. The value is what identifies the
    /// event at run time, so logs and data files show "loadMovieSGComplete" for it.
    /// </summary>
    public const string STR_PLAY_MOVIE_SG_COMPLETE = "loadMovieSGComplete";

    /// <summary>
    /// "operaRoleModelLoadComplete" ends with the full text of the next value,
    /// "roleModelLoadComplete". Exact comparison keeps them apart, but an EndsWith or Contains test
    /// written for the plain role model would also match the opera one.
    /// </summary>
    public const string STR_OPERA_ROLE_MODEL_LOAD_COMPLETE = "operaRoleModelLoadComplete";
    public const string STR_ROLE_MODEL_LOAD_COMPLETE = "roleModelLoadComplete";
    /// <summary>
    /// Body, rider and weapon textures each report completion under their own name. Code that needs
    /// all three textures before continuing has to match three names, since none of them contains
    /// another.
    /// </summary>
    public const string STR_ROLE_BODY_TEXTURE_LOAD_COMPLETE = "roleBodyTextureLoadComplete";
    public const string STR_ROLE_RIDER_TEXTURE_LOAD_COMPLETE = "roleRiderTextureLoadComplete";
    public const string STR_ROLE_WEAPON_TEXTURE_LOAD_COMPLETE = "roleWeaponTextureLoadComplete";

    /// <summary>
    /// Each S variant differs from its plain counterpart by one letter:
    /// "roleBodyTextureSLoadComplete" against "roleBodyTextureLoadComplete". Exact comparison keeps
    /// them apart, but a literal that drops the S does not fail; it silently names the other,
    /// existing event.
    /// </summary>
    public const string STR_ROLE_BODY_TEXTURE_S_LOAD_COMPLETE = "roleBodyTextureSLoadComplete";
    public const string STR_ROLE_RIDER_TEXTURE_S_LOAD_COMPLETE = "roleRiderTextureSLoadComplete";
    public const string STR_ROLE_WEAPON_TEXTURE_S_LOAD_COMPLETE = "roleWeaponTextureSLoadComplete";

    /// <summary>
    /// These field names end in LOADER while their values end in "LoaderComplete". The fight role
    /// model name is separate from the opera role model name and the plain role model name above,
    /// so three role-model loading paths report under three names.
    /// </summary>
    public const string STR_FIGHT_ROLE_MODEL_LOADER = "fightRoleModelLoaderComplete";
    public const string STR_STAGE_WEAPON_MODEL_LOADER = "stageWeaponModelLoaderComplete";
    public const string STR_STAGE_MOUNT_MODEL_LOADER = "stageMountModelLoaderComplete";

    /// <summary>
    /// The duplicate-avatar preload completion and the login message query completion are
    /// independent names. Nothing ties them to the loading stages above except their place in the
    /// region.
    /// </summary>
    public const string STR_PRE_LOAD_DUPLICATE_AVATAR_COMPLETE = "preLoadDuplicateAvatarComplete";
    public const string STR_QUERY_LOGIN_MSG_COMPLETE = "queryLoginMSGComplete";

    public const string STR_EVENT_MODEL_LOADER = "loadEventModelComplete";

    /// <summary>
    /// The value starts with "fightOpera" while the field starts OPERA_FIGHT, and it is separate
    /// from "loadOperaFightEventComplete" above. Word order inside a value is not consistent with
    /// the field name, so search by field name.
    /// </summary>
    public const string STR_OPERA_FIGHT_EVENT_MODEL_LOADER = "fightOperaFightEventModelLoaderComplete";

    #endregion
    /*************** 版本更新相关 ***************/

    public const string STR_NEW_VERSION_DECOMPRESS_FILE_SUCCESS = "strNewVersionDecompressFileSuccess";
    /// <summary>
    /// Decompression reports progress, success and failure under three names. The login panel's own
    /// decompress success, declared further down, has a different value, so a version-update
    /// decompress result never matches a listener keyed on the login panel name, and the reverse
    /// holds too.
    /// </summary>
    public const string STR_NEW_VERSION_DECOMPRESS_FILE_SYNC = "strNewVersionDecompressFileSync";
    public const string STR_NEW_VERSION_DECOMPRESS_FILE_FAIL = "strNewVersionDecompressFileFail";


    /// <summary>
    /// The version check ends under one of several distinct outcome names: fail, update, none,
    /// success, or a big version update. A listener for one outcome sees nothing of the others, so
    /// code reacting to a check has to match each outcome it handles.
    /// </summary>
    public const string STR_NEW_VERSION_BIG_VERSION_UPDATE = "strNewVersionBigVersionUpdate";
    public const string STR_NEW_VERSION_CHECK_FAIL = "strNewVersionCheckFail";
    public const string STR_NEW_VERSION_CHECK_UPDATE = "strNewVersionCheckUpdate";
    public const string STR_NEW_VERSION_CHECK_NONE = "strNewVersionCheckNone";
    public const string STR_NEW_VERSION_CHECK_SUCCESS = "strNewVersionCheckSuccess";
    /// <summary>
    /// Point download and compress each have a progress name and a failure name. All values here
    /// carry the "strNewVersion" prefix, so filtering logged names by that prefix returns every
    /// version-update event in this group together.
    /// </summary>
    public const string STR_NEW_VERSION_POINT_DOWN_SYNC = "strNewVersionPointDownSync";
    public const string STR_NEW_VERSION_POINT_DOWN_FAIL = "strNewVersionPointDownFail";
    public const string STR_NEW_VERSION_COMPRESS_SYNC = "strNewVersionCompressSync";
    public const string STR_NEW_VERSION_COMPRESS_FAIL = "strNewVersionCompressFail";
    /// <summary>
    /// The login panel has its own new-version names, separate from the version-check names above
    /// even though both carry "strNewVersion". Matching by the full value keeps a panel update
    /// apart from a check result.
    /// </summary>
    public const string STR_NEW_VERSION_LOGIN_PANEL_DOWN_NEW_VERSION = "strNewVersionLoginPanelDownNewVersion";
    public const string STR_NEW_VERSION_LOGIN_PANEL_NEW_VERSION_SUCCESS = "strNewVersionLoginPanelNewVersionSuccess";


    /// <summary>
    /// The values of this and the next two constants use PascalCase with "SDKLoginSelvaRia", while
    /// the show-panel names below use snake_case with a lower-case prefix. Both styles live in one
    /// group, so neither style can be assumed when typing one of these names by hand.
    /// </summary>
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_BACK_MAIN = "SDKLoginSelvaRiaBackMain";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_SHOW_REGISTER = "SDKLoginSelvaRiaShowRegister";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_SHOW_CHANGEPASSWORD = "SDKLoginSelvaRiaShowChangePassword";

    /// <summary>
    /// The three show-panel names differ only in "bindpanel", "userbindpanel" and
    /// "accountbindpanel". Since "bindpanel" is the ending of the other two, a suffix test on
    /// "bindpanel" would match all three; exact comparison matches one.
    /// </summary>
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_SHOW_BINDPANEL = "str_login_panel_sdk_selvaria_show_bindpanel";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_SHOW_USERBINDPANEL = "str_login_panel_sdk_selvaria_show_userbindpanel";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_SHOW_ACCOUNTBINDPANEL = "str_login_panel_sdk_selvaria_show_accountbindpanel";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_LOGIN_SUCCESS = "str_login_panel_sdk_selvaria_login_success";

    /// <summary>
    /// Auto registration has a success and a fail name of its own. These are not the same strings
    /// as the user registration outcomes just below, so a listener for one registration path gets
    /// nothing from the other.
    /// </summary>
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_AUTO_REGISTER_SUCCESS = "SDKLoginSelvaRiaAutoRegisterSuccess";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_AUTO_REGISTER_FAIL = "SDKLoginSelvaRiaAutoRegisterFail";

    /// <summary>
    /// The SDK user registration success differs from STR_REGISTER_USER_SUCCESS, declared in the
    /// login region further down, which has its own value. The two are separate events despite
    /// similar field names.
    /// </summary>
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_REGISTERUSER_SUCCESS = "SDKLoginSelvaRiaRegisterUserSuccess";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_REGISTERUSER_FAIL = "SDKLoginSelvaRiaRegisterUserFail";
    /// <summary>
    /// The find-password flow has four names: the request outcome pair here and a verify outcome
    /// pair below. The verify values insert "_verify" before the outcome, so "..._find_pwd_success"
    /// and "..._find_pwd_verify_success" never compare equal.
    /// </summary>
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_FIND_PWD_SUCCESS = "str_login_panel_sdk_selvaria_find_pwd_success";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_FIND_PWD_FAIL = "str_login_panel_sdk_selvaria_find_pwd_fail";

    public const string STR_LOGIN_PANEL_SDK_SELVARIA_FIND_PWD_VERIFY_SUCCESS = "str_login_panel_sdk_selvaria_find_pwd_verify_success";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_FIND_PWD_VERIFY_FAIL = "str_login_panel_sdk_selvaria_find_pwd_verify_fail";

    /// <summary>
    /// User binding follows the same four-name shape as find-password: a request pair and a verify
    /// pair. Since "user_binding" and "account_binding" differ only in one word, check which
    /// binding kind a listener needs before subscribing.
    /// </summary>
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_USER_BINDING_SUCCESS = "str_login_panel_sdk_selvaria_user_binding_success";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_USER_BINDING_FAIL = "str_login_panel_sdk_selvaria_user_binding_fail";

    public const string STR_LOGIN_PANEL_SDK_SELVARIA_USER_BINDING_VERIFY_SUCCESS = "str_login_panel_sdk_selvaria_user_binding_verify_success";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_USER_BINDING_VERIFY_FAIL = "str_login_panel_sdk_selvaria_user_binding_verify_fail";

    /// <summary>
    /// Account binding has its own request and verify outcome pairs. The values differ from the
    /// user binding ones in the single word account, which exact comparison is enough to separate.
    /// </summary>
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_ACCOUNT_BINDING_SUCCESS = "str_login_panel_sdk_selvaria_account_binding_success";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_ACCOUNT_BINDING_FAIL = "str_login_panel_sdk_selvaria_account_binding_fail";

    public const string STR_LOGIN_PANEL_SDK_SELVARIA_ACCOUNT_BINDING_VERIFY_SUCCESS = "str_login_panel_sdk_selvaria_account_binding_verify_success";
    public const string STR_LOGIN_PANEL_SDK_SELVARIA_ACCOUNT_BINDING_VERIFY_FAIL = "str_login_panel_sdk_selvaria_account_binding_verify_fail";

    /// <summary>
    /// SDK initialisation completion is its own name, separate from the SDK login outcomes. The
    /// value's lower-case start follows a different style from the "SDKLogin" values, so copy it
    /// exactly.
    /// </summary>
    public const string STR_LOGIN_INIT_SDK_COMPLETE = "loginInitSDKComplete";
    public const string STR_LOGIN_STRING_CONFIG_RELOAD_COMPLETE = "loginStringConfigReloadComplete";
    /// <summary>
    /// Closing the login tip panel and updating the resource version panel each have a name of
    /// their own. These carry no outcome word, unlike the success and fail pairs around them.
    /// </summary>
    public const string STR_LOGIN_TIP_PANEL_CLOSE = "loginTipPanelClose";
    public const string STR_LOGIN_RESVERSION_PANEL_UPDATE = "loginResVersionPanelUpdate";
    /// <summary>
    /// SDK login verification can end in success, plain failure, or one of two version errors; the
    /// app version error and the resource version error are distinct from each other and from the
    /// plain failure. A listener for the plain failure does not see either version error.
    /// </summary>
    public const string STR_LOGIN_PANEL_SDK_LOGIN_VERIFY_SUCCESS = "SDKLoginVerifySuccess";
    public const string STR_LOGIN_PANEL_SDK_LOGIN_VERIFY_FAIL = "SDKLoginVerifyFail";
    public const string STR_LOGIN_PANEL_SDK_LOGIN_VERIFY_APP_VERSION_ERROR = "SDKLoginVerifyAppVersionError";
    public const string STR_LOGIN_PANEL_SDK_LOGIN_VERIFY_RES_VERSION_ERROR = "SDKLoginVerifyResVersionError";
    /// <summary>
    /// The login panel's show and hide loading pair is separate from the general panel loading pair
    /// declared later, whose values are "showPanelLoadingPanel" and "hiddenPanelLoadingPanel".
    /// Showing one kind of loading does not match a listener for the other.
    /// </summary>
    public const string STR_LOGIN_PANEL_SHOW_LOADING = "LoginPanelShowLoading";
    public const string STR_LOGIN_PANEL_HIDE_LOADING = "LoginPanelHideLoading";
    public const string STR_LOGIN_PANEL_NOTICE_SELECT = "LoginPanelNoticeSelect";
    /// <summary>
    /// This decompress success belongs to the login panel and has a value distinct from the
    /// version-update decompress success above.
    /// </summary>
    public const string STR_LOGIN_PANEL_DECOMPRESS_FILE_SUCCESS = "strLoginPanelDecompressFileSuccess";
    public const string STR_LOGIN_PANEL_SHOW_SELVARIA_EULA = "str_login_panel_show_selvaria_eula";        //客户端展示 用户协议
    /// <summary>
    /// Logout state clearing has its own name in snake_case. It sits among login names but shares
    /// no value or prefix with them.
    /// </summary>
    public const string STR_LOGOUT_CLEAR_STATE = "str_logout_clear_state";

    public const string STR_LOGIN_FACEBOOK_RESULT = "str_login_facebook_result";

    /*************** 战斗相关 ***************/
    public const string STR_FIGHT_DATA_START = "fightDataStart";
    /// <summary>
    /// Fight data names mostly begin with "fightData", which lets a logged name be told apart from
    /// opera and HUD fight names by its prefix. Pause, continue and a few role-state names below
    /// break this pattern.
    /// </summary>
    public const string STR_FIGHT_DATA_INIT_COMPLETE = "fightDataInitComplete";
    public const string STR_FIGHT_DATA_LIFE_CHANGE = "fightDataLifeChange";
    public const string STR_FIGHT_DATA_ROLE_ACTIVATION = "fightDataRoleActivation";
    /// <summary>
    /// The boss approaching, boss anger approaching and boss anger names are three separate events.
    /// "fightDataBossAnger" is a prefix of neither other value because the word Comming comes after
    /// it only in one, so only exact matching separates all three reliably.
    /// </summary>
    public const string STR_FIGHT_DATA_BOSS_COMMING = "fightDataBossComming";
    public const string STR_FIGHT_DATA_BOSS_ANGER_COMMING = "fightDataBossAngerComming";
    public const string STR_FIGHT_DATA_BOSS_ANGER = "fightDataBossAnger";
    public const string STR_FIGHT_DATA_ROLE_DIE = "fightDataRoleDie";
    public const string STR_FIGHT_DATA_ROLE_ADD_STATUS = "fightDataRoleAddStatus";
    /// <summary>
    /// "fightDataControlRoleUpdate" here and "fightDataUpdateControlRole", declared a little
    /// further down, use the same words in a different order and are different events. Picking one
    /// by its words alone is not enough; use the field name.
    /// </summary>
    public const string STR_FIGHT_DATA_CONTROL_ROLE_UPDATE = "fightDataControlRoleUpdate";
    public const string STR_FIGHT_DATA_CONTROL_ROLE_CHANGE = "fightDataControlRoleChange";
    /// <summary>
    /// Having a target, the control role casting, and casting with no target are three names. A
    /// cast attempt can therefore end under either the cast name or the no-target name, and
    /// handling a cast fully means matching both.
    /// </summary>
    public const string STR_FIGHT_DATA_HAVE_TARGET_TO_CAST_SKILL = "fightDataHaveTargetToCastSkill";
    public const string STR_FIGHT_DATA_CONTROL_ROLE_CAST_SKILL = "fightDataControlRoleCastSkill";
    public const string STR_FIGHT_DATA_CAST_SKILL_NO_TARGET = "fightDataCastSkillNoTarget";
    /// <summary>
    /// Embit and final skill casts each have a name of their own, separate from the control role
    /// cast.
    /// </summary>
    public const string STR_FIGHT_DATA_EMBIT_SKILL_CAST = "fightDataEmbitSkillCast";
    public const string STR_FIGHT_DATA_FINAL_SKILL_CAST = "fightDataFinalSkillCast";

    /// <summary>
    /// Clearing the control role's skill cooldown and using life recovery are single events with no
    /// outcome pair.
    /// </summary>
    public const string STR_FIGHT_DATA_CONTROL_ROLE_SKILL_CLEAR_CD = "fightDataControlRoleSkillClearCD";
    public const string STR_FIGHT_DATA_USE_LIFE_RECOVERY = "fightDataUseLifeRecovery";

    /// <summary>
    /// The auto fight change name is separate from the opera UI show and hide auto fight names
    /// declared much later, whose values begin with "operaUI".
    /// </summary>
    public const string STR_FIGHT_DATA_AUTO_FIGHT_CHANGE = "fightDataAutoFightChange";

    public const string STR_FIGHT_DATA_UPDATE_CONTROL_ROLE = "fightDataUpdateControlRole";

    /// <summary>
    /// Defend and wheel-war step changes have separate names, so code tracking the step of one mode
    /// does not see changes in the other.
    /// </summary>
    public const string STR_FIGHT_DATA_DEFEND_STEP_CHANGE = "fightDataDefendStepChange";
    public const string STR_FIGHT_DATA_WHEEL_WAR_STEP_CHANGE = "fightDataWheelWarStepChange";

    /// <summary>
    /// Waiting for rescue and being rescued are two names. "fightDataRoleRescue" is not contained
    /// in "fightDataRoleWaitRescue" because Wait sits between Role and Rescue.
    /// </summary>
    public const string STR_FIGHT_DATA_ROLE_WAIT_RESCUE = "fightDataRoleWaitRescue";
    public const string STR_FIGHT_DATA_ROLE_RESCUE = "fightDataRoleRescue";

    public const string STR_FIGHT_DATA_CALL_ROLE = "fightDataCallRole";

    public const string STR_FIGHT_DATA_ROLE_DODGE = "fightDataRoleDodge";

    /// <summary>
    /// Win, lose and time-up are three separate end names. Being const, these can serve as case
    /// labels in a switch on the event name; a switch must not list two constants whose values are
    /// equal, or it will not compile.
    /// </summary>
    public const string STR_FIGHT_DATA_WIN = "fightDataWin";
    public const string STR_FIGHT_DATA_LOSE = "fightDataLose";
    public const string STR_FIGHT_DATA_TIME_UP = "fightDataTimeUp";

    /// <summary>
    /// Fight opera run and end have values beginning with "fightOpera", while the social opera pair
    /// has values beginning with "socialOpera". The two scenes never share an opera name.
    /// </summary>
    public const string STR_FIGHT_OPERA_RUN = "fightOperaRun";
    public const string STR_FIGHT_OPERA_END = "fightOperaEnd";
    public const string STR_FIGHT_DRAMA_SHOW = "fightDramaShow";
    /// <summary>
    /// The budokai step result value begins with "fight" but not "fightData", unlike the field
    /// name's STR_FIGHT_DATA prefix, so a filter on "fightData" misses it.
    /// </summary>
    public const string STR_FIGHT_DATA_BUDOKAI_STEP_RESULT = "fightBudokaiStepResult";

    /// <summary>
    /// Pause and continue values begin with an upper-case F, unlike the lower-case "fightData"
    /// values around them, so a case-sensitive filter on "fight" would not return them.
    /// </summary>
    public const string STR_FIGHT_DATA_PAUSE = "FightPause";
    public const string STR_FIGHT_DATA_CONTINUE = "FightContinue";

    /// <summary>
    /// Being controlled and being taunted each have a distinct value.
    /// </summary>
    public const string STR_FIGHT_DATA_ROLE_BE_CONTROLLED = "fightRoleBeControlled";
    public const string STR_FIGHT_DATA_ROLE_BE_TAUNT = "fightRoleBeTaunt";
    public const string STR_FIGHT_DATA_ROLE_BE_CHAOS_GLAMOUR = "fightRoleBeChaosGlamour";
    public const string STR_FIGHT_DATA_ROLE_REMOVE_CHAOS = "fightRoleBeChaosGlamour";
    public const string STR_FIGHT_DATA_ROLE_REMOVE_GLAMOUR = "fightRoleBeChaosGlamour";

    /// <summary>
    /// The status addition update is a single role-status name whose value is spelled "Addtion" in
    /// the middle; copy it exactly when a name must be typed outside code.
    /// </summary>
    public const string STR_FIGHT_DATA_ROLE_UPDATE_STATUS_ADDITION = "fightRoleUpdateStatusAddtion";

    /*************** 社交场景相关 ***************/
    public const string SOCIAL_ROLE_ENABLED = "socialRoleEnabled";
    /// <summary>
    /// The social opera run and end names pair with the fight opera names above only by meaning;
    /// their values differ, so a listener for "fightOperaRun" does not see a social opera starting.
    /// </summary>
    public const string SOCIAL_OPERA_RUN = "socialOperaRun";
    public const string SOCIAL_OPERA_END = "socialOperaEnd";

    /*************** 养成相关 ***************/
    public const string WORLD_TOUR_CREATE = "worldTourCreate";
    /// <summary>
    /// World tour names have no "str" prefix in the field and start lower-case in the value.
    /// Create, UI update, data update and click are separate, so a data update does not match a UI
    /// update listener.
    /// </summary>
    public const string WORLD_TOUR_UI_UPDATE = "worldTourUIUpdate";
    public const string WORLD_TOUR_DATA_UPDATE = "worldTourDataUpdate";
    public const string WORLD_TOUR_CLICK = "worldTourClick";
    #region  关于创建角色和登录(根据文件ues_login_panel_logic.xml中的内容)
    /// <summary>
    /// SDK login outcome names cover success, fail, cancel, in-progress and auto-login failure. A
    /// cancel is not a fail here: the two values differ, so code treating both as failure has to
    /// match both.
    /// </summary>
    public const string STR_LOGIN_PANEL_SDK_LOGIN_SUCCESS = "SDKLoginSuccess";
    public const string STR_LOGIN_PANEL_SDK_LOGIN_FAIL = "SDKLoginFail";
    public const string STR_LOGIN_PANEL_SDK_LOGIN_CANCEL = "SDKLoginCancel";
    public const string STR_LOGIN_PANEL_SDK_LOGIN_LOGINING = "SDKLoginLogining";
    public const string STR_LOGIN_PANEL_SDK_LOGIN_AUTO_FAIL = "SDKLoginAutoFail";

    /// <summary>
    /// Game login success and each failure reason have their own names, all starting "loginFailBy"
    /// for failures. A prefix test on "loginFailBy" would cover every reason at once, while exact
    /// matching needs each name listed.
    /// </summary>
    public const string STR_LOGIN_SUCCESS = "loginSuccess";
    public const string STR_LOGIN_FAIL_ROLE_NOT_EXIST = "loginFailByRoleNotExist";
    public const string STR_LOGIN_FAIL_PROHIBIT = "loginFailByProhibit";
    public const string STR_LOGIN_FAIL_COMMON = "loginFailByCommon";
    public const string STR_LOGIN_FAIL_WALLOW = "loginFailByWallow";
    public const string STR_LOGIN_FAIL_LOW_VERION = "loginFailByLowVersion";

    public const string STR_LOGIN_FAIL_ONLINE_FULL = "loginFailByOnlineFull";
    public const string STR_LOGIN_FAIL_REGISTER_FULL = "loginFailByRegisterFull";
    public const string STR_REGISTER_USER_SUCCESS = "strRegisterUserSucess";

    #endregion

    /// <summary>
    /// Sound and definition setting changes are separate names, so a change to one setting does not
    /// reach listeners of the other.
    /// </summary>
    public const string STR_SOUND_SETTING_CHANGE = "soundSettingChange";
    public const string STR_DEFINITION_SETTING_CHANGE = "definitionSettingChange";


    //任务相关
    public const string STR_BATTLE_OVET_WIN = "strBattleOverWin";
    /// <summary>
    /// Battle-over win and lose have values with "Over" spelled in full though the field names read
    /// OVET. The report variants add "Report" after "str", giving four distinct names.
    /// </summary>
    public const string STR_BATTLE_OVET_LOSE = "strBattleOverLose";
    public const string STR_REPORT_BATTLE_OVET_WIN = "strReportBattleOverWin";
    public const string STR_REPORT_BATTLE_OVET_LOSE = "strReportBattleOverLose";
    //背包相关
    public const string STR_ITEM_LIST_SYNC = "itemListSync";
    /// <summary>
    /// Equip, unequip, use, sell and discard each have their own success name; none has a failure
    /// counterpart in this group, so a failed action produces none of these names.
    /// </summary>
    public const string STR_ITEM_EQUIP_SUCCESS = "itemEquipSuccess";
    public const string STR_ITEM_UNEQUIP_SUCCESS = "itemUnEquipSuccess";
    public const string STR_ITEM_USE_SUCCESS = "itemUseSuccess";
    public const string STR_ITEM_SELL_SUCCESS = "itemSellSuccess";
    public const string STR_ITEM_DISCARD_SUCCESS = "itemDiscardSuccess";
    /// <summary>
    /// Star upgrade has both a success and a fail name, while star down has only a success name.
    /// Code reacting to star changes must match each name it needs.
    /// </summary>
    public const string STR_ITEM_UPGRADE_STAR_SUCCESS = "itemUpgradeStarSuccess";
    public const string STR_ITEM_UPGRADE_STAR_FAIL = "itemUpgradeStarFail";
    public const string STR_ITEM_DOWN_STAR_SUCCESS = "itemDownStarSuccess";

    /// <summary>
    /// The compose values end in "Fail" and "Succ", not "Success"; a listener built by appending
    /// "Success" to "itemTypeCompose" would match nothing.
    /// </summary>
    public const string STR_ITEM_TYPE_COMPOSE_FAIL = "itemTypeComposeFail";
    public const string STR_ITEM_TYPE_COMPOSE_SUCC = "itemTypeComposeSucc";
    public const string STR_ITEM_CONVERT_SUCCESS = "itemConvertSuccess";
    public const string STR_ITEM_TRANSFER_SUCCESS = "itemTransferSuccess";
    /// <summary>
    /// Strengthening reports success, failure, reaching the top, and one-key strengthening under
    /// four distinct names. Reaching the top is not a success value, so it needs its own match.
    /// </summary>
    public const string STR_ITEM_STRENGTH_SUCCESS = "itemStrengthSuccess";
    public const string STR_ITEM_STRENGTH_FAIL = "itemStrengthFail";
    public const string STR_ITEM_STRENGTH_TO_TOP = "itemStrengthToTop";
    public const string STR_ITEM_STRENGTH_ONE_KEY = "itemStrengthOneKey";
    /// <summary>
    /// Quality upgrade has a success and a fail name with the "item" prefix, while the treasure
    /// names below begin with "str".
    /// </summary>
    public const string STR_ITEM_UPGRADE_QUALITY_SUCCESS = "itemUpgradeQualitySuccess";
    public const string STR_ITEM_UPGRADE_QUALITY_FAIL = "itemUpgradeQualityFail";
    public const string STR_ITEM_ACTIVE_TREASURE_SUCCESS = "strActiveTreasureSuccess";
    public const string STR_ITEM_UPGRADE_TREASURE_STAR_SUCCESS = "strUpgradeTreasureStarSuccess";

    /// <summary>
    /// Breach success and gold heart upgrade success are single names with no fail counterpart
    /// here.
    /// </summary>
    public const string STR_ITEM_BREACH_SUCCESS = "strItemBreachSuccess";
    public const string STR_GOLD_HEART_UPGRADE_SUCCESS = "strGoldHeartUpgradeSuccess";

    //天赋相关
    public const string STR_TALENT_SYNC = "strTalentSync";
    /// <summary>
    /// Talent sync, upgrade, buy and one-key upgrade names all start "strTalent". The one-key name
    /// contains "Upgrade" as well, so a Contains test on "Upgrade" matches both upgrade names.
    /// </summary>
    public const string STR_TALENT_UPGRADE_SUCCESS = "strTalentUpgradeSuccess";
    public const string STR_TALENT_BUY_SUCCESS = "strTalentBuySuccess";
    public const string STR_TALENT_UPGRADE_ONE_KEY_SUCCESS = "strTalentUpgradeOneKeySuccess";
    //武将相关
    public const string STR_GENERALS_LIST_SYNC = "generalsListSync";
    /// <summary>
    /// Generals names begin with "generals" in lower case and cover skill, rank, army, fragments,
    /// transfer, compose and rank conversion. Rank upgrade and rank convert are separate events.
    /// </summary>
    public const string STR_GENERALS_SKILL_UPGRADE_SUCCESS = "generalsSkillUpgradeSuccess";
    public const string STR_GENERALS_SKILL_POINT_BUY_SUCCESS = "generalsSkillPointBuySuccess";
    public const string STR_GENERALS_RANK_UPGRADE_SUCCESS = "generalsRankUpgradeSuccess";
    public const string STR_GENERALS_CHANGE_ARMY_SUCCESS = "generalsChangeArmySuccess";
    public const string STR_GENERALS_FRAGMENT_LIST_SYNC = "generalsFragmentListSync";
    public const string STR_GENERALS_TRANSFER_SUCCESS = "generalsTransferSuccess";
    public const string STR_GENERALS_COMPOSE_SUCCESS = "generalsComposeSuccess";
    public const string STR_GENERALS_RANK_CONVERT_SUCCESS = "generalsRankConvertSuccess";

    /// <summary>
    /// The skin values are all lower case with no word breaks, while CHOOSE_GENERAL_SKIN uses
    /// PascalCase; casing conventions change even inside this small group, so copy each literal
    /// exactly.
    /// </summary>
    public const string GENERALS_CHANGE_SKIN = "generalschangeskin";
    public const string GENERALS_BUY_SKIN = "generalsbuyskin";
    public const string UPDATE_GENERALS_SKIN_LIST = "updategeneralskinlist";
    public const string CHOOSE_GENERAL_SKIN = "ChooseGeneralSkin";
    
    /// <summary>
    /// Saving a world skin and saving a mount are separate names with no "str" prefix.
    /// </summary>
    public const string SAVE_WORLD_SKIN = "SaveWorldSkin";
    public const string SAVE_MOUNT = "saveMount";

    public const string ACT_GENERALS_WEAPON_UPDATE_SUCCESS = "actGeneralsWeaponUpdate";


    //兵阵相关
    public const string QUERY_PHALANX = "query_phalanx";
    /// <summary>
    /// Phalanx query and set use snake_case values; the phalanx attribute panel and set-fight names
    /// declared later use "strPhalanx" and are distinct from these.
    /// </summary>
    public const string SET_PHALANX = "set_phalanx";

    //阵容相关
    public const string ACT_ROLE_UPGRADE_LEVEL_SUCCESS = "actRoleUpgradeLevelSuccess";
    /// <summary>
    /// Role level upgrade, one-key level upgrade, star upgrade and rank upgrade are four names; the
    /// one-key value contains the plain level value as a prefix, so only exact comparison keeps
    /// them apart.
    /// </summary>
    public const string ACT_ROLE_UPGRADE_LEVEL_ONE_KEY_SUCCESS = "actRoleUpgradeLevelOneKeySuccess";
    public const string ACT_ROLE_UPGRADE_STAR_SUCCESS = "actRoleUpgradeStarSuccess";
    public const string ACT_ROLE_UPGRADE_RANK_SUCCESS = "actRoleUpgradeRankSuccess";

    //体力 精力 金币 购买
    public const string STR_STRENGTH_BUY_SUCCESS = "strengthBuySuccess";
    /// <summary>
    /// Strength, proactive and coin purchases each have a buy-success name and a query-times name.
    /// The query values drop the "_SYNC" of the field names.
    /// </summary>
    public const string STR_STRENGTH_QUERY_BUY_TIMES_SYNC = "strengthQueryBuyTimes";
    public const string STR_STRENGTH_PRESENT_START = "strengthPresentStart";
    public const string STR_STRENGTH_PRESENT_OVER = "strengthPresentOver";
    public const string STR_STRENGTH_PRESENT_QUERY_STATUS = "strengthPresentQueryStatus";
    public const string STR_STRENGTH_PRESENT_GET = "strengthPresentGet";
    public const string STR_STRENGTH_PRESENT_GET_TIPS = "strengthPresentGetTips";
    public const string STR_PROACTIVE_BUY_SUCCESS = "proactiveBuySuccess";
    /// <summary>
    /// The proactive query and repair values begin with "proactiveh", while the buy success value
    /// begins with "proactive". A prefix search on "proactiveBuy" finds only the buy name, and one
    /// on "proactiveh" finds only these two.
    /// </summary>
    public const string STR_PROACTIVE_QUERY_BUY_TIMES_SYNC = "proactivehQueryBuyTimes";
    public const string STR_PROACTIVE_PRESENT_REPAIR = "proactivehPresentRepair";
    public const string STR_COIN_BUY_SUCCESS = "coinBuySuccess";
    public const string STR_COIN_QUERY_BUY_TIMES_SYNC = "coinQueryBuyTimes";

    //武道会
    public const string STR_MARTIAL_ARTS_ROLE_SELECT = "strMartialArtsRoleSelect";
    /// <summary>
    /// Martial arts role select and role list are separate names under one prefix.
    /// </summary>
    public const string STR_MARTIAL_ARTS_ROLE_LIST = "strMartialArtsRoleList";

    //联赛
    public const string STR_LEAGUE_INFO = "strLeagueInfo";
    /// <summary>
    /// League names mix camelCase and snake_case values. Base info, info and info update are three
    /// separate names, and "strLeagueInfo" is a prefix of "strLeagueInfoUpDate", so only exact
    /// comparison distinguishes them.
    /// </summary>
    public const string STR_LEAGUE_BASE_INFO = "str_league_base_info";
    public const string STR_LEAGUE_INFO_UPDATE = "strLeagueInfoUpDate";
    public const string STR_LEAGUE_ROLE_JOIN_TEAM = "strLeagueRoleJoinTema";
    public const string STR_LEAGUE_RIVAL_UPDATE = "strLeagueRivalUpdate";
    public const string STR_LEAGUE_RIVAL_MATCH = "strLeagueRivalMatch";
    public const string STR_LEAGUE_BATTLE_RESULT_UPDATE = "str_league_battle_result_update";
    public const string STR_LEAGUE_HISTORY = "strLeagueHistory";
    public const string STR_LEAGUE_BUY_FIGHT_TIMES = "strLeagueBuyFightTimes";
    /// <summary>
    /// Setting the league team has a success and a lose name; the value of the success name spells
    /// Success in full though the field reads SUCESS.
    /// </summary>
    public const string STR_LEAGUE_SET_TEAM_SUCESS = "strLeagueSetTeamSuccess";
    public const string STR_LEAGUE_SET_TEAM_LOSE = "strLeagueSetTeamLose";
    public const string STR_LEAGUE_TEAM_ROLE_ICON = "strLeagueTeamRoleIcon";

    //武将地图释放
    public const string STR_GENERALS_MAP_SHOW_CONTRACT = "strGeneralsMapShowContract";
    /// <summary>
    /// The generals map contract has a show and an update name; show level is separate from both.
    /// </summary>
    public const string STR_GENERALS_MAP_SHOW_LEVEL = "strGeneralsMapShowLevel";
    public const string STR_GENERALS_MAP_UPDATE_CONTRACT = "strGeneralsMapUpdateContract";

    //奢侈品寻宝
    public const string STR_DRAW_TREASURE_INFO = "drawTreasureInfo";
    /// <summary>
    /// Treasure drawing info and success are separate from the treasure challenge and luck draw
    /// names elsewhere in this class.
    /// </summary>
    public const string STR_DRAW_TREASURE_SUCCESS = "drawTreasureSuccess";
    //广播
    public const string STR_CHAT_BROADCAST = "chatBroadcast";

    //副本相关
    public const string STR_QUERY_NORMAL_DUPLICATE_STEP = "queryNormalDuplicateStep";
    /// <summary>
    /// Normal and essence duplicate step queries are separate names; the essence value spells
    /// "Essense", so a text search for "Essence" misses it.
    /// </summary>
    public const string STR_QUERY_ESSENCE_DUPLICATE_STEP = "queryEssenseDuplicateStep";
    public const string STR_SYNC_DUPLICATE_STAR = "syncDuplicateStar";

    /// <summary>
    /// The generals attribute sync and the duplicate establish sync are independent names despite
    /// sitting next to each other.
    /// </summary>
    public const string STR_GENERALS_ATTRIBUTE_SYNC = "generalsAttributeSync";
    public const string STR_DUPLICATE_ESTABLISH_SYNC = "strDuplicateEstablishSync";

    /// <summary>
    /// The arena establish sync has a second name ending "Sync2", a distinct value;
    /// "strArenaEstablishSync" is its prefix, so StartsWith would match both.
    /// </summary>
    public const string STR_ARENA_ESTABLISH_SYNC = "strArenaEstablishSync";
    public const string STR_ARENA_ESTABLISH_SYNC2 = "strArenaEstablishSync2";
    public const string STR_ARENA_SCROLLVIEW_MOVE = "strArenaScrollviewMove";

    /// <summary>
    /// Military duplicate and team boss establish syncs each have a name of their own, parallel to
    /// the duplicate and arena establish syncs.
    /// </summary>
    public const string STR_MILI_DUP_ESTABLISH_SYNC = "strMiliDupEstablishSync";
    public const string STR_TEAM_BOSS_ESTABLISH_SYNC = "strTeamBossEstablishSync";
    //章节奖励
    public const string STR_CHAPTER_REWARD_QUERY = "chapterRewardQuery";
    /// <summary>
    /// Chapter reward query and award differ; the award value reads "chapterRewardaAward", so type
    /// it exactly as declared.
    /// </summary>
    public const string STR_CHAPTER_REWARD_AWARD = "chapterRewardaAward";

    /// <summary>
    /// STR_SYNC_PLAYER_INFO is "syncPlayerInfo" while STR_PLAYER_INFO_SYNC, declared further down,
    /// is "syncPlayerInfoSync". These are two different events whose field names use the same
    /// words.
    /// </summary>
    public const string STR_SYNC_PLAYER_INFO = "syncPlayerInfo";
    public const string STR_PLAYER_INFO_ATTRIB_CHANGE = "playerInfoAttribChange";

    //邮件系统
    public const string STR_ACT_MAIL_EXTRACT = "actMailExtract";
    /// <summary>
    /// Mail extract, delete, list query and info are separate names; the one-key mail name uses
    /// "str" instead of "act" as its value prefix.
    /// </summary>
    public const string STR_ACT_MAIL_DELETE = "actMailDelete";
    public const string STR_ACT_MAIL_LIST_QUERY = "actMailListQuery";
    public const string STR_ACT_MAIL_INFO = "actMailInfo";
    public const string STR_GET_MAIL_ONE_KEY = "strGetMailOneKey";

    //社交系统
    public const string STR_ACT_USER_RELATION_ADD_FRIEND = "actUserRelationAddFriend";
    /// <summary>
    /// Adding and deleting a friend, relation to a target and another user adding this one are four
    /// separate relation names. Adding a friend and being added by someone else do not share a
    /// value.
    /// </summary>
    public const string STR_ACT_USER_RELATION_DEL_FRIEND = "actUserRelationDelFriend";
    public const string STR_ACT_USER_RELATION_TO_TARGET = "actUserRelationToTarget";
    public const string STR_ACT_USER_RELATION_OTHER_ADD = "actUserRelationOtherAdd";
    /// <summary>
    /// The recommend query, friend apply list and having a friend apply use "strAct" or "str"
    /// prefixes, unlike the "actUserRelation" values above.
    /// </summary>
    public const string STR_ACT_QUERY_RECOMEND_SUCCESS = "strActQueryRecommendSuccess";
    public const string STR_ACT_QUERY_FRIEND_APPLY_LIST = "strActQueryFriendApplyList";
    public const string STR_ACT_HAVE_FRIEND_APPLY = "strHaveFriendApply";

    /// <summary>
    /// Relation list query and user info query are separate from the other-player queries declared
    /// in the chat and generals section.
    /// </summary>
    public const string STR_ACT_USER_RELATION_LIST_QUERY = "actUserRelationListQuery";
    public const string STR_ACT_USER_INFO_QUERY = "actUserInfoQuery";

    public const string STR_USER_SHIELD_INFO_SYNC = "strUserShieldInfoSync";
    //排行系统
    public const string STR_ACT_RANK_QUERY = "actRankQuery";

    //任务系统
    public const string STR_ACT_TASK_LIST_QUERY = "actTaskListQuery";
    /// <summary>
    /// Task list query, complete and complete-ex are separate; "actCompleteTask" is a prefix of
    /// "actCompleteTaskEx", so only exact comparison separates them.
    /// </summary>
    public const string STR_ACT_COMPLETE_TASK = "actCompleteTask";
    public const string STR_ACT_COMPLETE_TASK_EX = "actCompleteTaskEx";
    /// <summary>
    /// The task update value is a prefix of the next two values, which add "Intergarl" and then
    /// "Reward". Exact comparison gives three distinct events.
    /// </summary>
    public const string STR_ACT_UPDATE_TASK = "actUpdateTask";
    public const string STR_ACT_UPDATE_TASK_INTERGARL = "actUpdateTaskIntergarl";
    public const string STR_ACT_UPDATE_TASK_INTERGARL_REWARD = "actUpdateTaskIntergarlReward";
    /// <summary>
    /// 特定次数任务的更新
    /// </summary>
    public const string STR_ACT_UPDATE_SPECIFIC_TIMES_TASK = "actUpdateSpecificTimesTask";

    /// <summary>
    /// Grow-up road query, award and award info are separate; the award value is a prefix of the
    /// award info value.
    /// </summary>
    public const string GROW_UP_ROAD_TASK_LIST_QUERY = "GrowUpRoadTaskListQuery";
    public const string GROW_UP_ROAD_TASK_AWARD = "GrowUpRoadTaskAward";
    public const string GROW_UP_ROAD_TASK_AWARD_INFO = "GrowUpRoadTaskAwardInfo";

    /// <summary>
    /// Proactive task point query, refresh, award, drop and execute are five names beginning
    /// "ActTaskProactive". The execute value is spelled "Excute", so copy it exactly.
    /// </summary>
    public const string ACT_TASK_PROACTIVE_POINT_QUERY = "ActTaskProactivePointQuery";
    public const string ACT_TASK_PROACTIVE_REFRESH = "ActTaskProactiveRefresh";
    public const string ACT_TASK_PROACTIVE_AWARD = "ActTaskProactiveAward";
    public const string ACT_TASK_PROACTIVE_DROP = "ActTaskProactiveDrop";
    public const string ACT_TASK_PROACTIVE_EXCUTE = "ActTaskProactiveExcute";
    public const string STR_ACT_TASK_MAP_EVENT_GET = "strActTaskMapEventGet";

    #region 商会(逻辑交给UserTask模块)
    /// <summary>
    /// The quick-complete value is a prefix of the quick-complete-all value; exact comparison keeps
    /// a single quick completion apart from completing all.
    /// </summary>
    public const string STR_ACT_TASK_CORPS_QUICKLY_COMPLETE = "strActTaskCorpsQuicklyComplete";
    public const string STR_ACT_TASK_CORPS_QUICKLY_COMPLETE_ALL = "strActTaskCorpsQuicklyCompleteAll";
    #endregion

    //城市任务
    public const string STR_ACT_CITY_TASK_PUBLISH_QUERY = "strActCityTaskPublishQuery";
    /// <summary>
    /// City task names begin with "strActCity". Publish query, publish and publish refresh are
    /// separate, and "strActCityTaskPublish" is a prefix of the other two.
    /// </summary>
    public const string STR_ACT_CITY_TASK_PUBLISH = "strActCityTaskPublish";
    public const string STR_ACT_CITY_TASK_CANCEL = "strActCityTaskCancel";
    public const string STR_ACT_CITY_TASK_OCCUPY_AWARD = "strActCityTaskOccupyAward";
    /// <summary>
    /// Accept, accept-drop and accept-refresh are separate events, and the accept value is a prefix
    /// of both others. A missing task has its own name apart from these.
    /// </summary>
    public const string STR_ACT_CITY_TASK_ACCEPT = "strActCityTaskAccept";
    public const string STR_ACT_CITY_TASK_NO_EXIST = "strActCityTaskNoExist";
    public const string STR_ACT_CITY_TASK_ACCEPT_DROP = "strActCityTaskAcceptDrop";
    public const string STR_ACT_CITY_TASK_PUBLISH_REFRESH = "strActCityTaskPublishRefresh";
    public const string STR_ACT_CITY_TASK_ACCEPT_REFRESH = "strActCityTaskAcceptRefresh";
    public const string STR_ACT_CITY_PREFECTER_BOX = "strActCityPrefecterBox";

    #region VIP奖励领取(逻辑交给UserDeal模块)
    /// <summary>
    /// The VIP reward status query and reward get results are two names ending "Return".
    /// </summary>
    public const string STR_ACT_DEAL_QUERY_VIP_LEV_REWARD_GET_STATUS_RETURN = "actDealQueryVipLevRewardGetStatusReturn";
    public const string STR_ACT_DEAL_GET_VIP_LEV_REWARD_RETURN = "actDealGetVipLevRewardReturn";
    #endregion

    /// <summary>
    /// Other players' generals info and sample player info are separate queries; neither equals the
    /// relation info query above.
    /// </summary>
    public const string STR_ACT_QUERY_OTHERS_GENERALS_INFO = "actQueryOthersGeneralsInfo";
    public const string STR_ACT_QUERY_OTHERS_SAMPLE_PLAYER_INFO = "actQueryOthersSamplePlayerInfo";

    public const string STR_ACT_CHAT_USER_NOT_EXIST = "actChatUserNotExist";

    /// <summary>
    /// Army info, activation, upgrade, upgrade-effect check and science study are separate. The
    /// last two values have no "act" prefix although their fields start STR_ACT.
    /// </summary>
    public const string STR_ACT_QUERY_ARMY_INFO = "actQueryArmyInfo";
    public const string STR_ACT_ACTIVITY_ARMY = "actActivityArmy";
    public const string STR_ACT_UPGRADE_ARMY = "actUpgradeArmy";
    public const string STR_ACT_CHECK_UPGRADE_EFFECT = "CheckUpgradeEffect";
    public const string STR_ACT_ARMY_STUDY_SCIENCE = "StudyArmyScience";


    #region 升级
    /// <summary>
    /// Role level-up and delayed level-up are two names; the delayed value adds "Delay" to the end,
    /// so StartsWith on "actRoleLevelUp" would match both.
    /// </summary>
    public const string STR_ACT_ROLE_LEVEL_UP = "actRoleLevelUp";
    #endregion

    #region 主角升级延迟弹出升级buff
    public const string STR_ACT_ROLE_LEVEL_UP_DELAY = "actRoleLevelUpDelay";
    #endregion

    #region 竞技场模块 (逻辑交给UserArena模块)
    /// <summary>
    /// Arena rank info, rank and rank record are three separate updates; "UpdateArenaRank" is a
    /// prefix of the other two values.
    /// </summary>
    public const string UPDATE_ARENA_RANK_INFO = "UpdateArenaRankInfo";
    public const string BUY_ARENA_FIGHT_TIME = "BuyArenaFightTime";
    public const string START_ARENA_FIGHT = "StartArenaFight";
    public const string ARENA_FIGHT_ERROR = "ArenaFightError";
    /// <summary>
    /// Arena fight win, fail and error are three separate outcomes. Code that must react to every
    /// end of an arena fight needs all three names.
    /// </summary>
    public const string ARENA_FIGHT_WIN = "ArenaFightWin";
    public const string ARENA_FIGHT_FAIL = "ArenaFightFail";
    public const string UPDATE_ARENA_RANK = "UpdateArenaRank";
    public const string UPDATE_ARENA_RANK_REC = "UpdateArenaRankRec";

    /// <summary>
    /// Achievement and daily prize draws are separate names.
    /// </summary>
    public const string ACT_TYPE_DRAW_ACH_PRIZE = "ActTypeDrawAchPrize";

    public const string ACT_TYPE_DRAW_DAYILY_PRIZE = "ActTypeDrawDayilyPrize";

    /** 红点信息*/
    public const string QUERY_RED_DOT_INFO = "QeryRedDotIinfo";

    /// <summary>
    /// Refreshing the arena rank differs from updating it; normal and promote group competitor
    /// refreshes are separate events, and the promotion draw prize success is yet another name.
    /// </summary>
    public const string REFRESH_ARENA_RANK = "RefreshArenaRank";

    public const string REFRESH_NORMAL_GROUP_ARENA_COMPETITOR = "RefreshNormalGroupArenaCompetitor";
    public const string REFRESH_PROMOTE_GROUP_ARENA_COMPETITOR = "RefreshPromoteGroupArenaCompetitor";

    public const string STR_ARENA_PROMOTION_DRAW_PRIZE_SUCCESS = "strArenaPromotionDrawPrizeSuccess";

    public const string UPDATE_ARENA_CD_TIME = "UpdateArenaCDTime";

    //军团战
    public const string UPDATE_TEAM_BOSS_CD_TIME = "UpdateTeamBossCDTime";

    /// <summary>
    /// The cooldown names for city battle, world boss, city task free refresh and city retreat use
    /// a mix of camelCase and snake_case values; the arena and team boss cooldown names above begin
    /// upper-case. Check the exact literal before comparing.
    /// </summary>
    public const string UPDATE_CITY_BATTLE_CD_TIME = "updateCityBattleCDTime";
    public const string UPDATE_WORLD_BOSS_CD_TIME = "updateWorldBossCDTime";
    public const string UPDATE_CITY_TASK_FREE_REFRESH_CD_TIME = "updateCityTaskFreeRefreshCDTime";
    public const string UPDATE_CITY_RETREAT_CD_TIME = "update_city_retreat_cd_time";
    public const string UPDATE_CORP_BOSS_CD_TIME = "updateWorldBossCDTime";


    /// <summary>
    /// The arena and city battle CD status change names share the "Operate" prefix but differ in
    /// the middle word; the city battle value has no "CD" in it.
    /// </summary>
    public const string OPERATE_ARENA_CD_STATUS_CHANGE = "OperateArenaCDStatusChange";

    /** 操作关注开关 */
    public const string OPERATE_CITY_BATTLE_CD_STATUS_CHANGE = "OperateCityBattleStatusChange";
    #endregion

    #region 商店(逻辑交给UserMoveShop模块)
    /// <summary>
    /// Shop query, buy, refresh and buy success are separate; "BuyShopItem" is a prefix of
    /// "BuyShopItemSucc", so a buy request and its success only differ at the end.
    /// </summary>
    public const string QUERY_SHOP_ITEM = "QueryShopItem";
    public const string BUY_SHOP_ITEM = "BuyShopItem";
    public const string REFRESH_SHOP_ITEM = "RefreshShopItem";
    public const string QUERY_USER_BUY_ITEM_SUCCESS = "QueryUserBuyItemSuccess";
    public const string BUY_SHOP_ITEM_SUCC = "BuyShopItemSucc";
    #endregion

    #region 资源矿(逻辑交给UserMin模块)
    /// <summary>
    /// Resource mine info and item queries differ; the item query value ends "Iem".
    /// </summary>
    public const string QUERY_MIN_INFO = "QueryMinInfo";
    public const string QUERY_MIN_ITEM = "QueryMinIem";
    /// <summary>
    /// Occupy, exist, attack, stop and get use short values without a prefix, while the attack
    /// sub-states below begin "ActMinAttack". "MinAttack" therefore does not prefix them.
    /// </summary>
    public const string ACT_MIN_OCCUPY = "MinOccupy";
    public const string ACT_MIN_EXIST = "MinExist";
    public const string ACT_MIN_ATTACK = "MinAttack";
    /// <summary>
    /// Attack while in battle has separate names for the attacking and the defending side, and
    /// attack success and fail are separate again.
    /// </summary>
    public const string ACT_MIN_ATTACK_BATTLEING_ATTACK = "ActMinAttackBattleingAttack";
    public const string ACT_MIN_ATTACK_BATTLEING_DEFENSE = "ActMinAttackBattleingDefense";
    public const string ACT_MIN_ATTACK_SUCCESS = "ActMinAttackSuccess";
    public const string ACT_MIN_ATTACK_FAIL = "ActMinAttackFail";
    public const string ACT_MIN_STOP = "ActMinStop";
    public const string ACT_MIN_GET = "ActMinGet";
    public const string ACT_MIN_OCCUPY_ERROR = "ActMinOccupyError";
    public const string STR_ACT_TREASURE_MAP_GET = "strActMinOccupyError";
    public const string STR_QUERY_ARENA_KERNEL_SYNC = "strQueryArenaKernelSync";

    /// <summary>
    /// Attacks can be refused for not being in the map, having no passive times, or lacking an item
    /// type, each with its own name.
    /// </summary>
    public const string ACT_MIN_ATTACK_NO_IN_MAP = "ActMinAttackNoInMap";
    public const string ACT_MIN_ATTACK_NO_PASSIVE_TIMES = "ActMinAttackNoPassiveTimes";
    public const string ACT_MIN_ATTACK_NO_ITEM_TYPE = "ActMinAttackNoItemType";
    #endregion

    #region 资源矿新增(逻辑交给UserMin模块)
    /// <summary>
    /// Dig success and dig success with pick refresh are separate; the first value is a prefix of
    /// the second. Being attacked has its own name.
    /// </summary>
    public const string ACT_MIN_DIG_SUCCESS = "ActMinDigSuccess";
    public const string ACT_MIN_DIG_SUCCESS_REFRESH_PICK = "ActMinDigSuccessRefreshPick";
    public const string ACT_MIN_ATTACK_ED = "ActMinAttackEd";
    #endregion

    #region (逻辑交给UserFun模块)
    /// <summary>
    /// The function-open sync is a single name; newbie guide function-open triggering has a
    /// different value.
    /// </summary>
    public const string STR_FUN_OPEN_SYNC = "strFunOpenSync";
    #endregion

    #region (奖励展示)
    /// <summary>
    /// Award prize, common prize and back-room prize syncs are three names. The common prize value
    /// is snake_case while the others are camelCase.
    /// </summary>
    public const string STR_AWARD_PRAIZE_SYNC = "awardPrizeSync";
    public const string STR_AWARD_COMMON_PRIZE_SYNC = "award_common_prize_sync";
    public const string STR_BACKROOM_AWARD_PRAIZE_SYNC = "backAwardPrizeSync";
    #endregion

    #region 地图相关(逻辑交个UserMap模块)
    /// <summary>
    /// Entering a map has a sync and a complete name with different casing; leaving, player
    /// movement and map update are separate events.
    /// </summary>
    public const string ENTER_MAP_SYNC = "EnterMapSync";
    public const string STR_ENTER_MAP_COMPLETE = "enterMapComplete";
    public const string LEAVE_MAP_SYNC = "LeaveMapSync";
    public const string MAP_PLAYER_MOVE_SYNC = "MapPlayerMoveSync";
    public const string UPDATE_MAP_SYNC = "UpdateMapSync";
    #endregion

    #region 充值相关(逻辑交给UserChargeShop模块)
    /// <summary>
    /// Charge shop info is a single name, apart from the recharge names declared later.
    /// </summary>
    public const string GET_CHARGE_SHOP_INFO = "GetChargeShopInfo";
    #endregion

    #region 活跃度相关(逻辑交给UserActive模块)
    /// <summary>
    /// Active query, update and award success names begin "str"; the update value spells "Actity",
    /// so copy it exactly.
    /// </summary>
    public const string STR_QUERY_ACTIVE_SUCCESS = "strQueryActivitySuccess";
    public const string STR_UPDATE_ACTIVE_SUCCESS = "strUpdateActitySuccess";
    public const string STR_GET_ACTIVE_AWARD_SUCCESS = "strGetActiveAwardSuccess";
    #endregion

    #region 商会的创建(逻辑交给UserCorps模块)
    /// <summary>
    /// Corps list query success is separate from corps creation, which has one success name and
    /// several failure names.
    /// </summary>
    public const string STR_CORP_QUERY_LIST_SUCCESS = "strCorpQueryListSuccess";


    public const string STR_CORP_CREATE_SUCCESS = "strCorpCreateSuccess";
    /// <summary>
    /// Corps creation can fail on name length, name error or a repeated name. The length value ends
    /// "LengthLimit", so a name built from the field would not match.
    /// </summary>
    public const string STR_CORP_CREATE_FAIL_NAME_LENGTH = "strCorpCreateFailNameLengthLimit";
    public const string STR_CORP_CREATE_FAIL_NAME_ERROR = "strCorpCreateFailNameError";
    public const string STR_CORP_CREATE_FAIL_NAME_REPEAT = "strCorpCreateFailNameRepeat";

    /// <summary>
    /// Transfer, delete and notice modify successes are separate; the notice success value has no
    /// "Notice" in it, while its two failure values do.
    /// </summary>
    public const string STR_CORP_TRANSFER_SUCCESS = "strCorpTransferSuccess";
    public const string STR_CORP_DELETE_SUCCESS = "strCorpDeleteSuccess";
    public const string STR_CORP_MODIFY_NOTICE_SUCCESS = "strCorpModifySuccess";
    public const string STR_CORP_MODIFY_NOTICE_FAIL_LENGTH = "strCorpModifyNoticeFailLength";
    public const string STR_CORP_MODIFY_NOTICE_FAIL_ERROR = "strCorpModifyNoticeFailError";

    /// <summary>
    /// Option modify success is its own name.
    /// </summary>
    public const string STR_CORP_MODIFY_OPTION_SUCCESS = "strCorpModifyOptionSuccess";

    /// <summary>
    /// Fire buff buy and fire buff addition query are snake_case; the family fire on and off names
    /// below are also snake_case and separate from the family fire award name declared later.
    /// </summary>
    public const string STR_CORP_BUY_FIRE_BUFF = "str_corp_buy_fire_buff";
    public const string STR_CORP_QUERY_FIRE_BUFF_ADD = "str_corp_query_fire_buff_add";

    public const string STR_CORP_FAMILY_FIRE_ON = "str_corp_family_fire_on";
    public const string STR_CORP_FAMILY_FIRE_OFF = "str_corp_family_fire_off";

    /// <summary>
    /// Applying to join, cancelling, and failing for too many applications are separate names, and
    /// join verification has pass, top-reached and refuse outcomes.
    /// </summary>
    public const string STR_CORP_APPLY_JOIN = "strCorpApplyJoin";
    public const string STR_CORP_CANCEL_JOIN = "strCorpCancelJoin";
    public const string STR_CORP_APPLY_JOIN_FAIL_OUT_NUM = "strCorpJoinFailOutNum";
    public const string STR_CORP_APPLY_VERIFY_PASS = "strCorpApplyVerifyPass";
    public const string STR_CORP_APPLY_VERIFY_HAS_TOP = "strCorpApplyVerifyHasTop";
    /// <summary>
    /// The "to target" variants of pass, refuse and drive-out each have values ending "ToTarget"
    /// and are separate events from their plain counterparts, whose values are their prefixes.
    /// </summary>
    public const string STR_CORP_APPLY_VERIFY_PASS_TO_TARGEST = "strCorpApplyVerifyPassToTarget";
    public const string STR_CORP_APPLY_VERIFY_REFUSE = "strCorpApplyVerifyRefuse";
    public const string STR_CORP_APPLY_VERIFY_REFUSE_TO_TARGEST = "strCorpApplyVerifyRefuseToTarget";
    public const string STR_CORP_APPLY_CHANGE = "strCorpApplyChange";

    /// <summary>
    /// Quitting, being driven out, member change and deputy appoint or relieve are separate corps
    /// names.
    /// </summary>
    public const string STR_CORP_QUIT = "strCorpQuit";
    public const string STR_CORP_DRIVE_OUT = "strCorpDriveOut";
    public const string STR_CORP_DRIVE_OUT_TO_TARGEST = "strCorpDriveOutToTarget";
    public const string STR_CORP_MEMBER_CHANGE = "strCorpMemberChange";
    public const string STR_CORP_DEPUTY_MASTER_APPOINT = "strCorpDeputyMasterAppoint";
    public const string STR_CORP_DEPUTY_MASTER_RELIEVE = "strCorpDeputyMasterRelieve";

    /// <summary>
    /// One-key join application has success and fail names; the fail value extends the plain one,
    /// so only exact comparison separates them.
    /// </summary>
    public const string STR_CORP_APPLY_JOIN_ONE_KEY = "strCorpApplyJoinOneKey";
    public const string STR_CORP_APPLY_JOIN_ONE_KEY_FAIL = "strCorpApplyJoinOneKeyFail";
    /// <summary>
    /// Donation adding and application over are separate; the second is snake_case.
    /// </summary>
    public const string STR_CORP_ADD_DONATE = "strCorpAddDonate";
    public const string STR_CORP_APPLY_OVER = "str_corp_apply_over";

    /// <summary>
    /// Joining and calling off a delate are separate names.
    /// </summary>
    public const string STR_CORP_JOIN_DELATE = "strCorpJoinDelate";
    public const string STR_CORP_CALLOFF_DELATE = "strCorpCallOffDelate";

    public const string STR_HIDE_CORP_PANEL = "strHideCorpPanel";

    /// <summary>
    /// Member detail, apply detail and log queries are three distinct corps queries.
    /// </summary>
    public const string STR_CORP_QUERY_MEMBER_DETAIL = "strCorpQueryMemberDetail";
    public const string STR_CORP_QUERY_APPLY_DETAIL = "strCorpQueryApplyDetail";
    public const string STR_CORP_QUERY_LOGS = "strCorpQueryLogs";

    public const string STR_CORP_GIFT_LUCK_DRAW = "strCorpGiftLuckDraw";

    /// <summary>
    /// 查询商会修行
    /// </summary>
    public const string STR_CORP_QUERY_PRACTICE = "str_corp_query_practice";

    /// <summary>
    /// Corps name change success is separate from the newbie guide name change success declared
    /// further down.
    /// </summary>
    public const string STR_CORP_CHANGE_NAME_SUCCESS = "strCorpChangeNameSuccess";
    #endregion

    #region 组队副本(逻辑交给UserDuplicateTeam模块)
    public const string DUPLICATE_TEAM_CREATE_TEAM = "DuplicateTeamCreateTeam";
    public const string DUPLICATE_TEAM_JOIN_TEAM = "DuplicateTeamCreateTeam";
    /// <summary>
    /// Leaving a team, starting battle, querying left times and buying fight times for team
    /// duplicates each have their own value beginning "DuplicateTeam".
    /// </summary>
    public const string DUPLICATE_TEAM_LEAVE_TEAM = "DuplicateTeamLeaveTeam";
    public const string DUPLICATE_TEAM_START_BATTLE = "DuplicateTeamStartBattle";
    public const string DUPLICATE_TEAM_QUERY_LEFT_TIMES = "DuplicateTeamQueryLeftTimes";
    public const string DUPLICATE_TEAM_BUY_FIGHT_TIMES = "DuplicateTeamBuyFightTimes";
    #endregion

    /// <summary>
    /// Batch selling has a trailing comment; batch disassembly is a separate name, and
    /// BATCH_SELL_ITEM in the bag group has its own value too, distinct from this one.
    /// </summary>
    public const string SELL_ITEM_BATCH = "SellItemBatch";    //批量出售物品
    public const string BATCH_DISASSEMBLY = "BatchDisassembly";

    #region 军团Boss(逻辑交给UserTeamBoss模块)
    /// <summary>
    /// Team boss names start "TeamBoss". Invite message over, teammate info, showing the invite
    /// panel and showing the announce panel are separate.
    /// </summary>
    public const string TEAM_BOSS_FROM_FRIEND_INVITE_MESSAGE_OVER = "TeamBossFromFriendInviteMessageOver";
    public const string TEAM_BOSS_TEAMATE_INFO = "TeamBossTeamateInfo";
    public const string TEAM_BOSS_SHOW_INVITE_PANEL = "TeamBossShowInvitePanel";
    public const string TEAM_BOSS_SHOW_ANNOUNCE_PANEL = "TeamBossShowAnnouncePanel";
    public const string TEAM_BOSS_ADD_INVITE = "TeamBossAddInvite";
    public const string TEAM_BOSS_CAN_INVITE = "TeamBossCanInvite";
    public const string TEAM_BOSS_ANNOUNCE_CD_TIME = "TeamBossAddInvite";
    #endregion

    /// <summary>
    /// Times update, full role attributes and role force are separate names with the "str" prefix.
    /// </summary>
    public const string STR_UPDATE_TIMES = "strUpdateTimes";
    public const string STR_GET_ROLE_FULL_ATTRIB = "strGetRoleFullAttrib";
    public const string STR_GET_ROLE_FORCE = "strGetRoleForce";

    /// <summary>
    /// Newbie guide syncs begin "syncNewbieGuide". The choose-name outcome names distinguish length
    /// limit, illegal name and repeated name, and the change-name success is separate again.
    /// </summary>
    public const string STR_NEWBIE_GUIDE_FLAG_SYNC = "syncNewbieGuideFlag";
    public const string STR_NEWBIE_GUIDE_GENERALSRECRUIT_FLAG_SYNC = "syncNewbieGuideGeneralsRecruitFlag";
    public const string STR_NEWBIE_GUIDE_CHOOSE_NAME_SYNC = "syncNewbieGuideChooseNameFlag";
    public const string STR_NEWBIE_GUIDE_OVERDUPLICATE_FLAG_SYNC = "syncNewbieGuideOverDuplicateFlag";
    public const string STR_NEWBIE_GUIDE_CHOOSE_NAME_NAMELENGTHLIMIT = "syncNewbieGuideChooseNameLengthLimit";
    public const string STR_NEWBIE_GUIDE_CHOOSE_NAME_NAMEILLEGAL = "syncNewbieGuideChooseNameIllegal";
    public const string STR_NEWBIE_GUIDE_CHOOSE_NAME_NAMEIREPEAT = "syncNewbieGuideChooseNameRepeat";
    public const string STR_NEWBIE_GUIDE_CHANGE_NAME_SUCCESS = "syncNewbieGuideChangeNameSuccess";

    #region 蛮族将领模块(逻辑交给UserManZu模块)
    /// <summary>
    /// Man zu names begin "strActManZu". Step query, role list query, fight, auto battle, buy times
    /// and reset step are separate; the role list value reads "ManZuq", so copy it exactly.
    /// </summary>
    public const string ACT_MAN_ZU_QUERY_STEP = "strActManZuQueryStep";
    public const string ACT_MAN_ZU_QUERY_ROLE_LIST = "strActManZuqQueryRoleList";
    public const string ACT_MAN_ZU_FIGHT = "strActManZuFight";
    public const string ACT_MAN_ZU_AUTO_BATTLE = "strActManZuAutoBattle";
    public const string ACT_MAN_ZU_BUY_TIMES = "strActManZuBuyTimes";
    public const string ACT_MAN_ZU_RESET_STEP = "strActManZuResetStep";
    #endregion

    #region 城市以及城市任务(逻辑交给UserCityBattle模块)
    /// <summary>
    /// City task query and process query are separate; "strActQueryCityTask" is a prefix of the
    /// process query value.
    /// </summary>
    public const string STR_ACT_QUERY_CITY_TASK = "strActQueryCityTask";
    public const string STR_ACT_QUERY_CITY_TASK_PROCESS = "strActQueryCityTaskProcess";
    public const string STR_ACT_CITY_TASK_SYNC = "strActCityTaskSync";

    /// <summary>
    /// City list query and update are separate; the prefect buy-life name is snake_case.
    /// </summary>
    public const string STR_CITY_LIST_QUERY = "strCityListQuery";
    public const string STR_CITY_LIST_UPDATE = "strCityListUpdate";
    public const string STR_CITY_PREFECT_OPT_BUY_LIFE = "str_city_prefect_opt_buy_life";

    public const string STR_OCCUPY_DAMAGE_LIST_SYNC = "strOccupyDamageListSync";

    /// <summary> 显示购买血包界面 </summary>
    public const string STR_OCCUPY_CITY_SHOW_HP_PURCHASE_PANEL = "str_occupy_city_show_hp_purchase_panel";

    /// <summary> 显示购买血包Tip </summary>
    public const string STR_OCCUPY_CITY_SHOW_HP_POTION_TIP = "str_occupy_city_show_hp_potion_tip";


    #endregion

    #region 交易行(逻辑交给UserTrade模块)
    /// <summary>
    /// Trade info query, buy, sale and refresh are separate names with the "strTrade" or "strQuery"
    /// prefix.
    /// </summary>
    public const string STR_QUERY_USER_TRADE_INFO = "strQueryUserTradeInfo";
    public const string STR_TRADE_BUY = "strTradeBuy";
    public const string STR_TRADE_SALE = "strTradeSale";
    public const string STR_TRADE_REFRESH = "strTradeRefresh";
    #endregion

    #region 世界Boss(逻辑交给UserWorldBoss模块)
    /// <summary>
    /// World boss names begin "WorldBoss" except the killer query, which is snake_case. Status and
    /// update status are separate, and "WorldBossStatus" is not a prefix of
    /// "WorldBossUpdateStatus".
    /// </summary>
    public const string WORLD_BOSS_INFO = "WorldBossInfo";
    public const string WORLD_BOSS_STATUS = "WorldBossStatus";
    public const string WORLD_BOSS_INSPIRE = "WorldBossInspire";
    public const string WORLD_BOSS_START = "WorldBossStart";
    public const string WORLD_BOSS_DIE = "WorldBossDie";
    public const string WORLD_BOSS_DAMAGE_RANK = "WorldBossDamageRank";
    public const string WORLD_BOSS_SHOW_PANEL = "WorldBossShowPanel";
    public const string WORLD_BOSS_OVER_INFO = "WorldBossOverInfo";
    /// <summary>
    /// Excite fail and excite success are separate; the success value ends "Succ".
    /// </summary>
    public const string WORLD_BOSS_EXCITE_FAIL = "WorldBossExciteFail";
    public const string WORLD_BOSS_EXCITE_SUCC = "WorldBossExciteSucc";
    public const string WORLD_BOSS_QUERY_KILLER = "world_boss_query_killer";
    public const string WORLD_BOSS_UPDATE_STATUS = "WorldBossUpdateStatus";
    #endregion

    #region 商会Boss(逻辑交给UserCorpBoss模块)
    /// <summary>
    /// Corps boss names parallel the world boss names one for one but begin "CorpBoss", so no value
    /// is shared; shared handling for both bosses must match both sets.
    /// </summary>
    public const string CORP_BOSS_INFO = "CorpBossInfo";
    public const string CORP_BOSS_STATUS = "CorpBossStatus";
    public const string CORP_BOSS_INSPIRE = "CorpBossInspire";
    public const string CORP_BOSS_START = "CorpBossStart";
    public const string CORP_BOSS_DIE = "CorpBossDie";
    public const string CORP_BOSS_DAMAGE_RANK = "CorpBossDamageRank";
    public const string CORP_BOSS_SHOW_PANEL = "CorpBossShowPanel";
    public const string CORP_BOSS_OVER_INFO = "CorpBossOverInfo";
    public const string CORP_BOSS_EXCITE_FAIL = "CorpBossExciteFail";
    public const string CORP_BOSS_EXCITE_SUCC = "CorpBossExciteSucc";
    public const string CORP_BOSS_QUERY_KILLER = "CorpBossQueryKiller";
    public const string CORP_BOSS_UPDATE_STATUS = "CorpBossUpdateStatus";
    #endregion

    #region 回合制Boss(逻辑交给UserCountryWar模块)
    /// <summary>
    /// Drunkery names cover info query and operation result, refresh, award and rank query;
    /// "strDrunkeryOpt" prefixes the last four.
    /// </summary>
    public const string STR_QUERY_DRUNKERY_INFO = "strQueryDrunkeryInfo";
    public const string STR_DRUNKERY_OPT_RESULT = "strDrunkeryOptResult";
    public const string STR_DRUNKERY_OPT_REFRESH = "strDrunkeryOptRefresh";
    public const string STR_DRUNKERY_OPT_GET_AWARD = "strDrunkeryOptGetAward";
    public const string STR_DRUNKERY_OPT_QUERY_RANK = "strDrunkeryOptQueryRank";
    #endregion

    /// <summary>
    /// 查询现有的活动
    /// </summary>
    public const string STR_TIMER_ACTIVITY_DETAIL = "strTimerActivityDetail";

    #region 逻辑交给UserTreasureChallenge模块
    /// <summary>
    /// Treasure challenge names begin "strType". Duplicate query, enter and reset, score query,
    /// buying times, awarding, buying reset times, luck draw and buying buff are separate, and
    /// buying times differs from buying reset times.
    /// </summary>
    public const string STR_TYPE_QUERY_TREASURE_CHALLENGE_DUPLICATE = "strTypeQueryTreasureChallengeDuplicate";
    public const string STR_TYPE_ENTER_TREASURE_CHALLENGE_DUPLICATE = "strTypeEnterTreasureChallengeDuplicate";
    public const string STR_TYPE_RESET_TREASURE_CHALLENGE_DUPLICATE = "strTypeResetTreasureChallengeDuplicate";
    public const string STR_TYPE_QUERY_TREASURE_CHALLENGE_SCORE = "strTypeQueryTreasureChallengeScore";
    public const string STR_TYPE_BUY_TREASURE_CHALLENGE_TIMES = "strTypeBuyTreasureChallengeTimes";
    public const string STR_TYPE_AWARD_TREASURE_CHALLENGE = "strTypeAwardTreasureChallenge";
    public const string STR_TYPE_BUY_TREASURE_CHALLENGE_RESET_TIMES = "strTypeBuyTreasureChallengeResetTimes";
    public const string STR_TYPE_TREASURE_CHALLENGE_LUCK_DRAW = "strTypeTreasureChallengeLuckDraw";
    public const string STR_TYPE_BUY_TREASURE_CHALLENGE_BUFF = "strTypeBuyTreasureChallengeBuff";
    /// <summary>
    /// Resetting generals' remaining life is placed with the treasure challenge names but has no
    /// "TreasureChallenge" in its value.
    /// </summary>
    public const string STR_TYPE_RESET_GENERALS_LEFT_LIFE = "strTypeResetGeneralsLeftLife";
    #endregion

    #region 神舟探访(逻辑交给UserBoss模块)
    /// <summary>
    /// 自己的伤害信息
    /// </summary>
    public const string MY_BOSS_DAMAGE_INFO = "MyBossDamageInfo";

    /// <summary>
    /// 伤害排行榜
    /// </summary>
    public const string BOSS_DAMAGE_LIST = "BossDamageList";

    /// <summary>
    /// 打开神舟探访的伤害排行界面
    /// </summary>
    public const string SHOW_BOSS_DAMAGE_RANK = "ShowBossDamageRank";

    /// <summary>
    /// 神舟探访查询_初始数据
    /// </summary>
    public const string QUERY_ROLE_BOSS_INIT_DATA = "QueryRoleBossInitData";

    /// <summary>
    /// 神舟探访查询_数据
    /// </summary>
    public const string QUERY_ROLE_BOSS_DATA = "QueryRoleBossData";

    /// <summary>
    /// 神舟探访更新BUFF
    /// </summary>
    public const string UPDATE_ROLE_BOSS_BUFF = "QueryRoleBossBuff";

    /// <summary>
    /// 神舟探访购买战斗次数
    /// </summary>
    public const string ACT_BUY_BOSS_BATTLE_TIME = "actBuyBossBattleTime";
    #endregion

    #region 通用娱乐基类(逻辑交给UserCommonFun模块)
    /// <summary>
    /// Common fun user sync is one name; its value reads "Users" while the field reads USER.
    /// </summary>
    public const string STR_COMMON_FUN_USER_SYNC = "strCommonFunUsersSync";
    #endregion

    #region 新物品的展示(逻辑交给UserAwardItem模块)
    /// <summary>
    /// New item award display is a single name, apart from the award prize syncs above.
    /// </summary>
    public const string STR_AWARD_NEW_ITEM = "strAwardNewItem";
    #endregion

    #region 幸运转盘(逻辑交给UserLuckyDraw模块)
    /// <summary>
    /// The lucky draw operation name is separate from corps gift luck draw and treasure challenge
    /// luck draw, which have their own values.
    /// </summary>
    public const string STR_LUCKY_DRAW_OPT = "luckyDrawOpt";
    #endregion

    #region 抽奖(逻辑交给UserLottery模块)
    /// <summary>
    /// 打来自主界面来武将抽奖页面
    /// </summary>
    public const string SHOW_LOTTERY_GENERAL_MAIN = "ShowLotteryGeneralMain";

    /// <summary>
    /// 打来自主界面来装备抽奖页
    /// </summary>
    public const string SHOW_LOTTERY_EQUIP_MAIN = "ShowLotteryEquipMain";

    /// <summary>
    /// 初始化抽奖数据
    /// </summary>
    public const string INIT_LOTTERY_DATA = "InitLotteryData";

    /// <summary>
    /// 装备再抽一次
    /// </summary>
    public const string LOTTERY_EQUIP_ONE_AGAIN = "LotteryEquipOneAgain";

    /// <summary>
    /// 装备十连抽
    /// </summary>
    public const string LOTTERY_EQUIP_TEN_AGAIN = "LotteryEquipTenAgain";

    /// <summary>
    /// 武将再抽一次
    /// </summary>
    public const string LOTTERY_GENERAL_ONE_AGAIN = "LotteryGeneralOneAgain";

    /// <summary>
    /// 武将十连抽
    /// </summary>
    public const string LOTTERY_GENERAL_TEN_AGAIN = "LotteryGeneralTenAgain";

    /// <summary>
    /// 武将-兑换武将币
    /// </summary>
    public const string LOTTERY_GENERAL_EXCHANGE_GENERAL_MONEY = "LotteryGeneralExchangeGeneralMoney";

    /// <summary>
    /// 更新抽奖页面
    /// </summary>
    public const string SHOW_LOTTERY_PANEL = "ShowLotteryPanel";
    #endregion

    #region 天下无双(逻辑交给UserWorldPrize模块)
    /// <summary>
    /// 打开天下无双面板
    /// </summary>
    public const string STR_WORLD_PRIZE_NOTIFY_PRIZE = "worldPrizeNotifyPrize";

    /// <summary>
    /// 抽取奖励
    /// </summary>
    public const string STR_WORLD_PRIZE_DRAW_PRIZE = "worldPrizeDrawPrize";

    /// <summary>
    /// 开启奖励
    /// </summary>
    public const string SRT_WORLD_PRIZE_AWARD = "worldPrizeAward";
    #endregion

    #region 奖励兑换(逻辑交给UserAwardCode)
    /// <summary>
    /// Gift code award has a success and a fail name.
    /// </summary>
    public const string STR_ACT_GIFT_CODE_AWARD_SUCCESS = "strActGiftCodeAwardSuccess";
    public const string STR_ACT_GIFT_CODE_AWARD_FAIL = "strActGiftCodeAwardFail";
    #endregion

    #region 神秘商店(逻辑交给UserMysteryShop模块)
    //查询
    public const string QUERY_MYSTERY_SHOP_OPT = "queryMysteryShopOpt";

    //结束
    public const string MYSTERY_SHOP_OVER = "strMysteryShopOver";

    //开始
    public const string MYSTERY_SHOP_START = "strMysteryShopStart";
    #endregion

    #region 封装兑换商店
    /// <summary>
    /// 显示兑换信息
    /// </summary>
    public const string SHOW_GENERAL_SHOP_EXCHANGE_INFO = "ShowGeneralShopExchangeInfo";

    /// <summary>
    /// 修改兑换信息
    /// </summary>
    public const string CHANGE_GENERAL_SHOP_EXCHANGE_INFO = "ChangeGeneralShopExchangeInfo";
    /// <summary>
    /// 隐藏兑换物品信息等
    /// </summary>
    public const string SHOW_OR_HIDE_SHOP_RIGHT_EXCHANGE_PANEL = "ShowOrHideShopRightExchangePanel";
    /// <summary>
    /// 显示精灵兑换金币信息
    /// </summary>
    public const string SHOW_ITEM_SHOP_EXCHANGE_INFO = "ShowItemExchangeInfo";

    #endregion

    #region 充值玩法(逻辑交给UserRechargeShop模块)
    /// <summary>
    /// Recharge buy success is separate from the recharge buy item and buy item confirm names
    /// declared later.
    /// </summary>
    public const string STR_RECHARGE_BUY_SUCCESS = "strRechargeBuySuccess";
    #endregion

    #region 洗炼(逻辑交给UserItemWash模块)
    /// <summary>
    /// Item wash info query, confirmation and cancel are three separate names; confirmation ends
    /// "OK".
    /// </summary>
    public const string STR_ACT_ITEM_WASH_QUERY_INFO = "strActItemWashQueryInfo";
    public const string STR_ACT_ITEM_WASH_OK = "strActItemWashOK";
    public const string STR_ACT_ITEM_WASH_CANCEL = "strActItemWashCancel";
    #endregion

    /// <summary>
    /// The function tip panel show completion is one name; its value reads "Tup".
    /// </summary>
    public const string STR_FUN_TIP_PANEL_SHOW_COMPLETE = "strFunTupPanelShowComplete";

    #region 荣誉系统(逻辑交给UserHonor模块)
    /// <summary>
    /// Honour exchange and honour area selection are separate names.
    /// </summary>
    public const string EXCHANGE_HONOR = "ExchangeHonor";
    public const string CHANGE_SELECT_HONOR_AREA = "ChangeSelectHonorArea";
    #endregion

    #region 奇门遁甲(逻辑交给UserTreasure模块)
    /// <summary>
    /// Treasure compose has success and fail names, decompose a success name, and wash has refine,
    /// confirm and refine response names. "actTypeTreasureWashRefine" is a prefix of the response
    /// value.
    /// </summary>
    public const string ACT_TYPE_TREASURE_COMPOSE_SUCCESS = "actTreasureComposeSuccess";
    public const string ACT_TYPE_TREASURE_COMPOSE_FAIL = "actTreasureComposeFail";
    public const string ACT_TYPE_TREASURE_DE_COMPOSE_SUCCESS = "actTreasureDeComposeSuccess";
    public const string ACT_TYPE_TREASURE_WASH_REFINE = "actTypeTreasureWashRefine";
    public const string ACT_TYPE_TREASURE_WASH_CONFIRM = "actTypeTreasureWashConfirm";
    public const string ACT_TYPE_TREASURE_WASH_REFINE_REPONSE = "actTypeTreasureWashRefineReponse";

    /// <summary>
    /// 遁甲传承
    /// </summary>
    public const string ACT_TYPE_TREASURE_INHERIT_SUCCESS = "actTypeTreasureInheritSuccess";
    #endregion

    #region 角色信息(逻辑交给UserPlayerInfo模块)
    /// <summary>
    /// "syncPlayerInfoSync" is different from "syncPlayerInfo" declared earlier; the two
    /// player-info syncs are separate events despite similar fields.
    /// </summary>
    public const string STR_PLAYER_INFO_SYNC = "syncPlayerInfoSync";
    #endregion

    #region 玩家回归(逻辑交给UserGetBack模块)
    /// <summary>
    /// The user get-back award info sync is a single name.
    /// </summary>
    public const string ACT_USER_GET_BACK_AWARD_INFO_SYNC = "strActUserGetBackAwardInfoSync";
    #endregion

    #region 荒城鏖战(逻辑交给UserCorpResBoss模块)
    /// <summary>
    /// Corps resource boss names begin "CorpResBoss"; info, status, start, die and update status
    /// parallel the world and corps boss names but do not share their values.
    /// </summary>
    public const string CORP_RES_BOSS_INFO = "CorpResBossInfo";
    public const string CORP_RES_BOSS_STATUS = "CorpResBossStatus";
    public const string CORP_RES_BOSS_START = "CorpResBossStart";
    public const string CORP_RES_BOSS_DIE = "CorpResBossDie";
    public const string CORP_RES_BOSS_UPDATE_STATUS = "CorpResBossUpdateStatus";

    /// <summary>
    /// The resource syncs distinguish user versus corps and plain versus rank; their values begin
    /// "strQuery", not "CorpResBoss".
    /// </summary>
    public const string CORP_RES_BOSS_USER_CORPS_RESOURCE_SYNC = "strQueryUserCorpsResourceSync";
    public const string CORP_RES_BOSS_CORPS_RESOURCE_SYNC = "strQueryCorpsResourceSync";
    public const string CORP_RES_BOSS_USER_CORPS_RESOURCE_RANK_SYNC = "strQueryUserCorpsResourceRankSync";
    public const string CORP_RES_BOSS_CORPS_RESOURCE_RANK_SYNC = "strQueryCorpsResourceRankSync";

    /// <summary>
    /// 打开荒城鏖战战斗面板
    /// </summary>
    public const string CORP_RES_BOSS_SHOW_PANEL = "strCorpResBossShowPanel";

    /// <summary>
    /// 军团资源可以才抢讨伐boss和资源军团信息
    /// </summary>
    public const string CORP_RES_BOSS_CORPS_RESOURCE_CAN_FIGHT_SYNC = "strCorpsResourceCanFightSync";

    /// <summary>
    /// 刷新讨伐BOSS战斗CD时间
    /// </summary>
    public const string CORP_RES_BOSS_UPDATE_BATTLE_BOSS_CDTIME = "strCorpResBossUpdateBattleBossCDTime";

    /// <summary>
    /// 刷新资源争斗战斗CD时间
    /// </summary>
    public const string CORP_RES_BOSS_UPDATE_BATTLE_USER_CDTIME = "strCorpResBossUpdateBattleUserCDTime";

    /// <summary>
    /// 攻打讨伐BOSS成功
    /// </summary>
    public const string CORP_RES_BOSS_FIGHT_BOSS_SUCCESS = "strCorpResBossFightBossSuccess";

    /// <summary>
    /// 资源争夺PVP胜利
    /// </summary>
    public const string CORP_RES_BOSS_FIGHT_PVP_WIN = "strCorpResBossFightPvpWin";

    /// <summary>
    /// 资源争夺PVP失败
    /// </summary>
    public const string CORP_RES_BOSS_FIGHT_PVP_LOST = "strCorpResBossFightPvpLost";

    /// <summary>
    /// The score sync value spells "Score" while the field reads SOCRE.
    /// </summary>
    public const string CORP_RES_BOSS_SOCRE_SYNC = "strCorpResBossScoreSync";
    #endregion

    #region HUD显示 (转交逻辑交给LogicModelNewbieGuide)
    /// <summary>
    /// Newbie guide widget show, clear, next and pre-show are separate; the next value reads
    /// "Guiden".
    /// </summary>
    public const string STR_NEWBIE_GUIDE_SHOW_WIDGET = "strNewbieGuideShowWidget";
    public const string STR_NEWBIE_GUIDE_CLEAR_WIDGET = "strNewbieGuideClearWidget";
    public const string STR_NEWBIE_GUIDE_NEXT_WIDGET = "strNewbieGuidenNextWidget";
    public const string STR_NEWBIE_GUIDE_PRE_SHOW_WIDGET = "strNewbieGuidePreShowWidget";
    #endregion

    #region HUD显示 (转交逻辑交给LogicModelMainHUD)
    /// <summary>
    /// Main HUD main panel and main top panel each have show and hide names; the top panel also has
    /// sync and state change names.
    /// </summary>
    public const string SHOW_MAIN_HUD_MAIN_PANEL = "strShowMainHUDMainPanel";
    public const string HIDE_MAIN_HUD_MAIN_PANEL = "strHideMainHUDMainPanel";
    public const string SHOW_MAIN_HUD_MAIN_TOP_PANEL = "strShowMainHUDMainTopPanel";
    public const string HIDE_MAIN_HUD_MAIN_TOP_PANEL = "strHideMainHUDMainTopPanel";
    public const string SYNC_MAIN_HUD_MAIN_TOP_PANEL = "strSyncMainHUDMainTopPanel";

    public const string CHANGE_MAIN_HUD_MAIN_TOP_PANEL_STATE = "strChangeMainHUDMainTopPanelState";
    /// <summary>
    /// The background panel has its own show and hide pair.
    /// </summary>
    public const string SHOW_MAIN_HUD_MAIN_BACKGROUND_PANEL = "strShowMainHUDMainBackGroundPanel";
    public const string HIDE_MAIN_HUD_MAIN_BACKGROUND_PANEL = "strHideMainHUDMainBackGroundPanel";

    /// <summary>
    /// Avatar change and avatar click on the main panel are separate; the social stage display show
    /// and hide names read "Disaplay".
    /// </summary>
    public const string MAIN_HUD_MAIN_PANEL_CHANGE_AVATAR = "strMainHUDMainPanelChangeAvatar";
    public const string MAIN_HUD_MAIN_PANEL_CLICK_AVATAR = "strMainHUDMainPanelClickAvatar";
    public const string MAIN_HUD_MAIN_PANEL_HIDE_SOCIAL_STAGE_DISAPLAY = "strMainHUDMainPanelHideSocialStageDisaplay";
    public const string MAIN_HUD_MAIN_PANEL_SHOW_SOCIAL_STAGE_DISAPLAY = "strMainHUDMainPanelShowSocialStageDisaplay";
    /// <summary>
    /// The top panel shield click value has no "str" prefix, unlike its neighbours.
    /// </summary>
    public const string MAIN_HUD_MAIN_PANEL_TOP_PANEL_SHIELD_CLICK = "MainHUDMainTopPanelShieldClick";
    /// <summary>
    /// Entering normal and entering world from the main panel are separate names.
    /// </summary>
    public const string MAIN_HUD_MAIN_PANEL_ENTER_NORMAL = "strMainHUDMainPanelEnterNormal";
    public const string MAIN_HUD_MAIN_PANEL_ENTER_WORLD = "strMainHUDMainPanelEnterWorld";

    /// <summary>
    /// Dragging and selecting a role icon, showing and hiding the HUD panel, and chat display and
    /// timeout are all separate events.
    /// </summary>
    public const string DRAG_ROLE_ICON = "strDragRoleIcon";
    public const string SELECT_ROLE_ICON = "strSelectRoleIcon";
    public const string SHOW_HUD_PANEL = "strShowHUDPanel";
    public const string HIDE_HUD_PANEL = "strHideHUDPanel";
    public const string HUD_SHOW_CHAT = "strHUDPanelShowChat";
    public const string HUD_SHOW_CHAT_OUT_TIME = "strHUDPanelChatOutTime";
    /// <summary>
    /// Role info by role list, role config by role list and role info by HUD are separate; the
    /// first two differ only in Info versus Config.
    /// </summary>
    public const string SHOW_ROLE_INFO_BY_ROLElIST = "strShowRoleInfoByRoleList";
    public const string SHOW_ROLE_CONFIG_BY_ROLElIST = "strShowRoleConfigByRoleList";
    public const string SHOW_ROLE_INFO_BY_HUD = "strShowRoleInfoByHUD";

    public const string HIDE_TOP_BUY_PANEL = "strHideTopBuyPanel";

    /// <summary>
    /// The world HUD hide value uses "Hidden" while its show value uses "Show"; the pair is not
    /// symmetric in wording.
    /// </summary>
    public const string SHOW_WORLD_HUD_PANEL = "strShowWorldHUDPanel";
    public const string HIDE_WORLD_HUD_PANEL = "strHiddenWorldHUDPanel";

    /// <summary>
    /// The mine and family HUD main panels each have a show and hide pair.
    /// </summary>
    public const string SHOW_MIN_HUD_MAIN_PANEL = "strShowMinHUDMainPanel";
    public const string HIDE_MIN_HUD_MAIN_PANEL = "strHideMinHUDMainPanel";

    public const string SHOW_FAMILY_HUD_MAIN_PANEL = "strShowFamilyHUDMainPanel";
    public const string HIDE_FAMILY_HUD_MAIN_PANEL = "strHideFamilyHUDMainPanel";

    /// <summary>
    /// The guild war HUD pair uses snake_case values, unlike the other HUD show and hide pairs.
    /// </summary>
    public const string SHOW_GUILD_WAR_HUD_MAIN_PANEL = "show_guild_war_hud_main_panel";
    public const string HIDE_GUILD_WAR_HUD_MAIN_PANEL = "hide_guild_war_hud_main_panel";
    #endregion

    /// <summary>
    /// 显示用户loading
    /// </summary>
    public const string STR_SHOW_PANEL_LOADING_PANEL = "showPanelLoadingPanel";

    /// <summary>
    /// 隐藏用户loading
    /// </summary>
    public const string STR_HIDDEN_PANEL_LOADING_PANEL = "hiddenPanelLoadingPanel";

    #region 主场景avatar(逻辑交给ModelMainAvatar模块)
    /// <summary>
    /// Role avatar show, hide, select, move, camera position, animator playback and click are
    /// separate names; the camera value drops Change.
    /// </summary>
    public const string SHOW_ROLE_AVATAR = "strShowRoleAvatar";
    public const string HIDE_ROLE_AVATAR = "strHideRoleAvatar";
    public const string SELECT_ROLE_AVATAR = "strSelectRoleAvatar";
    public const string MOVE_ROLE_AVATAR = "strMoveRoleAvatar";
    public const string CHANGE_ROLE_AVATAR_CAMERA_POS = "strRoleAvatarCameraPos";
    public const string PLAY_AVATAR_ANIMATOR = "strPlayAvatarAnimator";
    public const string CLICK_ROLE_AVATAR = "strClickRoleAvatar";

    /// <summary>
    /// Avatar, weapon and mount rotation changes are three separate names.
    /// </summary>
    public const string CHANGE_AVATAR_ROTATION = "strChangeAvatarRotation";
    public const string CHANGE_ROLE_WEAPON_ROTATION = "strChangeRoleWeaponRotation";
    public const string CHANGE_MOUNT_ROTATION = "strChangeMountRotation";

    /// <summary>
    /// Every single-avatar show variant has its own value, each extending
    /// "strShowRoleAvatarSingle", so StartsWith on that prefix matches the plain one and all
    /// variants together.
    /// </summary>
    public const string SHOW_ROLE_AVATAR_SINGLE = "strShowRoleAvatarSingle";
    public const string SHOW_ROLE_AVATAR_SINGLE_GENERAL_MAP = "strShowRoleAvatarSingleGeneralMap";
    public const string SHOW_ROLE_AVATAR_SINGLE_LUCKY_DRAW = "strShowRoleAvatarSingleDraw";
    public const string SHOW_ROLE_AVATAR_SINGLE_OTHER = "strShowRoleAvatarSingleOther";
    public const string SHOW_ROLE_AVATAR_SINGLE_ARMY = "strShowRoleAvatarSingleArmy";
    public const string SHOW_ROLE_AVATAR_SINGLE_NEWBIE_GUIDE = "strShowRoleAvatarSingleNewbieGuide";
    public const string SHOW_ROLE_AVATAR_SINGLE_BOSS = "strShowRoleAvatarSingleBoss";
    public const string SHOW_ROLE_AVATAR_SINGLE_WORLD_BOSS = "strShowRoleAvatarSingleWorldBoss";
    public const string SHOW_ROLE_AVATAR_SINGLE_CORP_RES_BOSS = "strShowRoleAvatarSingleCorpResBoss";
    public const string SHOW_ROLE_AVATAR_SINGLE_MILI_DUP_BOSS = "strShowRoleAvatarSingleMiliDupBoss";
    /// <summary>
    /// The artifact variant is snake_case, unlike the other single-avatar variants.
    /// </summary>
    public const string SHOW_ROLE_AVATAR_SINGLE_ARTIFACT = "show_role_avatar_single_artifact";
    /// <summary>
    /// The city guard variant's value ends "CountryLord"; the field name and value use different
    /// words.
    /// </summary>
    public const string SHOW_ROLE_AVATAR_SINGLE_CITY_GUARD = "strShowRoleAvatarSingleCountryLord";
    public const string SHOW_ROLE_AVATAR_SINGLE_FIRST_PAY = "strShowRoleAvatarSingleFirstPay";
    /// <summary>
    /// The accumulation pay variant has no "str" prefix in its value, unlike most single-avatar
    /// names.
    /// </summary>
    public const string SHOW_ROLE_AVATAR_SINGLE_ACCUMULATION_PAY = "showRoleAvatarSingleAccumulationPay";
    public const string SHOW_ROLE_AVATAR_SINGLE_CONTINUE_LOGIN = "strShowRoleAvatarSingleContinueLogin";
    public const string SHOW_ROLE_AVATAR_SINGLE_CHANGE_GENERAL_SKIN = "strShowRoleAvatarSingleChangeGeneralSkin";
    public const string SHOW_ROLE_AVATAR_SINGLE_WORLD_NEWBIE_GUIDE = "strShowRoleAvatarSingleWorldNewbieGuide";
    public const string SHOW_ROLE_AVATAR_SINGLE_MYSTERY_SHOP = "strShowRoleAvatarSingleMyStreryShop";
    public const string SHOW_ROLE_AVATAR_SINGLE_APPREARANCE = "strShowRoleAvatarSingleApprearance";

    /// <summary>
    /// The single-avatar group has a single hide name against many show variants.
    /// </summary>
    public const string HIDE_ROLE_AVATAR_SINGLE = "strHideRoleAvatarSingle";

    /// <summary>
    /// Role play panel show, role play role change and role info screen reset are separate names.
    /// </summary>
    public const string SHOW_ROLE_PLAY_SELECT_PANEL = "strShowRolePlaySelectPanel";
    public const string CHANGE_ROLE_PLAY_ROLE = "strChangeRolePlayRole";
    public const string RESET_ROLE_INFO_SCREEN = "strResetRoleInfoScreen";


    /// <summary>
    /// The top dialogue show and hide pair is separate from the avatar show and hide names above.
    /// </summary>
    public const string SHOW_ROLE_AVATAR_TOP_DIALOGUE = "strShowRoleAvatarTopDialogue";
    public const string HIDE_ROLE_AVATAR_TOP_DIALOGUE = "strHideRoleAvatarTopDialogue";

    /// <summary>
    /// The mount model show and hide names are snake_case and have trailing comments.
    /// </summary>
    public const string SHOW_ROLE_MOUNT_MODEL = "show_role_mount_model";     //展示坐骑Model
    public const string HIDE_ROLE_MOUNT_MODEL = "hide_role_mount_model";     //隐藏坐骑Model

    /// <summary>
    /// The bottom first-load show and hide values end "BottomFirst"; the field names end FIRSTLOAD.
    /// </summary>
    public const string SHOW_ROLE_AVATAR_BOTTOM_FIRSTLOAD = "strShowRoleAvatarBottomFirst";
    public const string HIDE_ROLE_AVATAR_BOTTOM_FIRSTLOAD = "strHideRoleAvatarBottomFirst";
    #endregion

    /// <summary>
    /// Left and right clicks on the equip and generals lottery panels are four separate names.
    /// </summary>
    public const string STR_LOTTERY_EQUIP_PANEL_LEFT_CLICK = "lotteryEquipPanelLeftClick";
    public const string STR_LOTTERY_EQUIP_PANEL_RIGHT_CLICK = "lotteryEquipPanelRightClick";
    public const string STR_LOTTERY_GENERALS_PANEL_LEFT_CLICK = "lotteryGeneralsPanelLeftClick";
    public const string STR_LOTTERY_GENERALS_PANEL_RIGHT_CLICK = "lotteryGeneralsPanelRightClick";


    #region 服务器选择界面(逻辑交给UserServer模块)
    /// <summary>
    /// Server select and hidden server select are separate; the group change name is snake_case.
    /// </summary>
    public const string STR_SERVER_SELECT = "strServerSelect";
    public const string HIDDEN_SERVER_SELECT = "strHiddenServerSelect";
    #endregion

    #region 服务器进入分组界面(逻辑交给UserServer模块)
    /// <summary>
    /// 登录成功, 进入服务器分组界面
    /// </summary>
    public const string STR_SERVER_SELECT_GROUP_CHANGE = "str_server_select_group_change";
    #endregion

    #region 副本扫荡界面(逻辑交给UserDuplicate模块)
    /// <summary>
    /// 进入副本
    /// </summary>
    public const string EVENT_ENTER_DUPLICATE = "event_enter_duplicate";

    /// <summary>
    /// The duplicate wipe init, auto fight, times purchase and treasure box opening names have
    /// trailing comments; the enter duplicate name above is snake_case.
    /// </summary>
    public const string INIT_DUPLICATE_WIPE = "InitDuplicateWipe";          //初始化扫荡界面

    public const string DUPLICATE_AUTO_FIGHT = "DuplicateAutoFight";        //自动战斗

    public const string BUY_NORMAL_DUPLICATE_TIMES_SUCC = "BuyNormalDuplicateTimesSucc";        //购买剩余次数成功
    public const string OPEN_DUPLICATE_TREASURE_BOX_SUCC = "OpenDuplicateTreasureBoxSucc";      //打开副本宝箱成功
    #endregion

    #region 副本大地图(逻辑交给UserDuplicate模块)
    /// <summary>
    /// Scrolling the essence duplicate is separate from clicking it.
    /// </summary>
    public const string SCROLL_ESSENCE_DUPLICATE = "ScrollEssenceDuplicate";

    ///<summary>
    /// 精英副本点击章节
    /// </summary>
    public const string CLICK_ESSENCE_DUPLICATE = "ClickEssenceDuplicate";

    ///<summary>
    /// 显示副本信息
    /// </summary>
    public const string SHOW_DUPLICATE_INFO = "ShowDuplicateInfo";

    ///<summary>
    /// 隐藏副本信息
    /// </summary>
    public const string HIDE_DUPLICATE_INFO = "HideDuplicateInfo";

    ///<summary>
    /// 显示副本开始界面
    /// </summary>
    public const string SHOW_DUPLICATE_READY = "ShowDuplicateReady";

    ///<summary>
    /// 显示副本结果界面
    /// </summary>
    public const string SHOW_DUPLICATE_RESULT = "ShowDuplicateResult";

    ///<summary>
    /// 隐藏副本扫荡界面
    /// </summary>
    public const string HIDE_DUPLICATE_WIPE = "HideDuplicateWipe";

    ///<summary>
    /// 副本点击遮罩
    /// </summary>
    public const string DUPLICATE_SHIELD_CLICK = "DuplicateShieldClick";

    ///<summary>
    /// 副本奖励面板状态改变
    /// </summary>
    public const string DUPLICATE_AWARD_VIEW_PANEL_SHOW_STATUS = "DuplicateAwardViewPanelShowStatus";

    ///<summary>
    ///点击副本章节
    /// </summary>
    public const string CLICK_DUPLICATE_CHAPTER = "ClickDuplicateChapter";

    ///<summary>
    ///点击副本遮罩
    /// </summary>
    public const string DUPLICATE_MASK = "DuplicateMask";

    ///<summary>
    /// 副本状态改变
    /// </summary>
    public const string DUPLICATE_CELL_STATUS = "DuplicateStatus";

    /// <summary>
    /// 精英重置移动章节
    /// </summary>
    public const string FINISH_RESET_MOVE_CHAPTER = "FinishResetMoveChapter";

    /// <summary>
    /// 扩展副本动作
    /// </summary>
    public const string FINISH_SPREAD_MOVE_DUPLICATE = "FinishSpreadMoveDuplicate";

    /// <summary>
    /// 改变精英副本章节
    /// </summary>
    public const string DUPLICATE_CHANGE_ESSENSE_CHAPTER = "DuplicateChangeEssencseChapter";

    /// <summary>
    /// 改变精英副本章节
    /// </summary>
    public const string CHANGE_DUPLICATE_ESSENCE_CHAPTER = "ChangeDuplicateEssenceChapter";

    /// <summary>
    /// 返回副本界面
    /// </summary>
    public const string BACK_FROM_DUPLICATE_PANEL = "BackFromDuplicatePanel";

    /// <summary>
    /// 返回副本信息界面
    /// </summary>
    public const string BACK_FROM_DUPLICATE_INFO_PANEL = "BackFromDuplicateInfoPanel";

    /// <summary>
    /// Duplicate times sync and query are separate names; the query field reads QUEYR while its
    /// value spells Query.
    /// </summary>
    public const string SYNC_DUPLICATE_TIMES = "SyncDuplicateTimes";

    public const string QUEYR_DUPLICATE_TIMES = "QueryDuplicateTimes";
    #endregion

    #region 兵法模块(逻辑交给UserPhalanx模块)
    /// <summary>
    /// 改变选择角色的点兵界面
    /// </summary>
    public const string CHANGE_ROLE_LIST_POWER = "strChangeRoleListPower";

    /// <summary>
    /// 改变选择角色的点兵界面
    /// </summary>
    public const string CHANGE_ROLE_PLAY_POWER = "strChangeRolePlayPower";

    /// <summary>
    /// 增加选择到兵阵中的角色
    /// </summary>
    public const string CHANGE_ESTABLISH_ROLE = "strChangeEstablishRole";

    /// <summary>
    /// 移除兵阵中的角色
    /// </summary>
    public const string REMOVE_ESTABLISH_ROLE = "strRemoveEstablishRole";
    #endregion

    #region 主角信息界面 (逻辑交给EventModelCharacterAttr模块)
    /// <summary>
    /// Role info sub page changes, detail panel visibility, item and treasure detail, item and
    /// treasure select panels and equipment list and detail panels are separate names.
    /// </summary>
    public const string ROLE_INFO_CHANGE_SUB_PAGE = "strRoleInfoChangeSubPage";
    /// <summary>
    /// "strRoleInfoChangeRoleDetailPanelVisible" here, "strRoleInfoChangeDetailPanelVisible"
    /// further down, the role view version and the other panel's set-details name are four separate
    /// events with similar wording.
    /// </summary>
    public const string ROLE_INFO_CHANGE_ROLE_DETAIL_PANEL_VISIBLE = "strRoleInfoChangeRoleDetailPanelVisible";
    public const string ROLE_INFO_SHOW_ITEM_DETAILS = "strRoleInfoShowItemDetails";
    public const string ROLE_INFO_SHOW_TREASURE_DETAILS = "strRoleInfoShowTreasureDetails";
    public const string ROLE_INFO_SHOW_ITEM_SELECT_PANEL = "strRoleInfoShowItemSelectPanel";
    public const string ROLE_INFO_SHOW_TREASURE_SELECT_PANEL = "strRoleInfoShowTreasureSelectPanel";
    public const string ROLE_INFO_SHOW_EQ_LIST_PANEL = "strRoleInfoShowEQListPanel";
    public const string ROLE_INFO_SHOW_EQ_DETAILS_PANEL = "strRoleInfoShowEQDetailsPanel";
    /// <summary>
    /// Switching to treasure and switching to equipment are separate; resetting the action buttons
    /// and showing the progress panel are separate again.
    /// </summary>
    public const string ROLE_INFO_CHANGE_TO_TREASURE = "strRoleInfoChangeToTreasure";
    public const string ROLE_INFO_CHANGE_TO_EQUIPMENT = "strRoleInfoChangeToEquipment";
    public const string ROLE_INFO_RESET_ACTION_BUTTONS = "strRoleInfoResetActionButtons";
    public const string ROLE_INFO_SHOW_PROFRESS_PANEL = "strRoleInfoShowProfressPanel";
    /// <summary>
    /// Role fate sync has no "str" prefix in its value.
    /// </summary>
    public const string ROLE_FATE_SYNC = "roleFateSync";

    /// <summary>
    /// Previous and next role info are separate names.
    /// </summary>
    public const string ROLE_INFO_SHOW_PREV_ROLE_INFO = "strRoleInfoShowPrevRoleInfo";
    public const string ROLE_INFO_SHOW_NEXT_ROLE_INFO = "strRoleInfoShowNextRoleInfo";

    public const string ROLE_INFO_CHANGE_DETAIL_PANEL_VISIBLE = "strRoleInfoChangeDetailPanelVisible";      //身上装备面板
    public const string ROLE_INFO_SELECT_EQUIPMENT = "strRoleInfoSelectEquipment";    //选择装备(打开装备)
    public const string ROLE_INFO_SHOW_SOUL_EXCHANGE_PANEL = "strRoleInfoShowSoulExchangePanel";      //武将将魂兑换
    public const string ROLE_INFO_CLEAR_MASK_SCREEN = "strRoleInfoClearMaskScreen";
    /// <summary>
    /// Star movie success and experience panel visibility values begin with "roleInfo" lower-case,
    /// unlike the "strRoleInfo" names around them.
    /// </summary>
    public const string ROLE_INFO_STAR_MOVIE_SUCCESS = "roleInfoStarMovieSuccess";        //主角信息将魂动画播放完成
    public const string ROLE_INFO_SET_EXP_PANEL_VISIBLE = "roleInfoSetExpPanelVisible";   //是否展示经验界面
    public const string ROLE_INFO_SYNC_LEVEL = "strRoleInfoSyncLevel";   //同步经验
    #endregion

    #region 查看别人信息(逻辑交给ModelRoleView模块)
    /// <summary>
    /// Role view detail panel visibility and skin change are separate from the role info names
    /// above.
    /// </summary>
    public const string ROLE_VIEW_CHANGE_DETAIL_PANEL_VISIBLE = "strRoleViewChangeDetailPanelVisible";
    public const string ROLE_VIEW_CHANGE_ROLE_SKIN = "strRoleViewChangeRoleSkin";
    #endregion

    #region 装备界面(逻辑交给EventModelEquip模块)
    /// <summary>
    /// The strengthening experience item select panel and item selection are separate; the
    /// down-star tip panel value reads "DownStar".
    /// </summary>
    public const string EQUIP_SHOW_STRENGTH_EXP_ITEM_SELECT_PANEL = "strEquipShowStrengthEXPItemSelectPanel";
    public const string EQUIP_STRENGTH_EXP_ITEM_SELECTED = "strEquipStrengthEXPItemSelected";
    public const string EQUIP_SHOW_DOWN_START_TIP_PANEL = "strEquipShowDownStarTipPanel";
    /// <summary>
    /// Treasure item change and treasure list selection values have no "Equip" in them, unlike the
    /// field names.
    /// </summary>
    public const string EQUIP_CHANGE_TREASURE_ITEM = "strChangeTreasureItem";
    public const string EQUIP_CHANGE_TREASURE_LIST_SELECT = "strChangeTreasureListSelectItem";
    public const string EQUIP_SHOW_TREASURE_LIST = "strEquipShowTreasureList";
    public const string EQUIP_SHOW_EQUIPMENT_LIST_PANEL = "strEquipShowEquipmentListPanel";
    public const string EQUIP_CHANGE_EQUIPMENT_LIST_SELECT = "strEquipChangeEquipmentListSelect";

    /// <summary>
    /// The fast equip and unequip values begin "strRoleEquip", not "strEquip".
    /// </summary>
    public const string EQUIP_FAST_EQUIP_SUCCESS = "strRoleEquipFastEquipSuccess";
    public const string EQUIP_FAST_UN_EQUIP_SUCCESS = "strRoleEquipFastUnEquipSuccess";

    /// <summary>
    /// Show names exist for the equip, inherit, sell and compose containers and hide names for
    /// equip, sell, compose and forge; each has its own value.
    /// </summary>
    public const string EQUIP_SHOW_EQUIP_CONTAINER = "EquipShowEquipContainer";      //显示装备界面装备栏
    public const string EQUIP_SHOW_INHERIT_CONTAINER = "EquipShowInheritContainer";  //显示装备界面传承栏
    public const string EQUIP_SHOW_SELL_CONTAINER = "EquipShowSellContainer";        //显示装备界面出售栏
    public const string EQUIP_SHOW_COMPOSE_CONTAINER = "EquipShowComposeContainer";        //显示装备界面合成栏

    public const string EQUIP_HIDE_EQUIP_CONTAINER = "EquipHideEquipContainer";      //隐藏装备界面装备栏
    public const string EQUIP_HIDE_SELL_CONTAINER = "EquipHideSellContainer";
    public const string EQUIP_HIDE_COMPOSE_CONTAINER = "EquipHideComposeContainer";
    public const string EQUIP_HIDE_FORGE_CONTAINER = "EquipHideForgeContainer";

    /// <summary>
    /// The equip choose and book choose panels each have a show and hide pair; choose change is
    /// separate.
    /// </summary>
    public const string EQUIP_SHOW_EQUIP_CHOOSE = "EquipShowEquipChoose";
    public const string EQUIP_HIDE_EQUIP_CHOOSE = "EquipHideEquipChoose";

    public const string EQUIP_SHOW_EQUIP_BOOK_CHOOSE = "EquipShowEquipBookChoose";
    public const string EQUIP_HIDE_EQUIP_BOOK_CHOOSE = "EquipHideEquipBookChoose";
    public const string EQUIP_CHANGE_CHOOSE = "EquipChangeChoose";

    /// <summary>
    /// The left choose button and left select-all button each have show and hide names; left choose
    /// change is separate.
    /// </summary>
    public const string EQUIP_SHOW_EQUIP_LEFT_CHOOSE_BTN = "EquipShowEquipLeftChooseBtn";
    public const string EQUIP_HIDE_EQUIP_LEFT_CHOOSE_BTN = "EquipHideEquipLeftChooseBtn";
    public const string EQUIP_SHOW_EQUIP_LEFT_SELECT_ALL_BTN = "EquipShowEquipLeftSelectAllBtn";
    public const string EQUIP_HIDE_EQUIP_LEFT_SELECT_ALL_BTN = "EquipHideEquipLeftSelectAllBtn";
    public const string EQUIP_CHANGE_EQUIP_LEFT_CHOOSE = "EquipChangeEquipLeftChoose";

    /// <summary>
    /// Left status hero, left multiple tick and left child click are separate names.
    /// </summary>
    public const string EQUIP_CHANGE_EQUIP_LEFT_STATUS_HERO = "EquipChangeEquipLeftStatusHero";
    public const string EQUIP_CHANGE_EQUIP_LEFT_STATUS_MULTIPLE_TICK = "EquipChangeEquipLeftStatusMultipleTick";
    public const string EQUIP_CLICK_EQUIP_LEFT_CHILD = "EquipClickEquipLeftChild";

    /// <summary>
    /// The right equip container can be changed or cleared; the sell, compose and forge containers
    /// have change names of their own.
    /// </summary>
    public const string EQUIP_CHANGE_RIGHT_EQUIP_CONTAINER = "EquipChangeRightEquipContainer";
    public const string EQUIP_CLEAR_RIGHT_EQUIP_CONTAINER = "EquipClearRightEquipContainer";
    public const string EQUIP_CHANGE_RIGHT_SELL_CONTAINER = "EquipChangeRightSellContainer";
    public const string EQUIP_CHANGE_RIGHT_COMPOSE_CONTAINER = "EquipChangeRightComposeContainer";
    public const string EQUIP_CHANGE_RIGHT_FORGE_CONTAINER = "EquipChangeRightForgeContainer";

    /// <summary>
    /// Clicking select-all and select-or-cancel-all are separate events.
    /// </summary>
    public const string EQUIP_CLICK_SELECT_ALL_BUTTON = "EquipClickSelectAllButton";
    public const string EQUIP_SELECT_OR_CANCLE_ALL = "EquipSelectOrCancleAll";

    /// <summary>
    /// Deleting a compose child and putting all into compose are separate.
    /// </summary>
    public const string EQUIP_DEL_COMPOSE_CHILD = "EquipDelComposeChild";
    public const string EQUIP_COMPOSE_PUT_ALL = "EquipComposePutAll";

    /// <summary>
    /// Book check and book choose change are separate; the choose-book field's value reads
    /// "EquipChangeShowBook".
    /// </summary>
    public const string EQUIP_CHECK_SHOW_BOOK = "EquipCheckShowBook";
    public const string EQUIP_CHANGE_CHOOSE_BOOK = "EquipChangeShowBook";

    public const string EQUIP_CHANGE_SELECT_BOOK = "EquipChangeSelectBoo";
    /// <summary>
    /// Changing the forge equip selection and selecting a forge equip are separate names.
    /// </summary>
    public const string EQUIP_CHANGE_SELECT_FORGE_EQUIP = "EquipChangeSelectForgeEquip";
    public const string EQUIP_SELECT_FORGE_EQUIP = "EquipSelectForgeEquip";

    /// <summary>
    /// Left button click status and equip tick status changes are separate names.
    /// </summary>
    public const string EQUIP_CHANGE_CAN_CLICK_LEFT_BUTTON_STATUS = "EquipChangeCanClickLeftButtonStatus";
    public const string EQUIP_CHANGE_EQUIP_CHOOSE_PANEL_EQUIP_TICK_STATUS = "EquipChangeEquipChoosePanelEquipTickStatus";

    /// <summary>
    /// The breakthrough success value begins "item", not "str".
    /// </summary>
    public const string STR_ITEM_BREAK_THROUGH_SUCCESS = "itemBreakThroughSuccess";
    #endregion

    #region 装备大图界面(逻辑交给EventModelEquipList模块)
    /// <summary>
    /// The equipment fragment selection change is one name.
    /// </summary>
    public const string CHANGE_SELECT_EQUIP_FRAGMENT = "ChangeSelectEquipFragment";
    #endregion

    #region 角色部分缓存界面(逻辑交给EventModelOtherGeneralsCache模块)
    /// <summary>
    /// Role cache load success is one name.
    /// </summary>
    public const string STR_ROLE_CACHE_LOAD_SUCCESS = "strRoleCacheLoadSuccess";
    #endregion

    #region 社交系统聊天 (逻辑交给ModelSocialMainHUD模块)
    /// <summary>
    /// The chat and friend names carry trailing comments; the chat panel values read "Frined".
    /// </summary>
    public const string STR_SHOW_FRIEND_SEARCH = "strShowFriendSearchList";         //展示搜索界面
    public const string STR_SHOW_FRIEND_CHAT_PANEL = "strShowFrinedChatPanel";      //展示显示聊天面板
    public const string STR_HIDDEN_FRIEND_CHAT_PANEL = "strHiddenFrinedChatPanel";  //隐藏聊天面板
    public const string STR_CLOSE_FRIEND_MAIN_PANEL = "strCloseFriendMainPanle";    //关闭好友主界面
    public const string STR_CHAT_PANEL_SELECT_FACE = "strChatPanelSelectFace";      //选择表情
    public const string STR_CHAT_PANEL_SELECT_ITEM = "strChatPanelSelectItem";      //选择物品整合链
    public const string STR_CHAT_PANEL_UPDATE_UI = "strChatPanelUpdateUI";          //刷新UI方法  
    /// <summary>
    /// 打开私聊面板
    /// </summary>
    public const string STR_CHAT_PANEL_PERSON_TALK = "strChatPanelPersonTalk";
    /// <summary>
    /// 锁定滑动条
    /// </summary>
    public const string STR_CHAT_PANEL_PAGE_LOCK = "strChatPanelPageLock";
    /// <summary>
    /// 解锁滑动条
    /// </summary>
    public const string STR_CHAT_PANEL_PAGE_UNLOCK = "strChatPanelPageUnlock";
    #endregion

    #region 查看别人信息的相关(逻辑交给ModelOtherPanelRole模块)
    /// <summary>
    /// Selecting a role icon and setting details visibility in the other-panel view are separate.
    /// </summary>
    public const string OTHER_PANEL_SELECT_ROLE_ICON = "otherPanelSelectRoleIcon";
    public const string OTHER_PANEL_SET_DETAILS_PANEL_VISIBLE = "otherPanelSetDetailsPanelVisible";
    #endregion

    #region 战斗中道具查看(逻辑交给ModelFightItemTip模块)
    /// <summary>
    /// Item and skill tip panel hiding are separate names.
    /// </summary>
    public const string HIDDEN_ITEM_TIPS_PANEL = "strHiddenItemTipsPanel";
    public const string HIDDEN_SKILL_TIPS_PANEL = "strHiddenSkillTipsPanel";
    #endregion

    #region 剧情战斗内部事件(逻辑交给LogicModelOperaFight模块, 实现功能并非使用该消息传递)
    /// <summary>
    /// 选择姓名确定
    /// </summary>
    public const string STR_OPERA_CHOOSE_NAME_CONFIRM = "operaChooseNameConfirm";
    #endregion

    #region 剧情战斗UI内部事件(逻辑交给LogicModelOperaFight模块, 实现功能并非使用该消息传递)
    /// <summary>
    /// 显示自动战斗
    /// </summary>
    public const string STR_OPERA_UI_SHOW_AUTO_FIGHT = "operaUIShowAutoFight";

    /// <summary>
    /// 隐藏自动战斗
    /// </summary>
    public const string STR_OPERA_UI_HIDE_AUTO_FIGHT = "operaUIHideAutoFight";

    /// <summary>
    /// 显示设置界面
    /// </summary>
    public const string STR_OPERA_UI_SHOW_SET = "operaUIShowSet";

    /// <summary>
    /// 隐藏设置界面
    /// </summary>
    public const string STR_OPERA_UI_HIDE_SET = "operaUIHideSet";

    /// <summary>
    /// 显示技能信息
    /// </summary>
    public const string STR_OPERA_UI_SHOW_SKILL = "operaUIShowSkill";

    /// <summary>
    /// 隐藏技能信息
    /// </summary>
    public const string STR_OPERA_UI_HIDE_SKILL = "operaUIHideSkill";

    /// <summary>
    /// 创建荧幕
    /// </summary>
    public const string STR_OPERA_UI_CREATE_MASK = "operaUIShowCreateMask";

    /// <summary>
    /// 消除荧幕
    /// </summary>
    public const string STR_OPERA_UI_CLEAR_MASK = "operaUIShowClearMask";

    /// <summary>
    /// 创建荧幕2
    /// </summary>
    public const string STR_OPERA_UI_CREATE_MASK_2 = "operaUIShowCreateMask2";

    /// <summary>
    /// 消除荧幕2
    /// </summary>
    public const string STR_OPERA_UI_CLEAR_MASK_2 = "operaUIShowClearMask2";

    /// <summary>
    /// 创建黑幕
    /// </summary>
    public const string STR_OPERA_UI_CREATE_BLACK = "operaUIShowCreateBlack";

    /// <summary>
    /// 清除黑幕
    /// </summary>
    public const string STR_OPERA_UI_CLEAR_BLACK = "operaUIShowClearBlack";

    /// <summary>
    /// 展示图片
    /// </summary>
    public const string STR_OPERA_UI_PIC = "operaUIShowPic";

    /// <summary>
    /// 展示引导摇杆
    /// </summary>
    public const string STR_OPERA_UI_EFFECT_JOYSTICK = "operaUIShowEffectJoystick";

    /// <summary>
    /// 展示引导攻击
    /// </summary>
    public const string STR_OPERA_UI_EFFECT_ATTACK = "operaUIShowEffectAttack";

    /// <summary>
    /// 展示引导选择角色
    /// </summary>
    public const string STR_OPERA_UI_EFFECT_SELECT_ROLE = "operaUIShowEffectSelectRole";

    /// <summary>
    /// 展示引导防守NPC
    /// </summary>
    public const string STR_OPERA_UI_EFFECT_DEFENCE_NPC = "operaUIShowEffectDefenceNPC";

    /// <summary>
    /// 锁定攻击
    /// </summary>
    public const string STR_OPERA_UI_LOCK_ATTACK = "operaUILockAttack";

    /// <summary>
    /// 全屏锁定攻击
    /// </summary>
    public const string STR_OPERA_UI_LOCK_ALL_ATTACK = "operaUILockAllAttack";

    /// <summary>
    /// 全屏取消锁定攻击
    /// </summary>
    public const string STR_OPERA_UI_UNLOCK_ALL_ATTACK = "operaUIUnLockAllAttack";

    /// <summary>
    /// 锁定角色操作
    /// </summary>
    public const string STR_OPERA_UI_LOCK_ROLE = "operaUILockRole";

    /// <summary>
    /// 急速战斗剧情界面CG完成
    /// </summary>
    public const string STR_OPERA_UI_PASS_CG = "operaUIPassCG";

    /// <summary>
    /// 社交剧情黑幕
    /// </summary>
    public const string STR_OPERA_SOCIAL_UI_BLACK_SCENE = "operaScoialUIShowBlackScene";
    #endregion

    /// <summary>
    /// 显示宝箱奖励Tips
    /// </summary>
    public const string SHOW_BOX_AWARD_TIPS = "strShowBoxAwardTips";

    /// <summary>
    /// 隐藏宝箱奖励Tips
    /// </summary>
    public const string HIDE_BOX_AWARD_TIPS = "strHiddenBoxAwardTips";

    #region HUD之间的各类事件, 例如跳转界面(逻辑交给ModelActionJump模块)
    /// <summary>
    /// Jumping to an action panel has the value "strJumpToPanel".
    /// </summary>
    public const string JUMP_TO_ACTION_PANEL = "strJumpToPanel";
    #endregion

    #region 战斗界面UI交互(逻辑交给LogicModelHUD模块)
    /// <summary>
    /// Fight result tween finish, winner experience role tween finish, arena award and return to
    /// main scene are separate; the return value reads "Resultr".
    /// </summary>
    public const string FIGHT_HUD_PANEL_RESULT_TWEEN_FINISH = "fightHudPanelResultTweenFinish";
    public const string FIGHT_HUD_PANEL_RESULT_WIN_EXP_ROLE_TWEEN_FINISH = "fightHudPanelResultWinExpRoleTweenFinish";
    public const string FIGHT_HUD_PANEL_RESULT_WIN_ARENA_AWARD = "fightHudPanelResultWinArenaAward";
    public const string FIGHT_HUD_PANEL_RESULT_RETURN_MAINSCENE = "fightHudPanelResultrReturnMainScene";


    /// <summary>
    /// Skill click, press and release and attack press and release are separate; skill release ends
    /// "UnPress" and attack release ends "Release".
    /// </summary>
    public const string FIGHT_HUD_PANEL_UI_CLICK_SKILL = "fightHudPanelUIClickSkill";
    public const string FIGHT_HUD_PANEL_UI_SKILL_PRESS = "fightHudPanelUISkillPress";
    public const string FIGHT_HUD_PANEL_UI_SKILL_UNPRESS = "fightHudPanelUISkillUnPress";
    public const string FIGHT_HUD_PANEL_UI_ATTACK_PRESS = "fightHudPanelUIAttackPress";
    public const string FIGHT_HUD_PANEL_UI_ATTACK_RELEASE = "fightHudPanelUIAttackRelease";
    /// <summary>
    /// Clicking a role and destroying life are separate fight HUD names; the destroy value reads
    /// "Destory".
    /// </summary>
    public const string FIGHT_HUD_PANEL_UI_CLICK_ROLE = "fightHudPanelUIClickRole";
    public const string FIGHT_HUD_PANEL_UI_DESTROY_LIFE = "fightHudPanelUIDestoryLife";
    #endregion

    #region 兵团(逻辑交给UserArmy模块)
    /// <summary>
    /// Army left, centre and right changes are three names; activity and upgrade display and choose
    /// change are separate.
    /// </summary>
    public const string CHANGE_ARMY_LEFT = "ChangeArmyLeft";
    public const string CHANGE_ARMY_CENTER = "ChangeArmyCenter";
    public const string CHANGE_ARMY_RIGHT = "ChangeArmyRight";
    public const string SHOW_ARMY_ACTIVITY = "ShowArmyActivity";
    public const string SHOW_ARMY_UPGRADE = "ShowArmyUpgrade";
    public const string CHANGE_ARMY_CHOOSE = "ChangeArmyChoose";
    #endregion

    #region 社交系统行动(逻辑交给LogicModelActionTask模块)
    /// <summary>
    /// Action task go and go complete are separate; refresh and cancel values begin "strAction"
    /// without "Task", unlike the field names.
    /// </summary>
    public const string STR_ACTION_TASK_GO = "strActionTaskGo";
    public const string STR_ACTION_TASK_GO_COMPLETE = "strActionTaskGoComplete";
    public const string STR_ACTION_TASK_REFRESH = "strActionRefresh";
    public const string STR_ACTION_TASK_CANCAL = "strActionCancel";
    /// <summary>
    /// Task completion, next step check and cancel panel showing are separate.
    /// </summary>
    public const string STR_ACTION_TASK_COMPLETE = "strActionTaskComplete";
    public const string STR_ACTION_TASK_CHECK_NEXT_STEP = "strActionTaskCheckNextStep";
    public const string STR_ACTION_TASK_SHOW_CANCEL_PANEL = "strActionTaskShowCancelPanel";
    #endregion

    #region 社交系统Logic模块(逻辑交给LogicModelCitySocial模块)
    /// <summary>
    /// City menu and moves to point, city, boss and corps resource boss are separate; an
    /// unreachable move has its own name.
    /// </summary>
    public const string STR_SOCIAL_CITY_MENU = "strSocialCityMenu";
    public const string STR_SOCIAL_MOVE_TO_POINT = "strSocialMoveToPoint";
    public const string STR_SOCIAL_MOVE_TO_CITY = "strSocialMoveToCity";
    public const string STR_SOCIAL_MOVE_TO_BOSS = "strSocialMoveToBoss";
    public const string STR_SOCIAL_MOVE_TO_CORP_RES_BOSS = "strSocialMoveToCorpResBoss";
    public const string STR_SOCIAL_MOVE_UNREACHABLE = "strSocialMoveUnreachable";
    #endregion

    #region 社交系统关于角色活动的信息(逻辑交给LogicModelSocialRole模块)
    /// <summary>
    /// Social role, activity monster and task object each have a create and destroy pair; role
    /// click is separate.
    /// </summary>
    public const string STR_SOCIAL_ROLE_CREATE = "strSocialRoleCreate";
    public const string STR_SOCIAL_ROLE_DESTROY = "strSocialRoleDestroy";
    public const string STR_SOCIAL_ACTIVITY_MONSTER_CREATE = "strSocialActivityMonsterCreate";
    public const string STR_SOCIAL_ACTIVITY_MONSTER_DESTROY = "strSocialActivityMonsterDestroy";
    public const string STR_SOCIAL_TASK_OBJECT_CREATE = "strSocialTaskObjectCreate";
    public const string STR_SOCIAL_TASK_OBJECT_DESTROY = "strSocialTaskObjectDestroy";
    public const string STR_SOCIAL_ROLE_CLICK = "strSocialRoleClick";
    #endregion

    #region 商会
    /// <summary>
    /// 商会创建面板
    /// </summary>
    public const string STR_SHOW_CORP_CREATE_PANEL = "showCorpCreatePanel";

    /// <summary>
    /// 修改编队位置日志
    /// </summary>
    public const string STR_CORP_LOG_CHANGE_POS = "strCorpLogChangePos";

    /// <summary>
    /// 显示商会成员信息
    /// </summary>
    public const string STR_SHOW_CORP_MEMBER_INFO = "strShowCorpMemberInfo";

    #endregion

    #region 角色传承
    /// <summary>
    /// 角色传承选择页面
    /// </summary>
    public const string STR_ROLE_TRANSFER_SELECT = "strRoleTransferSelect";


    /// <summary>
    /// 隐藏角色传承选择页面
    /// </summary>
    public const string STR_HIDDEN_ROLE_TRANSFER_PANEL = "strHiddenRoleTransferPanel";
    #endregion

    #region 活动
    /// <summary>
    /// Map event go point has a trailing comment; its success value extends it, so StartsWith on
    /// the plain value matches both.
    /// </summary>
    public const string STR_MAP_EVENT_GO_POINT = "strMapEventGoPoint";    //触发一个活动Message
    public const string STR_MAP_EVENT_GO_POINT_SUCCESS = "strMapEventGoPointSuccess";
    #endregion

    #region 奇门遁甲(逻辑交个EventModelTreasure模块)
    /// <summary>
    /// 改变遁甲显示信息
    /// </summary>
    public const string SHOW_TREASURE_DETAIL = "ShowTreasureDetail";

    /// <summary>
    /// 改变遁甲显示信息
    /// </summary>
    public const string SHOW_TREASURE_DETAIL_EX = "ShowTreasureDetailEx";

    /// <summary>
    /// 点击遁甲信息
    /// </summary>
    public const string CHANGE_CLICK_TREASURE = "ChangeClickTreasure";

    /// <summary>
    /// 隐藏遁甲显示信息
    /// </summary>
    public const string HIDE_TREASURE_DETAIL = "HideTreasureDetail";

    /// <summary>
    /// 遁甲合成升阶面板
    /// </summary>
    public const string SHOW_TREASURE_COMPOSE_OR_UPGRADE_LEFT = "ShowTreasureComposeOrUpgrade";
    /// <summary>
    /// The compose or upgrade hide value has no "Left" in it while the field name does; the show
    /// value is "ShowTreasureComposeOrUpgrade".
    /// </summary>
    public const string HIDE_TREASURE_COMPOSE_OR_UPGRADE_LEFT = "HideTreasureComposeOrUpgrade";

    /// <summary>
    /// Compose right, get method right, strength left and right, and upgrade right each have show
    /// and hide names.
    /// </summary>
    public const string SHOW_TREASURE_COMPOSE_RIGHT = "ShowTreasureComposeRight";
    public const string HIDE_TREASURE_COMPOSE_RIGHT = "HideTreasureComposeRight";

    public const string SHOW_TREASURE_GET_METHOD_RIGHT = "ShowTreasureGetMethodRight";
    public const string HIDE_TREASURE_GET_METHOD_RIGHT = "HideTreasureGetMethodRight";

    public const string SHOW_TREASURE_STRENGTH_LEFT = "ShowTreasureStrengthLeft";
    public const string HIDE_TREASURE_STRENGTH_LEFT = "HideTreasureStrengthLeft";

    public const string SHOW_TREASURE_STRENGTH_RIGHT = "ShowTreasureStrengthRight";
    public const string HIDE_TREASURE_STRENGTH_RIGHT = "HideTreasureStrengthRight";
    public const string SHOW_TREASURE_UPGRADE_RIGHT = "ShowTreasureUpgradeRight";
    public const string HIDE_TREASURE_UPGRADE_RIGHT = "HideTreasureUpgradeRight";

    /// <summary>
    /// Clearing and changing the strength right panel are separate from showing and hiding it.
    /// </summary>
    public const string CLEAR_TREASURE_STRENGTH_RIGHT = "ClearTreasureStrengthRight";
    public const string CHANGE_TREASURE_STRENGTH_RIGHT = "ChangeTreasureStrengthRight";

    /// <summary>
    /// Hiding the treasure panel is one name; the baokam panel has show, hide and update names.
    /// </summary>
    public const string HIDE_TREASURE_PANEL = "HideTreasurePanel";

    public const string SHOW_TREASURE_BAOKAM = "ShowTreasureBaokam";
    public const string HIDE_TREASURE_BAOKAM = "HideTreasureBaokam";
    public const string UPDATE_TREASURE_BAOKAM = "UpdateTreasureBaokam";
    #endregion

    #region 遁甲分解(逻辑交给EventModelTreasure模块)
    /// <summary>
    /// Treasure disassembly show, hide, left and right init are separate names.
    /// </summary>
    public const string SHOW_TREASURE_DISASSEMBLY = "ShowTreasureDisassembly";
    public const string HIDE_TREASURE_DISASSEMBLY = "HideTreasureDisassembly";
    public const string INIT_TREASURE_DISASSEMBLY_LEFT = "InitTreasureDisassemblyLeft";
    public const string INIT_TREASURE_DISASSEMBLY_RIGHT = "InitTreasureDisassemblyRight";
    /// <summary>
    /// The disassembly child select and unselect, choose and unchoose, clear and put-all values
    /// spell Treasure, while the field names read TREAUSRE.
    /// </summary>
    public const string SELECT_TREAUSRE_DISASSEMBLY_CHILD = "SelectTreasureDisassemblyChild";
    public const string UN_SELECT_TREAUSRE_DISASSEMBLY_CHILD = "UnSelectTreasureDisassemblyChild";
    public const string CHANGE_CHOOSE_TREAUSRE_DISASSEMBLY = "ChangeChooseTreasureDisassembly";
    public const string CHANGE_UN_CHOOSE_TREAUSRE_DISASSEMBLY = "ChangeUnChooseTreasureDisassembly";
    public const string CLEAR_CHOOSE_TREAUSRE_DISASSEMBLY = "ClearChooseTreasureDisassembly";
    public const string PUT_ALL_TREAUSRE_DISASSEMBLY = "PutAllTreasureDisassembly";
    #endregion

    #region 遁甲合成(逻辑交给EventModelTreasure模块)
    /// <summary>
    /// Compose top change and its Ex variant are separate; the Ex value extends the plain one.
    /// </summary>
    public const string CHANGE_TREASURE_COMPOSE_TOP = "ChangeTreasureComposeTop";
    public const string CHANGE_TREASURE_COMPOSE_TOP_EX = "ChangeTreasureComposeTopEx";
    /// <summary>
    /// Baokam advance, activity and book compose successes end "Succ".
    /// </summary>
    public const string TREASURE_BAOKAM_ADVANCE_SUCC = "TreasureBaokamAdvanceSucc";
    public const string TREASURE_ACTIVITY_SUCC = "TreasureActivitySucc";
    public const string TREASURE_BOOK_COMPOSE_SUCC = "TreasureBookComposeSucc";
    #endregion

    #region 遁甲合成(逻辑交给EventModelTreasure模块)
    /// <summary>
    /// Showing the compose model on the right has a name of its own.
    /// </summary>
    public const string TREASURE_COMPOSE_RIGHT_SHOW_MODEL = "TreasureComposeRightShowModel";
    #endregion

    #region 攻城战(逻辑交给UserCityBattle模块)
    /// <summary>
    /// Occupy city query, battle, role query and set, battle times purchase, full guard city and
    /// guard exchange done are separate names.
    /// </summary>
    public const string STR_OCCUPY_CITY_QUERY = "strOccupyCityQuery";
    public const string STR_OCCUPY_BATTLE = "strOccupyBattle";
    public const string STR_OCCUPY_CITY_ROLE_QUERY = "strOccupyCityRoleQuery";
    public const string STR_OCCUPY_CITY_ROLE_SET = "strOccupyCityRoleSet";
    public const string STR_OCCUPY_BUY_BATTLE_TIMES = "strOccupyBuyBattleTimes";
    public const string STR_OCCUPY_CITY_GUARD_CITY_FULL = "strOccupyCityGuardCityFull";
    public const string STR_OCCUPY_CITY_GUARD_EXCHANGE_DONE = "strOccupyCityGuardExchangeDone";

    /// <summary> 开启挑战界面 </summary>
    public const string STR_OCCUPY_CITY_OPEN_CHALLENGE_PANEL = "str_occupy_city_open_challenge_panel";

    /// <summary> 清除CD </summary>
    public const string STR_OCCUPY_CITY_CLEAR_CD = "str_occupy_city_clear_cd";

    /// <summary> 从主界面统计数据 </summary>
    public const string STR_OCCUPY_CITY_MASTER_EVENT = "str_occupy_city_master_event";

    /// <summary> 挑战失败，时间不足 </summary>
    public const string STR_OCCUPY_CITY_PREFER_FAIL_TIME = "str_occupy_city_prefer_fail_time";

    /// <summary> 挑战失败 ，实力不足</summary>
    public const string STR_OCCUPY_CITY_PREFER_FAIL_FORCE = "str_occupy_city_prefer_fail_force";

    /// <summary> 挑战失败，cd时间不足</summary>
    public const string STR_OCCUPY_CITY_PREFER_FAIL_CD = "STR_OCCUPY_CITY_PREFER_FAIL_CD";
    #endregion

    #region VIP界面(逻辑交给UserVip模块)
    /// <summary>
    /// VIP page changes to VIP and to pay are separate; emoney change and VIP level-up playback are
    /// separate.
    /// </summary>
    public const string VIP_CHANGE_PAGE_VIP = "vipChangePageToVIP";
    public const string VIP_CHANGE_PAGE_PAY = "vipChangePageToPay";
    public const string PLAY_EMONEY_CHANGE = "playEmoneyChange";
    public const string PLAY_VIP_LV_UP = "playVipLvUp";
    #endregion

    #region 签到_登录(逻辑交给UserSign模块)
    /// <summary>
    /// Sign info update, monthly sign, monthly replenish and sign days info are four separate
    /// names.
    /// </summary>
    public const string UPDATE_SIGN_INFO = "UpdateSignInfo";
    public const string SIGN_MONTH_SIGN = "SignMonthSign";
    public const string SIGN_MONTH_REPLENISH = "SignMonthReplenish";
    public const string UPDATE_SIGN_DAYS_INFO = "UpdateSignDaysInfo";
    #endregion

    #region 热血档期_冲级活动(逻辑交给UserOperateActive模块)
    /** 操作活动 */
    public const string OPERATE_ACTIVE_JUMP_PAY = "strOperateActiveJumpPay";
    /// <summary>
    /// Page selection has a Layout9 variant whose value extends the plain one; rush shop day, query
    /// and requery are separate.
    /// </summary>
    public const string OPERATE_ACTIVE_PANEL_SELECT_PAGE = "strOperateActivePanelSelectPage";
    public const string OPERATE_ACTIVE_PANEL_SELECT_PAGE_LAYOUT9 = "strOperateActivePanelSelectPageLayout9";
    public const string OPERATE_ACTIVE_RUSH_SHOP_DAY = "strOperateActiveRushShopDay";
    public const string OPERATE_ACTIVE_RUSH_SHOP_QUERY = "strOperateActiveRushShopQuery";
    public const string OPERATE_ACTIVE_RUSH_SHOP_REQUERY = "strOperateActiveRushShopRequery";
    /// <summary>
    /// Luck draw circle by emoney and by coin are separate names; the values read "Cricle".
    /// </summary>
    public const string OPERATE_LUCK_DRAW_CRICLE_EMONEY = "strOperateLuckDrawCricleEmoney";
    public const string OPERATE_LUCK_DRAW_CRICLE_COIN = "strOperateLuckDrawCricleCoin";
    /// <summary>
    /// The awake box has its own name among the operate active names.
    /// </summary>
    public const string OPERATE_ACTIVE_AWAKE_BOX = "strOperateActiveAwakeBox";
    #endregion

    #region 7日狂欢(逻辑交给UserSevenCarnival模块)
    /// <summary>
    /// Seven carnival page select, toggle select and time-up values read "Canival".
    /// </summary>
    public const string SEVEN_CARNIVAL_PANEL_SELECT_PAGE = "strSevenCanivalPanelSelectPage";

    public const string SEVEN_CARNIVAL_PANEL_SELECT_TOGGLE = "strSevenCanivalPanelSelectToggle";

    public const string SEVEN_CARNIVAL_TIME_UP = "strSevenCanivalTimeUp";
    #endregion

    #region 百官默朝逻辑模块(逻辑交给ModelBGMZChoosePanel模块)
    /// <summary>
    /// Choosing a duplicate on the BGMZ panel is a single name.
    /// </summary>
    public const string BGMZ_CHOOSE_PANEL_CHOOSE_DUPLICATE = "BGMZChoosePanelChooseDuplicate";
    #endregion

    #region 军事副本主界面(逻辑交给LogicModelMilitrayDuplicateMainPanel模块)
    /// <summary>
    /// Military duplicate main panel UI update is one name.
    /// </summary>
    public const string STR_MILITRAY_DUPLICATE_MAIN_PANEL_UPDATE_UI = "strMilitrayDuplicateMainPanelUpdateUI";
    #endregion

    #region 兵团相关(逻辑交给UserMilitary)
    /** 历史最高关卡数 */
    public const string EVENT_QUERY_HISTORY_HIGHEST_RANK_DUPLICATE_STEP = "eventQueryHistoryHighestRankDuplicateStep";

    /*** 军事副本 */
    public const string EVENT_QUERY_MILITRAY_DUPLICATE_STEP = "eventQueryMilitrayDuplicateStep";
    /// <summary>
    /// Military duplicate reset and reset-time purchase success are separate; sweep is snake_case.
    /// </summary>
    public const string EVENT_MILITRAY_DUPLICATE_RESET = "eventMilitrayDuplicateReset";
    public const string EVENT_MILITRAY_DUPLICATE_BUY_RESET_TIME_SUCCESS = "eventMilitrayDuplicateBuyResetTimeSuccess";
    public const string EVENT_MILITRAY_DUPLICATE_SWEEP = "event_militray_duplicate_sweep";

    /*** 远征(逻辑交给UserExpedition模块)*/
    /** 重置远征 */
    public const string EVENT_RESET_EXPEDITION_DUPLICATE_STEP = "event_reset_expedition_duplicate_step";

    /** 获取对战列表 */
    public const string EVENT_QUERY_EXPEDITION_DUPLICATE_STEP = "event_query_expedition_duplicate_step";

    /** 扫荡 */
    public const string EVENT_SEWWP_EXPEDITION_DUPLICATE = "event_sewwp_expedition_duplicate";

    /** 查询其他玩家信息 */
    public const string EVENT_QUERY_EXPEDITION_OTHER_PLAYER_INFO = "event_query_expedition_other_player_info";


    /** 显示挑战信息界面 */
    public const string EVENT_SHOW_EXPEDITION_CHALLENGE_PANEL = "event_show_expedition_challenge_panel";

    /** 战功改变 */
    public const string EVENT_EXPEDITION_SCORE_CHANGE = "event_expedition_score_change";

    /** 军事战功宝箱面板 */
    public const string EVENT_SHOW_EXPEDITION_CHEST_PANEL_BASE = "event_show_expedition_chest_panel_base";
    /// <summary>
    /// The chest panel has a base and a full variant with separate values.
    /// </summary>
    public const string EVENT_SHOW_EXPEDITION_CHEST_PANEL_FULL = "event_show_expedition_chest_panel_full";

    #endregion

    #region 大地图主界面相关(逻辑交给UserBigMain模块)
    /// <summary>
    /// The big map panel UI update is snake_case.
    /// </summary>
    public const string STR_BIG_MAP_PANEL_UPDATE_UI = "str_big_map_panel_update_ui";

    /// <summary> 显示选择地图信息</summary>
    public const string EVENT_BIG_MAP_SHOW_SELECT_CITY_INFO = "event_big_map_show_select_city_info";

    /// <summary> 显示城池过滤 </summary>
    public const string EVENT_BIG_MAP_SHOW_CITY_FILTER = "event_big_map_show_city_filter";
    #endregion

    #region Artifact
    /// <summary>
    /// Artifact query, select, item click, unlock, refine and save successes, progress tip and
    /// refine effect finish are separate snake_case names.
    /// </summary>
    public const string EVENT_ARTIFACT_QUERY_SUCCESS = "event_artifact_query_success";
    public const string EVENT_ARTIFACT_SELECT = "event_artifact_select";
    public const string EVENT_ARTIFACT_CLICK_ITEM = "event_artifact_click_item";
    public const string EVENT_ARTIFACT_UNLOCK_SUCCESS = "event_artifact_unlock_success";
    public const string EVENT_ARTIFACT_REFINE_SUCCESS = "event_artifact_refine_success";
    public const string EVENT_ARTIFACT_SAVE_SUCCESS = "event_artifact_save_success";
    public const string EVENT_ARTIFACT_SHOW_PROGRESS_TIP = "event_artifact_show_progress_tip";
    public const string EVENT_ARTIFACT_REFINE_FX_FINISH = "event_artifact_refine_fx_finish";
    #endregion

    #region 功勋爵位
    /// <summary>
    /// Gong xun query and peerage buff drawing are separate; the jue wei change animation is
    /// separate again.
    /// </summary>
    public const string GONG_XUN_QUERY_EVENT = "GongXunQueryEvent";
    public const string DRAW_PEERAGE_BUFF_EVENT = "DrawPeerageBuffEvent";
    public const string ACT_GONG_XUN_JUE_WEI_CHANGE_ANIMATION = "ActGongXunJueWeiChangeAnimation";
    /// <summary>
    /// Privilege activation success value begins "act"; the privilege list sync, upgrade and
    /// selection change begin "str".
    /// </summary>
    public const string PEERAGE_PRIVILEGE_ACTIVE_SUCCESS = "actPeeragePrivilegeActiveSuccess";
    public const string STR_PRIVILAGE_LIST_SYNC = "strPrivilageListSync";
    public const string STR_PRIVILAGE_UPGRADE_SUCCESS = "strPrivilageUpgradeSuccess";
    public const string STR_CHANGE_PRIVILAGE_SELECT = "strChangePrivilageSelect";
    /// <summary>
    /// The peerage panel jumps to the salary and government pages are separate snake_case names.
    /// </summary>
    public const string PEERAGE_PANEL_JUMP_TO_SALARY_PAGE = "peerage_panel_jump_to_salary_page";
    public const string PEERAGE_PANEL_JUMP_TO_GOVERNMENT_PAGE = "peerage_panel_jump_to_government_page";
    #endregion

    /// <summary>
    /// Generals total force change and phalanx panel force change are separate names.
    /// </summary>
    public const string EVENT_GENERALS_TOTAL_FORCE_CHANGE = "event_generals_total_force_change";
    public const string PHALANX_PANEL_CHANGE_FORCE = "phalanx_panel_change_force";
    /// <summary>
    /// Shop item selection, battle role icon drag, hearsay message type change, city trade info,
    /// chapter award info sync, military list change and city task publish info and return are
    /// separate names.
    /// </summary>
    public const string STR_SELECT_SHOP_ITEM = "strSelectShopItem";
    public const string STR_BATTLE_ROLE_SELECT_DRAG_ROLE_ICON = "strBattleRoleSelectDrag";
    public const string STR_MAP_HEARSAY_MESSAGE_CHANGE_TYPE = "strEventMessageChangeType";
    public const string STR_CITY_TRADE_SHOW_INFO = "strCityTradeShowInfo";
    public const string STR_SYNC_CHAPTER_AWARD_INFO = "strSyncChapterAwardInfo";
    public const string STR_CHANGE_ROLE_MILITRAY_LIST = "strChangeRoleMilitrayList";
    public const string STR_CITY_TASK_PUBLISH_SHOW_TASK_INFO = "strCityTaskPublishShowTaskInfo";
    public const string STR_CITY_TASK_PUBLISH_RETURN_TO_LIST = "strCityTaskPublishReturnToList";
    /// <summary>
    /// The peerage panels clear value reads "Preerage".
    /// </summary>
    public const string STR_CLEAR_PEERAGE_PANELS = "strClearPreeragePanels";

    //经验道具
    public const string STR_USE_LEVEL_EXP_ITEM = "strUseLevelEXPItem";
    /// <summary>
    /// Level, military and artifact experience item uses are separate; role weapon and role
    /// military experience item names begin "useRole" without "str".
    /// </summary>
    public const string STR_USE_MILITRAY_EXP_ITEM = "strUseMilitrayEXPItem";
    public const string STR_USE_ARTIFACT_EXP_ITEM = "strUseArtifactEXPItem";
    /// <summary>
    /// Visual role level upgrade, item tip jump and help page visibility are separate.
    /// </summary>
    public const string STR_UPGRADE_VISUAL_ROLE_LEVEL = "strUpgradeVisualRoleLevel";
    public const string STR_ITEM_TIP_JUMP = "strItemTipJump";
    public const string STR_ITEM_TIP_CHANGE_HELP_PAGE_VISIBLE = "strItemTipChangeHelpPageVisible";
    /// <summary>
    /// Recharge buy item and its confirm are separate; the confirm value extends the plain one.
    /// </summary>
    public const string STR_RECHARGE_BUY_ITEM = "strRechargeBuyItem";
    public const string STR_RECHARGE_BUY_ITEM_CONFIRM = "strRechargeBuyItemConfirm";
    /// <summary>
    /// Treasure activity buff purchase is one name.
    /// </summary>
    public const string STR_TREASURE_ACTIVE_BUY_BUFF = "strTreasureActiveBuyBuff";
    public const string STR_USE_ROLE_WEAPON_EXP_ITEM = "useRoleWeaponEXPItem";
    public const string STR_USE_ROLE_MILIGRAY_EXP_ITEM = "useRoleMilitrayEXPItem";
    /// <summary>
    /// Role face loading, title change and state duplicate entry are separate; the title change
    /// value is snake_case.
    /// </summary>
    public const string EVENT_LOAD_ROLE_FACE = "eventLoadRoleFace";
    public const string EVENT_CHANGE_TITLE = "change_title_value";
    public const string EVENT_ENTER_STATE_DUPLICATE = "event_enter_state_duplicate";

    //奇门遁甲
    public const string STR_TREASURE_SYNC_DISPLAY_LIST = "strTreasureSyncDisplayList";
    /// <summary>
    /// Treasure display list sync, rank and type change, and their panel show names are separate.
    /// </summary>
    public const string STR_TREASURE_CHANGE_RANK = "strTreasureChangeRank";
    public const string STR_TREASURE_CHANGE_TYPE = "strTreasureChangeType";
    public const string STR_TREASURE_SHOW_RANK_CHANGE = "strTreasureShowRankChangePanel";
    public const string STR_TREASURE_SHOW_TYPE_CHANGE = "strTreasureShowTypeChangePanel";
    /// <summary>
    /// Composite and de-composite selection are separate; fast composite and composite help pages
    /// are separate.
    /// </summary>
    public const string STR_TREASURE_COMPOSITE_SELECT = "strTreasureCompositeSelect";
    public const string STR_TREASURE_DE_COMPOSITE_SELECT = "strTreasureDeCompositeSelect";
    public const string STR_TREASURE_SHOW_FAST_COMPOSITE_PAGE = "strTreasureShowFastCompositePage";
    public const string STR_TREASURE_SHOW_COMPOSITE_HELP_PAGE = "strTreasureShowCompositeHelpPage";
    /// <summary>
    /// Wash choose change and wash level tip are separate.
    /// </summary>
    public const string STR_TREASURE_WASH_CHANGE_CHOOSE = "strTreasureWashChangeChoose";
    public const string STR_SHOW_TREASURE_WASH_LEVEL_TIP = "strShowTreasureWashLevelTip";
    /// <summary>
    /// Inherit select page, select change and level tip are separate names.
    /// </summary>
    public const string STR_TREASURE_INHERIT_SHOW_SELECT = "strTreasureInheritShowSelectPage";
    public const string STR_TREASURE_INHERIT_CHANGE_SELECT = "strTreasureInheritChangeSelect";
    public const string STR_TREASURE_INHERIT_SHOW_LEV_TIP = "strTreasureInheritShowLevTipPage";

    //背包
    public const string BAG_CHANGE_RIGHT_INFO = "BagChangeRightInfo";
    /// <summary>
    /// Bag right info change and centre child selection change are separate.
    /// </summary>
    public const string BAG_CENTER_CHILD_CHANGE_SELECT = "BagCenterChildChangeSelect";
    /// <summary>
    /// Batch sell item differs from SELL_ITEM_BATCH declared earlier; the two values are
    /// "BatchSellItem" and "SellItemBatch".
    /// </summary>
    public const string BATCH_SELL_ITEM = "BatchSellItem";

    //爵位
    public const string STR_PEERAGE_UPGRADE_LEVEL = "strPeerageUpgradeLevel";
    /// <summary>
    /// Peerage level upgrade, condition jump, auto close, function open tip and condition tip panel
    /// show are separate names.
    /// </summary>
    public const string STR_PEERAGE_CONDITION_JUMP = "strPeerageConditionJump";
    public const string STR_PEERAGE_AUTO_CLOSE = "strPeerageAutoClose";
    public const string STR_PEERAGE_SHOW_FUN_OPEN_TIP = "strPeerageShowFunOpenTip";
    public const string STR_PEERAGE_CONDITION_TIP_SHOW = "strPeerageConditionTipPanelShow";
    public const string STR_PEERAGE_SHOW_PRIVILEGE_TIP_PANEL = "stPeerageShowPrivilegeTipPanel";

    //战斗HUD
    public const string EVENT_FIGHT_HUD_BATTLE_FIELD_BUFF_ANIM_FINISH = "event_fight_hud_battle_field_buff_anim_finish";
    /// <summary>
    /// The BGZ info animation finish and battlefield buff icon load success are separate snake_case
    /// fight HUD names.
    /// </summary>
    public const string EVENT_FIGHT_HUD_BGZ_INFO_ANIM_FINISH = "event_fight_hud_bgz_info_anim_finish";
    public const string EVENT_FIGHT_HUD_BATTLE_FIELD_BUFF_ICON_LOAD_SUCCESS = "event_fight_hud_battle_field_buff_icon_load_success";
    /// <summary>
    /// The battle mask UI has a show and hide pair.
    /// </summary>
    public const string EVENT_FIGHT_HUD_BATTLE_MASK_UI_SHOW = "event_fight_hud_battle_mask_ui_show";
    public const string EVENT_FIGHT_HUD_BATTLE_MASK_UI_HIDE = "event_fight_hud_battle_mask_ui_hide";

    //坐骑
    public const string STR_MOUNT_QUERY = "strMountQuery";
    /// <summary>
    /// Mount query, state set, select, appearance refresh, get success and dot setting are separate
    /// names.
    /// </summary>
    public const string STR_MOUNT_SET_STATE = "strMountSetState";
    public const string STR_MOUNT_SELECT = "strMountSelect";
    public const string STR_MOUNT_REFRESH_APPEARANCE = "strMountRefreshAppearance";
    public const string STR_MOUNT_GET_SUCCESS = "strMountGetSuccess";
    public const string STR_MOUNT_SET_DOT = "strMountSetDot";

    /// <summary>
    /// Force rank spend refresh, phalanx attribute panel and phalanx fight set are separate.
    /// </summary>
    public const string STR_FORCERANK_SPEND_REFRESH = "strForceRankSpendRefresh";
    public const string STR_PHALANX_SHOW_ATTR_PANEL = "strPhalanxShowAttrPanel";
    public const string STR_PHALANX_SET_FIGHT = "strPhalanxSetFight";

    //百官默朝
    public const string ACT_BGMZ_ALREADY_QUERY = "strActBGMZreadyQuery";
    /// <summary>
    /// BGMZ fight, sweep, duplicate notify and luck draw log query begin "strActBGMZ"; the buy time
    /// success value begins "actBGMZ".
    /// </summary>
    public const string ACT_BGMZ_FIGHT = "strActBGMZFight";
    public const string ACT_BGMZ_SWEEP = "strActBGMZSweep";
    public const string ACT_BGMZ_NOTIFY_DUPLICATE = "strActBGMZNotifyDuplicate";
    public const string ACT_BGMZ_QUERY_LUCKY_DRAW_LOG = "strActBGMZQueryLuckyDrawLog";
    public const string ACT_BGMZ_BUY_TIME_SUCCESS = "actBGMZBuyTimeSuccess";

    /// <summary>
    /// Channel sync and the common buy update are separate; the latter is snake_case.
    /// </summary>
    public const string STR_CHANNEL_SYNC = "strChannelSync";
    public const string COMMON_BUY_UPDATE = "common_buy_update";

    #region 寻宝玩法(逻辑交给UserItemDig里面的消息)
    /// <summary>
    /// The dig button click value spells Click while the field reads CLIKC.
    /// </summary>
    public const string STR_DIG_CLIKC_DIGBTN = "strDigClickDigBtn";
    /// <summary>
    /// Dig mine player query, revenge query and rob CD time are separate; mine progress begin and
    /// end are a separate pair.
    /// </summary>
    public const string STR_DIG_QUERY_MIN_PLAYER = "strDigQueryMinPlayer";
    public const string STR_DIG_QUERY_MIN_REVENGE = "strDigQueryMinRevenge";
    public const string STR_DIG_ROB_CDTIME = "strDigRobCDTime";
    public const string STR_MIN_PROGRESS_BEGIN = "strMinProgressBegin";
    public const string STR_MIN_PROGRESS_END = "strMinProgressEnd";
    #endregion

    #region 家族烽火相关
    ///<summary>
    /// 有新的一天
    /// </summary>
    public const string EVENT_ON_NEW_DAY = "event_on_new_day";
    /// <summary>
    /// Family fire award is snake_case and separate from the corps family fire on and off names.
    /// </summary>
    public const string EVENT_FAMILY_FIRE_AWARD = "event_family_fire_award";
    #endregion

    #region 游侠录NPC帖子事件列表信息
    ///<summary>
    ///游侠录更新指定NPC帖子事件信息
    /// </summary>
    public const string STR_WORLD_MONSTER_NPC_STATE_SYNC = "strWorldMonsterNpcStateSync";

    ///<summary>
    ///游侠录移除帖子
    /// </summary>
    public const string STR_WORLD_MONSTER_NPC_REMOVE = "strWorldMonsterNpcRemove";
    ///<summary>
    ///游侠录更新帖子列表
    /// </summary>
    public const string STR_WORLD_MONSTER_NPC_UPDATE_LIST = "strWorldMonsterNpcUpdateList";

    ///<summary>
    ///游侠录活动开始
    /// </summary>
    public const string STR_WORLD_MONSTER_ACTIVIFY_STAR = "strWorldMonsterActivifyStart";

    ///<summary>
    ///游侠录活动结束
    /// </summary>
    public const string STR_WORLD_MONSTER_ACTIVIFY_END = "strWorldMonsterActivifyEnd";

    ///<summary>
    ///游侠录更新下一次战斗时间
    /// </summary>
    public const string STR_WORLD_MONSTER_BATTLE_CDTIME_SYNC = "strWorldMonsterBattleCDTimeSync";

    ///<summary>
    ///去游侠录
    /// </summary>
    public const string STR_WORLD_MONSTER_GO = "strWorldMonsterGo";

    ///<summary>
    ///游侠录传送完成
    /// </summary>
    public const string STR_WORLD_MONSTER_GO_COMPLETE = "strWorldMonsterGoComplete";

    ///<summary>
    ///游侠录下一步
    /// </summary>
    public const string STR_WORLD_MONSTER_NEXT_STEP = "strWorldMonsterNextStep";


    #endregion

    #region 归真录相关
    /// <summary>
    /// Guizhen weapon and role success are separate names.
    /// </summary>
    public const string EVENT_GUIZHEN_WEAPON_SUCCESS = "eventGuizhenWeaponSuccess";
    public const string EVENT_GUIZHEN_ROLE_SUCCESS = "eventGuizhenRoleSuccess";
    #endregion

    #region 家族烽火战争事件
    /// <summary>
    /// Declaring a corps war is a snake_case name, separate from the guild war tower names.
    /// </summary>
    public const string EVENT_CORPS_DECLARE_WAR = "event_corps_declare_war";
    ///<summary>
    ///站台无人驻守，进入战斗失败
    /// </summary>
    public const string EVENT_GUILD_WAR_ATTACK_TOWER_FAIL_NO_DEFENDER = "event_guild_war_attack_tower_fail_no_defender";
    #endregion

    #region 家族烽火战城池界面跳转到城池界面
    /// <summary>
    /// All-castles and single-castle list info queries are separate; the single value contains
    /// "single" twice.
    /// </summary>
    public const string EVENT_QUERY_CORPS_ALL_CASTLES_LIST_INFO = "event_query_corps_all_castles_list_info";

    public const string EVENT_QUERY_SINGLE_CORPS_SINGLE_CASTLES_LIST_INFO = "event_query_single_corps_single_castles_list_info";
    #endregion

    #region 家族烽火关于站台界面信息
    ///<summary>
    ///查询武将血量成功
    /// </summary>
    public const string EVENT_QUERY_GUARD_WAR_GENERALS_HP_SUCCESS = "event_query_guard_war_generals_hp_success";
    ///<summary>
    ///查询单个塔的守卫者成功
    /// </summary>
    public const string EVENT_QUERY_GUILD_WAR_SINGLE_TOWER_GUARD = "event_query_guild_war_single_tower_guard";
    ///<summary>
    ///查询自己守卫的站台成功
    /// </summary>
    public const string EVENT_QUERY_GUARD_WAR_MY_ALL_GUARD = "event_query_guard_war_my_all_guard";
    ///<summary>
    ///更新城池守卫界面
    /// </summary>
    public const string EVENT_UPDATE_GUILD_WAR_SINGLE_TOWER_GUARD = "event_update_guild_war_single_tower_guard";
    #endregion

    #region 关于武将增兵成功
    /// <summary>
    /// Setting and retreating battle generals each have a success name; their failure names are
    /// declared further down, each with its own value.
    /// </summary>
    public const string EVENT_SET_GUILD_WAR_BATTLE_GENERALS_SUCCESS = "event_set_guild_war_battle_generals_success";

    public const string EVENT_RETREAT_GUILD_WAR_BATTLE_GENERALS_SUCCESS = "event_retreat_guild_war_battle_generals_success";
    #endregion

    #region 关于武将增兵失败
    /// <summary>
    /// Retreat failure, set failure and the not-owner failure are separate events, so a listener
    /// for one failure does not see the others.
    /// </summary>
    public const string EVENT_RETREAT_GUILD_WAR_BATTLE_GENERALS_FAIL = "event_retreat_guild_war_battle_generals_fail";

    public const string EVENT_SET_GUILD_WAR_BATTLE_GENERALS_FAIL = "event_set_guild_war_battle_generals_fail";

    public const string EVENT_SET_CORPS_BATTLE_GENERALS_NOT_OWNER_FAIL = "event_set_corps_battle_generals_not_owner_fail";
    #endregion

    #region 关于总榜信息
    /// <summary>
    /// The guild war score board and player score board queries are separate successes.
    /// </summary>
    public const string EVENT_QUERY_GUILD_WAR_SCORE_BOARD_SUCCESS = "event_query_guild_war_score_board_success";
    #endregion

    #region 关于个人榜信息
    public const string EVENT_QUERY_GUILD_WAR_PLAYER_SCORE_BOARD_SUCCESS = "event_query_guild_war_player_score_board_success";

    /// <summary>
    /// The guild war over broadcast is one name.
    /// </summary>
    public const string EVENT_BROADCAST_GUILD_WAR_OVER = "event_broadcast_guild_war_over";
    #endregion

    /// <summary>
    /// The tower brief info query is one name.
    /// </summary>
    public const string EVENT_QUERY_GUILD_WAR_TOWER_BRIEF_INFO = "event_query_guild_war_tower_brief_info";

    #region 家族总攻界面
    ///<summary>
    /// 标示
    /// </summary>
    public const string EVENT_GUILD_WAR_MAP_SET_FLAG = "event_guild_war_map_set_flag";
    ///<summary>
    /// 出推兵
    /// </summary>
    public const string EVENT_GUILD_WAR_MAP_SHOW_COMMAND = "event_guild_war_map_show_command";

    /// <summary>
    /// The tower owner change name is separate from the tower attack and defend command and mark
    /// names.
    /// </summary>
    public const string EVENT_GUILD_WAR_TOWER_OWNER_CHANGE = "event_guild_war_tower_owner_change";

    /// <summary>
    /// 出推兵
    /// </summary>
    public const string EVENT_GUILD_WAR_ATTACK_TOWER_COMMAND = "event_guild_war_attack_tower_command";

    /// <summary>
    /// 标志推地图推兵
    /// </summary>
    public const string EVENT_GUILD_WAR_MAP_MARK_TOWER_ATTACK = "event_guild_war_map_mark_tower_attack";

    /// <summary>
    /// 标示
    /// </summary>
    public const string EVENT_GUILD_WAR_DEFEND_TOWER_COMMAND = "event_guild_war_defend_tower_command";

    /// <summary>
    /// Marking a tower to defend differs from marking one to attack; each map mark has its own
    /// value.
    /// </summary>
    public const string EVENT_GUILD_WAR_MAP_MARK_TOWER_DEFEND = "event_guild_war_map_mark_tower_defend";

    /// <summary>
    /// 战报
    /// </summary>
    public const string EVENT_GUILD_WAR_RECEIVE_BATTLE_REPORT = "event_guild_war_receive_battle_report";
    #endregion

    #region 家族烽火相关界面的展示
    ///<summary>
    ///展示城池相关信息
    /// </summary>
    public const string EVENT_SHOW_CASTLE_INFO = "event_show_castle_info";

    ///<summary>
    ///显示
    /// </summary>
    public const string EVENT_SHOW_GUILD_WAR_JOINT_PANEL = "event_show_guild_war_joint_panel";

    ///<summary>
    ///选择城池数据
    /// </summary>
    public const string EVENT_SELECT_CASTLE_ITEM = "event_select_castle_item";

    ///<summary>
    ///显示站台挑战页面
    /// </summary>
    public const string EVENT_SHOW_GUILD_WAR_TOWER_PANEL = "event_show_guild_war_tower_panel";
    #endregion

    #region 站台挑战界面相关操作

    /// <summary>
    /// Selecting a role item and temporary down and up role moves on the guard panel are separate
    /// names.
    /// </summary>
    public const string EVENT_GUILD_WAR_GUARD_PANEL_SELECT_ROLE_ITEM = "event_guild_war_guard_panel_select_role_item";

    public const string EVENT_GUILD_WAR_GUARD_PANEL_TMP_DOWN_ROLE = "event_guild_war_guard_panel_tmp_down_role";

    public const string EVENT_GUILD_WAR_GUARD_PANEL_TMP_UP_ROLE = "event_guild_war_guard_panel_tmp_up_role";
    #endregion

    #region 家族烽火相关界面的三个页面切换
    ///<summary>
    ///呈现站台挑战页面
    /// </summary>
    public const string EVENT_SHOW_GUILD_WAR_ARMY_ATTACK_PAGE = "event_show_guild_war_army_attack_page";

    /// <summary>
    /// 无人守卫
    /// </summary>
    public const string EVENT_SHOW_GUILD_WAR_ARMY_DEFEND_NOT_GUARD_PAGE = "event_show_guild_war_army_defend_not_guard_page";

    /// <summary>
    /// 有人守卫页面
    /// </summary>
    public const string EVENT_SHOW_GUILD_WAR_ARMY_DEFEND_GUARD_PAGE = "event_show_guild_war_army_defend_guard_page";

    #endregion

    #region 家族烽火data数据中心相关事件
    /// <summary>
    /// The guild war HUD main panel UI load completion and the move to a tower are separate names.
    /// </summary>
    public const string EVENT_LOAD_COMPLETE_GUILD_WAR_HUD_MAIN_PANEL_UI = "event_load_complete_guild_war_hud_main_panel_ui";

    public const string EVENT_MOVE_TO_GUILD_WAR_TOWER = "event_move_to_guild_war_tower";
    #endregion

    #region 商会邀请(逻辑交给UserCorps模块)
    /// <summary>
    /// The corps invite sync has a value beginning "strCorp".
    /// </summary>
    public const string STR_CORP_INVITE_SYNC = "strCorpInviteSync";
    #endregion

    #region 家族解散结束后
    /// <summary>
    /// 家族解散结束
    /// </summary>
    public const string STR_FAMILY_DELATE_END = "strFamilyDelateDed";
    #endregion

    #region 大地图抽奖页面
    /// <summary>
    /// 活动的查询逻辑交给UserALotteryCtrl
    /// </summary>
    public const string ACTIVITY_LOTTERY_QUERY = "activityLotteryQuery";

    /// <summary>
    /// 活动页面抽奖界面
    /// </summary>
    public const string ACTIVITY_LOTTERY = "activityLottery";
    /// <summary>
    /// 活动页面抽奖界面
    /// </summary>
    public const string ACTIVITY_LOTTERY_FINISH = "activityLotteryFinish";
    #endregion

    #region 军团红包界面(逻辑交给logic_model_corp_red_packet)
    /// <summary>
    /// Red packet rate selection is one name, apart from the red packet query, split and pay names.
    /// </summary>
    public const string STR_CORP_RED_PACKET_SELECT_RATE = "strCorpRedPacketSelectRate";
    #endregion

    #region 军团红包(logic_event_corp_red_packet)
    /// <summary>
    /// Mine and corps red packet queries are separate successes; split list and pay are separate
    /// names.
    /// </summary>
    public const string STR_CORP_RED_PACKET_QUERY_MINE_SUCCESS = "strCorpRedPacketQueryMineSuccess";
    public const string STR_CORP_RED_PACKET_QUERY_CORPS_SUCCESS = "strCorpRedPacketQueryCorpsSuccess";
    public const string STR_CORP_RED_PACKET_SPLIT_LIST = "strCorpRedPacketSplitList";

    public const string STR_CORP_RED_PACKET_ACT_PAY = "strCorpRedPacketActPay";
    #endregion

    #region 军团拍卖
    /// <summary>
    /// Auction item list, price change, single and plain auction actions, log list and bonus update
    /// are separate; the bonus value reads "AuctionAuctionBonus".
    /// </summary>
    public const string STR_CORP_AUCTION_ITEM_LIST = "strCorpAuctionItemList";
    public const string STR_CORP_AUCTION_PRICICE_CHANGE = "strCorpAuctionPriceChange";
    public const string STR_CORP_AUCTION_ACT_AUCTION_ONCE = "strCorpAuctionActAutionOnce";
    public const string STR_CORP_AUCTION_ACT_AUCTION = "strCorpAuctionActAuction";
    public const string STR_CORP_AUCTION_LOG_LIST = "strCorpAuctionLogList";
    public const string STR_CORP_AUCTION_UPDATE_BONUS = "strCorpAuctionAuctionBonus";
    #endregion

    /// <summary>
    /// 失败之后提示信息
    /// </summary>
    public const string STR_HUD_FAIL_REMIND = "strHUDfailRemind";

    #region 滑动副本大地图(逻辑交给UserDuplicateMap)
    /// <summary>
    /// 滑动副本地图
    /// </summary>
    public const string SCROLL_DUPLICATE_MAP = "ScrollDuplicateMap";

    /// <summary>
    /// 可以开始移动副本地图
    /// </summary>
    public const string CLICK_DUPLICATE_CENTER = "ClickDuplicateCenter";

    /// <summary>
    /// 改变显示节点
    /// </summary>
    public const string CHANGE_SHOW_CHAPTER_ID = "ChangeShowChapterID";

    /// <summary>
    /// 预加载副本地图完成
    /// </summary>
    public const string PRE_LOAD_DUPLICATE_MAP_COMPLETE = "PreLoadDuplicateMapComplete";

    /// <summary>
    /// 副本地图加载完成
    /// </summary>
    public const string LOAD_DUPLICATE_MAP_COMPLETE = "LoadDuplicateMapComplete";

    /// <summary>
    /// 结束扫荡
    /// </summary>
    public const string FINISH_DUPLICATE_WIPE = "FinishDuplicateWipe";

    /// <summary>
    /// The duplicate wipe action mask hide name has no summary, unlike its neighbours, and its
    /// value has no "str" prefix.
    /// </summary>
    public const string DUPLICATE_HIDE_WIPE_ACTION_MASK = "DuplicateHideWipeActionMask";

    /// <summary>
    /// 购买精英副本次数 
    /// </summary>
    public const string BUY_ESSENCE_FIGHT_TIMES = "BuyEssenceFightTimes";

    /// <summary>
    /// 精英副本和普通副本模式切换
    /// </summary>
    public const string CHANGE_NORMAL_OR_ESSENCE_MODEL = "ChangeNormalOrEssenceModel";

    /// <summary>
    /// 副本界面相应模式切换
    /// </summary>
    public const string CHANGE_DUPLICATE_BY_DUPLICATE_MODEL = "ChangeDuplicateByDuplicateModel";

    /// <summary>
    /// 切换副本层
    /// </summary>
    public const string START_CHANGE_DUPLICATE_MODEL_ACTION = "StartChangeDuplicateModelAction";

    /// <summary>
    /// 副本显示状态改变
    /// </summary>
    public const string CHANGE_DUPLICATE_SHOW_STATUS = "ChangeDuplicateShowStatus";

    /// <summary>
    /// 更改精英副本的剩余次数
    /// </summary>
    public const string UPDATE_ESSENCE_LEFT_TIMES = "UpdateEssenceLeftTimes";

    /// <summary>
    /// 检测副本状态
    /// </summary>
    public const string CHECK_DUPLICATE_STATUS = "CheckDuplicateStatus";
    #endregion
}
