/*
 * Drives the game's main HUD. Awake finds child widgets by hierarchy path, wires button clicks and
 * registers GameWorld event handlers, which OnDestroy removes again. The HUD runs in a normal mode
 * (role avatar, SP bar, top-right battle buttons) or a world mode (joystick, name plates, MP bar,
 * social stage); CheckAndEnterWorld and CheckAndEnterNormal switch between them and UpdateHUDModel
 * applies the choice. Data events call UpdateFlag, which only marks four menu regions dirty, and
 * Update rebuilds one dirty region per red-point interval. Click handlers open panels and record
 * the returned ID so OnShowUIEvent can hide the HUD when that panel appears.
 */
using Network;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainHUDMainPanel : MonoBehaviour
{
    private const float DEFAULT_TIME_FUNC = 0.1f;
    /// <summary>
    /// Interval in seconds handed to timerCheck.Startup in OnShowScreenDone. Update runs its
    /// mystery-shop expiry check and its corp red-dot check only when that timer reports a tick,
    /// not every frame.
    /// </summary>
    private const float DEFAULT_UPDATE_CHECK_TIME = 1.0f;

    /// <summary>
    /// The six edge containers (top, top-right, left, bottom, bottom-left, bottom-right) each carry
    /// a UIWidget whose anchors OnShowUIEvent refreshes before the HUD is first shown. m_goAvatar
    /// is toggled by UpdateHUDModel and is visible only in normal mode.
    /// </summary>
    private GameObject m_goTop;
    private GameObject m_goTopRight;
    private GameObject m_goLeft;
    private GameObject m_goBottom;
    private GameObject m_goBottomLeft;
    private GameObject m_goBottomRight;
    private GameObject m_goAvatar;
    /// <summary>
    /// Attached through Utils.AttachGameObjectByPath rather than FindChild, and toggled with
    /// SetActiveSafety; UpdateHUDModel shows it only in world mode.
    /// </summary>
    private GameObject m_goNamePlate;
    /// <summary>
    /// Exactly one of these two bars is active at a time: UpdateHUDModel shows SP in normal mode
    /// and MP in world mode.
    /// </summary>
    private GameObject m_goSP;
    private GameObject m_goMP;

    private UILabel m_labelLevel;
    private UILabel m_labelPlayerName;
    private UILabel m_labelMoney;
    private UILabel m_labelEMoney;
    private UILabel m_labelSPValue;
    private UILabel m_labelMPValue;
    private UILabel m_labelPlayerFight;
    private UILabel m_labelVIPLevel;
    private UITexture m_imgPlayerFace;
    private ExButton m_btnPlayer;
    private ExButton m_btnVIP;
    private GameObject m_flagVIP;

    /// <summary>
    /// The first-charge button and the gift box share screen slots that UpdateVipGuide computes;
    /// the gift box appears only while the first-charge button is hidden. The two Desc labels show
    /// guide text while CGlobalData.needShowGuideDesc is set.
    /// </summary>
    private ExButton m_btnFirstCharge;
    private ExButton m_btnGiftBox;
    private UILabel m_btnGiftBoxDesc;
    private UILabel m_btnFirstChargeDesc;
    private GameObject m_flagFirstCharge;

    private ExButton m_btnGrowUpRoad;
    private GameObject m_flagGrowUpRoad;

    private ExButton m_btnSevenCarnival;
    private GameObject m_flagCarnival;

    private ExButton m_btnEightDay;
    private GameObject m_flagEightDay;

    private ExButton m_btnRankActive;
    private GameObject m_flagRankActive;

    private ExButton m_btnLotteryMoney;
    private GameObject m_flagLotteryMoney;

    /// <summary>
    /// Countdown widget under the rank-activity button; SetRankActiveCountTime gives it the seconds
    /// left in whichever of the two rank activities is open.
    /// </summary>
    private CTimeCountDown m_rankActiveCountTime;

    private ExButton m_btnOperateActive;
    private GameObject m_flagOperateActive;

    private ExButton m_btnCricleEmoney;
    private GameObject m_flagCricleEmoney;

    private ExButton m_btnCricleCoin;
    private GameObject m_flagCricleCoin;

    private ExButton m_btnAwakeBox;
    private GameObject m_flagAwakeBox;

    private ExButton m_btnGift;
    private GameObject m_flagGift;

    private ExButton m_btnShop;
    private GameObject m_flagShop;

    private ExButton m_btnRank;
    private GameObject m_flagRank;

    /// <summary>
    /// Button group visible only in normal mode. Its story, join and weapon buttons are not laid
    /// out on a grid; UpdateHUDRightColomnMenu moves the visible ones into the fixed slots saved in
    /// m_posRightMenuList.
    /// </summary>
    private GameObject m_goTopRightNormal;
    private ExButton m_btnDuplicate;
    private ExButton m_btnGameActive;
    private ExButton m_btnLuckDrawRole;
    private ExButton m_btnLuckDrawEquipment;
    private GameObject m_flagDuplicate;
    private GameObject m_flagGameActive;
    private GameObject m_flagLuckDrawRole;
    private GameObject m_flagLuckDrawEquipment;

    /// <summary>
    /// Button group visible only in world mode; UpdateTopRightMenu lays its visible buttons out on
    /// a grid whose origin, cell size and row length come from its posLine widget.
    /// </summary>
    private GameObject m_goTopRightWorld;
    private ExButton m_btnMap;
    private GameObject m_flagMap;
    private ExButton m_btnSalary;
    private GameObject m_flagSalary;
    private ExButton m_btnReward;
    private GameObject m_flagReward;
    private ExButton m_btnEvent;
    private GameObject m_flagEvent;
    private ExButton m_btnPrestige;
    private GameObject m_flagPrestige;
    private ExButton m_btnMounts;
    private GameObject m_flagMounts;
    private ExButton m_btnBattleScoreRank;

    private UIChatModel m_chatModel;
    private MainHUDMainPanelSubJoystick m_uiSubJoystick;

    private GameObject m_flagMail;
    private GameObject m_flagFirend;
    private ExButton m_btnMessage;

    /// <summary>
    /// Background sprite behind the bottom-right main menu; UpdateMainMenuPosition resizes its
    /// width to the number of visible menu buttons.
    /// </summary>
    private UISprite m_sprMainMenuBackgroun;
    private ExButton m_btnMain;
    private ExButton m_btnMainWorld;
    private ExButton m_btnUserState;

    private ExButton m_btnRole;
    private GameObject m_flagRole;
    private ExButton m_btnTreasure;
    private GameObject m_flagTreasure;
    private ExButton m_btnBag;
    private GameObject m_flagBag;
    private ExButton m_btnEquip;
    private GameObject m_flagEquip;
    private ExButton m_btnArtifact;
    private GameObject m_flagArtifact;
    private ExButton m_btnZhenFa;
    private GameObject m_flagZhenFa;
    private ExButton m_btnTask;
    private GameObject m_flagTask;
    private ExButton m_btnCorp;
    private GameObject m_flagCorp;
    private ExButton m_btnTuJian;
    private GameObject m_flagTuJian;

    private GameObject m_flagActivity;
    private MainHUDMainPanelSubPeerage m_subPeerageIcon;
    private MainHUDMainPanelSubOpenFunc m_subOpenFuncPanel;

    /// <summary>
    /// One-based index into CData.role.nowSaveDuplicateAttRoleList for the avatar the camera
    /// focuses on. 0 means unset; ShowScreen and OnUpdateEstablish reset it to 1. It changes only
    /// when SelectAvater gets a nonzero result from the avatar panel.
    /// </summary>
    private int nSelectRoleIndex;
    /// <summary>
    /// When non-null, CheckAndEnterWorld moves this object to a fixed distant position (25000 on
    /// each axis) before showing the world HUD.
    /// </summary>
    private GameObject m_goLoadAvatar;
    /// <summary>
    /// Time of the last red-dot region refresh. While it is 0, Update does no staggered refreshes;
    /// OnLoadUICompleteEvent and UpdateHUDMenu give it a real time to start the cycle.
    /// </summary>
    private float m_redFlagStarTime;
    /// <summary>
    /// Dirty flags for the four menu regions. UpdateFlag sets all four, Update clears and rebuilds
    /// one per interval in the order bottom, top-left, top-right, right column, and UpdateHUDMenu
    /// clears all four after a synchronous rebuild.
    /// </summary>
    private bool m_bRedFlagTopLeft;
    private bool m_bRedFlagTopRight;
    private bool m_bRedFlagRight;
    private bool m_bRedFlagBottom;

    private readonly Color colorGray = new Color(0f, 0f, 0f, 0.5f);

    private CTimer timerCheck = new CTimer();

    /// <summary>
    /// Top-left button grid read from the posLine widget in Awake: local position is the first
    /// cell, width and height are the step between cells, and the line amount is buttons per row.
    /// The default 99 effectively keeps everything on one row.
    /// </summary>
    private Vector3 m_vPosInitTopLeftButton = Vector3.zero;
    private Vector2 m_vSizeInitTopLeftButton = Vector3.zero;
    private int m_nLineAmountTopLeftButton = 99;
    /// <summary>
    /// Same grid parameters for the world-mode top-right group, read from its own posLine widget;
    /// UpdateTopRightMenu grows this grid leftwards and upwards instead of rightwards and
    /// downwards.
    /// </summary>
    private Vector3 m_vPosInitTopRightButton = Vector3.zero;
    private Vector2 m_vSizeInitTopRightButton = Vector3.zero;
    private int m_nLineAmountTopRightButton = 99;

    private Vector3 m_vPosInitTopRightColomnButton = new Vector3(-52f, -215f, 0f);
    /// <summary>
    /// Slot positions captured in Awake from the bottom-right buttons in the order corp, tujian,
    /// zhenfa, artifact, equip, bag, treasure, role. UpdateMainMenuPosition fills slots from the
    /// front with visible buttons in that same order, so hiding one button shifts the later ones
    /// down a slot.
    /// </summary>
    private List<Vector3> m_posMainMenuList = new List<Vector3>();
    /// <summary>
    /// Three slots captured from the story, join and weapon buttons before any is hidden;
    /// UpdateHUDRightColomnMenu appends visible buttons in that same order and fills slots from the
    /// front.
    /// </summary>
    private List<Vector3> m_posRightMenuList = new List<Vector3>();

    /// <summary>
    /// IsCorpShowFlag stamps m_nPrevCorpFlagCheckTime when the player has a corp. Update calls
    /// CheckCorpFlag once more than m_nCorpFlaghCheckDelayTime (5 s) has passed since the stamp.
    /// With no corp the stamp is not updated, so the check repeats on each timer tick.
    /// </summary>
    private float m_nPrevCorpFlagCheckTime;
    private float m_nCorpFlaghCheckDelayTime = 5.0f;

    /// <summary>
    /// ID of the last panel opened from the HUD, as returned by the show call. OnShowUIEvent hides
    /// the HUD when a panel with this ID reaches the screen, then resets it to 0.
    /// </summary>
    private int nUIPanelIDOpenLast;

    /// <summary>
    /// Monster whose fight is pending after the approach finished. While nonzero, further
    /// go-complete events are ignored; OnMonsterTalkSuccess sends the fight and clears it.
    /// </summary>
    private int m_saveMonsterID;

    /// <summary>
    /// Static, so it is shared by every instance and outlives this object. Once OnShowUIEvent has
    /// loaded the first avatar it stays true, because this class never clears it.
    /// </summary>
    private static bool s_bLoadAvatar = false;

    // Use this for initialization
    void Awake()
    {
        // FindChild returns null for a renamed or missing child, and reading .gameObject then
        // throws, so these paths must match the prefab hierarchy exactly.
        m_goTop = transform.FindChild("TopContainer").gameObject;
        m_goTopRight = transform.FindChild("TopRightContainer").gameObject;
        m_goLeft = transform.FindChild("LeftContainer").gameObject;
        m_goBottom = transform.FindChild("BottomContainer").gameObject;
        m_goBottomLeft = transform.FindChild("BottomLeftContainer").gameObject;
        m_goBottomRight = transform.FindChild("BottomRightContainer").gameObject;
        m_goAvatar = transform.FindChild("AvatarContainer").gameObject;
        Utils.AttachGameObjectByPath(ref m_goNamePlate, transform, "NamePlatePanel", false, true);

        m_goSP = m_goTop.transform.FindChild("SP").gameObject;
        m_goMP = m_goTop.transform.FindChild("MP").gameObject;

        // Top
        m_labelLevel = m_goTop.transform.FindChild("bgLine/Lev").GetComponent<UILabel>();
        m_labelPlayerName = m_goTop.transform.FindChild("bgLine/PlayerName").GetComponent<UILabel>();
        m_labelPlayerFight = m_goTop.transform.FindChild("bgLine/FightValue").GetComponent<UILabel>();
        m_labelSPValue = m_goTop.transform.FindChild("SP/Value").GetComponent<UILabel>();
        m_labelMPValue = m_goTop.transform.FindChild("MP/Value").GetComponent<UILabel>();
        m_labelMoney = m_goTop.transform.FindChild("Money/Value").GetComponent<UILabel>();
        m_labelEMoney = m_goTop.transform.FindChild("EMoney/Value").GetComponent<UILabel>();

        // Each "+" button under a resource bar opens a purchase or pay panel. Local variables are
        // enough because nothing else touches these buttons after wiring.
        var btnSPAdd = m_goTop.transform.FindChild("SP/BtnAdd").GetComponent<ExButton>();
        btnSPAdd.onClick.Add(new EventDelegate(OnBtnSPAddClick));

        var btnMPAdd = m_goTop.transform.FindChild("MP/BtnAdd").GetComponent<ExButton>();
        btnMPAdd.onClick.Add(new EventDelegate(OnBtnMPAddClick));

        var btnMoneyAdd = m_goTop.transform.FindChild("Money/BtnAdd").GetComponent<ExButton>();
        btnMoneyAdd.onClick.Add(new EventDelegate(OnBtnMoneyAddClick));

        var btnEMoneyAdd = m_goTop.transform.FindChild("EMoney/BtnAdd").GetComponent<ExButton>();
        btnEMoneyAdd.onClick.Add(new EventDelegate(OnBtnEMoneyAddClick));

        m_btnPlayer = m_goTop.transform.FindChild("Buttons/btnPlayer").GetComponent<ExButton>();
        m_btnPlayer.onClick.Add(new EventDelegate(OnBtnPlayerClick));

        m_btnVIP = m_goTop.transform.FindChild("Buttons/btnVIP").GetComponent<ExButton>();
        m_btnVIP.onClick.Add(new EventDelegate(OnBtnVIPClick));
        // Red-dot markers are children named "flag" on their buttons. They start hidden here and
        // are shown only by the later menu refresh passes.
        m_flagVIP = m_goTop.transform.FindChild("Buttons/btnVIP/flag").gameObject;
        m_flagVIP.SetActive(false);

        // The posLine widget encodes the top-left layout. Its X rotation in degrees, rounded, is
        // the number of buttons per row; for example, 3.9 rounds to 4. A rotation that rounds to 0
        // or below falls back to 99 per row.
        var btnPosLine = m_goTop.transform.FindChild("Buttons/posLine").GetComponent<UIWidget>();
        m_vPosInitTopLeftButton = btnPosLine.transform.localPosition;
        m_vSizeInitTopLeftButton = new Vector2(btnPosLine.width, btnPosLine.height);
        m_nLineAmountTopLeftButton = Mathf.RoundToInt(btnPosLine.transform.localEulerAngles.x);
        if (m_nLineAmountTopLeftButton <= 0)
        {
            m_nLineAmountTopLeftButton = 99;
        }

        m_btnFirstCharge = m_goTop.transform.FindChild("Buttons/btnFirstCharge").GetComponent<ExButton>();
        m_btnFirstCharge.onClick.Add(new EventDelegate(OnBtnFirstChargeClick));
        m_btnFirstChargeDesc = m_btnFirstCharge.transform.Find("Desc").GetComponent<UILabel>();
        
        m_btnGiftBox = m_goTop.transform.FindChild("Buttons/btnGiftBox").GetComponent<ExButton>();
        // The gift box starts hidden and gets no click here. UpdateVipGuide decides its visibility
        // and installs its click handler with EventDelegate.Set on each refresh.
        m_btnGiftBox.gameObject.SetActive(false);
        m_btnGiftBoxDesc = m_btnGiftBox.transform.Find("Desc").GetComponent<UILabel>();
        m_flagFirstCharge = m_btnFirstCharge.transform.FindChild("flag").gameObject;
        m_flagFirstCharge.SetActive(false);

        m_btnGrowUpRoad = m_goTop.transform.FindChild("Buttons/btnGrowUpRoad").GetComponent<ExButton>();
        m_btnGrowUpRoad.onClick.Add(new EventDelegate(OnBtnGrowUpRoad));
        m_flagGrowUpRoad = m_btnGrowUpRoad.transform.FindChild("flag").gameObject;
        m_flagGrowUpRoad.SetActive(false);
        
        m_btnSevenCarnival = m_goTop.transform.FindChild("Buttons/btnSevenCarnival").GetComponent<ExButton>();
        m_btnSevenCarnival.onClick.Add(new EventDelegate(OnBtnSevenCarnival));
        m_flagCarnival = m_btnSevenCarnival.transform.FindChild("flag").gameObject;
        m_flagCarnival.SetActive(false);

        m_btnEightDay = m_goTop.transform.FindChild("Buttons/btnEightDay").GetComponent<ExButton>();
        // The eight-day button opens the continue-login panel through OnBtnContinueLoginClick.
        m_btnEightDay.onClick.Add(new EventDelegate(OnBtnContinueLoginClick));
        m_flagEightDay = m_btnEightDay.transform.FindChild("flag").gameObject;
        m_flagEightDay.SetActive(false);

        m_btnRankActive = m_goTop.transform.FindChild("Buttons/btnRankActive").GetComponent<ExButton>();
        m_btnRankActive.onClick.Add(new EventDelegate(OnBtnRankActiveClick));
        m_flagRankActive = m_btnRankActive.transform.FindChild("flag").gameObject;
        m_flagRankActive.SetActive(false);

        m_btnLotteryMoney = m_goTop.transform.FindChild("Buttons/btnLotteryMoney").GetComponent<ExButton>();
        m_btnLotteryMoney.onClick.Add(new EventDelegate(OnBtnLotteryMoneyClick));
        m_flagLotteryMoney = m_btnLotteryMoney.transform.FindChild("flag").gameObject;
        m_flagLotteryMoney.SetActive(false);

        m_rankActiveCountTime = m_btnRankActive.transform.FindChild("time").GetComponent<CTimeCountDown>();

        m_btnOperateActive = m_goTop.transform.FindChild("Buttons/btnOperateActive").GetComponent<ExButton>();
        m_btnOperateActive.onClick.Add(new EventDelegate(OnBtnOperateActiveClick));
        m_flagOperateActive = m_btnOperateActive.transform.FindChild("flag").gameObject;
        m_flagOperateActive.SetActive(false);

        m_btnCricleEmoney = m_goTop.transform.FindChild("Buttons/btnCricleEmoney").GetComponent<ExButton>();
        m_btnCricleEmoney.onClick.Add(new EventDelegate(OnBtnTurnCricleEmoneyClick));
        m_flagCricleEmoney = m_btnCricleEmoney.transform.FindChild("flag").gameObject;
        m_flagCricleEmoney.SetActive(false);

        m_btnCricleCoin = m_goTop.transform.FindChild("Buttons/btnCricleCoin").GetComponent<ExButton>();
        m_btnCricleCoin.onClick.Add(new EventDelegate(OnBtnTurnCricleCoinClick));
        m_flagCricleCoin = m_btnCricleCoin.transform.FindChild("flag").gameObject;
        m_flagCricleCoin.SetActive(false);

        m_btnAwakeBox = m_goTop.transform.FindChild("Buttons/btnAwakeBox").GetComponent<ExButton>();
        m_btnAwakeBox.onClick.Add(new EventDelegate(OnBtnAwakeBoxClick));
        m_flagAwakeBox = m_btnAwakeBox.transform.FindChild("flag").gameObject;
        m_flagAwakeBox.SetActive(false);

        m_btnTask = m_goTop.transform.FindChild("Buttons/btnTask").GetComponent<ExButton>();
        m_btnTask.onClick.Add(new EventDelegate(OnBtnTaskClick));
        m_flagTask = m_btnTask.transform.FindChild("flag").gameObject;
        m_flagTask.SetActive(false);

        m_btnGift = m_goTop.transform.FindChild("Buttons/btnGift").GetComponent<ExButton>();
        // The gift button is wired to the daily sign-in handler, and CheckGiftFlag drives its red
        // dot.
        m_btnGift.onClick.Add(new EventDelegate(OnBtnSignClick));
        m_flagGift = m_btnGift.transform.FindChild("flag").gameObject;
        m_flagGift.SetActive(false);

        m_btnShop = m_goTop.transform.FindChild("Buttons/btnShop").GetComponent<ExButton>();
        m_btnShop.onClick.Add(new EventDelegate(OnBtnShopClick));
        m_flagShop = m_btnShop.transform.FindChild("flag").gameObject;
        m_flagShop.SetActive(false);

        m_btnRank = m_goTop.transform.FindChild("Buttons/btnRank").GetComponent<ExButton>();
        m_btnRank.onClick.Add(new EventDelegate(OnBtnRankClick));
        m_flagRank = m_btnRank.transform.FindChild("flag").gameObject;
        m_flagRank.SetActive(false);

        m_labelVIPLevel = m_btnVIP.transform.FindChild("value").GetComponent<UILabel>();
        m_imgPlayerFace = m_btnPlayer.transform.FindChild("iconFace").GetComponent<UITexture>();

        var tipMoney = m_goTop.transform.FindChild("Tips/tipMoney").gameObject;
        // UIEventListener onClick is assigned, not added, so it replaces any handler already on
        // that object. The handler receives the clicked object and places the tip relative to it.
        UIEventListener.Get(tipMoney).onClick = OnMoneyTipClick;
        var tipEMoney = m_goTop.transform.FindChild("Tips/tipEMoney").gameObject;
        UIEventListener.Get(tipEMoney).onClick = OnEMoneyTipClick;
        var tipStrength = m_goTop.transform.FindChild("Tips/tipStrength").gameObject;
        UIEventListener.Get(tipStrength).onClick = OnStrengthTipClick;

        // TopRight
        m_goTopRightNormal = m_goTopRight.transform.FindChild("Normal").gameObject;
        m_btnDuplicate = m_goTopRightNormal.transform.FindChild("btnBattle").GetComponent<ExButton>();
        m_btnDuplicate.onClick.Add(new EventDelegate(OnBtnBattleClick));
        m_btnGameActive = m_goTopRightNormal.transform.FindChild("btnStory").GetComponent<ExButton>();
        m_btnGameActive.onClick.Add(new EventDelegate(OnBtnStoryClick));
        m_btnLuckDrawRole = m_goTopRightNormal.transform.FindChild("btnJoin").GetComponent<ExButton>();
        m_btnLuckDrawRole.onClick.Add(new EventDelegate(OnBtnJoinClick));
        m_btnLuckDrawEquipment = m_goTopRightNormal.transform.FindChild("btnWeapon").GetComponent<ExButton>();
        m_btnLuckDrawEquipment.onClick.Add(new EventDelegate(OnBtnWeaponClick));

        // Saved before UpdateHUDRightColomnMenu ever hides a button, so the slots reflect the
        // prefab layout. m_btnDuplicate is not part of the list and keeps its own position.
        m_posRightMenuList.Add(m_btnGameActive.transform.localPosition);
        m_posRightMenuList.Add(m_btnLuckDrawRole.transform.localPosition);
        m_posRightMenuList.Add(m_btnLuckDrawEquipment.transform.localPosition);

        m_flagDuplicate = m_btnDuplicate.transform.FindChild("flag").gameObject;
        m_flagDuplicate.SetActive(false);
        m_flagLuckDrawRole = m_btnLuckDrawRole.transform.FindChild("flag").gameObject;
        m_flagLuckDrawRole.SetActive(false);
        m_flagGameActive = m_btnGameActive.transform.FindChild("flag").gameObject;
        m_flagGameActive.SetActive(false);
        m_flagLuckDrawEquipment = m_btnLuckDrawEquipment.transform.FindChild("flag").gameObject;
        m_flagLuckDrawEquipment.SetActive(false);


        m_goTopRightWorld = m_goTopRight.transform.FindChild("World").gameObject;
        // Same posLine scheme as the top-left grid, read from the world group's own widget.
        var btnPosLineR = m_goTopRightWorld.transform.FindChild("posLine").GetComponent<UIWidget>();
        m_vPosInitTopRightButton = btnPosLineR.transform.localPosition;
        m_vSizeInitTopRightButton = new Vector2(btnPosLineR.width, btnPosLineR.height);
        m_nLineAmountTopRightButton = Mathf.RoundToInt(btnPosLineR.transform.localEulerAngles.x);
        if (m_nLineAmountTopRightButton <= 0)
        {
            m_nLineAmountTopRightButton = 99;
        }

        m_btnMap = m_goTopRightWorld.transform.FindChild("btnMap").GetComponent<ExButton>();
        m_btnMap.onClick.Add(new EventDelegate(OnBtnMapClick));
        m_flagMap = m_btnMap.transform.FindChild("flag").gameObject;
        m_flagMap.SetActive(false);
        m_btnSalary = m_goTopRightWorld.transform.FindChild("btnSalary").GetComponent<ExButton>();
        m_btnSalary.onClick.Add(new EventDelegate(OnBtnSalaryClick));
        m_flagSalary = m_btnSalary.transform.FindChild("flag").gameObject;
        m_flagSalary.SetActive(false);
        m_btnReward = m_goTopRightWorld.transform.FindChild("btnReward").GetComponent<ExButton>();
        m_btnReward.onClick.Add(new EventDelegate(OnBtnRewardClick));
        m_flagReward = m_btnReward.transform.FindChild("flag").gameObject;
        m_flagReward.SetActive(false);
        m_btnEvent = m_goTopRightWorld.transform.FindChild("btnEvent").GetComponent<ExButton>();
        m_btnEvent.onClick.Add(new EventDelegate(OnBtnEventClick));
        m_flagEvent = m_btnEvent.transform.FindChild("flag").gameObject;
        m_flagEvent.SetActive(false);
        m_btnPrestige = m_goTopRightWorld.transform.FindChild("btnPrestige").GetComponent<ExButton>();
        m_btnPrestige.onClick.Add(new EventDelegate(OnBtnPrestigeClick));
        m_flagPrestige = m_btnPrestige.transform.FindChild("flag").gameObject;
        m_flagPrestige.SetActive(false);
        m_btnMounts = m_goTopRightWorld.transform.FindChild("btnMount").GetComponent<ExButton>();
        m_btnMounts.onClick.Add(new EventDelegate(OnBtnMountsClick));
        m_flagMounts = m_btnMounts.transform.FindChild("flag").gameObject;
        m_flagMounts.SetActive(false);
        m_btnBattleScoreRank = m_goTopRightWorld.transform.FindChild("btnBattleScoreRank").GetComponent<ExButton>();
        m_btnBattleScoreRank.onClick.Add(new EventDelegate(OnBtnBattleScoreRankClickEvent));

        // BottomRight

        Utils.AttachComponentByPath<UISprite>(ref m_sprMainMenuBackgroun, m_goBottomRight, "MainMenuList", false, true);

        m_btnRole = m_goBottomRight.transform.FindChild("MainMenuList/BtnRole").GetComponent<ExButton>();
        m_btnRole.onClick.Add(new EventDelegate(OnBtnRoleClick));
        m_btnTreasure = m_goBottomRight.transform.FindChild("MainMenuList/BtnTreasure").GetComponent<ExButton>();
        m_btnTreasure.onClick.Add(new EventDelegate(OnBtnTreasureClick));
        m_btnBag = m_goBottomRight.transform.FindChild("MainMenuList/BtnBag").GetComponent<ExButton>();
        m_btnBag.onClick.Add(new EventDelegate(OnBtnBagClick));
        m_btnEquip = m_goBottomRight.transform.FindChild("MainMenuList/BtnEquip").GetComponent<ExButton>();
        m_btnEquip.onClick.Add(new EventDelegate(OnBtnEquipClick));
        m_btnArtifact = m_goBottomRight.transform.FindChild("MainMenuList/BtnArtifact").GetComponent<ExButton>();
        m_btnArtifact.onClick.Add(new EventDelegate(OnBtnArtifactClick));
        m_btnZhenFa = m_goBottomRight.transform.FindChild("MainMenuList/BtnZhenFa").GetComponent<ExButton>();
        m_btnZhenFa.onClick.Add(new EventDelegate(OnBtnZhenFaClick));
        m_btnTuJian = m_goBottomRight.transform.FindChild("MainMenuList/BtnTujian").GetComponent<ExButton>();
        m_btnTuJian.onClick.Add(new EventDelegate(OnBtnTujianClick));
        m_btnCorp = m_goBottomRight.transform.FindChild("MainMenuList/BtnCorp").GetComponent<ExButton>();
        m_btnCorp.onClick.Add(new EventDelegate(OnBtnCorpActiveClick));

        m_flagRole = m_btnRole.transform.FindChild("flag").gameObject;
        m_flagRole.SetActive(false);
        m_flagTreasure = m_btnTreasure.transform.FindChild("flag").gameObject;
        m_flagTreasure.SetActive(false);
        m_flagBag = m_btnBag.transform.FindChild("flag").gameObject;
        m_flagBag.SetActive(false);
        m_flagEquip = m_btnEquip.transform.FindChild("flag").gameObject;
        m_flagEquip.SetActive(false);
        m_flagArtifact = m_btnArtifact.transform.FindChild("flag").gameObject;
        m_flagArtifact.SetActive(false);
        m_flagZhenFa = m_btnZhenFa.transform.FindChild("flag").gameObject;
        m_flagZhenFa.SetActive(false);
        m_flagTuJian = m_btnTuJian.transform.FindChild("flag").gameObject;
        m_flagTuJian.SetActive(false);
        m_flagCorp = m_btnCorp.transform.FindChild("flag").gameObject;
        m_flagCorp.SetActive(false);
        
        // This order has to match the order of the visibility checks in UpdateMainMenuPosition,
        // because slot i goes to the i-th visible button.
        m_posMainMenuList.Add(m_btnCorp.transform.localPosition);
        m_posMainMenuList.Add(m_btnTuJian.transform.localPosition);
        m_posMainMenuList.Add(m_btnZhenFa.transform.localPosition);
        m_posMainMenuList.Add(m_btnArtifact.transform.localPosition);
        m_posMainMenuList.Add(m_btnEquip.transform.localPosition);
        m_posMainMenuList.Add(m_btnBag.transform.localPosition);
        m_posMainMenuList.Add(m_btnTreasure.transform.localPosition);
        m_posMainMenuList.Add(m_btnRole.transform.localPosition);

        // BottomLeft
        m_chatModel = m_goBottomLeft.transform.FindChild("UIChatModel").GetComponent<UIChatModel>();
        var btnMail = m_goBottomLeft.transform.FindChild("BtnMail").GetComponent<ExButton>();
        btnMail.onClick.Add(new EventDelegate(OnBtnMailClick));
        var btnFriend = m_goBottomLeft.transform.FindChild("BtnFriend").GetComponent<ExButton>();
        btnFriend.onClick.Add(new EventDelegate(OnBtnFriendClick));
        m_flagMail = btnMail.transform.FindChild("flag").gameObject;
        m_flagMail.SetActive(false);
        m_flagFirend = btnFriend.transform.FindChild("flag").gameObject;
        m_flagFirend.SetActive(false);
        // The joystick is active only in world mode (UpdateHUDModel).
        m_uiSubJoystick = m_goBottomLeft.transform.FindChild("Joystick").GetComponent<MainHUDMainPanelSubJoystick>();
        m_btnMessage = m_goBottomLeft.transform.FindChild("BtnMessage").GetComponent<ExButton>();
        m_btnMessage.onClick.Add(new EventDelegate(OnBtnMessageClickEvent));
        // The message button starts hidden; SetBtnMessageStatus, OnInviteSyncEvent and
        // OnHUDFailRemind show it when invites or battle notices arrive.
        m_btnMessage.gameObject.SetActive(false);

        // Bottom
        m_btnMain = m_goBottomRight.transform.FindChild("BtnMain").GetComponent<ExButton>();
        // Both mode-switch buttons sit in the bottom-right container. UpdateHUDModel keeps exactly
        // one of them active: BtnMain in normal mode, BtnMainWorld in world mode.
        m_btnMain.onClick.Add(new EventDelegate(OnBtnMainClick));
        m_flagActivity = m_btnMain.transform.FindChild("flagActivity").gameObject;
        m_flagActivity.SetActive(false);
        m_btnMainWorld = m_goBottomRight.transform.FindChild("BtnMainWorld").GetComponent<ExButton>();
        m_btnMainWorld.onClick.Add(new EventDelegate(OnBtnMainWorldClick));
        m_btnUserState = m_goBottomRight.transform.FindChild("MainMenuList/PlayerTitle/BtnUserState").GetComponent<ExButton>();
        m_btnUserState.onClick.Add(new EventDelegate(OnBtnUserStateClick));
        // The same BtnUserState object serves as the title-panel button and as the peerage display
        // component refreshed by ShowScreen and UpdateBaseInfo.
        m_subPeerageIcon = m_goBottomRight.transform.FindChild("MainMenuList/PlayerTitle/BtnUserState").GetComponent<MainHUDMainPanelSubPeerage>();
        m_subOpenFuncPanel = m_goTopRight.transform.FindChild("OpenFunc").GetComponent<MainHUDMainPanelSubOpenFunc>();

        // OnDestroy removes these same event/handler pairs. Any registration added here needs a
        // matching UnRegist there with the same handler.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("PreLoadUICompleteDone", OnPreLoadUICompleteDone);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("DestroyUIPanel", OnDestroyUIEvent);
        EventDispatcher.GameWorld.Regist("strShowMainHUDMainPanel", OnShowHUDPanelEvent);
        EventDispatcher.GameWorld.Regist("strHideMainHUDMainPanel", OnHiddenHUDPanelEvent);
        EventDispatcher.GameWorld.Regist("playerInfoAttribChange", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.Regist("strGetRoleForce", OnUpdateRoleForceEvent);
        // Most data-change events go to OnUpdateStateEvent, which only calls UpdateFlag. The HUD
        // is then rebuilt by Update over the next intervals instead of once per event.
        EventDispatcher.GameWorld.Regist("SignMonthSign", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("SignMonthReplenish", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("UpdateSignDaysInfo", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("actMailListQuery", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("actMailExtract", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("actMailDelete", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("actUpdateTask", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("actUpdateTaskIntergarl", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("actUpdateTaskIntergarlReward", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strSyncChapterAwardInfo", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("chapterRewardaAward", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strengthPresentStart", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strengthPresentOver", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strengthPresentQueryStatus", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strengthPresentGet", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("query_phalanx", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strMysteryShopStart", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strMysteryShopOver", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("worldPrizeNotifyPrize", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strQueryUserTradeInfo", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strQueryDrunkeryInfo", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strCommonFunUsersSync", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strActQueryFriendApplyList", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("chatBroadcast", OnChatBroadcast);
        EventDispatcher.GameWorld.Regist("strCloseFriendMainPanle", OnUpdateFriendFlag);
        EventDispatcher.GameWorld.Regist("strHaveFriendApply", OnUpdateFriendFlag);
        EventDispatcher.GameWorld.Regist("strFunOpenSync", OnFunOpenSync);
        EventDispatcher.GameWorld.Regist("WorldBossShowPanel", OnShowWorldBoss);
        EventDispatcher.GameWorld.Regist("strSocialRoleClick", OnSocialRoleClick);
        EventDispatcher.GameWorld.Regist("worldTourClick", OnWorldTourClick);
        EventDispatcher.GameWorld.Regist("strActQueryCityTask", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("actCompleteTask", OnTaskCompleteEvent);
        EventDispatcher.GameWorld.Regist("strActionTaskCheckNextStep", OnCheckNextStepEvent);
        EventDispatcher.GameWorld.Regist("strMainHUDMainPanelEnterNormal", OnChangeToEnterNormal);
        EventDispatcher.GameWorld.Regist("strMainHUDMainPanelEnterWorld", OnChangeToEnterWorld);
        EventDispatcher.GameWorld.Regist("strSocialMoveUnreachable", OnEventSocialMoveUnreachable);
        EventDispatcher.GameWorld.Regist("strSocialCityMenu", OnShowCityMenuEvent);
        EventDispatcher.GameWorld.Regist("strActionTaskGo", OnActionTaskGo);
        EventDispatcher.GameWorld.Regist("strActionTaskGoComplete", OnActionTaskGoComplete);
        EventDispatcher.GameWorld.Regist("strSocialMoveToCity", OnSocialMoveToCity);
        EventDispatcher.GameWorld.Regist("strSocialMoveToBoss", OnSocialMoveToBoss);
        EventDispatcher.GameWorld.Regist("strSocialMoveToCorpResBoss", OnSocialMoveToCorpResBoss);
        EventDispatcher.GameWorld.Regist("strMainHUDMainPanelChangeAvatar", OnChangeAvatarEvent);
        EventDispatcher.GameWorld.Regist("strMainHUDMainPanelClickAvatar", OnClickAvatarEvent);
        EventDispatcher.GameWorld.Regist("strDuplicateEstablishSync", OnUpdateEstablish);
        EventDispatcher.GameWorld.Regist("syncNewbieGuideChooseNameFlag", OnNewbieGuideChooseName);
        EventDispatcher.GameWorld.Regist("strMainHUDMainPanelHideSocialStageDisaplay", OnHideSocialStageDisaplay);
        EventDispatcher.GameWorld.Regist("strMainHUDMainPanelShowSocialStageDisaplay", OnShowSocialStageDisaplay);
        EventDispatcher.GameWorld.Regist("change_title_value", OnChangeStateValue);
        EventDispatcher.GameWorld.Regist("strPeerageUpgradeLevel", OnChangeStateValue);
        // UpdateSignDaysInfo is registered a second time with a different handler. Besides marking
        // regions dirty, it rebuilds the top-left menu at once so the sign buttons change without
        // waiting for the staggered pass.
        EventDispatcher.GameWorld.Regist("UpdateSignDaysInfo", OnUpdateContinueLogin);
        EventDispatcher.GameWorld.Regist("event_artifact_unlock_success", OnEventUpdateArtifactHint);
        EventDispatcher.GameWorld.Regist("event_artifact_refine_success", OnEventUpdateArtifactHint);
        EventDispatcher.GameWorld.Regist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.Regist("strWorldMonsterGo", OnWorldMonsterGoEvent);
        EventDispatcher.GameWorld.Regist("strWorldMonsterGoComplete", OnWorldMonsterGoCompleteEvent);
        EventDispatcher.GameWorld.Regist("strWorldMonsterNextStep", OnWorldMonsterNextSteoEvent);
        EventDispatcher.GameWorld.Regist("CorpBossInfo", OnCorpBossStauts);
        EventDispatcher.GameWorld.Regist("QeryRedDotIinfo", OnUpdateStateEvent);
        EventDispatcher.GameWorld.Regist("strCorpInviteSync", OnInviteSyncEvent);
        EventDispatcher.GameWorld.Regist("strCorpResBossShowPanel", OnShowCorpResBoss);
        EventDispatcher.GameWorld.Regist("strHUDfailRemind", OnHUDFailRemind);
    }

    void OnDestroy()
    {
        // Mirrors the Regist list in Awake pair for pair.
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("PreLoadUICompleteDone", OnPreLoadUICompleteDone);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("DestroyUIPanel", OnDestroyUIEvent);
        EventDispatcher.GameWorld.UnRegist("strShowMainHUDMainPanel", OnShowHUDPanelEvent);
        EventDispatcher.GameWorld.UnRegist("strHideMainHUDMainPanel", OnHiddenHUDPanelEvent);
        EventDispatcher.GameWorld.UnRegist("playerInfoAttribChange", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.UnRegist("strGetRoleForce", OnUpdateRoleForceEvent);
        EventDispatcher.GameWorld.UnRegist("SignMonthSign", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("SignMonthReplenish", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateSignDaysInfo", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("actMailListQuery", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("actMailExtract", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("actMailDelete", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("actUpdateTask", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("actUpdateTaskIntergarl", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("actUpdateTaskIntergarlReward", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strSyncChapterAwardInfo", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("chapterRewardaAward", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strengthPresentStart", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strengthPresentOver", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strengthPresentQueryStatus", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strengthPresentGet", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("query_phalanx", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strMysteryShopStart", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strMysteryShopOver", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("worldPrizeNotifyPrize", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strQueryUserTradeInfo", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strQueryDrunkeryInfo", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strCommonFunUsersSync", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strActQueryFriendApplyList", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("chatBroadcast", OnChatBroadcast);
        EventDispatcher.GameWorld.UnRegist("strCloseFriendMainPanle", OnUpdateFriendFlag);
        EventDispatcher.GameWorld.UnRegist("strHaveFriendApply", OnUpdateFriendFlag);
        EventDispatcher.GameWorld.UnRegist("strFunOpenSync", OnFunOpenSync);
        EventDispatcher.GameWorld.UnRegist("WorldBossShowPanel", OnShowWorldBoss);
        EventDispatcher.GameWorld.UnRegist("strSocialRoleClick", OnSocialRoleClick);
        EventDispatcher.GameWorld.UnRegist("worldTourClick", OnWorldTourClick);
        EventDispatcher.GameWorld.UnRegist("strActQueryCityTask", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("actCompleteTask", OnTaskCompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strActionTaskCheckNextStep", OnCheckNextStepEvent);
        EventDispatcher.GameWorld.UnRegist("strMainHUDMainPanelEnterNormal", OnChangeToEnterNormal);
        EventDispatcher.GameWorld.UnRegist("strMainHUDMainPanelEnterWorld", OnChangeToEnterWorld);
        EventDispatcher.GameWorld.UnRegist("strSocialMoveUnreachable", OnEventSocialMoveUnreachable);
        EventDispatcher.GameWorld.UnRegist("strSocialCityMenu", OnShowCityMenuEvent);
        EventDispatcher.GameWorld.UnRegist("strActionTaskGo", OnActionTaskGo);
        EventDispatcher.GameWorld.UnRegist("strActionTaskGoComplete", OnActionTaskGoComplete);
        EventDispatcher.GameWorld.UnRegist("strSocialMoveToCity", OnSocialMoveToCity);
        EventDispatcher.GameWorld.UnRegist("strSocialMoveToBoss", OnSocialMoveToBoss);
        EventDispatcher.GameWorld.UnRegist("strSocialMoveToCorpResBoss", OnSocialMoveToCorpResBoss);
        EventDispatcher.GameWorld.UnRegist("strMainHUDMainPanelChangeAvatar", OnChangeAvatarEvent);
        EventDispatcher.GameWorld.UnRegist("strMainHUDMainPanelClickAvatar", OnClickAvatarEvent);
        EventDispatcher.GameWorld.UnRegist("strDuplicateEstablishSync", OnUpdateEstablish);
        EventDispatcher.GameWorld.UnRegist("syncNewbieGuideChooseNameFlag", OnNewbieGuideChooseName);
        EventDispatcher.GameWorld.UnRegist("strMainHUDMainPanelHideSocialStageDisaplay", OnHideSocialStageDisaplay);
        EventDispatcher.GameWorld.UnRegist("strMainHUDMainPanelShowSocialStageDisaplay", OnShowSocialStageDisaplay);
        EventDispatcher.GameWorld.UnRegist("change_title_value", OnChangeStateValue);
        EventDispatcher.GameWorld.UnRegist("strPeerageUpgradeLevel", OnChangeStateValue);
        EventDispatcher.GameWorld.UnRegist("UpdateSignDaysInfo", OnUpdateContinueLogin);
        EventDispatcher.GameWorld.UnRegist("event_artifact_unlock_success", OnEventUpdateArtifactHint);
        EventDispatcher.GameWorld.UnRegist("event_artifact_refine_success", OnEventUpdateArtifactHint);
        EventDispatcher.GameWorld.UnRegist("strQueryActivitySuccess", OnUpdateActiveState);
        EventDispatcher.GameWorld.UnRegist("strWorldMonsterGo", OnWorldMonsterGoEvent);
        EventDispatcher.GameWorld.UnRegist("strWorldMonsterGoComplete", OnWorldMonsterGoCompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strWorldMonsterNextStep", OnWorldMonsterNextSteoEvent);
        EventDispatcher.GameWorld.UnRegist("CorpBossInfo", OnCorpBossStauts);
        EventDispatcher.GameWorld.UnRegist("QeryRedDotIinfo", OnUpdateStateEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpInviteSync", OnInviteSyncEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpResBossShowPanel", OnShowCorpResBoss);
        EventDispatcher.GameWorld.UnRegist("strHUDfailRemind", OnHUDFailRemind);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs only after the cycle has been started and once more than
        // CStageDefine.UI_RED_POINT_CHECK_TIME has passed. The else-if chain rebuilds at most one
        // region per pass. For example, if the interval were 0.5 s and all four flags were set,
        // the right column would refresh about 2 s after the bottom menu.
        if (m_redFlagStarTime > 0 && Time.time - m_redFlagStarTime > CStageDefine.UI_RED_POINT_CHECK_TIME)
        {
            // The start time is reset before the rebuild, so the next dirty region waits a full
            // interval after this one.
            m_redFlagStarTime = Time.time;
            if (m_bRedFlagBottom)
            {
                m_bRedFlagBottom = false;
                UpdateBottomMenu();
            }
            else if (m_bRedFlagTopLeft)
            {
                m_bRedFlagTopLeft = false;
                UpdateTopLeftMenu();
            }
            else if (m_bRedFlagTopRight)
            {
                m_bRedFlagTopRight = false;
                UpdateTopRightMenu();
            }
            else if (m_bRedFlagRight)
            {
                m_bRedFlagRight = false;
                UpdateHUDRightColomnMenu();
            }
        }

        if (timerCheck.ToNextTime())
        {
            // The shop red dot turns on by itself once the mystery shop's end timestamp is in the
            // past. For example, with end time 1000 and server time 1005, nLeftTime is -5.
            // OnBtnShopClick turns it off again.
            if (!CGlobalData.isShowHUDShopRedFlag)
            {
                int nLeftTime = CData.shop.nMySteryShopEndTime - Utils.GetServerTimeStamp();
                if (nLeftTime < 0)
                {
                    CGlobalData.isShowHUDShopRedFlag = true;
                    m_flagShop.SetActive(CGlobalData.isShowHUDShopRedFlag);
                }
            }

            // The corp check is skipped while the HUD is hidden in the hierarchy, and otherwise
            // throttled by the delay.
            if (gameObject.activeInHierarchy && (Time.time - m_nPrevCorpFlagCheckTime > m_nCorpFlaghCheckDelayTime))
            {
                CheckCorpFlag();
            }
        }
    }

    /// <summary>
    /// Refreshes the corp red dot. When the family function is closed it hides the whole corp
    /// button, but it does not re-run UpdateMainMenuPosition, so slots change only on the next
    /// bottom-menu rebuild.
    /// </summary>
    private void CheckCorpFlag()
    {
        if (CData.playerInfo.IsFunOpen((int)FunctionOpenConfigTable.SceneFunType.SceneFunFamiliy))
        {
            if (IsCorpShowFlag())
            {
                Utils.SetActiveSafety(m_flagCorp, true);
            }
            else
            {
                Utils.SetActiveSafety(m_flagCorp, false);
            }
        }
        else
        {
            Utils.SetActiveSafety(m_btnCorp, false);
        }
    }

    void OnEnable()
    {
        // Both queries are rescheduled with Invoke each time the component is enabled, replacing
        // any pending call of the same name.
        UpdateNextPresentStrength();
        UpdateArenaStatus();
    }

    //进入界面之后开启隐藏主面板的操作禁止
    void OnDisabel()
    {
        // With the recorded ID cleared, no later ShowUIToScreen event can match it, so
        // OnShowUIEvent will not hide the HUD for a panel opened earlier.
        nUIPanelIDOpenLast = 0;
    }
    //记录上次打开的面板
    void RecordOpenLastPanelID(int nUIPanelID)
    {
        // A zero ID is ignored, so a show call that returns 0 leaves the previously recorded panel
        // ID in place.
        if(nUIPanelID == 0)
        {
            return;
        }
        nUIPanelIDOpenLast = nUIPanelID;
    }

    public void ShowScreen(bool bStart)
    {
        // bSkipAvatarAnim stays true only when bStart is false and the object was already active.
        // That path skips QueryMessage; starting or reactivating a hidden HUD takes the path that
        // runs it.
        bool bSkipAvatarAnim = true;
        if (bStart)
        {
            bSkipAvatarAnim = false;
            // OptimizeMemory(false) runs only on the start call, which OnShowUIEvent makes when
            // the HUD panel first reaches the screen.
            CGameApp.singleton.OptimizeMemory(false);
        }
        else if (!gameObject.activeSelf)
        {
            bSkipAvatarAnim = false;
            gameObject.SetActive(true);
        }

        // fix bug: 隐藏/显示主界面时,会导致摄像机的拖影效果
        if (gameObject.transform.localPosition != Vector3.zero)
        {
            // The HUD root is moved back to its local origin only when it has drifted from it.
            gameObject.transform.localPosition = Vector3.zero;
        }

        if (bStart)
        {
            // On start the avatar index is set to the first slot, and world-boss status and info
            // are requested before the menus are built.
            nSelectRoleIndex = 1;
            CData.duplicate.QueryWorldBossStatus();
            CData.duplicate.QueryWorldBossInfo();
            OnShowScreenActiveDone();
        }
        else
        {
            // 0 means no avatar has been chosen yet; later calls keep a nonzero index so the
            // camera stays on the same role.
            if (nSelectRoleIndex == 0)
            {
                nSelectRoleIndex = 1;
            }

            if (!bSkipAvatarAnim)
            {
                OnShowScreenNotActiveDone();
            }
            else
            {
                OnShowScreenActiveDone();
            }
        }

        // Both sub-displays refresh on every ShowScreen call, whichever path was taken above.
        m_subOpenFuncPanel.UpdateModule();
        m_subPeerageIcon.UpdateDisplay();

        // In world mode the background panel is hidden through an event, since this class holds no
        // reference to it.
        if (CSceneManager.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
        {
            EventDispatcher.GameWorld.DispatchEvent("strHideMainHUDMainBackGroundPanel");
        }
    }

    private void OnShowScreenActiveDone()
    {
        OnShowScreenDone();
    }

    private void OnShowScreenNotActiveDone()
    {
        // QueryMessage requests city info, guard roles and world prize, but only in world mode.
        QueryMessage();
        OnShowScreenDone();
    }

    private void OnShowScreenDone()
    {
        // Order: scene music, then avatar shown in normal mode or hidden in world mode, then
        // pop-ups, base info, a full menu rebuild, chat, and finally the check timer restart.
        CSceneManager.singleton.PlayCurSceneMusic();
        if (CSceneManager.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL)
        {
            ShowRoleAvater();
        }
        else
        {
            HideRoleAvater();
        }
        // The automatic continue-login panel is tried only when no function-unlock tip is in
        // progress and CheckFunTip returned 0, so the two pop-ups do not stack.
        int nShowRet = CUIManager.singleton.CheckFunTip();
        if (CGlobalData.nFunTipTypeDoing == CommonDefine.FUN_TIP_TYPE.FUN_TIP_TYPE_NONE && nShowRet == 0)
        {
            CheckAndShowShowContinueLoginPanel();
        }
        // CheckActionTaskNextStep sets this flag before entering a duplicate for a task. When the
        // HUD comes back, the flag is consumed and the action-task page is reopened through the
        // reward button handler.
        if (CGlobalData.nowActionTaskEnterDuplicate)
        {
            CGlobalData.nowActionTaskEnterDuplicate = false;
            OnBtnRewardClick();
        }
        UpdateBaseInfo();
        UpdateHUDMenu();
        m_chatModel.UpdateChatInfo();
        // Restarting the timer here means Update's periodic checks begin only after the HUD has
        // been shown.
        timerCheck.Startup(DEFAULT_UPDATE_CHECK_TIME);
    }

    private object OnChangeStateValue(object[] objs)
    {
        m_subPeerageIcon.UpdateDisplay();
        return null;
    }

    private object OnUpdateContinueLogin(object[] objs)
    {
        UpdateTopLeftMenu();
        return null;
    }

    private object OnChangeToEnterNormal(object[] objs)
    {
        CheckAndEnterNormal();
        return null;
    }

    private object OnChangeToEnterWorld(object[] objs)
    {
        CheckAndEnterWorld();
        return null;
    }

    private object OnEventSocialMoveUnreachable(object[] objs)
    {
        CUIPanelContral.ShowTipByKey("str_map_event_move_unreachable");
        return null;
    }

    private object OnShowCityMenuEvent(object[] objs)
    {
        // Parameter 0 is a city ID. An unknown ID gives a null config and the event is ignored.
        int nCityID = EventDispatcher.GetParamValue<int>(0, objs);
        CCityTypeUnitConfig cityTypeUnitConfig = CConfig.CityType.GetCityByID(nCityID);
        // 根据城市类型生成对应的界面
        if(cityTypeUnitConfig == null)
        {
            return null;
        }

        // Only ordinary and special city types open a menu. Any open city main panel is destroyed
        // first, and a level-0 city gets no info panel.
        if (cityTypeUnitConfig.nType == (int)CommonDefine.CityType.Color_CityType_City || cityTypeUnitConfig.nType == (int)CommonDefine.CityType.Color_CityType_Special)
        {
            CUIManager.singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, CUIIDDefine.UI_CITY_MAIN_PANEL);
            if(cityTypeUnitConfig.nLevel != 0)
            {
                RecordOpenLastPanelID(CUIPanelContral.ShowCityInfoPanel(cityTypeUnitConfig));
            }
        }

        return null;
    }

    private object OnActionTaskGo(object[] objs)
    {
        // The task ID is kept globally because OnActionTaskGoComplete and CheckActionTaskNextStep
        // read it later, after the move in the world has finished.
        CGlobalData.nowSelectTaskID = EventDispatcher.GetParamValue<long>(0, objs);
        CheckAndEnterWorld();
        CUIManager.singleton.DestroyUIByID(CUIIDDefine.UI_ACTION_TASK_PANEL);
        return null;
    }

    private object OnSocialMoveToCity(object[] objs)
    {
        CheckAndEnterWorld();
        return null;
    }

    private object OnSocialMoveToBoss(object[] objs)
    {
        CheckAndEnterWorld();
        // The stored positions are scaled by 1000 and divided back here. For example, (12000, 0,
        // 5000) becomes (12, 0, 5).
        Vector3 pos = CData.duplicate.GetWorldBossPos() / 1000f;
        CSocialStage.singleton.MoveToWorldBoss(pos);
        return null;
    }

    private object OnSocialMoveToCorpResBoss(object[] objs)
    {
        CheckAndEnterWorld();
        Vector3 pos = CData.corps.GetCorpResResBossPos() / 1000f;
        CSocialStage.singleton.MoveToFamilyResBoss(pos);
        return null;
    }

    void CheckAndEnterWorld()
    {
        // The mode changes only from normal. SceneHUDModelChange is sent after SetHUDModelType, so
        // its listeners read the new mode. ShowScreen(false) runs even when already in world mode,
        // which refreshes the HUD.
        if (CSceneManager.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL)
        {
            CSceneManager.singleton.SetHUDModelType(CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD);
            EventDispatcher.GameWorld.DispatchEvent("SceneHUDModelChange");
            UpdateHUDModel();
        }

        if (m_goLoadAvatar != null)
        {
            m_goLoadAvatar.transform.localPosition = new Vector3(25000f, 25000f, 25000f);
        }
        ShowScreen(false);
    }

    private void CheckAndEnterNormal()
    {
        // Mirror of CheckAndEnterWorld for the normal mode, without moving m_goLoadAvatar.
        if (CSceneManager.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
        {
            CSceneManager.singleton.SetHUDModelType(CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL);
            EventDispatcher.GameWorld.DispatchEvent("SceneHUDModelChange");
            UpdateHUDModel();
        }
        ShowScreen(false);
    }

    private void HiddenPanel()
    {
        // The avatar and HUD layer are hidden before the panel itself is deactivated.
        HideRoleAvater();
        Utils.SetActiveSafety(gameObject, false);
    }

    private void ShowRoleAvater()
    {
        CUIManager.singleton.ShowUIHUD();
        EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatar");
        // The camera is pointed at the currently selected avatar slot.
        EventDispatcher.GameWorld.DispatchEvent("strRoleAvatarCameraPos", nSelectRoleIndex);
    }

    private void HideRoleAvater()
    {
        CUIManager.singleton.HideUIHUD();
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatar");
    }

    private long GetRoleIDByIndex(int nIndex)
    {
        // Index is one-based. With a five-entry list, index 5 reads element 4, while 0 or 6 return
        // 0, which callers treat as "no role".
        if (nIndex <= 0 || nIndex > CData.role.nowSaveDuplicateAttRoleList.Length)
        {
            //当前索引值异常
            return 0l;
        }

        long lRoleID = CData.role.nowSaveDuplicateAttRoleList[nIndex - 1];
        return lRoleID;
    }

    private void SelectAvater(int nIndex, bool bPlaySound)
    {
        if (nIndex <= 0 || nIndex > CData.role.nowSaveDuplicateAttRoleList.Length)
        {
            return;
        }

        // The avatar panel answers strSelectRoleAvatar. A null result or a returned index of 0
        // means the selection failed, and nSelectRoleIndex is left unchanged.
        EventRet eventResult = EventDispatcher.GameWorld.DispatchEvent("strSelectRoleAvatar", nIndex);
        if (eventResult == null)
        {
            return;
        }
        int nAvatarIndex = (int)eventResult.GetReturn<RoleAvatarPanel>();
        if (nAvatarIndex == 0)
        {
            // 选择角色不成功
            return;
        }
        nSelectRoleIndex = nIndex;

        if (bPlaySound)
        {
            // The stand sound comes from the role type's visual ID. It is skipped if either the
            // role or its type config is missing.
            long lRoleID = CData.role.nowSaveDuplicateAttRoleList[nIndex - 1];
            CRoleUnitData roleData = CData.role.GetRoleByID(lRoleID);
            if (roleData != null)
            {
                CRoleTypeUnitConfig roleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(roleData.nTypeID);
                if (roleTypeUnitConfig != null)
                {
                    CData.role.PlayStandSound(roleTypeUnitConfig.nRoleVisualID);
                }
            }
        }
    }

    private void OnBtnSPAddClick()
    {
        CUIPanelContral.ShowStrengthBuyPanel();
    }

    private void OnBtnMPAddClick()
    {
        CUIPanelContral.ShowProactiveBuyPanel();
    }

    private void OnBtnEPAddClick()
    {
        CUIPanelContral.ShowProactiveBuyPanel();
    }

    private void OnBtnMoneyAddClick()
    {
        CUIPanelContral.ShowMoneyBuyPanel();
    }

    private void OnBtnEMoneyAddClick()
    {
        CUIPanelContral.ShowPayPanel();
    }

    private void OnBtnPlayerClick()
    {
        CUIPanelContral.ShowPlayerOptionPanel();
    }

    private void OnBtnVIPClick()
    {
        CUIPanelContral.ShowVIPPanel(0);
    }

    /// <summary>
    /// Handlers gated by a function-open ID show the unlock tip and stop while the function is
    /// closed. Otherwise they record the returned panel ID so OnShowUIEvent can hide the HUD when
    /// that panel appears.
    /// </summary>
    private void OnBtnSignClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_SIGN_DAY))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_SIGN_DAY);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_SIGN_PANEL_ID));
    }

    private void OnBtnContinueLoginClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CONTINUE_LOGIN))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_CONTINUE_LOGIN);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_CONTINUE_LOGIN_PANEL_ID));
    }

    private void OnBtnRankActiveClick()
    {
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_FORCE_RANK_ACTIVE_PANEL));
    }

    private void OnBtnLotteryMoneyClick()
    {
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_LOTTERY_MONEY_PANEL));
    }

    private void OnBtnFirstChargeClick()
    {
        // Clearing needShowGuideDesc stops UpdateVipGuide from showing the guide texts again, and
        // HideShowGuideDesc hides the two labels at once.
        CGlobalData.needShowGuideDesc = false;
        HideShowGuideDesc();
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_FIRST_CHARGE_PANEL_ID));
    }

    private void OnBtnGrowUpRoad()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_GROWUP))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_GROWUP);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_GROW_UP_ROAD_PANEL));
    }

    private void OnBtnSevenCarnival()
    {
        // Uses the delayed variant of the show call; its returned ID is recorded like the others.
        RecordOpenLastPanelID(CUIPanelContral.DelayShowPanelWithIntervalByID(CUIIDDefine.UI_SEVEN_DAY_CARNIVAL));
    }

    private void OnBtnOperateActiveClick()
    {
        RecordOpenLastPanelID(CUIPanelContral.DelayShowPanelWithIntervalByID(CUIIDDefine.UI_OPERATE_ACTIVE_PANEL));
    }

    private void OnBtnTurnCricleEmoneyClick()
    {
        // The two wheel buttons share one show call and differ only in the argument, 1 here and 2
        // below.
        RecordOpenLastPanelID(CUIPanelContral.ShowTurnCriclePanelWithInterval(1));
    }

    private void OnBtnTurnCricleCoinClick()
    {
        RecordOpenLastPanelID(CUIPanelContral.ShowTurnCriclePanelWithInterval(2));
    }

    private void OnBtnAwakeBoxClick()
    {
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_AWAKE_BOX_PANEL));
    }

    private void OnBtnGrowUpClick()
    {
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_GROW_UP_ROAD_PANEL));
    }

    private void OnBtnWeaponClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_EQUIP))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_EQUIP);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_LOTTERY_EQUIP_PANEL_ID));
    }

    private void OnBtnTujianClick()
    {
    }

    private void OnBtnBattleClick()
    {
        // The duplicate selection globals are cleared to 0 before the duplicate panel opens.
        CGlobalData.nDuplicateWipeModel = 0;
        CGlobalData.nDuplicateModel = 0;
        CGlobalData.nShowNormalDuplicateID = 0;
        CGlobalData.nShowEssenceDuplicateID = 0;
        CGlobalData.nDuplicateInfoCfgID = 0;
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_DUPLICATE_PANEL_ID));
    }

    private void OnBtnJoinClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_ROLE))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_ROLE);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_LOTTERY_GENERAL_PANEL_ID));
    }

    private void OnBtnStoryClick()
    {
        // The gate uses the fun-open ID of the first configured game activity. An empty list makes
        // the click do nothing.
        var gameActiveList = CConfig.GameActivity.GetGameActivityList();
        if (gameActiveList.Count > 0)
        {
            int nFunOpenID = gameActiveList[0].nFunOpenID;
            if (!CData.playerInfo.IsFunOpen(nFunOpenID))
            {
                CUIPanelContral.ShowFunOpenTipPanel(nFunOpenID);
                return;
            }
            RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_GAME_ACTIVE_PANEL));
        }
    }

    private void OnBtnMapClick()
    {
        RecordOpenLastPanelID(CUIPanelContral.ShowMiniMapPanelWithInterval());
    }

    private void OnBtnSalaryClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_SALARY))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_SALARY);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_SALARY_PANEL));
    }

    private void OnBtnRewardClick()
    {
        // Opens the action page's main sub-page; OnShowScreenDone reuses this handler after a task
        // duplicate.
        Utils.JumpPanel((int)CommonDefine.MainHUDMainPanelJumpMainPage.MainHUDMainPanelJumpMainPageActionI, (int)CommonDefine.MainHUDMainPanelJumpMainPageActionI_Sub.MainHUDMainPanelJumpMainPageActionISubMainPage);
    }

    private void OnBtnEventClick()
    {
        // The event button works once any one of the four functions is open, matching the
        // visibility rule in UpdateTopRightMenu. The tip names the mysterious function's ID.
        if(!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_TRADE) && 
           !CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_PUB) && 
           !CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD_BOSS) && 
           !CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MYSTERIOUS))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_MYSTERIOUS);
            return;
        }
        // The world-boss killer is queried before the rumour panel opens.
        CData.duplicate.QueryWorldBossKiller();
        RecordOpenLastPanelID(CUIPanelContral.ShowMapRumourPanelWithInterval(CUIIDDefine.UI_MAP_RUMOUR_PANEL));
    }

    private void OnBtnPrestigeClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_PRESTIGE))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_PRESTIGE);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_HONOR_PANEL_ID));
    }

    private void OnBtnMainClick()
    {
        // While the world function is closed, the button opens the big-world panel instead of
        // switching mode. That panel is in OnShowUIEvent's list that does not hide the HUD.
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD))
        {
            RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_BIG_WORLD_PANEL));
            return;
        }
        CheckAndEnterWorld();
    }

    private void OnBtnMainWorldClick()
    {
        CheckAndEnterNormal();
    }

    private void OnBtnRoleClick()
    {
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_ROLE_LIST_PANEL_ID));
    }

    private void OnBtnBagClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_BAG))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_BAG);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_BAG_PANEL_ID));
    }

    private void OnBtnEquipClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_EQUIP_PANEL_ID));
    }

    private void OnBtnZhenFaClick()
    {
        // The literal function ID here must stay the same as the one UpdateBottomMenu uses to show
        // this button.
        if (!CData.playerInfo.IsFunOpen(4022))
        {
            CUIPanelContral.ShowFunOpenTipPanel(4022);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_PHALANX_PANEL));
    }
    private void OnBtnArtifactClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARTIFACT))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ARTIFACT);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_ARTIFACT_PANEL));
    }

    private void OnBtnTreasureClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_TREASURE);
            return;
        }

        // Pending treasure wash data diverts the click to a confirm panel, and the treasure panel
        // is not opened.
        if (CGlobalData.saveTreasureWashData.HasWashInfo())
        {
            CUIPanelContral.ShowTreasureWashTipConfirmPanel();
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_TREASURE_MAIN_PANEL_ID));
    }

    private void OnBtnCorpActiveClick()
    {
        if (!CData.playerInfo.IsFunOpen((int)FunctionOpenConfigTable.SceneFunType.SceneFunFamiliy))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)FunctionOpenConfigTable.SceneFunType.SceneFunFamiliy);
            return;
        }

        // A corps ID of 0 means no corp, so the join panel opens instead of the corp main panel.
        if (CData.playerInfo.nCorpsID != 0)
        {
            RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_CORP_MAIN_PANEL));
        }
        else
        {            
            RecordOpenLastPanelID(CUIPanelContral.ShowCorpJoinPanelWithInterval());
        }        
    }

    private void OnBtnRankClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_RANK))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_RANK);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowForceRankPanelWithInterval());
    }

    private void OnBtnFriendClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_FRIEND))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_FRIEND);
            return;
        }
        CUIPanelContral.ShowFriendPanel();
    }

    private void OnBtnMailClick()
    {
        CUIPanelContral.ShowMailListPanel();
    }

    private void OnBtnShopClick()
    {
        // Opening the shop clears the shop red dot until Update sees the mystery shop expired
        // again, and sets the shop type the panel reads.
        CGlobalData.isShowHUDShopRedFlag = false;
        m_flagShop.SetActive(CGlobalData.isShowHUDShopRedFlag);
        CGlobalData.nowShopType = (int)CPackageShopPanel.ShowType.SHOPPANEL;
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_SHOP_MAIN_PANEL));
    }

    void SetBtnMessageStatus()
    {
        // The message button is visible while any of the three queues (corp invites, arena fails,
        // city battle notices) is non-empty.
        if (CData.corps.GetCorpInviteList().Count > 0 || CData.lastArenaFail.GetAllFailsData().Count > 0 || CData.lastArenaFail.GetAllCityBattleNotifyData().Count > 0)
        {
            Utils.SetActiveSafety(m_btnMessage, true);
        }
        else
        {
            Utils.SetActiveSafety(m_btnMessage, false);
        }
    }

    private void OnBtnMessageClickEvent()
    {
        // Priority: arena fails first, then city battle notices, and the corp invite panel only
        // when both are empty. Each click shows one dialog and removes the head of the returned
        // list, then re-evaluates the button.
        var lastArenaFailList = CData.lastArenaFail.GetAllFailsData();
        if (lastArenaFailList.Count > 0)
        {
            if(lastArenaFailList[0] != null)
            {
                // The shown entry and the attacker ID are copied into CData so the dialog's OK
                // callback can still read them after the list entry is removed.
                CData.lastArenaFail.showLastFailData = lastArenaFailList[0];
                CData.lastArenaFail.n64AtkID = lastArenaFailList[0].n64AtkerID;
                string szTips = CConfig.CString.FormatStr("hud_fail_remind_content_1", lastArenaFailList[0].szAtkerName, lastArenaFailList[0].nRank);


                CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), szTips, delegate()
                {
                    // OK sends an arena fight request against that attacker if challenge attempts
                    // remain, otherwise it shows a tip.
                    if (CData.arena.lastTimes > 0)
                    {
                        CData.arena.SendArenaAsk(stArenaRankOpt.TYPE.ACT_TYPE_FIGHT, CData.lastArenaFail.n64AtkID, 0, 0);
                    }
                    else
                    {
                        CUIPanelContral.ShowTipByKey("hud_fail_remind_arena_no_times");
                    }
                }, null);
                lastArenaFailList.RemoveAt(0);
            }
            SetBtnMessageStatus();
            return;
        }

        var cityBattleNotifyList = CData.lastArenaFail.GetAllCityBattleNotifyData();
        if (cityBattleNotifyList.Count > 0)
        {
            if (cityBattleNotifyList[0] != null)
            {
                CData.lastArenaFail.showCityBattleNotifyData = cityBattleNotifyList[0];
                CData.lastArenaFail.nCityID = cityBattleNotifyList[0].nCityID;
                string szTips = string.Empty;

                // ucAct 0 and 1 pick different texts; any other value leaves szTips empty.
                if(cityBattleNotifyList[0].ucAct == 0)
                {
                    szTips = CConfig.CString.FormatStr("hud_fail_remind_content_2", cityBattleNotifyList[0].szName);
                }
                else if(cityBattleNotifyList[0].ucAct == 1)
                {
                    szTips = CConfig.CString.FormatStr("hud_fail_remind_content_3", cityBattleNotifyList[0].szName, cityBattleNotifyList[0].szName2);
                }


                CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), szTips, delegate()
                {
                    // The city to open is stored globally before jumping to the map-province
                    // sub-page, which reads it.
                    CGlobalData.nowAutoOpenCityID = CData.lastArenaFail.nCityID;
                    Utils.JumpPanel((int)CommonDefine.MainHUDMainPanelJumpMainPage.MainHUDMainPanelJumpMainPageActionI, (int)CommonDefine.MainHUDMainPanelJumpMainPageActionI_Sub.MainHUDMainPanelJumpMainPageActionISubMapProvince);
                }, null);
                cityBattleNotifyList.RemoveAt(0);
            }
            SetBtnMessageStatus();
            return;
        }
        CUIPanelContral.ShowCorpInvitePanel();
    }

    private void OnBtnUserStateClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_PLAYER_STATE))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_PLAYER_STATE);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_TITLE_MAIN_PANEL));
    }

    private void OnBtnTaskClick()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_DAY_TASK))
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_DAY_TASK);
            return;
        }
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_DAY_TASK_PANEL));
    }

    private void OnBtnMountsClick()
    {
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_APPEARANCE_AND_MOUNT_PANEL));
    }

    private void OnBtnBattleScoreRankClickEvent()
    {
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_CORP_BATTLE_SCORE_RANK_PANEL));
    }

    private void OnMoneyTipClick(GameObject go)
    {
        // The tip appears at the clicked widget's local position shifted by
        // CommonDefine.DEFAULT_TOP_TOP_DIFF.
        Vector3 vecPos = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;
        CUIPanelContral.ShowSimpleTipPanel((int)CCommonTipPanel.Type.TYPE_MONEY, vecPos);
    }

    private void OnEMoneyTipClick(GameObject go)
    {
        Vector3 vecPos = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;
        CUIPanelContral.ShowSimpleTipPanel((int)CCommonTipPanel.Type.TYPE_EMONEY, vecPos);
    }

    private void OnStrengthTipClick(GameObject go)
    {
        Vector3 vecPos = go.transform.localPosition + CommonDefine.DEFAULT_TOP_TOP_DIFF;
        // The strength tip type depends on the HUD mode, because the bar above it shows SP in
        // normal mode and MP in world mode.
        if (CSceneManager.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
        {
            CUIPanelContral.ShowSimpleTipPanel((int)CCommonTipPanel.Type.TYPE_SHOUSTRENGTH, vecPos);
        }
        else
        {
            CUIPanelContral.ShowSimpleTipPanel((int)CCommonTipPanel.Type.TYPE_STRENGTH, vecPos);
        }
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // Reacts only to the HUD panel's own load. The red-dot cycle starts once
        // (m_redFlagStarTime still 0), and the current mode is applied, which also marks all
        // regions dirty.
        if (nUIPanelID == CUIIDDefine.UI_MAIN_HUD_MAIN_PANEL_ID)
        {
            if (m_redFlagStarTime == 0)
            {
                m_redFlagStarTime = Time.time;
            }
            UpdateHUDModel();
        }

        return null;
    }

    void QueryMessage()
    {
        if (CSceneManager.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_WORLD)
        {
            CData.cityInfo.QueryCityInfoList();
            CData.cityInfo.QueryCityGuardRoles();
            CData.playerInfo.QueryWorldPrize();
        }
    }

    private object OnPreLoadUICompleteDone(params object[] objs)
    {
        return null;
    }

    private object OnShowUIEvent(params object[] objs)
    {
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIPanelID == CUIIDDefine.UI_MAIN_HUD_MAIN_PANEL_ID)
        {
            // Anchors are refreshed before ShowScreen(true) so the containers sit correctly on the
            // first show.
            m_goTop.GetComponent<UIWidget>().UpdateAnchors();
            m_goTopRight.GetComponent<UIWidget>().UpdateAnchors();
            m_goLeft.GetComponent<UIWidget>().UpdateAnchors();
            m_goBottom.GetComponent<UIWidget>().UpdateAnchors();
            m_goBottomLeft.GetComponent<UIWidget>().UpdateAnchors();
            m_goBottomRight.GetComponent<UIWidget>().UpdateAnchors();
            ShowScreen(true);

            if (!s_bLoadAvatar)
            {
                // load all avatars
                CUIManager.singleton.DisableAvaterLight();
                CUIManager.singleton.EnableAvaterLowLight();

                // Scans the duplicate battle roles for the first nonzero visual. The skin visual
                // is preferred, with the role type's visual as fallback; empty (0) slots and
                // unknown roles are skipped. If none qualifies, the constant
                // FIRST_LOAD_ROLE_VISUAL_ID is used.
                int nVisualID = 0;
                List<Int64> lRoles = CData.role.GetDuplicateBattleRoleList();
                for (int i = 0; i < lRoles.Count; i++)
                {
                    long lRoleID = lRoles[i];
                    if (lRoleID == 0)
                    {
                        continue;
                    }
                    CRoleUnitData roleData = CData.role.GetRoleByID(lRoleID);
                    if (roleData != null)
                    {

                        CRoleSkinUnitConfig roleSkinUnitConfig = CConfig.RoleSkin.GetRoleTypeByID(roleData.nTypeID, roleData.nSkinID);
                        if (roleSkinUnitConfig != null)
                        {
                            nVisualID = roleSkinUnitConfig.nSkinVisual;
                        }
                        else
                        {
                            CRoleTypeUnitConfig roleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(roleData.nTypeID);
                            if (roleTypeUnitConfig != null)
                            {
                                nVisualID = roleTypeUnitConfig.nRoleVisualID;
                            }
                        }
                    }

                    if (nVisualID != 0)
                    {
                        break;
                    }
                }
                if (nVisualID == 0)
                {
                    nVisualID = CStageDefine.FIRST_LOAD_ROLE_VISUAL_ID;
                }
                // The first avatar is loaded only once per lifetime of the static flag.
                EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarBottomFirst", nVisualID);
                s_bLoadAvatar = true;
            }
        }
        else if (nUIPanelID == CUIIDDefine.UI_RECHANGE_PANEL)
        {
            // The recharge panel hides the HUD whether or not it was opened from here.
            HiddenPanel();
        }

        // Only the first appearance of the recorded panel hides the HUD, because the ID is reset
        // to 0 afterwards. The listed panels keep the HUD visible.
        if (nUIPanelID == nUIPanelIDOpenLast)
        {
            //打开这些面板的时候会被隐藏
            bool isShowHidePanel = true;
            switch (nUIPanelID)
            {
                case CUIIDDefine.UI_GROW_UP_ROAD_PANEL:
                case CUIIDDefine.UI_SALARY_PANEL:
                case CUIIDDefine.UI_CONTINUE_LOGIN_PANEL_ID:
                case CUIIDDefine.UI_CORP_JOIN_PANEL:
                case CUIIDDefine.UI_CORP_BATTLE_SCORE_RANK_PANEL:
                case CUIIDDefine.UI_BIG_WORLD_PANEL:
                    isShowHidePanel = false;
                    break;
                default:
                    break;
            }
            if(isShowHidePanel)
            {
                HiddenPanel();
            }
            nUIPanelIDOpenLast = 0;
        }

        return null;
    }

    private void UpdateHUDMenu()
    {
        // Synchronous full rebuild. Each dirty flag is cleared before its region rebuilds, and the
        // interval restarts, so Update does not repeat the work right away.
        m_redFlagStarTime = Time.time;
        m_bRedFlagBottom = false;
        UpdateBottomMenu();
        m_bRedFlagTopLeft = false;
        UpdateTopLeftMenu();
        m_bRedFlagTopRight = false;
        UpdateTopRightMenu();
        m_bRedFlagRight = false;
        UpdateHUDRightColomnMenu();
    }

    private object OnDestroyUIEvent(params object[] objs)
    {
        return null;
    }

    private object OnShowHUDPanelEvent(params object[] objs)
    {
        // External show requests refresh anchors and go through the non-start ShowScreen path.
        CUIManager.singleton.UpdateAnchors(this.gameObject);
        ShowScreen(false);
        return null;
    }

    private object OnHiddenHUDPanelEvent(params object[] objs)
    {
        HiddenPanel();
        return null;
    }

    private object OnUpdateStateEvent(params object[] objs)
    {
        UpdateFlag();
        return null;
    }

    private object OnInviteSyncEvent(params object[] objs)
    {
        // Sets the message button from the invite list alone; the fail lists are considered again
        // at the next SetBtnMessageStatus call.
        Utils.SetActiveSafety(m_btnMessage, CData.corps.GetCorpInviteList().Count > 0);
        return null;
    }
    private object OnHUDFailRemind(params object[] objs)
    {
        Utils.SetActiveSafety(m_btnMessage, true);
        return null;
    }

    private object OnFunOpenSync(params object[] objs)
    {
        // Newly opened functions may raise an unlock tip and change which buttons are visible,
        // hence the tip check plus a full dirty mark.
        CUIManager.singleton.CheckFunTip();
        UpdateFlag();
        return null;
    }

    private object OnShowWorldBoss(params object[] objs)
    {
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_WORLD_BOSS_PANEL_ID));
        return null;
    }

    private object OnShowCorpResBoss(object[] objs)
    {
        RecordOpenLastPanelID(CUIPanelContral.ShowCorpResBossPanelWithInterval());
        return null;
    }

    private object OnSocialRoleClick(params object[] objs)
    {
        long lRoleID = EventDispatcher.GetParamValue<long>(0, objs);
        // Clicking the player's own role does nothing; other roles open the operation panel only
        // if the social stage still knows them.
        if (lRoleID == CData.playerInfo.nAccountID)
        {
            // self
            return null;
        }
        CSocialRole roleData = CSocialStage.singleton.GetRole(lRoleID);
        if (null != roleData)
        {
            CUIPanelContral.ShowPlayerOperaPanel(lRoleID, roleData.roleName, CommonDefine.PLAYER_OPERA_TYPE.PLAYER_OPERA_TYPE_WORLD);
        }
        return null;
    }

    private object OnWorldTourClick(params object[] objs)
    {
        // Non-positive IDs and IDs with no tour data are ignored.
        int nId = EventDispatcher.GetParamValue<int>(0, objs);
        // show menu
        if (nId > 0)
        {
            CWorldTourUnitData data = CData.worldTour.GetDataByID(nId);
            if (data != null)
            {
                CUIPanelContral.ShowPlayerOperaPanel(data.playerID, data.playerName, CommonDefine.PLAYER_OPERA_TYPE.PLAYER_OPERA_TYPE_WORLD);
            }
        }
        return null;
    }

    private object OnActionTaskGoComplete(params object[] objs)
    {
        // Runs after the player reaches the task target. A missing task or template ends the flow
        // quietly.
        CTaskUnitData taskUnitData = CData.taskData.GetTaskByID(CGlobalData.nowSelectTaskID);
        if (taskUnitData == null)
        {
            return null;
        }
        CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(taskUnitData.nTaskTemplateID);
        if (taskConfig == null)
        {
            return null;
        }
        int nType = taskConfig.nTaskType;
        switch (nType)
        {
            case (int)CommonDefine.TaskType.TaskTypeSpecial:
                // Special tasks restart their state. Answer tasks play talk nData2 first, other
                // special tasks talk nData5. A zero talk ID goes straight to the next step;
                // otherwise the talk's finish callback does.
                CGlobalData.nowActionTaskIsFinish = false;
                if (taskConfig.nRequireType == (int)CommonDefine.TaskRequireType.TaskRequireTypeAnswer)
                {
                    CGlobalData.nowAnswerTrueTimes = 0;
                    CGlobalData.nowActionTaskTalkID = taskConfig.nData2;
                }
                else
                {
                    CGlobalData.nowAnswerTrueTimes = 0;
                    CGlobalData.nowActionTaskTalkID = taskConfig.nData5;
                }

                if (CGlobalData.nowActionTaskTalkID != 0)
                {
                    CUIPanelContral.ShowActionTaskTalkPanel(CGlobalData.nowActionTaskTalkID, OnActionTaskTalkFinish);
                }
                else
                {
                    CheckActionTaskNextStep();
                }
                break;
            default:
                CheckActionTaskNextStep();
                break;
        }
        return null;
    }

    private object OnTaskCompleteEvent(params object[] objs)
    {
        UpdateFlag();
        return null;
    }

    private object OnCheckNextStepEvent(params object[] objs)
    {
        int nSubPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        CheckActionTaskNextStep(nSubPanelID);
        return null;
    }

    private void OnActionTaskTalkFinish()
    {
        CheckActionTaskNextStep();
    }

    private void CheckActionTaskNextStep(int subPanelID = 0)
    {
        // Two-phase step keyed on CGlobalData.nowActionTaskIsFinish. The first call starts the
        // activity (collection, duplicate, question) and returns. A later call, after that
        // activity reports back, sees the task finished and submits it below.
        CTaskUnitData taskUnitData = CData.taskData.GetTaskByID(CGlobalData.nowSelectTaskID);
        if (taskUnitData == null)
        {
            return;
        }
        CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(taskUnitData.nTaskTemplateID);
        if (taskConfig == null)
        {
            return;
        }
        int nType = taskConfig.nTaskType;
        switch (nType)
        {
            case (int)CommonDefine.TaskType.TaskTypeDuplicate:
                // Plain duplicate tasks just enter duplicate nData2 and submit nothing here.
                CData.duplicate.EnterDuplicate(taskConfig.nData2);
                break;
            case (int)CommonDefine.TaskType.TaskTypeBuild:
                break;
            case (int)CommonDefine.TaskType.TaskTypeSpecial:
                switch (taskConfig.nRequireType)
                {
                    case (int)CommonDefine.TaskRequireType.TaskRequireTypeTalk:
                        // Talk tasks are complete once the talk has played.
                        CGlobalData.nowActionTaskIsFinish = true;
                        break;
                    case (int)CommonDefine.TaskRequireType.TaskRequireTypeTree:
                    case (int)CommonDefine.TaskRequireType.TaskRequireTypeWood:
                    case (int)CommonDefine.TaskRequireType.TaskRequireTypeCultivateTeach:
                    case (int)CommonDefine.TaskRequireType.TaskRequireTypeCultivateBattle:
                    case (int)CommonDefine.TaskRequireType.TaskRequireTypeCultivateEnjoy:
                        // The first call opens the collection panel and marks the task finished,
                        // so the next call submits it.
                        if(!CGlobalData.nowActionTaskIsFinish)
                        {
                            CGlobalData.nowActionTaskIsFinish = true;
                            CUIPanelContral.ShowActionTaskCollectionPanel();
                            return;
                        }
                        break;
                    case (int)CommonDefine.TaskRequireType.TaskRequireTypeDuplicate:
                        if(!CGlobalData.nowActionTaskIsFinish)
                        {
                            // nowActionTaskEnterDuplicate lets OnShowScreenDone reopen the
                            // action-task page when the player returns from the duplicate.
                            CGlobalData.nowActionTaskIsFinish = true;
                            CGlobalData.nowActionTaskEnterDuplicate = true;
                            CData.duplicate.EnterDuplicate(taskConfig.nData2);
                            return;
                        }
                        break;
                    case (int)CommonDefine.TaskRequireType.TaskRequireTypeItem:
                        if (!CGlobalData.nowActionTaskIsFinish)
                        {
                            // Needs at least nData3 items of type nData2. For example, needing 5
                            // while holding 3 shows the tip and leaves the task unfinished for a
                            // later retry.
                            int nNowCount = CData.item.GetAmountByTypeID(taskConfig.nData2);
                            if(nNowCount < taskConfig.nData3)
                            {
                                CUIPanelContral.ShowTipByKey("itemNotEnough");
                                return;
                            }
                            CGlobalData.nowActionTaskIsFinish = true;
                        }
                        break;
                    case (int)CommonDefine.TaskRequireType.TaskRequireTypeAnswer:
                        if (!CGlobalData.nowActionTaskBeginQuestion)
                        {
                            // The first call opens the question panel. Later calls come back
                            // through strActionTaskCheckNextStep with the panel ID that finished.
                            CGlobalData.nowActionTaskBeginQuestion = true;
                            CGlobalData.nowAnswerTrueTimes = 0;
                            CUIPanelContral.ShowActionQuestionPanel();
                            return;
                        }
                        else
                        {
                            if (CGlobalData.nowTaskFastComplete)
                            {
                                CGlobalData.nowActionTaskIsFinish = true;
                            }
                            else
                            {
                                // Half of nData3 rounded up: with 5 questions, ceil(2.5) = 3, so 3
                                // or more correct answers pick talk nData4 and fewer pick nData5.
                                int nCanAnswerHalfAmount = Mathf.CeilToInt(taskConfig.nData3 * 0.5f);
                                if (subPanelID == CUIIDDefine.UI_ACTION_TASK_QUESTION_PANEL)
                                {
                                    if (CGlobalData.nowAnswerTrueTimes >= nCanAnswerHalfAmount)
                                    {
                                        CGlobalData.nowActionTaskTalkID = taskConfig.nData4;
                                    }
                                    else
                                    {
                                        CGlobalData.nowActionTaskTalkID = taskConfig.nData5;
                                    }
                                    if (CGlobalData.nowActionTaskTalkID != 0)
                                    {
                                        // The finished flag is cleared before the result talk. The
                                        // talk's callback then arrives with subPanelID 0, falls
                                        // into the else branch below and finishes the task.
                                        CGlobalData.nowActionTaskIsFinish = false;
                                        CUIPanelContral.ShowActionTaskTalkPanel(CGlobalData.nowActionTaskTalkID, OnActionTaskTalkFinish);
                                        return;
                                    }
                                    else
                                    {
                                        CGlobalData.nowActionTaskIsFinish = true;
                                    }
                                }
                                else
                                {
                                    CGlobalData.nowActionTaskIsFinish = true;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
                if (CGlobalData.nowActionTaskIsFinish)
                {
                    // Submission sends either a fast completion or the execute request with the
                    // correct-answer count. All per-task globals are then reset and the
                    // action-task panel is reopened.
                    if (CGlobalData.nowTaskFastComplete)
                    {
                        CData.taskData.FastCompleteNowQuestion(CGlobalData.nowSelectTaskID, 0);
                    }
                    else
                    {
                        CData.taskData.ProactiveAskExcute(CGlobalData.nowSelectTaskID, CGlobalData.nowAnswerTrueTimes);
                    }
                    CGlobalData.nowSelectTaskID = 0;
                    CGlobalData.nowAnswerTrueTimes = 0;
                    CGlobalData.nowTaskFastComplete = false;
                    CGlobalData.nowActionTaskBeginQuestion = false;
                    CheckAndShowActionTaskPanel();
                }
                break;
            default:
                break;
        }
    }

    private object OnChangeAvatarEvent(params object[] objs)
    {
        int nOffsetValue = EventDispatcher.GetParamValue<int>(0, objs);
        // Positive and negative offsets take the same path and 0 is ignored. The avatar panel
        // moves by the offset and returns the new index, which is selected without a sound.
        if (nOffsetValue > 0)
        {
            EventRet eventResult = EventDispatcher.GameWorld.DispatchEvent("strMoveRoleAvatar", nOffsetValue);
            if (eventResult == null)
            {
                return null;
            }
            int nAvatarIndex = (int)eventResult.GetReturn<RoleAvatarPanel>();
            if (nAvatarIndex == 0)
            {
                // 选择角色不成功
                return null;
            }
            SelectAvater(nAvatarIndex, false);
        }
        else if (nOffsetValue < 0)
        {
            EventRet eventResult = EventDispatcher.GameWorld.DispatchEvent("strMoveRoleAvatar", nOffsetValue);
            if (eventResult == null)
            {
                return null;
            }
            int nAvatarIndex = (int)eventResult.GetReturn<RoleAvatarPanel>();
            if (nAvatarIndex == 0)
            {
                // 选择角色不成功
                return null;
            }
            SelectAvater(nAvatarIndex, false);
        }
        return null;
    }

    private object OnClickAvatarEvent(params object[] objs)
    {
        // Opens role info for the selected slot. An out-of-range index or empty slot gives 0 and
        // nothing opens.
        long lRoleID = GetRoleIDByIndex(nSelectRoleIndex);
        if (lRoleID == 0)
        {
            return null;
        }
        CGlobalData.nowSelectRoleID = lRoleID;
        CGlobalData.nowRoleInfoDisplayModel = 1;
        CGlobalData.UpdateNowDisplayRoles(CData.role.nowSaveDuplicateAttRoleList);
        RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_ROLE_INFO_PANEL_ID));
        return null;
    }

    private object OnUpdateEstablish(params object[] objs)
    {
        // Ignored while the HUD is inactive. The index is clamped into range (for example 4 with a
        // three-entry list becomes 1), and an empty slot also falls back to 1, before the camera
        // is re-aimed.
        if (!this.gameObject.activeSelf)
        {
            return null;
        }
        if(nSelectRoleIndex <= 0 || nSelectRoleIndex > CData.role.nowSaveDuplicateAttRoleList.Length)
        {
            nSelectRoleIndex = 1;
        }
        long roleID = CData.role.nowSaveDuplicateAttRoleList[nSelectRoleIndex - 1];
        if (roleID == 0)
        {
            nSelectRoleIndex = 1;
        }
        EventDispatcher.GameWorld.DispatchEvent("strRoleAvatarCameraPos", nSelectRoleIndex);
        return null;
    }

    private object OnNewbieGuideChooseName(params object[] objs)
    {
        UpdateBaseInfo();
        UpdateFlag();
        return null;
    }

    private object OnHideSocialStageDisaplay(params object[] objs)
    {
        HideSocialStageDisaplay();
        return null;
    }

    private object OnShowSocialStageDisaplay(params object[] objs)
    {
        ShowSocialStageDisaplay();
        return null;
    }

    private object OnUpdateBaseDataEvent(params object[] objs)
    {
        UpdateBaseInfo();
        UpdateFlag();
        return null;
    }

    private object OnUpdateRoleForceEvent(params object[] objs)
    {
        // Refreshes only the fight-value label, which UpdateBaseInfo also sets.
        m_labelPlayerFight.text = CData.role.saveTotalForce.ToString();
        return null;
    }

    private void UpdateBaseInfo()
    {
        m_labelLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", CData.playerInfo.nLev.ToString());
        m_labelMoney.text = Utils.NumberToString(CData.playerInfo.nMoney);
        m_labelEMoney.text = Utils.NumberToString(CData.playerInfo.nEMoney);
        m_labelVIPLevel.text = CData.playerInfo.nVip.ToString();
        m_labelPlayerFight.text = CData.role.saveTotalForce.ToString();
        // The values are formatted as floats, which print whole numbers without decimals; for
        // example, 45 strength and a limit of 120 show "45/120".
        float spCur = (CData.playerInfo.nStrength * 1f);
        float spMax = (CConfig.Config.strengthBaseLimit * 1f);
        m_labelSPValue.text = spCur + "/" + spMax;
        float mpCur = CData.playerInfo.nProactivePoint * 1f;
        float mpMax = (CConfig.Config.proactiveBaseLimit * 1f);
        m_labelMPValue.text = mpCur + "/" + mpMax;
        // Name and face appear only once the newbie choose-name step is done; before that both are
        // blank.
        if (CNewbieGuideManager.singleton.IsNewbieGuideChooseName())
        {
            m_labelPlayerName.text = CData.playerInfo.strPlayerName;
            CResManager.singleton.LoadRoleFaceUIRes(m_imgPlayerFace, CData.playerInfo.nFace);
        }
        else
        {
            m_labelPlayerName.text = string.Empty;
            m_imgPlayerFace.mainTexture = null;
        }
        m_subPeerageIcon.UpdateDisplay();
    }

    private void UpdateHUDModel()
    {
        if (CSceneManager.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL)
        {
            ShowRoleAvater();
            m_btnMain.gameObject.SetActive(true);
            m_btnMainWorld.gameObject.SetActive(false);
            m_goAvatar.SetActive(true);
            m_goTopRightNormal.SetActive(true);
            m_goTopRightWorld.SetActive(false);
            m_uiSubJoystick.gameObject.SetActive(false);
            m_goSP.SetActive(true);
            m_goMP.SetActive(false);
            Utils.SetActiveSafety(m_goNamePlate, false);
            // World mode subscribes to big-world messages and shows the social stage; normal mode
            // unsubscribes and hides it.
            CData.social.QuerySyncRecvBigWorldMsg(false);
            HideSocialStageDisaplay();
        }
        else
        {
            HideRoleAvater();
            m_btnMain.gameObject.SetActive(false);
            m_btnMainWorld.gameObject.SetActive(true);
            m_goAvatar.SetActive(false);
            m_goTopRightNormal.SetActive(false);
            m_goTopRightWorld.SetActive(true);
            m_uiSubJoystick.gameObject.SetActive(true);
            m_goSP.SetActive(false);
            m_goMP.SetActive(true);
            Utils.SetActiveSafety(m_goNamePlate, true);
            CData.social.QuerySyncRecvBigWorldMsg(true);
            ShowSocialStageDisaplay();
        }
        // Marks all regions dirty so the button sets for the new mode rebuild over the next
        // intervals.
        UpdateFlag();
    }

    private void HideSocialStageDisaplay()
    {
        // Both singletons are null-checked; the controlled role is stopped and set to stand.
        if (CSocialStage.singleton != null)
        {
            CSocialStage.singleton.HideSocialStageDisaplay();
        }
        if (CSocialRole.controlRole != null)
        {
            CSocialRole.controlRole.ConstraintStopToStand();
        }
    }

    private void ShowSocialStageDisaplay()
    {
        // Called in normal mode, this hides the stage instead, so the world camera is reset only
        // in world mode.
        if (CSceneManager.singleton.GetHUDModelType() == CommonDefine.HUD_MODEL_TYPE.HUD_MODEL_TYPE_NORMAL)
        {
            HideSocialStageDisaplay();
            return;
        }
        if (CSocialStage.singleton != null)
        {
            CSocialStage.singleton.ResetSocialCamera();
        }
    }

    bool CheckAndShowShowContinueLoginPanel()
    {
        // Auto-opens continue login only if the function is open, the name is chosen, eight-day
        // login is active, continue login is not already shown, it has not popped in this HUD
        // before, no peerage upgrade is pending and no newbie guide or drama runs. Returns true
        // when it opened the panel.
        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CONTINUE_LOGIN) && 
            CNewbieGuideManager.singleton.IsNewbieGuideChooseName() && 
            CData.playerInfo.CheckOpenEightDaysLogin() && 
            !CData.playerInfo.CheckShowContinueLogin() && 
            !CGlobalData.bShowedContinueLoginInHud && 
            !Utils.IsCanUpgradePeerage() &&
            !CNewbieGuideManager.singleton.IsInNewbieGuide() && 
            !CNewbieGuideManager.singleton.IsInNewbieGuideDrama())
        {
            CGlobalData.bShowedContinueLoginInHud = true;
            RecordOpenLastPanelID(CUIPanelContral.ShowPanelWithIntervalByID(CUIIDDefine.UI_CONTINUE_LOGIN_PANEL_ID));
            return true;
        }
        return false;
    }

    private void CheckGiftFlag()
    {
        bool bEight = false;
        if (CData.playerInfo.CheckShowContinueLogin())
        {
            // The eight-day part counts only while continue login is shown, and is true when the
            // current continue day is not yet signed.
            bEight = !CData.playerInfo.CheckSignContinueDays(CData.playerInfo.GetSignContinueDay());
        }
        int nNowDay = Utils.GetServerTime().Day;
        // Day of month minus one is used as a zero-based index; for example, the 15th checks index
        // 14.
        bool bSign = CData.playerInfo.CheckSignMothTodaySign(nNowDay - 1);
        bool bSupple = CData.playerInfo.SignMonthToday();
        // Red dot when an eight-day sign is pending and bSupple is false, or when today is
        // unsigned and bSupple is false, or when the wanHuaYan award is available.
        if ((bEight && bSupple == false) || ((bSign == false && bSupple == false) || CData.playerInfo.wanHuaYanData.HasAward))
        {
            m_flagGift.SetActive(true);
        }
        else
        {
            m_flagGift.SetActive(false);
        }
        return;
    }

    void UpdateFlag()
    {
        // During a loading scene nothing is marked, so data events from that time trigger no
        // refresh.
        if (CSceneManager.singleton.IsInLoadingScene())
        {
            return;
        }
        m_bRedFlagTopLeft = true;
        m_bRedFlagTopRight = true;
        m_bRedFlagRight = true;
        m_bRedFlagBottom = true;
    }

    void CheckFirstChargeFlag()
    {
        // The defaults (none present, already rewarded) mean "no red dot" if the helper leaves the
        // refs unchanged. First-charge status is checked first, then repeat charge.
        bool bFirstChargeBoxHave = false;
        bool bFirstChargeBoxRewared = true;
        Utils.GetFirstChargeStatus(ref bFirstChargeBoxHave, ref bFirstChargeBoxRewared);
        if(bFirstChargeBoxHave && !bFirstChargeBoxRewared)
        {
            m_flagFirstCharge.SetActive(true);
            return;
        }

        // 获取重复充值信息
        bool bHaveBox = false;
        bool bRewawred = true;
        Utils.GetRepeatChargeStatus(ref bHaveBox, ref bRewawred);
        if(bHaveBox && !bRewawred)
        {
            m_flagFirstCharge.SetActive(true);
            return;
        }

        m_flagFirstCharge.SetActive(false);
    }

    void CheckVipFlag()
    {
        bool isHasVIP = CData.playerInfo.IsHasVIPReward() || CData.playerInfo.CanBuyGift();
        m_flagVIP.SetActive(isHasVIP);
    }

    void CheckLotteryGeneralFlag()
    {
        // Any nonzero lottery status shows the role-draw red dot.
        int generalStatus = CData.playerInfo.GetLotteryGeneralStatus();
        if(generalStatus == 0)
        {
            m_flagLuckDrawRole.SetActive(false);
        }
        else
        {
            m_flagLuckDrawRole.SetActive(true);
        }
    }

    void CheckLotteryEquipFlag()
    {
        if(CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_EQUIP))
        {
            int equipStatus = 0;
            // The red dot follows the returned type, not the status written into equipStatus.
            int nType = CData.playerInfo.GetLotteryEquipStatus(ref equipStatus);
            if (nType == 0)
            {
                m_flagLuckDrawEquipment.SetActive(false);
            }
            else
            {
                m_flagLuckDrawEquipment.SetActive(true);
            }
        }
        else
        {
            m_flagLuckDrawEquipment.SetActive(false);
        }
    }

    void UpdateBottomMenu()
    {
        #region state level
        if(!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD))
        {
            // Locked state: black tint, gray mode and a visible "lock" child. The activity dot is
            // updated only when unlocked.
            m_btnMain.GetComponent<UISprite>().color = Color.black;
            m_btnMain.isGrayModel = true;
            Transform tranLock = m_btnMain.transform.FindChild("lock");
            tranLock.gameObject.SetActive(true);
        }
        else
        {
            m_btnMain.GetComponent<UISprite>().color = Color.white;
            m_btnMain.isGrayModel = false;
            Transform tranLock = m_btnMain.transform.FindChild("lock");
            tranLock.gameObject.SetActive(false);
            if(CConfig.fixActivity.isHaveOpenActivity())
            {
                Utils.SetActiveSafety(m_flagActivity, true);
            }
            else
            {
                Utils.SetActiveSafety(m_flagActivity, false);
            }
        }
        #endregion

        #region duplicate info

        // The role button is forced to enabled and white on each rebuild. Its dot shows for an
        // active role or a duplicate role upgrade.
        m_btnRole.isGrayModel = false;
        m_btnRole.isEnabled = true;
        m_btnRole.GetComponent<UISprite>().color = Color.white;
        bool isHasActiveRole = CData.role.IsHasActiveRole();
        bool isShowFlag = CData.role.IsHasDuplicateRoleUpgrade();
        Utils.SetActiveSafety(m_flagRole, isHasActiveRole || isShowFlag);

        bool isHasGameActiveActive = (CData.playerInfo.IsHasGameActiveTimes());
        Utils.SetActiveSafety(m_flagGameActive, isHasGameActiveActive);

        bool hasDuplicate = CData.duplicate.IsHasCanGetAwardChapter();
        Utils.SetActiveSafety(m_flagDuplicate, hasDuplicate);

        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE))
        {
            bool hasTreasureCanComp = CData.item.IsHasTreasureCanCompose();
            bool hasTreasureCanUpgradeLevel = CData.item.IsHasTreasureCanUpgradeLevel();
            bool hasGoldHeartCanUpgradeLevel = CData.item.IsGoldHeartCanUpgradeLevel();

            // Buttons hidden here drop out of the slot layout computed at the end of this method.
            Utils.SetActiveSafety(m_btnTreasure, true);
            Utils.SetActiveSafety(m_flagTreasure, hasTreasureCanComp || hasGoldHeartCanUpgradeLevel || hasTreasureCanUpgradeLevel);
        }
        else
        {
            Utils.SetActiveSafety(m_btnTreasure, false);
        }

        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_BAG))
        {
            Utils.SetActiveSafety(m_btnBag, true);
            // Bag and equip dots are set hidden on each rebuild.
            Utils.SetActiveSafety(m_flagBag, false);
        }
        else
        {
            Utils.SetActiveSafety(m_btnBag, false);
        }

        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_STRENGTH))
        {
            Utils.SetActiveSafety(m_btnEquip, true);
            Utils.SetActiveSafety(m_flagEquip, false);
        }
        else
        {
            Utils.SetActiveSafety(m_btnEquip, false);
        }

        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARTIFACT))
        {
            bool bHasArtifactHint = CData.artifact.CheckArtifactHint();
            Utils.SetActiveSafety(m_btnArtifact, true);
            Utils.SetActiveSafety(m_flagArtifact, bHasArtifactHint);
        }
        else
        {
            Utils.SetActiveSafety(m_btnArtifact, false);
        }

        if (CData.playerInfo.IsFunOpen(4022))
        {
            Utils.SetActiveSafety(m_btnZhenFa, true);

            if (CData.role.IsAllPhalanxHint() && CData.playerInfo.IsFunOpen(4022))
            {
                Utils.SetActiveSafety(m_flagZhenFa, true);
            }
            else
            {
                Utils.SetActiveSafety(m_flagZhenFa, false);
            }
        }
        else
        {
            Utils.SetActiveSafety(m_btnZhenFa, false);
        }

        if(CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_GENERALS_MAP) && !CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_GENERALS_MAP))
        {
            // Tujian needs the function open and also not locked in the fun-open config.
            Utils.SetActiveSafety(m_btnTuJian.gameObject, true);
            bool bHaveCanCome = CConfig.GeneralsMap.IsHaveCanCome();
            Utils.SetActiveSafety(m_flagTuJian, bHaveCanCome);
        }
        else
        {
            Utils.SetActiveSafety(m_btnTuJian.gameObject, false);
        }

        if (CData.playerInfo.IsFunOpen((int)FunctionOpenConfigTable.SceneFunType.SceneFunFamiliy))
        {
            Utils.SetActiveSafety(m_btnCorp, true);
            Utils.SetActiveSafety(m_flagCorp, IsCorpShowFlag());
        }
        else
        {
            Utils.SetActiveSafety(m_btnCorp, false);
        }

        if (CData.mail.IsNewMail())
        {
            Utils.SetActiveSafety(m_flagMail, true);
        }
        else
        {
            Utils.SetActiveSafety(m_flagMail, false);
        }
        
        SetBtnMessageStatus();
        // Layout runs after visibility is settled. It tests activeInHierarchy, so while the
        // bottom-right container is inactive every button counts as hidden.
        UpdateMainMenuPosition();
        #endregion
    }

    private void UpdateMainMenuPosition()
    {
        // Visible buttons are collected in the same order as m_posMainMenuList and take the slots
        // from the front. The background width is 140 + 80 per visible button; for example, 5
        // visible buttons give 540.
        List<GameObject> visibleObjList = new List<GameObject>();
        if (m_btnCorp != null && m_btnCorp.gameObject.activeInHierarchy == true)
        {
            visibleObjList.Add(m_btnCorp.gameObject);
        }
        if (m_btnZhenFa != null && m_btnZhenFa.gameObject.activeInHierarchy == true)
        {
            visibleObjList.Add(m_btnZhenFa.gameObject);
        }
        if (m_btnArtifact != null && m_btnArtifact.gameObject.activeInHierarchy == true)
        {
            visibleObjList.Add(m_btnArtifact.gameObject);
        }
        if (m_btnEquip != null && m_btnEquip.gameObject.activeInHierarchy == true)
        {
            visibleObjList.Add(m_btnEquip.gameObject);
        }
        if (m_btnBag != null && m_btnBag.gameObject.activeInHierarchy == true)
        {
            visibleObjList.Add(m_btnBag.gameObject);
        }
        if (m_btnTuJian != null && m_btnTuJian.gameObject.activeInHierarchy == true)
        {
            visibleObjList.Add(m_btnTuJian.gameObject);
        }
        if (m_btnTreasure != null && m_btnTreasure.gameObject.activeInHierarchy == true)
        {
            visibleObjList.Add(m_btnTreasure.gameObject);
        }
        if (m_btnRole != null && m_btnRole.gameObject.activeInHierarchy == true)
        {
            visibleObjList.Add(m_btnRole.gameObject);
        }

        for (int i = 0; i < visibleObjList.Count; ++i )
        {
            if (i < m_posMainMenuList.Count)
            {
                visibleObjList[i].transform.localPosition = m_posMainMenuList[i];
            }
        }
        if (m_sprMainMenuBackgroun != null)
        {
            m_sprMainMenuBackgroun.SetDimensions(140 + visibleObjList.Count * 80, m_sprMainMenuBackgroun.height);
        }
    }

    private bool IsCorpShowFlag()
    {
        // No corp means no red dot. The check timestamp is set only past this point, which is why
        // Update repeats the check on each tick while the player has no corp.
        if (CData.playerInfo.nCorpsID == 0)
        {
            return false;
        }

        m_nPrevCorpFlagCheckTime = Time.time;

        // The conditions are checked in order and the first hit returns true.
        if (CData.corps.IsRepeatCorpsName())
        {
            return true;
        }

        if (CData.corps.IsRedPacketShowDot())
        {
            return true;
        }

        if (CData.corps.IsCorpAuctionShowDot())
        {
            return true;
        }

        if (CData.guildwar.CheckGuildWarActivityOpen())
        {
            return true;
        }

        // The red dot shows while corp task uses (counter 13) are below the configured total; for
        // example, 3 allowed and 1 used returns true.
        int taskTimeConfig = CConfig.Config.corpTaskTimes;
        int taskTimeUsed = CData.playerInfo.GetFunUserTime(13);
        if (taskTimeConfig > taskTimeUsed)
        {
            return true;
        }

        // Uses config unit 3017 and counter 34. The dot shows when uses remain and the corps
        // donation covers the base fee; for example, 2 allowed minus 1 used leaves 1, with fee 100
        // and donation 150.
        CFunConfigUnitConfig configXuanYiBegin = Utils.GetHeroVipFunConfigUnit(3017);
        int nBuildFundUseTime = CData.playerInfo.GetFunUserTime(34);
        if (configXuanYiBegin != null)
        {
            int nLeftTime = configXuanYiBegin.nFunTimes - nBuildFundUseTime;
            if (nLeftTime > 0 && configXuanYiBegin.nFunBaseFee <= CData.playerInfo.nCorpsDonate)
            {
                return true;
            }
        }

        return false;
    }

    void UpdateHUDRightColomnMenu()
    {
        List<ExButton> listVisible = new List<ExButton>();
        // The story button's visibility is gated by the arena function ID. Slots are filled in the
        // order story, join, weapon, matching the captured positions.
        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARENA))
        {
            Utils.SetActiveSafety(m_btnGameActive.gameObject, true);
            listVisible.Add(m_btnGameActive);
        }
        else
        {
            Utils.SetActiveSafety(m_btnGameActive.gameObject, false);
        }

        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_ROLE))
        {
            Utils.SetActiveSafety(m_btnLuckDrawRole.gameObject, true);
            listVisible.Add(m_btnLuckDrawRole);
        }
        else
        {
            Utils.SetActiveSafety(m_btnLuckDrawRole.gameObject, false);
        }

        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_LUCK_DRAW_EQUIP))
        {
            Utils.SetActiveSafety(m_btnLuckDrawEquipment.gameObject, true);
            listVisible.Add(m_btnLuckDrawEquipment);
        }
        else
        {
            Utils.SetActiveSafety(m_btnLuckDrawEquipment.gameObject, false);
        }

        for(int i = 0; i<listVisible.Count; ++i)
        {
            if (i < m_posRightMenuList.Count)
            {
                listVisible[i].transform.localPosition = m_posRightMenuList[i];
            }
        }
    }

    void UpdateTopLeftMenu()
    {
        List<ExButton> listVisible = new List<ExButton>();
        // The shop and gift buttons are always in the top-left list. The operate-activity button
        // is shown here but never added to the list; UpdateVipGuide positions it.
        m_btnVIP.gameObject.SetActive(!CConfig.Config.isLockedVIP);
        m_btnShop.gameObject.SetActive(true);
        listVisible.Add(m_btnShop);
        m_flagShop.SetActive(CGlobalData.isShowHUDShopRedFlag);
        // The operate dot is reset, then set by the first activity page with finished awards or a
        // pending point, and the scan stops there.
        m_flagOperateActive.SetActive(false);
        if (CData.playerInfo.IsFunOpen((int)FunctionOpenConfigTable.SceneFunType.SceneFunActive) && !CConfig.Config.isLockedActive)
        {
            m_btnOperateActive.gameObject.SetActive(true);

            var dic = CConfig.ActivityType.GetAllActivePageType();
            for (int i = 0; i < dic.Count; i++)
            {
                var activeData = CData.active.GetActiveDataByID(dic[i]);
                if (activeData != null)
                {
                    int total = activeData.GetTotalFinishAward();
                    if (total > 0)
                    {
                        m_flagOperateActive.SetActive(true);
                        break;
                    }
                    if (activeData.IsShowPoint())
                    {
                        m_flagOperateActive.SetActive(true);
                        break;
                    }
                }
            }

            // Activity data IDs 57, 58 and 60 gate the two wheel buttons and the awake box; the
            // button shows while the data exists.
            var emoneyCricle = CData.active.GetActiveData(57);
            if (emoneyCricle != null)
            {
                Utils.SetActiveSafety(m_btnCricleEmoney.gameObject, true);
                listVisible.Add(m_btnCricleEmoney);
            }
            else
            {
                Utils.SetActiveSafety(m_btnCricleEmoney.gameObject, false);
            }

            var coinCricle = CData.active.GetActiveData(58);
            if (coinCricle != null)
            {
                Utils.SetActiveSafety(m_btnCricleCoin.gameObject, true);
                listVisible.Add(m_btnCricleCoin);

                // 转盘红点
                int cricleTimes = CData.playerInfo.GetFunUserTime(89);
                // Free spins left equal the configured free count minus the uses from counter 89;
                // for example, 3 − 1 = 2 > 0 shows the dot. The awake box below uses counter 90
                // the same way.
                int cricleFreeTimes = CConfig.Config.nLuckDrawCricleFreeTime - cricleTimes;
                if (cricleFreeTimes > 0)
                {
                    Utils.SetActiveSafety(m_flagCricleCoin, true);
                }
                else
                {
                    Utils.SetActiveSafety(m_flagCricleCoin, false);
                }
            }
            else
            {
                Utils.SetActiveSafety(m_btnCricleCoin.gameObject, false);
            }

            var awakeBox = CData.active.GetActiveData(60);
            if (awakeBox != null)
            {
                Utils.SetActiveSafety(m_btnAwakeBox.gameObject, true);
                listVisible.Add(m_btnAwakeBox);

                int awakeBoxTimes = CData.playerInfo.GetFunUserTime(90);
                int awakeBoxFreeTimes = CConfig.Config.nAwakeBoxFreeTime - awakeBoxTimes;
                if (awakeBoxFreeTimes > 0)
                {
                    Utils.SetActiveSafety(m_flagAwakeBox, true);
                }
                else
                {
                    Utils.SetActiveSafety(m_flagAwakeBox, false);
                }
            }
            else
            {
                Utils.SetActiveSafety(m_btnAwakeBox.gameObject, false);
            }
        }
        else
        {
            Utils.SetActiveSafety(m_btnOperateActive.gameObject, false);
            Utils.SetActiveSafety(m_btnCricleEmoney.gameObject, false);
            Utils.SetActiveSafety(m_btnCricleCoin.gameObject, false);
            Utils.SetActiveSafety(m_btnAwakeBox.gameObject, false);
        }

        // 每日签到 按钮
        m_btnGift.gameObject.SetActive(true);
        listVisible.Add(m_btnGift);
        // CheckGiftFlag sets the gift dot from the sign-in state.
        CheckGiftFlag();

        // 首冲按钮
        if (GetFirstChargeBtnShowStatus() && !CConfig.Config.isLockedFirstPay)
        {
            m_btnFirstCharge.gameObject.SetActive(true);
        }
        else
        {
            m_btnFirstCharge.gameObject.SetActive(false);
        }
        // The first-charge dot is evaluated even while its button is hidden.
        CheckFirstChargeFlag();
        CheckVipFlag();

        // 成长之路/每日特惠
        if (CData.playerInfo.IsFunOpen(4012))
        {
            // Grow-up is listed unless its current task is finished with no reward to claim; no
            // current task hides it. The dot follows isCanAwardGrowUp on its own.
            CTaskUnitData taskUnitData = CData.taskData.GetCurGrowUpRoadTask();
            if (taskUnitData != null)
            {
                if (taskUnitData.isFinish && !CData.taskData.isCanAwardGrowUp())
                {
                    m_btnGrowUpRoad.gameObject.SetActive(false);
                }
                else
                {
                    m_btnGrowUpRoad.gameObject.SetActive(true);
                    listVisible.Add(m_btnGrowUpRoad);
                }
            }
            else
            {
                m_btnGrowUpRoad.gameObject.SetActive(false);
            }
            if (CData.taskData.isCanAwardGrowUp())
            {
                m_flagGrowUpRoad.SetActive(true);
            }
            else
            {
                m_flagGrowUpRoad.SetActive(false);
            }
        }
        else
        {
            m_btnGrowUpRoad.gameObject.SetActive(false);
        }

        // 七日活动
        if (CData.active.isHaveSevenCarnival() && !CConfig.Config.isLockedOpenServer)
        {
            m_btnSevenCarnival.gameObject.SetActive(true);
            listVisible.Add(m_btnSevenCarnival);
            if (CData.active.IsCanGetAwardCarnival())
            {
                m_flagCarnival.gameObject.SetActive(true);
            }
            else
            {
                m_flagCarnival.gameObject.SetActive(false);
            }
        }
        else
        {
            m_btnSevenCarnival.gameObject.SetActive(false);
        }

        // Task
        if (CData.playerInfo.IsFunOpen(4003))
        {
            Utils.SetActiveSafety(m_btnTask, true);
            listVisible.Add(m_btnTask);
            bool hasValidAchieve = CData.taskData.CheckAchieveTaskFinish();
            bool hasValidActive = CData.taskData.CheckActiveTaskFinish();
            bool hasValidBoxIntegral = CData.taskData.CheckBoxIntegral();

            if ((hasValidActive || hasValidAchieve || hasValidBoxIntegral) && CData.playerInfo.IsFunOpen(4003))
            {
                Utils.SetActiveSafety(m_flagTask, true);
            }
            else
            {
                Utils.SetActiveSafety(m_flagTask, false);
            }
        }
        else
        {
            Utils.SetActiveSafety(m_btnTask, false);
        }

        // 是否有城市领主补助
        if (CData.cityInfo.HasWorldPrize())
        {
            Utils.SetActiveSafety(m_flagSalary, true);
        }
        else
        {
            Utils.SetActiveSafety(m_flagSalary, false);
        }

        if (CData.playerInfo.IsFunOpen(4011))
        {
            // The eight-day button shows while eight-day login is displayable and continue login
            // is not, and its dot shows while sign days are available.
            if (CData.playerInfo.CheckShowEightDaysLogin() && !CData.playerInfo.CheckShowContinueLogin())
            {
                m_btnEightDay.gameObject.SetActive(true);
                listVisible.Add(m_btnEightDay);
            }
            else
            {
                m_btnEightDay.gameObject.SetActive(false);
            }

            if (CData.playerInfo.GetCanSignDays() > 0)
            {
                m_flagEightDay.SetActive(true);
            }
            else
            {
                m_flagEightDay.SetActive(false);
            }
        }
        else
        {
            m_btnEightDay.gameObject.SetActive(false);
        }

        if(IsForceRankActiveOpen() && !CConfig.Config.isLockedRankActive)
        {
            m_btnRankActive.gameObject.SetActive(true);
            listVisible.Add(m_btnRankActive);
            // The countdown is set only while the button is shown.
            SetRankActiveCountTime();
        }
        else
        {
            m_btnRankActive.gameObject.SetActive(false);
        }

        CActiveUnitData moneyLottery = CData.active.GetActiveData(49);
        if(moneyLottery != null)
        {
            m_btnLotteryMoney.gameObject.SetActive(true);
            listVisible.Add(m_btnLotteryMoney);
            // The money-lottery dot follows the activity's ucClick being positive.
            if(moneyLottery.ucClick > 0)
            {
                m_flagLotteryMoney.SetActive(true);
            }
            else
            {
                m_flagLotteryMoney.SetActive(false);
            }
        }
        else
        {
            m_btnLotteryMoney.gameObject.SetActive(false);
        }

        // 排行榜
        if (!CConfig.Config.isLockedRank)
        {
            m_btnRank.gameObject.SetActive(true);
            listVisible.Add(m_btnRank);
        }
        else
        {
            m_btnRank.gameObject.SetActive(false);
        }
        m_flagRank.SetActive(false);


        // ActivityIcon.ResetBtnPosition takes the list by ref and can change its order or contents
        // before the grid is applied.
        CConfig.ActivityIcon.ResetBtnPosition(ref listVisible);

        int nRowCoeff = 0;
        for (int i = 0; i < listVisible.Count;++i)
        {
            // Row = i / per-row and column = i % per-row, stepping right in x and down in y. For
            // example, with 4 per row, i = 5 lands at row 1, column 1: origin + (width, −height).
            // nRowCoeff ends as the last button's row, or 0 for an empty list.
            int nRow = i / m_nLineAmountTopLeftButton; //行
            int nColumn = i % m_nLineAmountTopLeftButton; //列
            nRowCoeff = nRow;
            listVisible[i].transform.localPosition = new Vector3(m_vPosInitTopLeftButton.x + m_vSizeInitTopLeftButton.x * nColumn, m_vPosInitTopLeftButton.y - m_vSizeInitTopLeftButton.y * nRow, m_vPosInitTopLeftButton.z);
        }

        UpdateVipGuide(nRowCoeff);

        CheckLotteryGeneralFlag();
        CheckLotteryEquipFlag();
        UpdateFriendFlag();
    }

    private void UpdateFriendFlag()
    {
        // The friend dot shows for a pending apply flag, any apply count or unread friend chat.
        if (CData.userRelation.isHaveFriendApply
            || CData.userRelation.GetApplyFriendCount() > 0 
            || CData.playerInfo.GetUnReadFriendChat().Count > 0)
        {
            Utils.SetActiveSafety(m_flagFirend, true);
        }
        else
        {
            Utils.SetActiveSafety(m_flagFirend, false);
        }
    }

    private object OnUpdateFriendFlag(params object[] objs)
    {
        UpdateFriendFlag();
        return null;
    }

    private object OnChatBroadcast(params object[] objs)
    {
        UpdateFriendFlag();
        return null;
    }

    void UpdateVipGuide(int row)
    {
        // row start from 0
        Vector3 vecPos1 = m_vPosInitTopLeftButton + new Vector3(-114f + 126f, (-(row + 1) * 64 - 23));
        // The slots sit below the last grid row: y = −(row + 1) × 64 − 23, so row 0 gives −87 and
        // row 1 gives −151. The x offsets are 12 and 98 from the origin.
        Vector3 vecPos2 = m_vPosInitTopLeftButton + new Vector3(-114f + 212f, (-(row + 1) * 64 - 23));

        // The operate-activity button takes the first slot. First charge takes the second when
        // operate activity is active, otherwise the first.
        bool isShowGuideLine = m_btnOperateActive.gameObject.activeSelf;
        m_btnOperateActive.transform.localPosition = vecPos1;

        if (isShowGuideLine)
        {
            m_btnFirstCharge.transform.localPosition = vecPos2;
        }
        else 
        {
            m_btnFirstCharge.transform.localPosition = vecPos1;
        }
        bool isOpen = m_btnFirstCharge.gameObject.activeSelf;
        // The gift box shows only while first charge is hidden, VIP is below the maximum level and
        // the box is not locked. It uses the same slot first charge would.
        bool isVipShow = !isOpen && CData.playerInfo.nVip < CConfig.VIP.GetMaxVIPLevel() && !CConfig.Config.isLockedGiftBox;
        m_btnGiftBox.gameObject.SetActive(isVipShow);
        m_btnGiftBox.transform.localPosition = isShowGuideLine ? vecPos2 : vecPos1;

        if(isVipShow)
        {
            CVIPGuideUnitConfig config = CConfig.VipGuide.GetVIPConfig(CData.playerInfo.nVip);
            if (config != null)
            {
                if(config.link > 0)
                {
                    // EventDelegate.Set replaces the previous click list, so repeated refreshes do
                    // not stack handlers. The lambda captures this refresh's config.
                    EventDelegate.Set(m_btnGiftBox.onClick, () =>
                    {
                        CGlobalData.needShowGuideDesc = false;
                        HideShowGuideDesc();
                        CUIPanelContral.ShowVIPPanel(config.link);
                    });
                }
                else
                {
                    // With no link, the click list is replaced by an empty handler so an older
                    // link is not kept.
                    EventDelegate.Set(m_btnGiftBox.onClick, () =>
                    {
                    });
                }

                // The desc label shows only with non-empty text while needShowGuideDesc is still
                // set.
                if(config.desc != string.Empty && CGlobalData.needShowGuideDesc)
                {
                    m_btnGiftBoxDesc.text = config.desc;
                    m_btnGiftBoxDesc.cachedGameObject.SetActive(true);
                }
                else
                {
                    m_btnGiftBoxDesc.cachedGameObject.SetActive(false);
                }
            }
            else
            { 
                EventDelegate.Set(m_btnGiftBox.onClick, () =>
                    {
                    });
                m_btnGiftBoxDesc.cachedGameObject.SetActive(false);
            }
        }

        if(isShowGuideLine)
        {
            // The first-charge desc comes from the first VIP guide config and is handled only when
            // operate activity is active.
            CVIPGuideUnitConfig config = CConfig.VipGuide.GetVIPFirstConfig();
            if (config != null && config.desc != string.Empty && CGlobalData.needShowGuideDesc)
            {
                m_btnFirstChargeDesc.text = config.desc;
                m_btnFirstChargeDesc.cachedGameObject.SetActive(true);
            }
            else
            {
                m_btnFirstChargeDesc.cachedGameObject.SetActive(false);
            }
        }
    }

    void HideShowGuideDesc()
    {
        m_btnFirstChargeDesc.cachedGameObject.SetActive(false);
        m_btnGiftBoxDesc.cachedGameObject.SetActive(false);
    }

    private bool IsForceRankActiveOpen()
    {
        // 检查战力活动是否开启
        CActiveUnitData activeUnitData = CData.active.GetActiveData(24);
        // The rank button shows if activity data 24 exists with a valid force-rank config, or
        // activity data 26 exists with a valid cost-rank config.
        if (activeUnitData != null)
        {
            CActivityTypeUnitConfig configData = CConfig.ActivityType.GetFirstActiveConfigByType((int)CommonDefine.ActivityType.ActivityTypeForceRank);
            if (configData != null && configData.nTimeType != (int)CommonDefine.ActivityTimeType.ActivityTimeTypeInvalid)
            {
                return true;
            }
        }

        // 检查消费活动是否开启
        activeUnitData = CData.active.GetActiveData(26);
        if (activeUnitData != null)
        {
            CActivityTypeUnitConfig configData = CConfig.ActivityType.GetFirstActiveConfigByType((int)CommonDefine.ActivityType.ActivityTypeCostRank);
            if (configData != null && configData.nTimeType != (int)CommonDefine.ActivityTimeType.ActivityTimeTypeInvalid)
            {
                return true;
            }
        }
        return false;
    }

    void SetRankActiveCountTime()
    {
        bool isOpen = false;
        int nType = 0;
        int nKeepDay = 0;
        int nLeftTime = 0;

        // 战力活动
        CData.active.GetActivityInfo(CData.active.GetForceRankActivityID(), ref isOpen, ref nType, ref nKeepDay, ref nLeftTime);
        // Force-rank is tried first, then cost-rank. If neither reports open, the countdown keeps
        // its last value.
        if (isOpen)
        {
            m_rankActiveCountTime.SetValue(nLeftTime);
            return;
        }
        
        // 消费活动
        CData.active.GetActivityInfo(CData.active.GetCostRankActivityID(), ref isOpen, ref nType, ref nKeepDay, ref nLeftTime);
        if (isOpen)
        {
            m_rankActiveCountTime.SetValue(nLeftTime);
            return;
        }
    }

    void UpdateTopRightMenu()
    {
        List<ExButton> listVisible = new List<ExButton>();
        // Prestige is shown first and then settled by its lock check a few lines down.
        m_btnPrestige.gameObject.SetActive(true);

        // 战队
        if (CData.playerInfo.IsFunOpen((int)FunctionOpenConfigTable.SceneFunType.SceneFunHongguan))
        {
            // League base info is requested while the martial-arts group is 0 and the player has
            // at least three roles.
            if (CData.martialArts.m_BaseInfo.ucGroup == 0 && CData.role.GetRoleAmount() >= 3)
            {
                CData.martialArts.QueryLeagueBase();
            }
        }

        if (!CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_PRESTIGE))
        {
            m_btnPrestige.gameObject.SetActive(true);
            listVisible.Add(m_btnPrestige);
        }
        else
        {
            m_btnPrestige.gameObject.SetActive(false);
        }

        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_TRADE) && !CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_PUB) && !CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD_BOSS) && !CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MYSTERIOUS))
        {
            m_btnEvent.gameObject.SetActive(false);
        }
        else
        {
            m_btnEvent.gameObject.SetActive(true);
            listVisible.Add(m_btnEvent);
            if (IsEventShowFlag())
            {
                m_flagEvent.SetActive(true);
            }
            else
            {
                m_flagEvent.SetActive(false);
            }
        }

        // Reward hides when both task functions are locked. It shows when either is open,
        // otherwise it stays hidden. Its dot combines action-task and city-task times and awards.
        if (CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_ACTION_TASK) && CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_CITY_TASK))
        {
            m_btnReward.gameObject.SetActive(false);
        }
        else if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ACTION_TASK) || CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_TASK))
        {
            m_btnReward.gameObject.SetActive(true);
            listVisible.Add(m_btnReward);
            bool isHasActionTaskReward = CData.taskData.HasActionTaskTimes() || CData.taskData.HasActionTaskAward();
            bool isHasCityTaskReward = CData.taskData.HasCityTaskTimes() || CData.taskData.HasCityTaskAward() || CData.taskData.HasPublishCityTaskFinishAward() || CData.taskData.HasPublicTaskTimes();
            if(isHasActionTaskReward || isHasCityTaskReward)
            {
                m_flagReward.SetActive(true);
            }
            else
            {
                m_flagReward.SetActive(false);
            }
        }
        else
        {
            m_btnReward.gameObject.SetActive(false);
        }

        if (!CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_SALARY))
        {
            m_btnSalary.gameObject.SetActive(true);
            listVisible.Add(m_btnSalary);
        }
        else
        {
            m_btnSalary.gameObject.SetActive(false);
        }

        // Map and mounts are appended on each rebuild without any gate.
        listVisible.Add(m_btnMap);
        listVisible.Add(m_btnMounts);

        if(CData.playerInfo.IsFunOpen((int)FunctionOpenConfigTable.SceneFunType.SceneFunFamiliy))
        {
            Utils.SetActiveSafety(m_btnBattleScoreRank, true);
            listVisible.Add(m_btnBattleScoreRank);
        }
        else
        {
            Utils.SetActiveSafety(m_btnBattleScoreRank, false);
        }

        CConfig.ActivityIcon.ResetBtnPosition(ref listVisible);

        for (int i = 0; i < listVisible.Count; ++i)
        {
            // The world grid grows left and up: x − width × column and y + height × row. For
            // example, with 3 per row, i = 4 sits one cell left of the origin and one row up.
            int nRow = i / m_nLineAmountTopRightButton; //行
            int nColumn = i % m_nLineAmountTopRightButton; //列
            listVisible[i].transform.localPosition = new Vector3(m_vPosInitTopRightButton.x - m_vSizeInitTopRightButton.x * nColumn, m_vPosInitTopRightButton.y + m_vSizeInitTopRightButton.y * nRow, m_vPosInitTopRightButton.z);
        }

        Utils.SetActiveSafety(m_flagMounts, CData.mount.IsShowRedDot);
    }

    private bool IsEventShowFlag()
    {
        // Only pub or trade events can light the dot.
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_PUB) && !CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_TRADE))
        {
            return false;
        }

        var allMapEvent = CData.taskData.GetAllMapEvent();
        if(allMapEvent.Count > 0)
        {
            // The first trade or wine event with city info present decides the result: remaining
            // buys above 0 return true, otherwise the scan stops. For example, nData11 = 5 with 5
            // buys used gives 0 and false.
            for(int i = 0; i<allMapEvent.Count; ++i)
            {
                CTaskTemplateUnitConfig taskTemplate = CConfig.Task.GetTaskByID(allMapEvent[i].nTaskTemplateID);
                if(taskTemplate != null)
                {
                    if(taskTemplate.nRequireType == (int)CommonDefine.ActionTaskType.ActionTaskTypeTrade)
                    {
                        CCityTradeInfo cityTradeInfo = CData.cityInfo.nowTradeInfo;
                        if(cityTradeInfo != null)
                        {
                            int nCanBuyTimes = taskTemplate.nData11 - cityTradeInfo.nTradeBuyTimes;
                            if(nCanBuyTimes > 0)
                            {
                                return true;
                            }
                            break;
                        }
                    }
                    else if(taskTemplate.nRequireType == (int)CommonDefine.ActionTaskType.ActionTaskTypeWine)
                    {
                        CCityPubInfo cityPubInfo = CData.cityInfo.nowPubInfo;
                        if (cityPubInfo != null)
                        {
                            int nPrivilegeAdd = CData.playerInfo.GetPrivilegeAddDrunkeryTime();
                            // Wine events add the privilege bonus to the allowed count before
                            // subtracting what was used.
                            int nCanBuyTimes = taskTemplate.nData11 - cityPubInfo.nBigTimes + nPrivilegeAdd;
                            if (nCanBuyTimes > 0)
                            {
                                return true;
                            }
                            break;
                        }
                    }
                }
            }
        }

        return false;
    }

    private int GetWorldBossLeftTime()
    {
        // Returns seconds, computed from the seconds into the day of the server timestamp (nNow %
        // 86400).
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_WORLD_BOSS))
        {
            return 0;
        }

        int nNow = Utils.GetServerTimeStamp();
        int nWoldBossStatus = CData.duplicate.GetWorldBossStatus();
        // Status 1 returns the time until the first of the three windows (refresh + exist time)
        // that has not ended yet. If all have ended, the result is 0.
        if (nWoldBossStatus == 1)
        {
            for(int i = 1; i<=3; ++i)
            {
                if(nNow % 86400 < CConfig.Config.GetWorldBossRefreshTime(i) + CConfig.Config.GetWorldBossExistTime())
                {
                    return CConfig.Config.GetWorldBossRefreshTime(i) + CConfig.Config.GetWorldBossExistTime() - nNow % 86400;
                }
            }
        }
        else
        {
            // Otherwise it returns the time to the next refresh, wrapping to the next day. For
            // example, with refreshes at 36000, 50400 and 72000, 60000 gives 12000 and 80000 gives
            // 86400 − 80000 + 36000 = 42400.
            if (nNow % 86400 > CConfig.Config.GetWorldBossRefreshTime(3))
            {
                return 86400 - nNow % 86400 + CConfig.Config.GetWorldBossRefreshTime(1);
            }
            else if (nNow % 86400 > CConfig.Config.GetWorldBossRefreshTime(2))
            {
                return CConfig.Config.GetWorldBossRefreshTime(3) - nNow % 86400;
            }
            else if (nNow % 86400 > CConfig.Config.GetWorldBossRefreshTime(1))
            {
                return CConfig.Config.GetWorldBossRefreshTime(2) - nNow % 86400;
            }
            else
            {
                return CConfig.Config.GetWorldBossRefreshTime(1) - nNow % 86400;
            }
        }
        return 0;
    }

    bool GetFirstChargeBtnShowStatus()
    {
        // The button hides only when first charge and repeat charge both exist and both are
        // rewarded; any other combination shows it.
        bool bFirstHave = false;
        bool bFirstRewarded = true;
        Utils.GetFirstChargeStatus(ref bFirstHave, ref bFirstRewarded);
        bool bRepeatHave = false;
        bool bRepeatRewarded = true;
        Utils.GetRepeatChargeStatus(ref bRepeatHave, ref bRepeatRewarded);
        if(bFirstHave && bFirstRewarded && bRepeatHave && bRepeatRewarded)
        {
            return false;
        }
        return true;
    }

    private object OnEventUpdateArtifactHint(object[] objs)
    {
        UpdateFlag();
        return null;
    }

    private object OnUpdateActiveState(params object[] objs)
    {
        // Ignored during a loading scene; otherwise it rebuilds the top-left menu at once.
        if (CSceneManager.singleton.IsInLoadingScene())
        {
            return null;
        }
        UpdateTopLeftMenu();
        return null;
    }

    private object OnWorldMonsterGoEvent(params object[] objs)
    {
        return null;
    }

    private object OnWorldMonsterGoCompleteEvent(params object[] objs)
    {
        int monsterID = EventDispatcher.GetParamValue<int>(0, objs);
        CWorldMonsterUnitData data = CData.worldMonster.GetMonsterByID(monsterID);
        // m_saveMonsterID being 0 keeps one encounter at a time. A dialog ID above 0 plays the
        // talk first, otherwise the fight is requested at once.
        if (data != null && m_saveMonsterID == 0)
        {
            m_saveMonsterID = monsterID;
            if (data.nDialogunID > 0)
            {
                CUIPanelContral.ShowWorldMonsterTalkPanel(data.nDialogunID, OnMonsterTalkSuccess);
            }
            else
            {
                OnMonsterTalkSuccess();
            }
        }
        return null;
    }

    private void OnMonsterTalkSuccess()
    {
        // The monster is looked up again in case it went away during the talk. The pending ID is
        // cleared either way.
        CWorldMonsterUnitData data = CData.worldMonster.GetMonsterByID(m_saveMonsterID);
        if (data != null)
        {
            CData.worldMonster.SendFightWorldMonster(m_saveMonsterID);
        }
        m_saveMonsterID = 0;
    }

    private object OnWorldMonsterNextSteoEvent(params object[] objs)
    {
        return null;
    }

    private object OnCorpBossStauts(params object[] objs)
    {
        EventDispatcher.GameWorld.DispatchEvent("WorldBossUpdateStatus");
        return null;
    }

    void UpdateNextPresentStrength()
    {
        // Only one delayed query is kept: a pending one is cancelled before rescheduling, with the
        // delay in seconds from Utils.GetNextPresentStrength.
        if (IsInvoking("QueryNextPresentStrength"))
        {
            CancelInvoke("QueryNextPresentStrength");
        }
        Invoke("QueryNextPresentStrength", Utils.GetNextPresentStrength());
    }

    void QueryNextPresentStrength()
    {
        CData.playerInfo.QueryPresentStrenthStatus();
    }

    void UpdateArenaStatus()
    {
        // A query is scheduled only while the arena cooldown is still running (positive
        // difference). A pending one is replaced, and the query runs when the cooldown ends.
        int nTimeDiff = Utils.GetTimeDifference(CData.arena.rankData.nCDTime);
        if (nTimeDiff > 0)
        {
            if (IsInvoking("QueryArenaStatus"))
            {
                CancelInvoke("QueryArenaStatus");
            }
            Invoke("QueryArenaStatus", nTimeDiff);
        }
    }

    void QueryArenaStatus()
    {
        CData.arena.QueryArenaRedPoint();
    }

    void CheckAndShowActionTaskPanel()
    {
        // Nothing happens if the action-task panel is already visible. Sub-page 1 reopens the main
        // page; any other value opens the world sub-page.
        if (CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_ACTION_TASK_PANEL))
        {
            return;
        }

        if (CGlobalData.nowActionPanelOpenSubPage == 1)
        {
            Utils.JumpPanel((int)CommonDefine.MainHUDMainPanelJumpMainPage.MainHUDMainPanelJumpMainPageActionI, (int)CommonDefine.MainHUDMainPanelJumpMainPageActionI_Sub.MainHUDMainPanelJumpMainPageActionISubMainPage);
        }
        else
        {
            Utils.JumpPanel((int)CommonDefine.MainHUDMainPanelJumpMainPage.MainHUDMainPanelJumpMainPageActionI, (int)CommonDefine.MainHUDMainPanelJumpMainPageActionI_Sub.MainHUDMainPanelJumpMainPageActionISubWorld);
        }
    }
}
