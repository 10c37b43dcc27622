/*
 * Drives the military-duplicate main screen. It finds its widgets once in CreateUI, then redraws
 * everything through UpdateUI whenever the panel is shown or one of its game-world events fires.
 * UpdateUI first works out the next stage from the stage list and writes it to
 * CData.duplicate.nMilitrayDuplicateNextStep. The reward, button and boss views that follow read
 * that shared value, so their order matters. Button handlers send reset, sweep, fight and purchase
 * requests through CData and CUIPanelContral, and each handler registered in Awake is removed in
 * OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class MilitrayDuplicateMainPanel : MonoBehaviour {
    /// <summary>
    /// Number of reward icon slots looked up (ItemIcon1 to ItemIcon3), and the bound of both loops
    /// in SetAward.
    /// </summary>
    const int kShowRewardMax = 3;
    UILabel txtBOSSName;
    UILabel txtLastTime;

    UILabel labelCurrentLevel;       //当前等级评级#
    UILabel labelCurrentBossFightPoint; //当前关卡要求战力#
    UILabel labelAwardInfo;

    List<ItemIconObject> iconList = new List<ItemIconObject>();

    GameObject goMainPanel;
    GameObject m_goBtnChallenge;    //挑战按钮
    GameObject m_goBtnWipe;   //扫荡按钮
    ExButton btnHelp;
    MilitrayDuplicateRoleInfo roleInfo;
    ImageItemCostObject unitIcon;
    ExButton btnExchange;
    /// <summary>
    /// Level of the next stage, set in UpdateDuplicateInfo; it keeps its old value (0 at start)
    /// when there is no next stage, and OnBtnReset refuses to reset when it is 1.
    /// </summary>
    int nNowDuplicateLev = 0;
    void Awake() {
        // Must run before the click bindings below, since it fills m_goBtnChallenge and
        // m_goBtnWipe.
        CreateUI();

        Utils.UIOnClick(gameObject, "MainPanel/ActiveReset/btn_reset", OnBtnReset);
        Utils.UIOnClick(gameObject, "MainPanel/ActiveReset/btn_add_time", OnBtnBuyTimes);

        //我要挑战
        Utils.UIOnClick(m_goBtnChallenge, OnBtnFight);
        //我要扫荡
        Utils.UIOnClick(m_goBtnWipe, OnBtnFight);

        Utils.UIOnClick(gameObject, "MainPanel/btn_help", onBtnHelpClick);

        // Several events share OnUpdateUI, so any of them redraws the whole panel; each
        // registration here has a matching UnRegist in OnDestroy, and adding one without the other
        // leaves a handler pointing at a destroyed object.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("strMilitrayDuplicateMainPanelUpdateUI", OnUpdateUI);
		EventDispatcher.GameWorld.Regist("eventMilitrayDuplicateReset", OnReset);
        EventDispatcher.GameWorld.Regist("strCommonFunUsersSync", OnResetTime);
		EventDispatcher.GameWorld.Regist("eventQueryHistoryHighestRankDuplicateStep", OnUpdateUI);
		EventDispatcher.GameWorld.Regist("eventQueryMilitrayDuplicateStep", OnUpdateUI);
		EventDispatcher.GameWorld.Regist("event_militray_duplicate_sweep", OnMilitrayDuplicateSweepCallback);
        EventDispatcher.GameWorld.Regist("BuyShopItem", OnShopBuySuccess);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnReshowUI);
    }

    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("strMilitrayDuplicateMainPanelUpdateUI", OnUpdateUI);
		EventDispatcher.GameWorld.UnRegist("eventMilitrayDuplicateReset", OnReset);
        EventDispatcher.GameWorld.UnRegist("strCommonFunUsersSync", OnResetTime);
		EventDispatcher.GameWorld.UnRegist("eventQueryHistoryHighestRankDuplicateStep", OnUpdateUI);
		EventDispatcher.GameWorld.UnRegist("eventQueryMilitrayDuplicateStep", OnUpdateUI);
		EventDispatcher.GameWorld.UnRegist("event_militray_duplicate_sweep", OnMilitrayDuplicateSweepCallback);
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", OnShopBuySuccess);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnReshowUI);
	}

    void OnDisable() {
        // Pairs with ShowRoleModel: the boss avatar shown while the panel is visible is hidden
        // whenever this component is disabled.
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle");
    }

    void ShowRoleModel() {
        // With no boss config for the next stage, no avatar event is sent.
        CMonsterDataUnitConfig bossConfig = CData.duplicate.GetNextMilitrayDuplicateBossConfig();
        if (bossConfig != null) {
            EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleMiliDupBoss", bossConfig.nRoleVisualID, bossConfig.nRoleVisualEffectID);
        }
    }

    object OnLoadUIComplete(params object[] objs) {
        // This event is broadcast for every panel load, so the ID in the first argument filters
        // for this panel.
        int nUIId = EventDispatcher.GetParamValue<int>(0, objs);

        if (nUIId == (int)EPanelId.UIMilitrayDuplicateMainPanel) {
            //查询Boss角色
            long nRoleId = CData.duplicate.GetMilitrayDuplicateRoleId();
            List<long> roleIdList = new List<long>();
            roleIdList.Add(nRoleId);
            // Force-queries just the current duplicate role with the no-phalanx-bonus establish
            // type, the same type MilitrayDuplicateRoleInfo uses when it shows the role's force.
            CData.role.QueryRoleListForce(CData.playerInfo.nAccountID, roleIdList, CommonDefine.ESTABLISH_TYPE.ESTABLISH_TYPE_NO_PHALANX_BOUNS);

            UpdateExchangeMoney();
        }
        return null;
    }

    object OnShowUIEvent(params object[] objs) {
        int nUIVisibleId = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIVisibleId == (int)EPanelId.UIMilitrayDuplicateMainPanel) {
            ShowRoleModel();
            UpdateUI();
        }
        return null;
    }

    void CreateUI() {
        goMainPanel = transform.FindChild("MainPanel").gameObject;
        txtBOSSName = Utils.FindChildComponentByPath<UILabel>(this.gameObject, "MainPanel/DuplicateInfo/txtRoleName");
        txtLastTime = Utils.FindChildComponentByPath<UILabel>(this.gameObject, "MainPanel/ActiveReset/btn_add_time/txtValue");

        //玩家角色信息
        GameObject go = Utils.FindChildByPath(this.gameObject, "MainPanel/ActiveRoleInfo");
        roleInfo = MilitrayDuplicateRoleInfo.Get(go);

        labelCurrentLevel = Utils.FindChildComponentByPath<UILabel>(this.gameObject, "MainPanel/DuplicateAward/label_current_level");
        labelCurrentBossFightPoint = Utils.FindChildComponentByPath<UILabel>(this.gameObject, "MainPanel/DuplicateAward/label_fight_point");

        Utils.AttachGameObjectByPath(ref m_goBtnChallenge, transform, "MainPanel/BtnBattle");
        Utils.AttachGameObjectByPath(ref m_goBtnWipe, transform, "MainPanel/BtnWipe");
        // Both buttons start hidden; UpdateChallengeBtn later shows exactly one of them.
        Utils.SetActiveSafety(m_goBtnChallenge, false);
        Utils.SetActiveSafety(m_goBtnWipe, false);

        labelAwardInfo = Utils.FindChildComponentByPath<UILabel>(this.gameObject, "MainPanel/DuplicateAward/award_info");
        // Icons that cannot be found are skipped, so iconList can hold fewer than kShowRewardMax
        // entries, which is why SetAward checks iconList.Count.
        for (int i = 1; i <= kShowRewardMax; i++) {
            ItemIconObject icon = Utils.FindChildComponentByPath<ItemIconObject>(labelAwardInfo.gameObject, "ItemIcon" + i);
            if (icon != null) {
                iconList.Add(icon);
            }
        }
        unitIcon = goMainPanel.transform.FindChild("Anchor_Right/ImageItemCostObject").GetComponent<ImageItemCostObject>();
        btnExchange = goMainPanel.transform.FindChild("Anchor_Right/btnExchange").GetComponent<ExButton>();
        btnExchange.onClick.Add(new EventDelegate(OnBtnExchangeClick));

        // The currency cost display and the exchange button appear only when the FUN_COIN function
        // is unlocked, and this is decided once at creation.
        if (CConfig.FunOpen.IsLocked((int)CommonDefine.FUN_OPEN.FUN_COIN) == false) {
            unitIcon.gameObject.SetActive(true);
            btnExchange.gameObject.SetActive(true);
        }
        else {
            unitIcon.gameObject.SetActive(false);
            btnExchange.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only re-shows the boss avatar, without redrawing any labels.
    /// </summary>
    object OnReshowUI(params object[] objs) {
        int nUIVisibleId = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIVisibleId == (int)EPanelId.UIMilitrayDuplicateMainPanel) {
            ShowRoleModel();
        }
        return null;
    }

    void onBtnHelpClick(GameObject go) {
        CUIPanelContral.ShowHelpPanel((int)CommonDefine.FUN_OPEN.FUN_MILITRAY_DUPLICATE);
    }

    /// <summary>
    /// Order matters: UpdateDuplicateInfo sets nMilitrayDuplicateNextStep, which UpdateRewardInfo
    /// and UpdateChallengeBtn then read.
    /// </summary>
    void UpdateUI() {
        UpdateDuplicateInfo();
        UpdateRewardInfo();
        UpdateRoleInfo();

        UpdateResetTimeLabel();

        UpdateChallengeBtn();
        UpdateDupBoss();

        UpdateExchangeMoney();
    }

    /// <summary>
    /// Finds the stage after the current one in the ordered stage list and stores its ID in
    /// CData.duplicate.nMilitrayDuplicateNextStep as a side effect. With stage IDs [101, 102, 103],
    /// step 0 gives 101 and step 102 gives 103. Step 103, the last, gives 103 itself, which
    /// OnBtnFight reads as the top stage being done. A step not in the list leaves 0, and the
    /// method returns null.
    /// </summary>
    CDuplicateTypeUnitConfig GetNextDuplicateConfig(){
        CDuplicateTypeUnitConfig nextConfig = null;

        List<CDuplicateTypeUnitConfig> milDupList = CConfig.DuplicateType.GetMilitrayDuplicates();

        // Reset first, so a step that matches no entry ends as 0 rather than keeping a stale
        // value.
        CData.duplicate.nMilitrayDuplicateNextStep = 0;
        for (int i = 0; i < milDupList.Count; i++) {
            if (milDupList[i] == null) {
                continue;
            }
            CDuplicateTypeUnitConfig config = milDupList[i];
            // Step 0 means no stage is in progress, so the first entry is next; a null first entry
            // is skipped and leaves this unset.
            if (CData.duplicate.nMilitrayDuplicateStep == 0 && i == 0) {
                CData.duplicate.nMilitrayDuplicateNextStep = config.nID;
            }
            else if (config.nID == CData.duplicate.nMilitrayDuplicateStep) {
                if (i < milDupList.Count - 1) {
                    CDuplicateTypeUnitConfig nextMilDup = milDupList[i + 1];
                    CData.duplicate.nMilitrayDuplicateNextStep = nextMilDup.nID;
                }
                else {
                    CData.duplicate.nMilitrayDuplicateNextStep = CData.duplicate.nMilitrayDuplicateStep;
                }
            }
        }

        if (CData.duplicate.nMilitrayDuplicateNextStep != 0) {
            nextConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.nMilitrayDuplicateNextStep);
        }

        return nextConfig;
    }

    //更新关卡信息
    void UpdateDuplicateInfo() {
        CDuplicateTypeUnitConfig nextConfig = GetNextDuplicateConfig();
        if (nextConfig != null) {
            labelCurrentLevel.text = nextConfig.strName;
            labelCurrentBossFightPoint.text = nextConfig.nNeedForce.ToString();
            nNowDuplicateLev = nextConfig.DuplicateLevel;
        }
        else {
            // With no next stage, both labels fall back to the comm_key_no string.
            labelCurrentBossFightPoint.text = CConfig.CString.GetStr("comm_key_no");
            labelCurrentLevel.text = CConfig.CString.GetStr("comm_key_no");
        }
    }

    //更新奖励信息
    void UpdateRewardInfo() {
        bool bFrist = false;
        // A next stage beyond the highest ever cleared has not been passed before, so the
        // first-pass reward is shown. For example, with highest 102, next 103 gives first-pass and
        // next 102 gives the normal pass reward.
        if (CData.duplicate.nMilitrayDuplicateNextStep > CData.duplicate.nMilitrayDuplicateHighestLevelID) {
            labelAwardInfo.text = CConfig.CString.GetStr("militray_duplicate_frist_pass_award");
            bFrist = true;
        }
        else {
            labelAwardInfo.text = CConfig.CString.GetStr("militray_duplicate_pass_award");
            bFrist = false;
        }

        List<CAwardUnitConfig> awardConfigList = CConfig.Award.GetMilitrayDuplicateAward(CData.duplicate.nMilitrayDuplicateNextStep, bFrist);
        if (awardConfigList != null && awardConfigList.Count > 0) {
            // Only the first award config in the list is displayed.
            SetAward(awardConfigList[0]);
        }
        else {
            SetAward(null);
        }
    }

    /// <summary>
    /// Fills the icons slot by slot from the award's list: with two awards, icons 0 and 1 are shown
    /// and icon 2 is hidden. Shown amounts are multiplied by the configured double-award factor, so
    /// a value of 50 with factor 2 displays 100. A null award hides each icon's GameObject directly
    /// instead of clearing bActive.
    /// </summary>
    void SetAward(CAwardUnitConfig awardConfig) {
        if (awardConfig != null) {
            List<AwardInfo> awardList = awardConfig.GetAwardList(false);
            for (int i = 0; i < kShowRewardMax; i++) {
                if (i < iconList.Count && iconList[i] != null) {
                    if (i >= awardList.Count || awardList[i] == null) {
                        iconList[i].bActive = false;
                    }
                    else {
                        int nMul = CConfig.Config.GetCopyDoubleAward((int)CommonDefine.FUN_OPEN.FUN_MILITRAY_DUPLICATE);
                        iconList[i].bActive = true;
                        iconList[i].SetData(awardList[i].awardTypeID, 0, awardList[i].awardValue * nMul, false, false);
                    }
                }
            }
        }
        else {
            for (int i = 0; i < kShowRewardMax; i++) {
                if (i < iconList.Count && iconList[i] != null) {
                    iconList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    void OnBtnExchangeClick() {
        Utils.JumpPanel(7, 17);
    }

    //更新挑战按钮
    void UpdateChallengeBtn() {
        // Shows the sweep button when sweeping is allowed and the challenge button otherwise; both
        // buttons share OnBtnFight, which decides the action again from the same data.
        if (CanMilitrayDuplicateSaoDang()) {
            // 当前进度未通关
            Utils.SetActiveSafety(m_goBtnChallenge, false);
            Utils.SetActiveSafety(m_goBtnWipe, true);
        } else {
            Utils.SetActiveSafety(m_goBtnChallenge, true);
            Utils.SetActiveSafety(m_goBtnWipe, false);
        }
    }

    /// <summary>
    /// True only when no stage is in progress (step 0), some stage was cleared before (highest ID
    /// not 0), and a next stage exists (next step not 0). Given step 0, the third test follows from
    /// the second. For example, step 0, highest 102 and next 101 gives true.
    /// </summary>
    public bool CanMilitrayDuplicateSaoDang(){
        return (CData.duplicate.nMilitrayDuplicateStep == 0 &&
                CData.duplicate.nMilitrayDuplicateHighestLevelID != 0 &&
                CData.duplicate.nMilitrayDuplicateStep != CData.duplicate.nMilitrayDuplicateHighestLevelID &&
                CData.duplicate.nMilitrayDuplicateStep != CData.duplicate.nMilitrayDuplicateNextStep);
    }

    void UpdateDupBoss() {
        ShowRoleModel();

        // The name is set only when both a boss config and a next stage exist, otherwise the label
        // keeps its previous text; GetNextDuplicateConfig runs again here and rewrites the same
        // next step.
        CMonsterDataUnitConfig bossConfig = CData.duplicate.GetNextMilitrayDuplicateBossConfig();
        if (bossConfig != null) {
            CDuplicateTypeUnitConfig nextConfig = GetNextDuplicateConfig();
            if (nextConfig != null) {
                txtBOSSName.text = bossConfig.strName;
            }
        }


    }

    void UpdateRoleInfo() {
        roleInfo.UpdateUI();
    }

    void UpdateResetTimeLabel() {
        // If no times data exists for this function, the label keeps its previous text.
        CFunTimesData unitTimeData = CData.playerInfo.GetFunTimesByFunOpenID((int)CommonDefine.FUN_OPEN.FUN_MILITRAY_DUPLICATE);
        if (unitTimeData != null) {
            int nLastTime = unitTimeData.lastTimes;
            txtLastTime.text = CConfig.CString.FormatStr("militray_duplicate_reset_times", nLastTime);
        }
    }

    object OnUpdateUI(params object[] objs) {

        UpdateUI();
        return null;
    }
	object OnReset(params object[] objs)
	{
		// After a reset the step is queried again, and the eventQueryMilitrayDuplicateStep handler
		// registered in Awake redraws the panel.
		CData.duplicate.QueryMilitrayDuplicateStep();
        UpdateResetTimeLabel();
		return null;
	}

    object OnResetTime(params object[] objs) {
        //刷新时间次数
        UpdateResetTimeLabel();
        return null;
    }

    //重置按钮
    void OnBtnReset(GameObject go) {
        // With no times data, nResetTimes stays 0 and the level check is skipped, so the purchase
        // panel opens.
        int nResetTimes = 0;
		CFunTimesData unitTimeData = CData.playerInfo.GetFunTimesByFunOpenID((int)CommonDefine.FUN_OPEN.FUN_MILITRAY_DUPLICATE);
		if (unitTimeData != null) {
            nResetTimes = unitTimeData.lastTimes;
            //1级关卡无需重置
            if(nNowDuplicateLev==1){
                CUIPanelContral.ShowTipByKey("militray_duplicate_not_need_reset");
                return;
            }
		}

		if (nResetTimes > 0)
		{
            CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.FormatStr("militray_duplicate_reset_times_confirm"), delegate()
			{
				//重置军演进度
                CData.duplicate.ResetMilitrayDuplicateStep();
			});
		}
		else
		{
            // With no resets left, the purchase panel opens instead of resetting.
            OnBtnBuyTimes(null);
		}
    }

    void OnBtnBuyTimes(GameObject go) {
        CUIPanelContral.ShowMilitrayDuplicateResetTimieBuyPanel();
    }

    //战斗按钮
    void OnBtnFight(GameObject go) {
        // Checked in this order: top stage already reached (next equals step, as
        // GetNextDuplicateConfig sets at the last entry), then sweep, then normal entry.
        if (CData.duplicate.nMilitrayDuplicateNextStep == CData.duplicate.nMilitrayDuplicateStep) {
            CUIPanelContral.ShowTipByKey("militray_duplicate_already_challenge_top_duplicate");
            return;
        }
        else if (CanMilitrayDuplicateSaoDang()) {
            // 在可以扫荡的情况下, 弹确认對話框
            CDuplicateTypeUnitConfig nowDuplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CData.duplicate.nMilitrayDuplicateHighestLevelID);
            if (nowDuplicateConfig != null) {
                CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.FormatStr("militray_duplicate_confirm_saodang",nowDuplicateConfig.strName), delegate() {
                    CData.duplicate.SweepMilitrayDuplicate();
				});
            }
        }
        else  {
            //进入战斗
            if (CData.duplicate.nMilitrayDuplicateNextStep != 0) {
                // Entry is skipped when no next stage was found (0).
                CData.duplicate.EnterMilitrayDuplicate(CData.duplicate.nMilitrayDuplicateNextStep);
            }
        }
    }

	object OnMilitrayDuplicateSweepCallback(params object[] objs)
	{
		// A sweep changes the progress, so the step is queried again instead of redrawing
		// directly.
		CData.duplicate.QueryMilitrayDuplicateStep();
		return null;
	}

    object OnShopBuySuccess(params object[] objs) {
        UpdateExchangeMoney();
        return null;
    }
    void UpdateExchangeMoney() {
        // Looks the cost widget up again by path before setting it to show the military-duplicate
        // currency.
        Utils.AttachComponentByPath<ImageItemCostObject>(ref unitIcon, transform, "MainPanel/Anchor_Right/ImageItemCostObject");
        if (unitIcon != null) {
            unitIcon.SetItemType((int)CommonDefine.MONEY_ID.MONEY_MILITRAY_DUPLI);
        }
    }
}
