/*
 * A nameplate that follows one target in the scene and shows its name, VIP level, corp and title,
 * serving roles, tour slots and activity monsters from a single prefab. An owner calls
 * UpdateTipRole, UpdateTipTour or UpdateTipMonster to choose the target and load its data into
 * fields. CheckAndInitUI then writes those fields into the labels and marks the plate ready, after
 * which LateUpdate projects the target's world position onto the UI every frame. Each instance
 * also listens for map, title, VIP and corp events and refreshes itself when an event concerns the
 * local player's own plate. Layout runs only while the object is active, and OnEnable reruns it
 * for data loaded while hidden.
 */
using UnityEngine;

public class MainHUDMainPanelSubTipRole : MonoBehaviour
{
    /// <summary>
    /// Gradient top, gradient bottom and outline colors for monster names with classify type 1; the
    /// next two groups serve types 2 and 3.
    /// </summary>
    readonly Color MONSTER_NORMAL_TOP = new Color(170f / 255f, 255f / 255f, 130f / 255f);
    readonly Color MONSTER_NORMAL_BOTTOM = new Color(69f / 255f, 187f / 255, 12 / 255f);
    readonly Color MONSTER_NORMAL_EFFECT = new Color(13f / 255f, 58f / 255f, 7f / 255f);

    readonly Color MONSTER_ESSENCE_TOP = new Color(131f / 255f, 245f / 255f, 1f);
    readonly Color MONSTER_ESSENCE_BOTTOM = new Color(31f / 255f, 168f / 255f, 1f);
    readonly Color MONSTER_ESSENCE_EFFECT = new Color(10f / 255f, 31f / 255f, 61f / 255f);

    readonly Color MONSTER_BOSS_TOP = new Color(1f, 247f / 255f, 170f / 255f);
    readonly Color MONSTER_BOSS_BOTTOM = new Color(1f, 169f / 255f, 4f / 255f);
    readonly Color MONSTER_BOSS_EFFECT = new Color(81f / 255f, 27f / 255f, 0);
    
    /// <summary>
    /// Name color in guild-war scenes for the local player or members of the same corp, and for
    /// everyone else.
    /// </summary>
    readonly Color CORP_BATTLE_MY_COLOR = new Color(0, 162f / 255f, 1f);
    readonly Color CORP_BATTLE_OTHER_COLOR = new Color(1f, 50f / 255f, 50f / 255f);

    /// <summary>
    /// Extra background width beyond the name label; a 120-wide name gets a 220-wide background.
    /// </summary>
    private const int kNameBgWidthAdd = 100;
    private const int kVipBgPosAdd = 10;
    
    /// <summary>
    /// Decides where LateUpdate looks up the target position and how UpdateName colors the label.
    /// </summary>
    public enum TipType
    {
        Role,
        Tour,
        Monster,
    }

    /// <summary>
    /// False while data is being replaced and until a layout pass has run while active; LateUpdate
    /// does not move the plate before then.
    /// </summary>
    private bool bInit = false;

    /// <summary>
    /// Tour slot ID used to fetch the tour position each frame; 0 when the slot is empty.
    /// </summary>
    private int m_nTourId = 0;
    private TipType m_tipType;
    private int m_nVip = 0;
    private string m_strRoleName = string.Empty;
    /// <summary>
    /// Target ID: a role ID, a tour player ID, or a monster ID stored as long and cast back to int
    /// for monster lookups.
    /// </summary>
    private long nRoleID;
    /// <summary>
    /// Multiplier for the Name node's offset; only UpdateTipTour changes it from 1.
    /// </summary>
    private float m_nScale = 1f;
    private UILabel m_labelName;
    private UILabel m_labelVip;
    private UISprite m_spriteNameBg;
    private UISprite m_spriteVipBg;
    private Transform m_transName;
    private UISprite m_spriteMonster;
    /// <summary>
    /// The Name node's local position as authored, captured once so scaling always starts from the
    /// original offset and not from the last scaled value.
    /// </summary>
    private Vector3 m_vec3Pos;
    
    private UILabel m_labelCorpName;
    private UILabel m_labelTitleName;
    private string m_strCorpName = string.Empty;
    private string m_strTitleName = string.Empty;
    /// <summary>
    /// Set only by UpdateTipRole when the role resolves; the title, VIP and corp handlers compare
    /// it with the local account to decide whether to react.
    /// </summary>
    private long m_nPlayerID;

    void Awake()
    {
        CreateUI();

        // Every plate instance registers these handlers, so each event reaches all plates and each
        // plate filters by ID.
        EventDispatcher.GameWorld.Regist("UpdateMapSync", new MyEventHandler(OnEventUpdateMapPlayer));

        EventDispatcher.GameWorld.Regist("strPeerageUpgradeLevel", new MyEventHandler(OnChangeTitleEvent));
        EventDispatcher.GameWorld.Regist("playVipLvUp", new MyEventHandler(OnVIPLevelChageEvent));

        EventDispatcher.GameWorld.Regist("strCorpDeleteSuccess", new MyEventHandler(OnCorpChangeEvent));
        EventDispatcher.GameWorld.Regist("strCorpChangeNameSuccess", new MyEventHandler(OnCorpChangeEvent));
        EventDispatcher.GameWorld.Regist("strCorpQuit", new MyEventHandler(OnCorpChangeEvent));
        EventDispatcher.GameWorld.Regist("strCorpDriveOutToTarget", new MyEventHandler(OnCorpChangeEvent));
        EventDispatcher.GameWorld.Regist("strCorpQueryMemberDetail", new MyEventHandler(OnCorpChangeEvent));
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("UpdateMapSync", new MyEventHandler(OnEventUpdateMapPlayer));

        EventDispatcher.GameWorld.UnRegist("strPeerageUpgradeLevel", new MyEventHandler(OnChangeTitleEvent));
        EventDispatcher.GameWorld.UnRegist("playVipLvUp", new MyEventHandler(OnVIPLevelChageEvent));

        EventDispatcher.GameWorld.UnRegist("strCorpDeleteSuccess", new MyEventHandler(OnCorpChangeEvent));
        EventDispatcher.GameWorld.UnRegist("strCorpChangeNameSuccess", new MyEventHandler(OnCorpChangeEvent));
        EventDispatcher.GameWorld.UnRegist("strCorpQuit", new MyEventHandler(OnCorpChangeEvent));
        EventDispatcher.GameWorld.UnRegist("strCorpDriveOutToTarget", new MyEventHandler(OnCorpChangeEvent));
        EventDispatcher.GameWorld.UnRegist("strCorpQueryMemberDetail", new MyEventHandler(OnCorpChangeEvent));
    }

    protected void CreateUI()
    {
        Utils.AttachComponentByPath<UILabel>(ref m_labelName, transform, "Name/LabelName");
        // The name background and the VIP label are looked up under widgets found just before
        // them, so those parents have to be resolved first.
        Utils.AttachComponentByPath<UISprite>(ref m_spriteNameBg, m_labelName.transform, "Sprite");

        Utils.AttachComponentByPath<UISprite>(ref m_spriteVipBg, transform, "Name/SpriteVip");
        Utils.AttachComponentByPath<UILabel>(ref m_labelVip, m_spriteVipBg.transform, "LabelVip");
        Utils.AttachComponentByPath<Transform>(ref m_transName, transform, "Name");
        // The battle flag may be absent; every later use checks m_spriteMonster for null.
        Utils.AttachComponentByPath<UISprite>(ref m_spriteMonster, transform, "Name/FlagBattle", false, false);
        
        Utils.AttachComponentByPath<UILabel>(ref m_labelCorpName, transform, "Name/LabelCorp");
        Utils.AttachComponentByPath<UILabel>(ref m_labelTitleName, transform, "Name/LabelTitle");
        
        if (m_transName != null)
        {
            // Captures the offset before CheckAndInitUI applies any scale.
            m_vec3Pos = m_transName.localPosition;
        }
    }

    void OnEnable()
    {
        // Re-lays out when shown, covering data that was set while inactive, when CheckAndInitUI
        // returned early.
        CheckAndInitUI();
    }

    void LateUpdate()
    {
        if (!bInit)
        {
            return;
        }

        // If the target cannot be found, the position stays at the world origin and the plate is
        // placed above that point.
        Vector3 roleWorldPos = Vector3.zero;
        if (m_tipType == TipType.Role)
        {
            CSocialRole uiSocialRole = CSocialStage.singleton.GetRole(nRoleID);
            if (uiSocialRole != null)
                roleWorldPos = uiSocialRole.transform.position;
        }
        else if (m_tipType == TipType.Tour)
        {
            CWorldTourUnitData data = CData.worldTour.GetDataByID(m_nTourId);
            if (data != null)
                roleWorldPos = data.pos;
        }
        else if (m_tipType == TipType.Monster)
        {
            // Monster lookups take an int, so the stored long ID is narrowed back.
            CSocialActivityMonster uiSilcialMonster = CSocialStage.singleton.GetActivityMonster((int)nRoleID);
            if (uiSilcialMonster != null)
                roleWorldPos = uiSilcialMonster.transform.position;
        }

        UpdatePosition(roleWorldPos);
    }

    void UpdatePosition(Vector3 roleWorldPos)
    {
        Vector3 adjustPos = roleWorldPos;
        // Lifts the anchor 0.75 world units above the target, then converts world to screen with
        // the scene camera and screen to world with the NGUI UI camera; a target at (2, 0, 5) is
        // projected from (2, 0.75, 5).
        adjustPos.y += 0.75f;

        Vector3 screenPos = Camera.main.WorldToScreenPoint(adjustPos);
        Vector3 uiWorldPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
        transform.position = uiWorldPos;
    }

    public void UpdateTipRole(CSocialRole role)
    {
        if (null == role)
        {
            return;
        }

        // Clearing bInit stops LateUpdate from positioning against a half-updated target.
        bInit = false;

        m_tipType = TipType.Role;
        nRoleID = role.roleID;

        // Rereads the role through the social stage by ID; if it no longer resolves, the plate
        // shows blank text and no VIP, and m_nPlayerID keeps its previous value.
        CSocialRole socialRole = CSocialStage.singleton.GetRole(nRoleID);
        if (socialRole != null)
        {
            m_nPlayerID = socialRole.roleID;
            m_strRoleName = socialRole.roleName;
            m_strCorpName = socialRole.corpsName;
            m_strTitleName = string.Empty;
            m_nVip = socialRole.vipLevel;

            // A title of 0 or below means no title; otherwise the configured name is built with "
            // [" and "]" passed as wrappers and is shown beside the name.
            if (socialRole.title > 0)
            {
                CPeerageTypeUnitConfig pUnitConfig = CConfig.PeerageType.GetPeerageUnitConfig(socialRole.title);
                if (pUnitConfig != null)
                    m_strTitleName = pUnitConfig.GetColorName(false, " [", "]");
            }
        }
        else
        {
            m_strRoleName = string.Empty;
            m_strCorpName = string.Empty;
            m_strTitleName = string.Empty;
            m_nVip = 0;
        }

        CheckAndInitUI();
    }

    void CheckAndInitUI()
    {
        // While inactive in the hierarchy nothing is laid out and bInit stays false; OnEnable will
        // call back here later.
        if (!this.gameObject.activeInHierarchy)
            return;

        if (m_spriteMonster != null)
        {
            // The battle flag is hidden on every pass, and only UpdateName turns it back on, for
            // monsters with status 1.
            m_spriteMonster.alpha = 0f;
        }

        UpdateName();
        UpdateVip();

        // Scales the authored offset; (0, 40, 0) with scale 1.5 gives (0, 60, 0).
        m_transName.localPosition = m_vec3Pos * m_nScale;

        bInit = true;
    }

    void UpdateVip()
    {
        if (m_spriteVipBg == null || m_labelVip == null)
        {
            return;
        }

        // A positive level shows the badge and aligns it to the name label in LEFT mode; 0 or
        // below hides it by alpha only, so the badge object stays active.
        if (m_nVip > 0)
        {
            m_spriteVipBg.alpha = 1;
            m_labelVip.text = m_nVip.ToString();

            Utils.AdjustTwoWidgets(m_labelName, m_spriteVipBg, CommonDefine.ADJUST_TWO_WIDGETS_TYPE.LEFT, 0);
        }
        else
        {
            m_spriteVipBg.alpha = 0;
        }
    }
    void UpdateName()
    {
        if (m_labelName == null)
        {
            return;
        }

        m_labelName.text = m_strRoleName;

        if (m_labelTitleName != null)
        {
            // Resets the title label to plain white with a black outline before its text is set.
            if (m_labelTitleName.applyGradient)
            {
                m_labelTitleName.applyGradient = false;
                m_labelTitleName.gradientTop = Color.white;
                m_labelTitleName.gradientBottom = Color.white;
                m_labelTitleName.effectColor = Color.black;
            }
            m_labelTitleName.text = m_strTitleName;
          
            // An empty title skips the alignment and leaves the title label where it was.
            if (m_strTitleName.Length > 0)
            {
                Utils.AdjustTwoWidgets(m_labelName, m_labelTitleName, CommonDefine.ADJUST_TWO_WIDGETS_TYPE.RIGHT, 0);
            }
        }
        
        if (m_labelCorpName != null)
        {
            // With a corp name, the corp label is shown and the battle flag goes 35 units above
            // it; without one, the label is hidden and the flag sits at the label's height.
            if (m_strCorpName.Length > 0)
            {
                Utils.SetActiveSafety(m_labelCorpName, true);
                m_labelCorpName.text = m_strCorpName;

                if (m_spriteMonster != null)
                {
                    Vector3 vecTemp = m_spriteMonster.transform.localPosition;
                    m_spriteMonster.transform.localPosition = new Vector3(vecTemp.x,
                                                                          m_labelCorpName.transform.localPosition.y+35,
                                                                          vecTemp.z);
                }
            }
            else
            {
                Utils.SetActiveSafety(m_labelCorpName, false);
                m_labelCorpName.text = string.Empty;

                if (m_spriteMonster != null)
                {
                    Vector3 vecTemp = m_spriteMonster.transform.localPosition;
                    m_spriteMonster.transform.localPosition = new Vector3(vecTemp.x,
                                                                          m_labelCorpName.transform.localPosition.y,
                                                                          vecTemp.z);
                }
            }

            // The corp label always sits 30 units above the name label, whether shown or not.
            m_labelCorpName.transform.localPosition = m_labelName.transform.localPosition + new Vector3(0, 30, 0);
        }

        if (m_tipType != TipType.Monster)
        {
            if (Singleton<CSceneManager>.singleton.IsInGuildWarScene())
            {
                // Two empty corp names also match, so a role with no corp seen by a player with no
                // corp gets the own-side color.
                if (m_strCorpName == CData.playerInfo.strCorpName || m_nPlayerID == CData.playerInfo.nAccountID)
                {
                    m_labelName.applyGradient = true;
                    m_labelName.gradientTop = CORP_BATTLE_MY_COLOR;
                    m_labelName.gradientBottom = CORP_BATTLE_MY_COLOR;
                    m_labelName.effectColor = Color.black;
                }
                else
                {
                    m_labelName.applyGradient = true;
                    m_labelName.gradientTop = CORP_BATTLE_OTHER_COLOR;
                    m_labelName.gradientBottom = CORP_BATTLE_OTHER_COLOR;
                    m_labelName.effectColor = Color.black;
                }
            }
            else
            {
                // Outside guild war, role and tour names are plain white with a black outline.
                m_labelName.applyGradient = false;
                m_labelName.gradientTop = Color.white;
                m_labelName.gradientBottom = Color.white;
                m_labelName.effectColor = Color.black;
            }
        }
        else
        {
            // The monster's color and flag come from world monster data looked up by ID; with no
            // data the label keeps its previous look and the flag stays hidden.
            CWorldMonsterUnitData monsterData = CData.worldMonster.GetMonsterByID((int)nRoleID);
            if (monsterData != null)
            {
                m_labelName.applyGradient = true;
                // Any classify type other than 1, 2 or 3 enables the gradient but keeps the colors
                // the label already had.
                if (monsterData.nClassifyType == 1)
                {
                    m_labelName.gradientTop = MONSTER_NORMAL_TOP;
                    m_labelName.gradientBottom = MONSTER_NORMAL_BOTTOM;
                    m_labelName.effectColor = MONSTER_NORMAL_EFFECT;
                }
                else if (monsterData.nClassifyType == 2)
                {
                    m_labelName.gradientTop = MONSTER_ESSENCE_TOP;
                    m_labelName.gradientBottom = MONSTER_ESSENCE_BOTTOM;
                    m_labelName.effectColor = MONSTER_ESSENCE_EFFECT;
                }
                else if (monsterData.nClassifyType == 3)
                {
                    m_labelName.gradientTop = MONSTER_BOSS_TOP;
                    m_labelName.gradientBottom = MONSTER_BOSS_BOTTOM;
                    m_labelName.effectColor = MONSTER_BOSS_EFFECT;
                }

                if (monsterData.nStatus == 1)
                {
                    if (m_spriteMonster != null)
                    {
                        m_spriteMonster.alpha = 1f;
                    }
                }
            }
        }
        
        if (m_spriteNameBg != null)
        {
            // The background is sized after the text is set, so it follows the final label width.
            m_spriteNameBg.width = m_labelName.width + kNameBgWidthAdd;
        }
    }

    public void UpdateTipTour(int tourIdx)
    {
        // Only tour slots 1 to 3 are accepted; any other value leaves the plate unchanged.
        if (tourIdx <= 0 || tourIdx > 3)
        {
            return;
        }

        bInit = false;

        m_tipType = TipType.Tour;

        CWorldTourUnitData data = CData.worldTour.GetDataByID(tourIdx);
        // A slot with no data or with player ID 0 counts as empty: the fields reset, the scale
        // returns to 1, and the plate hides.
        if (data != null && data.playerID != 0)
        {
            m_strRoleName = data.playerName;
            m_nVip = data.vip;
            m_nTourId = data.id;
            m_nScale = data.scale;
            nRoleID = data.playerID;

            // Activation can run OnEnable and a layout pass; the call below lays out again, and
            // for a hidden plate it returns early.
            Utils.SetActiveSafety(gameObject, true);
        }
        else
        {
            m_strRoleName = string.Empty;
            m_nVip = 0;
            m_nTourId = 0;
            m_nScale = 1f;
            nRoleID = 0;

            Utils.SetActiveSafety(gameObject, false);
        }

        CheckAndInitUI();
    }
    
    public void UpdateName(string strName)
    {
        // The new name is shown at once only if the plate is active; otherwise it appears on the
        // next OnEnable.
        m_strRoleName = strName;

        CheckAndInitUI();
    }

    public void UpdateTipMonster(CSocialActivityMonster mData)
    {
        if (null == mData)
        {
            return;
        }

        bInit = false;

        // The monster ID is taken from mData.roleID; the plate starts with no name and no VIP and
        // gets the monster's name only if world monster data exists for it.
        nRoleID = mData.roleID;

        m_tipType = TipType.Monster;
        m_strRoleName = string.Empty;
        m_nVip = 0;

        CWorldMonsterUnitData monsterData = CData.worldMonster.GetMonsterByID(mData.roleID);
        if (monsterData != null)
        {
            m_strRoleName = monsterData.strMonsterName;
        }

        CheckAndInitUI();
    }

    object OnEventUpdateMapPlayer(params object[] objs)
    {
        long playerID = EventDispatcher.GetParamValue<long>(0, objs);

        // Acts only on the plate whose target is the local player; the name and VIP come from that
        // player's entry on the current map.
        if (playerID == CData.playerInfo.nAccountID && playerID == nRoleID)
        {
            int nMapID = CData.social.GetCurrentMapID();
            CMapPlayerUnitData mapPlayer = CData.social.GetMapPlayerByID(nMapID, playerID);
            if (mapPlayer != null)
            {
                m_strRoleName = mapPlayer.strPlayerName;
                m_nVip = mapPlayer.nVipLev;

                // 头顶名字
                CSocialRole uiSocialRole = CSocialStage.singleton.GetRole(playerID);
                if (uiSocialRole != null)
                {
                    // Writing back to the social role keeps a later UpdateTipRole from restoring
                    // the old name and VIP.
                    uiSocialRole.roleName = m_strRoleName;
                    uiSocialRole.vipLevel = m_nVip;
                }

                // Refreshes the labels directly without CheckAndInitUI, so bInit and the Name node
                // offset stay as they were.
                UpdateName();
                UpdateVip();
            }
        }

        return null;
    }

    object OnChangeTitleEvent(params object[] objs)
    {
        if (m_nPlayerID == CData.playerInfo.nAccountID)
        {
            CPeerageTypeUnitConfig pUnitConfig = CConfig.PeerageType.GetPeerageUnitConfig(CData.playerInfo.nTitle);
            if (pUnitConfig != null)
            {
                string strTitleName = pUnitConfig.GetColorName(false, " [", "]");
                // Re-lays out only when the formatted title text changes; title IDs without config
                // are ignored.
                if (m_strTitleName != strTitleName)
                {
                    m_strTitleName = strTitleName;
                    CheckAndInitUI();
                }
            }
        }
        return null;
    }

    object OnVIPLevelChageEvent(params object[] objs)
    {
        if (m_nPlayerID == CData.playerInfo.nAccountID)
        {
            // Compared with the cached level, so repeated events cause no extra layout.
            if (m_nVip != CData.playerInfo.nVip)
            {
                m_nVip = CData.playerInfo.nVip;
                CheckAndInitUI();
            } 
        }
        
        return null;
    }

    object OnCorpChangeEvent(params object[] objs)
    {
        if (m_nPlayerID == CData.playerInfo.nAccountID)
        {
            // Whichever of the five corp events fired, only a changed corp name triggers a new
            // layout.
            if (m_strCorpName != CData.playerInfo.strCorpName)
            {
                m_strCorpName = CData.playerInfo.strCorpName;
                CheckAndInitUI();
            }
        }
        
        return null;
    }
}
