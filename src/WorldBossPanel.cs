/// <summary>
/// Builds the world boss screen: a damage leaderboard of up to 11 rows, the boss life bar with
/// floating damage numbers, a fight cool-down timer, two inspire buttons and a pop-up listing
/// reward tiers. WorldBossPanel registers its game-world event handlers in Awake and removes them
/// in OnDestroy. When the load event for its own UI id arrives, it requests status, inspire, rank
/// and cool-down data and builds the reward pop-up. Each reply event then reads the cached CData
/// values and refreshes widgets. While the boss status is 1, every status reply schedules
/// WorldBossEveryTurn, which requests status and rank again, so the screen keeps polling until life
/// reaches zero or the status changes and WorldBossEnd greys everything out. WorldBossAwardPanel
/// clones a hidden template row for each rank tier, then adds a final-attack row and a join row;
/// each WorldBossAwardChild positions itself by its index and fills its label and up to four award
/// slots.
/// </summary>
public class WorldBossAwardChild : UnityEngine.MonoBehaviour {
    private UILabel m_labelRank;
    /// <summary>
    /// Number of award slots per row; Awake expects children named CommonAward0 to CommonAward3,
    /// and InitChildData fills or hides exactly this many.
    /// </summary>
    private int iConstShowMaxAwardCount = 4;
    private System.Collections.Generic.List<CommonAward> m_listCommonAward = new System.Collections.Generic.List<CommonAward>();
    public WorldBossAwardChild() {
    }
    /// <summary>
    /// Caches the rank label and the award slot components by child name, so they are ready before
    /// InitChildData runs on a fresh clone.
    /// </summary>
    private void Awake() {
        this.m_labelRank = this.transform.FindChild("RankLabel").GetComponent<UILabel>();
        for (int index = 0; index < this.iConstShowMaxAwardCount; index++) {
            this.m_listCommonAward.Add(this.transform.FindChild("CommonAward" + index.ToString()).GetComponent<CommonAward>());
        }
    }
    private void OnDestroy() {
    }
    /// <summary>
    /// iType picks the label text: 0 builds a rank text from data0 and data1, 1 and 2 use fixed
    /// strings, and any other value leaves the label as it was.
    /// </summary>
    public void InitChildData(int iIndex, CAwardUnitConfig configAward, int iType = 0) {
        // Rows are stacked 65 units apart going down, so index 3 sits at y = -195; the position is
        // set even when configAward is null.
        this.transform.localPosition = new UnityEngine.Vector3(0f, (float)(-65 * iIndex), 0f);
        if (configAward == null) {
            return;
        }
        if (iType == 0) {
            // Equal bounds name a single rank: data0 = data1 = 1 passes "1" to boss_rank.
            if (configAward.data0 == configAward.data1) {
                this.m_labelRank.text = CConfig.CString.FormatStr("boss_rank", new object[]{configAward.data0.ToString()});
            } else if (configAward.data1 != CommonDefine.WORLD_BOSS_AWARD_LAST_RANK) {
                string rank = configAward.data0.ToString() + "-" + configAward.data1.ToString();
                this.m_labelRank.text = CConfig.CString.FormatStr("boss_rank", new object[]{rank});
            } else {
                this.m_labelRank.text = CConfig.CString.FormatStr("boss_last_rank", new object[]{configAward.data0});
            }
        } else if (iType == 1) {
            this.m_labelRank.text = CConfig.CString.GetStr("boss_final_atk");
        } else if (iType == 2) {
            this.m_labelRank.text = CConfig.CString.GetStr("boss_join");
        }
        // Awards after the fourth are not shown, and slots with no matching award are hidden; a
        // null list hides all four slots.
        System.Collections.Generic.List<AwardInfo> awardList = configAward.GetAwardList(false);
        for (int index = 0; index < this.iConstShowMaxAwardCount; index++) {
            if (awardList != null && index < awardList.Count) {
                this.m_listCommonAward[index].InitAward(awardList[index].awardTypeID, awardList[index].awardValue, false, false, false);
            } else {
                this.m_listCommonAward[index].gameObject.SetActive(false);
            }
        }
    }
}
/// <summary>
/// Reward pop-up that fills a scroll view with one WorldBossAwardChild row per reward tier and
/// closes when the mask or the return button is clicked.
/// </summary>
public class WorldBossAwardPanel : UnityEngine.MonoBehaviour {
    private UnityEngine.GameObject m_goChild;
    private UnityEngine.GameObject m_goParent;
    public WorldBossAwardPanel() {
    }
    private void Awake() {
        this.m_goChild = this.transform.FindChild("BG/WorldBossAwardChild").gameObject;
        this.m_goParent = this.transform.FindChild("BG/ScrollView").gameObject;
        UIEventListener.Get(this.transform.FindChild("MaskSprite").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickMask);
        UIEventListener.Get(this.transform.FindChild("BtnReturn").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickMask);
        // The template row stays hidden, so only the clones made in InitWorldBossAward appear in
        // the list.
        this.m_goChild.SetActive(false);
    }
    private void OnDestroy() {
    }
    public void HidePanel() {
        this.gameObject.SetActive(false);
    }
    private void OnClickMask(UnityEngine.GameObject go) {
        this.HidePanel();
    }
    public void ShowPanel() {
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// Adds rows without removing earlier ones, so every call appends a further set. Nothing is
    /// built unless the rank list and both single configs are all present.
    /// </summary>
    public void InitWorldBossAward() {
        System.Collections.Generic.List<CAwardUnitConfig> rankConfigList = CConfig.Award.GetWorldBossRankAwardList();
        CAwardUnitConfig finalAtkConfig = CConfig.Award.GetWorldBossFinalAtkAward();
        CAwardUnitConfig joinAwardConfig = CConfig.Award.GetWorldBossJoinAward();
        if (rankConfigList == null || finalAtkConfig == null || joinAwardConfig == null) {
            return;
        }
        int index = 0;
        // The loop variable survives the loop, so the final-attack and join rows continue the
        // numbering: with 5 rank tiers they get indexes 5 and 6, at y = -325 and y = -390.
        for (; index < rankConfigList.Count; index++) {
            UnityEngine.GameObject go = NGUITools.AddChild(this.m_goParent, this.m_goChild);
            if (null != go) {
                go.SetActive(true);
                WorldBossAwardChild script = go.GetComponent<WorldBossAwardChild>();
                // A null tier still leaves its clone active but not filled in, and its index is
                // still used up, which leaves a gap in the layout.
                if (null != script && rankConfigList[index] != null) {
                    script.InitChildData(index, rankConfigList[index], 0);
                }
            }
        }
        UnityEngine.GameObject goFinalAtk = NGUITools.AddChild(this.m_goParent, this.m_goChild);
        if (null != goFinalAtk) {
            goFinalAtk.SetActive(true);
            WorldBossAwardChild scriptFinalChild = goFinalAtk.GetComponent<WorldBossAwardChild>();
            if (null != scriptFinalChild) {
                // The index is only advanced when the row was filled, so the join row moves up one
                // place if this clone or its script was missing.
                scriptFinalChild.InitChildData(index++, finalAtkConfig, 1);
            }
        }
        UnityEngine.GameObject goJoinAward = NGUITools.AddChild(this.m_goParent, this.m_goChild);
        if (null != goJoinAward) {
            goJoinAward.SetActive(true);
            WorldBossAwardChild scriptJoin = goJoinAward.GetComponent<WorldBossAwardChild>();
            if (null != scriptJoin) {
                scriptJoin.InitChildData(index++, joinAwardConfig, 2);
            }
        }
    }
}
/// <summary>
/// Main world boss screen; it reacts to game-world events and reads cached boss, rank and player
/// data from CData whenever a reply arrives.
/// </summary>
public class WorldBossPanel : UnityEngine.MonoBehaviour {
    private const float m_fConstChangeTime = 0.2f;
    private const float m_fConstLiefChangeTime = 1f;
    /// <summary>
    /// Fade time for the floating damage number, longer than the 1-second rise TweenPosition uses
    /// in WorldBossStatus.
    /// </summary>
    private const float m_fConstLifeDisappearTime = 1.6f;
    /// <summary>
    /// The rank arrays and loops use the literal 11, which has to match both this value and the
    /// Rank0 to Rank10 children.
    /// </summary>
    private const int m_iConstMaxRankCount = 11;
    private WorldBossAwardPanel m_scriptWorldBossAwardPanel;
    private UILabel m_labelInsprieCost;
    private UILabel m_labelDamagePercent;
    private UISprite m_sprDamagePercent;
    private UISlider m_sliderProgress;
    private UILabel m_labelDamage;
    private UnityEngine.GameObject m_goCoolTime;
    private UILabel m_labelCoolTime;
    private UILabel m_labelBossName;
    private ExDragButton m_exdragbtnClearTime;
    private ExDragButton m_exdragbtnNormalInspire;
    private ExDragButton m_exdragbtnSpecialInspire;
    private ExDragButton m_exdragbtnFight;
    private UILabel m_labelInsprieNum;
    /// <summary>
    /// Boss life recorded at the previous status reply, so each later reply can show only the
    /// damage dealt since then.
    /// </summary>
    private int m_iWorldBossLastTurnLife;
    /// <summary>
    /// True until the first status reply, which shows the total damage so far and hooks the
    /// fade-finished callback once.
    /// </summary>
    private bool m_bFirst;
    private TweenAlpha m_twalphaDamage;
    /// <summary>
    /// Server time at which m_iCDTime was received; the remaining cool-down is m_iCDTime minus the
    /// seconds elapsed since this stamp.
    /// </summary>
    private int m_iCDTimeTimeStamp;
    private int m_iCDTime;
    private UnityEngine.GameObject m_goNoRankTips;
    private UnityEngine.GameObject m_goNoMyRank;
    private UILabel m_labelMyName;
    private UILabel m_labelPrice;
    private UnityEngine.GameObject m_goDecorateSprite;
    private UnityEngine.GameObject m_goDeath;
    private UILabel m_labDieDesc;
    /// <summary>
    /// The damage number starts here and rises to m_vecDamageLabelAfterPosition, 50 units higher.
    /// </summary>
    private UnityEngine.Vector3 m_vecDamageLabelInitPosition = new UnityEngine.Vector3(-5f, 100f, 0f);
    private UnityEngine.Vector3 m_vecDamageLabelAfterPosition = new UnityEngine.Vector3(-5f, 150f, 0f);
    private UnityEngine.GameObject[] m_listRankGo = new UnityEngine.GameObject[11];
    private UILabel[] m_listRankNum = new UILabel[11];
    private UILabel[] m_listRankName = new UILabel[11];
    private UILabel[] m_listRankDamage = new UILabel[11];
    public WorldBossPanel() {
    }
    private void Awake() {
        Utils.AttachComponentByPath<WorldBossAwardPanel>(ref this.m_scriptWorldBossAwardPanel, this.transform, "WorldBossAwardPanel", false, true);
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelDamagePercent, this.transform, "PanelInfo/Damage/DamagePercentLabel", false, true);
        Utils.AttachComponentByPath<UISlider>(ref this.m_sliderProgress, this.transform, "PanelInfo/Damage/ProgressBar", false, true);
        Utils.AttachComponentByPath<UISprite>(ref this.m_sprDamagePercent, this.transform, "PanelInfo/Damage/ProgressBar/Foreground", false, true);
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelDamage, this.transform, "PanelInfo/Damage/DamageLabel", false, true);
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelCoolTime, this.transform, "Time/CoolTimeLabel", false, true);
        Utils.AttachGameObjectByPath(ref this.m_goCoolTime, this.transform, "Time", false, true);
        Utils.AttachComponentByPath<ExDragButton>(ref this.m_exdragbtnClearTime, this.transform, "Time/ClearTimeBtn", false, true);
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelInsprieCost, this.transform, "PanelInfo/LabelInspireCost", false, true);
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelBossName, this.transform, "PanelInfo/LabelBossName", false, true);
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelPrice, this.transform, "PanelInfo/SpecialInspireBtn/LabelPrice", false, true);
        // Rank rows are found by path and hidden until rank data arrives.
        for (int index = 0; index < 11; index++) {
            this.m_listRankGo[index] = this.transform.FindChild("Rank/Rank" + index.ToString()).gameObject;
            this.m_listRankNum[index] = this.transform.FindChild("Rank/Rank" + index.ToString() + "/RankLabel").GetComponent<UILabel>();
            this.m_listRankName[index] = this.transform.FindChild("Rank/Rank" + index.ToString() + "/NameLabel").GetComponent<UILabel>();
            this.m_listRankDamage[index] = this.transform.FindChild("Rank/Rank" + index.ToString() + "/DamageLabel").GetComponent<UILabel>();
            this.m_listRankGo[index].SetActive(false);
        }
        this.m_exdragbtnFight = this.transform.FindChild("FightBtn").GetComponent<ExDragButton>();
        this.m_goNoRankTips = this.transform.FindChild("Rank/NoRankTipsLabel").gameObject;
        this.m_goNoMyRank = this.transform.FindChild("Rank/NoMyRank").gameObject;
        this.m_labelMyName = this.transform.FindChild("Rank/NoMyRank/NameLabel").GetComponent<UILabel>();
        // This local variable hides the component's transform property; the lookups that follow
        // are relative to PanelInfo.
        UnityEngine.Transform transform = this.transform.FindChild("PanelInfo");
        this.m_exdragbtnNormalInspire = transform.FindChild("NormalInspireBtn").GetComponent<ExDragButton>();
        this.m_exdragbtnSpecialInspire = transform.FindChild("SpecialInspireBtn").GetComponent<ExDragButton>();
        this.m_labelInsprieNum = transform.FindChild("LabelInsprieNum").GetComponent<UILabel>();
        this.m_twalphaDamage = transform.FindChild("Damage/DamageLabel").GetComponent<TweenAlpha>();
        this.m_goDecorateSprite = transform.FindChild("DecorateSprite").gameObject;
        this.m_goDeath = transform.transform.FindChild("DeathSprite").gameObject;
        this.m_labDieDesc = this.m_goDeath.transform.FindChild("Label").GetComponent<UILabel>();
        if (null != this.m_labDieDesc) {
            this.m_labDieDesc.text = CConfig.CString.FormatStr("boss_die_desc", new object[0]);
        }
        UIEventListener.Get(this.transform.FindChild("PanelInfo/AwardBtn").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickAwardBtn);
        UIEventListener.Get(this.transform.FindChild("BtnReturn").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickReturnBtn);
        UIEventListener.Get(this.m_exdragbtnClearTime.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickClearCDTimeBtn);
        UIEventListener.Get(this.m_exdragbtnFight.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickFightBtn);
        UIEventListener.Get(this.m_exdragbtnNormalInspire.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickNormalInspireBtn);
        UIEventListener.Get(this.m_exdragbtnSpecialInspire.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSpecialInspireBtn);
        // Handlers are registered in Awake rather than OnEnable, so they stay live while the panel
        // is hidden, until it is destroyed.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(this.OnLoadUIComplete));
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", new MyEventHandler(this.OnShowUIEvent));
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", new MyEventHandler(this.OnUpdateUI));
        EventDispatcher.GameWorld.Regist("WorldBossStatus", new MyEventHandler(this.WorldBossStatus));
        EventDispatcher.GameWorld.Regist("WorldBossInspire", new MyEventHandler(this.WorldBossInspire));
        EventDispatcher.GameWorld.Regist("WorldBossDamageRank", new MyEventHandler(this.WorldBossDamageRank));
        EventDispatcher.GameWorld.Regist("updateWorldBossCDTime", new MyEventHandler(this.UpdateWordlBossCDTime));
        EventDispatcher.GameWorld.Regist("WorldBossDie", new MyEventHandler(this.WorldBossDie));
        EventDispatcher.GameWorld.Regist("WorldBossExciteFail", new MyEventHandler(this.WorldBossExciteFail));
        EventDispatcher.GameWorld.Regist("WorldBossExciteSucc", new MyEventHandler(this.WorldBossExciteSucc));
        // Empty starting state: bar at zero, no damage number, first-reply mode on and no
        // cool-down stamp.
        this.m_sliderProgress.value = 0f;
        this.m_labelDamage.gameObject.SetActive(false);
        this.m_iWorldBossLastTurnLife = 0;
        this.m_iCDTimeTimeStamp = 0;
        this.m_bFirst = true;
        this.m_goNoRankTips.SetActive(false);
        this.m_goNoMyRank.SetActive(false);
    }
    private void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(this.OnLoadUIComplete));
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", new MyEventHandler(this.OnShowUIEvent));
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", new MyEventHandler(this.OnUpdateUI));
        EventDispatcher.GameWorld.UnRegist("WorldBossStatus", new MyEventHandler(this.WorldBossStatus));
        EventDispatcher.GameWorld.UnRegist("WorldBossInspire", new MyEventHandler(this.WorldBossInspire));
        EventDispatcher.GameWorld.UnRegist("WorldBossDamageRank", new MyEventHandler(this.WorldBossDamageRank));
        EventDispatcher.GameWorld.UnRegist("updateWorldBossCDTime", new MyEventHandler(this.UpdateWordlBossCDTime));
        EventDispatcher.GameWorld.UnRegist("WorldBossDie", new MyEventHandler(this.WorldBossDie));
        EventDispatcher.GameWorld.UnRegist("WorldBossExciteFail", new MyEventHandler(this.WorldBossExciteFail));
        EventDispatcher.GameWorld.UnRegist("WorldBossExciteSucc", new MyEventHandler(this.WorldBossExciteSucc));
    }
    private void OnDisable() {
        // Hides the single role avatar that ShowRoleModel requested when the screen was shown.
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle", new object[0]);
    }
    /// <summary>
    /// The load event is sent for every UI, so it is filtered by this panel's id before any data is
    /// requested.
    /// </summary>
    private object OnLoadUIComplete(params object[] objs) {
        int nUIId = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIId != CUIIDDefine.UI_WORLD_BOSS_PANEL_ID) {
            return null;
        }
        CData.duplicate.QueryWorldBossStatus();
        CData.duplicate.QueryWorldBossInspire();
        CData.duplicate.QueryWorldBossDamageRank();
        System.Collections.Generic.List<int> iList = new System.Collections.Generic.List<int>();
        // Requests the cool-down entry with id 903, the same id ClearArenaCDTimes sends.
        iList.Add(903);
        CData.playerInfo.QueryCDInfo(iList);
        // The reward rows are built here and then hidden until the award button opens them; a
        // second load event for this panel appends another set.
        this.m_scriptWorldBossAwardPanel.InitWorldBossAward();
        this.m_scriptWorldBossAwardPanel.HidePanel();
        this.m_labelInsprieCost.text = CConfig.CString.FormatStr("world_boss_all_excite_add", new object[]{
            CConfig.Config.GetWorldBossSpecialInspireCost(),
            CConfig.Config.GetWorldBossSpecialExciteAdd()
        });
        // This first grey state depends only on VIP level; SetInspireStatus also checks the
        // inspire cap once a status or inspire reply arrives.
        if (CData.playerInfo.nVip >= CConfig.Config.GetWorldBossSpeicalInspireVip()) {
            this.m_exdragbtnSpecialInspire.isGrayModel = false;
        } else {
            this.m_exdragbtnSpecialInspire.isGrayModel = true;
        }
        this.m_labelPrice.text = CConfig.Config.GetWorldBossSpecialInspireCost().ToString();
        this.UpdateWorldBossInfo();
        return null;
    }
    private object OnShowUIEvent(params object[] objs) {
        int nUIId = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIId == CUIIDDefine.UI_WORLD_BOSS_PANEL_ID) {
            this.ShowRoleModel();
        }
        return null;
    }
    private object OnUpdateUI(params object[] objs) {
        int nUIId = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIId == CUIIDDefine.UI_WORLD_BOSS_PANEL_ID) {
            this.ShowRoleModel();
        }
        return null;
    }
    /// <summary>
    /// Maps the current duplicate id to one of three configured bosses and shows the name of the
    /// first monster in that duplicate; ids that match none of the three leave the name unchanged.
    /// </summary>
    private void UpdateWorldBossInfo() {
        int bossDuplicateID = CData.duplicate.GetWorldBossDuplicateID();
        if (bossDuplicateID > 0) {
            int bossModelID = 0;
            if (bossDuplicateID == CConfig.Config.socialWorldBoss_1_DuplicateID) {
                bossModelID = CConfig.Config.socialWorldBoss_1_Model;
            } else if (bossDuplicateID == CConfig.Config.socialWorldBoss_2_DuplicateID) {
                bossModelID = CConfig.Config.socialWorldBoss_2_Model;
            } else if (bossDuplicateID == CConfig.Config.socialWorldBoss_3_DuplicateID) {
                bossModelID = CConfig.Config.socialWorldBoss_3_Model;
            }
            if (bossModelID > 0) {
                System.Collections.Generic.List<CMonsterTypeUnitConfig> list = CConfig.MonsterType.GetMonsterInDuplicateData(bossDuplicateID);
                if (list != null && list.Count > 0) {
                    int monsterDataID = list[0].nMonsterID;
                    CMonsterDataUnitConfig monsterTypeConfig = CConfig.MonsterData.GetMonsterTypeByID(monsterDataID);
                    if (monsterTypeConfig != null) {
                        this.m_labelBossName.text = monsterTypeConfig.strName;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Uses the same duplicate-to-boss mapping and asks for that boss model's avatar to be shown;
    /// nothing is sent for an unknown duplicate id.
    /// </summary>
    private void ShowRoleModel() {
        int bossDuplicateID = CData.duplicate.GetWorldBossDuplicateID();
        if (bossDuplicateID > 0) {
            int bossModelID = 0;
            if (bossDuplicateID == CConfig.Config.socialWorldBoss_1_DuplicateID) {
                bossModelID = CConfig.Config.socialWorldBoss_1_Model;
            } else if (bossDuplicateID == CConfig.Config.socialWorldBoss_2_DuplicateID) {
                bossModelID = CConfig.Config.socialWorldBoss_2_Model;
            } else if (bossDuplicateID == CConfig.Config.socialWorldBoss_3_DuplicateID) {
                bossModelID = CConfig.Config.socialWorldBoss_3_Model;
            }
            if (bossModelID > 0) {
                EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleWorldBoss", new object[]{
                    bossModelID
                });
            }
        }
    }
    public void OnClickReturnBtn(UnityEngine.GameObject go) {
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }
    private void OnClickAwardBtn(UnityEngine.GameObject go) {
        this.m_scriptWorldBossAwardPanel.ShowPanel();
    }
    /// <summary>
    /// Status 1 is the only value that refreshes the live view; every other value shows the ended
    /// state.
    /// </summary>
    private object WorldBossStatus(params object[] objs) {
        if (CData.duplicate.GetWorldBossStatus() == 1) {
            this.SetInspireStatus();
            float fLife = this.GetWorldBossLifePercent();
            // fLife runs from 0 to 100 with two decimals, while the slider takes 0 to 1: 37.52
            // becomes 0.3752.
            this.m_sliderProgress.value = fLife / 100f;
            int iCheckMinPercent = CConfig.Config.GetBossMinPercent();
            // The bar sprite switches once the life percent is at or below the configured minimum.
            this.m_sprDamagePercent.spriteName = (fLife <= (float)iCheckMinPercent) ? "jdt5" : "j9";
            // Each reply schedules one more WorldBossEveryTurn, which requests status again and so
            // forms the polling loop. Zero life cancels any pending poll, and low life uses the
            // faster interval.
            if (this.m_sliderProgress.value == 0f) {
                this.CancelInvoke("WorldBossEveryTurn");
            } else if (this.m_sliderProgress.value <= CStageDefine.UI_BOSS_FAST_LIFE_SCALE * 10f) {
                this.Invoke("WorldBossEveryTurn", CStageDefine.UI_BOSS_CHECK_LIST_TIME_FAST);
            } else {
                this.Invoke("WorldBossEveryTurn", CStageDefine.UI_BOSS_CHECK_LIST_TIME);
            }
            this.m_labelDamagePercent.gameObject.SetActive(true);
            this.m_labelDamagePercent.text = fLife.ToString() + "%";
            int iDamage = 0;
            // First reply: damage is max minus current, so max 1,000,000 and current 750,000 shows
            // -250000. Later replies use the previous life, so 750,000 dropping to 740,000 shows
            // -10000.
            if (this.m_bFirst) {
                iDamage = CData.duplicate.GetWorldBossMaxLife() - CData.duplicate.GetWorldBossCurrentLife();
                this.m_twalphaDamage.onFinished.Clear();
                this.m_twalphaDamage.onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.OnTweenFinish)));
                this.m_bFirst = false;
            } else {
                iDamage = this.m_iWorldBossLastTurnLife - CData.duplicate.GetWorldBossCurrentLife();
            }
            this.m_iWorldBossLastTurnLife = CData.duplicate.GetWorldBossCurrentLife();
            // Zero or negative change shows nothing. The position is reset before the tween, so
            // each number starts from the same point.
            if (iDamage > 0) {
                this.m_labelDamage.transform.localPosition = this.m_vecDamageLabelInitPosition;
                this.m_labelDamage.gameObject.SetActive(true);
                this.m_labelDamage.text = "-" + iDamage.ToString();
                TweenPosition.Begin(this.m_labelDamage.gameObject, 1f, this.m_vecDamageLabelAfterPosition);
                this.m_twalphaDamage.duration = m_fConstLifeDisappearTime;
                this.m_twalphaDamage.PlayForward();
            }
            // Brings back the elements that WorldBossEnd hides, in case the boss had earlier been
            // shown as ended.
            this.m_exdragbtnSpecialInspire.gameObject.SetActive(true);
            this.m_labelInsprieCost.gameObject.SetActive(true);
            this.m_labelInsprieNum.gameObject.SetActive(true);
            this.m_goDecorateSprite.SetActive(true);
            this.m_goDeath.SetActive(false);
        } else {
            this.WorldBossEnd();
        }
        return null;
    }
    private object WorldBossInspire(params object[] objs) {
        int nStatus = CData.duplicate.GetWorldBossStatus();
        if (nStatus == 1) {
            this.SetInspireStatus();
        }
        return null;
    }
    /// <summary>
    /// Rows whose damage is zero are hidden; rows past the end of the list are left in their
    /// previous state.
    /// </summary>
    private object WorldBossDamageRank(params object[] objs) {
        int nRankCount = 0;
        int nMyDamage = 0;
        System.Collections.Generic.List<CWorldBossDamageRankSubUnitData> rankList = CData.duplicate.GetWorldBossDamageRankList();
        for (int index = 0; index < 11; index++) {
            if (index < this.m_listRankGo.Length && index < rankList.Count) {
                if (rankList[index].iDamage > 0) {
                    // The player's own damage is only found when it is inside the shown rows and
                    // above zero; otherwise the NoMyRank row appears with the player's name.
                    if (rankList[index].lUserID == CData.playerInfo.nAccountID) {
                        nMyDamage = rankList[index].iDamage;
                    }
                    this.m_listRankGo[index].SetActive(true);
                    this.m_listRankNum[index].text = rankList[index].iRank.ToString();
                    this.m_listRankName[index].text = rankList[index].strUserName;
                    this.m_listRankDamage[index].text = rankList[index].iDamage.ToString();
                    nRankCount++;
                } else {
                    this.m_listRankGo[index].SetActive(false);
                }
            }
        }
        if (nRankCount == 0) {
            this.m_goNoRankTips.SetActive(true);
        } else {
            this.m_goNoRankTips.SetActive(false);
        }
        if (nMyDamage == 0) {
            this.m_goNoMyRank.SetActive(true);
            this.m_labelMyName.text = CData.playerInfo.strPlayerName;
        } else {
            this.m_goNoMyRank.SetActive(false);
        }
        return null;
    }
    /// <summary>
    /// The normal button is grey once inspire reaches its cap. The special button also needs the
    /// VIP level and stays grey without it, whatever the inspire value.
    /// </summary>
    private void SetInspireStatus() {
        int nExcitePercent = CData.duplicate.GetWorldBossInspire();
        if (nExcitePercent >= CConfig.Config.GetWorldBossNormalInspireMaxPercent()) {
            this.m_exdragbtnNormalInspire.isGrayModel = true;
        } else {
            this.m_exdragbtnNormalInspire.isGrayModel = false;
        }
        if (CData.playerInfo.nVip >= CConfig.Config.GetWorldBossSpeicalInspireVip()) {
            if (nExcitePercent >= CConfig.Config.GetWorldBossSpecialInspireMaxPercent()) {
                this.m_exdragbtnSpecialInspire.isGrayModel = true;
            } else {
                this.m_exdragbtnSpecialInspire.isGrayModel = false;
            }
        } else {
            this.m_exdragbtnSpecialInspire.isGrayModel = true;
        }
        this.m_labelInsprieCost.text = CConfig.CString.FormatStr("world_boss_all_excite_add", new object[]{
            CConfig.Config.GetWorldBossSpecialInspireCost(),
            CConfig.Config.GetWorldBossSpecialExciteAdd()
        });
        // Integer division: an inspire value of 35 displays as 3.
        this.m_labelInsprieNum.text = CConfig.CString.FormatStr("boss_inspire", new object[]{
            nExcitePercent / 10
        });
        this.m_labelPrice.text = CConfig.Config.GetWorldBossSpecialInspireCost().ToString();
    }
    /// <summary>
    /// Truncates to two decimals rather than rounding: 3333 of 10000 gives 33.33, and 99.999% gives
    /// 99.99.
    /// </summary>
    private float GetWorldBossLifePercent() {
        float fLife = (float)CData.duplicate.GetWorldBossCurrentLife() / (float)CData.duplicate.GetWorldBossMaxLife();
        fLife = (int)(fLife * 10000f) / 100f;
        return fLife;
    }
    private void WorldBossEveryTurn() {
        CData.duplicate.QueryWorldBossStatus();
        CData.duplicate.QueryWorldBossDamageRank();
    }
    /// <summary>
    /// Resets the alpha so the next damage number is visible again; it is hooked on the first
    /// status reply.
    /// </summary>
    private void OnTweenFinish() {
        this.m_twalphaDamage.ResetToBeginning();
        this.m_labelDamage.gameObject.SetActive(false);
    }
    /// <summary>
    /// Stores the cool-down with the current server time and starts a 1-second tick; a zero or
    /// negative value hides the timer.
    /// </summary>
    private object UpdateWordlBossCDTime(params object[] objs) {
        this.m_iCDTime = CData.duplicate.GetWorldBossCDTime();
        if (this.m_iCDTime > 0) {
            this.SetWorldBossCDTime(this.m_iCDTime);
            this.m_iCDTimeTimeStamp = Utils.GetServerTimeStamp();
            this.Invoke("FreshWorldBossCDTime", 1f);
        } else {
            this.m_iCDTime = 0;
            this.SetWorldBossCDTime(this.m_iCDTime);
        }
        return null;
    }
    private void SetWorldBossCDTime(int nLeftTime) {
        if (nLeftTime <= 0) {
            this.m_goCoolTime.SetActive(false);
            return;
        }
        // Hours are only shown for 3600 seconds or more: 3700 includes an hour part, 600 does not.
        int nHours = nLeftTime / 3600;
        bool bWithHour = false;
        if (nHours > 0) {
            bWithHour = true;
        }
        this.m_goCoolTime.SetActive(true);
        this.m_labelCoolTime.text = Utils.FormatTimeBySec(nLeftTime, ":", bWithHour, false, true);
    }
    /// <summary>
    /// Example: m_iCDTime 120 with 30 seconds elapsed shows 90. At zero the fight button is enabled
    /// again, but only while the status is 1.
    /// </summary>
    private void FreshWorldBossCDTime() {
        int nTimeLeft = this.m_iCDTime - (Utils.GetServerTimeStamp() - this.m_iCDTimeTimeStamp);
        if (nTimeLeft > 0) {
            this.SetWorldBossCDTime(nTimeLeft);
            this.Invoke("FreshWorldBossCDTime", 1f);
        } else {
            this.m_iCDTime = 0;
            this.SetWorldBossCDTime(0);
            this.CancelInvoke("FreshWorldBossCDTime");
            int iStatus = CData.duplicate.GetWorldBossStatus();
            if (iStatus == 1) {
                this.m_exdragbtnFight.isGrayModel = false;
            }
        }
    }
    /// <summary>
    /// The clear dialog only opens while the fight is live and a cool-down was recorded; confirming
    /// runs ClearArenaCDTimes.
    /// </summary>
    private void OnClickClearCDTimeBtn(UnityEngine.GameObject go) {
        int iStatus = CData.duplicate.GetWorldBossStatus();
        if (iStatus == 1 && this.m_iCDTime > 0) {
            CUIPanelContral.ShowClearCDTimePanel(CConfig.Config.GetWorldBossCost(), new VoidDelegateEventHandler(this.ClearArenaCDTimes));
        }
    }
    private void ClearArenaCDTimes() {
        System.Collections.Generic.List<int> iList = new System.Collections.Generic.List<int>();
        iList.Add(903);
        CData.playerInfo.ClearCDAsk(iList);
    }
    private object WorldBossDie(params object[] objs) {
        this.WorldBossEnd();
        CUIPanelContral.ShowTipByKey("boss_die", new object[0]);
        return null;
    }
    /// <summary>
    /// Ended state: every action button is grey, the damage and timer are hidden, the percent label
    /// is left empty, and the death sprite is shown.
    /// </summary>
    private void WorldBossEnd() {
        this.m_exdragbtnClearTime.isGrayModel = true;
        this.m_exdragbtnNormalInspire.isGrayModel = true;
        this.m_exdragbtnSpecialInspire.isGrayModel = true;
        this.m_exdragbtnFight.isGrayModel = true;
        this.m_labelDamage.gameObject.SetActive(false);
        this.m_sliderProgress.value = 0f;
        this.m_goCoolTime.SetActive(false);
        this.m_labelDamagePercent.gameObject.SetActive(true);
        this.m_labelDamagePercent.text = string.Empty;
        this.m_exdragbtnSpecialInspire.gameObject.SetActive(false);
        this.m_labelInsprieCost.gameObject.SetActive(false);
        this.m_labelInsprieNum.gameObject.SetActive(false);
        this.m_goDecorateSprite.SetActive(false);
        this.m_goDeath.SetActive(true);
    }
    private void OnClickFightBtn(UnityEngine.GameObject go) {
        int nStatus = CData.duplicate.GetWorldBossStatus();
        if (nStatus == 1) {
            // The remaining time is computed from the stamp, independent of the tick. Before any
            // cool-down reply both fields are 0, so the result is negative and fighting is
            // allowed.
            int nTimeLeft = this.m_iCDTime - (Utils.GetServerTimeStamp() - this.m_iCDTimeTimeStamp);
            if (nTimeLeft <= 0) {
                if (!CData.role.HaveDuplicateAttRole()) {
                    CUIPanelContral.ShowTipByKey("not_engough_role", new object[0]);
                    return;
                }
                CData.duplicate.WorldBossFightAsk();
            } else {
                CUIPanelContral.ShowTipByKey("arena_battle_cd_time_enough", new object[0]);
            }
        }
    }
    private void OnClickNormalInspireBtn(UnityEngine.GameObject go) {
        int nStatus = CData.duplicate.GetWorldBossStatus();
        if (nStatus == 1) {
            // Normal inspire costs nMoney. Once at the cap the click does nothing, and too little
            // money opens the money purchase panel.
            if (CData.playerInfo.nMoney >= CConfig.Config.GetWorldBossNormalInspireCost()) {
                int nExcitePercent = CData.duplicate.GetWorldBossInspire();
                if (nExcitePercent < CConfig.Config.GetWorldBossNormalInspireMaxPercent()) {
                    CData.duplicate.WorldBossNormalInspire();
                }
            } else {
                CUIPanelContral.ShowMoneyBuyPanel();
            }
        }
    }
    /// <summary>
    /// Below the VIP level the click does nothing. The button is locked while a request is pending
    /// and unlocked by the success or failure event; too little nEMoney opens the pay tips panel.
    /// </summary>
    private void OnClickSpecialInspireBtn(UnityEngine.GameObject go) {
        int nStatus = CData.duplicate.GetWorldBossStatus();
        if (nStatus == 1) {
            if (CData.playerInfo.nVip >= CConfig.Config.GetWorldBossSpeicalInspireVip()) {
                if (CData.playerInfo.nEMoney >= CConfig.Config.GetWorldBossSpecialInspireCost()) {
                    int nExcitePercent = CData.duplicate.GetWorldBossInspire();
                    if (nExcitePercent < CConfig.Config.GetWorldBossSpecialInspireMaxPercent()) {
                        this.m_exdragbtnSpecialInspire.isLocked = true;
                        CData.duplicate.WorldBossSpecialInspire();
                    }
                } else {
                    CUIPanelContral.ShowPayTipsPanel(string.Empty);
                }
            }
        }
    }
    /// <summary>
    /// A failed request also unlocks the special button so it can be tried again.
    /// </summary>
    private object WorldBossExciteFail(params object[] objs) {
        CUIPanelContral.ShowTipByKey("world_boss_excite_fail", new object[0]);
        this.m_exdragbtnSpecialInspire.isLocked = false;
        return null;
    }
    private object WorldBossExciteSucc(params object[] objs) {
        CUIPanelContral.ShowTipByKey("world_boss_excite_succ", new object[0]);
        this.m_exdragbtnSpecialInspire.isLocked = false;
        return null;
    }
}
