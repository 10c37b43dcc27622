/*
 * Runs the UI pieces for choosing roles for a city battle: a panel that holds tab buttons, a role
 * list and selection icons; a cell that keeps a city's defined guard roles; a list item that shows
 * one role's face, level, force, HP, guard city and heal countdown; and a slot icon that supports
 * drag and drop. BattleRoleItem builds its child widgets lazily, so its setters work even when
 * called before Awake. BattleRoleSelectIcon drags a separate texture along a plane that faces the
 * camera. On drop it raises "strBattleRoleSelectDrag" with the source slot index, stored in
 * CGlobalData.roleBattleDragRoleIndex, and the index of the target slot. Shared state also flows
 * through CGlobalData's current city and guard position, which city mode compares against.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityBattleRoleSelectPanel : MonoBehaviour
{
    private ExTabButton m_btnFull;
    private ExTabButton m_btnCityDefined;
    private ExTabButton m_btnCityFree;
    private ExButton m_btnClose;
    private ExButton m_btnBattle;

    private UIScrollView m_scRoleList;
    private GameObject m_goRoleCell;
    private List<BattleRoleItem> m_roleList = new List<BattleRoleItem>();

    private List<BattleRoleSelectIcon> m_selectRoles = new List<BattleRoleSelectIcon>();
    private Vector3 posCenter = Vector3.zero;
    private int posWidth = 140;
    private int maxSelectRoles = 3;
    private UILabel m_labelTotalFight;
    private UITexture m_imgSelectRoleFace;
    private UILabel m_labelState;

    private void Awake()
    {
        CreateUI();
    }

    private void CreateUI()
    {

    }

    private ExTabButton nowSelectButton;
}

public class BattleRoleCityDefinedMaskCell : MonoBehaviour
{
    private UILabel m_labelTitle;
    private List<long> m_saveDefinedRoles = new List<long>();

    private void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// Calls CreateUI first because SetData may run before Awake. The list is stored by reference,
    /// so changes the caller later makes to it show up in GetRoles.
    /// </summary>
    public void SetData(int nCityID, List<long> roles)
    {
        CreateUI();

        m_saveDefinedRoles = roles;
        this.m_labelTitle.text = CConfig.CString.FormatStr("city_guard_tips_info", CConfig.CityType.GetCityName(nCityID));
    }

    public List<long> GetRoles()
    {
        return m_saveDefinedRoles;
    }

    /// <summary>
    /// Looks the label up only while it is null, so the calls from both Awake and SetData do the
    /// lookup once.
    /// </summary>
    private void CreateUI()
    {
        if (m_labelTitle == null)
        {
            this.m_labelTitle = this.transform.FindChild("txtTitle").GetComponent<UILabel>();
            this.m_labelTitle.text = string.Empty;
        }
    }
}

public class BattleRoleItem : MonoBehaviour
{
    /// <summary>
    /// Interval handed to the timer that drives the once-per-tick refresh of the heal countdown in
    /// Update.
    /// </summary>
    private const float TICK = 1.0f;
    private UISprite m_sprite;

    private UIRoleIconObject roleFace;
    private UILabel txtRoleName;
    private UILabel txtRoleLevel;
    private UISprite m_spriteSelect;
    private UILabel m_labelDead;
    private GuardRoleInfo saveData;
    private bool m_isSelect = false;
    private int m_nHealTime = 0;
    private bool m_isGuildWarMode = false;
    /// <summary>
    /// Starts true and is cleared at the end of CreateUI. Every public entry point checks it, so
    /// widgets exist even if data arrives before Awake.
    /// </summary>
    private bool m_bCreateUI = true;
    private UILabel m_labelHealTime;
    private CTimer m_timer;
    private UILabel txtRoleForce;
    private bool m_canSelect = true;
    private bool m_isGuardMode = false;
    private UILabel txtGuardCity;
    /// <summary>
    /// Remembered so that OnEnable can reapply it. A value set before the background sprite is
    /// found is only stored, and takes effect on the next enable.
    /// </summary>
    private bool m_bActive = false;

    public bool canSelect
    {
        get
        {
            return m_canSelect;
        }
    }

    private void Awake()
    {
        if(m_bCreateUI == true)
        {
            CreateUI();
        }
    }

    private void OnEnable()
    {
        this.IsActive = m_bActive;
    }

    /// <summary>
    /// Does nothing while inactive. In guild-war mode, each timer timeout advances the timer and
    /// refreshes the countdown. With no timer (heal time 0) nothing happens.
    /// </summary>
    private void Update()
    {
        if (this.gameObject.activeInHierarchy == false)
        {
            return;
        }

        if (m_isGuildWarMode)
        {
            if (m_timer != null && m_timer.IsTimeOut())
            {
                m_timer.ToNextTime();

                UpdateGuildWarHealTime();
            }
        }
    }

    private void CreateUI()
    {
        // A null path attaches the sprite found on the item itself, which IsActive fades in and
        // out.
        Utils.AttachComponentByPath<UISprite>(ref m_sprite, this.transform, null, false, true);
        if(roleFace == null)
        {
            roleFace = this.transform.FindChild("RoleFace").GetComponent<UIRoleIconObject>();
            roleFace.SetWidgetViewable(false, false);
        }

        if(txtRoleName == null)
        {
            txtRoleName = this.transform.FindChild("txtRoleName").GetComponent<UILabel>();
            txtRoleName.text = string.Empty;
        }

        if(txtRoleLevel == null)
        {
            txtRoleLevel = this.transform.FindChild("txtRoleLevel").GetComponent<UILabel>();
            txtRoleLevel.text = string.Empty;
        }

        if(m_spriteSelect == null)
        {
            Utils.AttachComponentByPath<UISprite>(ref m_spriteSelect, this.transform, "sprSelect", false, true);
            m_spriteSelect.alpha = 0;
        }

        if (txtRoleForce == null)
        {
            txtRoleForce = (UILabel)Utils.FindChildComponentByPath<UILabel>(this.gameObject, "txtForce", true);
            txtRoleForce.text = string.Empty;
        }

        if (txtGuardCity == null)
        {
            txtGuardCity = (UILabel)Utils.FindChildComponentByPath<UILabel>(this.gameObject, "txtCityName", true);
            txtGuardCity.alpha = 0;
        }

        // Unlike the widgets above, these two labels are fetched and hidden on every CreateUI
        // call, without a null check.
        Utils.AttachComponentByPath<UILabel>(ref m_labelDead, this.transform, "LabelDead", false, true);
        m_labelDead.alpha = 0;

        Utils.AttachComponentByPath<UILabel>(ref m_labelHealTime, this.transform, "LabelHealTime", false, true);
        m_labelHealTime.alpha = 0;

        m_bCreateUI = false;
    }

    /// <summary>
    /// Sets the face's HP bar to the ratio of current to maximum HP, for example 30 / 120 = 0.25.
    /// At zero or below the face turns gray and the collider is disabled so the item stops taking
    /// clicks. Passing bShowDeadLabel false leaves the dead label as it was; the heal timer does
    /// this when it restores full HP.
    /// </summary>
    public void UpdateHP(int nNowHP, int nMaxHP, bool bShowDeadLabel = true)
    {
        if (m_bCreateUI == true)
        {
            CreateUI();
        }

        roleFace.SetWidgetViewable(false, true);
        roleFace.roleHp = (float)nNowHP / (float)nMaxHP;
        BoxCollider boxCollider = this.GetComponent<BoxCollider>();
        if (nNowHP <= 0)
        {
            if (bShowDeadLabel)
            {
                m_labelDead.alpha = 1;
            }
            
            if (boxCollider != null)
            {
                boxCollider.enabled = false;
            }

            roleFace.bGrayModel = true;
        }
        else
        {
            if (bShowDeadLabel)
            {
                m_labelDead.alpha = 0;
            }

            if (boxCollider != null)
            {
                boxCollider.enabled = true;
            }

            roleFace.bGrayModel = false;
        }
    }

    /// <summary>
    /// The setter fills the widgets only when both the role and its role type are found; otherwise
    /// they keep whatever they showed before. The guard-city name shows when nCityID is non-zero,
    /// but the label's GameObject is active only when m_isGuardMode is set.
    /// </summary>
    public GuardRoleInfo data
    {
        get
        {
            return this.saveData;
        }
        set
        {
            if (m_bCreateUI == true)
            {
                CreateUI();
            }

            this.saveData = value;
            if (this.saveData != null)
            {
                CRoleUnitData roleData = CData.role.GetRoleByID(this.saveData.nRoleID);
                if (roleData != null)
                {
                    CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeByID(roleData.nTypeID);
                    if (roleType != null)
                    {
                        this.roleFace.roleType = roleData.nTypeID;
                        this.roleFace.roleLevel = roleData.nLevel;
                        this.roleFace.roleRank = roleData.nRank;
                        this.roleFace.roleStar = roleData.RoleStar;

                        this.txtRoleName.text = roleData.GetRoleFullName();
                        this.txtRoleLevel.text = CConfig.CString.FormatStr("comm_level_en",roleData.nLevel);
                        this.txtRoleForce.text = roleData.GetRoleForce(CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS).ToString();

                        if (this.saveData.nCityID != 0)
                        {
                            this.txtGuardCity.alpha = 1;
                            this.txtGuardCity.text = CConfig.CityType.GetCityName(this.saveData.nCityID);
                        }
                        else
                        {
                            this.txtGuardCity.alpha = 0;
                        }

                        this.txtGuardCity.gameObject.SetActive(m_isGuardMode);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 when no data is set or the role cannot be found.
    /// </summary>
    public int GetRoleTypeID()
    {
        int nRoleTypeID = 0;
        if (this.saveData != null)
        {
            CRoleUnitData roleData = CData.role.GetRoleByID(this.saveData.nRoleID);
            if (roleData != null)
            {
                nRoleTypeID = roleData.nTypeID;
            }
        }

        return nRoleTypeID;
    }

    public void UpdateRoleForce()
    {
        if(m_bCreateUI == true)
        {
            CreateUI();
        }

        if (this.saveData != null)
        {
            CRoleUnitData roleData = CData.role.GetRoleByID(this.saveData.nRoleID);
            if (roleData != null)
            {
                this.txtRoleForce.text = roleData.GetRoleForce(CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS).ToString();
            }
        }
    }

    /// <summary>
    /// nHealTime is compared against the server timestamp, so it is the moment healing ends. With
    /// 0, no timer is created and Update never refreshes. The label is refreshed right away so it
    /// is correct before the first tick.
    /// </summary>
    public void SetGuildWarModel(int nHealTime)
    {
        m_isGuildWarMode = true;
        this.m_nHealTime = nHealTime;

        if (this.m_nHealTime != 0)
        {
            m_timer = new CTimer();
            m_timer.Clear();
            m_timer.Startup(TICK);
        }

        UpdateGuildWarHealTime();
    }

    /// <summary>
    /// For example, with a heal time of 1000 and a server time of 940, the label shows 60 seconds,
    /// formatted. Once the server time has passed the heal time, the label hides and HP resets to
    /// full, leaving the dead label alone. When the two times are equal, only the label hides, and
    /// the next tick restores HP.
    /// </summary>
    private void UpdateGuildWarHealTime()
    {
        if (this.m_nHealTime > 0 && this.m_nHealTime > Utils.GetServerTimeStamp())
        {
            this.m_labelHealTime.alpha = 1;

            int nSec = this.m_nHealTime - Utils.GetServerTimeStamp();
            this.m_labelHealTime.text = Utils.FormatTimeBySec(nSec);
        }
        else
        {
            this.m_labelHealTime.alpha = 0;

            if (this.m_nHealTime > 0 && this.m_nHealTime < Utils.GetServerTimeStamp())
            {
                UpdateHP(1, 1, false);
            }
        }
    }

    /// <summary>
    /// Setting true requires data to be assigned, because saveData is read without a null check. A
    /// role guarding another city, or the selected city at a different guard position, is
    /// highlighted, shows that city's name and becomes unselectable. For example, with the
    /// selection at city 5, position 1, a role guarding 5/2 is locked and a role guarding 5/1 stays
    /// free. The else branch does not clear the highlight.
    /// </summary>
    public bool isCityMode
    {
        set
        {
            if (m_bCreateUI == true)
            {
                CreateUI();
            }

            if (value && saveData.nCityID > 0 && (saveData.nCityID != CGlobalData.nowCityMasterRoleSelectCityID || ( saveData.nCityID == CGlobalData.nowCityMasterRoleSelectCityID && saveData.nGuardPos != CGlobalData.nowCityMastFightPosIndex) ) )
            {
                this.m_spriteSelect.alpha = 1;
                this.txtGuardCity.alpha = 1;
                this.txtGuardCity.text = CConfig.CityType.GetCityName(saveData.nCityID);
                this.m_canSelect = false;
            }
            else
            {
                this.txtGuardCity.alpha = 0;
                this.m_canSelect = true;
            }
        }
    }

    /// <summary>
    /// True makes the item selectable and unselected. False makes it unselectable and shows the
    /// selection highlight.
    /// </summary>
    public bool isZhenFaMode
    {
        set
        {
            this.m_canSelect = value;
            this.isSelect = !value;
        }
    }

    public bool isSelect
    {
        get
        {
            return m_isSelect;
        }
        set
        {
            if (m_bCreateUI == true)
            {
                CreateUI();
            }

            this.m_isSelect = value;
            this.m_spriteSelect.alpha = value ? 1 : 0;
        }
    }

    /// <summary>
    /// The setter applies the alpha only once the background sprite exists; otherwise OnEnable
    /// applies it later.
    /// </summary>
    public bool IsActive
    {
        get
        {
            return m_bActive;
        }
        set
        {
            this.m_bActive = value;
            if (m_sprite != null)
            {
                m_sprite.alpha = m_bActive ? 1 : 0;
            }
        }
    }
}

public class BattleRoleSelectIcon : MonoBehaviour
{
    private UIRoleIconObject roleFaceIcon;
    private UITexture sprRoleIcon;
    private UITexture sprTarget;
    /// <summary>
    /// Slot position sent as the drop target in the drag event.
    /// </summary>
    private int m_nIndex = 0;
    /// <summary>
    /// 0 means an empty slot, and OnPress ignores presses on it.
    /// </summary>
    private long m_roleID = 0;

    private int mTouchID;
    private bool mStarted = false;
    bool mPressed;
    Plane mPlane;
    Vector3 mLastPos;
    private Vector3 mNowPos;
    private Transform target;

    /// <summary>
    /// The parent must have a child named "selectGo". It is an invisible proxy that follows the
    /// finger freely while the drag texture is clamped.
    /// </summary>
    private void Awake()
    {
        this.roleFaceIcon = this.GetComponent<UIRoleIconObject>();
        if (roleFaceIcon != null)
        {
            sprRoleIcon = transform.FindChild("TextureRoleFace").GetComponent<UITexture>();
        }

        selectTran = transform.parent.FindChild("selectGo");
    }

    /// <summary>
    /// Starts as this slot's own transform. OnPress swaps it to the drag texture, so dragging moves
    /// that texture and leaves the slot in place.
    /// </summary>
    void Start()
    {
        target = transform;
    }

    public void SetEnabled(bool flag)
    {
    }

    /// <summary>
    /// An unknown role clears the ID and every face field to 0, which makes the slot non-draggable.
    /// </summary>
    public void SetData(long nRoleID)
    {
        this.m_roleID = nRoleID;
        CRoleUnitData roleData = CData.role.GetRoleByID(nRoleID);
        if (roleData != null)
        {
            this.roleFaceIcon.roleID = this.m_roleID;
            this.roleFaceIcon.roleType = roleData.nTypeID;
            this.roleFaceIcon.roleLevel = roleData.nLevel;
            this.roleFaceIcon.roleRank = roleData.nRank;
            this.roleFaceIcon.UpdateRoleStar();
        }
        else
        {
            this.m_roleID = 0;
            this.roleFaceIcon.roleID = 0;
            this.roleFaceIcon.roleType = 0;
            this.roleFaceIcon.roleLevel = 0;
            this.roleFaceIcon.roleRank = 0;
        }
    }

    public long GetRoleID()
    {
        return this.m_roleID;
    }

    public int index
    {
        get
        {
            return this.m_nIndex;
        }
        set
        {
            this.m_nIndex = value;
        }
    }

    /// <summary>
    /// Clears only type and level; m_roleID is kept, so the slot can still start a drag.
    /// </summary>
    public void ClearDisplay()
    {
        this.roleFaceIcon.roleType = 0;
        this.roleFaceIcon.roleLevel = 0;
    }
    public UITexture dragObject
    {
        get
        {
            return this.sprTarget;
        }
        set
        {
            this.sprTarget = value;
        }
    }

    /// <summary>
    /// Works only when a drag texture is assigned. mPressed keeps a second press from restarting a
    /// drag already in progress. On release the slot icon's alpha returns to 1 and the drag texture
    /// hides.
    /// </summary>
    void OnPress(bool pressed)
    {
        if (sprTarget == null)
        {
            return;
        }

        if (enabled && target != null && m_roleID > 0)
        {
            if (pressed)
            {
                if (!mPressed)
                {
                    mTouchID = UICamera.currentTouchID;
                    mNowPos = this.transform.localPosition;
                    target = this.sprTarget.transform;
                    // Read by OnDrop on whichever slot the finger is released over.
                    CGlobalData.roleBattleDragRoleIndex = index;

                    sprTarget.gameObject.SetActive(true);
                    CRoleUnitData roleData = CData.role.GetRoleByID(m_roleID);
                    if(roleData != null)
                    {
                        CResManager.singleton.LoadRoleFaceHUDUIRes(sprTarget, roleData.nLookface, string.Empty);
                    }

                    Vector3 pos = this.transform.localPosition;
                    // Puts the drag texture 4 units left of and 13 units above the slot, and
                    // starts the proxy at the same spot.
                    sprTarget.transform.localPosition = new Vector3(pos.x - 4,pos.y + 13,pos.z);
                    selectTran.localPosition = sprTarget.transform.localPosition;

                    if (sprRoleIcon != null)
                    {
                        Color colorNow = this.sprRoleIcon.color;
                        // Dims the slot's own face to 0.3 alpha while its copy is being dragged.
                        this.sprRoleIcon.color = new Color(colorNow.r, colorNow.g, colorNow.b, 0.3f);
                    }

                    mPressed = true;
                    mStarted = false;
                    CancelMovement();

                    // Create the plane to drag along
                    Transform trans = UICamera.currentCamera.transform;
                    // The plane faces the camera and passes through the touch point, so rays from
                    // later touch positions hit it at the finger's depth.
                    mPlane = new Plane(trans.rotation * Vector3.back, UICamera.lastWorldPosition);
                }
            }
            else 
            {
                mPressed = false;
                if (sprRoleIcon != null)
                {
                    Color colorNow = this.sprRoleIcon.color;
                    this.sprRoleIcon.color = new Color(colorNow.r, colorNow.g, colorNow.b, 1.0f);
                }
                sprTarget.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Moves the target and keeps mNowPos offset by the same amount.
    /// </summary>
    void Move(Vector3 worldDelta)
    {
        if (target != null)
        {
            target.position += worldDelta;
        }

        mNowPos += worldDelta;
    }

    /// <summary>
    /// Responds only to the touch that started the press. The first hit after a press gives a zero
    /// offset, because mLastPos still holds a point from an earlier drag.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (sprTarget == null)
        {
            return;
        }

        if (mTouchID == UICamera.currentTouchID && enabled && NGUITools.GetActive(gameObject))
        {
            // The touch then counts as a click only if it moved little, so a drag does not also
            // fire a click.
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
            // Find the position on the plane
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            float dist = 0f;

            if (mPressed && target != null && mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                if (!mStarted)
                {
                    mStarted = true;
                    offset = Vector3.zero;
                }

                selectTran.position += offset;

                // The proxy always moves, but the drag texture copies it only while the proxy's
                // local position is inside x 150 to 580 and y -100 to 30. At x 600 the texture
                // stays at its last in-box spot, and it follows again once the proxy returns.
                if (selectTran.localPosition.y < 30 && selectTran.localPosition.y  > -100 && selectTran.localPosition.x < 580 && selectTran.localPosition.x > 150)
                {
                    target.position = selectTran.position;
                }
            }
        }
    }

    private Transform selectTran;

    /// <summary>
    /// Runs on the slot under the release point. It fires only when the stored drag index is above
    /// 0, so a drag from slot index 0 raises no event. It hides this slot's own drag texture.
    /// </summary>
    void OnDrop(GameObject dragObject)
    {
        if (sprTarget == null)
        {
            return;
        }

        if (CGlobalData.roleBattleDragRoleIndex > 0)
        {
            sprTarget.gameObject.SetActive(false);
            EventDispatcher.GameWorld.DispatchEvent("strBattleRoleSelectDrag", CGlobalData.roleBattleDragRoleIndex, this.m_nIndex);
        }
    }

    /// <summary>
    /// Rounds the target's local position to whole units on every axis.
    /// </summary>
    private void CancelMovement()
    {
        if (target != null)
        {
            Vector3 pos = target.transform.localPosition;
            pos.x = Mathf.RoundToInt(pos.x);
            pos.y = Mathf.RoundToInt(pos.y);
            pos.z = Mathf.RoundToInt(pos.z);
            target.transform.localPosition = pos;
        }
    }
}
