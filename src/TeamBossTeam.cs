/*
 * Runs the team view of the team boss screen: three teammate slots, the reward line, the fight
 * button with its cooldown, and the remaining fight count with a buy button. Data arrives through
 * global events. Teammate info fills the slots and the award text, cooldown updates start a
 * once-a-second countdown held in m_iFightCDTime, and left-times updates refresh the count label.
 * Several of these paths write the fight button's gray state, so the last one to run wins.
 * Fighting, buying and clearing the cooldown only open panels or send requests through CData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamBossTeam : MonoBehaviour
{
    /// <summary>
    /// Fixed slot count; Awake looks up children named Teamate0 to Teamate2.
    /// </summary>
    private const int m_iConstMaxTeamateCount = 3;

    private ItemIconObject m_awardIcon;
    private UILabel m_labelAwardTips;

    private TeamBossTeamate[] m_listTeamateScript = new TeamBossTeamate[m_iConstMaxTeamateCount];

    private ExDragButton m_exdragbtnFight;
    private UILabel m_labelFightCD;
    private GameObject m_goFightCDCoolBtn;
    /// <summary>
    /// Seconds left on the fight cooldown. A positive value blocks fighting and shows the
    /// countdown.
    /// </summary>
    private int m_iFightCDTime;

    private UILabel m_labelFightProcess;
    private ExDragButton m_exdragbtnBuyTimes;

    void Awake()
    {
        m_awardIcon = transform.FindChild("Award").GetComponent<ItemIconObject>();
        m_labelAwardTips = transform.FindChild("AwardTipsLabel").GetComponent<UILabel>();

        m_exdragbtnFight = transform.FindChild("FightBtn").GetComponent<ExDragButton>();
        for (int i = 0; i < m_iConstMaxTeamateCount; i++)
        {
            m_listTeamateScript[i] = transform.FindChild("Teamate" + i.ToString()).GetComponent<TeamBossTeamate>();
        }

        m_labelFightCD = transform.FindChild("FightCDLabel").GetComponent<UILabel>();
        m_goFightCDCoolBtn = transform.FindChild("FightCDCoolBtn").gameObject;

        m_labelFightProcess = transform.FindChild("FightTimes/FightProcessLabel").GetComponent<UILabel>();
        m_exdragbtnBuyTimes = transform.FindChild("FightTimes/AddTimesBtn").GetComponent<ExDragButton>();
        // The buy-times button is hidden from the start.
        Utils.SetActiveSafety(m_exdragbtnBuyTimes.gameObject, false);

        UIEventListener.Get(m_exdragbtnFight.gameObject).onClick = OnClickFightBtn;
        UIEventListener.Get(m_goFightCDCoolBtn).onClick = OnClickCDCoolBtn;
        UIEventListener.Get(m_exdragbtnBuyTimes.gameObject).onClick = OnClickBuyFightTimesBtn;

        EventDispatcher.GameWorld.Regist("TeamBossTeamateInfo", OnTeamBossTeamateInfo);

        EventDispatcher.GameWorld.Regist("UpdateTeamBossCDTime", OnUpdateTeamBossCDTime);
        EventDispatcher.GameWorld.Regist("strTeamBossEstablishSync", OnChangeTeamBossGeneral);
		EventDispatcher.GameWorld.Regist("DuplicateTeamQueryLeftTimes", OnUpdateTeamBossLeftTimes);
		EventDispatcher.GameWorld.Regist("DuplicateTeamBuyFightTimes", OnUpdateTeamBossLeftTimes);
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("TeamBossTeamateInfo", OnTeamBossTeamateInfo);

        EventDispatcher.GameWorld.UnRegist("UpdateTeamBossCDTime", OnUpdateTeamBossCDTime);
        EventDispatcher.GameWorld.UnRegist("strTeamBossEstablishSync", OnChangeTeamBossGeneral);
		EventDispatcher.GameWorld.UnRegist("DuplicateTeamQueryLeftTimes", OnUpdateTeamBossLeftTimes);
		EventDispatcher.GameWorld.UnRegist("DuplicateTeamBuyFightTimes", OnUpdateTeamBossLeftTimes);
    }

    /// <summary>
    /// Entry point from the parent panel. It refreshes only the award icon; the teammate slots wait
    /// for the teammate info event.
    /// </summary>
    public void InitTeamBossTeam()
    {
        SetTeamBossAward();
    }

    /// <summary>
    /// Shows the fragment item of the role returned by GetTeamBossEstablish as the award icon. A
    /// missing role or config leaves the previous icon.
    /// </summary>
    void SetTeamBossAward()
    {
        long lRoleID = CData.role.GetTeamBossEstablish();
        CRoleUnitData dataRole = CData.role.GetRoleByID(lRoleID);
        if (dataRole == null)
        {
            return;
        }
        CRoleTypeUnitConfig dataRoleConfig = CConfig.RoleType.GetRoleTypeByID(dataRole.nTypeID);
        if (dataRoleConfig != null)
        {
            m_awardIcon.SetData(dataRoleConfig.nFragMentTypeID, 0L, 0, false, false, 0, false, false);
        }
    }

    /// <summary>
    /// Checks team membership, then remaining daily times, then the cooldown, showing a tip for the
    /// last two before sending the enter request.
    /// </summary>
    void OnClickFightBtn(GameObject go)
    {
        int iTeamID = CData.duplicate.GetTeamBossMyTeamID();
        if (iTeamID == 0)
        {
            return;
        }

        int iLeftTimes = 0;
        // A missing fun-times record counts as zero remaining times.
        CFunTimesData dataFunTimes = CData.playerInfo.GetFunTimesByFunOpenID(3007);
        if (dataFunTimes != null)
        {
            iLeftTimes = dataFunTimes.lastTimes;
        }

        if (iLeftTimes <= 0)
        {
            CUIPanelContral.ShowTipByKey("team_boss_today_have_no_times");
            return;
        }

		if (m_iFightCDTime > 0)
		{
			CUIPanelContral.ShowTipByKey("arena_battle_cd_time_enough");
			return;
		}

        CData.duplicate.EnterDuplicateTeamAsk(iTeamID);
    }

    object OnTeamBossTeamateInfo(params object[] objs)
    {
        SetTeamBossAward();
        UpdateTeamateInfo();

        return null;
    }

    /// <summary>
    /// Fills slot i from the i-th teammate record and clears the slots past the end of the list;
    /// records beyond the third are ignored. Only the player's own record sets the fight button's
    /// gray state, graying it when its left times are 0 or less.
    /// </summary>
    public void UpdateTeamateInfo()
    {
        List<CTeamBossTeamateSubUnitData> listTeamateInfo = CData.duplicate.GetTeamBossTeamateList();
        for (int i = 0; i < m_iConstMaxTeamateCount; i++)
        {
            TeamBossTeamate trsTeamate = m_listTeamateScript[i];
            if (i < listTeamateInfo.Count)
            {
                CTeamBossTeamateSubUnitData dataTeamate = listTeamateInfo[i];
                if (dataTeamate.n64UserID == CData.playerInfo.nAccountID)
                {
                    if (dataTeamate.nLeftTimes <= 0)
                    {
                        m_exdragbtnFight.isGrayModel = true;
                    }
                    else
                    {
                        m_exdragbtnFight.isGrayModel = false;
                    }
                }
                trsTeamate.InitTeamate(listTeamateInfo[i]);
            }
            else
            {
                trsTeamate.ClearTeamate();
            }
        }

        string strAward = string.Empty;
        // A role ID of 0, or a missing role or config, leaves the award name empty.
        long lRoleID = CData.role.GetTeamBossEstablish();
        if (lRoleID != 0)
        {
            CRoleUnitData dataRole = CData.role.GetRoleByID(lRoleID);
            if (dataRole != null)
            {
                CRoleTypeUnitConfig dataRoleConfig = CConfig.RoleType.GetRoleTypeByID(dataRole.nTypeID);
                if (dataRoleConfig != null)
                {
                    strAward = dataRoleConfig.strName;
                }
            }
        }

        // The player is counted in the list, so extra awards use the others. Example: three
        // members give 2 teammates and the extra award count for 2; one member or an empty list
        // shows the base award with zeros.
        int iTeamCount = listTeamateInfo.Count;
        if (iTeamCount <= 1)
        {
            m_labelAwardTips.text = CConfig.CString.FormatStr("team_boss_award", strAward, CConfig.Award.GetTeamBossBaseAwardCount(), 0, 0);
        }
        else
        {
            int iTeamateCount = iTeamCount - 1; 
            m_labelAwardTips.text = CConfig.CString.FormatStr("team_boss_award", strAward, CConfig.Award.GetTeamBossBaseAwardCount(), iTeamateCount, CConfig.Award.GetTeamBossExtraAwardCount(iTeamateCount));
        }
    }

    object OnUpdateTeamBossCDTime(params object[] objs)
    {
        int iMaxFightTimes = CConfig.Config.GetMaxTeamBossFightTimes();
        // Remaining fights are the configured maximum plus bought times minus fights used; 3 + 1 -
        // 2 leaves 2. At 0 or less only the clear button hides, and any countdown already running
        // keeps ticking.
        int iLeftFightTimes = iMaxFightTimes + CData.duplicate.m_nDuplicateTeamBuyTimes - CData.duplicate.nDuplicateTeamFightTimes;
        if (iLeftFightTimes > 0)
        {
            // Stops the current chain before taking the new value, so only one countdown runs.
            CancelInvoke("RefreshFightCDTime");
            // The first event parameter is the cooldown in seconds.
            m_iFightCDTime = EventDispatcher.GetParamValue<int>(Utils.NUMBER_ZERO, objs);
            SetFightCDStatus();
        }
        else
        {
            m_goFightCDCoolBtn.SetActive(false);
        }

        return null;
    }

    /// <summary>
    /// Ticks once a second through Invoke; each new cooldown event replaces the running chain.
    /// </summary>
    void RefreshFightCDTime()
    {
        m_iFightCDTime--;
        SetFightCDStatus();
    }

    void SetFightCDStatus()
    {
        // At zero the countdown ends without rescheduling. The label and clear button hide, and
        // the fight button's gray state goes back to the player's own left times from the teammate
        // list.
        if (m_iFightCDTime <= 0)
        {
            List<CTeamBossTeamateSubUnitData> listTeamateInfo = CData.duplicate.GetTeamBossTeamateList();
            for (int i = 0; i < m_iConstMaxTeamateCount; i++)
            {
                if (i < listTeamateInfo.Count)
                {
                    CTeamBossTeamateSubUnitData dataTeamate = listTeamateInfo[i];
                    if (dataTeamate.n64UserID == CData.playerInfo.nAccountID)
                    {
                        m_labelFightCD.gameObject.SetActive(false);
                        m_goFightCDCoolBtn.SetActive(false);
                        if (dataTeamate.nLeftTimes <= 0)
                        {
                            m_exdragbtnFight.isGrayModel = true;
                        }
                        else
                        {
                            m_exdragbtnFight.isGrayModel = false;
                        }
                    }
                }
            }
            // Hidden again outside the loop, so it also hides when the player is not in the
            // teammate list.
            m_goFightCDCoolBtn.SetActive(false);
        }
        else
        {
            m_labelFightCD.gameObject.SetActive(true);
            // Splits the seconds into minutes and seconds, both zero-padded: 125 gives 02 and 05.
            m_labelFightCD.text = CConfig.CString.FormatStr("team_boss_fight_cd", GetStrTime(m_iFightCDTime / 60), GetStrTime(m_iFightCDTime % 60));
            m_goFightCDCoolBtn.SetActive(true);
            m_exdragbtnFight.isGrayModel = true;
            // The next tick decrements by one and calls back here, so the chain stops itself at
            // zero.
            Invoke("RefreshFightCDTime", 1.0f);
        }
    }

    /// <summary>
    /// Pads values below 10 with one leading zero: 7 gives 07, and 42 stays 42.
    /// </summary>
    string GetStrTime(int iTime)
    {
        string strTime = string.Empty;
        if (iTime < 10)
        {
            strTime += "0";
        }
        strTime += iTime.ToString();

        return strTime;
    }

    void OnClickCDCoolBtn(GameObject go)
    {
        // Nothing happens while no cooldown is running.
        if (m_iFightCDTime > 0)
        {
            int iCanClearCDCost = CConfig.Config.arenaCDClearUnit;
            // The balance is checked against the same config value the dialog shows; the server
            // handles the actual charge.
            if (CData.playerInfo.nEMoney >= iCanClearCDCost)
            {
                CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.FormatStr("comm_prompt"), CConfig.CString.FormatStr("clear_cd_time", iCanClearCDCost), OnSureReplenish, OnCancleReplenish);
            }
            else
            {
                // Too little currency opens the top-up prompt instead of the confirm dialog.
                CUIPanelContral.ShowPayTipsPanel(string.Empty);
            }
        }
    }

    void OnSureReplenish()
    {
        List<int> listSystemModelID = new List<int>();
		listSystemModelID.Add((int)ESystemModelID.SYS_DAILY_TEAM_DUPLICATE);
        // Sends the same module ID that TeamBossPanel queries the cooldown for.
        CData.playerInfo.ClearCDAsk(listSystemModelID);
    }

    void OnCancleReplenish()
    {
    }

	/// <summary>
	/// A change of reward role re-queries member info, but only while the player is in a team.
	/// </summary>
	object OnChangeTeamBossGeneral(params object[] objs)
	{
		int iTeamID = CData.duplicate.GetTeamBossMyTeamID();
		if (iTeamID != 0)
		{
			CData.duplicate.QueryTeamBossTeamMemberInfo(iTeamID);
		}

		return null;
	}

	void SetFightTimesInfo()
	{
		// The buy limit comes from the hero VIP function config, and the buy button grays once
		// bought times reach it.
		CFunConfigUnitConfig dataFunConfig = Utils.GetHeroVipFunConfigUnit((int)Protocol.EHeroVipFuncType.TEAM_BOSS_FIGHT_TIMES);
		if (CData.duplicate.m_nDuplicateTeamBuyTimes >= dataFunConfig.nFunTimes)
		{
			m_exdragbtnBuyTimes.isGrayModel = true;
		}
		else
		{
			m_exdragbtnBuyTimes.isGrayModel = false;
		}

		int iMaxLeftTimes = CConfig.Config.GetMaxTeamBossFightTimes();
		int iLeftTimes = 0;
		CFunTimesData dataFunTimes = CData.playerInfo.GetFunTimesByFunOpenID(3007);
		if (dataFunTimes != null)
		{
			iLeftTimes = dataFunTimes.lastTimes;
		}
		// Negative counts display as 0, and 0 grays the fight button, overriding any earlier
		// state. Example: 2 left of a maximum of 5 passes 2 and 5 to the process string.
		if (iLeftTimes <= 0)
		{
            iLeftTimes = 0;
			m_exdragbtnFight.isGrayModel = true;
		}
		else
		{
			m_exdragbtnFight.isGrayModel = false;
		}
		m_labelFightProcess.text = CConfig.CString.FormatStr("team_boss_process", iLeftTimes, iMaxLeftTimes);
	}

	/// <summary>
	/// Both the left-times query reply and a purchase reply refresh the count through here.
	/// </summary>
	object OnUpdateTeamBossLeftTimes(params object[] objs)
	{
		SetFightTimesInfo();

		return null;
	}

	/// <summary>
	/// Checks that the config exists, then that the buy limit is not reached, before opening the
	/// buy panel; a missing config shows a generic error.
	/// </summary>
	void OnClickBuyFightTimesBtn(GameObject go)
	{
		CFunConfigUnitConfig dataFunConfig = Utils.GetHeroVipFunConfigUnit((int)Protocol.EHeroVipFuncType.TEAM_BOSS_FIGHT_TIMES);
		if (dataFunConfig == null)
		{
			CUIPanelContral.ShowTipByKey("comm_error");
			return;
		}
		
		if (CData.duplicate.m_nDuplicateTeamBuyTimes >= dataFunConfig.nFunTimes)
		{
			CUIPanelContral.ShowTipByKey("boss_buy_max");
			return;
		}

		CUIPanelContral.ShowTeamBossBattleTimieBuyPanel();
	}
}
