/*
 * Drives the boss challenge panel. Awake looks up child widgets by path, wires click handlers and
 * registers six game-world events, and OnDestroy removes the same six. When the load-complete
 * event names this panel's UI ID, it grays the buttons, fills the award slots and time labels, and
 * then sends the boss data and damage queries. The QueryRoleBossInitData handler then sets button
 * states from fight counts and rebuilds the buff section, and the MyBossDamageInfo handler marks
 * the awards the player's damage share has reached. GetLeftFightTimes also writes its result into
 * the child BossPanelBuff, whose buff clicks depend on it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossPanel : MonoBehaviour
{
    /// <summary>
    /// Number of award slots, found in Awake as Award0 to Award4 under MainPanel/Left.
    /// </summary>
    private const int MAX_AWARD_AMOUNT = 5;
    private GameObject m_myDamagePanel;
    private GameObject m_damageRankPanel;

    private UILabel m_labelTime;
    private UILabel m_labelActivity;
    private ExDragButton m_exdragBtnMyDamage;
    private ExDragButton m_exdragBtnFight;
    private UILabel m_labelFightTimes;
    private BossPanelBuff m_scriptBuff;
    /// <summary>
    /// Filled in slot order, so index j lines up with the j-th entry of the level's award list in
    /// both OnLoadUIComplete and OnBossMyDamage.
    /// </summary>
    private List<BossAward> m_listBossAward = new List<BossAward>();
    private ExButton btnHelp;

    private ExDragButton m_exdragAddTimesBtn;

    void Awake()
    {
        // Each lookup assumes the child path exists; if it does not, the chained gameObject or
        // GetComponent call throws.
        m_myDamagePanel = transform.FindChild("MyDamagePanel").gameObject;
        m_damageRankPanel = transform.FindChild("DamageRankPanel").gameObject;

        for (int i = 0; i < MAX_AWARD_AMOUNT; i++)
        {
            m_listBossAward.Add(transform.FindChild("MainPanel/Left/Award" + i).GetComponent<BossAward>());
        }

        m_labelTime = transform.FindChild("MainPanel/Time/TimeLabel").GetComponent<UILabel>();
        m_labelActivity = transform.FindChild("MainPanel/Time/ActivityLabel").GetComponent<UILabel>();
        m_exdragBtnFight = transform.FindChild("MainPanel/FightButton").GetComponent<ExDragButton>();
        m_exdragBtnMyDamage = transform.FindChild("MainPanel/Left/DamageButton").GetComponent<ExDragButton>();
        m_labelFightTimes = transform.FindChild("MainPanel/FightTimes/FightTimesLabel").GetComponent<UILabel>();
        m_scriptBuff = transform.FindChild("MainPanel/Buff").GetComponent<BossPanelBuff>();

        UIEventListener.Get(m_exdragBtnFight.gameObject).onClick = OnClickFightBtn;
        UIEventListener.Get(m_exdragBtnMyDamage.gameObject).onClick = OnClickDamageBtn;
        UIEventListener.Get(transform.FindChild("MainPanel/Left/RankButton").gameObject).onClick = OnClickRankBtn;
        btnHelp = transform.FindChild("MainPanel/HelpSprite").GetComponent<ExButton>();
        btnHelp.onClick.Add(new EventDelegate(onBtnHelpClick));

        m_exdragAddTimesBtn = transform.FindChild("MainPanel/FightTimes/AddTimesBtn").GetComponent<ExDragButton>();
        UIEventListener.Get(m_exdragAddTimesBtn.gameObject).onClick = OnClickAddFightTimes;

        // Registered in Awake and removed in OnDestroy with the same delegates, so the panel still
        // receives these events while it is inactive.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("QueryRoleBossInitData", UpdateRoleBossInitData);
        EventDispatcher.GameWorld.Regist("QueryRoleBossData", UpdateRoleBossData);
        EventDispatcher.GameWorld.Regist("MyBossDamageInfo", OnBossMyDamage);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("QueryRoleBossInitData", UpdateRoleBossInitData);
        EventDispatcher.GameWorld.UnRegist("QueryRoleBossData", UpdateRoleBossData);
        EventDispatcher.GameWorld.UnRegist("MyBossDamageInfo", OnBossMyDamage);
    }

    /// <summary>
    /// Hides the single role avatar whenever the panel is disabled, the counterpart of
    /// ShowRoleModel.
    /// </summary>
    void OnDisable()
    {
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle");
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        // These events are broadcast for every UI; parameter 0 is a UI ID, and only this panel's
        // ID is handled.
        int iUIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (iUIID != CUIIDDefine.UI_BOSS_PANEL_ID)
            return null;
        m_myDamagePanel.SetActive(false);
        m_damageRankPanel.SetActive(false);
        // Buttons start gray and stay that way until InitRoleBossData runs with fresh counts.
        m_exdragBtnMyDamage.isGrayModel = true;
        m_exdragBtnFight.isGrayModel = true;
        m_exdragBtnMyDamage.isGrayModel = true;

        List<CAwardUnitConfig> listAward = CConfig.Award.GetBossAwardList(CData.playerInfo.nLev);
        int i = 0;
        // The award list for the player's level can hold at most MAX_AWARD_AMOUNT entries, because
        // its index is used directly on m_listBossAward.
        for (; i < listAward.Count; i++)
        {
            m_listBossAward[i].SetAwardInfo(listAward[i]);
        }
        // Slots with no award are hidden; for example, with 3 awards, slots 3 and 4 are turned
        // off.
        for (int j = i; j < MAX_AWARD_AMOUNT; j++)
        {
            m_listBossAward[j].gameObject.SetActive(false);
        }

        // Begin and end are seconds from midnight. For example, 43200 and 46800 become "12 : 00-13
        // : 00".
        m_labelTime.text = CConfig.CString.GetStr("boss_every_day") +
                            GetTimeString(CConfig.Config.GetBossBeginTime()) + "-" + GetTimeString(CConfig.Config.GetBossEndTime());

        if (Utils.CheckBossActivity())
            m_labelActivity.text = CConfig.CString.FormatStr("boss_activity");
        else
            m_labelActivity.text = CConfig.CString.FormatStr("boss_no_activity");

        #region 查询
        // Results arrive later through the events registered in Awake, not as return values.
        CData.duplicate.QueryRoleBossData();
        CData.duplicate.QueryMyBossDamage();
        #endregion

        return null;
    }

    private object OnShowUIEvent(params object[] objs)
    {
        int iUIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (iUIID == CUIIDDefine.UI_BOSS_PANEL_ID)
            ShowRoleModel();

        return null;
    }

    private object OnUpdateUI(params object[] objs)
    {
        int iUIID = EventDispatcher.GetParamValue<int>(0, objs);
        if (iUIID == CUIIDDefine.UI_BOSS_PANEL_ID)
            ShowRoleModel();

        return null;
    }

    private void ShowRoleModel()
    {
        // Sends the configured boss model ID so the avatar shows the boss rather than the player's
        // role.
        EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleBoss", CConfig.Config.GetBossModelID());
    }

    /// <summary>
    /// Derives every button state from the remaining fight count, the raw fought count and the VIP
    /// purchase cap.
    /// </summary>
    private void InitRoleBossData()
    {
        int iCanFightTimes = GetLeftFightTimes();

        #region 可挑战次数
        m_labelFightTimes.text = CConfig.CString.FormatStr("boss_today_fight_times", iCanFightTimes);
        #endregion

        #region 挑战Boss按钮
        if (Utils.CheckBossActivity())
        {
            if (iCanFightTimes > 0)
            {
                m_exdragBtnFight.isGrayModel = false;
            }
            else
            {
                m_exdragBtnFight.isGrayModel = true;
            }
        }
        else
        {
            m_exdragBtnFight.isGrayModel = true;
        }
        #endregion

        #region 我的伤害按钮
        // 挑战次数为0不能打开我的伤害面板
        if (CData.duplicate.m_iRoleBossFightTimes == 0)
        {
            m_exdragBtnMyDamage.isGrayModel = true;
        }
        else
        {
            m_exdragBtnMyDamage.isGrayModel = false;
        }
        #endregion

        #region 增加次数按钮
        CFunConfigUnitConfig funConfig = Utils.GetHeroVipFunConfigUnit(3013);

        if (Utils.CheckBossActivity())
        {
            // Without a VIP config row for 3013 nothing can be bought, as the click handler shows.
            if (funConfig == null || CData.duplicate.m_iRoleBossBuyTimes >= funConfig.nFunTimes)
            {
                m_exdragAddTimesBtn.isGrayModel = true;
            }
            else
            {
                m_exdragAddTimesBtn.isGrayModel = false;
            }
        }
        else
        {
            m_exdragAddTimesBtn.isGrayModel = true;
        }
        #endregion
    }

    #region 角色BOSS事件响应
    private object UpdateRoleBossData(params object[] objs)
    {
        // Shows the purchase-success tip every time this event fires, then asks for fresh data so
        // the counts update.
        CUIPanelContral.ShowTipByKey("buySuccess");

        #region 查询
        CData.duplicate.QueryRoleBossData();
        #endregion

        return null;
    }

    private object UpdateRoleBossInitData(params object[] objs)
    {
        InitRoleBossData();
        m_scriptBuff.InitBossBuff();
        return null;
    }
    #endregion

    #region  界面操作
    private void OnClickFightBtn(GameObject go)
    {
        // Checks again at click time, because the activity window may have closed since the panel
        // set its button states.
        if (!Utils.CheckBossActivity())
        {
            m_exdragBtnFight.isGrayModel = true;
            return;
        }

        int iCanFightTimes = GetLeftFightTimes();
        if (iCanFightTimes <= 0)
        {
            m_exdragBtnFight.isGrayModel = true;
            return;
        }
        CUIPanelContral.ShowRoleBossRoleSelectPanel();
    }

    private void OnClickDamageBtn(GameObject go)
    {
        // The gray state set by InitRoleBossData is the only gate on opening the damage panel.
        if (m_exdragBtnMyDamage.isGrayModel)
            return;

        m_myDamagePanel.gameObject.SetActive(true);
    }

    private void OnClickRankBtn(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("ShowBossDamageRank");
    }
    private void onBtnHelpClick()
    {
        CUIPanelContral.ShowHelpPanel(3004);
    }
    #endregion

    #region 工具
    /// <summary>
    /// Builds a zero-padded "HH : MM" string and drops the seconds. For example, 3725 gives iHour
    /// 1, then (3725-3600)/60 = 2, so the result is "01 : 02".
    /// </summary>
    private string GetTimeString(int iTime)
    {
        string strTime = string.Empty;
        int iHour = iTime / 3600;
        if (iHour <= 9)
        {
            strTime += "0";
        }
        strTime += iHour.ToString();
        strTime += " : ";
        int iMinute = (iTime - iHour * 3600) / 60;
        if (iMinute <= 9)
        {
            strTime += "0";
        }
        strTime += iMinute.ToString();
        return strTime;
    }

    private int GetLeftFightTimes()
    {
        // The default is free plus bought minus fought; for example, 2 + 1 - 1 = 2.
        int iCanFightTimes = CConfig.Config.GetRoleBossFreeFightTimes() + CData.duplicate.m_iRoleBossBuyTimes - CData.duplicate.m_iRoleBossFightTimes;

        CFunTimesData timeInfo = CData.playerInfo.GetFunTimesByFunOpenID(3004);

        // When the player has a fun-times record for this ID, its lastTimes replaces the computed
        // value entirely.
        if (timeInfo != null)
        {
            iCanFightTimes = timeInfo.lastTimes;
        }

        if (iCanFightTimes < 0)
            iCanFightTimes = 0;

        // Pushes the count to the buff script, which blocks buff selection at zero; the value
        // there only refreshes when this method runs.
        m_scriptBuff.m_nLeftTimes = iCanFightTimes;

        return iCanFightTimes;
    }

    #endregion

    #region 增加挑战次数
    private void OnClickAddFightTimes(GameObject go)
    {
        // 判断boss活动是否进行中
        if (!Utils.CheckBossActivity())
        {
            m_exdragAddTimesBtn.isGrayModel = true;
            return;
        }

        // 是否到达上限
        CFunConfigUnitConfig funConfig = Utils.GetHeroVipFunConfigUnit(3013);

        if (funConfig == null)
        {
            CUIPanelContral.ShowTipByKey("comm_error");
            return;
        }

        if (CData.duplicate.m_iRoleBossBuyTimes >= funConfig.nFunTimes)
        {
            CUIPanelContral.ShowTipByKey("boss_buy_max");
            return;
        }

        CUIPanelContral.ShowBossFightTimesBuyPanel();
    }
    #endregion

    #region 全服伤害
    private object OnBossMyDamage(params object[] objs)
    {
        // Counts only entries that have both a nonzero general ID and nonzero damage.
        int totalDamage = 0;
        CMyBossUnitData data = CData.duplicate.GetMyBossInfo();
        for (int j = 0; j < data.myBossInfoList.Count; j++)
        {
            if (data.myBossInfoList[j].n64GeneralsID != 0 && data.myBossInfoList[j].nDamage != 0)
            {
                totalDamage += data.myBossInfoList[j].nDamage;
            }
        }

        double damagePercent = 0;
        // A boss life of zero leaves the share at 0, so no award is marked as reached.
        if (data.nBossTotalLife != 0)
        {
            // A percentage; for example, 2500 damage out of 100000 life gives 2.5.
            damagePercent = (double)totalDamage / (double)data.nBossTotalLife * 100;
        }

        List<CAwardUnitConfig> listAward = CConfig.Award.GetBossAwardList(CData.playerInfo.nLev);
        for (int j = 0; j < listAward.Count; j++)
        {
            // data0 is read in tenths of a percent; for example, data0 25 gives a threshold of
            // 2.5, which a 2.5 share reaches.
            if (damagePercent >= listAward[j].data0 * 1.0f / 10)
            {
                m_listBossAward[j].ShowHaveGetStatus(true);
            }
            else
            {
                m_listBossAward[j].ShowHaveGetStatus(false);
            }
        }
        return null;
    }
    #endregion
}
