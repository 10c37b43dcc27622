/*
 * Drives a panel for a corp boss event: a life bar and damage readout, a damage rank list, a
 * special inspire button, the fight button with its cooldown countdown, and a countdown to the
 * event's end. Awake binds child widgets and registers global event handlers. When the panel's
 * load event arrives, it sends status, inspire, rank and cooldown queries. The replies come back
 * as dispatched events whose handlers redraw from CData.duplicate. Unity Invoke timers re-poll the
 * boss status and tick the cooldown each second, while Update drives the end-time label through a
 * CTimer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class CorpBossPanel : MonoBehaviour
{
    /// <summary>
    /// Interval handed to m_timeCheck.Startup. Update only refreshes the end-time label when that
    /// timer reports a timeout, and then moves it to the next period.
    /// </summary>
    private const float UPDATE_TIME = 1;
    private const float m_fConstChangeTime = 0.2f;
    private const float m_fConstLiefChangeTime = 1f;//50->50血量变化动画时间
    private const float m_fConstLifeDisappearTime = 1.6f;//血量消失时间
    /// <summary>
    /// Number of rank rows. It sizes the four rank arrays and sets how many RankN children Awake
    /// looks up, so the prefab must contain Rank0 to Rank10.
    /// </summary>
    private const int m_iConstMaxRankCount = 11;

    /// <summary>
    /// The floating damage label is reset to this position before each tween, then moved to
    /// m_vecDamageLabelAfterPosition over m_fConstLiefChangeTime.
    /// </summary>
    private Vector3 m_vecDamageLabelInitPosition = new Vector3(-5, 100, 0);
    private Vector3 m_vecDamageLabelAfterPosition = new Vector3(-5, 150, 0);

    private CorpBossAwardPanel m_scriptCorpBossAwardPanel;

    //dps
    private UILabel m_labelDamagePercent;
    private UISlider m_sliderProgress;
    private UILabel m_labelDamage;
    private GameObject m_goCoolTime;
    private UILabel m_labelCoolTime;
    //boss信息
    private UILabel m_labelBossName;
    private ExDragButton m_exdragbtnClearTime;//清空CD按钮
    private ExDragButton m_exdragbtnSpecialInspire;//至尊鼓舞按钮
    private ExDragButton m_exdragbtnFight;//出征按钮
    private UILabel m_labelInsprieNum;
    private GameObject m_goNoRankTips;
    private GameObject m_goNoMyRank;
    private UILabel m_labelMyName;
    private UILabel m_labelPrice;
    private GameObject m_goDecorateSprite;
    private GameObject m_goDeath;
    private UILabel m_labDieDesc;
    private UILabel m_labelBossLevel;


    private GameObject m_goBattleLastTime;
    private UILabel m_labelLastTime;

    private GameObject[] m_listRankGo = new GameObject[m_iConstMaxRankCount];
    private UILabel[] m_listRankNum = new UILabel[m_iConstMaxRankCount];
    private UILabel[] m_listRankName = new UILabel[m_iConstMaxRankCount];
    private UILabel[] m_listRankDamage = new UILabel[m_iConstMaxRankCount];
    /// <summary>
    /// Boss life as of the previous status event, used to show only the damage dealt since then.
    /// </summary>
    private int m_iCorpBossLastTurnLife = 0;
    /// <summary>
    /// True until the first BEGIN status event. That first event shows all damage dealt so far and
    /// hooks the alpha tween's finish callback once.
    /// </summary>
    private bool m_bFirst = true;
    private TweenAlpha m_twalphaDamage;

    /// <summary>
    /// Server timestamp at which m_iCDTime was received. The remaining cooldown is always m_iCDTime
    /// minus the seconds elapsed since this stamp.
    /// </summary>
    private int m_iCDTimeTimeStamp = 0;
    private int m_iCDTime = 0;

    /// <summary>
    /// First activity config for the corp boss function. It is chosen in OnLoadUIComplete, and
    /// Update does nothing while it is null.
    /// </summary>
    private CFixAcitivityUnitConfig m_saveFixActivity = null;
    private CTimer m_timeCheck = null;//时间检查计时器
    /// <summary>
    /// Absolute server timestamp when the event ends, rebuilt each tick in UpdateUI and read by
    /// UpdateTime.
    /// </summary>
    private int m_nEndTimeStamp;
    /// <summary>
    /// Resolves every widget by a fixed child path, so renaming a node in the prefab breaks the
    /// lookup here. It then wires the click handlers and registers the global events. Last, it puts
    /// the panel in a blank state: empty bar, no rows, no inspire or fight button, no death sprite.
    /// </summary>
    void Awake()
    {

        Utils.AttachComponentByPath<CorpBossAwardPanel>(ref m_scriptCorpBossAwardPanel, this.transform, "CorpBossAwardPanel");
        Utils.AttachComponentByPath<UILabel>(ref m_labelDamagePercent, this.transform, "BossBattleInfoPanel/BossInfo/PanelInfo/Damage/DamagePercentLabel");
        Utils.AttachComponentByPath<UISlider>(ref m_sliderProgress, this.transform, "BossBattleInfoPanel/BossInfo/PanelInfo/Damage/ProgressBar");
        Utils.AttachComponentByPath<UILabel>(ref m_labelDamage, this.transform, "BossBattleInfoPanel/BossInfo/PanelInfo/Damage/DamageLabel");
        Utils.AttachComponentByPath<UILabel>(ref m_labelBossName, this.transform, "BossBattleInfoPanel/BossInfo/PanelInfo/LabelBossName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelPrice, this.transform, "BossBattleInfoPanel/BossInfo/PanelInfo/SpecialInspireBtn/LabelPrice");
        Utils.AttachComponentByPath<UILabel>(ref m_labelCoolTime, this.transform, "BossBattleInfoPanel/BossInfo/Time/CoolTimeLabel");
        Utils.AttachGameObjectByPath(ref m_goCoolTime, this.transform, "BossBattleInfoPanel/BossInfo/Time");
        Utils.AttachComponentByPath<ExDragButton>(ref m_exdragbtnClearTime, this.transform, "BossBattleInfoPanel/BossInfo/Time/ClearTimeBtn");
        Utils.AttachComponentByPath<ExDragButton>(ref m_exdragbtnFight, this.transform, "BossBattleInfoPanel/BossInfo/FightBtn");
        Utils.AttachComponentByPath<UILabel>(ref m_labelBossLevel, this.transform, "BossBattleInfoPanel/BossInfo/PanelInfo/LabelBossName/LabelBossLevel");
        Utils.AttachGameObjectByPath(ref m_goBattleLastTime, this.transform, "BossBattleInfoPanel/BossInfo/PanelInfo/LabelBattleLastTime");
        Utils.AttachComponentByPath<UILabel>(ref m_labelLastTime, this.transform, "BossBattleInfoPanel/BossInfo/PanelInfo/LabelBattleLastTime/txtValue");
        for (int i = 0; i < m_iConstMaxRankCount; i++)
        {
            // Each rank row starts hidden and is shown only by CorpBossDamageRank when its entry
            // has damage.
            m_listRankGo[i] = transform.FindChild("BossBattleInfoPanel/RankList/Rank" + i.ToString()).gameObject;
            m_listRankNum[i] = transform.FindChild("BossBattleInfoPanel/RankList/Rank" + i.ToString() + "/RankLabel").GetComponent<UILabel>();
            m_listRankName[i] = transform.FindChild("BossBattleInfoPanel/RankList/Rank" + i.ToString() + "/NameLabel").GetComponent<UILabel>();
            m_listRankDamage[i] = transform.FindChild("BossBattleInfoPanel/RankList/Rank" + i.ToString() + "/DamageLabel").GetComponent<UILabel>();
            m_listRankGo[i].SetActive(false);
        }
        m_goNoRankTips = transform.FindChild("BossBattleInfoPanel/RankList/NoRankTipsLabel").gameObject;
        m_goNoMyRank = transform.FindChild("BossBattleInfoPanel/RankList/NoMyRank").gameObject;
        m_labelMyName = transform.FindChild("BossBattleInfoPanel/RankList/NoMyRank/NameLabel").GetComponent<UILabel>();

        //Partical
        Transform panelPartical = transform.FindChild("BossBattleInfoPanel/BossInfo/PanelInfo");
        m_exdragbtnSpecialInspire = panelPartical.FindChild("SpecialInspireBtn").GetComponent<ExDragButton>();
        m_labelInsprieNum = panelPartical.FindChild("LabelInsprieNum/txtValue").GetComponent<UILabel>();
        m_twalphaDamage = panelPartical.FindChild("Damage/DamageLabel").GetComponent<TweenAlpha>();
        m_goDecorateSprite = panelPartical.FindChild("DecorateSprite").gameObject;

        m_goDeath = panelPartical.transform.FindChild("DeathSprite").gameObject;
        m_labDieDesc = m_goDeath.transform.FindChild("Label").GetComponent<UILabel>();
        if (null != m_labDieDesc)
            m_labDieDesc.text = CConfig.CString.FormatStr("boss_die_desc");

        UIEventListener.Get(transform.FindChild("BossBattleInfoPanel/BossInfo/PanelInfo/AwardBtn").gameObject).onClick = OnClickAwardBtn;
        UIEventListener.Get(transform.FindChild("BossBattleInfoPanel/sprBackground/BtnReturn").gameObject).onClick = OnClickReturnBtn;
        UIEventListener.Get(m_exdragbtnClearTime.gameObject).onClick = OnClickClearCDTimeBtn;
        UIEventListener.Get(m_exdragbtnFight.gameObject).onClick = OnClickFightBtn;
        UIEventListener.Get(m_exdragbtnSpecialInspire.gameObject).onClick = OnClickSpecialInspireBtn;

        // Every event registered here is unregistered in OnDestroy with the same handler. Keep the
        // two lists in step, or the dispatcher will keep calling a destroyed panel.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);

        EventDispatcher.GameWorld.Regist("CorpBossStatus", CorpBossStatus);
        EventDispatcher.GameWorld.Regist("CorpBossInspire", CorpBossInspire);
        EventDispatcher.GameWorld.Regist("CorpBossDamageRank", CorpBossDamageRank);
        EventDispatcher.GameWorld.Regist("updateWorldBossCDTime", UpdateCorpBossCDTime);
        EventDispatcher.GameWorld.Regist("CorpBossDie", CorpBossDie);
        EventDispatcher.GameWorld.Regist("CorpBossExciteFail", CorpBossExciteFail);
        EventDispatcher.GameWorld.Regist("CorpBossExciteSucc", CorpBossExciteSucc);

        m_sliderProgress.value = 0;
        m_labelDamage.gameObject.SetActive(false);
        m_iCorpBossLastTurnLife = 0;
        m_iCDTimeTimeStamp = 0;
        m_bFirst = true;
        m_goNoRankTips.SetActive(false);
        m_goNoMyRank.SetActive(false);
        m_exdragbtnSpecialInspire.gameObject.SetActive(false);
        m_exdragbtnFight.gameObject.SetActive(false);
        m_labelInsprieNum.text = string.Empty;
        m_goDeath.SetActive(false);
        m_goCoolTime.SetActive(false);
        m_labelBossLevel.text = string.Empty;
        m_labelLastTime.text = string.Empty;

    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);

        EventDispatcher.GameWorld.UnRegist("CorpBossStatus", CorpBossStatus);
        EventDispatcher.GameWorld.UnRegist("CorpBossInspire", CorpBossInspire);
        EventDispatcher.GameWorld.UnRegist("CorpBossDamageRank", CorpBossDamageRank);
        EventDispatcher.GameWorld.UnRegist("updateWorldBossCDTime", UpdateCorpBossCDTime);
        EventDispatcher.GameWorld.UnRegist("CorpBossDie", CorpBossDie);
        EventDispatcher.GameWorld.UnRegist("CorpBossExciteFail", CorpBossExciteFail);
        EventDispatcher.GameWorld.UnRegist("CorpBossExciteSucc", CorpBossExciteSucc);
    }

    /// <summary>
    /// Hides the boss avatar whenever the panel is disabled. ShowRoleModel shows it again on the
    /// show or update events.
    /// </summary>
    void OnDisable()
    {
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle");
    }

    /// <summary>
    /// Runs only for this panel's UI id. It sends the three boss queries and the cooldown query,
    /// and their replies arrive later as CorpBossStatus, CorpBossInspire, CorpBossDamageRank and
    /// updateWorldBossCDTime events. The CTimer is created once and reused if the panel loads
    /// again.
    /// </summary>
    object OnLoadUIComplete(params object[] objs)
    {
        int iUIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (iUIID != (int)EUIPanelType.UIPANLE_WORLD_BOSS)
        {
            return null;
        }
        List<CFixAcitivityUnitConfig> listConfigData = CConfig.fixActivity.GetActivityByFunOpenID(CFunOpenConfig.FUN_TYPE_CORP_BOSS);
        // When no activity config exists, m_saveFixActivity stays null and the end-time countdown
        // never runs.
        if (listConfigData.Count > 0)
        {
            m_saveFixActivity = listConfigData[0];
        }

        CData.duplicate.QueryCorpBossStatus();
        CData.duplicate.QueryCorpBossInspire();
        CData.duplicate.QueryCorpBossDamageRank();

        if (m_timeCheck == null)
        {
            m_timeCheck = new CTimer();
            m_timeCheck.Startup(UPDATE_TIME);
        }
        QueryCorpBossCDTime();

        m_scriptCorpBossAwardPanel.InitCorpBossAward();

        m_scriptCorpBossAwardPanel.HidePanel();
        // First pass on the inspire button, from VIP level alone. SetInspireStatus refines it
        // later with the current inspire amount.
        if (CData.playerInfo.nVip >= CConfig.Config.nCorpInspireAskVip)
        {
            m_exdragbtnSpecialInspire.isGrayModel = false;
            m_exdragbtnSpecialInspire.isEnabled = true;
        }
        else
        {
            m_exdragbtnSpecialInspire.isGrayModel = true;
            m_exdragbtnSpecialInspire.isEnabled = false;
        }
        m_labelPrice.text = CConfig.Config.nCorpInspireCost.ToString();
        UpdateCorpBossInfo();
        return null;
    }

    /// <summary>
    /// Asks for the corp boss cooldown only. The answer is handled by UpdateCorpBossCDTime through
    /// the updateWorldBossCDTime event.
    /// </summary>
    public void QueryCorpBossCDTime()
    {
        List<int> CDTypeList = new List<int>();
        CDTypeList.Add((int)CDType.CD_TYPE_CORP_BOSS);
        CData.playerInfo.QueryCDInfo(CDTypeList);
    }

    object OnShowUIEvent(params object[] objs)
    {
        int iUIID = EventDispatcher.GetParamValue<int>(0, objs);
        if(iUIID == (int)EUIPanelType.UIPANLE_WORLD_BOSS)
        {
            ShowRoleModel();
        }
        return null;
    }

    object OnUpdateUI(params object[] objs)
    {
        int iUIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (iUIID == (int)EUIPanelType.UIPANLE_WORLD_BOSS)
        {
            ShowRoleModel();
        }
        return null;
    }

    /// <summary>
    /// Clears the name first, so a missing duplicate id, monster list or monster entry leaves the
    /// name label blank. The boss shown is the first monster listed for the duplicate, with its
    /// level wrapped in a color format.
    /// </summary>
    void UpdateCorpBossInfo()
    {
        m_labelBossName.text = string.Empty;
        int iDuplicateID = CData.duplicate.GetCorpBossDuplicateID();
        if(iDuplicateID > 0)
        {
            List<CMonsterTypeUnitConfig> listConfigData = CConfig.MonsterType.GetMonsterInDuplicateData(iDuplicateID);
            if(listConfigData != null && listConfigData.Count > 0)
            {
                int iMonsterID = listConfigData[0].nMonsterID;
                CMonsterDataUnitConfig monsterConfigData = CConfig.MonsterData.GetMonsterTypeByID(iMonsterID);
                if(monsterConfigData != null)
                {
                    m_labelBossName.text = monsterConfigData.strName;
                    m_labelBossLevel.text = Utils.FormatString(CommonDefine.STR_COL_MATERAL_WARRING, CConfig.CString.FormatStr("comm_level_en", monsterConfigData.nLevel));
                }
            }
        }
    }

    /// <summary>
    /// A model id of zero or less means no model is configured, and no avatar event is sent.
    /// </summary>
    void ShowRoleModel()
    {
        int iBossModelID = CConfig.Config.nCropBossModel;
        if (iBossModelID > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleWorldBoss", iBossModelID);
        }
    }

    public void OnClickReturnBtn(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(base.gameObject);
    }

    void OnClickAwardBtn(GameObject go)
    {
        m_scriptCorpBossAwardPanel.ShowPanel();
    }

    /// <summary>
    /// Handles each status reply. While the boss is in BEGIN, it redraws the life bar and percent,
    /// schedules the next poll and floats the damage dealt since the previous reply. For any other
    /// status it switches the panel to the ended layout.
    /// </summary>
    object CorpBossStatus(params object[] objs)
    {
        int iCorpBossStatus = CData.duplicate.GetCorpBossStatus();
        if(iCorpBossStatus == (int)CorpBossStatusType.CORP_BOSS_STATUS_BEGIN) //显示界面
        {
            SetInspireStatus();
            float fLifePercent = GetCorpBossLifePercent();
            // The percent runs from 0 to 100, while the slider expects 0 to 1, for example 33.33
            // becomes 0.3333.
            m_sliderProgress.value = fLifePercent/100;
            // With no life left, pending polls are cancelled. Otherwise the next CorpBossEveryTurn
            // is scheduled, using UI_BOSS_CHECK_LIST_TIME above the life threshold and
            // UI_BOSS_CHECK_LIST_TIME_FAST at or below it. Each poll sends a query whose reply
            // comes back here, which keeps the loop going.
            if (m_sliderProgress.value == 0)
            {
                CancelInvoke("CorpBossEveryTurn");
            }
            else if (m_sliderProgress.value > CStageDefine.UI_BOSS_FAST_LIFE_SCALE * 10)
            {
                Invoke("CorpBossEveryTurn", CStageDefine.UI_BOSS_CHECK_LIST_TIME);
            }
            else
            {
                Invoke("CorpBossEveryTurn", CStageDefine.UI_BOSS_CHECK_LIST_TIME_FAST);
            }
            m_labelDamagePercent.gameObject.SetActive(true);
            this.m_labelDamagePercent.text = fLifePercent.ToString() + "%";
            int iTurnDamage = 0;
            // Example: max life 10000 and a first reply of 7000 shows -3000. A next reply of 6500
            // then shows -500. If life is unchanged or higher, nothing floats.
            if (m_bFirst == true)
            {
                iTurnDamage = CData.duplicate.GetCorpBossMaxLife() - CData.duplicate.GetCorpBossCurrentLife();
                // Clearing before adding keeps OnTweenFinish from being attached more than once.
                m_twalphaDamage.onFinished.Clear();
                m_twalphaDamage.onFinished.Add(new EventDelegate(OnTweenFinish));
                m_bFirst = false;
            }
            else
            {
                iTurnDamage = m_iCorpBossLastTurnLife - CData.duplicate.GetCorpBossCurrentLife();
            }
            m_iCorpBossLastTurnLife = CData.duplicate.GetCorpBossCurrentLife();
            if(iTurnDamage > 0)
            {
                // Resets the position before starting the tween, so each new hit floats up from
                // the same start point.
                m_labelDamage.transform.localPosition = m_vecDamageLabelInitPosition;
                m_labelDamage.gameObject.SetActive(true);
                m_labelDamage.text = "-" + iTurnDamage.ToString();

                TweenPosition.Begin(m_labelDamage.gameObject, m_fConstLiefChangeTime, m_vecDamageLabelAfterPosition);
                m_twalphaDamage.duration = m_fConstLifeDisappearTime;
                m_twalphaDamage.PlayForward();
            }
            m_exdragbtnSpecialInspire.gameObject.SetActive(true);
            m_labelInsprieNum.gameObject.SetActive(true);
            m_goDecorateSprite.SetActive(true);
            m_goDeath.SetActive(false);
        }
        else //不显示界面
        {
            CorpBossEnd();
        }
        
        return null;
    }

    object CorpBossInspire(params object[] objs)
    {
        int iCorpBossStatus = CData.duplicate.GetCorpBossStatus();
        if (iCorpBossStatus == (int)CorpBossStatusType.CORP_BOSS_STATUS_BEGIN) //显示界面
        {
            SetInspireStatus();
        }
        return null;
    }

    /// <summary>
    /// Fills up to 11 rows from the server rank list and counts the rows that show damage. It also
    /// finds the local player's damage by matching account id. Rows past the end of the list are
    /// left as they were.
    /// </summary>
    object CorpBossDamageRank(params object[] objs)
    {
        int iCount = 0;
        int iMyDamage = 0;
        List<CCorpBossDamageRankSubUnitData> listData = CData.duplicate.GetCorpBossDamageRankList();
        for(int i = 0; i < m_iConstMaxRankCount; ++i)
        {
            if(i < m_listRankGo.Length && i < listData.Count)
            {
                if(listData[i].iDamage > 0)
                {
                    if(listData[i].lUserID == CData.playerInfo.nAccountID)
                    {
                        iMyDamage = listData[i].iDamage;
                    }
                    m_listRankGo[i].SetActive(true);
                    m_listRankNum[i].text = listData[i].iRank.ToString();
                    m_listRankName[i].text = listData[i].strUserName;
                    m_listRankDamage[i].text = listData[i].iDamage.ToString();
                    iCount++;
                }
                else
                {
                    m_listRankGo[i].SetActive(false);
                }
            }
        }
        // The no-rank tip shows only when no entry has damage above zero.
        if(iCount == 0)
        {
            m_goNoRankTips.SetActive(true);
        }
        else
        {
            m_goNoRankTips.SetActive(false);
        }
        // When the player is not among the listed entries with damage, the player's own name is
        // shown in the separate no-rank row.
        if(iMyDamage == 0)
        {
            m_goNoMyRank.SetActive(true);
            m_labelMyName.text = CData.playerInfo.strPlayerName;
        }
        else
        {
            m_goNoMyRank.SetActive(false);
        }
        return null;
    }

    /// <summary>
    /// The inspire button is enabled only when the VIP level meets the requirement and the current
    /// inspire is below the configured maximum. The label gets the inspire value divided by 10 with
    /// integer division, for example 250 becomes 25.
    /// </summary>
    void SetInspireStatus()
    {
        int iCorpBossInspire = CData.duplicate.GetCorpBossInspire();
        if (CData.playerInfo.nVip >= CConfig.Config.nCorpInspireAskVip)
        {
            if (iCorpBossInspire >= CConfig.Config.nCorpInspireMaxPercent)
            {
                this.m_exdragbtnSpecialInspire.isGrayModel = true;
                this.m_exdragbtnSpecialInspire.isEnabled = false;
            }
            else
            {
                this.m_exdragbtnSpecialInspire.isGrayModel = false;
                this.m_exdragbtnSpecialInspire.isEnabled = true;
            }
        }
        else
        {
            this.m_exdragbtnSpecialInspire.isGrayModel = true;
            this.m_exdragbtnSpecialInspire.isEnabled = false;
        }
        string strBuff = CConfig.CString.FormatStr("boss_inspire", iCorpBossInspire/10);
        string strBuff2 = CConfig.CString.GetStr("tips_corp_boss_excite_add");
        this.m_labelInsprieNum.text = Utils.FormatString(strBuff, strBuff2);
        m_labelPrice.text = CConfig.Config.nCorpInspireCost.ToString();
    }

    /// <summary>
    /// Returns the remaining life as a percent, cut to two decimals by truncation, not rounding.
    /// For example 3333 of 10000 gives 0.3333, then 3333, then 33.33.
    /// </summary>
    float GetCorpBossLifePercent()
    {
        float fPrecent = (float)CData.duplicate.GetCorpBossCurrentLife() / (float)CData.duplicate.GetCorpBossMaxLife();
        fPrecent = (int)(fPrecent * 10000) / (float)100;
        return fPrecent;
    }

    /// <summary>
    /// Called by Invoke from CorpBossStatus. It only sends queries, and the redraw happens when
    /// their replies are dispatched.
    /// </summary>
    void CorpBossEveryTurn()
    {
        //刷新血量
        CData.duplicate.QueryCorpBossStatus();
        CData.duplicate.QueryCorpBossDamageRank();
    }

    /// <summary>
    /// Runs at the end of the alpha tween: it rewinds the tween so the next hit can play it again,
    /// and hides the damage label.
    /// </summary>
    void OnTweenFinish()
    {
        m_twalphaDamage.ResetToBeginning();
        m_labelDamage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the remaining cooldown seconds and the server time they were received. It then starts
    /// a one-second tick chain in FreshCorpBossCDTime. A zero or negative value shows the fight
    /// button right away.
    /// </summary>
    object UpdateCorpBossCDTime(params object[] objs)
    {
        this.m_iCDTime = CData.duplicate.GetCorpBossCDTime();
        if (this.m_iCDTime > 0)
        {
            SetCorpBossCDTime(m_iCDTime);
            this.m_iCDTimeTimeStamp = (int)Utils.GetServerTimeStamp();
            Invoke("FreshCorpBossCDTime", 1f);
        }
        else
        {
            this.m_iCDTime = 0;
            SetCorpBossCDTime(0);
        }
        return null;
    }

    /// <summary>
    /// Hours are shown only from 3600 seconds on, for example 3700 gives nHour 1 and the hour part
    /// is shown, while 3599 shows no hours. A positive time swaps the fight button for the
    /// countdown, and zero or less swaps them back.
    /// </summary>
    void SetCorpBossCDTime(int nLeftTime)
    {
        if (nLeftTime <= 0)
        {
            Utils.SetActiveSafety(m_exdragbtnFight, true);
            Utils.SetActiveSafety(m_goCoolTime, false);
        }
        else
        {
            int nHour = nLeftTime / 3600;
            bool bHourShow = false;
            if (nHour > 0)
            {
                bHourShow = true;
            }

            Utils.SetActiveSafety(m_exdragbtnFight, false);
            Utils.SetActiveSafety(m_goCoolTime, true);
            m_labelCoolTime.text = Utils.FormatTimeBySec(nLeftTime, ":", bHourShow);
        }
    }

    /// <summary>
    /// The time left is taken from the server clock instead of counting ticks, so a late Invoke
    /// does not make it drift. Example: 90 seconds received at stamp 1000 shows 60 at stamp 1030.
    /// The method schedules itself each second until the time runs out.
    /// </summary>
    void FreshCorpBossCDTime()
    {
        int iDurationTime = (int)Utils.GetServerTimeStamp() - m_iCDTimeTimeStamp;
        int iLeftTime = m_iCDTime - iDurationTime;

        if (iLeftTime > 0)
        {
            SetCorpBossCDTime(iLeftTime);
            Invoke("FreshCorpBossCDTime", 1f);
        }
        else
        {
            this.m_iCDTime = 0;
            SetCorpBossCDTime(0);
            CancelInvoke("FreshCorpBossCDTime");
            // Un-grays the fight button only if the event is still running when the cooldown ends.
            int iCorpBossStatus = CData.duplicate.GetCorpBossStatus();
            if (iCorpBossStatus == (int)CorpBossStatusType.CORP_BOSS_STATUS_BEGIN)
            {
                m_exdragbtnFight.isGrayModel = false;
            }
        }
    }

    /// <summary>
    /// The confirm panel opens only during BEGIN with a cooldown pending. It shows the configured
    /// clear cost, and the clear request is sent only if the player confirms.
    /// </summary>
    void OnClickClearCDTimeBtn(GameObject go)
    {
        int iCorpBossStatus = CData.duplicate.GetCorpBossStatus();
        if (iCorpBossStatus == (int)CorpBossStatusType.CORP_BOSS_STATUS_BEGIN)
        {
            if (m_iCDTime > 0)
            {
                CUIPanelContral.ShowClearCDTimePanel(CConfig.Config.nClearCorpBossCDTimeCost, ClearArenaCDTimes);
            }
        }
    }

    /// <summary>
    /// Sends the clear request for the corp boss cooldown type. The new cooldown is expected to
    /// come back through the cooldown event.
    /// </summary>
    void ClearArenaCDTimes()
    {
        List<int> CDTypeList = new List<int>();
        CDTypeList.Add((int)CDType.CD_TYPE_CORP_BOSS);
        CData.playerInfo.ClearCDAsk(CDTypeList);
    }

    object CorpBossDie(params object[] objs)
    {
        CorpBossEnd();
        CUIPanelContral.ShowTipByKey("tips_corp_boss_kill_success");
        return null;
    }

    /// <summary>
    /// Ended layout, used both when a status reply is not BEGIN and when the boss dies. It disables
    /// and hides the action buttons, empties the bar to 0%, hides the inspire info and shows the
    /// death sprite.
    /// </summary>
    void CorpBossEnd()
    {
        m_exdragbtnClearTime.gameObject.SetActive(false);
        this.m_exdragbtnSpecialInspire.isGrayModel = true;
        this.m_exdragbtnSpecialInspire.isEnabled = false;
        m_exdragbtnFight.isGrayModel = true;
        m_exdragbtnFight.isEnabled = false;
        m_labelDamage.gameObject.SetActive(false);
        m_sliderProgress.value = 0;
        m_goCoolTime.SetActive(false);
        m_labelDamagePercent.gameObject.SetActive(true);
        m_labelDamagePercent.text = "0%";
        m_exdragbtnSpecialInspire.gameObject.SetActive(false);
        m_labelInsprieNum.gameObject.SetActive(false);
        m_goDecorateSprite.SetActive(false);
        m_goDeath.SetActive(true);
        Utils.SetActiveSafety(m_exdragbtnFight, false);
        Utils.SetActiveSafety(m_goCoolTime, false);
    }

    /// <summary>
    /// Checks the cooldown again from the stored fields, so it never relies on the button's
    /// visibility. If no cooldown was ever received, both fields are zero and the fight is allowed.
    /// The request is sent only if the player has a role able to join the duplicate.
    /// </summary>
    void OnClickFightBtn(GameObject go)
    {
        int iCorpBossStatus = CData.duplicate.GetCorpBossStatus();
        if (iCorpBossStatus == (int)CorpBossStatusType.CORP_BOSS_STATUS_BEGIN)
        {
            int iLeftTime = m_iCDTime - ((int)Utils.GetServerTimeStamp() - m_iCDTimeTimeStamp);
            if(iLeftTime <= 0)
            {
                if (!CData.role.HaveDuplicateAttRole())
                {
                    CUIPanelContral.ShowTipByKey("not_engough_role");
                    return;
                }
                CData.duplicate.CorpBossFightAsk();
            }
            else
            {
                CUIPanelContral.ShowTipByKey("arena_battle_cd_time_enough");
            }
        }
    }

    /// <summary>
    /// Checks VIP level first, then money. Not enough money opens the pay tips panel, and at the
    /// inspire maximum the click does nothing. Before the request, the button is disabled so it
    /// can't be sent twice, and the success or fail handler below decides the button's next state.
    /// </summary>
    void OnClickSpecialInspireBtn(GameObject go)
    {
        int iCorpBossStatus = CData.duplicate.GetCorpBossStatus();
        if (iCorpBossStatus == (int)CorpBossStatusType.CORP_BOSS_STATUS_BEGIN)
        {
            if (CData.playerInfo.nVip < CConfig.Config.nCorpInspireAskVip)
            {
                CUIPanelContral.ShowTipByKey("vip_not_engough");
                return;
            }
            if (CData.playerInfo.nEMoney >= CConfig.Config.nCorpInspireCost)
            {
                int iCorpBossInspire = CData.duplicate.GetCorpBossInspire();
                if (iCorpBossInspire < CConfig.Config.nCorpInspireMaxPercent)
                {
                    this.m_exdragbtnSpecialInspire.isGrayModel = true;
                    this.m_exdragbtnSpecialInspire.isEnabled = false;
                    CData.duplicate.CorpBossSpecialInspire();
                }
            }
            else
            {
                CUIPanelContral.ShowPayTipsPanel(string.Empty);
            }
        }
    }

    /// <summary>
    /// On a failed inspire, re-enables the button so the player can retry.
    /// </summary>
    object CorpBossExciteFail(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("world_boss_excite_fail");
        this.m_exdragbtnSpecialInspire.isGrayModel = false;
        this.m_exdragbtnSpecialInspire.isEnabled = true;
        return null;
    }

    /// <summary>
    /// On success, the button stays disabled until SetInspireStatus, run on the next status or
    /// inspire reply, checks the new inspire amount.
    /// </summary>
    object CorpBossExciteSucc(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("world_boss_excite_succ");
        this.m_exdragbtnSpecialInspire.isGrayModel = true;
        this.m_exdragbtnSpecialInspire.isEnabled = false;
        return null;
    }

    /// <summary>
    /// Runs only after OnLoadUIComplete has created the timer and found an activity config. It
    /// redraws at most once per UPDATE_TIME.
    /// </summary>
    void Update()
    {   
        if (m_saveFixActivity != null && m_timeCheck != null && m_timeCheck.IsTimeOut())
        {
            UpdateUI();
            m_timeCheck.ToNextTime();
        }
    }

    /// <summary>
    /// Builds the end time as the stamp of today's server-date midnight, plus the activity's
    /// nStartTime, plus nCorpAdvanceTime. A negative midnight stamp skips the update, and outside
    /// BEGIN the label is left unchanged.
    /// </summary>
    void UpdateUI()
    {
        int iCorpBossStatus = CData.duplicate.GetCorpBossStatus();
        if (iCorpBossStatus == (int)CorpBossStatusType.CORP_BOSS_STATUS_BEGIN)
        {
            int nTimeStamp = 0;
            DateTime dtNowTime = Utils.GetServerTime();
            DateTime nowdate = new DateTime(dtNowTime.Year, dtNowTime.Month, dtNowTime.Day);
            nTimeStamp = Utils.GetTimeStamp(nowdate);
            if(nTimeStamp < 0)
            {
                return;
            }

            int nEndTime = nTimeStamp + m_saveFixActivity.nStartTime + CConfig.Config.nCorpAdvanceTime;
            m_nEndTimeStamp = nEndTime;
            UpdateTime();
        }
    }

    /// <summary>
    /// Shows the remaining time in red while it is above zero. From zero on, it shows the timeout
    /// string in gray.
    /// </summary>
    void UpdateTime()
    {
        int nTimeNow = (int)Utils.GetServerTimeStamp();
        int nRemainTime = m_nEndTimeStamp - nTimeNow;

        if (nRemainTime > 0)
        {
            m_labelLastTime.text = Utils.FormatString("[ff3131]", Utils.FormatMinuteTimeBySec(nRemainTime, true));
        }
        else
        {
            m_labelLastTime.text = Utils.FormatString("[747474]", CConfig.CString.GetStr("task_timeout"));
        }
    }
}
