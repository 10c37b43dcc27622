using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the guild war city reward list: the rank range (data0 to data1) under the city
/// size's caption ("guild_war_award_rank_" + state: 1 big, 2 middle, 3 small) and up to four
/// award icons.
/// </summary>
public class GuildWarSubAwardItem : MonoBehaviour
{
    private const int MAX_AWARD = 4;

    private UILabel m_labelRank;
    private List<CommonAward> m_lstAward = new List<CommonAward>();

    private void Awake()
    {
        CreateUI();
    }

    private void CreateUI()
    {
        // SetData can come before Awake on a cloned row, so the widgets are found once on demand.
        if (m_labelRank != null)
        {
            return;
        }
        Utils.AttachComponentByPath(ref m_labelRank, transform, "LabelRank");
        for (int i = 0; i < MAX_AWARD; i++)
        {
            CommonAward award = null;
            Utils.AttachComponentByPath(ref award, transform, "Award" + i);
            m_lstAward.Add(award);
        }
    }

    public void SetData(CAwardUnitConfig config, int nState)
    {
        CreateUI();
        if (config == null)
        {
            return;
        }
        // A range of one rank shows just that rank, e.g. "4"; otherwise "4-10".
        string strRank = (config.data0 == config.data1 || config.data1 == 0) ? config.data0.ToString() : config.data0 + "-" + config.data1;
        m_labelRank.text = CConfig.CString.FormatStr("guild_war_award_rank_" + nState, strRank);

        List<AwardInfo> awards = config.GetAwardList(false);
        for (int i = 0; i < m_lstAward.Count; i++)
        {
            if (i < awards.Count)
            {
                m_lstAward[i].InitAward(awards[i].awardTypeID, awards[i].awardValue, false, false, false);
                Utils.SetActiveSafety(m_lstAward[i].gameObject, true);
            }
            else
            {
                Utils.SetActiveSafety(m_lstAward[i].gameObject, false);
            }
        }
    }
}
