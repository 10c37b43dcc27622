/*
 * Shows one highest-rank achievement row: the rank threshold data0, its award list, and a claim
 * button keyed by data1. The button is grayed with a tip while the best rank is still worse than
 * data0. It is replaced by the Complete marker once data1 is claimed, and is active otherwise. An
 * active click stores an award-display callback in ArenaRankAwardPanel.DrawDayilyPrize and sends
 * the achievement draw request.
 */
using MyExtensionMethod;
using System.Collections.Generic;
using UnityEngine;

public class ArenaRankAwardItem : MonoBehaviour, IItem<CAwardUnitConfig>
{
    private GameObject m_complete;

    private ExButton m_btnOpt;

    [SerializeField]
    private GameObject m_awardCell;

    private UIGrid m_grid;

    private UILabel m_text;

    private ComponentList<AwardItem, AwardInfo> m_awardList;

    public Transform CacheTransform { get; private set; }

    private void FindObject(Transform tr)
    {
        tr.Find(ref m_complete, "Complete");
        tr.Find(ref m_btnOpt, "BtnOpt");
        tr.Find(ref m_grid, "Awards/Grid");
        tr.Find(ref m_awardCell, "Awards/AwardCell");
        tr.Find(ref m_text, "Rank/Text");
        CacheTransform = tr;
    }

    private void Awake()
    {
        FindObject(base.transform);
        m_awardList = new ComponentList<AwardItem, AwardInfo>(m_grid.gameObject, m_awardCell);
    }

    public void UpdateData(CAwardUnitConfig award, int idx)
    {
        // A null award returns early, so the row keeps whatever it showed before.
        if (null == award)
        {
            return;
        }

        m_text.text = CConfig.CString.FormatStr("str_arena_text13", award.data0);
        List<AwardInfo> awards = award.GetAwardList(false);
        m_awardList.UpdateData(awards);
        m_grid.Reposition();
        UpdateBtnOpt(award, awards);
    }

    private void UpdateBtnOpt(CAwardUnitConfig award, List<AwardInfo> infos)
    {
        // Smaller rank numbers are better. With a best rank of 30 and data0 10, 30 > 10, so the
        // row stays locked; a best rank of 10 or 5 passes.
        if (CData.arena.rankData.nHighestRank > award.data0) //没有达到排名
        {
            m_complete.SetActive(false);
            m_btnOpt.gameObject.SetActive(true);
            m_btnOpt.isGrayModel = true;
            m_btnOpt.label = CConfig.CString.GetStr("str_arena_text3");
            EventDelegate.Set(m_btnOpt.onClick, () => CUIPanelContral.ShowTipByKey("str_arena_text4"));
            return;
        }

        if (CData.arena.IsAchievementReceived(award.data1))
        {
            m_complete.SetActive(true);
            m_btnOpt.gameObject.SetActive(false);
        }
        else
        {
            m_complete.SetActive(false);
            m_btnOpt.gameObject.SetActive(true);

            m_btnOpt.isGrayModel = false;
            m_btnOpt.isEnabled = true;
            m_btnOpt.label = CConfig.CString.GetStr("str_arena_text5");
            // Set replaces the handler left by a previous award on this reused row.
            EventDelegate.Set(m_btnOpt.onClick, () => { OnBtnOptClick(award.data1, infos); });
        }
    }

    private void OnBtnOptClick(int rank, List<AwardInfo> info)
    {
        // Only one callback is kept. ArenaRankAwardPanel runs it when the achievement draw event
        // arrives.
        ArenaRankAwardPanel.DrawDayilyPrize = delegate
        {
            CUIPanelContral.ShowAwardPanelByCustom(info);
        };
        CData.arena.SendArenaAsk(Network.stArenaRankOpt.TYPE.ACT_TYPE_DRAW_ACH_PRIZE, 0, 0, rank);
    }
}
