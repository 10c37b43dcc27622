/*
 * Drives the 3D character models shown behind the UI: a row of up to three HUD heroes, one
 * featured model shared by many screens, a top dialogue portrait, a bottom first-load model and a
 * mount. Everything is driven by named events registered in Awake and removed in OnDestroy. Each
 * show handler stores the ids it was sent, activates the panel and the matching avatar camera,
 * places that camera, then calls a CheckAndCreate method, which either re-poses the existing model
 * when its visual ID is unchanged or destroys the holder object and starts a fresh model loader.
 * When a load finishes, OnFightRoleModelLoader matches the stored loader number and visual ID,
 * picks up the Animator and adds effects or an intro sequence. nRoleAvatarSingleType records which
 * screen owns the featured model, and it selects the lighting, the layout entries and the
 * behaviour after loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// RoleAvatarPanel.
/// </summary>
public class RoleAvatarPanel : MonoBehaviour
{
	// UI Model View is at Depth 5
	const int NORMAL_CAMERA_DEPTH = 5;
	// like Open Show Avatar is at Depth 11
	const int TOP_CAMERA_DEPTH = 11;
	// time main  move
	const float MAIN_HUD_ROLE_MOVE_TIME = 0.6f;
	// max role num
	const int MAX_ROLE_HERO_AMOUNT = 3;
	// bInitRolePos bool
	bool bInitRolePos = false;
	// avatar camera
	GameObject objHeroBottomAvatarCamera = null;
    /// <summary>
    /// The bottom, middle and top avatar cameras are fetched once in Awake from CUIManager. Each
    /// GameObject is kept next to its Camera so the object can be toggled and the component
    /// adjusted.
    /// </summary>
    Camera cameraBottomAvatar = null;
    GameObject objHeroAvatarCamera = null;
	/// <summary>
	/// The single-model show handlers set cameraAvatar.depth to NORMAL_CAMERA_DEPTH or
	/// TOP_CAMERA_DEPTH. The hide handlers put it back to NORMAL_CAMERA_DEPTH, so a screen that
	/// raised it does not leave it raised.
	/// </summary>
	Camera cameraAvatar = null;
	GameObject objHeroTopAvatarCamera = null;
	Camera cameraTopAvatar = null;
	// Layer.
	int nUIBottomAvaterLayer = 0;
	/// <summary>
	/// Layer numbers are resolved by name in Awake and stay 0 before that. The HUD layer is used
	/// for the three-slot heroes, the avatar layer for the single model, the mount and their
	/// effects, the top layer for the dialogue portrait and the bottom layer for the first-load
	/// model. LayerMask.NameToLayer returns -1 for a name that is not defined in the project.
	/// </summary>
	int nUIAvaterLayer = 0;
	int nUIHUDAvaterLayer = 0;
	int nUITopAvatarLayer = 0;
	// index cur
	int nIndexCur = 0;
	// index target
	int nIndexTarget = 0;
	// bool avatar move
	bool bSelectAvaterMove = false;

    // 初始载入形象 begin
    GameObject objHeroBottom = null;
    /// <summary>
    /// Stays null until OnFightRoleModelLoader finds the child named "animator" under the newly
    /// loaded bottom model.
    /// </summary>
    Animator animatorBottom = null;
	/// <summary>
	/// The requested visual ID comes from the show event; nRoleVisualIDBottom is the ID actually
	/// built. When the two are equal, the existing model is re-posed instead of reloaded.
	/// OnHideAvaterBottomFirstLoad does nothing while the requested ID is still 0.
	/// </summary>
	int nRoleVisualIDBottomFirstLoad = 0;
	int nRoleVisualIDBottom = 0;
	/// <summary>
	/// Holds the loader number of the pending bottom load. It is zeroed after the first matching
	/// completion, so a later completion event with the same number and visual cannot restart the
	/// timer again.
	/// </summary>
	int nRoleLoaderNoBottom = 0;
    /// <summary>
    /// Started with fDisappearTime when the bottom model finishes loading, or when an unchanged
    /// model is shown again. Update hides the bottom model once TimeOver reports true.
    /// </summary>
    CTimer timerBottomFirstLoad = new CTimer();
    float fDisappearTime = 3f;
    /// <summary>
    /// Each camera group has its own position along x: zero for the HUD row, 10000 for the single
    /// and top cameras, and 20000 for the bottom camera.
    /// </summary>
    readonly Vector3 vPosHeroBottomCameraInit = new Vector3(20000f, 0f, 0f);
    readonly Vector3 vEulerAnglesBottomAvatarCamera = new Vector3(11.7f, 0f, 0.0f);
    // 初始载入形象 end

#region UI Avatar
    public class RoleHero
    {
		/// <summary>
		/// Starts at -1, so the first CheckAndCreateHeroAvatar for a slot never matches and always
		/// builds. After a rebuild it holds the role ID from the battle list; 0 there leaves the
		/// slot with an empty holder.
		/// </summary>
		public long nRoleID = -1;
		/// <summary>
		/// Created under CUIManager's HUD role root, with objShadow as its child. Destroying
		/// objHero therefore also removes the shadow, which is why both references are cleared
		/// together.
		/// </summary>
		public GameObject objHero = null;
		public GameObject objShadow = null;
		/// <summary>
		/// Assigned only by OnFightRoleModelLoader. While it is null, the slot counts as still
		/// loading, and CheckAndCreateHeroAvatar rebuilds the slot instead of re-posing it.
		/// </summary>
		public Animator animator = null;
		/// <summary>
		/// Time of the last idle-animation roll for this slot. PlayHeroAnimatorAct waits
		/// SECOND_UPDATE_LIMIT_TIME between rolls.
		/// </summary>
		public float fLastUpdateTime = 0f;
		/// <summary>
		/// Holds the skin visual when a skin config exists, otherwise the role type's visual. The
		/// completion event must carry this ID for the load to be accepted.
		/// </summary>
		public int nRoleVisualIDRole = 0;
		public int nRoleVisualEffectID = 0;
		/// <summary>
		/// Number from CreateInitID for the pending load of this slot. It is matched together with
		/// the visual ID in OnFightRoleModelLoader.
		/// </summary>
		public int nRoleLoaderNo = 0;
	}
	/// <summary>
	/// Slot transforms cached from CUIManager. Index 0 is where the selected hero stands and
	/// indices 1 and 2 hold the other two. They are filled lazily by GetHeroPosByIndex or
	/// GetHeroEulerAnglesByIndex.
	/// </summary>
	Vector3[] vPosHeroIndex = new Vector3[MAX_ROLE_HERO_AMOUNT];
	Vector3[] vEulerAnglesHero = new Vector3[MAX_ROLE_HERO_AMOUNT];
	/// <summary>
	/// Position the middle avatar camera takes when the HUD row is shown.
	/// </summary>
	readonly Vector3 vPosHeroCameraInit = Vector3.zero;
#endregion

#region UI Singel
	/// <summary>
	/// Throttle timestamp for the single model's idle cross-fade. It is reset to 0 on hide, so the
	/// first roll after a new show is not delayed.
	/// </summary>
	float fLastUpdateTimeSingle = 0f;
	// AvatarType in GeneralPanel
	int nRoleAvatarSingleType = 0;
	// singel open show
	bool bSingleOpenShow = false;
    /// <summary>
    /// One holder shared by every single-model screen. When the model changes, it is destroyed and
    /// replaced with a fresh empty object instead of being emptied, so any reference taken earlier
    /// goes stale.
    /// </summary>
    GameObject objHeroSingle = null;
	Animator animatorSingle = null;
	/// <summary>
	/// Role type of the single model currently built. It is 0 for bosses, the artifact and other
	/// screens that send only a visual ID. Stand-sound lookups use it.
	/// </summary>
	int nRoleTypeIDSingle = 0;
	/// <summary>
	/// Visual ID actually built into objHeroSingle. Every CheckAndCreate method compares it with
	/// the newly requested visual to choose between re-posing and reloading.
	/// </summary>
	int nRoleVisualIDSingle = 0;
	int nRoleVisualEffectIDSingle = 0;
	/// <summary>
	/// Loader number of the pending single-model load, matched in OnFightRoleModelLoader.
	/// </summary>
	int nRoleLoaderNoSingle = 0;
	/// <summary>
	/// Type and skin shared by three events: the open, appearance and accumulation-pay screens.
	/// Whichever of these fired last decides what the next build of those screens shows.
	/// </summary>
	int nRoleTypeIDSingleSelect = 0;
	int nRoleSkinIDSingleSelect = 0;
	/// <summary>
	/// Camera placement used by every single-model show handler and by the mount.
	/// </summary>
	readonly Vector3 vPosHeroSingleCameraInit = new Vector3(10000f, 0f, 0f);
    readonly Vector3 vEulerAnglesSingleAvatarCamera = new Vector3(11.7f, 0f, 0f);
    #endregion

#region UI Single Other Avatar
    /// <summary>
    /// Type and skin sent by the "other" screen; the skin visual wins when a skin config exists.
    /// </summary>
    int nRoleTypeIDSingleOther = 0;
	int nRoleSkinIDSingleOther = 0;
	#endregion

#region UI Single LuckyDraw Avatar
	/// <summary>
	/// Lucky-draw role type. Only the type's own visual is used; no skin lookup is done.
	/// </summary>
	int nRoleTypeIDSingleLuckyDraw = 0;
    #endregion

#region UI Single Army Avatar
    /// <summary>
    /// Army role type, resolved without a skin lookup.
    /// </summary>
    int nRoleTypeIDSingleArmy = 0;

	/// <summary>
	/// Unlike the type IDs above, the boss events send a visual ID, which is loaded directly
	/// without any config lookup.
	/// </summary>
	int nRoleVisualIDSingleBoss = 0;
    #endregion

#region UI Single NewbieGuide Avatar
	/// <summary>
	/// Newbie-guide role type. It can also act as the avatar layout type; see
	/// CheckAndCreateHeroAvatarSingleNewbieGuide.
	/// </summary>
	int nRoleTypeIDSingleNewbieGuide = 0;
	#endregion

#region UI Single FirstPay Avatar
    /// <summary>
    /// First-pay role type, resolved without a skin lookup.
    /// </summary>
    int nRoleTypeIDSingleFirstPay = 0;
    #endregion

#region UI Single ContinueLogin Avatar
	/// <summary>
	/// Continue-login role type, resolved without a skin lookup.
	/// </summary>
	int nRoleTypeIDSingleContinueLogin = 0;

	#endregion

#region World Boss
 	/// <summary>
 	/// World-boss visual ID, loaded directly; SetRoleAvatarSingleType switches to low lighting for
 	/// this type.
 	/// </summary>
 	int nRoleVisualIDSingleWorldBoss = 0;
	  
 	/// <summary>
 	/// Visual and effect IDs come from parameters 0 and 1 of the same event and are applied
 	/// together on rebuild.
 	/// </summary>
 	int nRoleVisualIDSingleMiliDupBoss = 0;
 	int nRoleVisualEffectIDSingleMiliDupBoss = 0;

	#endregion   

#region corporeZone Boss
	// corp res boss,
	int nRoleVisualIDSingleCorpResBoss = 0;
	/// <summary>
	/// Effect ID sent alongside the corp-res boss visual as parameter 1.
	/// </summary>
	int nRoleVisualEffectIDSingleCorpResBoss = 0;
#endregion

#region GeneralMapAvater
    /// <summary>
    /// Type and skin for the general-map screen, which replays the open show like the open screen.
    /// </summary>
    int nRoleTypeIDSingleGeneralMapAvater = 0;
    int nRoleSkinIDSingleGeneralMapAvater = 0;
    #endregion

#region Mount Artifact Single Avatar
    // single artifact
    int nArtifactTypeIDSingleSelect = 0;
    /// <summary>
    /// Copied from the artifact config's nVisualID and nEffectID. The effect is attached only after
    /// the artifact intro finishes.
    /// </summary>
    int nArtifactVisualIDSingleArtifact = 0;
    int nArtifactVisualEffectIDSingleArtifact = 0;

	/// <summary>
	/// City-guard visual and effect IDs, sent by the CountryLord event.
	/// </summary>
	int nRoleVisualIDSingleCityGuard = 0;
	int nRoleVisualEffectIDSingleCityGuard = 0;

	/// <summary>
	/// World-newbie-guide role type, resolved without a skin lookup.
	/// </summary>
	int nRoleTypeIDSingleWorldNewbieGuide = 0;

	/// <summary>
	/// Mystery-shop visual ID; it is loaded with no effect.
	/// </summary>
	int nRoleVisualIDSingleMySteryShop = 0;

	//Change
	int nRoleTypeIDSingleChangeGeneralSkin = 0;
	/// <summary>
	/// Type and skin for the skin-change screen, kept apart from the shared Select fields.
	/// </summary>
	int nRoleSkinIDSingleChangeGeneralSkin = 0;

    // weapon
    GameObject objRoleWeapon = null;
    int nRoleWeaponVisualID = 0;
    // mount
    GameObject objRoleMount = null;
    /// <summary>
    /// Visual ID for the mount; each mount show rebuilds the mount holder with it.
    /// </summary>
    int nMountVisualIDSingleSelect = 0;
    #endregion

	#region UI Top Bottom Dialogue Avatar
    /// <summary>
    /// Holder for the dialogue portrait, recreated whenever its visual changes or the dialogue is
    /// hidden.
    /// </summary>
    GameObject objHeroTop = null;
    Animator animatorTop = null;
    /// <summary>
    /// nRoleVisualIDTop is the visual built and nRoleLoaderNoTop its pending load. When the
    /// requested dialogue visual equals the built one, the portrait is only re-posed.
    /// </summary>
    int nRoleVisualIDTop = 0;
	int nRoleLoaderNoTop = 0;

	// top
	int nRoleVisualIDTopDialogue = 0;
	/// <summary>
	/// Chooses the default position and the facing of the portrait. The event sets it on every
	/// show.
	/// </summary>
	bool bTopDialogueLeft = true;
	/// <summary>
	/// Resolved on every dialogue show: a zero vector from the event falls back to vHeroScale and
	/// to the side's default position.
	/// </summary>
	Vector3 vScaleTopDialogue = Vector3.zero;
	Vector3 vPosTopDialogue = Vector3.zero;
	/// <summary>
	/// Default dialogue scale of 320 on every axis, used when the event sends a zero scale.
	/// </summary>
	readonly Vector3 vHeroScale = new Vector3(320f, 320f, 320f);
    readonly Vector3 vPosHeroTopCameraInit = new Vector3(10000f, 0f, 0f);
    readonly Vector3 vEulerAnglesTopAvatarCamera = new Vector3(11.7f, 0f, 0f);

    /// <summary>
    /// The left and right defaults sit at 10000 minus 145 and 10000 plus 145 on x, around the top
    /// camera's x of 10000. Each turns 160 degrees on y, in opposite directions, so the portrait
    /// faces toward the middle.
    /// </summary>
    readonly Vector3 vPosHeroTopDialogueLeft = new Vector3(9855f, -250f, 264f);
    readonly Vector3 vEulerAnglesTopAvatarDialogueLeft = new Vector3(0f, 160, 0f);
    readonly Vector3 vPosHeroTopDialogueRight = new Vector3(10145f, -250f, 264f);
    readonly Vector3 vEulerAnglesTopAvatarDialogueRight = new Vector3(0f, -160, 0f);
    #endregion

#region Animation Curve
    /// <summary>
    /// Keyframe (0,0) has tangent 2 and (1,1) has tangent 0. The move starts at twice linear speed
    /// and eases into the target. OnSelectRole uses it for HUD slot tweens.
    /// </summary>
    readonly AnimationCurve aniCurveFastIn = new AnimationCurve(new Keyframe(0, 0, 2f, 2f), new Keyframe(1f, 1f, 0f, 0f));
    #endregion

    /// <summary>
    /// Render layer per HUD slot. Awake sets every entry to the HUD layer, and loaders and shadows
    /// of each slot use its entry.
    /// </summary>
    int[] nStageRoleAnimationLayer = new int[MAX_ROLE_HERO_AMOUNT];
	/// <summary>
	/// Three RoleHero records filled in Awake. Everywhere else they are addressed by 1-based slot
	/// number, hence the nIndex - 1 lookups.
	/// </summary>
	RoleHero[] lstRoleHero = new RoleHero[MAX_ROLE_HERO_AMOUNT];

    /// <summary>
    /// The cameras are fetched first because the next lines deactivate two of them. The bottom
    /// camera is left in its current state; OnHideAvaterBottomFirstLoad deactivates it later. The
    /// event handlers are registered last, after the slot records and holders they use exist.
    /// </summary>
    void Awake()
    {
		// find avatar
		objHeroBottomAvatarCamera = CUIManager.singleton.GetUIBottomAvaterCamera();
        cameraBottomAvatar = objHeroBottomAvatarCamera.GetComponent<Camera>();
        // find avatar
        objHeroAvatarCamera = CUIManager.singleton.GetUIAvaterCamera();
		cameraAvatar = objHeroAvatarCamera.GetComponent<Camera>();
		// find avatar
		objHeroTopAvatarCamera = CUIManager.singleton.GetUITopAvaterCamera();
		cameraTopAvatar = objHeroTopAvatarCamera.GetComponent<Camera>();
		// hide avatar
		objHeroAvatarCamera.SetActive(false);
		objHeroTopAvatarCamera.SetActive(false);

        // nLayer Root
		nUIAvaterLayer = LayerMask.NameToLayer("UIAvater");
		nUIHUDAvaterLayer = LayerMask.NameToLayer("UIHUD");
        nUIBottomAvaterLayer = LayerMask.NameToLayer("UIBottomAvater");
        nUITopAvatarLayer = LayerMask.NameToLayer("UITopAvater");

        // Positions and angles stay zero here; GetHeroPosByIndex fills them from CUIManager on
        // first use. Creating every RoleHero up front means the null checks on slot records
        // elsewhere never find an empty entry in practice.
        for (int i = 0; @i < MAX_ROLE_HERO_AMOUNT; ++@i)
        {
        	vPosHeroIndex[@i] = Vector3.zero;
            vEulerAnglesHero[@i] = Vector3.zero;
        	nStageRoleAnimationLayer[@i] = nUIHUDAvaterLayer;

            lstRoleHero[@i] = new RoleHero();
        }

		// create gameobject
		CreateHeroGameObject();

		// delegate
        UICamera.onScreenResize += ScreenSizeChanged;

		// event
		EventDispatcher.GameWorld.Regist("strShowRoleAvatar", OnShowAvater);
		// Every Regist here has an UnRegist with the same name and handler in OnDestroy. When
		// adding or renaming an event, keep the two lists in step.
		EventDispatcher.GameWorld.Regist("strHideRoleAvatar", OnHideAvater);
		EventDispatcher.GameWorld.Regist("strSelectRoleAvatar", OnSelectAvater);
		EventDispatcher.GameWorld.Regist("strMoveRoleAvatar", OnMoveAvater);
        EventDispatcher.GameWorld.Regist("strRoleAvatarCameraPos", OnChangeRoleAvaterCameraPos);
        EventDispatcher.GameWorld.Regist("strChangeAvatarRotation", OnChangeAvatarRotationEvent);
        EventDispatcher.GameWorld.Regist("strChangeRoleWeaponRotation", OnChangeRoleWeaponRotationEvent);
        EventDispatcher.GameWorld.Regist("strPlayAvatarAnimator", OnPlayAvatarAnimatorEvent);

        // Loader completion events. Every model load in this class reports back through the role
        // event; the mount handler returns without doing anything.
        EventDispatcher.GameWorld.Regist("fightRoleModelLoaderComplete", OnFightRoleModelLoader);
        EventDispatcher.GameWorld.Regist("stageMountModelLoaderComplete", OnMountModelLoader);

        // These single-model events all build into the same objHeroSingle, so whichever fired last
        // decides the model shown and nRoleAvatarSingleType.
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingle", OnShowAvaterSingle);
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleGeneralMap", OnShowGeneralMapAvaterSingle);
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleDraw", OnShowAvaterSingleLuckyDraw);
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleOther", OnShowAvaterSingleOther);
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleArmy", OnShowAvaterSingleArmy);
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleNewbieGuide", OnShowAvaterSingleNewbieGuide);
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleBoss", OnShowAvaterSingleBoss);
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleWorldBoss", OnShowAvaterSingleWorldBoss);
		EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleCorpResBoss", OnShowAvaterSingleCorpResBoss);
		EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleMiliDupBoss", OnShowAvaterSingleMiliDupBoss);
        EventDispatcher.GameWorld.Regist("show_role_avatar_single_artifact", OnShowAvatarSingleArtifact);
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleCountryLord", OnShowAvaterSingleCityGuard);
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleFirstPay", OnShowAvaterSingleFirstPay);
        EventDispatcher.GameWorld.Regist("showRoleAvatarSingleAccumulationPay", OnShowAvaterSingleAccumulationPay);
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleContinueLogin", OnShowAvaterSingleContinueLogin);
		EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleWorldNewbieGuide", OnShowAvaterSingleWorldNewbieGuide);
		EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleMyStreryShop", OnShowAvaterSingleMySteryShop);
		EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleChangeGeneralSkin",OnShowAvaterSingleChangeGeneralSkin);
		EventDispatcher.GameWorld.Regist("strShowRoleAvatarSingleApprearance",OnShowAvaterSingleAppearance);

        // Hides only the single model; the HUD row, the top portrait and the bottom model each
        // have their own hide event.
        EventDispatcher.GameWorld.Regist("strHideRoleAvatarSingle", OnHideAvaterSingle);

        // Top dialogue portrait: the show event sends visual, side, scale, position and a flag
        // that decides whether the panel position is reset.
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarTopDialogue", OnShowAvaterTopDialogue);
        EventDispatcher.GameWorld.Regist("strHideRoleAvatarTopDialogue", OnHideAvaterTopDialogue);

        // Bottom first-load model; it also hides on its own when timerBottomFirstLoad runs out.
        EventDispatcher.GameWorld.Regist("strShowRoleAvatarBottomFirst", OnShowAvaterBottomFirstLoad);
        EventDispatcher.GameWorld.Regist("strHideRoleAvatarBottomFirst", OnHideAvaterBottomFirstLoad);

        // mount
        EventDispatcher.GameWorld.Regist("show_role_mount_model", OnShowRoleMountModelEvent);
        // Mount hide only deactivates the holder; its rotation event turns objRoleMount.
        EventDispatcher.GameWorld.Regist("hide_role_mount_model", OnHideRoleMountModelEvent);
        EventDispatcher.GameWorld.Regist("strChangeMountRotation", OnChangeMountRotationEvent);
    }

    /// <summary>
    /// Mirrors Awake one for one, so no dispatcher entry or resize delegate keeps pointing at this
    /// destroyed component.
    /// </summary>
    void OnDestroy()
    {
        UICamera.onScreenResize -= ScreenSizeChanged;
		// event
		EventDispatcher.GameWorld.UnRegist("strShowRoleAvatar", OnShowAvater);
		EventDispatcher.GameWorld.UnRegist("strHideRoleAvatar", OnHideAvater);
		EventDispatcher.GameWorld.UnRegist("strSelectRoleAvatar", OnSelectAvater);
		EventDispatcher.GameWorld.UnRegist("strMoveRoleAvatar", OnMoveAvater);
        EventDispatcher.GameWorld.UnRegist("strRoleAvatarCameraPos", OnChangeRoleAvaterCameraPos);
        EventDispatcher.GameWorld.UnRegist("strChangeAvatarRotation", OnChangeAvatarRotationEvent);
        EventDispatcher.GameWorld.UnRegist("strChangeRoleWeaponRotation", OnChangeRoleWeaponRotationEvent);
        EventDispatcher.GameWorld.UnRegist("strPlayAvatarAnimator", OnPlayAvatarAnimatorEvent);

        EventDispatcher.GameWorld.UnRegist("fightRoleModelLoaderComplete", OnFightRoleModelLoader);
        EventDispatcher.GameWorld.UnRegist("stageMountModelLoaderComplete", OnMountModelLoader);

        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingle", OnShowAvaterSingle);
        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleGeneralMap", OnShowGeneralMapAvaterSingle);
        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleDraw", OnShowAvaterSingleLuckyDraw);
        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleOther", OnShowAvaterSingleOther);
        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleArmy", OnShowAvaterSingleArmy);
        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleNewbieGuide", OnShowAvaterSingleNewbieGuide);
        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleBoss", OnShowAvaterSingleBoss);
        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleWorldBoss", OnShowAvaterSingleWorldBoss);
		  
		EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleCorpResBoss", OnShowAvaterSingleCorpResBoss);
		EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleMiliDupBoss", OnShowAvaterSingleMiliDupBoss);

        EventDispatcher.GameWorld.UnRegist("show_role_avatar_single_artifact", OnShowAvatarSingleArtifact);
		EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleCountryLord", OnShowAvaterSingleCityGuard);
        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleFirstPay", OnShowAvaterSingleFirstPay);
        EventDispatcher.GameWorld.UnRegist("showRoleAvatarSingleAccumulationPay", OnShowAvaterSingleAccumulationPay);
        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleContinueLogin", OnShowAvaterSingleContinueLogin);
		EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleWorldNewbieGuide", OnShowAvaterSingleWorldNewbieGuide);
		
		EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleMyStreryShop", OnShowAvaterSingleMySteryShop);
		EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleChangeGeneralSkin",OnShowAvaterSingleChangeGeneralSkin);
		EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarSingleApprearance",OnShowAvaterSingleAppearance);

        EventDispatcher.GameWorld.UnRegist("strHideRoleAvatarSingle", OnHideAvaterSingle);

        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarTopDialogue", OnShowAvaterTopDialogue);
        EventDispatcher.GameWorld.UnRegist("strHideRoleAvatarTopDialogue", OnHideAvaterTopDialogue);

        EventDispatcher.GameWorld.UnRegist("strShowRoleAvatarBottomFirst", OnShowAvaterBottomFirstLoad);
        EventDispatcher.GameWorld.UnRegist("strHideRoleAvatarBottomFirst", OnHideAvaterBottomFirstLoad);

        EventDispatcher.GameWorld.UnRegist("show_role_mount_model", OnShowRoleMountModelEvent);
        EventDispatcher.GameWorld.UnRegist("hide_role_mount_model", OnHideRoleMountModelEvent);
        EventDispatcher.GameWorld.UnRegist("strChangeMountRotation", OnChangeMountRotationEvent);

    }

    /// <summary>
    /// Attached to UICamera.onScreenResize in Awake; resizing currently changes nothing in this
    /// panel.
    /// </summary>
    void ScreenSizeChanged()
	{

	}

    /// <summary>
    /// Runs every frame even with no model shown; PlayHeroAnimatorAct throttles itself with
    /// timestamps.
    /// </summary>
    void Update()
    {
        PlayHeroAnimatorAct();
        // OnHideAvaterBottomFirstLoad returns at once while no bottom visual was ever requested,
        // so calling it when the timer expires is only effective after a bottom show.
        if (timerBottomFirstLoad.TimeOver())
        {
            OnHideAvaterBottomFirstLoad(null);
        }
    }

    /// <summary>
    /// Returns the single ACT state name constant every time, so every idle cross-fade in this
    /// class targets that same state.
    /// </summary>
    string GetRandomAnimatorACTString()
    {
        return CStageDefine.ROLE_ANIMATOR_STATUS_ACT;
    }

	/// <summary>
	/// The HUD row takes priority. When nIndexCur is a valid slot (1 to 3), only that hero animates
	/// and the single model is ignored in that frame. Random.Range(0, 100) on ints yields 0 to 99
	/// and a cross-fade needs a value above ROLE_ACT_RANDOM. With ROLE_ACT_RANDOM at 70, for
	/// example, values 71 to 99 pass, which is 29 rolls out of 100.
	/// </summary>
	void PlayHeroAnimatorAct()
	{
		if(nIndexCur > 0 && nIndexCur <= MAX_ROLE_HERO_AMOUNT)
		{
			RoleHero roleHero = lstRoleHero[nIndexCur - 1];
			// Skipped while OnSelectRole is moving heroes, so its STAND cross-fade is not replaced
			// by ACT in the middle of the move.
			if (null != roleHero && null != roleHero.animator && bSelectAvaterMove == false && Time.time - roleHero.fLastUpdateTime > CStageDefine.SECOND_UPDATE_LIMIT_TIME)
			{
				// The timestamp moves even when the roll fails, so there is exactly one roll per
				// interval.
				roleHero.fLastUpdateTime = Time.time;
				if (Random.Range(0, 100) > CStageDefine.ROLE_ACT_RANDOM)
				{
					roleHero.animator.CrossFade(GetRandomAnimatorACTString(), 0.1f);
				}
			}
		}
		else if(null != animatorSingle && Time.time - fLastUpdateTimeSingle > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
		{
			// The single model rolls every HALF_SECOND_UPDATE_LIMIT_TIME, which is shorter than
			// the hero interval if the names hold.
			fLastUpdateTimeSingle = Time.time;
            bool bCrossFade = true;
            // On the open screen, no idle cross-fade runs while the intro is playing, so OPEN_SHOW
            // and the intro effects run through undisturbed.
            if (nRoleAvatarSingleType == CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_OPEN && bSingleOpenShow)
            {
                bCrossFade = false;
            }
            if(Random.Range(0, 100) > CStageDefine.ROLE_ACT_RANDOM && bCrossFade)
			{
				animatorSingle.CrossFade(GetRandomAnimatorACTString(), 0.1f);
			}
		}
	}

	void CreateHeroGameObject()
	{
		/// Single Hero
		objHeroSingle = CreateHeroGameObject("heroSingle");
		// Weapom
		objRoleWeapon = CreateHeroGameObject("heroWeapon");	
		// Top
		objHeroTop = CreateHeroGameObject("heroTop");
        // Bottom
        objHeroBottom = CreateHeroGameObject("heroBottom");
        objRoleMount = CreateHeroGameObject("heroMount");
    }

	/// <summary>
	/// Creates holder "hero{n}" with child "shadow{n}" under CUIManager's HUD root; for slot 2 that
	/// gives "hero2" and "shadow2". It returns without creating anything when the slot is outside 1
	/// to 3, the holder already exists or the HUD root is missing, so callers must check objHero
	/// again afterwards.
	/// </summary>
	void CheckAndCreateHUDRoleGameObject(int nIndex)
	{
        if (nIndex <= 0 || nIndex > MAX_ROLE_HERO_AMOUNT)
		{
			return;
		}
		RoleHero roleHero = lstRoleHero[nIndex - 1];
		if (null == roleHero)
		{
			return;
		}
		if (null != roleHero.objHero)
		{
			return;
		}
		GameObject goHUDRole = CUIManager.singleton.GetUIHUDRole();
        if (null == goHUDRole)
        {
            return;
        }
		roleHero.objHero = new GameObject();
		roleHero.objHero.transform.parent = goHUDRole.transform;
		roleHero.objHero.transform.localPosition = Vector3.zero;
		roleHero.objHero.transform.localRotation = Quaternion.identity;
		roleHero.objHero.name = string.Format("hero{0:d}", nIndex);
		roleHero.objShadow = new GameObject();
		roleHero.objShadow.transform.parent = roleHero.objHero.transform;
		roleHero.objShadow.transform.localPosition = Vector3.zero;
		roleHero.objShadow.name = string.Format("shadow{0:d}", nIndex);
	}

	/// <summary>
	/// Inside the initializer, parent is assigned before the local position and rotation, so those
	/// zero values are relative to this panel rather than to the world.
	/// </summary>
	GameObject CreateHeroGameObject(string strName)
	{
		GameObject goCreate = new GameObject
		{
			transform =
			{
				parent = gameObject.transform,
				localPosition = Vector3.zero,
				localRotation = Quaternion.identity
			},
			name = strName
		};
		return goCreate;
	}

	/// <summary>
	/// Same as the overload above, except that a null parent falls back to this panel.
	/// </summary>
	GameObject CreateHeroGameObject(string strName, GameObject goParent)
	{
		GameObject goCreate = new GameObject
		{
			transform =
			{
				parent = null != goParent ? goParent.transform : gameObject.transform,
				localPosition = Vector3.zero,
				localRotation = Quaternion.identity
			},
			name = strName
		};
		return goCreate;
	}
	
	/// <summary>
	/// Activates the panel if it is inactive. By default it also snaps the panel's local position
	/// back to zero; the top dialogue passes its own flag here, so a false value leaves the panel
	/// where it is.
	/// </summary>
	void CheckAndShowPanel(bool bResetZero = true)
	{
		if(false == gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		if(true == bResetZero)
		{
			if(Vector3.zero != gameObject.transform.localPosition)
			{
				gameObject.transform.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// The panel stays active while any single-screen type is set. A HUD hide therefore leaves it
	/// visible when a single model is still shown, and OnHideAvaterSingle clears the type before it
	/// calls this.
	/// </summary>
	void CheckAndHidePanel()
	{
		if (nRoleAvatarSingleType != CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_NONE)
		{
			return;
		}
		if (true == gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Each camera helper checks activeSelf first, so repeated show events do not call SetActive
	/// again on a camera that is already on.
	/// </summary>
	void CheckAndShowBottomAvatarCamera()
	{
		if (false == objHeroBottomAvatarCamera.activeSelf)
		{
			objHeroBottomAvatarCamera.SetActive(true);
		}
	}

    void CheckAndShowAvatarCamera()
    {
        if(false == objHeroAvatarCamera.activeSelf)
        {
            objHeroAvatarCamera.SetActive(true);
        }
    }

	void CheckAndShowTopAvatarCamera()
	{
		if(false == objHeroTopAvatarCamera.activeSelf)
		{
			objHeroTopAvatarCamera.SetActive(true);
		}
	}

	/// <summary>
	/// Maps a hero to a screen slot for a given selected hero: the array index is (nIndexHero -
	/// nIndexSelect + 3) % 3. With hero 2 selected, hero 2 goes to index 0, hero 3 to index 1 and
	/// hero 1 to index 2. An nIndexSelect outside 1 to 3, such as nIndexCur 0 before any selection,
	/// falls through to index nIndexHero - 1.
	/// </summary>
	Vector3 GetHeroPosByIndex(int nIndexHero, int nIndexSelect)
	{
        if(nIndexHero <= 0 || nIndexHero > MAX_ROLE_HERO_AMOUNT)
		{
			return Vector3.zero;
		}
		// Both cache arrays are read again from CUIManager on every call until slot 1's position
		// comes back non-zero; only then does bInitRolePos latch and stop the reads.
		if(false == bInitRolePos)
		{
			for(int i = 0; i < MAX_ROLE_HERO_AMOUNT; ++i)
			{
				vPosHeroIndex[i] = CUIManager.singleton.GetHUDRolePos(i + 1);
                vEulerAnglesHero[i] = CUIManager.singleton.GetHUDRoleEulerAngles(i + 1);

            }
			if(Vector3.zero != vPosHeroIndex[0])
			{
				bInitRolePos = true;
			}
		}
		if(1 == nIndexHero)
		{
			if(1 == nIndexSelect)
			{
				return vPosHeroIndex[0];
			}
			else if(2 == nIndexSelect)
			{
				return vPosHeroIndex[2];
			}
			else if(3 == nIndexSelect)
			{
				return vPosHeroIndex[1];
			}
		}
		else if(2 == nIndexHero)
		{
			if(1 == nIndexSelect)
			{
				return vPosHeroIndex[1];
			}
			else if(2 == nIndexSelect)
			{
				return vPosHeroIndex[0];
			}
			else if(3 == nIndexSelect)
			{
				return vPosHeroIndex[2];
			}
		}
		else if(3 == nIndexHero)
		{
			if(1 == nIndexSelect)
			{
				return vPosHeroIndex[2];
			}
			else if(2 == nIndexSelect)
			{
				return vPosHeroIndex[1];
			}
			else if(3 == nIndexSelect)
			{
				return vPosHeroIndex[0];
			}
		}
        return vPosHeroIndex[nIndexHero - 1];
	}

    /// <summary>
    /// Uses the same mapping as GetHeroPosByIndex, applied to the rotations. Both methods fill both
    /// arrays, so whichever runs first fills the cache for the other.
    /// </summary>
    Vector3 GetHeroEulerAnglesByIndex(int nIndexHero, int nIndexSelect)
    {
        if (nIndexHero <= 0 || nIndexHero > MAX_ROLE_HERO_AMOUNT)
        {
            return Vector3.zero;
        }
        if (false == bInitRolePos)
        {
            for (int i = 0; i < MAX_ROLE_HERO_AMOUNT; ++i)
            {
                vPosHeroIndex[i] = CUIManager.singleton.GetHUDRolePos(i + 1);
                vEulerAnglesHero[i] = CUIManager.singleton.GetHUDRoleEulerAngles(i + 1);

            }
            if (Vector3.zero != vPosHeroIndex[0])
            {
                bInitRolePos = true;
            }
        }
        if (1 == nIndexHero)
        {
            if (1 == nIndexSelect)
            {
                return vEulerAnglesHero[0];
            }
            else if (2 == nIndexSelect)
            {
                return vEulerAnglesHero[2];
            }
            else if (3 == nIndexSelect)
            {
                return vEulerAnglesHero[1];
            }
        }
        else if (2 == nIndexHero)
        {
            if (1 == nIndexSelect)
            {
                return vEulerAnglesHero[1];
            }
            else if (2 == nIndexSelect)
            {
                return vEulerAnglesHero[0];
            }
            else if (3 == nIndexSelect)
            {
                return vEulerAnglesHero[2];
            }
        }
        else if (3 == nIndexHero)
        {
            if (1 == nIndexSelect)
            {
                return vEulerAnglesHero[2];
            }
            else if (2 == nIndexSelect)
            {
                return vEulerAnglesHero[1];
            }
            else if (3 == nIndexSelect)
            {
                return vEulerAnglesHero[0];
            }
        }
        return vEulerAnglesHero[nIndexHero - 1];
    }

    /// <summary>
    /// StartCoroutine runs the coroutine up to its first yield inside this call, so the model is
    /// switched off and back on in the same frame, which resets its Animator. Stopping by string
    /// name affects only coroutines started with the string overload, which is how every coroutine
    /// in this class is started.
    /// </summary>
    void PlaySingleOpenShowEffect()
    {
        if (null != animatorSingle)
        {
            animatorSingle.gameObject.SetActive(false);
        }
        StopCoroutine("OnPlaySingleOpenShowEffect");
        StartCoroutine("OnPlaySingleOpenShowEffect");
    }

	/// <summary>
	/// Plays the intro on the single model in two timed phases. First comes OPEN_SHOW with the
	/// stand sound and an "OpenShowEffect" child, held for the open-show time. Then comes ACT with
	/// a "FreeEffect" child, held for the free-motion time. Config times are in milliseconds, so an
	/// open-show time of 1500 waits 1.5 seconds. SetRoleAvatarSingleType finds the two effect
	/// children by these names to remove them early.
	/// </summary>
	IEnumerator OnPlaySingleOpenShowEffect()
	{
        if (null != animatorSingle)
        {
            animatorSingle.gameObject.SetActive(true);
        }
        bSingleOpenShow = true;
        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingle);
        if (null != animatorSingle)
        {
            animatorSingle.Play(CStageDefine.ROLE_ANIMATOR_STATUS_OPEN_SHOW);
        }
        if(null != cRoleTypeUnitConfig)
        {
            CData.role.PlayStandSound(cRoleTypeUnitConfig.nRoleVisualID);
        }
        // open show effect
        float fShowTime = 0;
        if (null != cRoleTypeUnitConfig && null != animatorSingle)
        {
            fShowTime = CConfig.RoleMotionTime.GetOpenShowTime(cRoleTypeUnitConfig.nRoleMotionTimeID) * 0.001f;
            int nEffectID = CConfig.RoleMotionTime.GetOpenShowEffect(cRoleTypeUnitConfig.nRoleMotionTimeID);

            GameObject skillModel = new GameObject();
            skillModel.name = "OpenShowEffect";
            skillModel.transform.parent = animatorSingle.transform;
            skillModel.transform.localPosition = Vector3.zero;
            skillModel.transform.localEulerAngles = Vector3.zero;
            skillModel.AddComponent<CStageLightingEffectLoader>().Create(nEffectID, 1f, 1f, nUIAvaterLayer);
            // The effect holder is destroyed after the effect's configured time; with no
            // effect-time config, the delay is 0 and it is removed at the end of this frame.
            CEffectTimeUnitConfig cEffectTimeUnitConfig = CConfig.EffectTime.GetData(nEffectID);
            float fDelayDestroyTime = 0;
            if(null != cEffectTimeUnitConfig)
            {
                fDelayDestroyTime = cEffectTimeUnitConfig.nTime * 0.001f;
            }
            Destroy(skillModel, fDelayDestroyTime);
        }

        yield return new WaitForSeconds(fShowTime);

        // act
        if (null != animatorSingle)
		{
			animatorSingle.CrossFade(CStageDefine.ROLE_ANIMATOR_STATUS_ACT, 0.1f);
		}

        // free motion effect
        fShowTime = 0;
        if (null != cRoleTypeUnitConfig && null != animatorSingle)
        {
            fShowTime = CConfig.RoleMotionTime.GetFreeMotionTime(cRoleTypeUnitConfig.nRoleMotionTimeID) * 0.001f;
            int nEffectID = CConfig.RoleMotionTime.GetFreeMotionEffect(cRoleTypeUnitConfig.nRoleMotionTimeID);

            GameObject skillModel = new GameObject();
            skillModel.name = "FreeEffect";
            skillModel.transform.parent = animatorSingle.transform;
            skillModel.transform.localPosition = Vector3.zero;
            skillModel.transform.localEulerAngles = Vector3.zero;
            skillModel.AddComponent<CStageLightingEffectLoader>().Create(nEffectID, 1f, 1f, nUIAvaterLayer);
            CEffectTimeUnitConfig cEffectTimeUnitConfig = CConfig.EffectTime.GetData(nEffectID);
            float fDelayDestroyTime = 0;
            if (null != cEffectTimeUnitConfig)
            {
                fDelayDestroyTime = cEffectTimeUnitConfig.nTime * 0.001f;
            }
            Destroy(skillModel, fDelayDestroyTime);
        }

        yield return new WaitForSeconds(fShowTime);
        // Cleared only after both phases. While it is set, rotation and tap-to-play are blocked on
        // the open screen. Stopping the coroutine early leaves the flag as it is; the
        // CheckAndCreate methods that need it cleared reset it themselves.
        bSingleOpenShow = false;
    }

    /// <summary>
    /// Uses a different coroutine name from the role intro, so SetRoleAvatarSingleType's
    /// StopCoroutine call does not stop an artifact intro that is still running.
    /// </summary>
    void PlayArtifactOpenShowEffect()
    {
        if (null != animatorSingle)
        {
            animatorSingle.gameObject.SetActive(false);
        }
        StopCoroutine("OnPlayArtifactOpenShowEffect");
        StartCoroutine("OnPlayArtifactOpenShowEffect");
    }

    /// <summary>
    /// Timing and effect come from the artifact config's motion ID rather than a role type. The
    /// artifact ends in STAND instead of ACT. Its looping effect is attached here after the intro,
    /// because OnFightRoleModelLoader does not attach it for the artifact type.
    /// </summary>
    IEnumerator OnPlayArtifactOpenShowEffect()
    {
        if (null != animatorSingle)
        {
            animatorSingle.gameObject.SetActive(true);
        }
        bSingleOpenShow = true;
        CArtifactUnitConfig cArtifactUnitConfig = CConfig.Artifact.GetArtifactUnitConfigByID(nArtifactTypeIDSingleSelect);
        
        if (null != animatorSingle)
        {
            animatorSingle.Play(CStageDefine.ROLE_ANIMATOR_STATUS_OPEN_SHOW);
        }
        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingle);
        if(null != cRoleTypeUnitConfig)
        {
            CData.role.PlayStandSound(cRoleTypeUnitConfig.nRoleVisualID);
        }
        // open show effect
        float fShowTime = 0;
        if (null != cArtifactUnitConfig && null != animatorSingle)
        {
            fShowTime = CConfig.RoleMotionTime.GetOpenShowTime(cArtifactUnitConfig.nRoleMotionTimeID) * 0.001f;
            int nEffectID = CConfig.RoleMotionTime.GetOpenShowEffect(cArtifactUnitConfig.nRoleMotionTimeID);

            GameObject goEffect = new GameObject("OpenShowEffect");
            goEffect.transform.parent = animatorSingle.transform;
            goEffect.transform.localPosition = Vector3.zero;
            goEffect.transform.localEulerAngles = Vector3.zero;
            goEffect.AddComponent<CStageLightingEffectLoader>().Create(nEffectID, 1f, 1f, nUIAvaterLayer);
            CEffectTimeUnitConfig cEffectTimeUnitConfig = CConfig.EffectTime.GetData(nEffectID);
            float fDelayDestroyTime = 0;
            if (null != cEffectTimeUnitConfig)
            {
                fDelayDestroyTime = cEffectTimeUnitConfig.nTime * 0.001f;
            }
            Destroy(goEffect, fDelayDestroyTime);
        }

        yield return new WaitForSeconds(fShowTime);

        // act
        if (null != animatorSingle)
        {
            animatorSingle.Play(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
        }

        if(null != objHeroSingle)
        {
            // CStageRoleEffectLoader is added to the holder each time the artifact intro
            // completes.
            objHeroSingle.AddComponent<CStageRoleEffectLoader>().Create(nRoleVisualEffectIDSingle, nUIAvaterLayer);
        }

        bSingleOpenShow = false;
    }

    /// <summary>
    /// Removes any TweenPosition left on the camera right away, so the position assigned next by a
    /// show handler is not moved again by an unfinished tween.
    /// </summary>
    void ClearHeroBottomAvaterCameraTween()
    {
        TweenPosition tweenPosition = objHeroBottomAvatarCamera.gameObject.GetComponent<TweenPosition>();
        if (null != tweenPosition)
        {
            DestroyImmediate(tweenPosition);
        }
    }

    void ClearHeroAvaterCameraTween()
    {
        TweenPosition tweenPosition = objHeroAvatarCamera.gameObject.GetComponent<TweenPosition>();
        if(null != tweenPosition)
        {
            DestroyImmediate(tweenPosition);
        }
    }

    void ClearHeroTopAvaterCameraTween()
	{
        TweenPosition tweenPosition = objHeroTopAvatarCamera.gameObject.GetComponent<TweenPosition>();
        if(null != tweenPosition)
        {
            DestroyImmediate(tweenPosition);
        }
    }

    /// <summary>
    /// Builds or re-poses HUD slot nIndex from the role at the same position in the duplicate
    /// battle list. When the same role is already loaded with an unchanged visual, or its role data
    /// or skin config cannot be found, it only moves the holder to the slot for nIndexCur.
    /// Otherwise it rebuilds. A slot past the end of the list, such as slot 3 with two roles,
    /// returns and keeps whatever it held.
    /// </summary>
    void CheckAndCreateHeroAvatar(int nIndex)
	{
		if(nIndex <= 0 || nIndex > MAX_ROLE_HERO_AMOUNT)
        {
            return;
        }
        RoleHero roleHero = lstRoleHero[nIndex - 1];
        if (null == roleHero)
        {
            return;
        }
        // Makes sure a holder exists and reads the slot record again; without a HUD root there is
        // nothing to attach to, so the slot is left alone.
        if (null == roleHero.objHero)
        {
            CheckAndCreateHUDRoleGameObject(nIndex);
            roleHero = lstRoleHero[nIndex - 1];
            if (null == roleHero)
            {
                return;
            }
            if (null == roleHero.objHero)
            {
                return;
            }
        }
        List<long> lstRole = CData.role.GetDuplicateBattleRoleList();
        if (nIndex <= 0 || nIndex > lstRole.Count)
        {
            return;
        }
        long nRoleID = lstRole[nIndex - 1];
        roleHero.fLastUpdateTime = Time.time;
        // The re-pose path needs a finished load; a slot whose Animator is still null is torn down
        // and loaded again.
        if (roleHero.nRoleID == nRoleID && null != roleHero.animator)
        {
            CRoleUnitData cRoleUnitData = CData.role.GetRoleByID(nRoleID);
            if (null != cRoleUnitData)
            {
                CRoleSkinUnitConfig cRoleSkinUnitConfig = CConfig.RoleSkin.GetRoleTypeByID(cRoleUnitData.nTypeID, cRoleUnitData.nSkinID);
                if (null != cRoleSkinUnitConfig)
                {
                    if (cRoleSkinUnitConfig.nSkinVisual == roleHero.nRoleVisualIDRole)
                    {
                        Vector3 vPosHero = GetHeroPosByIndex(nIndex, nIndexCur);
                        Vector3 vEulerAnglesHero = GetHeroEulerAnglesByIndex(nIndex, nIndexCur);
                        // Anything within 0.01 in position and in the Euler vector counts as
                        // already in place and is left untouched.
                        if (Vector3.Distance(roleHero.objHero.transform.localPosition, vPosHero) > 0.01f || Vector3.Distance(roleHero.objHero.transform.localEulerAngles, vEulerAnglesHero) > 0.01f)
                        {
                            roleHero.objHero.transform.localPosition = vPosHero;
                            roleHero.objHero.transform.localEulerAngles = vEulerAnglesHero;

                            // Switching the holder off and on after the jump runs OnDisable and
                            // OnEnable on its components and resets the Animator.
                            roleHero.objHero.gameObject.SetActive(false);
                            roleHero.objHero.gameObject.SetActive(true);
                        }
                        return;
                    }
                }
                else
                {
                    Vector3 vPosHero = GetHeroPosByIndex(nIndex, nIndexCur);
                    Vector3 vEulerAnglesHero = GetHeroEulerAnglesByIndex(nIndex, nIndexCur);
                    if (Vector3.Distance(roleHero.objHero.transform.localPosition, vPosHero) > 0.01f || Vector3.Distance(roleHero.objHero.transform.localEulerAngles, vEulerAnglesHero) > 0.01f)
                    {
                        roleHero.objHero.transform.localPosition = vPosHero;
                        roleHero.objHero.transform.localEulerAngles = vEulerAnglesHero;

                        roleHero.objHero.gameObject.SetActive(false);
                        roleHero.objHero.gameObject.SetActive(true);
                    }
                    return;
                }
            }
            else
            {
                Vector3 vPosHero = GetHeroPosByIndex(nIndex, nIndexCur);
                Vector3 vEulerAnglesHero = GetHeroEulerAnglesByIndex(nIndex, nIndexCur);
                if (Vector3.Distance(roleHero.objHero.transform.localPosition, vPosHero) > 0.01f || Vector3.Distance(roleHero.objHero.transform.localEulerAngles, vEulerAnglesHero) > 0.01f)
                {
                    roleHero.objHero.transform.localPosition = vPosHero;
                    roleHero.objHero.transform.localEulerAngles = vEulerAnglesHero;

                    roleHero.objHero.gameObject.SetActive(false);
                    roleHero.objHero.gameObject.SetActive(true);
                }
                return;
            }
        }
        // The role ID is stored before the checks below, so a role that then fails lookup still
        // counts as this slot's role on the next call.
        roleHero.nRoleID = nRoleID;

        // remove
        Destroy(roleHero.objHero);
        roleHero.objHero = null;
        roleHero.objShadow = null;
        roleHero.animator = null;

        CheckAndCreateHUDRoleGameObject(nIndex);

        roleHero = lstRoleHero[nIndex - 1];
        if (null == roleHero)
        {
            return;
        }
        if (null == roleHero.objHero)
        {
            return;
        }
        // An empty battle slot (ID 0) keeps the fresh, empty holder and loads nothing.
        if (0 == nRoleID)
        {
            return;
        }
        CRoleUnitData cRoleData = CData.role.GetRoleByID(nRoleID);
        if (null == cRoleData)
        {
            return;
        }
        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(cRoleData.nTypeID);
        if (null == cRoleTypeUnitConfig)
        {
            return;
        }
        // The skin visual wins when the role's type and skin pair has a skin config; otherwise the
        // role type's own visual and effect are used.
        CRoleSkinUnitConfig cRoleSkinUnitConfig_New = CConfig.RoleSkin.GetRoleTypeByID(cRoleData.nTypeID, cRoleData.nSkinID);
        if (null != cRoleSkinUnitConfig_New)
        {
            roleHero.nRoleVisualIDRole = cRoleSkinUnitConfig_New.nSkinVisual;
            roleHero.nRoleVisualEffectID = cRoleSkinUnitConfig_New.nSkinVisualEffect;
        }
        else
        {
            roleHero.nRoleVisualIDRole = cRoleTypeUnitConfig.nRoleVisualID;
            roleHero.nRoleVisualEffectID = cRoleTypeUnitConfig.nRoleVisualEffectID;
        }
        CStageRoleModelLoader cStageRoleModelLoader = roleHero.objHero.AddComponent<CStageRoleModelLoader>();
        // The loader number is taken before Create and stored, so OnFightRoleModelLoader can tell
        // this load's completion from others.
        roleHero.nRoleLoaderNo = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(roleHero.nRoleVisualIDRole, CModelManager.HIGH_QUALITY, nStageRoleAnimationLayer[nIndex - 1], false, true, null);
        
        // HUD heroes always get a shadow here, regardless of the definition setting that
        // CreateRoleShadow checks for other models.
        roleHero.objShadow.AddComponent<CStageRoleShadowLoader>().Create(nStageRoleAnimationLayer[nIndex - 1]);
        roleHero.objHero.transform.localPosition = GetHeroPosByIndex(nIndex, nIndexCur);
        roleHero.objHero.transform.localEulerAngles = GetHeroEulerAnglesByIndex(nIndex, nIndexCur);
    }  

    /// <summary>
    /// Stores the screen type first, so the GetCurRoleAvatar getters use the new type's layout.
    /// Boss and world-boss screens get low lighting and every other type high lighting. For any
    /// type other than OPEN, the role intro is stopped and its two effect children are removed from
    /// the model.
    /// </summary>
    void SetRoleAvatarSingleType(int nRoleAvatarSingleTypeCur)
    {
        nRoleAvatarSingleType = nRoleAvatarSingleTypeCur;
        switch(nRoleAvatarSingleType)
        {
            case CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_BOSS:
            case (CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_WORLD_BOSS):
                CUIManager.singleton.EnableAvaterLowLight();
                break;
            default:
                CUIManager.singleton.EnableAvaterHighLight();
                break;
        }

        // clear effect
        if(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_OPEN != nRoleAvatarSingleType)
        {
            StopCoroutine("OnPlaySingleOpenShowEffect");
            if (null != animatorSingle)
            {
                Transform tBornEffect = animatorSingle.transform.FindChild("OpenShowEffect");
                if (null != tBornEffect)
                {
                    Destroy(tBornEffect.gameObject);
                }
                Transform tFreeEffect = animatorSingle.transform.FindChild("FreeEffect");
                if (null != tFreeEffect)
                {
                    Destroy(tFreeEffect.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// These getters return the layout entries of RoleVisualPos for a given type: the position,
    /// scale and "CameraAngles" entries go on the holder, while the "Rotate" entry goes on the
    /// animator child.
    /// </summary>
    Vector3 GetRoleAvatarRolePosByType(int nType)
    {
        return CConfig.RoleVisualPos.GetRoleVisualPosRolePosByType(nType);
    }

    Vector3 GetRoleAvatarRoleRotateByType(int nType)
    {
        return CConfig.RoleVisualPos.GetRoleVisualPosRoleRotateByType(nType);
    }


    Vector3 GetRoleAvatarRoleCameraAnglesByType(int nType)
    {
        return CConfig.RoleVisualPos.GetRoleVisualPosRoleCameraAnglesByType(nType);
    }

    Vector3 GetRoleAvatarRoleScaleByType(int nType)
    {
        return CConfig.RoleVisualPos.GetRoleVisualPosRoleScaleByType(nType);
    }

    /// <summary>
    /// Same lookups keyed by the current nRoleAvatarSingleType; valid only after
    /// SetRoleAvatarSingleType has run for the screen being built.
    /// </summary>
    Vector3 GetCurRoleAvatarRolePos()
    {
        return CConfig.RoleVisualPos.GetRoleVisualPosRolePosByType(nRoleAvatarSingleType);
    }
    Vector3 GetCurRoleAvatarRoleRotate()
    {
        return CConfig.RoleVisualPos.GetRoleVisualPosRoleRotateByType(nRoleAvatarSingleType);
    }
    Vector3 GetCurRoleAvatarRoleCameraAngles()
    {
        return CConfig.RoleVisualPos.GetRoleVisualPosRoleCameraAnglesByType(nRoleAvatarSingleType);
    }
    Vector3 GetCurRoleAvatarRoleScale()
    {
        return CConfig.RoleVisualPos.GetRoleVisualPosRoleScaleByType(nRoleAvatarSingleType);
    }

    /// <summary>
    /// Builds the open-screen model from the shared Select type and skin. bFistInit is true when
    /// the type was already OPEN before this call; a repeated open show with the same visual then
    /// only re-poses the model. Coming from another type, the reuse path replays the intro. A fresh
    /// build plays the intro later, from OnFightRoleModelLoader.
    /// </summary>
    void CheckAndCreateHeroAvatarSingle()
    {
        bool bFistInit = false;
        if (nRoleAvatarSingleType == CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_OPEN)
        {
            bFistInit = true;
        }
        SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_OPEN);

        if (null == objHeroSingle)
        {
            return;
        }
        bSingleOpenShow = false;
        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleSelect);
        CRoleSkinUnitConfig cRoleSkinUnitConfig = CConfig.RoleSkin.GetRoleTypeByID(nRoleTypeIDSingleSelect, nRoleSkinIDSingleSelect);
        // An unknown type clears every current-model ID and leaves an empty holder, so nothing is
        // shown, while the panel and camera stay active.
        if (null == cRoleTypeUnitConfig)
        {
            nRoleTypeIDSingle = 0;
            nRoleVisualIDSingle = 0;
            nRoleVisualEffectIDSingle = 0;
            // remove
            Destroy(objHeroSingle);
            animatorSingle = null;
            objHeroSingle = CreateHeroGameObject("heroSingle");
            return;
        }
        objHeroSingle.gameObject.SetActive(true);
        int nRoleVisualIDCur = cRoleTypeUnitConfig.nRoleVisualID;
        // For example, a type visual of 101 with a skin config whose nSkinVisual is 205 requests
        // 205; if 205 is already built, only the layout is applied again.
        if (null != cRoleSkinUnitConfig)
        {
            nRoleVisualIDCur = cRoleSkinUnitConfig.nSkinVisual;
        }
        if (nRoleVisualIDSingle == nRoleVisualIDCur)
        {
            objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
            objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
            objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
            if (null != animatorSingle)
            {
                animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
            }
            if(false == bFistInit)
            {
                PlaySingleOpenShowEffect();
            }
            return;
        }
        Destroy(objHeroSingle);
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        nRoleTypeIDSingle = nRoleTypeIDSingleSelect;
        nRoleVisualIDSingle = nRoleVisualIDCur;
        // The effect always comes from the role type config, even when the skin visual was chosen.
        nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
        // Layout is applied right after the load starts; the Rotate entry is applied to the
        // animator child once OnFightRoleModelLoader has found it.
        objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
        objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
        objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

        // shadow
        CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
    }

    /// <summary>
    /// Same flow as the open screen, but with the general-map type and skin and its own bFistInit
    /// check. After a fresh load, OnFightRoleModelLoader plays the intro for this type too.
    /// </summary>
    void CheckAndCreateHeroAvatarSingleGeneralMapAvater()
    {
        bool bFistInit = false;
        if (nRoleAvatarSingleType == CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_GENERALMAPAVATER)
        {
            bFistInit = true;
        }
        SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_GENERALMAPAVATER);

        if (null == objHeroSingle)
        {
            return;
        }
        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleGeneralMapAvater);
        CRoleSkinUnitConfig cRoleSkinUnitConfig = CConfig.RoleSkin.GetRoleTypeByID(nRoleTypeIDSingleGeneralMapAvater, nRoleSkinIDSingleGeneralMapAvater);
        if (null == cRoleTypeUnitConfig)
        {
            nRoleTypeIDSingle = 0;
            nRoleVisualIDSingle = 0;
            nRoleVisualEffectIDSingle = 0;
            Destroy(objHeroSingle);
            animatorSingle = null;
            objHeroSingle = CreateHeroGameObject("heroSingle");
            return;
        }
        objHeroSingle.gameObject.SetActive(true);
        int nRoleVisualIDCur = cRoleTypeUnitConfig.nRoleVisualID;
        if (null != cRoleSkinUnitConfig)
        {
            nRoleVisualIDCur = cRoleSkinUnitConfig.nSkinVisual;
        }
        if (nRoleVisualIDSingle == nRoleVisualIDCur)
        {
            objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
            objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
            objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
            if (null != animatorSingle)
            {
                animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
            }
            if (false == bFistInit)
            {
                PlaySingleOpenShowEffect();
            }
            return;
        }
        Destroy(objHeroSingle);
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        nRoleTypeIDSingle = nRoleTypeIDSingleGeneralMapAvater;
        nRoleVisualIDSingle = nRoleVisualIDCur;
        nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
        objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
        objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
        objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

        // shadow
        CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
    }

    /// <summary>
    /// Uses the type's own visual without a skin lookup. Reuse only re-poses; after a fresh load,
    /// OnFightRoleModelLoader cross-fades to ACT and plays the stand sound for this type.
    /// </summary>
    void CheckAndCreateHeroAvatarSingleLuckyDraw()
    {
        SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_LUCKYDRAW);

        if (null == objHeroSingle)
        {
            return;
        }
        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleLuckyDraw);
        if (null == cRoleTypeUnitConfig)
        {
            nRoleTypeIDSingle = 0;
            nRoleVisualIDSingle = 0;
            nRoleVisualEffectIDSingle = 0;
            // remove
            Destroy(objHeroSingle);
            animatorSingle = null;
            objHeroSingle = CreateHeroGameObject("heroSingle");
           
            return;
        }
        objHeroSingle.gameObject.SetActive(true);
        if (nRoleVisualIDSingle == cRoleTypeUnitConfig.nRoleVisualID)
        {
            objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
            objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
            objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
            if (null != animatorSingle)
            {
                animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
            }
            return;
        }
        Destroy(objHeroSingle);
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        nRoleTypeIDSingle = nRoleTypeIDSingleLuckyDraw;
        nRoleVisualIDSingle = cRoleTypeUnitConfig.nRoleVisualID;
        nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
        objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
        objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
        objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

        // shadow
        CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
    }

    /// <summary>
    /// Same flow as lucky draw with the first-pay type; a fresh load also gets ACT and the stand
    /// sound.
    /// </summary>
    void CheckAndCreateHeroAvatarSingleFirstPay()
    {
        SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_FIRSTPAY);

        if (null == objHeroSingle)
        {
            return;
        }
        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleFirstPay);
        if (null == cRoleTypeUnitConfig)
        {
            nRoleTypeIDSingle = 0;
            nRoleVisualIDSingle = 0;
            nRoleVisualEffectIDSingle = 0;
            // remove
            Destroy(objHeroSingle);
            animatorSingle = null;
            objHeroSingle = CreateHeroGameObject("heroSingle");

            return;
        }
        objHeroSingle.gameObject.SetActive(true);
        if (nRoleVisualIDSingle == cRoleTypeUnitConfig.nRoleVisualID)
        {
            objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
            objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
            objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
            if (null != animatorSingle)
            {
                animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
            }
            return;
        }
        Destroy(objHeroSingle);
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        nRoleTypeIDSingle = nRoleTypeIDSingleFirstPay;
        nRoleVisualIDSingle = cRoleTypeUnitConfig.nRoleVisualID;
        nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
        objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
        objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
        objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

        // shadow
        CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
    }

    /// <summary>
    /// Same flow with the continue-login type; its show handler raises the avatar camera to
    /// TOP_CAMERA_DEPTH.
    /// </summary>
    void CheckAndCreateHeroAvatarSingleContinueLogin()
    {
        SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_CONTINUELOGIN);

        if (null == objHeroSingle)
        {
            return;
        }
        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleContinueLogin);
        if (null == cRoleTypeUnitConfig)
        {
            nRoleTypeIDSingle = 0;
            nRoleVisualIDSingle = 0;
            nRoleVisualEffectIDSingle = 0;
            // remove
            Destroy(objHeroSingle);
            animatorSingle = null;
            objHeroSingle = CreateHeroGameObject("heroSingle");

            return;
        }
        objHeroSingle.gameObject.SetActive(true);
        if (nRoleVisualIDSingle == cRoleTypeUnitConfig.nRoleVisualID)
        {
            objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
            objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
            objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
            if (null != animatorSingle)
            {
                animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
            }
            return;
        }
        Destroy(objHeroSingle);
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        nRoleTypeIDSingle = nRoleTypeIDSingleContinueLogin;
        nRoleVisualIDSingle = cRoleTypeUnitConfig.nRoleVisualID;
        nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
        objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
        objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
        objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

        // shadow
        CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
    }
	/// <summary>
	/// Same flow with the world-newbie-guide type. OnFightRoleModelLoader has no case for it, so
	/// after loading it plays the stand sound only if its type value is above MAX_NORMAL.
	/// </summary>
	void CheckAndCreateHeroAvatarSingleWorldNewbieGuide()
	{
		SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_WORLDNEWBIEGUIDE);

		if (null == objHeroSingle)
		{
			return;
		}
		CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleWorldNewbieGuide);
		if (null == cRoleTypeUnitConfig)
		{
			nRoleTypeIDSingle = 0;
			nRoleVisualIDSingle = 0;
			nRoleVisualEffectIDSingle = 0;
			// remove
			Destroy(objHeroSingle);
			animatorSingle = null;
			objHeroSingle = CreateHeroGameObject("heroSingle");

			return;
		}
		objHeroSingle.gameObject.SetActive(true);
		if (nRoleVisualIDSingle == cRoleTypeUnitConfig.nRoleVisualID)
		{
			objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
			objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
			objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
			if (null != animatorSingle)
			{
				animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
			}
			return;
		}
		Destroy(objHeroSingle);
		animatorSingle = null;
		objHeroSingle = CreateHeroGameObject("heroSingle");
		nRoleTypeIDSingle = nRoleTypeIDSingleWorldNewbieGuide;
		nRoleVisualIDSingle = cRoleTypeUnitConfig.nRoleVisualID;
		nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
		CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
		nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
		cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
		objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
		objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
		objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

		// shadow
		CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
	}
    /// <summary>
    /// Like the open screen with its own type and skin, but reuse never replays the intro, and
    /// OnFightRoleModelLoader has no special behaviour for this type.
    /// </summary>
    void CheckAndCreateHeroAvatarSingleOther()
    {
        SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_OTHER);

        if (null == objHeroSingle)
        {
            return;
        }
        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleOther);
        CRoleSkinUnitConfig cRoleSkinUnitConfig = CConfig.RoleSkin.GetRoleTypeByID(nRoleTypeIDSingleOther, nRoleSkinIDSingleOther);
        if (null == cRoleTypeUnitConfig)
        {
            nRoleTypeIDSingle = 0;
            nRoleVisualIDSingle = 0;
            nRoleVisualEffectIDSingle = 0;
            // remove
            Destroy(objHeroSingle);
            animatorSingle = null;
            objHeroSingle = CreateHeroGameObject("heroSingle");

            return;
        }
        objHeroSingle.gameObject.SetActive(true);
        int nRoleVisualIDCur = cRoleTypeUnitConfig.nRoleVisualID;
        if (null != cRoleSkinUnitConfig)
        {
            nRoleVisualIDCur = cRoleSkinUnitConfig.nSkinVisual;
        }
        if (nRoleVisualIDSingle == nRoleVisualIDCur)
        {
            objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
            objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
            objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
            if (null != animatorSingle)
            {
                animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
            }
            return;
        }
        Destroy(objHeroSingle);
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        nRoleTypeIDSingle = nRoleTypeIDSingleOther;
        nRoleVisualIDSingle = nRoleVisualIDCur;
        nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
        objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
        objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
        objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

        // shadow
        CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
    }

    /// <summary>
    /// Same flow as lucky draw with the army type; no skin, no intro on reuse.
    /// </summary>
    void CheckAndCreateHeroAvatarSingleArmy()
    {
        SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_ARMY);

        if (null == objHeroSingle)
        {
            return;
        }
        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleArmy);
        if (null == cRoleTypeUnitConfig)
        {
            nRoleTypeIDSingle = 0;
            nRoleVisualIDSingle = 0;
            nRoleVisualEffectIDSingle = 0;
            // remove
            Destroy(objHeroSingle);
            animatorSingle = null;
            objHeroSingle = CreateHeroGameObject("heroSingle");

            return;
        }
        objHeroSingle.gameObject.SetActive(true);
        if (nRoleVisualIDSingle == cRoleTypeUnitConfig.nRoleVisualID)
        {
            objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
            objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
            objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
            if (null != animatorSingle)
            {
                animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
            }
            return;
        }
        Destroy(objHeroSingle);
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        nRoleTypeIDSingle = nRoleTypeIDSingleArmy;
        nRoleVisualIDSingle = cRoleTypeUnitConfig.nRoleVisualID;
        nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
        objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
        objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
        objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

        // shadow
        CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
    }

    /// <summary>
    /// If RoleVisualPos has an entry keyed by the role type ID itself, that ID becomes the avatar
    /// type and the role gets its own layout. Otherwise the generic NEWBIEGUIDE type is used. With
    /// a per-role type, the NEWBIEGUIDE case in OnFightRoleModelLoader no longer matches, and the
    /// stand sound depends only on the type being above MAX_NORMAL.
    /// </summary>
    void CheckAndCreateHeroAvatarSingleNewbieGuide()
    {
        CRoleVisualPosUnitConfig cRoleVisualPosUnitConfig = CConfig.RoleVisualPos.GetRoleVisualPosByType(nRoleTypeIDSingleNewbieGuide);
        if(null != cRoleVisualPosUnitConfig)
        {
            SetRoleAvatarSingleType(nRoleTypeIDSingleNewbieGuide);
        }
        else
        {
            SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_NEWBIEGUIDE);
        }

        if (null == objHeroSingle)
        {
            return;
        }
        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleNewbieGuide);
        if (null == cRoleTypeUnitConfig)
        {
            nRoleTypeIDSingle = 0;
            nRoleVisualIDSingle = 0;
            nRoleVisualEffectIDSingle = 0;
            // remove
            Destroy(objHeroSingle);
            animatorSingle = null;
            objHeroSingle = CreateHeroGameObject("heroSingle");

            return;
        }
        objHeroSingle.gameObject.SetActive(true);
        if (nRoleVisualIDSingle == cRoleTypeUnitConfig.nRoleVisualID)
        {
            objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
            objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
            objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
            if (null != animatorSingle)
            {
                animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
            }
            return;
        }
        Destroy(objHeroSingle);
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        nRoleTypeIDSingle = nRoleTypeIDSingleNewbieGuide;
        nRoleVisualIDSingle = cRoleTypeUnitConfig.nRoleVisualID;
        nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
        objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
        objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
        objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

        // shadow
        CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
    }

    /// <summary>
    /// The boss event carries a visual ID, so there is no config check: any non-zero visual is
    /// loaded, with no role type and no effect. Lighting turns low through SetRoleAvatarSingleType.
    /// </summary>
    void CheckAndCreateHeroAvatarSingleBoss()
    {
        SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_BOSS);

        if (null == objHeroSingle)
        {
            return;
        }
        objHeroSingle.gameObject.SetActive(true);
        if (nRoleVisualIDSingle == nRoleVisualIDSingleBoss)
        {
            objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
            objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
            objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
            if (null != animatorSingle)
            {
                animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
            }
            return;
        }
        Destroy(objHeroSingle);
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        nRoleTypeIDSingle = 0;
        nRoleVisualIDSingle = nRoleVisualIDSingleBoss;
        nRoleVisualEffectIDSingle = 0;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
        objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
        objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
        objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

        // shadow
        CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
    }

    /// <summary>
    /// Same as the boss flow with the world-boss visual; it also gets low lighting.
    /// </summary>
    void CheckAndCreateHeroAvatarSingleWorldBoss()
    {
        SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_WORLD_BOSS);

        if (null == objHeroSingle)
        {
            return;
        }
        objHeroSingle.gameObject.SetActive(true);
        if (nRoleVisualIDSingle == nRoleVisualIDSingleWorldBoss)
        {
            objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
            objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
            objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
            if (null != animatorSingle)
            {
                animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
            }
            return;
        }
        Destroy(objHeroSingle);
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        nRoleTypeIDSingle = 0;
        nRoleVisualIDSingle = nRoleVisualIDSingleWorldBoss;
        nRoleVisualEffectIDSingle = 0;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
        objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
        objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
        objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

        // shadow
        CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
    }
	/// <summary>
	/// Boss-style flow keyed by visual ID, but with the effect ID from the event, which
	/// OnFightRoleModelLoader attaches once the Animator is found.
	/// </summary>
	void CheckAndCreateHeroAvatarCorpResBoss()
	{
		
		SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_CORP_RES_BOSS);
		if (null == objHeroSingle)
		{
			return;
		}

		objHeroSingle.gameObject.SetActive(true);
		if (nRoleVisualIDSingle == nRoleVisualIDSingleCorpResBoss)
		{
			objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
			objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
			objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
			if (null != animatorSingle)
			{
				animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
			}
			return;
		}
		Destroy(objHeroSingle);
		animatorSingle = null;
		objHeroSingle = CreateHeroGameObject("heroSingle");
		nRoleTypeIDSingle = 0;
		nRoleVisualIDSingle = nRoleVisualIDSingleCorpResBoss;
		nRoleVisualEffectIDSingle = nRoleVisualEffectIDSingleCorpResBoss;
		CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
		nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
		cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
		objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
		objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
		objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();


		// shadow
		CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
	}

	/// <summary>
	/// Boss-style flow with an event-supplied effect; after loading, OnFightRoleModelLoader
	/// cross-fades to ACT without the stand sound.
	/// </summary>
	void CheckAndCreateHeroAvatarMiliDupBoss()
	{

		SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_MILIDUP_BOSS);
		if (null == objHeroSingle)
		{
			return;
		}
		objHeroSingle.gameObject.SetActive(true);
		if (nRoleVisualIDSingle == nRoleVisualIDSingleMiliDupBoss)
		{
			objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
			objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
			objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
			if (null != animatorSingle)
			{
				animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
			}
			return;
		}
		Destroy(objHeroSingle);
		animatorSingle = null;
		objHeroSingle = CreateHeroGameObject("heroSingle");
		nRoleTypeIDSingle = 0;
		nRoleVisualIDSingle = nRoleVisualIDSingleMiliDupBoss;
		nRoleVisualEffectIDSingle = nRoleVisualEffectIDSingleMiliDupBoss;
		CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
		nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
		cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
		objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
		objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
		objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();


		// shadow
		CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
	}

	/// <summary>
	/// Always rebuilds the mount, even for the same visual, and does not change
	/// nRoleAvatarSingleType. Clearing animatorSingle here also stops idle cross-fades and tap
	/// animations on the single model until that model loads again. Layout comes from the
	/// MOUNT_TYPE_INDEX entries, with the Rotate entry applied to the holder itself.
	/// </summary>
	void CheckAndCreateMountAvatarSingle()
    {
        if(null == objRoleMount)
        {
            return;
        }
        objRoleMount.gameObject.SetActive(true);


        // remove
        Destroy(objRoleMount);
        animatorSingle = null;
        objRoleMount = CreateHeroGameObject("heroMount");
        objRoleMount.AddComponent<CStageMountModelLoader>().Create(nMountVisualIDSingleSelect, CModelManager.HIGH_QUALITY, nUIAvaterLayer);
        objRoleMount.transform.localScale = CConfig.RoleVisualPos.GetRoleVisualPosRoleScaleByType(CommonDefine.STAGE_ROLE_AVATAR_MOUNT_TYPE_INDEX);
        objRoleMount.transform.localPosition = CConfig.RoleVisualPos.GetRoleVisualPosRolePosByType(CommonDefine.STAGE_ROLE_AVATAR_MOUNT_TYPE_INDEX);
        objRoleMount.transform.localEulerAngles = CConfig.RoleVisualPos.GetRoleVisualPosRoleRotateByType(CommonDefine.STAGE_ROLE_AVATAR_MOUNT_TYPE_INDEX);
    }

    /// <summary>
    /// Rebuilds on every call except while an intro is running for the same artifact visual, so
    /// repeated events cannot restart the show halfway. DestroyImmediate removes the old holder at
    /// once instead of at the end of the frame. No shadow is added, and the effect waits for the
    /// artifact intro.
    /// </summary>
    void CheckAndCreateArtifactSingle()
    {
        SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_ARTIFACT);

        if (null == objHeroSingle)
        {
            return;
        }
        if(bSingleOpenShow && nRoleVisualIDSingle == nArtifactVisualIDSingleArtifact)
        {
            return;
        }
        objHeroSingle.gameObject.SetActive(true);
        DestroyImmediate(objHeroSingle);
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        nRoleTypeIDSingle = 0;
        nRoleVisualIDSingle = nArtifactVisualIDSingleArtifact;
        nRoleVisualEffectIDSingle = nArtifactVisualEffectIDSingleArtifact;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
        objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
        objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
        objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
    }

	/// <summary>
	/// Boss-style flow keyed by visual ID, with an effect from the event and normal lighting.
	/// </summary>
	void CheckAndCreateHeroAvatarCityGuard()
	{
		SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_CITYGUARD);
		if (null == objHeroSingle)
		{
			return;
		}
		objHeroSingle.gameObject.SetActive(true);
		if (nRoleVisualIDSingle == nRoleVisualIDSingleCityGuard)
		{
			objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
			objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
			objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
			if (null != animatorSingle)
			{
				animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
			}
			return;
		}
		Destroy(objHeroSingle);
		animatorSingle = null;
		objHeroSingle = CreateHeroGameObject("heroSingle");
		nRoleTypeIDSingle = 0;
		nRoleVisualIDSingle = nRoleVisualIDSingleCityGuard;
		nRoleVisualEffectIDSingle = nRoleVisualEffectIDSingleCityGuard;
		CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
		nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
		cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
		objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
		objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
		objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

		// shadow
		CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
	}

	/// <summary>
	/// Boss-style flow keyed by visual ID with no effect; its show handler uses TOP_CAMERA_DEPTH.
	/// </summary>
	void CheckAndCreateHeroAvatarMySteryShop()
	{
		SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_MYSTERYSHOP);
		if (null == objHeroSingle)
		{
			return;
		}
		objHeroSingle.gameObject.SetActive(true);
		if (nRoleVisualIDSingle == nRoleVisualIDSingleMySteryShop)
		{
			objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
			objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
			objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
			if (null != animatorSingle)
			{
				animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
			}
			return;
		}
		Destroy(objHeroSingle);
		animatorSingle = null;
		objHeroSingle = CreateHeroGameObject("heroSingle");
		nRoleTypeIDSingle = 0;
		nRoleVisualIDSingle = nRoleVisualIDSingleMySteryShop;
		nRoleVisualEffectIDSingle = 0;
		CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
		nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
		cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
		objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
		objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
		objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

		// shadow
		CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
	}

	/// <summary>
	/// Type and skin flow like the open screen, using its own fields. Reuse only re-poses, and a
	/// fresh load gets ACT and the stand sound from OnFightRoleModelLoader.
	/// </summary>
	void CheckAndCreateHeroAvatarChangeGeneralSkin()
	{
		SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_CHANGE_GENERAL_SKIN);

		if (null == objHeroSingle)
		{
			return;
		}
		bSingleOpenShow = false;
		CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleChangeGeneralSkin);
		CRoleSkinUnitConfig cRoleSkinUnitConfig = CConfig.RoleSkin.GetRoleTypeByID(nRoleTypeIDSingleChangeGeneralSkin, nRoleSkinIDSingleChangeGeneralSkin);
		if (null == cRoleTypeUnitConfig)
		{
			nRoleTypeIDSingle = 0;
			nRoleVisualIDSingle = 0;
			nRoleVisualEffectIDSingle = 0;
			// remove
			Destroy(objHeroSingle);
			animatorSingle = null;
			objHeroSingle = CreateHeroGameObject("heroSingle");
			return;
		}
		objHeroSingle.gameObject.SetActive(true);
		int nRoleVisualIDCur = cRoleTypeUnitConfig.nRoleVisualID;
		if (null != cRoleSkinUnitConfig)
		{
			nRoleVisualIDCur = cRoleSkinUnitConfig.nSkinVisual;
		}
		if (nRoleVisualIDSingle == nRoleVisualIDCur)
		{
			objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
			objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
			objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
			if (null != animatorSingle)
			{
				animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
			}
			return;
		}
		Destroy(objHeroSingle);
		animatorSingle = null;
		objHeroSingle = CreateHeroGameObject("heroSingle");
		nRoleTypeIDSingle = nRoleTypeIDSingleChangeGeneralSkin;
		nRoleVisualIDSingle = nRoleVisualIDCur;
		nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
		CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
		nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
		cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
		objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
		objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
		objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

		// shadow
		CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
	}

	/// <summary>
	/// Reads the shared Select fields like the open screen, but replays the intro on every reuse,
	/// with no bFistInit check; a fresh load plays it from OnFightRoleModelLoader.
	/// </summary>
	void CheckAndCreateHeroAvatarSingleAppearance()
	{
		SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_APPEARANCE);

		if (null == objHeroSingle)
		{
			return;
		}
		bSingleOpenShow = false;
		CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleSelect);
		CRoleSkinUnitConfig cRoleSkinUnitConfig = CConfig.RoleSkin.GetRoleTypeByID(nRoleTypeIDSingleSelect, nRoleSkinIDSingleSelect);
		if (null == cRoleTypeUnitConfig)
		{
			nRoleTypeIDSingle = 0;
			nRoleVisualIDSingle = 0;
			nRoleVisualEffectIDSingle = 0;
			// remove
			Destroy(objHeroSingle);
			animatorSingle = null;
			objHeroSingle = CreateHeroGameObject("heroSingle");
			return;
		}
		objHeroSingle.gameObject.SetActive(true);
		int nRoleVisualIDCur = cRoleTypeUnitConfig.nRoleVisualID;
		if (null != cRoleSkinUnitConfig)
		{
			nRoleVisualIDCur = cRoleSkinUnitConfig.nSkinVisual;
		}
		if (nRoleVisualIDSingle == nRoleVisualIDCur)
		{
			objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
			objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
			objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
			if (null != animatorSingle)
			{
				animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
			}

			PlaySingleOpenShowEffect();

			return;
		}
		Destroy(objHeroSingle);
		animatorSingle = null;
		objHeroSingle = CreateHeroGameObject("heroSingle");
		nRoleTypeIDSingle = nRoleTypeIDSingleSelect;
		nRoleVisualIDSingle = nRoleVisualIDCur;
		nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
		CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
		nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
		cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
		objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
		objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
		objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

		// shadow
		CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
	}

	/// <summary>
	/// Same as the appearance flow; the reuse path replays the intro. OnFightRoleModelLoader has no
	/// case for this type, so a fresh load shows no intro and plays the stand sound only if the
	/// type is above MAX_NORMAL.
	/// </summary>
	void CheckAndCreateHeroAvatarSingleAccumulation()
	{
		SetRoleAvatarSingleType(CommonDefine.STAGE_ROLE_AVATAR_SINGLE_ACCUMULATION);

		if (null == objHeroSingle)
		{
			return;
		}
		bSingleOpenShow = false;
		CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingleSelect);
		CRoleSkinUnitConfig cRoleSkinUnitConfig = CConfig.RoleSkin.GetRoleTypeByID(nRoleTypeIDSingleSelect, nRoleSkinIDSingleSelect);
		if (null == cRoleTypeUnitConfig)
		{
			nRoleTypeIDSingle = 0;
			nRoleVisualIDSingle = 0;
			nRoleVisualEffectIDSingle = 0;
			// remove
			Destroy(objHeroSingle);
			animatorSingle = null;
			objHeroSingle = CreateHeroGameObject("heroSingle");
			return;
		}
		objHeroSingle.gameObject.SetActive(true);
		int nRoleVisualIDCur = cRoleTypeUnitConfig.nRoleVisualID;
		if (null != cRoleSkinUnitConfig)
		{
			nRoleVisualIDCur = cRoleSkinUnitConfig.nSkinVisual;
		}
		if (nRoleVisualIDSingle == nRoleVisualIDCur)
		{
			objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
			objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
			objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();
			if (null != animatorSingle)
			{
				animatorSingle.gameObject.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
			}

			PlaySingleOpenShowEffect();

			return;
		}
		Destroy(objHeroSingle);
		animatorSingle = null;
		objHeroSingle = CreateHeroGameObject("heroSingle");
		nRoleTypeIDSingle = nRoleTypeIDSingleSelect;
		nRoleVisualIDSingle = nRoleVisualIDCur;
		nRoleVisualEffectIDSingle = cRoleTypeUnitConfig.nRoleVisualEffectID;
		CStageRoleModelLoader cStageRoleModelLoader = objHeroSingle.AddComponent<CStageRoleModelLoader>();
		nRoleLoaderNoSingle = cStageRoleModelLoader.CreateInitID();
		cStageRoleModelLoader.Create(nRoleVisualIDSingle, CModelManager.HIGH_QUALITY, nUIAvaterLayer, false, true, null);
		objHeroSingle.transform.localScale = GetCurRoleAvatarRoleScale();
		objHeroSingle.transform.localPosition = GetCurRoleAvatarRolePos();
		objHeroSingle.transform.localEulerAngles = GetCurRoleAvatarRoleCameraAngles();

		// shadow
		CreateRoleShadow(objHeroSingle, nUIAvaterLayer);
	}

    /// <summary>
    /// Re-poses the portrait when the visual is unchanged; otherwise loads it at low quality on the
    /// top layer. The holder takes the top camera's tilt as its angles. The animator child faces
    /// left or right once it is found here or in OnFightRoleModelLoader.
    /// </summary>
    void CheckAndCreateHeroTopAvatarDialogue()
	{
        if (null == objHeroTop)
        {
            return;
        }
        objHeroTop.gameObject.SetActive(true);
        if (nRoleVisualIDTop == nRoleVisualIDTopDialogue)
        {
            objHeroTop.transform.localScale = vScaleTopDialogue;
            objHeroTop.transform.localPosition = vPosTopDialogue;
            objHeroTop.transform.localEulerAngles = vEulerAnglesTopAvatarCamera;
            if (null != animatorTop)
            {
                animatorTop.gameObject.transform.localEulerAngles = bTopDialogueLeft ? vEulerAnglesTopAvatarDialogueLeft : vEulerAnglesTopAvatarDialogueRight;
            }
            return;
        }
        Destroy(objHeroTop);
        animatorTop = null;
        objHeroTop = CreateHeroGameObject("heroTop");
        nRoleVisualIDTop = nRoleVisualIDTopDialogue;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroTop.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoTop = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDTopDialogue, CModelManager.LOW_QUALITY, nUITopAvatarLayer, false, false, null);
        objHeroTop.transform.localScale = vScaleTopDialogue;
        objHeroTop.transform.localEulerAngles = vEulerAnglesTopAvatarCamera;
        objHeroTop.transform.localPosition = vPosTopDialogue;

        // shadow
        CreateRoleShadow(objHeroTop, nUIAvaterLayer);
    }


    /// <summary>
    /// Re-posing an unchanged bottom model restarts the disappear timer at once; a fresh load
    /// starts it only when OnFightRoleModelLoader sees the load complete, so loading time does not
    /// count toward the three seconds.
    /// </summary>
    void CheckAndCreateHeroBottomAvatarFirstLoad()
    {
        if (null == objHeroBottom)
        {
            return;
        }
        objHeroBottom.gameObject.SetActive(true);
        if (nRoleVisualIDBottom == nRoleVisualIDBottomFirstLoad)
        {
            timerBottomFirstLoad.Startup(fDisappearTime);
            objHeroBottom.transform.localScale = GetRoleAvatarRoleScaleByType(CommonDefine.STAGE_ROLE_AVATAR_TYPE_INDEX_FIRST_LOAD);
            objHeroBottom.transform.localPosition = GetRoleAvatarRolePosByType(CommonDefine.STAGE_ROLE_AVATAR_TYPE_INDEX_FIRST_LOAD);
            objHeroBottom.transform.localEulerAngles = GetRoleAvatarRoleCameraAnglesByType(CommonDefine.STAGE_ROLE_AVATAR_TYPE_INDEX_FIRST_LOAD);
            if (null != animatorBottom)
            {
                animatorBottom.gameObject.transform.localEulerAngles = GetRoleAvatarRoleRotateByType(CommonDefine.STAGE_ROLE_AVATAR_TYPE_INDEX_FIRST_LOAD);
            }
            return;
        }
        Destroy(objHeroBottom);
        animatorBottom = null;
        objHeroBottom = CreateHeroGameObject("heroBottom");
        nRoleVisualIDBottom = nRoleVisualIDBottomFirstLoad;
        CStageRoleModelLoader cStageRoleModelLoader = objHeroBottom.AddComponent<CStageRoleModelLoader>();
        nRoleLoaderNoBottom = cStageRoleModelLoader.CreateInitID();
        cStageRoleModelLoader.Create(nRoleVisualIDBottom, CModelManager.HIGH_QUALITY, nUIBottomAvaterLayer, false, true, null);
        objHeroBottom.transform.localScale = GetRoleAvatarRoleScaleByType(CommonDefine.STAGE_ROLE_AVATAR_TYPE_INDEX_FIRST_LOAD);
        objHeroBottom.transform.localEulerAngles = GetRoleAvatarRoleCameraAnglesByType(CommonDefine.STAGE_ROLE_AVATAR_TYPE_INDEX_FIRST_LOAD);
        objHeroBottom.transform.localPosition = GetRoleAvatarRolePosByType(CommonDefine.STAGE_ROLE_AVATAR_TYPE_INDEX_FIRST_LOAD);
    }

    /// <summary>
    /// Parameter 0 is the loader number and parameter 1 the visual ID. Each consumer (three HUD
    /// slots, single, bottom, top) accepts the event only when both match its own stored values. A
    /// load for a model that was replaced since no longer matches and is ignored. More than one
    /// consumer can react to one event.
    /// </summary>
    object OnFightRoleModelLoader(params object[] objs)
    {
        int nLoaderNo = EventDispatcher.GetParamValue<int>(0, objs);
        int nRoleVisualIDCur = EventDispatcher.GetParamValue<int>(1, objs);
        for (int i = 0; i < MAX_ROLE_HERO_AMOUNT; ++i)
        {
        	RoleHero roleHero = lstRoleHero[i];
        	if (null == roleHero)
        	{
        		continue;
        	}
            if(null != roleHero.objHero)
            {
				if (roleHero.nRoleLoaderNo == nLoaderNo && roleHero.nRoleVisualIDRole == nRoleVisualIDCur)
				{
                    // animator
                    Transform tAnimator = roleHero.objHero.transform.FindChild("animator");
					if(null != tAnimator)
					{
						roleHero.animator = tAnimator.GetComponent<Animator>();
					}
					// Effects on HUD heroes use the HUD layer and need both a found Animator and a
					// non-zero effect ID.
					if (null != roleHero.animator && 0 != roleHero.nRoleVisualEffectID)
					{
						roleHero.objHero.AddComponent<CStageRoleEffectLoader>().Create(roleHero.nRoleVisualEffectID, nUIHUDAvaterLayer);
					}
                    CreateRoleCollider(roleHero.objHero, i + 1);
				}
            }
        }
        if (null != objHeroSingle && nRoleLoaderNoSingle == nLoaderNo && nRoleVisualIDSingle == nRoleVisualIDCur)
        {
            // animator
            Transform tAnimator = objHeroSingle.transform.FindChild("animator");
			if(null != tAnimator)
			{
				animatorSingle = tAnimator.GetComponent<Animator>();
			}
			if (null != animatorSingle)
			{
				// Applies the current type's Rotate entry, which CheckAndCreate could not set
				// while the child did not yet exist.
				animatorSingle.transform.localEulerAngles = GetCurRoleAvatarRoleRotate();
			}
            bool bDelayStand = false;
            bool bPlayAudio = false;
            bool bCreateLoopEffect = true;
            // Behaviour after loading, by screen: lucky draw, newbie guide, continue login, first
            // pay and skin change cross-fade to ACT and play the stand sound. The military-dup
            // boss only cross-fades. The artifact runs its own intro and gets no looping effect
            // here. Open, appearance and general map run the role intro. Other types get nothing
            // extra.
            switch (nRoleAvatarSingleType)
            {
                case CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_LUCKYDRAW:
                    bDelayStand = true;
                    bPlayAudio = true;
                    break;
                case CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_NEWBIEGUIDE:
                    bDelayStand = true;
                    bPlayAudio = true;
                    break;
				case CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_CONTINUELOGIN:
					bDelayStand = true;
					bPlayAudio = true;
					break;
				case CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_MILIDUP_BOSS:
                    bDelayStand = true;
					break;
                case CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_ARTIFACT:
                    bCreateLoopEffect = false;
                    PlayArtifactOpenShowEffect();
                    break;
				case CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_FIRSTPAY:
					bDelayStand = true;
					bPlayAudio = true;
					break;
				case CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_OPEN:
				case CommonDefine.STAGE_ROLE_AVATAR_SINGLE_APPEARANCE:
				case CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_GENERALMAPAVATER:
					PlaySingleOpenShowEffect();
					break;
				case CommonDefine.STAGE_ROLE_AVATAR_SINGLE_CHANGE_GENERAL_SKIN:
					bDelayStand = true;
					bPlayAudio = true;
					break;
				default:
                    break;
            }
            // Any type above MAX_NORMAL, such as a per-role newbie-guide type, gets the stand
            // sound whatever the switch decided.
            if(nRoleAvatarSingleType > CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_MAX_NORMAL)
            {
                bPlayAudio = true;
            }
            // Despite its name, this flag makes the model cross-fade to the ACT state.
            if (bDelayStand)
            {
                if (null != animatorSingle)
                {
                    animatorSingle.CrossFade(GetRandomAnimatorACTString(), 0.1f);
                }
            }
            if(bPlayAudio)
            {
                CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingle);
                if(null != cRoleTypeUnitConfig)
                {
                    CData.role.PlayStandSound(cRoleTypeUnitConfig.nRoleVisualID);
                }
            }
            // For the open-show screens, the looping effect is attached at once, alongside the
            // intro coroutine.
            if (bCreateLoopEffect && 0 != nRoleVisualEffectIDSingle && null != animatorSingle)
            {
                objHeroSingle.AddComponent<CStageRoleEffectLoader>().Create(nRoleVisualEffectIDSingle, nUIAvaterLayer);
            }
        }

        // bottom
        if(null != objHeroBottom && nRoleLoaderNoBottom == nLoaderNo && nRoleVisualIDBottom == nRoleVisualIDCur)
        {
            // animator
            Transform tAnimator = objHeroBottom.transform.FindChild("animator");
            if (null != tAnimator)
            {
                animatorBottom = tAnimator.GetComponent<Animator>();
            }
            if (null != animatorBottom)
            {
                animatorBottom.gameObject.transform.localEulerAngles = GetRoleAvatarRoleRotateByType(CommonDefine.STAGE_ROLE_AVATAR_TYPE_INDEX_FIRST_LOAD);
            }
            // The timer starts only after loading, and zeroing the loader number stops a later
            // matching event from starting it again.
            timerBottomFirstLoad.Startup(fDisappearTime);
            nRoleLoaderNoBottom = 0;
        }

        // top
        if (null != objHeroTop && nRoleLoaderNoTop == nLoaderNo && nRoleVisualIDTop == nRoleVisualIDCur)
		{
            // animator
            Transform tAnimator = objHeroTop.transform.FindChild("animator");
			if(null != tAnimator)
			{
				animatorTop = tAnimator.GetComponent<Animator>();
			}
			if (null != animatorTop)
			{
				animatorTop.gameObject.transform.transform.localEulerAngles = bTopDialogueLeft ? vEulerAnglesTopAvatarDialogueLeft : vEulerAnglesTopAvatarDialogueRight;
            }
		}

		return null;
    }

    object OnMountModelLoader(params object[] objs)
    {
        return null; 
    }

	/// <summary>
	/// Prepares the HUD row: panel on, middle camera at the origin, the three slot holders present.
	/// No models are loaded here; the select and camera-position events do that. The middle camera
	/// itself is not switched on by this handler.
	/// </summary>
	object OnShowAvater(params object[] objs)
	{
        CheckAndShowPanel();
        objHeroAvatarCamera.transform.localPosition = vPosHeroCameraInit;

        for (int i = 0; i < MAX_ROLE_HERO_AMOUNT; ++i)
        {
			CheckAndCreateHUDRoleGameObject(i + 1);
        }

        return null;
	}

	/// <summary>
	/// Setting nIndexCur to 0 hands idle animation back to the single model. The HUD models are not
	/// destroyed; they stay under the HUD root for the next show. The panel hides only if no single
	/// screen is active.
	/// </summary>
	object OnHideAvater(params object[] objs)
	{
		nIndexCur = 0;
		StopCoroutine("OnSelectRole");
		bSelectAvaterMove = false;
		SelectAvater(nIndexCur);
		CheckAndHidePanel();
		return null;
	}

	/// <summary>
	/// Parameters are type and skin. A type of 0 is ignored and leaves the current model as it is.
	/// The steps that follow are shared by every single-model handler: panel, camera on, leftover
	/// camera tween removed, camera placed, depth set, then build.
	/// </summary>
	object OnShowAvaterSingle(params object[] objs)
	{
		nRoleTypeIDSingleSelect = EventDispatcher.GetParamValue<int>(0, objs);
		nRoleSkinIDSingleSelect = EventDispatcher.GetParamValue<int>(1, objs);
		if(nRoleTypeIDSingleSelect == 0)
        {
            return null;
        }
        CheckAndShowPanel();
        CheckAndShowAvatarCamera();
        ClearHeroAvaterCameraTween();
        objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
        objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        // A higher depth draws later, so the screens that use TOP_CAMERA_DEPTH show their model
        // above cameras at depth 5.
        cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
        CheckAndCreateHeroAvatarSingle();
        return null;
	}

    /// <summary>
    /// Same shared steps, with the general-map type and skin stored in their own fields.
    /// </summary>
    object OnShowGeneralMapAvaterSingle(params object[] objs)
    {
        nRoleTypeIDSingleGeneralMapAvater = EventDispatcher.GetParamValue<int>(0, objs);
        nRoleSkinIDSingleGeneralMapAvater = EventDispatcher.GetParamValue<int>(1, objs);
        if (nRoleTypeIDSingleGeneralMapAvater == 0)
        {
            return null;
        }
        CheckAndShowPanel();
        CheckAndShowAvatarCamera();
        ClearHeroAvaterCameraTween();
        objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
        objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
        CheckAndCreateHeroAvatarSingleGeneralMapAvater();
        return null;
    }

    /// <summary>
    /// Lucky draw sends only a type ID.
    /// </summary>
    object OnShowAvaterSingleLuckyDraw(params object[] objs)
    {
        nRoleTypeIDSingleLuckyDraw = EventDispatcher.GetParamValue<int>(0, objs);
        if (nRoleTypeIDSingleLuckyDraw == 0)
        {
            return null;
        }
        CheckAndShowPanel();
        CheckAndShowAvatarCamera();
        ClearHeroAvaterCameraTween();
        objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
        objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
        CheckAndCreateHeroAvatarSingleLuckyDraw();
        return null;
    }

    /// <summary>
    /// First pay sends only a type ID.
    /// </summary>
    object OnShowAvaterSingleFirstPay(params object[] objs)
    {
        nRoleTypeIDSingleFirstPay = EventDispatcher.GetParamValue<int>(0, objs);
        if (nRoleTypeIDSingleFirstPay == 0)
        {
            return null;
        }
        CheckAndShowPanel();
        CheckAndShowAvatarCamera();
        ClearHeroAvaterCameraTween();
        objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
        objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
        CheckAndCreateHeroAvatarSingleFirstPay();
        return null;
    }

    /// <summary>
    /// Writes the shared Select fields, replacing what the open or appearance events stored last.
    /// </summary>
    object OnShowAvaterSingleAccumulationPay(params object[] objs)
    {
        nRoleTypeIDSingleSelect = EventDispatcher.GetParamValue<int>(0, objs);
		nRoleSkinIDSingleSelect = EventDispatcher.GetParamValue<int>(1, objs);
		if (nRoleTypeIDSingleSelect == 0)
		{
			return null;
		}
		CheckAndShowPanel();
		CheckAndShowAvatarCamera();
		ClearHeroAvaterCameraTween();
		objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
		objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
		cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
		CheckAndCreateHeroAvatarSingleAccumulation();
		return null;
    }

    /// <summary>
    /// Uses TOP_CAMERA_DEPTH; the hide handlers restore NORMAL_CAMERA_DEPTH.
    /// </summary>
    object OnShowAvaterSingleContinueLogin(params object[] objs)
    {
        nRoleTypeIDSingleContinueLogin = EventDispatcher.GetParamValue<int>(0, objs);
        if (nRoleTypeIDSingleContinueLogin == 0)
        {
            return null;
        }
        CheckAndShowPanel();
        CheckAndShowAvatarCamera();
        ClearHeroAvaterCameraTween();
        objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
        objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        cameraAvatar.depth = TOP_CAMERA_DEPTH;
        CheckAndCreateHeroAvatarSingleContinueLogin();
        return null;
    }
	/// <summary>
	/// Also raised to TOP_CAMERA_DEPTH.
	/// </summary>
	object OnShowAvaterSingleWorldNewbieGuide(params object[] objs)
	{
		nRoleTypeIDSingleWorldNewbieGuide = EventDispatcher.GetParamValue<int>(0, objs);
		if (nRoleTypeIDSingleWorldNewbieGuide == 0)
		{
			return null;
		}
		CheckAndShowPanel();
		CheckAndShowAvatarCamera();
		ClearHeroAvaterCameraTween();
		objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
		objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
		cameraAvatar.depth = TOP_CAMERA_DEPTH;
		CheckAndCreateHeroAvatarSingleWorldNewbieGuide();
		return null;
	}
	/// <summary>
	/// Type and skin go to the "other" fields, so the shared Select fields are untouched.
	/// </summary>
	object OnShowAvaterSingleOther(params object[] objs)
    {
        nRoleTypeIDSingleOther = EventDispatcher.GetParamValue<int>(0, objs);
		nRoleSkinIDSingleOther = EventDispatcher.GetParamValue<int>(1, objs);
		if (nRoleTypeIDSingleOther == 0)
		{
			return null;
		}
		CheckAndShowPanel();
		CheckAndShowAvatarCamera();
		ClearHeroAvaterCameraTween();
		objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
		objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
		cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
		CheckAndCreateHeroAvatarSingleOther();
		return null;
    }

    /// <summary>
    /// Army sends only a type ID.
    /// </summary>
    object OnShowAvaterSingleArmy(params object[] objs)
    {
        nRoleTypeIDSingleArmy = EventDispatcher.GetParamValue<int>(0, objs);

        if (nRoleTypeIDSingleArmy == 0)
        {
            return null;
        }
        CheckAndShowPanel();
        CheckAndShowAvatarCamera();
        ClearHeroAvaterCameraTween();
        objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
        objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
        CheckAndCreateHeroAvatarSingleArmy();
        return null;
    }

    /// <summary>
    /// Raised to TOP_CAMERA_DEPTH like the other guide screen.
    /// </summary>
    object OnShowAvaterSingleNewbieGuide(params object[] objs)
    {
        nRoleTypeIDSingleNewbieGuide = EventDispatcher.GetParamValue<int>(0, objs);

        if (nRoleTypeIDSingleNewbieGuide == 0)
        {
            return null;
        }
        CheckAndShowPanel();
        CheckAndShowAvatarCamera();
        ClearHeroAvaterCameraTween();
        objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
        objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        cameraAvatar.depth = TOP_CAMERA_DEPTH;
        CheckAndCreateHeroAvatarSingleNewbieGuide();
        return null;
    }

    /// <summary>
    /// Parameter 0 here is a visual ID, not a role type.
    /// </summary>
    object OnShowAvaterSingleBoss(params object[] objs)
    {
        nRoleVisualIDSingleBoss = EventDispatcher.GetParamValue<int>(0, objs);

        if (nRoleVisualIDSingleBoss == 0)
        {
            return null;
        }
        CheckAndShowPanel();
        CheckAndShowAvatarCamera();
        ClearHeroAvaterCameraTween();
        objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
        objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
        CheckAndCreateHeroAvatarSingleBoss();
        return null;
    }

    /// <summary>
    /// Also a visual ID; low lighting follows from the type set during the build.
    /// </summary>
    object OnShowAvaterSingleWorldBoss(params object[] objs)
    {
        nRoleVisualIDSingleWorldBoss = EventDispatcher.GetParamValue<int>(0, objs);

        if (nRoleVisualIDSingleWorldBoss == 0)
        {
            return null;
        }
        CheckAndShowPanel();
        CheckAndShowAvatarCamera();
        ClearHeroAvaterCameraTween();
        objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
        objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
        CheckAndCreateHeroAvatarSingleWorldBoss();
        return null;
    }


	/// <summary>
	/// Parameter 0 is the visual and parameter 1 the effect; a zero visual leaves both stored but
	/// builds nothing.
	/// </summary>
	object OnShowAvaterSingleCorpResBoss(params object[] objs)
	{
		nRoleVisualIDSingleCorpResBoss = EventDispatcher.GetParamValue<int>(0, objs);
		nRoleVisualEffectIDSingleCorpResBoss = EventDispatcher.GetParamValue<int>(1, objs);

		if (nRoleVisualIDSingleCorpResBoss == 0)
		{
			return null;
		}
		CheckAndShowPanel();
		CheckAndShowAvatarCamera();
		ClearHeroAvaterCameraTween();
		objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
		objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
		cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
		
		CheckAndCreateHeroAvatarCorpResBoss();
		return null;
	}

	/// <summary>
	/// Visual and effect as with the corp-res boss.
	/// </summary>
	object OnShowAvaterSingleMiliDupBoss(params object[] objs)
	{
		nRoleVisualIDSingleMiliDupBoss = EventDispatcher.GetParamValue<int>(0, objs);
		nRoleVisualEffectIDSingleMiliDupBoss = EventDispatcher.GetParamValue<int>(1, objs);

		if (nRoleVisualIDSingleMiliDupBoss == 0)
		{
			return null;
		}
		CheckAndShowPanel();
		CheckAndShowAvatarCamera();
		ClearHeroAvaterCameraTween();
		objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
		objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
		cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
		CheckAndCreateHeroAvatarMiliDupBoss();
		return null;
	}
    /// <summary>
    /// Uses the single-model camera setup but builds only the mount holder, so
    /// nRoleAvatarSingleType and the single model are unchanged.
    /// </summary>
    object OnShowRoleMountModelEvent(params object[] objs)
    {
        nMountVisualIDSingleSelect = EventDispatcher.GetParamValue<int>(0, objs);
        if (nMountVisualIDSingleSelect == 0)
        {
            return null;
        }
        CheckAndShowPanel();
        CheckAndShowAvatarCamera();
        ClearHeroAvaterCameraTween();
        objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
        objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
        CheckAndCreateMountAvatarSingle();
        return null;
    }

    /// <summary>
    /// Only deactivates the mount; the next mount show rebuilds it anyway.
    /// </summary>
    object OnHideRoleMountModelEvent(params object[] objs)
    {
        if (null != objRoleMount)
        {
            objRoleMount.gameObject.SetActive(false);
        }
        cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
        return null;
    }

    /// <summary>
    /// The artifact config is looked up first and a missing entry changes nothing. Its visual and
    /// effect are copied before the build, which compares them with the model currently built.
    /// </summary>
    object OnShowAvatarSingleArtifact(params object[] objs)
    {
        nArtifactTypeIDSingleSelect = EventDispatcher.GetParamValue<int>(0, objs);
        CArtifactUnitConfig cArtifactTypeUnitConfig = CConfig.Artifact.GetArtifactUnitConfigByID(nArtifactTypeIDSingleSelect);
        if(null == cArtifactTypeUnitConfig)
        {
            return null;
        }
        nArtifactVisualIDSingleArtifact = cArtifactTypeUnitConfig.nVisualID;
        nArtifactVisualEffectIDSingleArtifact = cArtifactTypeUnitConfig.nEffectID;
        
        CheckAndShowPanel();
        CheckAndShowAvatarCamera();
        ClearHeroAvaterCameraTween();
        objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
        objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
        CheckAndCreateArtifactSingle();
        return null;
    }

	/// <summary>
	/// The CountryLord event feeds the city-guard visual and effect.
	/// </summary>
	object OnShowAvaterSingleCityGuard(params object[] objs)
	{
		nRoleVisualIDSingleCityGuard = EventDispatcher.GetParamValue<int>(0, objs);
		nRoleVisualEffectIDSingleCityGuard = EventDispatcher.GetParamValue<int>(1, objs);
		if (nRoleVisualIDSingleCityGuard == 0)
		{
			return null;
		}
		CheckAndShowPanel();
		CheckAndShowAvatarCamera();
		ClearHeroAvaterCameraTween();
		objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
		objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
		cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
		CheckAndCreateHeroAvatarCityGuard();
		return null;
	}

	/// <summary>
	/// Raised to TOP_CAMERA_DEPTH like the guide screens.
	/// </summary>
	object OnShowAvaterSingleMySteryShop(params object[] objs)
	{
		nRoleVisualIDSingleMySteryShop = EventDispatcher.GetParamValue<int>(0, objs);
		
		if (nRoleVisualIDSingleMySteryShop == 0)
		{
			return null;
		}
		CheckAndShowPanel();
		CheckAndShowAvatarCamera();
		ClearHeroAvaterCameraTween();
		objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
		objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
        cameraAvatar.depth = TOP_CAMERA_DEPTH;
        CheckAndCreateHeroAvatarMySteryShop();
		return null;
	}
	/// <summary>
	/// Skin-change type and skin are kept apart from the shared Select fields.
	/// </summary>
	object OnShowAvaterSingleChangeGeneralSkin(params object[] objs)
	{
		nRoleTypeIDSingleChangeGeneralSkin = EventDispatcher.GetParamValue<int>(0, objs);
		nRoleSkinIDSingleChangeGeneralSkin = EventDispatcher.GetParamValue<int>(1, objs);
		if (nRoleTypeIDSingleChangeGeneralSkin == 0)
		{
			return null;
		}
		CheckAndShowPanel();
		CheckAndShowAvatarCamera();
		ClearHeroAvaterCameraTween();
		objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
		objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
		cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
		CheckAndCreateHeroAvatarChangeGeneralSkin();
		return null;
	}
	/// <summary>
	/// Writes the shared Select fields like the open screen, then builds with the appearance type.
	/// </summary>
	object OnShowAvaterSingleAppearance(params object[] objs)
	{
		nRoleTypeIDSingleSelect = EventDispatcher.GetParamValue<int>(0, objs);
		nRoleSkinIDSingleSelect = EventDispatcher.GetParamValue<int>(1, objs);
		if (nRoleTypeIDSingleSelect == 0)
		{
			return null;
		}
		CheckAndShowPanel();
		CheckAndShowAvatarCamera();
		ClearHeroAvaterCameraTween();
		objHeroAvatarCamera.transform.localPosition = vPosHeroSingleCameraInit;
		objHeroAvatarCamera.transform.localEulerAngles = vEulerAnglesSingleAvatarCamera;
		cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
		CheckAndCreateHeroAvatarSingleAppearance();
		return null;
	}

	/// <summary>
	/// Clears every current-model ID, so the next show of even the same visual rebuilds from
	/// scratch. The type goes back to 0 before CheckAndHidePanel is called, so the panel can hide.
	/// The holder is replaced with an empty one instead of being left null, so later builds always
	/// have a parent.
	/// </summary>
	object OnHideAvaterSingle(params object[] objs)
    {
        if (null != objHeroSingle)
        {
            objHeroSingle.gameObject.SetActive(false);
        }
        nRoleTypeIDSingle = 0;
        nRoleVisualIDSingle = 0;
        nRoleVisualEffectIDSingle = 0;
        fLastUpdateTimeSingle = 0;
        nRoleAvatarSingleType = 0;
        // remove
        Destroy(objHeroSingle);
        objHeroSingle = null;
        animatorSingle = null;
        objHeroSingle = CreateHeroGameObject("heroSingle");
        cameraAvatar.depth = NORMAL_CAMERA_DEPTH;
        CheckAndHidePanel();
        return null;
    }

    /// <summary>
    /// Returns the 1-based slot of a loaded hero standing on HUD slot 3 for a positive move or slot
    /// 2 for a negative one; a move of 0 also checks slot 3. Slot 3 holds the hero before the
    /// selected one and slot 2 the hero after it. With hero 2 selected, positive returns 1 and
    /// negative returns 3. A hero still tweening is not within 0.01 of the slot and is not found,
    /// giving 0.
    /// </summary>
    object OnMoveAvater(params object[] objs)
    {
        int nIndexMove = EventDispatcher.GetParamValue<int>(0, objs);
        int nIndexCheck = 3;
        if (nIndexMove > 0)
        {
            nIndexCheck = 3;
        }
        else if (nIndexMove < 0)
        {
            nIndexCheck = 2;
        }
        for (int i = 0; i < MAX_ROLE_HERO_AMOUNT; ++i)
        {
            RoleHero roleHero = lstRoleHero[i];
            if (null != roleHero && null != roleHero.objHero && null != roleHero.animator)
            {
                if (Vector3.Distance(roleHero.objHero.transform.localPosition, CUIManager.singleton.GetHUDRolePos(nIndexCheck)) <= 0.01f)
                {
                    return i + 1;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// The return value is the slot that will become current, or 0 when the call is ignored (index
    /// 0, a move in progress, or a hero already selected). The first selection takes effect at once
    /// and builds all three slots; later ones animate through OnSelectRole.
    /// </summary>
    object OnSelectAvater(params object[] objs)
	{
		int nIndex = EventDispatcher.GetParamValue<int>(0, objs);
		if(nIndex == 0)
		{
			return 0;
		}
        if (bSelectAvaterMove)
        {
            return 0;
        }
        CheckAndShowPanel();
		if(nIndexCur <= 0 || nIndexCur > MAX_ROLE_HERO_AMOUNT)
		{
			nIndexCur = nIndex;
            for (int i = 0; i < MAX_ROLE_HERO_AMOUNT; ++i)
            {
				CheckAndCreateHeroAvatar(i + 1);
            }
            return nIndexCur;
		}
		else
		{
			if(nIndexCur == nIndex)
			{
				return 0;
			}
			nIndexTarget = nIndex;
			StopCoroutine("OnSelectRole");
			StartCoroutine("OnSelectRole");
		}

        return nIndexTarget;
	}

	/// <summary>
	/// Tweens each hero's position (not rotation) from where it stands to its slot for the target
	/// over 0.6 seconds, with the fast-in curve, and cross-fades every hero to STAND. nIndexCur
	/// changes only after the wait. Until then bSelectAvaterMove blocks new selections and idle
	/// rolls, and the new current hero then cross-fades to ACT.
	/// </summary>
	IEnumerator OnSelectRole()
	{
		bSelectAvaterMove = true;
        for(int i = 0; i < MAX_ROLE_HERO_AMOUNT; ++i)
        {
            GameObject goHero = GetHeroByIndex(i + 1);
            if (null == goHero)
            {
                continue;
            }
            // The TweenPosition component is reused when present, and ResetToBeginning restarts it
            // from the new from value.
            TweenPosition twPos = goHero.GetComponent<TweenPosition>();
            if (null == twPos)
            {
                twPos = goHero.AddComponent<TweenPosition>();
            }
            twPos.from = goHero.gameObject.transform.localPosition;
            twPos.to = GetHeroPosByIndex(i + 1, nIndexTarget);
            twPos.duration = MAIN_HUD_ROLE_MOVE_TIME;
            twPos.animationCurve = aniCurveFastIn;
            twPos.ResetToBeginning();
            twPos.PlayForward();
            Animator aniHero = GetAniByIndex(i + 1);
            if (null != aniHero)
            {
                aniHero.CrossFade(CStageDefine.ROLE_ANIMATOR_STATUS_STAND, 0.1f);
            }
        }

		yield return new WaitForSeconds(MAIN_HUD_ROLE_MOVE_TIME);

		nIndexCur = nIndexTarget;
		bSelectAvaterMove = false;
        Animator aniHeroCur = GetAniByIndex(nIndexCur);
        if (null != aniHeroCur)
        {
            aniHeroCur.CrossFade(CStageDefine.ROLE_ANIMATOR_STATUS_ACT, 0.1f);
        }
    }

	/// <summary>
	/// Jumps straight to the given hero with no tween: it cancels any move, sets nIndexCur, and
	/// rebuilds or re-poses all three slots with the new mapping.
	/// </summary>
	object OnChangeRoleAvaterCameraPos(params object[] objs)
	{
		int nIndex = EventDispatcher.GetParamValue<int>(0, objs);
		if(nIndex == 0)
		{
			return null;
		}
		if(nIndexCur == 0)
		{
			nIndexCur = nIndex;
		}
		bSelectAvaterMove = false;
		nIndexCur = nIndex;
		StopCoroutine("OnSelectRole");
        for (int i = 0; i < MAX_ROLE_HERO_AMOUNT; ++i)
        {
			CheckAndCreateHeroAvatar(i + 1);
        }
        SelectAvater(nIndex);
		return null;
	}

    /// <summary>
    /// Turns the whole single holder about its local y axis by minus half the value; a drag value
    /// of 40 turns it by -20 degrees. It is blocked while the open screen's intro runs.
    /// </summary>
    object OnChangeAvatarRotationEvent(params object[] objs)
    {
        float fValueRotate = EventDispatcher.GetParamValue<float>(0, objs);

        if (null == objHeroSingle)
        {
            return null;
        }
        if (nRoleAvatarSingleType == CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_OPEN && bSingleOpenShow)
        {
            return null;
        }
        float fRate = 0.5f;
        objHeroSingle.transform.Rotate(new Vector3(0, -fValueRotate * fRate, 0));
        return null;
    }

    /// <summary>
    /// Turns the weapon holder by minus half the value, but only when the single holder exists.
    /// </summary>
    object OnChangeRoleWeaponRotationEvent(params object[] objs)
    {
        float fValueRotate = EventDispatcher.GetParamValue<float>(0, objs);

        if (null == objHeroSingle)
        {
            return null;
        }
        float fRate = 0.5f;
        objRoleWeapon.transform.Rotate(new Vector3(0, -fValueRotate * fRate, 0));
        return null;
    }


    /// <summary>
    /// Restarts ACT from time 0 on layer 0, but only when the current state is not already ACT and
    /// has reached normalizedTime 1. It then plays the stand sound and, on the open screen, spawns
    /// a FreeEffect child that SetRoleAvatarSingleType can remove early.
    /// </summary>
    object OnPlayAvatarAnimatorEvent(params object[] objs)
    {
        if (null == objHeroSingle)
        {
            return null;
        }
        if (nRoleAvatarSingleType == CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_OPEN && bSingleOpenShow)
        {
            return null;
        }
        if(null == animatorSingle)
        {
            return null;
        }
        AnimatorStateInfo asi = animatorSingle.GetCurrentAnimatorStateInfo(0);
        if (asi.IsName(GetRandomAnimatorACTString()))
        {
            return null;
        }
        if (asi.normalizedTime < 1f)
        {
            return null;
        }
        animatorSingle.Play(GetRandomAnimatorACTString(), 0, 0);

        CRoleTypeUnitConfig cRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeIDSingle);
        if (null != cRoleTypeUnitConfig)
        {
            CData.role.PlayStandSound(cRoleTypeUnitConfig.nRoleVisualID);
        }

        if (nRoleAvatarSingleType == CommonDefine.STAGE_ROLE_AVATAR_SINGLE_TYPE_OPEN)
        {
            // free motion effect
            if (null != cRoleTypeUnitConfig)
            {
                int nEffectID = CConfig.RoleMotionTime.GetFreeMotionEffect(cRoleTypeUnitConfig.nRoleMotionTimeID);

                GameObject skillModel = new GameObject();
                skillModel.name = "FreeEffect";
                skillModel.transform.parent = animatorSingle.transform;
                skillModel.transform.localPosition = Vector3.zero;
                skillModel.transform.localEulerAngles = Vector3.zero;
                skillModel.AddComponent<CStageLightingEffectLoader>().Create(nEffectID, 1f, 1f, nUIAvaterLayer);
                CEffectTimeUnitConfig cEffectTimeUnitConfig = CConfig.EffectTime.GetData(nEffectID);
                float fDelayDestroyTime = 0;
                if (null != cEffectTimeUnitConfig)
                {
                    fDelayDestroyTime = cEffectTimeUnitConfig.nTime * 0.001f;
                }
                Destroy(skillModel, fDelayDestroyTime);
            }
        }

        return null;
    }

    /// <summary>
    /// Records the target only; it moves nothing and starts no coroutine.
    /// </summary>
    void SelectAvater(int nIndex)
	{
		nIndexTarget = nIndex;
	}

	/// <summary>
	/// Slot getters take a 1-based index and return 0 or null outside 1 to 3.
	/// </summary>
	int GetnLayerByIndex(int nIndex)
	{
        if (nIndex <= 0 || nIndex > MAX_ROLE_HERO_AMOUNT)
		{
			return 0;
		}
		return nStageRoleAnimationLayer[nIndex - 1];
	}

    long GetRoleIDByIndex(int nIndex)
	{
        if (nIndex <= 0 || nIndex > MAX_ROLE_HERO_AMOUNT)
		{
			return 0;
		}
		RoleHero roleHero = lstRoleHero[nIndex - 1];
		if(null == roleHero)
		{
			return 0;
		}
		return roleHero.nRoleID;
	}

	Animator GetAniByIndex(int nIndex)
	{
        if (nIndex <= 0 || nIndex > MAX_ROLE_HERO_AMOUNT)
		{
			return null;
		}
		RoleHero roleHero = lstRoleHero[nIndex - 1];
		if(null == roleHero)
		{
			return null;
		}
		return roleHero.animator;
	}

	GameObject GetHeroByIndex(int nIndex) {
        if (nIndex <= 0 || nIndex > MAX_ROLE_HERO_AMOUNT)
		{
			return null;
		}
		RoleHero roleHero = lstRoleHero[nIndex - 1];
		if(null == roleHero)
		{
			return null;
		}
		return roleHero.objHero;
	}
	
	GameObject GetShadowByIndex(int nIndex)
	{
        if (nIndex <= 0 || nIndex > MAX_ROLE_HERO_AMOUNT)
        {
			return null;
		}
		RoleHero roleHero = lstRoleHero[nIndex - 1];
		if(null == roleHero)
		{
			return null;
		}
		return roleHero.objShadow;
	}

	/// <summary>
	/// Parameters: 0 visual, 1 left side, 2 scale, 3 position, 4 reset-panel flag. A zero scale or
	/// position falls back to vHeroScale or the side default. The visual ID is not checked for 0
	/// here.
	/// </summary>
	object OnShowAvaterTopDialogue(params object[] objs)
	{
		nRoleVisualIDTopDialogue = EventDispatcher.GetParamValue<int>(0, objs);
		bTopDialogueLeft = EventDispatcher.GetParamValue<bool>(1, objs);
		Vector3 vScaleSet = EventDispatcher.GetParamValue<Vector3>(2, objs);
		Vector3 vPosSet = EventDispatcher.GetParamValue<Vector3>(3, objs);
		bool bDelayShow = EventDispatcher.GetParamValue<bool>(4, objs);
		if(Vector3.zero != vScaleSet)
		{
			vScaleTopDialogue = vScaleSet;
		}
		else
		{
			vScaleTopDialogue = vHeroScale;
		}
		if(Vector3.zero != vPosSet)
		{
			vPosTopDialogue = vPosSet;
		}
		else
		{
			vPosTopDialogue = bTopDialogueLeft ? vPosHeroTopDialogueLeft : vPosHeroTopDialogueRight;
		}
        // The fifth parameter is passed as bResetZero, so false keeps the panel's current local
        // position.
        CheckAndShowPanel(bDelayShow);
        CheckAndShowTopAvatarCamera();
        ClearHeroTopAvaterCameraTween();
        objHeroTopAvatarCamera.transform.localPosition = vPosHeroTopCameraInit;
        objHeroTopAvatarCamera.transform.localEulerAngles = vEulerAnglesTopAvatarCamera;
        CheckAndCreateHeroTopAvatarDialogue();
		return null;
	}

	/// <summary>
	/// Resets the built ID so the same visual loads again on the next show, and switches the top
	/// camera off; the panel itself stays active.
	/// </summary>
	object OnHideAvaterTopDialogue(params object[] objs)
	{
		if (null != objHeroTop)
		{
			Destroy(objHeroTop);
		}
		nRoleVisualIDTop = 0;
		animatorTop = null;
		objHeroTop = CreateHeroGameObject("heroTop");
		objHeroTopAvatarCamera.gameObject.SetActive(false);
        return null;
	}


    /// <summary>
    /// A zero visual is ignored; otherwise the bottom camera is placed at x 20000 and the model is
    /// built or re-posed.
    /// </summary>
    object OnShowAvaterBottomFirstLoad(params object[] objs)
    {
        nRoleVisualIDBottomFirstLoad = EventDispatcher.GetParamValue<int>(0, objs);
        if (nRoleVisualIDBottomFirstLoad == 0)
        {
            return null;
        }
        CheckAndShowPanel();
        CheckAndShowBottomAvatarCamera();
        ClearHeroBottomAvaterCameraTween();
        objHeroBottomAvatarCamera.transform.localPosition = vPosHeroBottomCameraInit;
        objHeroBottomAvatarCamera.transform.localEulerAngles = vEulerAnglesBottomAvatarCamera;
        CheckAndCreateHeroBottomAvatarFirstLoad();
        return null;
    }

    /// <summary>
    /// Returns at once when no bottom visual was ever requested. The requested ID is kept, but the
    /// built ID is cleared, so the next show reloads. The timer is cleared, which Update relies on
    /// to stop triggering this handler.
    /// </summary>
    object OnHideAvaterBottomFirstLoad(params object[] objs)
    {
        if(0 == nRoleVisualIDBottomFirstLoad)
        {
            return null;
        }
        if (null != objHeroBottom)
        {
            Destroy(objHeroBottom);
        }
        nRoleVisualIDBottom = 0;
        timerBottomFirstLoad.Clear();
        animatorBottom = null;
        objHeroBottom = CreateHeroGameObject("heroBottom");
        Utils.SetActiveSafety(objHeroBottomAvatarCamera, false);
        return null;
    }

    /// <summary>
    /// Only the NORMAL and HIGH definition settings get a shadow loader; any other setting leaves
    /// the model without a shadow.
    /// </summary>
    void CreateRoleShadow(GameObject model, int layerID)
    {
        if(CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_NORMAL == Singleton<CLocalDataManager>.singleton.GetDefiniton())
        {
            model.AddComponent<CStageRoleShadowLoader>().Create(layerID);
        }
        else if(CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH == Singleton<CLocalDataManager>.singleton.GetDefiniton())
        {
            model.AddComponent<CStageRoleShadowLoader>().Create(layerID);
        }
    }

    void CreateRoleCollider(GameObject model, int nIndex)
    {
        if(0 == nIndex)
        {
            return;
        }
    }

    /// <summary>
    /// Checks the single holder but turns the mount holder, by minus half the value around its
    /// local y axis.
    /// </summary>
    object OnChangeMountRotationEvent(params object[] objs)
    {
        float fValueRotate = EventDispatcher.GetParamValue<float>(0, objs);

        if (null == objHeroSingle)
        {
            return null;
        }
        float fRate = 0.5f;
        objRoleMount.transform.Rotate(new Vector3(0, -fValueRotate * fRate, 0));
        return null;
    }
}
