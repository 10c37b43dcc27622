/*
 * Fills one guild row of the guild-war scoreboard from a score record and its rank. SetData relies
 * on the labels and faction sprite that Awake binds; the rank picks a color tag for the rank and
 * guild name, and the camp picks the faction icon.
 */
using UnityEngine;

public class GuildWarSubScoreboardGuildItem : MonoBehaviour
{
    private const string SPRITE_ATK                        = "atk";
    private const string SPRITE_DEF                        = "def";

    private UILabel m_labelRank;
    private UILabel m_labelGuild;
    private UILabel m_labelScore;
    private UILabel m_labelKill;
    private UISprite m_spriteFaction;

    private void Awake()
    {
        CreateUI();
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_labelRank, transform, "LabelRank");
        Utils.AttachComponentByPath(ref m_labelGuild, transform, "LabelGuild");
        Utils.AttachComponentByPath(ref m_labelScore, transform, "LabelScore");
        Utils.AttachComponentByPath(ref m_labelKill, transform, "LabelKill");
        Utils.AttachComponentByPath(ref m_spriteFaction, transform, "SpriteFaction");
    }

    /// <summary>
    /// A null record returns at once and leaves the row's previous text. Ranks 1, 2 and 3 each get
    /// their own tag, and every other rank, including 0 or negative values, shares a fourth; score
    /// and kills are shown without a tag.
    /// </summary>
    public void SetData(CGuildWarSubScoreData data, int nRank)
    {
        if (data == null)
        {
            return ;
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
        m_labelGuild.text = Utils.FormatString(strColor, data.strCorpName);
        m_labelScore.text = data.nScore.ToString();
        m_labelKill.text = data.nKillAmount.ToString();
        // Camp 1 shows the attack icon; any other camp value shows the defend icon.
        if (data.nCamp == 1)
        {
            m_spriteFaction.spriteName = SPRITE_ATK;
        }
        else
        {
            m_spriteFaction.spriteName = SPRITE_DEF;
        }
    }
}
