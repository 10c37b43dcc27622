/*
 * Shows one role in the role list: its face, profession, aptitude, stars, soul-fragment progress,
 * rank, status flag and the battle, unbattle and find-fragment buttons. Callers set the row with
 * SetData or refresh it with UpdateState; both call CreateUI first and then UpdateDisplay, which
 * reads the role type config and the player's owned role data each time. Only m_saveRoleTypeID,
 * the last requested face image and the load flag are kept between calls. The face texture loads
 * asynchronously, so UpdateDisplay stops early until the per-item load event fires and runs it
 * again. Clicks turn into GameWorld events, or into activating the role when enough fragments are
 * held.
 */
using System.Collections.Generic;
using UnityEngine;

///////////////////////////////////////////////////////////////
/// 说明：武将主形象列表中的子项，用于显示单个武将，,并提供
/// 挂载按钮、卸载按钮等
///////////////////////////////////////////////////////////////
public class RoleListItem : MonoBehaviour
{
    #region 控件变量

    private UITexture m_imgRoleFace; // 武将头像图标控件
    private UILabel m_labelRoleName; // 武将名称文本控件
    private UILabel m_labelRoleRank; // 武將品级文本控件
    private UIShadeProgressBar m_sliderSoul; // 武将灵魂值滑动条
    private UISprite m_sprRoleProfressType; // 武将职业图标控件
    private UISprite m_sprActiveFlag; // 激活标记
    private UISprite m_sprBattleFlag; // 出战标记
    private UISprite m_sprAptitude; // 武将资质标记
    /// <summary>
    /// Text that says how an unowned role can be obtained; shown only when the role is not owned
    /// and a way type above zero is configured.
    /// </summary>
    private UILabel m_labelGetWay;

    private ExButton m_btnBattle; // 挂载按钮
    private ExButton m_btnFind; // 查找碎片按鈕
    private ExButton m_btnUnBattle; // 卸载按钮
    private ExButton m_btnExtend; // UI扩栏按钮
    /// <summary>
    /// Parent of the rarity effect added by SetQualityEffect; UpdateDisplay shows it only for owned
    /// roles.
    /// </summary>
    private GameObject m_goEffectLayer; // 角色特效层容器(主要用于销毁特效)
    private GameObject m_goRankEffect; //角色背景特效
    /// <summary>
    /// Flag object under the name that UpdateDisplay turns on when an owned role has something it
    /// can improve.
    /// </summary>
    private GameObject m_goFlagState; //角色标记状态

    // 武将星星列表容器
    private List<UISprite> m_starList = new List<UISprite>();

    #endregion control object

    // 保存数据
    private int m_saveRoleTypeID = 0; //武将类型ID
    /// <summary>
    /// Face image ID last sent to the loader; a load is started again only when the wanted image
    /// differs from it.
    /// </summary>
    private int m_saveRoleLookFace = 0; //武将外型

    /// <summary>
    /// When true and the role is not marked as in battle, an owned role shows the battle button.
    /// </summary>
    private bool m_isBattleModel = false; // 是否为战斗模式
    private bool m_isShowBattleImage = false; // 是否显示出战标记
    /// <summary>
    /// True only when the role is not owned and held fragments reach the activation need; a click
    /// then activates the role instead of opening its config.
    /// </summary>
    private bool m_isCanActive = false; // 是否可激活
    /// <summary>
    /// Set false whenever a new face load starts and true by the load event; until then
    /// UpdateDisplay leaves the lower part of the row unchanged.
    /// </summary>
    private bool m_iconLoadSuccess = false;
    /// <summary>
    /// Per-item event name that is passed to the face loader and listened to for completion.
    /// </summary>
    private string m_strIconLoadEvent = string.Empty;
    private bool m_isRegListener = false;

    void Awake()
    {
        // Looks up the child controls and registers the icon listener once, before SetData or
        // UpdateState use them.
        CreateUI();
    }

    private void OnDestroy()
    {
        m_isRegListener = false;
        // Removes the per-item listener so a destroyed item is no longer called back by a late
        // icon load.
        EventDispatcher.GameWorld.UnRegist(m_strIconLoadEvent, OnIconLoadSuccessEvent);
    }

    private void RegIconListener()
    {
        m_isRegListener = true;
        // Combines a fixed prefix with this component's instance ID, so the completion event is
        // specific to this list item.
        m_strIconLoadEvent = Utils.FormatString("LoadUILoadIcon", "_", GetInstanceID());
        EventDispatcher.GameWorld.Regist(m_strIconLoadEvent, OnIconLoadSuccessEvent);
    }

    /// <summary>
    /// Runs when the face texture for this item has loaded; marks it loaded and redraws so the part
    /// of UpdateDisplay after its early return can run.
    /// </summary>
    private object OnIconLoadSuccessEvent(params object[] objs)
    {
        m_iconLoadSuccess = true;
        UpdateDisplay();
        return null;
    }

    /// <summary>
    /// 创建UI控件
    /// </summary>
    private void CreateUI()
    {
        // Every lookup below is guarded by a null check, so this can be called again from SetData
        // and UpdateState on an item whose Awake has not run yet, without finding children twice
        // or adding click handlers twice.
        if (m_imgRoleFace == null)
        {
            m_imgRoleFace = transform.FindChild("imgFace").GetComponent<UITexture>();
            m_imgRoleFace.mainTexture = null;
        }

        if (m_labelRoleName == null)
        {
            m_labelRoleName = transform.FindChild("RoleName/txtRoleName").GetComponent<UILabel>();
            m_labelRoleName.gameObject.SetActive(false);
        }

        if (m_labelRoleRank == null)
        {
            m_labelRoleRank = transform.FindChild("RoleName/txtRoleName/txtRank").GetComponent<UILabel>();
            m_labelRoleRank.text = string.Empty;
        }

        if (m_labelGetWay == null)
        {
            m_labelGetWay = transform.FindChild("txtWay").GetComponent<UILabel>();
            m_labelGetWay.text = string.Empty;
            m_labelGetWay.gameObject.SetActive(false);
        }

        if (m_sliderSoul == null)
        {
            m_sliderSoul = transform.FindChild("ActiveProgressBar").GetComponent<UIShadeProgressBar>();
            m_sliderSoul.gameObject.SetActive(false);
        }

        if (m_sprActiveFlag == null)
        {
            m_sprActiveFlag = transform.FindChild("sprActive").GetComponent<UISprite>();
            m_sprActiveFlag.gameObject.SetActive(false);
        }

        if (m_sprBattleFlag == null)
        {
            m_sprBattleFlag = transform.FindChild("sprBattle").GetComponent<UISprite>();
            m_sprBattleFlag.gameObject.SetActive(false);
        }

        if (m_goFlagState == null)
        {
            m_goFlagState = transform.FindChild("RoleName/sprFlag").gameObject;
            m_goFlagState.SetActive(false);
        }

        if (m_sprRoleProfressType == null)
        {
            m_sprRoleProfressType = transform.FindChild("sprProfressIcon").GetComponent<UISprite>();
            m_sprRoleProfressType.gameObject.SetActive(false);
        }

        if (m_starList.Count == 0)
        {
            // Finds the seven star sprites Star1 to Star7 in order, so index i in m_starList is
            // star i+1; UpdateDisplay shows the first RoleStar of them.
            for (int i = 1; i <= 7; i++)
            {
                string strStarName = "RoleName/StarList/Star" + i;
                UISprite starSprite = transform.FindChild(strStarName).GetComponent<UISprite>();
                starSprite.gameObject.SetActive(false);
                m_starList.Add(starSprite);
            }
        }

        if (m_btnBattle == null)
        {
            m_btnBattle = transform.FindChild("RoleName/btnBattle").GetComponent<ExButton>();
            m_btnBattle.onClick.Add(new EventDelegate(onBtnBattleClick));
            m_btnBattle.gameObject.SetActive(false);
        }

        if (m_btnUnBattle == null)
        {
            m_btnUnBattle = transform.FindChild("RoleName/btnUnBattle").GetComponent<ExButton>();
            m_btnUnBattle.onClick.Add(new EventDelegate(onBtnUnBattleClick));
            m_btnUnBattle.gameObject.SetActive(false);
        }

        if (m_goEffectLayer == null)
        {
            m_goEffectLayer = transform.FindChild("Effect").gameObject;
        }

        if (m_btnFind == null)
        {
            m_btnFind = transform.FindChild("btnHelp").GetComponent<ExButton>();
            m_btnFind.onClick.Add(new EventDelegate(OnBtnFindClick));
            m_btnFind.gameObject.SetActive(false);
        }

        if (m_sprAptitude == null)
        {
            m_sprAptitude = transform.FindChild("sprApt").GetComponent<UISprite>();
            m_sprAptitude.gameObject.SetActive(false);
        }

        #region Regist event

        // The listener flag keeps repeated CreateUI calls from registering the icon event more
        // than once.
        if (!m_isRegListener)
            RegIconListener();

        if (m_btnExtend == null)
        {
            // The item's own ExButton, if present, handles clicks on the whole row; the listed
            // child names are passed to its SetNotIncludeSprite.
            m_btnExtend = GetComponent<ExButton>();
            if (m_btnExtend != null)
            {
                m_btnExtend.onClick.Add(new EventDelegate(OnSelfClick));
                m_btnExtend.SetNotIncludeSprite("sprActive");
                m_btnExtend.SetNotIncludeSprite("Background");
                m_btnExtend.SetNotIncludeSprite("Foreground");
                m_btnExtend.SetNotIncludeSprite("btnHelp");
                m_btnExtend.SetNotIncludeSprite("sprApt");
                m_btnExtend.SetNotIncludeSprite("sprWayBG");
            }
        }

        #endregion
    }

    /// <summary>
    /// 是否为战斗模式
    /// </summary>
    public bool isBattleModel
    {
        get { return m_isBattleModel; }
        set { m_isBattleModel = value; }
    }

    /// <summary>
    /// 是否显示出战标记
    /// </summary>
    public bool showBattleFlag
    {
        get { return m_isShowBattleImage; }
        set { m_isShowBattleImage = value; }
    }

    /// <summary>
    /// 当前列表项被点击时执行此方法
    /// </summary>
    private void OnSelfClick()
    {
        // Picks one of three actions: an owned role opens its role info, an unowned role that has
        // enough fragments is activated, and any other unowned role opens its config view.
        CRoleTypeUnitConfig roleTypeConfig = GetConfig();

        if (roleTypeConfig != null)
        {
            CRoleUnitData roleUnitData = GetData();
            if (roleUnitData != null)
            {
                EventDispatcher.GameWorld.DispatchEvent("strShowRoleInfoByRoleList", roleUnitData);
            }
            else
            {
                if (m_isCanActive)
                {
                    CData.role.ActiveRole(roleTypeConfig.nID);
                }
                else
                {
                    EventDispatcher.GameWorld.DispatchEvent("strShowRoleConfigByRoleList", roleTypeConfig);
                }
            }
        }
    }

    /// <summary>
    /// 挂载按钮点击时执行此方法
    /// </summary>
    private void onBtnBattleClick()
    {
        // Sends the owned role's ID to be placed in battle; does nothing for a role the player
        // does not have.
        CRoleUnitData roleUnitData = GetData();
        if (roleUnitData != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("strChangeEstablishRole", roleUnitData.nID);
        }
    }

    /// <summary>
    /// 卸载按钮点击时执行此方法
    /// </summary>
    private void onBtnUnBattleClick()
    {
        CRoleUnitData roleUnitData = GetData();
        if (roleUnitData != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("strRemoveEstablishRole", roleUnitData.nID);
        }
    }

    /// <summary>
    /// Opens the item tip for this role's fragment type, so the player can see where the fragments
    /// come from.
    /// </summary>
    private void OnBtnFindClick()
    {
        CRoleTypeUnitConfig config = GetConfig();
        if (config != null)
        {
            CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0, config.nFragMentTypeID), true);
        }
    }

    /// <summary>
    /// 获取武将类型配置
    /// </summary>
    public CRoleTypeUnitConfig GetConfig()
    {
        // Looks up the config for the stored type ID; with an empty row the ID is 0.
        return CConfig.RoleType.GetRoleTypeByID(m_saveRoleTypeID);
    }

    /// <summary>
    /// 获取武将数据
    /// </summary>
    /// <returns></returns>
    public CRoleUnitData GetData()
    {
        // Returns the player's owned role of this type, or whatever the role store gives when none
        // is owned; callers treat null as not owned.
        return CData.role.GetRoleByTypeID(m_saveRoleTypeID);
    }

    /// <summary>
    /// Stores the role type and redraws the row; a null config stores ID 0 and clears the row back
    /// to empty.
    /// </summary>
    public void SetData(CRoleTypeUnitConfig roleTypeConfig = null)
    {
        CreateUI();

        m_saveRoleTypeID = roleTypeConfig == null ? 0 : roleTypeConfig.nID;

        if (roleTypeConfig != null)
        {
            CRoleUnitData roleData = CData.role.GetRoleByTypeID(roleTypeConfig.nID);
            if (roleData != null)
            {
                // When the player owns this role type, the stored ID is taken from the owned
                // role's nTypeID.
                m_saveRoleTypeID = roleData.nTypeID;
            }
        }

        if (m_saveRoleTypeID > 0)
        {
            UpdateDisplay();
        }
        else
        {
            // Empty row: the saved face ID and load flag are reset, so the next role shown always
            // starts a new face load.
            m_saveRoleLookFace = 0;
            m_iconLoadSuccess = false;
            m_imgRoleFace.mainTexture = null;
            m_sliderSoul.gameObject.SetActive(false);
            m_labelRoleName.gameObject.SetActive(false);
            m_labelRoleName.text = string.Empty;
            for (int i = 0; i < m_starList.Count; i++)
            {
                m_starList[i].gameObject.SetActive(false);
            }

            m_isCanActive = false;
            m_sprActiveFlag.gameObject.SetActive(false);
            m_btnFind.gameObject.SetActive(false);
            m_sprAptitude.gameObject.SetActive(false);
            m_sprRoleProfressType.gameObject.SetActive(false);
            m_btnBattle.gameObject.SetActive(false);
            m_sprBattleFlag.gameObject.SetActive(false);
            m_btnUnBattle.gameObject.SetActive(false);
            m_labelGetWay.gameObject.SetActive(false);
            m_goFlagState.SetActive(false);

            m_goEffectLayer.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the rarity effect: the previous one is unregistered and destroyed, and a copy of go
    /// is added under the effect layer at go's local position. Passing null only removes the
    /// current one.
    /// </summary>
    public void SetQualityEffect(GameObject go)
    {
        if (m_goRankEffect != null)
        {
            NGUITools.UnRegisterUIEffect(m_goRankEffect);
            Destroy(m_goRankEffect);            
        }

        if (go != null)
        {
            m_goRankEffect = NGUITools.AddChild(m_goEffectLayer, go);
            m_goRankEffect.transform.localPosition = go.transform.localPosition;

            NGUITools.RegisterUIEffect(m_goRankEffect);
        }
    }

    public int GetRoleTypeID()
    {
        return m_saveRoleTypeID;
    }

    #region Public method

    /// <summary>
    /// Redraws the current role from fresh config and player data, for example after ownership,
    /// fragments or rank change; an empty row with ID 0 is left as it is.
    /// </summary>
    public void UpdateState()
    {
        CreateUI();
        if (m_saveRoleTypeID > 0)
        {
            CRoleUnitData roleData = CData.role.GetRoleByTypeID(m_saveRoleTypeID);
            if (roleData != null)
            {
                m_saveRoleTypeID = roleData.nTypeID;
            }
            UpdateDisplay();
        }
    }

    #endregion Public method

    // 重置显示
    private void ResetDisplay()
    {
        // Hides the face at the start of every redraw; UpdateDisplay shows it again only when a
        // config is found, so an unknown ID leaves the face hidden.
        m_imgRoleFace.gameObject.SetActive(false);
    }

    // 更新显示
    private void UpdateDisplay()
    {
        ResetDisplay();
        // Controls the row in two stages: face, profession and get-way text are set at once, and
        // the rest is applied only after the face has loaded.
        CRoleTypeUnitConfig roleTypeConfig = CConfig.RoleType.GetRoleTypeByID(m_saveRoleTypeID);

        if (roleTypeConfig != null)
        {
            CRoleUnitData realRoleData = CData.role.GetRoleByTypeID(roleTypeConfig.nID);
            bool haveRole = (realRoleData == null ? false : true);
            // Owned roles are drawn in white, unowned roles in black on the face and stars.
            Color effectRoleColor = haveRole ? Color.white : Color.black;

            for (int i = 0; i < m_starList.Count; i++)
            {
                m_starList[i].gameObject.SetActive(false);
            }

            //取到武将服装表
            if (realRoleData != null)
            {
                // The skin config for the owned role's skin gives the face image; if there is
                // none, the role type's default face is used.
                CRoleSkinUnitConfig realSkin = CConfig.RoleSkin.GetRoleTypeByID(realRoleData.nTypeID, realRoleData.nSkinID);
                if (realSkin != null)
                {
                    if (m_saveRoleLookFace != realSkin.nRoleImge)
                    {
                        m_iconLoadSuccess = false;
                        m_saveRoleLookFace = realSkin.nRoleImge;
                        CResManager.singleton.LoadRoleFaceListUIRes(m_imgRoleFace, realSkin.nRoleImge, m_strIconLoadEvent, false, false);
                    }
                }
                else
                {
                    if (m_saveRoleLookFace != roleTypeConfig.nLookFace)
                    {
                        m_iconLoadSuccess = false;
                        m_saveRoleLookFace = roleTypeConfig.nLookFace;
                        CResManager.singleton.LoadRoleFaceListUIRes(m_imgRoleFace, roleTypeConfig.nLookFace, m_strIconLoadEvent, false, false);
                    }
                }

                m_labelGetWay.gameObject.SetActive(false);
            }
            else
            {
                if (m_saveRoleLookFace != roleTypeConfig.nLookFace)
                {
                    m_iconLoadSuccess = false;
                    m_saveRoleLookFace = roleTypeConfig.nLookFace;
                    CResManager.singleton.LoadRoleFaceListUIRes(m_imgRoleFace, roleTypeConfig.nLookFace, m_strIconLoadEvent, false, false);
                }
            }

            m_imgRoleFace.gameObject.SetActive(true);
            m_sprRoleProfressType.gameObject.SetActive(true);
            m_sprRoleProfressType.spriteName = CStringUtils.GetRoleProfressTypeIcon(roleTypeConfig.nProfressType);

            if (realRoleData == null)
            {
                int nWayType = CConfig.RoleOriginal.GetRoleWayType(roleTypeConfig.nPartnerType); // 获取获取方式（一般只有一种）
                if (nWayType > 0)
                {
                    m_labelGetWay.gameObject.SetActive(true);
                    m_labelGetWay.text = CStringUtils.GetRoleWayTypeDesc(nWayType);
                }
                else
                {
                    m_labelGetWay.gameObject.SetActive(false);
                }
            }
            // Returns while the face is still loading; the load event calls UpdateDisplay again
            // with the flag set and the rest of the row is drawn then.
            if (!m_iconLoadSuccess)
            {
                return;
            }

            m_imgRoleFace.color = effectRoleColor;

            m_sprAptitude.gameObject.SetActive(true);
            m_sprAptitude.spriteName = Utils.GetRoleAptitudeImageName(roleTypeConfig.nID);
            // MakePixelPerfect resizes the sprite to its new image, and the saved scale is put
            // back afterwards so its scale stays as before.
            Vector3 v = m_sprAptitude.transform.localScale;
            m_sprAptitude.MakePixelPerfect();
            m_sprAptitude.transform.localScale = v;

            if (haveRole)
            {
                m_isCanActive = false;
                m_sliderSoul.gameObject.SetActive(false);
                m_btnFind.gameObject.SetActive(false);
                m_sliderSoul.label = string.Empty;
            }
            else
            {
                // 右侧滑动条激活灵魂进度条显示
                float nNowSaveSoul = CData.item.GetAmountByTypeID(roleTypeConfig.nFragMentTypeID) * 1f;
                // Fragment count and activation need, both as floats. Example: 30 held and 50
                // needed gives 30 < 50, a bar of 0.6, the label "30/50" and the find button. With
                // 50 or more the bar is full and the role can be activated.
                float nNeedHasSoul = CConfig.RoleOriginal.GetRoleActiveSoulNeed(roleTypeConfig.nID) * 1f;
                m_sliderSoul.gameObject.SetActive(true);

                if (nNowSaveSoul < nNeedHasSoul)
                {
                    m_isCanActive = false;
                    m_sliderSoul.value = nNowSaveSoul / nNeedHasSoul;
                    m_sliderSoul.label = string.Empty + nNowSaveSoul + "/" + nNeedHasSoul;
                    m_btnFind.gameObject.SetActive(true);
                }
                else
                {
                    m_isCanActive = true;
                    m_sliderSoul.value = 1f;
                    m_sliderSoul.label = string.Empty;
                    m_btnFind.gameObject.SetActive(false);
                }
            }

            // 右侧角色品质级（如白，绿，蓝，金，紫。。。等就对应的固定标记的星星数量）
            // 根据武将属性设置星数显示
            int nSoulBigType = roleTypeConfig.RoleBigQuality;
            int nHaveShouXing = roleTypeConfig.RoleStar;
            for (int i = 0; i < m_starList.Count; i++)
            {
                // Shows the first RoleStar stars. Example: RoleStar 3 turns on indexes 0 to 2 and
                // hides 3 to 6.
                m_starList[i].gameObject.SetActive(i < nHaveShouXing);
                m_starList[i].color = effectRoleColor;
            }

            // 稀有度特效(主要是金，紫色角色需要在底层显示一个特效)
            if (realRoleData != null)
            {
                if (m_goRankEffect != null)
                {
                    m_goRankEffect.SetActive(true);
                }
                m_goEffectLayer.SetActive(true);
            }
            else
            {
                m_goEffectLayer.SetActive(false);
            }
            // 右侧出战，未出战，未激活标记状态显示
            // 先显示角色标记状态
            if (haveRole && realRoleData != null)
            {
                // 取到武将标记状态
                if (IsDuplicateAttackRole(realRoleData.nID))
                {
                    if (CheckRoleFlag(realRoleData))
                    {
                        m_goFlagState.SetActive(true);
                    }
                    else
                    {
                        m_goFlagState.SetActive(false);
                    }
                }
                else
                {
                    if (realRoleData.IsCanUpgradeStar())
                    {
                        m_goFlagState.SetActive(true);
                    }
                    else
                    {
                        m_goFlagState.SetActive(false);
                    }
                }

                // With the battle mark shown the unbattle button appears; otherwise the battle
                // button appears only in battle mode.
                m_sprBattleFlag.gameObject.SetActive(m_isShowBattleImage);
                if (!m_isShowBattleImage)
                {
                    m_btnBattle.gameObject.SetActive(m_isBattleModel);
                    m_btnUnBattle.gameObject.SetActive(false);
                }
                else
                {
                    m_btnBattle.gameObject.SetActive(false);
                    m_btnUnBattle.gameObject.SetActive(true);
                }

                m_labelRoleName.gameObject.SetActive(true);
                m_labelRoleName.text = roleTypeConfig.strName;
            }
            else
            {
                m_goFlagState.SetActive(false);
                m_sprBattleFlag.gameObject.SetActive(false);
                m_btnBattle.gameObject.SetActive(false);
                m_btnUnBattle.gameObject.SetActive(false);
                m_labelRoleName.gameObject.SetActive(true);
                // Unowned roles get their name with an NGUI colour tag in front.
                m_labelRoleName.text = Utils.FormatString("[747474]", roleTypeConfig.strName);
            }

            // 武将品阶显示
            m_labelRoleRank.text = string.Empty;
            // Owned roles with a rank above zero get their name coloured by the rank type, and a
            // "+level" label when the rank level is above zero.
            if (realRoleData != null && realRoleData.nRank > 0)
            {
                CRoleUpgradeRankUnitConfig rankConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(realRoleData.nRank);
                if (rankConfig != null)
                {
                    m_labelRoleName.text = CStringUtils.GetStringByQuality(roleTypeConfig.strName, rankConfig.nRankType);
                    if (rankConfig.nRankLevel > 0)
                    {
                        Vector3 pos = m_labelRoleRank.transform.localPosition;
                        m_labelRoleRank.text = CStringUtils.GetStringByQuality(Utils.FormatString("+", rankConfig.nRankLevel), rankConfig.nRankType);
                        // Puts the rank label below the name. Example: a name height of 24 gives y
                        // = -(24 + 15) = -39.
                        m_labelRoleRank.transform.localPosition = new Vector3(pos.x, -(m_labelRoleName.height + 15), pos.z);
                    }
                }
            }

            // 激活标记
            m_sprActiveFlag.gameObject.SetActive(m_isCanActive);

            ExButton btn = GetComponent<ExButton>();
            if (btn != null)
            {
                // The whole row is drawn in grey mode when the role is not owned.
                btn.isGrayModel = !haveRole;
            }
        }
    }

    // 判断武将标记状态
    private bool CheckRoleFlag(CRoleUnitData roleData)
    {
        // Returns true when the role can do any of nine improvements, checked in order until one
        // is found; a null role gives false.
        if (roleData == null)
        {
            return false;
        }

        // 是否能升级
        if (roleData.IsCanUpdateLevel())
        {
            return true;
        }

        // 是否能升阶
        if (roleData.IsCanUpgradeRank())
        {
            return true;
        }

        // 是否能升星
        if (roleData.IsCanUpgradeStar())
        {
            return true;
        }

        // 是否能洗天赋
        if (roleData.IsCanUpgradeTalent())
        {
            return true;
        }

        // 是否有能用武器
        if (roleData.IsCanUseEquipment())
        {
             return true;
        }
        // 是否有可突破的武器
        if (roleData.IsCanEquipmentBreach())
        {
            return true;
        }

        // 是否有可强化的武器
        if (roleData.IsCanEquipmentStrength())
        {
           return true;
        }

        // 是否有可升星的武器
        if (roleData.IsCanEquipmentUpgradeStar())
        {
            return true;
        }

        // 是否有宝物能洗练
        if (roleData.IsHasTreasureCanWash())
        {
             return true;
        }

        return false;
    }

    /// <summary>
    /// 是否重复攻打角色
    /// </summary>
    private bool IsDuplicateAttackRole(long nRoleID)
    {
        // True only for a positive role ID found in the role store's duplicate-attack list; an ID
        // of 0 or below is never matched.
        for (int i = 0; i < CData.role.nowSaveDuplicateAttRoleList.Length; i++)
        {
            if (nRoleID > 0 && nRoleID == CData.role.nowSaveDuplicateAttRoleList[i])
            {
                return true;
            }
        }
        return false;
    }
}
