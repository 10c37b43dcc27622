/*
 * Drives the corps activity panel, which switches between a scrolling list of four activity
 * entries and a gift detail view for spending donation points on a lucky draw. Awake wires each
 * entry to a click handler and a function-open ID, and binds the gift view's labels and buttons.
 * UpdateDisplay returns to the list view and loads the fire and boss countdown bases from
 * CData.corps. Update then counts those bases down and decides, frame by frame, whether the fire
 * and boss entries show their button or their waiting label. The gift entry opens the detail view,
 * where UpdateGiftInfo fills in counts and cost, and the draw button checks the same config before
 * requesting a draw.
 */
using UnityEngine;

public class CorpSubGiftPanel : MonoBehaviour {
    private GameObject goGiftList;
    private UIScrollView m_pageScrollView;
    
    private CorpMainSubActivePage m_pageGift;
    private CorpMainSubActivePage m_pageFire;
    private CorpMainSubActivePage m_pageBOSS;
    private CorpMainSubActivePage m_pageBattle;

    private GameObject goCorpGiftPage;
    private UILabel txtLastTime;
    private UILabel txtNeed;
    private ExButton btnLuckDraw;
    private UILabel txtMyScore;
    private UILabel m_labelTitleDesc;
    private ExButton btnClose;
    private UILabel m_txtDesc;

    private UILabel m_labelFireLeftTime;
    /// <summary>
    /// Seconds until the fire entry's button is shown; SetCorpFireInfo loads it and Update
    /// decreases it, and a value at or below zero means the wait is over.
    /// </summary>
    private float m_nLeftTimeBase = 0.0f;
    /// <summary>
    /// Time summed across frames since the last countdown step; the fire and boss countdowns both
    /// read it, and Update resets it once it passes one second.
    /// </summary>
    private float m_fDeltaTime = 0.0f;

    private UILabel m_labelBossLeftTime;
    /// <summary>
    /// Boss counterpart of m_nLeftTimeBase, loaded by SetCorpBossInfo.
    /// </summary>
    private float m_nBossLeftTimeBase = 0.0f;

    void Awake() {
        goGiftList = transform.FindChild("GiftButtonList").gameObject;
        m_pageScrollView = goGiftList.transform.FindChild("ScrollView").GetComponent<UIScrollView>();

        m_pageGift = m_pageScrollView.transform.FindChild("CorpGift").GetComponent<CorpMainSubActivePage>();
        m_pageGift.SetClickFunc(OnBtnGOTOGiftClick, CConfig.Config.lstCorpsGiftItemID);
        m_pageGift.funOpenID = EConfigJsonFunOpenItem.UNIONGIFT;

        m_pageFire = m_pageScrollView.transform.FindChild("CorpFire").GetComponent<CorpMainSubActivePage>();
        m_pageFire.SetClickFunc(OnBtnGOTOFireClick, CConfig.Config.lstCorpsFireItemID, false, true);
        m_pageFire.funOpenID = EConfigJsonFunOpenItem.FIRE_ACTIVITY;

        m_pageBOSS = m_pageScrollView.transform.FindChild("CorpBOSS").GetComponent<CorpMainSubActivePage>();
        m_pageBOSS.SetClickFunc(OnBtnGOTOBOSSClick, CConfig.Config.lstCorpsBossItemID, true, true);
        m_pageBOSS.funOpenID = EConfigJsonFunOpenItem.UNION_BOSS;
        
        m_pageBattle = m_pageScrollView.transform.FindChild("CorpBattle").GetComponent<CorpMainSubActivePage>();
        m_pageBattle.SetClickFunc(OnBtnGOTOBattleClick, CConfig.Config.lstCorpsBattleItemID);
        m_pageBattle.funOpenID = EConfigJsonFunOpenItem.UNION_DUEL;


        goCorpGiftPage = transform.FindChild("CorpGiftInfo").gameObject;
        txtMyScore = goCorpGiftPage.transform.FindChild("txtMyScore/value").GetComponent<UILabel>();
        // This path and the one used for m_txtDesc below lead to the same label under
        // CorpGiftInfo, so the empty text set here is replaced by the activity description a few
        // lines down, and UpdateGiftInfo later overwrites that again.
        m_labelTitleDesc = this.transform.FindChild("CorpGiftInfo/txtTitle/txtDesc").GetComponent<UILabel>();
        m_labelTitleDesc.text = string.Empty;
        txtLastTime = goCorpGiftPage.transform.FindChild("txtLastTime/value").GetComponent<UILabel>();
        txtNeed = goCorpGiftPage.transform.FindChild("txtNeed/value").GetComponent<UILabel>();
        btnLuckDraw = goCorpGiftPage.transform.FindChild("btnLuckDraw").GetComponent<ExButton>();
        btnLuckDraw.onClick.Add(new EventDelegate(OnBtnLuckDrawClick));
        btnClose = goCorpGiftPage.transform.FindChild("btnClose").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(OnBtnCloseClick));

        m_txtDesc = goCorpGiftPage.transform.FindChild("txtTitle/txtDesc").GetComponent<UILabel>();
        if (null != m_txtDesc) {
            m_txtDesc.text = CConfig.CString.FormatStr("str_corp_activity_desc");
        }

        // The countdown labels sit inside the fire and boss entries themselves, so showing or
        // hiding them in Update affects only those two entries.
        m_labelFireLeftTime = m_pageScrollView.transform.FindChild("CorpFire/LeftTime").GetComponent<UILabel>();
        m_labelFireLeftTime.text = string.Empty;

        m_labelBossLeftTime = m_pageScrollView.transform.FindChild("CorpBOSS/LeftTime").GetComponent<UILabel>();
        m_labelBossLeftTime.text = string.Empty; 

    }

    void Update() {
        // Deltas are summed rather than applied each frame, so the countdowns and their labels
        // change at most about once a second; e.g. frames of 0.4 s give 0.4, 0.8 and 1.2, and only
        // at 1.2 is 1.2 subtracted.
        m_fDeltaTime += Time.deltaTime;

        // An activated entry still hides its button while its countdown base is positive; the
        // button shows and the label hides only once the base reaches zero or below.
        if (m_pageFire.isActivated) {
            if (m_nLeftTimeBase > 0) {
                m_pageFire.showButton = false;
                Utils.SetActiveSafety(m_labelFireLeftTime, true);
                if (m_fDeltaTime > 1.0f) {
                    m_nLeftTimeBase -= m_fDeltaTime;
                    m_labelFireLeftTime.text = CConfig.CString.FormatStr("tips_activity_open_delay", GetCorpFireActivifyTime());
                }
            }
            else if (m_nLeftTimeBase <= 0) {
                m_pageFire.showButton = true;
                Utils.SetActiveSafety(m_labelFireLeftTime, false);
            }
        }
        else {
            // When the entry is not activated, neither the button nor the countdown label is
            // shown, whatever the countdown holds.
            m_pageFire.showButton = false;
            Utils.SetActiveSafety(m_labelFireLeftTime, false);
        }

        if (m_pageBOSS.isActivated) {
            if (m_nBossLeftTimeBase > 0) {
                m_pageBOSS.showButton = false;
                Utils.SetActiveSafety(m_labelBossLeftTime, true);
                if (m_fDeltaTime > 1.0f) {
                    m_nBossLeftTimeBase -= m_fDeltaTime;
                    m_labelBossLeftTime.text = CConfig.CString.FormatStr("tips_activity_open_delay", GetCorpBossActivifyTime());
                }
            }
            else if (m_nBossLeftTimeBase <= 0) {
                m_pageBOSS.showButton = true;
                Utils.SetActiveSafety(m_labelBossLeftTime, false);
            }
        }
        else {
            m_pageBOSS.showButton = false;
            Utils.SetActiveSafety(m_labelBossLeftTime, false);
        }

        // The reset comes after both the fire and boss blocks so that both see the same summed
        // time in the frame it passes one second; resetting earlier would keep the boss countdown
        // from ever stepping.
        if (m_fDeltaTime > 1.0f) {
            m_fDeltaTime = 0; 
        }
    }

    /// <summary>
    /// Forces the list view back and reloads both countdown bases, which Update depends on.
    /// </summary>
    public void UpdateDisplay() {
        OnBtnCloseClick();
        SetCorpFireInfo();
        SetCorpBossInfo();
    }

    /// <summary>
    /// Passes the refresh to each entry whose reference is set; entries are assigned only in Awake,
    /// so any call made before that is skipped.
    /// </summary>
    public void UpdateActivifyFlag() {
        if (m_pageGift != null) {
            m_pageGift.UpdateActivifyFlag();
        }
        if (m_pageBattle != null) {
            m_pageBattle.UpdateActivifyFlag();
        }
        if (m_pageBOSS != null) {
            m_pageBOSS.UpdateActivifyFlag();
        }
        if (m_pageFire != null) {
            m_pageFire.UpdateActivifyFlag();
        }

        return;
    }

    void OnBtnGOTOGiftClick() {
        // Hides the entry list, shows the gift view and fills it; OnBtnCloseClick reverses the two
        // SetActive calls.
        goGiftList.SetActive(false);
        goCorpGiftPage.SetActive(true);
        this.UpdateGiftInfo();
    }

    void OnBtnGOTOBOSSClick() {
        // The player travels only when the boss function is open and its status is EDD_OPEN, and
        // then only with both a corps ID and a nonzero map ID; any other status shows the tip
        // keyed tips_corp_boss_kill_success.
        if(CData.playerInfo.IsFunOpen(EConfigJsonFunOpenItem.UNION_BOSS)) {
            int status = CData.duplicate.GetCorpBossStatus();
            if (status == (int)EDuplicateDifficult.EDD_OPEN) {
                if (CData.playerInfo.nCorpsID != 0 && CData.playerInfo.nCorpFireMapID != 0) {
                    // The flag is raised before EnterMap is called, so it is already set when the
                    // map change starts.
                    CGlobalData.bAutoMoveToCorpBoss = true;
                    CData.social.EnterMap(CData.playerInfo.nCorpFireMapID);
                }
            }
            else {
                CUIPanelContral.ShowTipByKey("tips_corp_boss_kill_success");
            }
        }
    }

    void OnBtnGOTOBattleClick() {
        if (CData.playerInfo.IsFunOpen(EConfigJsonFunOpenItem.UNION_DUEL)) {
            CUIPanelContral.ShowGuildWarPanel();
        }
    }

    void OnBtnGOTOFireClick() {
        Utils.JumpPanelByFunOpen(EConfigJsonFunOpenItem.FIRE_ACTIVITY);
    }

    public void UpdateGiftInfo() {
        txtMyScore.text = CData.playerInfo.nCorpsDonate.ToString();

        var config = Utils.GetHeroVipFunConfigUnit(EFunctionOpenDefine.etl_CorpGift);
        if (config != null) {
            // Remaining draws are the config's total minus those used; e.g. nFunTimes 3 with 1
            // used shows "2/3" after the NGUI gold colour tag.
            int nTotelCount = config.nFunTimes;
            int usedCount = CData.playerInfo.GetFunUserTime(EDataType.EDT_FunOpenCorpGift);
            int nCount = nTotelCount - usedCount;
            txtLastTime.text = Utils.FormatString("[ffd97d]", nCount, "/", nTotelCount);
            // The cost is shown in gold when the player's donation points cover it and in red
            // otherwise; the same comparison gates the draw in OnBtnLuckDrawClick.
            if (config.nFunBaseFee <= CData.playerInfo.nCorpsDonate) {
                txtNeed.text = Utils.FormatString("[ffd97d]", config.nFunBaseFee);
            }
            else {
                txtNeed.text = Utils.FormatString("[ff3131]", config.nFunBaseFee);
            }

            m_labelTitleDesc.text = CConfig.CString.GetStr("tips_corp_gift_title_desc");
        }

    }

    void OnBtnLuckDrawClick() {
        var config = Utils.GetHeroVipFunConfigUnit(EFunctionOpenDefine.etl_CorpGift);
        if (config != null) {
            int usedCount = CData.playerInfo.GetFunUserTime(EDataType.EDT_FunOpenCorpGift);
            // The draw count is checked before the points, so a player short on both sees only the
            // times tip; the request goes to CData.corps only when both checks pass.
            if (usedCount < config.nFunTimes) {
                if (CData.playerInfo.nCorpsDonate >= config.nFunBaseFee) {
                    CData.corps.LuckDrawGift();
                }
                else {
                    CUIPanelContral.ShowTipByKey("corp_luck_draw_point_not_enough");
                }
            }
            else {
                CUIPanelContral.ShowTipByKey("corp_luck_draw_times_not_enough");
            }
        }
    }

    void OnBtnCloseClick() {
        goGiftList.SetActive(true);
        goCorpGiftPage.SetActive(false);
    }

    /// <summary>
    /// Loads the fire countdown from CData.corps and sets the label once, so it has text before
    /// Update's first one-second step.
    /// </summary>
    private void SetCorpFireInfo() {
        m_nLeftTimeBase = CData.corps.GetCorpFireLeftTime();
        m_labelFireLeftTime.text = CConfig.CString.FormatStr("tips_activity_open_delay", GetCorpFireActivifyTime());
    }
    private void SetCorpBossInfo() {
        m_nBossLeftTimeBase = CData.corps.GetCorpBossLeftTime();
        m_labelBossLeftTime.text = CConfig.CString.FormatStr("tips_activity_open_delay", GetCorpBossActivifyTime());
    }

    /// <summary>
    /// Returns the time string of the first fixed activity with the fire function-open ID, or an
    /// empty string when none is configured.
    /// </summary>
    private string GetCorpFireActivifyTime() {
        CFixAcitivityUnitConfig fireData = CConfig.fixActivity.GetFirstActivityByFunOpenID(EConfigJsonFunOpenItem.FIRE_ACTIVITY);
        if(null != fireData) {
            return fireData.GetStringTime();
        }
        return string.Empty;
    }
    /// <summary>
    /// Same lookup for the boss function-open ID; the local name fireData is carried over from the
    /// fire version.
    /// </summary>
    private string GetCorpBossActivifyTime() {
        CFixAcitivityUnitConfig fireData = CConfig.fixActivity.GetFirstActivityByFunOpenID(EConfigJsonFunOpenItem.UNION_BOSS);
        if (null != fireData) {
            return fireData.GetStringTime();
        }
        return string.Empty;
    }
}
