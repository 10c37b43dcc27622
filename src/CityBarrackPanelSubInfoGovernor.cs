/*
 * Extends the guard-slot detail panel for the city master slot, adding a portrait, level, HP bar,
 * a second lineup, occupation time with an award hint, and own-city controls for changing
 * defenders, buying HP, retreating and potions. SetData first derives two end timestamps,
 * occupation protection and defender-change cooldown, from city data plus config offsets, then
 * hands off to the base, which runs this class's UpdateUI override. The UpdateCD override picks
 * one countdown among protection, battle and retreat in priority order, and separately drives the
 * change-defender countdown. A world-prize notification, registered in Awake and removed in
 * OnDestroy, refreshes the occupy award hint.
 */
using UnityEngine;

/// <summary>
/// 城市攻占： 太守详细信息界面类
/// </summary>
public class CityBarrackPanelSubInfoGovernor : CityBarrackPanelSubInfo
{
    private const int AWARD_PROGRESS_WIDTH  = 100;
    private UITexture m_textureGovernor             = null;                                     // 形象
    private UILabel m_labelOfficer                  = null;                                     // 官员名字
    private UILabel m_labelHp                       = null;                                     // 血量
    private UILabel m_labelChangeCD                 = null;
    private UISprite m_spriteHp                     = null;
    private UILabel m_labelLevel                    = null;
    private UILabel m_labelOccupyTime               = null;                                     // 占领时间
    private UILabel m_labelAwardReset               = null;
    private UISprite m_spriteProgress               = null;
    private UISprite m_spriteProgressBg             = null;
    private UISprite m_spriteOccupyAwardHint        = null;
    private GameObject m_goChestPrefab              = null;

    private GameObject m_goChallengeCity            = null;
    private GameObject m_goOwnCity                  = null;
    private ExButton m_btnChange                    = null;
    /// <summary>
    /// Second lineup icons, bound to HudRoleFace_11..HudRoleFace_13.
    /// </summary>
    private UIRoleIconObject[] m_arrayRoleTeam2     = new UIRoleIconObject[3];

    /// <summary>
    /// Server timestamp when occupation protection ends: occupy time plus the configured protection
    /// length; 0 means none.
    /// </summary>
    private int m_nProtectCD                        = 0;
    /// <summary>
    /// Server timestamp when defenders may be changed again: last change time plus the configured
    /// interval.
    /// </summary>
    private int m_nChangeRoleCD                     = 0;

    /// <summary>
    /// Width difference between the progress background and the progress sprite, measured once in
    /// CreateUI.
    /// </summary>
    private int m_nProgressWidthAdd                 = 0;
    // Use this for initialization
    void Awake()
    {
        CreateUI();
        // The matching UnRegist in OnDestroy stops a destroyed panel from receiving the event.
        EventDispatcher.GameWorld.Regist("worldPrizeNotifyPrize", OnEventWorldPrizeNotifyPrize);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("worldPrizeNotifyPrize", OnEventWorldPrizeNotifyPrize);
    }

    protected override void CreateUI()
    {
        // The base binds the shared widgets and click handlers first; the governor-only widgets
        // are added on top.
        base.CreateUI();

        Utils.AttachComponentByPath<UITexture>(ref m_textureGovernor, transform, "TextureGovernor");
        Utils.AttachComponentByPath<UILabel>(ref m_labelOfficer, transform, "TextureGovernor/LabelOfficerName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelHp, transform, "LabelHp");
        Utils.AttachComponentByPath<UILabel>(ref m_labelChangeCD, transform, "GoOwnCity/LabelChangeCD");
        Utils.AttachComponentByPath<UILabel>(ref m_labelLevel, transform, "LabelLevel");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteHp, transform, "SpriteHp");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteProgress, transform, "OccupyAwardProgress/Scroll View/SpriteProgress");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteProgressBg, transform, "OccupyAwardProgress/Scroll View/SpriteProgress/Sprite");
        Utils.AttachGameObjectByPath(ref m_goChestPrefab, transform, "OccupyAwardProgress/Scroll View/SpriteProgress/SpriteChest");
        Utils.AttachComponentByPath<UILabel>(ref m_labelOccupyTime, transform, "LabelOccupyTime");
        Utils.AttachComponentByPath<UILabel>(ref m_labelAwardReset, transform, "LabelAwardReset");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteOccupyAwardHint, transform, "BtnOccupyAward/SpriteHint");
        // The width difference is computed only when both sprites were found; otherwise it stays
        // 0.
        if (null != m_spriteProgress && null != m_spriteProgressBg)
        {
            m_nProgressWidthAdd = m_spriteProgressBg.width - m_spriteProgress.width;
        }
        // The chest object under the progress bar is kept hidden.
        Utils.SetActiveSafety(m_goChestPrefab, false);
        Utils.AttachGameObjectByPath(ref m_goChallengeCity, transform, "GoChallengeCity");
        Utils.AttachGameObjectByPath(ref m_goOwnCity, transform, "GoOwnCity");
        Utils.AttachComponentByPath<ExButton>(ref m_btnChange, transform, "GoOwnCity/BtnChange");
        for (int i = 0; i < 3; ++i)
        {
            // Indices 11–13 keep this lineup apart from the base lineup's HudRoleFace_1..3.
            string strPath = string.Format("HudRoleFace_{0}", i + 11);
            Utils.AttachComponentByPath<UIRoleIconObject>(ref m_arrayRoleTeam2[i], transform, strPath);
        }
        // 事件处理
        Utils.UIOnClick(gameObject, "BtnPotion", OnClickBtnPotion);
        Utils.UIOnClick(gameObject, "GoOwnCity/BtnChange", OnClickBtnChange);
        Utils.UIOnClick(gameObject, "GoOwnCity/BtnPurchase", OnClickBtnPurchase);
        Utils.UIOnClick(gameObject, "GoOwnCity/BtnRetreat", OnClickBtnRetreat);

        Utils.UIOnClick(gameObject, "BtnOccupyAward", OnClickBtnOccupyAward);
    }

    public override void SetData(CCityOfficalInfoSub officalInfo, int retreatCD)
    {
        // Reset both timers so values from a previous city don't remain when the selected city or
        // city info is missing.
        m_nProtectCD = 0;
        m_nChangeRoleCD = 0;
        if (null != CGlobalData.nowSelectCity && null != CData.cityInfo.nowCityOfficalInfo)
        {
            CCityInfoUnitData pCity = CData.cityInfo.GetCityInfoByID(CGlobalData.nowSelectCity.nID);
            if (null != pCity)
            {
                // E.g. an occupy time of 10000 with a protection length of 3600 gives protection
                // until 13600.
                m_nProtectCD = pCity.nOccupyTime + CConfig.Config.nCityMasterOccupyProtectTime;
            }
            m_nChangeRoleCD = CData.cityInfo.nowCityOfficalInfo.nPrefectChangeGeneralsTime + CConfig.Config.nCityMasterChangeGeneralsTime;
        }
        // The base stores the data, activates the panel and calls UpdateUI, which dispatches to
        // the override below.
        base.SetData(officalInfo, retreatCD);
    }

    public override void UpdateUI()
    {
        // Also returns on a null slot, because the helpers below read m_officalInfo fields without
        // checking.
        if (!gameObject.activeInHierarchy || null == m_officalInfo)
        {
            return;
        }
        // 调用base
        base.UpdateUI();
        //////////////////////////
        // 主界面
        if (m_bSelf)
        {
            // Own city shows the management group; any other holder, or an empty slot, shows the
            // challenge group.
            Utils.SetActiveSafety(m_goOwnCity, true);
            Utils.SetActiveSafety(m_goChallengeCity, false);
        }
        else
        {
            Utils.SetActiveSafety(m_goOwnCity, false);
            Utils.SetActiveSafety(m_goChallengeCity, true);
        }
        ////////////////////////////////
        if (m_bEmpty)
        {
            m_labelLevel.alpha = 0;
            // An empty slot hides the level and clears the portrait texture.
            m_textureGovernor.mainTexture = null;
        }
        else
        {
            m_labelLevel.alpha = 1;
            m_labelLevel.text = CConfig.CString.FormatStr("comm_level_en", m_officalInfo.nLev);
            CResManager.singleton.LoadRoleFaceUIRes(m_textureGovernor, m_officalInfo.nFace);
        }
        // 官员名称
        if (null != CData.cityInfo.nowCityOfficalInfo)
        {
            m_labelOfficer.text = CConfig.Officer.GetOfficerName(CData.cityInfo.nowCityOfficalInfo.GetCityLevel(), 1);
        }
        // 领将宝箱
        m_labelAwardReset.text = CConfig.CString.GetStr("city_master_box_reset");
        // 血量
        UpdateRolesTeam2();
        // UpdateRoleLife reads the role types set by the base and by UpdateRolesTeam2, so it must
        // run after both.
        UpdateCityOccupyAward();
        UpdateHp();
        UpdateRoleLife();
    }

    /// <summary>
    /// 士兵2信息刷新
    /// </summary>
    private void UpdateRolesTeam2()
    {
        for (int i = 0; i < 3; i++)
        {
            int nGeneralTypeID = 0;
            // Unlike the first lineup, an empty slot (user ID 0) forces every type and rank here
            // to 0.
            if (0 != m_officalInfo.nUserID && null != m_officalInfo.nGeneralsTypeID2 && i < m_officalInfo.nGeneralsTypeID2.Length)
            {
                nGeneralTypeID = m_officalInfo.nGeneralsTypeID2[i];
            }
            m_arrayRoleTeam2[i].roleType = nGeneralTypeID;
            int nGeneralRank = 0;
            if (0 != m_officalInfo.nUserID && null != m_officalInfo.nGeneralsRank2 && i < m_officalInfo.nGeneralsRank2.Length)
            {
                nGeneralRank = m_officalInfo.nGeneralsRank2[i];
            }
            m_arrayRoleTeam2[i].roleRank = nGeneralRank;
        }
    }

    private void UpdateCityOccupyAward()
    {
        int nTime = 0;
        // The label and hint are cleared first, so every early return leaves them blank and
        // hidden.
        m_labelOccupyTime.text = null;
        m_spriteOccupyAwardHint.alpha = 0;
        if (m_bEmpty || null == CGlobalData.nowSelectCity)
        {
            return;
        }
        CCityInfoUnitData pCity = CData.cityInfo.GetCityInfoByID(CGlobalData.nowSelectCity.nID);
        // A zero occupy time is treated as not occupied, and nothing is shown.
        if (null == pCity || 0 == pCity.nOccupyTime)
        {
            return;
        }
        // Elapsed seconds since occupation, made positive with Abs. E.g. 200000 s gives 2 days
        // (172800 s), and the remaining 27200 s gives 7 hours.
        nTime = Mathf.Abs(Utils.GetServerTimeStamp() - pCity.nOccupyTime);
        int nDay = nTime / 86400;
        int nHour = ( nTime - (nDay * 86400) ) / 3600;

        string strTime = null;
        if (nDay > 0)
        {
            strTime = Utils.FormatString(
                CConfig.CString.FormatStr("city_list_occupy_time_day", nDay),
                CConfig.CString.FormatStr("city_list_occupy_time_hour", nHour));
        }
        else
        {
            strTime = CConfig.CString.FormatStr("city_list_occupy_time_hour", nHour);
        }
        m_labelOccupyTime.text = CConfig.CString.FormatStr("city_list_occupy_time", strTime);

        // The award hint is computed only when the current player is this city's prefect.
        if (pCity.n64PrefectID == CData.playerInfo.nAccountID)
        {
            for (int i = (int)CWorldPrizeData.WORLD_PRIZE_TYPE.PRIZE_TYPE_OCCUPY_TIME_2;
                     i <= CConfig.Config.nCityMasterOccupyAwardMax; ++i)
            {
                // 1-based ordinal of the award config: the first loop value gives 1, the next 2,
                // and so on.
                int nConfigStart = i - (int)CWorldPrizeData.WORLD_PRIZE_TYPE.PRIZE_TYPE_OCCUPY_TIME_2 + 1;
                CAwardUnitConfig config = CConfig.Award.GetCityPrefecterAward(CData.cityInfo.nowCityOfficalInfo.nCityID, nConfigStart);
                if (null == config)
                {
                    continue;
                }
                // 得到配置的奖励相关
                int nArrayIndex = config.type - (int)CWorldPrizeData.WORLD_PRIZE_TYPE.PRIZE_TYPE_OCCUPY_TIME_2 + 1;
                // The hint shows for the first award whose required days (data1 × 86400 s) have
                // passed and for which IsCityPrefecterBoxGetAward returns true for its index.
                if (nTime >= config.data1 * 86400 && CData.cityInfo.IsCityPrefecterBoxGetAward(nArrayIndex))
                {
                    m_spriteOccupyAwardHint.alpha = 1f;
                    break;
                }
            }
        }
    }

    private object OnEventWorldPrizeNotifyPrize(params object[] objs)
    {
        // Only the occupy award part is refreshed; the return value is unused by this code.
        UpdateCityOccupyAward();
        return null;
    }

    /// <summary>
    /// Master-specific checks run first, each with its own tip: war time, protection time, whether
    /// the player is already a city master, and the shared battle cooldown. The base checks follow.
    /// </summary>
    protected override void OnBtnChallenge(GameObject go)
    {
        if (!CData.cityInfo.IsCityMasterWarTime())
        {
            CUIPanelContral.ShowTipByKey("city_master_occupy_no_war_time");
            return;
        }
        if (CData.cityInfo.IsCityMasterChallengeProtectTime())
        {
            CUIPanelContral.ShowTipByKey("city_master_occupy_protection_time");
            return;
        }
        if (CData.cityInfo.IsPlayerAlreadyCityMaster())
        {
            CUIPanelContral.ShowTipByKey("city_master_occupy_fail_number_limit");
            return;
        }
        // CD判断
        int nDeltaTime = CData.cityInfo.nBattleCDtime - Utils.GetServerTimeStamp();
        if (0 < CData.cityInfo.nBattleCDtime && nDeltaTime > 0)
        {
            CUIPanelContral.ShowTipByKey("cool_down_time_fail");
            return;
        }
        // For a non-own slot the base ends in ShowCityFightRoleSelectPanel, which dispatches to
        // this class's override.
        base.OnBtnChallenge(go);
    }

    private void OnClickBtnPotion(GameObject go)
    {
        // 看看是什么状态
        if (null != m_officalInfo && m_officalInfo.nUserID == CData.playerInfo.nAccountID)           // 自己状态
        {
            // The owner gets the HP purchase panel; anyone else gets the potion tip, both through
            // events rather than direct calls.
            EventDispatcher.GameWorld.DispatchEvent("str_occupy_city_show_hp_purchase_panel");   // 发送事件
        }
        else
        {
            EventDispatcher.GameWorld.DispatchEvent("str_occupy_city_show_hp_potion_tip");      // 发送事件
        }
    }

    private void OnClickBtnChange(GameObject go)
    {
        int nDeltaTime = m_nChangeRoleCD - Utils.GetServerTimeStamp();
        // While the change cooldown is running, the click is silently ignored; UpdateChangeRoleCD
        // grays the button during that time.
        if( 0 < m_nChangeRoleCD && nDeltaTime > 0 )
        {
            return;
        }
        CUIPanelContral.ShowCityMasterDefendSelectPanel();
    }

    private void OnClickBtnPurchase(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("str_occupy_city_show_hp_purchase_panel");   // 发送事件
    }

    private void OnClickBtnRetreat(GameObject go)
    {
        if (null != CData.cityInfo.nowCityOfficalInfo && null != m_officalInfo)
        {
            CUIPanelContral.ShowCityRetreatConfirmPanel(CData.cityInfo.nowCityOfficalInfo.nCityID, m_officalInfo.nCityGuardIndex);
        }
    }

    private void OnClickBtnOccupyAward(GameObject go)
    {
        if (null != CData.cityInfo.nowCityOfficalInfo)
        {
            CUIPanelContral.ShowLairdBoxAwardPanel(CData.cityInfo.nowCityOfficalInfo.nCityID);
        }
    }

    /// <summary>
    /// Replaces the base behaviour: no guard-position check and no CloseMe. It opens the master
    /// battle selection with the master's force, or 0 when there is no master or the master is the
    /// player.
    /// </summary>
    protected override void ShowCityFightRoleSelectPanel()
    {
        if (null != CData.cityInfo.nowCityOfficalInfo)
        {
            int nTargetForce = 0;
            CCityOfficalInfoSub masterInfo = CData.cityInfo.nowCityOfficalInfo.GetMasterInfo();
            if (null != masterInfo && masterInfo.nUserID != CData.playerInfo.nAccountID)
            {
                nTargetForce = masterInfo.nForce;
            }
            CUIPanelContral.ShowCityMasterBattleSelectPanel(nTargetForce);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Same once-a-second timer as the base; it drives this class's UpdateCD override.
        m_nowFrame += Time.deltaTime;

        if (m_nowFrame >= kRefreshFrame)
        {
            m_nowFrame = 0f;
            UpdateCD();
        }
    }

    /// <summary>
    /// Priority order: protection, then battle cooldown (only when not own slot), then retreat,
    /// which alone offers the clear-cooldown button. E.g. 30 s of protection and 100 s of retreat
    /// left shows 30 s with no clear button.
    /// </summary>
    protected override void UpdateCD()
    {
        int nRetreatDelta = m_retreatCD - Utils.GetServerTimeStamp();
        int nProtectDelta = m_nProtectCD - Utils.GetServerTimeStamp();
        int nChangeRoleDelta = m_nChangeRoleCD - Utils.GetServerTimeStamp();
        int nBattleDelta = CData.cityInfo.nBattleCDtime - Utils.GetServerTimeStamp();
        if (0 < m_nProtectCD && nProtectDelta > 0)
        {
            UpdateCDTime(nProtectDelta);
        }
        else if (0 < CData.cityInfo.nBattleCDtime && nBattleDelta > 0 && !m_bSelf)
        {
            UpdateCDTime(nBattleDelta);
        }
        else if (0 < m_retreatCD && nRetreatDelta > 0)
        {
            UpdateCDTime(nRetreatDelta, true);
        }
        else
        {
            UpdateCDTime(0);
        }
        // The change-defender countdown is shown only on the player's own slot.
        if (m_bSelf && 0 < m_nChangeRoleCD && nChangeRoleDelta > 0)
        {
            UpdateChangeRoleCD(nChangeRoleDelta);
        }
        else
        {
            UpdateChangeRoleCD(0);
        }
    }

    private void UpdateChangeRoleCD(int cd)
    {
        // A positive cd shows the countdown and grays the change button; zero hides the label and
        // re-enables the button.
        if (null != m_labelChangeCD && null != m_btnChallenge)
        {
            if (cd > 0)
            {
                m_labelChangeCD.alpha = 1f;
                m_btnChange.isGrayModel = true;
                m_labelChangeCD.text = Utils.FormatTimeBySec(cd, ":", true, true, false);
            }
            else
            {
                m_labelChangeCD.alpha = 0f;
                m_btnChange.isGrayModel = false;
            }
        }
    }

    private void UpdateHp()
    {
        // An empty slot or missing city info shows 0 with an empty bar.
        if( m_bEmpty || null == CData.cityInfo.nowCityOfficalInfo )
        {
            m_labelHp.text = Utils.GetPercentText(0);
            m_spriteHp.fillAmount = 0;
        }
        else
        {
            // The label value is made positive and capped at 1000; the bar fill scales the raw
            // value by 0.001, e.g. 750 fills 0.75.
            int recordPercent = Mathf.Abs(CData.cityInfo.nowCityOfficalInfo.nLifePercent);
            recordPercent = Mathf.Min(1000, recordPercent);
            m_labelHp.text = Utils.GetPercentText(recordPercent);
            m_spriteHp.fillAmount = CData.cityInfo.nowCityOfficalInfo.nLifePercent * 0.001f;
        }
    }

    private void UpdateRoleLife()
    {
        // For an occupied slot with city info present, each icon with a role shows that role's
        // master life and grays when it is 0 or less. An icon with role type 0 gets life 0 and is
        // not grayed. Otherwise the icon is ungrayed and SetWidgetViewable gets false as its
        // second argument.
        for (int i = 0; i < m_arrayRoleTeam1.Length ; ++i)
        {
            if (null == m_arrayRoleTeam1[i])
            {
                continue;
            }
            if (null != CData.cityInfo.nowCityOfficalInfo && 0 != m_officalInfo.nUserID )
            {
                m_arrayRoleTeam1[i].SetWidgetViewable(false, true);
                int nRoleType = m_arrayRoleTeam1[i].roleType;
                if( 0 != nRoleType )
                {
                    float fHp = CData.cityInfo.nowCityOfficalInfo.GetMasterRoleLife(nRoleType);
                    m_arrayRoleTeam1[i].roleHp = fHp;
                    if(fHp > 0f )
                    {
                        m_arrayRoleTeam1[i].bGrayModel = false;
                    }
                    else
                    {
                        m_arrayRoleTeam1[i].bGrayModel = true;
                    }
                }
                else
                {
                    m_arrayRoleTeam1[i].roleHp = 0f;
                    m_arrayRoleTeam1[i].bGrayModel = false;
                }
            }
            else
            {
                m_arrayRoleTeam1[i].bGrayModel = false;
                m_arrayRoleTeam1[i].SetWidgetViewable(false, false);
            }
        }
        // The second lineup follows the same life and gray rules as the first.
        for (int i = 0; i < m_arrayRoleTeam2.Length; ++i)
        {
            if (null == m_arrayRoleTeam2[i])
            {
                continue;
            }
            if (null != CData.cityInfo.nowCityOfficalInfo && 0 != m_officalInfo.nUserID )
            {
                m_arrayRoleTeam2[i].SetWidgetViewable(false, true);
                int nRoleType = m_arrayRoleTeam2[i].roleType;
                if( 0 != nRoleType )
                {
                    float fHp = CData.cityInfo.nowCityOfficalInfo.GetMasterRoleLife(nRoleType);
                    m_arrayRoleTeam2[i].roleHp = fHp;
                    if (fHp > 0f)
                    {
                        m_arrayRoleTeam2[i].bGrayModel = false;
                    }
                    else
                    {
                        m_arrayRoleTeam2[i].bGrayModel = true;
                    }
                }
                else
                {
                    m_arrayRoleTeam2[i].roleHp = 0f;
                    m_arrayRoleTeam2[i].bGrayModel = false;
                }
            }
            else
            {
                m_arrayRoleTeam2[i].bGrayModel = false;
                m_arrayRoleTeam2[i].SetWidgetViewable(false, false);
            }
        }
    }
}
