/*
 * Fills one row of the league battle record from a stLeagueHistory entry and keeps the entry for
 * the replay button. ucRole picks attack or defend wording and whose account opens the replay.
 * ucRes 0 shows success in green with a plus score; any other value shows a loss in red with a
 * minus.
 */
using UnityEngine;
using Network;

public class MartialArtsRecordItem : MonoBehaviour
{
    UIRoleIconObject m_roleIcon;
    UILabel m_labelResult;
    UILabel m_labelPoint;
    UILabel m_labelVip;
    UILabel m_labelName;
    UILabel m_labelFight;
    UILabel m_labelLevel;
    UILabel m_labelTime;
    stLeagueHistory m_data;

    void Awake()
    {
        m_roleIcon = transform.FindChild("UIRoleIconObject").GetComponent<UIRoleIconObject>();
        m_labelResult = transform.FindChild("result").GetComponent<UILabel>();
        m_labelPoint = transform.FindChild("point").GetComponent<UILabel>();
        m_labelVip = transform.FindChild("vip").GetComponent<UILabel>();
        m_labelName = transform.FindChild("name").GetComponent<UILabel>();
        m_labelFight = transform.FindChild("fight").GetComponent<UILabel>();
        m_labelLevel = transform.FindChild("level").GetComponent<UILabel>();
        m_labelTime = transform.FindChild("time").GetComponent<UILabel>();

        ExButton btnReplay = transform.FindChild("btnRePlay").GetComponent<ExButton>();
        btnReplay.onClick.Add(new EventDelegate(OnReplay));
    }

    void OnReplay()
    {
        // Replay before SetRecord has run does nothing.
        if (m_data == null)
            return;

        // With ucRole 0, the fight is opened under the player's own account ID; otherwise it uses
        // the rival's. Both are keyed by the record's timestamp.
        if (0 == m_data.ucRole)
            CUIPanelContral.ShowLeagueReportFight(CData.playerInfo.nAccountID, m_data.nTimestamp);
        else
            CUIPanelContral.ShowLeagueReportFight(m_data.lRivalID, m_data.nTimestamp);
    }

    public void SetRecord(stLeagueHistory record)
    {
        if (record == null)
            return;

        m_data = record;

        m_roleIcon.roleType = record.nRivalBestGeneralTypeID;

        // ucRes 0 counts as success; any other value is shown as a loss.
        if (0 == record.ucRes)
        {
            if (0 == record.ucRole)
                m_labelResult.text = "[a2ff00]" + CConfig.CString.FormatStr("league_attack_success");
            else
                m_labelResult.text = "[a2ff00]" + CConfig.CString.FormatStr("league_defend_success");
        }
        else
        {
            if (0 == record.ucRole)
                m_labelResult.text = "[ff3131]" + CConfig.CString.FormatStr("league_attack_lose");
            else
                m_labelResult.text = "[ff3131]" + CConfig.CString.FormatStr("league_defend_lose");
        }

        // The score comes without its sign: a win adds it in green, a loss takes it in red.
        if (0 == record.ucRes)
            m_labelPoint.text = "[a2ff00]" + CConfig.CString.FormatStr("league_score") + "+" + record.nScore.ToString();
        else
            m_labelPoint.text = "[ff3131]" + CConfig.CString.FormatStr("league_score") + "-" + record.nScore.ToString();

        m_labelVip.text = record.ucVip.ToString();
        m_labelName.text = record.strRivalName;
        m_labelFight.text = record.nRivalForce.ToString();
        // The level text key comes from the rival's group; for example, group 3 gives
        // "league_level_3".
        string strLevel = "league_level_" + record.ucRivalGroup.ToString();
        m_labelLevel.text = CConfig.CString.FormatStr(strLevel);
        // The time difference is made non-negative, so -3600 becomes 3600, before it is formatted
        // with 7.
        int nTime = Utils.GetTimeDifference(record.nTimestamp);
        nTime = nTime <= 0 ? -nTime : nTime;
        m_labelTime.text = Utils.FormatPassTime(nTime, 7);
    }
}
