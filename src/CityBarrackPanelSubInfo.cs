/*
 * Shows the details of one city guard slot: the holder's name, fight points, a three-role lineup,
 * up to three salary icons and one action button. The button reads retreat, station or challenge,
 * depending on whether the slot is the player's own, empty (user ID 0) or held by someone else.
 * SetData stores the slot and its retreat-end timestamp, activates the panel and calls UpdateUI,
 * which sets m_bSelf and m_bEmpty for the click handlers to read later. Update calls UpdateCD
 * about once a second, which switches between a cooldown countdown with a grayed button and the
 * remaining-challenge count with its purchase button. The virtual members let a subclass add its
 * own widgets, checks and timers.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 城市攻占： 官员详细信息界面类
/// </summary>
public class CityBarrackPanelSubInfo : MonoBehaviour
{

    /// <summary>
    /// Refresh interval in seconds; Update compares it with summed Time.deltaTime, not with a frame
    /// count.
    /// </summary>
    protected const float kRefreshFrame     = 1f;                   // 持续请求间隔时长

    /// <summary>
    /// Seconds summed since the last refresh; it resets to exactly zero, so any time past the
    /// threshold is dropped.
    /// </summary>
    protected float	m_nowFrame      = 0f;				    // 执行帧累积					

    private const int MAX_SALARY_ITEM = 3;
    /// <summary>
    /// One icon per salary slot, bound in CreateUI to children salary_1..salary_3 and hidden until
    /// UpdateUI gives it an award.
    /// </summary>
    private ItemIconObject[] m_arraySalary       = new ItemIconObject[MAX_SALARY_ITEM];
    /// <summary>
    /// Set by UpdateUI when the slot's user ID matches the current account; OnBtnChallenge uses it
    /// to choose between the challenge checks and retreat confirmation.
    /// </summary>
    protected bool m_bSelf = false;
    /// <summary>
    /// Set by UpdateUI when the slot's user ID is zero; the own-slot case is tested first, so both
    /// flags are never true together.
    /// </summary>
    protected bool m_bEmpty = false ;
    /// <summary>
    /// Server timestamp at which the retreat cooldown ends; zero, or any time already passed, means
    /// no cooldown.
    /// </summary>
    protected int m_retreatCD = 0;
    protected ExButton m_btnChallenge               = null;
    private UILabel m_labelPlayerName               = null;
    private UILabel m_labelFightPoint               = null;
    private UILabel m_labelBtnChallenge             = null;
    private UILabel m_labelRetreatCD                = null;
    private UILabel m_labelChallengeTime            = null;
    /// <summary>
    /// Lineup icons bound to HudRoleFace_1..HudRoleFace_3.
    /// </summary>
    protected UIRoleIconObject[] m_arrayRoleTeam1   = new UIRoleIconObject[3];

    /// <summary>
    /// Slot being shown; it stays null until SetData, and UpdateUI changes nothing while it is
    /// null.
    /// </summary>
    protected CCityOfficalInfoSub m_officalInfo     = null;

    private GameObject m_goPurchaseChallengeTimes   = null;
    private GameObject m_goPurchaseRetreatCD        = null;

    void Awake()
    {
        CreateUI();
    }

    protected virtual void CreateUI()
    {
        // Widgets are looked up by child path under this transform; the click bindings below need
        // m_btnChallenge and both purchase objects to be found first.
        Utils.AttachComponentByPath<UILabel>(ref m_labelPlayerName, transform, "label_player_name");
        Utils.AttachComponentByPath<UILabel>(ref m_labelFightPoint, transform, "label_fight_point");

        Utils.AttachComponentByPath<ExButton>(ref m_btnChallenge, transform, "GoChallengeCity/btn_challenge");

        Utils.AttachComponentByPath<UILabel>(ref m_labelChallengeTime, transform, "GoChallengeCity/label_challenge_time");
        Utils.AttachComponentByPath<UILabel>(ref m_labelRetreatCD, transform, "GoChallengeCity/LabelCD");
        Utils.AttachGameObjectByPath(ref m_goPurchaseChallengeTimes, transform, "GoChallengeCity/btn_purchase_challenge_time");
        Utils.AttachGameObjectByPath(ref m_goPurchaseRetreatCD, transform, "GoChallengeCity/BtnClearCD");
        Utils.AttachComponentByPath<UILabel>(ref m_labelBtnChallenge, transform, "GoChallengeCity/btn_challenge/Label");

        Utils.UIOnClick(gameObject, "BtnClose", OnBtnClose);
        Utils.UIOnClick(m_btnChallenge.gameObject, OnBtnChallenge);
        Utils.UIOnClick(m_goPurchaseChallengeTimes, OnBtnPurchaseChallengeTime);
        Utils.UIOnClick(m_goPurchaseRetreatCD, OnBtnPurchaseRetreatCD);
        // Clicking the mask outside the panel closes it, just as the close button does.
        Utils.UIOnClick(gameObject, "mask_challenge", OnBtnClose);

        for (int i = 0; i < 3; ++i)
        {
            string strPath = string.Format("HudRoleFace_{0}", i + 1);
            Utils.AttachComponentByPath<UIRoleIconObject>(ref m_arrayRoleTeam1[i], transform, strPath);
        }
        for( int i = 0; i < MAX_SALARY_ITEM; ++i )
        {
            string StrPath = string.Format("salary_{0}", (i + 1));
            Utils.AttachComponentByPath<ItemIconObject>(ref m_arraySalary[i], gameObject, StrPath);
            // Salary icons start hidden; UpdateUI shows only the ones it fills.
            Utils.SetActiveSafety(m_arraySalary[i], false);
        }
        gameObject.SetActive(true);
    }

    public virtual void UpdateUI()
    {
        // Nothing is refreshed while hidden, which is why SetData activates the panel before
        // calling this.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        m_bSelf = false;
        m_bEmpty = false;
        if ( null != m_officalInfo )
        {
            if(m_officalInfo.nUserID == CData.playerInfo.nAccountID)
            {
                m_bSelf = true;
            }

            if (m_bSelf)
            {
                // Own slot: the button becomes retreat, and OnBtnChallenge then opens the retreat
                // confirmation.
                m_labelBtnChallenge.text = CConfig.CString.GetStr("city_guard_retreat");            // 撤退

                m_labelPlayerName.text = m_officalInfo.strName;
            }
            else if(0 == m_officalInfo.nUserID)
            {
                m_bEmpty = true ;                                                                   // 空位
                m_labelBtnChallenge.text = CConfig.CString.GetStr("city_guard_stationed");          // 驻守

                m_labelPlayerName.text = CConfig.CString.GetStr("city_offical_no_guard");
            }
            else
            {
                m_labelBtnChallenge.text = CConfig.CString.GetStr("city_guard_battle");             // 挑战
                
                m_labelPlayerName.text = m_officalInfo.strName;
            }

            // Fight points are written in all three cases, including the empty slot.
            m_labelFightPoint.text = m_officalInfo.nForce.ToString();
            //////////////////////////////////////////////////////'
            // 阵容
            for (int i = 0; i < 3; i++)
            {
                int nGeneralTypeID = 0;
                // A null or short lineup array leaves type and rank at 0 for that icon.
                if (null != m_officalInfo.nGeneralsTypeID1 && i < m_officalInfo.nGeneralsTypeID1.Length)
                {
                    nGeneralTypeID = m_officalInfo.nGeneralsTypeID1[i];
                }
                m_arrayRoleTeam1[i].roleType = nGeneralTypeID;
                int nGeneralRank = 0;
                if(null != m_officalInfo.nGeneralsRank1 && i < m_officalInfo.nGeneralsRank1.Length)
                {
                    nGeneralRank = m_officalInfo.nGeneralsRank1[i];
                }
                m_arrayRoleTeam1[i].roleRank = nGeneralRank;
            }
            ////////////////////////////
            // 工资
            for (int i = 0; i < MAX_SALARY_ITEM; ++i)
            {
                // Hide every salary icon first, so icons from a previously shown slot don't stay
                // visible when this slot has fewer awards.
                Utils.SetActiveSafety(m_arraySalary[i], false);
            }

            // Garrison awards are looked up by the current city's ID and this slot's guard index.
            List<AwardInfo> awards = CData.cityInfo.GetWorldPrize(CWorldPrizeData.WORLD_PRIZE_TYPE.PRIZE_TYPE_GARRISON, 
                CData.cityInfo.nowCityOfficalInfo.nCityID, m_officalInfo.nCityGuardIndex);
            int nInitIndex = 0;
            // At most three awards are considered, matching the three salary icons.
            int nMinCount = Mathf.Min(3, awards.Count);
            // The privilege value is scaled by 0.001, e.g. 200 gives a rate of 1.2.
            float fAddRate = 1f + CData.playerInfo.GetPrivilegeAddOccupyCityMoney() * 0.001f;

            int nValue = 0;
            // Each block fills the next icon, and all of them test the same nInitIndex, so a null
            // or type-0 entry stops the rest from showing. For example, awards [type 1 value 500,
            // type 5 value 3] at rate 1.2 show 600 and 3.
            if (nInitIndex < nMinCount && awards[nInitIndex] != null && awards[nInitIndex].awardTypeID != 0)
            {
                // Only awards with type ID 1 are scaled; the int cast truncates, e.g. 333 × 1.2 =
                // 399.6 shows 399.
                nValue = awards[nInitIndex].awardTypeID == 1 ? (int)(awards[nInitIndex].awardValue * fAddRate) : awards[nInitIndex].awardValue ;
                m_arraySalary[nInitIndex].SetData(awards[nInitIndex].awardTypeID, 0, nValue, false);
                Utils.SetActiveSafety(m_arraySalary[nInitIndex], true);
                ++nInitIndex;
            }
            if (nInitIndex < nMinCount && awards[nInitIndex] != null && awards[nInitIndex].awardTypeID != 0)
            {
                nValue = awards[nInitIndex].awardTypeID == 1 ? (int)(awards[nInitIndex].awardValue * fAddRate) : awards[nInitIndex].awardValue;
                m_arraySalary[nInitIndex].SetData(awards[nInitIndex].awardTypeID, 0, nValue, false);
                Utils.SetActiveSafety(m_arraySalary[nInitIndex], true);
                ++nInitIndex;
            }
            if (nInitIndex < nMinCount && awards[nInitIndex] != null && awards[nInitIndex].awardTypeID != 0)
            {
                nValue = awards[nInitIndex].awardTypeID == 1 ? (int)(awards[nInitIndex].awardValue * fAddRate) : awards[nInitIndex].awardValue;
                m_arraySalary[nInitIndex].SetData(awards[nInitIndex].awardTypeID, 0, nValue, false);
                Utils.SetActiveSafety(m_arraySalary[nInitIndex], true);
                ++nInitIndex;
            }
            if (nInitIndex < nMinCount && awards[nInitIndex] != null && awards[nInitIndex].awardTypeID != 0)
            {
                nValue = awards[nInitIndex].awardTypeID == 1 ? (int)(awards[nInitIndex].awardValue * fAddRate) : awards[nInitIndex].awardValue;
                m_arraySalary[nInitIndex].SetData(awards[nInitIndex].awardTypeID, 0, nValue, false);
                Utils.SetActiveSafety(m_arraySalary[nInitIndex], true);
                ++nInitIndex;
            }

            // Refresh the count and the cooldown display now instead of waiting for the next
            // Update tick.
            UpdateChallengeTimes();
            UpdateCD();
        }
    }

    public virtual void SetData( CCityOfficalInfoSub officalInfo, int retreatCD)
    {
        m_officalInfo = officalInfo;
        m_retreatCD = retreatCD;
        // Activate before UpdateUI, since UpdateUI returns at once for an inactive panel.
        Utils.SetActiveSafety(gameObject, true);
        UpdateUI();
    }

    public void UpdateChallengeTimes()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // Remaining challenges = configured base − used + bought, e.g. 5 − 3 + 2 = 4.
        m_labelChallengeTime.text = (CConfig.Config.cityBattleTimes - CData.cityInfo.nBattleTimes + CData.cityInfo.nBattleBuyTimes).ToString();
    }

    /// <summary>
    /// 关闭此界面
    /// </summary>
    /// <param name="go"></param>
    private void OnBtnClose(GameObject go)
    {
        CloseMe();
    }

    public void CloseMe()
    {
        // CloseMe only deactivates the panel; the stored slot data stays set for the next SetData.
        if(gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// 挑战按钮点击
	/// </summary>
    protected virtual void OnBtnChallenge(GameObject go)
    {
        // Clicks before any SetData are ignored.
        if (null == m_officalInfo)
        {
            return;
        }
        
        // Not own slot covers both stationing in an empty slot and challenging another player;
        // both go through the same checks.
        if (!m_bSelf)
        {
            // 等级判断
            int nLevLimit = CConfig.Config.GetCityBattleLevLimit(CGlobalData.nowSelectCity.nLevel);
            if (nLevLimit > CData.playerInfo.nLev)
            {
                CUIPanelContral.ShowTipByKey("city_act_level_not_enough", nLevLimit);
                return;
            }
            // CD判断
            int nDeltaTime = m_retreatCD - Utils.GetServerTimeStamp();
            if (0 < m_retreatCD && nDeltaTime > 0)
            {
                CUIPanelContral.ShowTipByKey("cool_down_time_fail");
                return;
            }
            // 爵位判断
            int nPrestige = 0;
            CCityTypeUnitConfig city = CConfig.CityType.GetCityByID(CData.cityInfo.nowCityOfficalInfo.nCityID);
            // A missing city config leaves the peerage requirement at 0, which any title
            // satisfies.
            if (null != city)
            {
                nPrestige = city.nPeerageRequest;
            }
            if (CData.playerInfo.nTitle < nPrestige)                                       // 爵位不足
            {
                CPeerageTypeUnitConfig peerage = CConfig.PeerageType.GetPeerageUnitConfig(nPrestige);
                // If the peerage config is missing, no tip is shown, but the action is still
                // refused.
                if (null != peerage)
                {
                    string strTip = CConfig.CString.FormatStr("city_guard_need_peerage_limit", peerage.strName, peerage.star);
                    CUIPanelContral.ShowTip(strTip);
                }
                return;
            }
            
            // 占领城市数量判断
            Dictionary<int, int> totalCities = CData.cityInfo.GetTotalOccupationCity();
            int nTotalCount = totalCities.Count;
            // Whether the selected city is already among the player's occupied cities decides if
            // the count limit applies below.
            bool isContain = totalCities.ContainsKey(CGlobalData.nowSelectCity.nID);

            // The limit is the number of unlocked occupy functions (0–3), capped by config; e.g.
            // two unlocked with a config of 1 gives a limit of 1.
            int nLimitCount = 0;
            if(CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_OCCUPY_1))
            {
                nLimitCount++;
            }
            if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_OCCUPY_2))
            {
                nLimitCount++;
            }
            if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_OCCUPY_3))
            {
                nLimitCount++;
            }
            nLimitCount = Mathf.Min(nLimitCount, CConfig.Config.cityOccupationNumber);
            if (0 == nLimitCount)
            {
                // With nothing unlocked, show the unlock tip for the first occupy function instead
                // of a count message.
                CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_CITY_OCCUPY_1);
                return;
            }
            // Acting again on a city already held is allowed even when the count is at the limit.
            if (!isContain && nTotalCount >= nLimitCount)
            {
                CUIPanelContral.ShowTip(CConfig.CString.FormatStr("city_act_occupation_max", nLimitCount));
                return;
            }
            ShowCityFightRoleSelectPanel();
        }
        else
        {
            CUIPanelContral.ShowCityRetreatConfirmPanel(CData.cityInfo.nowCityOfficalInfo.nCityID, m_officalInfo.nCityGuardIndex);
        }
    }

    /// <summary>
    /// Refuses when this slot's guard index is greater than the position of the first guard entry
    /// the player has in this city. Otherwise it closes this panel and opens the challenge role
    /// selection for this slot.
    /// </summary>
    protected virtual void ShowCityFightRoleSelectPanel()
    {
        List<GuardRoleInfo> guardList = CData.cityInfo.FindAllGuardInfoByCityId(CGlobalData.nowSelectCity.nID);
        if (guardList.Count > 0)
        {
            if (m_officalInfo.nCityGuardIndex > guardList[0].nGuardPos)
            {
                CUIPanelContral.ShowTipByKey("city_act_has_office");
                return;
            }
        }

        CloseMe();

        if (null != m_officalInfo)
        {
            // The null check follows CloseMe; nCityGuardIndex has already been read above, so
            // m_officalInfo is expected to be set here.
            CUIPanelContral.ShowCityGuardChallengeSelectPanel(m_officalInfo.nCityGuardIndex);
        }
    }

    private void OnBtnPurchaseChallengeTime( GameObject go)
    {
        CUIPanelContral.ShowCityGuardBattleBuyTimePanel();
    }

    private void OnBtnPurchaseRetreatCD(GameObject go)
    {
        // Needs m_officalInfo set, since it reads the slot's guard index directly.
        CUIPanelContral.ShowCityRetreatCDBuyPanel(CGlobalData.nowSelectCity.nID, m_officalInfo.nCityGuardIndex);
    }

    private void ClearCityRetreatCD()
    {
        // Asks city data to clear the cooldown only while it is still running.
        int nDeltaTime = m_retreatCD - Utils.GetServerTimeStamp();
        if (0 < m_retreatCD && nDeltaTime > 0)
        {
            CData.cityInfo.ClearCityRetreatCD(CGlobalData.nowSelectCity.nID, m_officalInfo.nCityGuardIndex);
        }
    }

    void Update()
    {
        // Time.deltaTime is summed every frame, so the cooldown label updates roughly once a
        // second.
        m_nowFrame += Time.deltaTime;
        
        if (m_nowFrame >= kRefreshFrame )
        {
            m_nowFrame = 0f;
            UpdateCD();
        }
    }

    protected virtual void UpdateCD()
    {
        // With a running cooldown, show the countdown and allow the clear-cooldown purchase;
        // otherwise restore the normal state.
        int nDeltaTime = m_retreatCD - Utils.GetServerTimeStamp();
        if (0 < m_retreatCD && nDeltaTime > 0)
        {
            UpdateCDTime(nDeltaTime, true);
        }
        else
        {
            UpdateCDTime(0, false);
        }
    }

    /// <summary>
    /// A positive cd grays the challenge button, shows the countdown, hides the challenge count and
    /// its purchase button, and shows the clear-cooldown button only when bClearCD is true; a cd of
    /// zero or less does the reverse. Labels are toggled through alpha rather than SetActive, and
    /// isGrayModel is written only when its value changes.
    /// </summary>
    protected void UpdateCDTime(int cd, bool bClearCD = false)
    {
        if (cd > 0)
        {
            if (null != m_btnChallenge && !m_btnChallenge.isGrayModel)
            {
                m_btnChallenge.isGrayModel = true;
            }
            if (null != m_labelRetreatCD)
            {
                m_labelRetreatCD.alpha = 1f;
                m_labelRetreatCD.text = Utils.FormatTimeBySec(cd, ":", true, true, false);
            }
            if (null != m_labelChallengeTime)
            {
                m_labelChallengeTime.alpha = 0f;
            }
            Utils.SetActiveSafety(m_goPurchaseChallengeTimes, false);
            Utils.SetActiveSafety(m_goPurchaseRetreatCD, true && bClearCD);
        }
        else
        {
            if (null != m_btnChallenge && m_btnChallenge.isGrayModel)
            {
                m_btnChallenge.isGrayModel = false;
            }
            if (null != m_labelRetreatCD)
            {
                m_labelRetreatCD.alpha = 0f;
            }
            if (null != m_labelChallengeTime)
            {
                m_labelChallengeTime.alpha = 1f;
            }
            Utils.SetActiveSafety(m_goPurchaseChallengeTimes, true);
            Utils.SetActiveSafety(m_goPurchaseRetreatCD, false);
        }
    }
}
