/*
 * Shows the result of a Budokai league fight: both players' names and score changes, the win
 * count, one row per battle with its matched role types, the awards, and the player's league rank
 * change. UpdateUI packs its arguments into two player records, a three-slot battle result array
 * and the award list. It then redraws through UpdateDisplayUI, which OnEnable repeats, so data set
 * while the panel is hidden appears once it is shown. The rank before the fight is recorded at
 * that point and a league base query is sent. The "str_league_base_info" event then runs
 * UpdateRank to compare it with the refreshed rank.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightResultPanelSubBudokai : MonoBehaviour {
    public const int MAX_SHOW_AWARD = 5;
    public const int MAX_SHOW_BATTLE = 3;
    private const int FIRST_BATTLE_ITEM_POSITION_IN_3_BATTLES = 88;
    private const int FIRST_BATTLE_ITEM_POSITION_IN_2_BATTLES = 60;
    private const string STR_SCORE_PLUS = "  +";
    private const string STR_SCORE_MINUS = "  -";

    /// <summary>
    /// Set only by UpdateUI; until then UpdateDisplayUI draws nothing, because the player records
    /// and award list are still unset.
    /// </summary>
    bool m_bInitData = false;
    FightResultPanelSubBudokaiSinglePlayerData m_attackerData;
    FightResultPanelSubBudokaiSinglePlayerData m_defenderData;

    /// <summary>
    /// One entry per battle: 0 means no battle in that slot, 1 means the attacker won and 2 means
    /// the defender won, matching how the win count and the battle items read it.
    /// </summary>
    int[] m_arrayBattleResult = new int[MAX_SHOW_BATTLE];
    List<AwardInfo> m_lstAwardInfo;
    /// <summary>
    /// Rank captured when UpdateUI runs, before the league query returns; UpdateRank compares it
    /// with the rank read after the reply.
    /// </summary>
    int m_nLastRank;
    int m_nNowRank;

    //UI
    UILabel m_labelBattleResult;
    UILabel m_labelAttackerName;
    UILabel m_labelAttackerScore;
    UILabel m_labelDefenderName;
    UILabel m_labelDefenderScore;

    UILabel m_labelGroup;
    UILabel m_labelScore;
    UILabel m_labelNoRank;
    UILabel m_labelRankDown;
    UILabel m_labelRankUp;
    UILabel m_labelNowRank;
    UILabel m_labelRankUpNum;

    GameObject m_goAwardTitle;
    GameObject m_goNoAwardTitle;

    ItemIconObject[] m_arrayAwardIcon = new ItemIconObject[MAX_SHOW_AWARD];
    FightResultPanelSubBudokaiBattleItem[] m_arrayBattleItem = new FightResultPanelSubBudokaiBattleItem[MAX_SHOW_BATTLE];

    void Awake() {
        CreateUI();
        // Paired with the UnRegist in OnDestroy, so the handler is only attached while this
        // component exists.
        EventDispatcher.GameWorld.Regist("str_league_base_info", OnEventQueryLeagueInfo);
    }

    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist("str_league_base_info", OnEventQueryLeagueInfo);
    }

    void OnEnable() {
        UpdateDisplayUI();
    }

    void CreateUI() {
        Utils.AttachComponentByPath(ref m_labelBattleResult, transform, "PlayerInfo/LabelResult");
        Utils.AttachComponentByPath(ref m_labelAttackerName, transform, "PlayerInfo/AttackerInfo/LabelName");
        Utils.AttachComponentByPath(ref m_labelAttackerScore, transform, "PlayerInfo/AttackerInfo/LabelScore");
        Utils.AttachComponentByPath(ref m_labelDefenderName, transform, "PlayerInfo/DefenderInfo/LabelName");
        Utils.AttachComponentByPath(ref m_labelDefenderScore, transform, "PlayerInfo/DefenderInfo/LabelScore");

        Utils.AttachGameObjectByPath(ref m_goAwardTitle, transform, "AwardInfo/AwardItemTitle");
        Utils.SetActiveSafety(m_goAwardTitle, false);
        Utils.AttachGameObjectByPath(ref m_goNoAwardTitle, transform, "AwardInfo/NoAwardItemTitle");
        Utils.SetActiveSafety(m_goNoAwardTitle, false);

        Utils.AttachComponentByPath(ref m_labelGroup, transform, "AwardInfo/LabelGroup");
        Utils.AttachComponentByPath(ref m_labelScore, transform, "AwardInfo/LabelScore");
        Utils.AttachComponentByPath(ref m_labelNoRank, transform, "AwardInfo/LabelNoRank");
        Utils.AttachComponentByPath(ref m_labelRankDown, transform, "AwardInfo/LabelRankDown");
        Utils.AttachComponentByPath(ref m_labelRankUp, transform, "AwardInfo/LabelRankUp");
        Utils.AttachComponentByPath(ref m_labelNowRank, transform, "AwardInfo/LabelRankUp/LabelNowRank");
        Utils.AttachComponentByPath(ref m_labelRankUpNum, transform, "AwardInfo/LabelRankUp/SpriteUp/LabelRankUpNum");

        // All three rank labels start hidden; UpdateRank later shows exactly one of them, and only
        // if league base info exists.
        m_labelNoRank.alpha = 0;
        m_labelRankUp.alpha = 0;
        m_labelRankDown.alpha = 0;

        for (int index = 0; index < MAX_SHOW_AWARD; ++index) {
            string path = string.Format("AwardInfo/AwardItemTitle/AwardItem{0}", index + 1);
            m_arrayAwardIcon[index] = Utils.FindChildComponentByPath<ItemIconObject>(transform, path, true);
            Utils.SetActiveSafety(m_arrayAwardIcon[index], false);
        }

        for (int index = 0; index < MAX_SHOW_BATTLE; ++index) {
            string path = string.Format("Battles/BattleItem{0}", index + 1);
            m_arrayBattleItem[index] = Utils.FindChildComponentByPath<FightResultPanelSubBudokaiBattleItem>(transform, path, true);
            // Battle items start hidden and are shown only by UpdateBattleTeamInfo for battles
            // that were actually fought.
            Utils.SetActiveSafety(m_arrayBattleItem[index], false);
        }
    }

    /// <summary>
    /// Role types 1 to 3 are each side's team members in battle order. battleResult may be shorter
    /// than three entries; missing battles become 0, and any entries past the third are ignored.
    /// </summary>
    public void UpdateUI(int atkRoleType1, int atkRoleType2, int atkRoleType3, int atkOldScore, int atkNowScore, int defRoleType1, int defRoleType2, int defRoleType3, int defOldScore, int defNowScore, string strDefName, int[] battleResult, List<AwardInfo> lstAwardInfo) {
        m_attackerData = default(FightResultPanelSubBudokaiSinglePlayerData);
        m_attackerData.arrayTeamRoleType = new int[3];

        int i = 0;
        m_attackerData.arrayTeamRoleType[i++] = atkRoleType1;
        m_attackerData.arrayTeamRoleType[i++] = atkRoleType2;
        m_attackerData.arrayTeamRoleType[i++] = atkRoleType3;
        m_attackerData.nOldScore = atkOldScore;
        m_attackerData.nNowScore = atkNowScore;
        // The attacker's name is always the local player's name, not a passed-in value.
        m_attackerData.strName = CData.playerInfo.strPlayerName;

        m_defenderData = default(FightResultPanelSubBudokaiSinglePlayerData);
        m_defenderData.arrayTeamRoleType = new int[3];
        i = 0;
        m_defenderData.arrayTeamRoleType[i++] = defRoleType1;
        m_defenderData.arrayTeamRoleType[i++] = defRoleType2;
        m_defenderData.arrayTeamRoleType[i++] = defRoleType3;
        m_defenderData.nOldScore = defOldScore;
        m_defenderData.nNowScore = defNowScore;
        m_defenderData.strName = strDefName;

        for (int j = 0; j < MAX_SHOW_BATTLE; ++j) {
            if (j >= m_arrayBattleResult.Length) {
                continue;
            }

            // Pads missing battles with 0, so a result array {1, 2} becomes {1, 2, 0} and the
            // third battle item stays hidden.
            if (j >= battleResult.Length) {
                m_arrayBattleResult[j] = 0;
            }
            else {
                m_arrayBattleResult[j] = battleResult[j];
            }
        }

        // Without league base info both ranks are 0 and no query is sent, so UpdateRank has
        // nothing to show unless the event still arrives and the info exists by then.
        if (CData.martialArts.m_BaseInfo != null) {
            m_nLastRank = m_nNowRank = CData.martialArts.m_BaseInfo.nRank;
            CData.martialArts.QueryLeagueBase();
        }
        else {
            m_nLastRank = m_nNowRank = 0;
        }

        m_lstAwardInfo = lstAwardInfo;

        m_bInitData      = true;
        UpdateDisplayUI();
    }

    void UpdateDisplayUI() {
        // Skips drawing until data exists and the panel is visible; OnEnable calls this again, so
        // nothing is lost while the panel is hidden.
        if (!m_bInitData || !gameObject.activeInHierarchy) {
            return;
        }
        UpdatePlayerInfo();
        UpdateBattleTeamInfo();
        UpdateAward();
    }

    void UpdatePlayerInfo() {
        m_labelAttackerName.text = m_attackerData.strName;
        m_labelDefenderName.text = m_defenderData.strName;

        // The old score is wrapped in colour tags, and a nonzero change is appended with a sign
        // prefix and its absolute value. For example, old 100 and now 85 gives a difference of
        // -15, so the minus prefix is followed by 15. An unchanged score shows only the old value.
        string defaultScoreText = Utils.FormatString("[e7e7e7]", m_attackerData.nOldScore, "[-]");
        int plusOrMinusScore = m_attackerData.nNowScore - m_attackerData.nOldScore;
        if (plusOrMinusScore > 0) {
            defaultScoreText = Utils.FormatString(defaultScoreText, "[a2ff00]", STR_SCORE_PLUS, plusOrMinusScore);
        }
        else if (plusOrMinusScore < 0) {
            defaultScoreText = Utils.FormatString(defaultScoreText, "[ff3131]", STR_SCORE_MINUS, Mathf.Abs(plusOrMinusScore));
        }
        m_labelAttackerScore.text = defaultScoreText;

        defaultScoreText = Utils.FormatString("[e7e7e7]", m_defenderData.nOldScore, "[-]");
        plusOrMinusScore = m_defenderData.nNowScore - m_defenderData.nOldScore;
        if (plusOrMinusScore > 0) {
            defaultScoreText = Utils.FormatString(defaultScoreText, "[a2ff00]", STR_SCORE_PLUS, plusOrMinusScore);
        }
        else if (plusOrMinusScore < 0) {
            defaultScoreText = Utils.FormatString(defaultScoreText, "[ff3131]", STR_SCORE_MINUS, Mathf.Abs(plusOrMinusScore));
        }
        m_labelDefenderScore.text = defaultScoreText;

        // Only results 1 and 2 are counted; for example, {1, 2, 1} gives "2:1", while {1, 0, 0}
        // gives "1:0".
        int attackWinCount = 0, defenderWinCount = 0;
        for (int index = 0; index < MAX_SHOW_BATTLE; ++index) {
            if (index >= m_arrayBattleResult.Length) {
                break;
            }

            if (m_arrayBattleResult[index] == 1) {
                attackWinCount++;
            }
            else if (m_arrayBattleResult[index] == 2) {
                defenderWinCount++;
            }
        }
        m_labelBattleResult.text = string.Format("{0}:{1}", attackWinCount, defenderWinCount);

        if (CData.martialArts.m_BaseInfo != null) {
            // The group text comes from the string table under "league_level_" followed by the
            // group number.
            string groupDesc = Utils.FormatString("league_level_", CData.martialArts.m_BaseInfo.ucGroup);
            m_labelGroup.text = CConfig.CString.GetStr(groupDesc);
            m_labelGroup.alpha = 1;
        }
        else {
            m_labelGroup.alpha = 0;
        }

        // The score label shows the attacker's new score, not the change.
        m_labelScore.text = m_attackerData.nNowScore.ToString();
    }

    /// <summary>
    /// Fills battle items in order, skipping empty battles. Role types are still taken by the
    /// battle's own index. For example, results {0, 2, 1} put battle 2 into item 1 with role types
    /// at index 1, and battle 3 into item 2 with role types at index 2.
    /// </summary>
    void UpdateBattleTeamInfo() {
        int count = 0;
        for(int index = 0; index < MAX_SHOW_BATTLE; ++index) {
            if (index >= m_arrayBattleResult.Length || m_arrayBattleResult[index] == 0) {
                continue;
            }
            if (count >= m_arrayBattleItem.Length) {
                break;
            }
            int result = m_arrayBattleResult[index];
            if (result == 1 || result == 2) {
                FightResultPanelSubBudokaiBattleItem battleItem = m_arrayBattleItem[count];
                int atkRoleType = 0;
                int defRoleType = 0;
                if (index < m_attackerData.arrayTeamRoleType.Length) {
                    atkRoleType = m_attackerData.arrayTeamRoleType[index];
                }
                if (index < m_defenderData.arrayTeamRoleType.Length) {
                    defRoleType = m_defenderData.arrayTeamRoleType[index];
                }
                // SetData runs before the item is activated; if the item is still inactive its own
                // UpdateUI returns early, and its OnEnable draws the data once SetActiveSafety
                // turns it on.
                battleItem.SetData(atkRoleType, defRoleType, result);
                Utils.SetActiveSafety(battleItem, true);
                count++;
            }
        }
    }

    void UpdateAward() {
        // Exactly one of the two award titles is turned on, depending on whether the list has any
        // entries; a list holding only null entries still shows the award title.
        if (m_lstAwardInfo.Count <= 0) {
            Utils.SetActiveSafety(m_goNoAwardTitle, true);
        }
        else {
            Utils.SetActiveSafety(m_goAwardTitle, true);
        }

        int index = 0;
        for(int i = 0; i < m_lstAwardInfo.Count; ++i) {
            AwardInfo info = m_lstAwardInfo[i];
            if (info == null) {
                continue;
            }

            // At most MAX_SHOW_AWARD icons are filled; null entries are skipped without using up
            // an icon slot.
            if (index >= m_arrayAwardIcon.Length) {
                break;
            }

            m_arrayAwardIcon[index].SetData(info.awardTypeID, 0, info.awardValue);
            Utils.SetActiveSafety(m_arrayAwardIcon[index], true);
            index++;
        }
    }

    void UpdateRank() {
        if (CData.martialArts.m_BaseInfo != null) {
            m_nNowRank = CData.martialArts.m_BaseInfo.nRank;
            // A smaller rank number means a better place. For example, a last rank of 12 and a new
            // rank of 9 shows the rank-up label with 9 and a rise of 3, while 9 to 12 shows the
            // rank-down label with 12.
            if (m_nLastRank > m_nNowRank) {
                m_labelRankUp.alpha = 1;
                m_labelNowRank.text = m_nNowRank.ToString();
                m_labelRankUpNum.text = (m_nLastRank - m_nNowRank).ToString();
            }
            else if (m_nLastRank < m_nNowRank) {
                m_labelRankDown.alpha = 1;
                m_labelRankDown.text = m_nNowRank.ToString();
            }
            else {
                m_labelNoRank.alpha = 1;
            }
        }
    }

    /// <summary>
    /// Handler for "str_league_base_info", which is expected after the QueryLeagueBase call in
    /// UpdateUI; the return value is always null.
    /// </summary>
    object OnEventQueryLeagueInfo(params object[] objs) {
        UpdateRank();
        return null;
    }
}
