/*
 * Draws one boss ranking tier: a label for a single rank or a rank range, and up to three reward
 * slots bound in Awake from the children CommonAward0 to CommonAward2.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossDamageAwardChild : MonoBehaviour
{
    private const int BOSS_RANK_AWARD_AMOUNT = 3;

    // 元素
    private UILabel m_labelRank;
    private CommonAward[] m_listAward = new CommonAward[BOSS_RANK_AWARD_AMOUNT];

    private void Awake()
    {
        m_labelRank = this.transform.FindChild("RankLabel").GetComponent<UILabel>();
        for (int i = 0; i < BOSS_RANK_AWARD_AMOUNT; ++i)
        {
            m_listAward[i] = this.transform.FindChild("CommonAward" + i.ToString()).GetComponent<CommonAward>();
        }
    }

    private void OnDestroy()
    {

    }

    /// <summary>
    /// 设置排名取档次
    /// </summary>
    /// <param name="bShowBG">1、是否显示背景；2、排名范围；3、道具列表</param>
    public void SetData(bool bShowBG, int nFromRank, int nToRank, List<AwardInfo> listAward)
    {
        // Equal bounds show a single rank. A range such as 4 to 10 uses the "_ex" string with both
        // bounds.
        if (nFromRank == nToRank)
        {
            m_labelRank.text = CConfig.CString.FormatStr("boss_award_rank_label", nFromRank);
        }
        else
        {
            m_labelRank.text = CConfig.CString.FormatStr("boss_award_rank_label_ex", nFromRank, nToRank);
        }

        for (int i = 0; i < BOSS_RANK_AWARD_AMOUNT; ++i)
        {
            // Slots beyond the list are hidden, and list entries beyond the third are not shown.
            // listAward must not be null.
            if (i >= listAward.Count)
            {
                m_listAward[i].gameObject.SetActive(false);
                continue;
            }
            m_listAward[i].gameObject.SetActive(true);
            m_listAward[i].InitAward(listAward[i].awardTypeID, listAward[i].awardValue, false, false, false);
        }
    }
}
