/*
 * Fills one player row of the guild-war scoreboard: rank, guild, player name, score, kills and
 * chain kills. SetData relies on the labels that Awake binds.
 */
using UnityEngine;

public class GuildWarSubScoreboardPlayerItem : MonoBehaviour
{
    private UILabel m_labelRank;
    private UILabel m_labelGuild;
    private UILabel m_labelName;
    private UILabel m_labelScore;
    private UILabel m_labelKill;
    private UILabel m_labelChainKill;

    private void Awake()
    {
        CreateUI();
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_labelRank, transform, "LabelRank");
        Utils.AttachComponentByPath(ref m_labelName, transform, "LabelName");
        Utils.AttachComponentByPath(ref m_labelGuild, transform, "LabelGuild");
        Utils.AttachComponentByPath(ref m_labelScore, transform, "LabelScore");
        Utils.AttachComponentByPath(ref m_labelKill, transform, "LabelKill");
        Utils.AttachComponentByPath(ref m_labelChainKill, transform, "LabelChainKill");
    }

    /// <summary>
    /// Null data leaves the row unchanged. The color tag chosen by rank, one each for ranks 1 to 3
    /// and one shared by all others, is applied to the rank, guild and player name, while the three
    /// counts are shown plain.
    /// </summary>
    public void SetData(CGuildWarSubPlayerScoreData data, int nRank)
    {
        if (data == null)
        {
            return;
        }

        string strColor = string.Empty;
        if (nRank == 1)
        {
            strColor = "[ffa800]";
        }
        else if (nRank == 2)
        {
            strColor = "[aa65ff]";
        }
        else if (nRank == 3)
        {
            strColor = "[00a2ff]";
        }
        else
        {
            strColor = "[5fd1ff]";
        }
        m_labelRank.text = Utils.FormatString(strColor, nRank);
        m_labelGuild.text = Utils.FormatString(strColor, data.strCorpsName);
        m_labelName.text = Utils.FormatString(strColor, data.strUserName);
        m_labelScore.text = data.nScore.ToString();
        m_labelKill.text = data.nKillAmount.ToString();
        m_labelChainKill.text = data.nContinueKillAmount.ToString();
    }
}
