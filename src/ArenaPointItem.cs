/*
 * Shows one daily-score award row: a title comparing today's score with the row's threshold data0,
 * the row's award list, and a claim button keyed by data1. The button has three states: the
 * Complete marker when data1 is already claimed, an active claim button when the score has reached
 * data0, or a grayed button that only shows a tip. Clicking an active button stores a callback in
 * ArenaPointPanel.DrawDayilyPrize and sends the draw request. ArenaPointPanel runs that callback
 * when its draw event arrives.
 */
using MyExtensionMethod;
using System.Collections.Generic;
using UnityEngine;

public class ArenaPointItem : MonoBehaviour, ICell<CAwardUnitConfig>
{
    private UIGrid m_grid;

    private ExButton m_btnOpt;

    private GameObject m_complete;

    private UILabel m_title;

    [SerializeField]
    private GameObject m_awardCell;

    private ComponentList<AwardItem, AwardInfo> m_awardList;

    private void FindObject(Transform tr)
    {
        tr.Find(ref m_grid, "Awards/Grid");
        tr.Find(ref m_awardCell, "Awards/AwardCell");
        tr.Find(ref m_btnOpt, "BtnOpt");
        tr.Find(ref m_complete, "Complete");
        tr.Find(ref m_title, "Title");
    }

    private void Awake()
    {
        FindObject(base.transform);
        m_awardList = new ComponentList<AwardItem, AwardInfo>(m_grid.gameObject, m_awardCell);
    }

    public void UpdateData(CAwardUnitConfig award)
    {
        UpdateDesc(award);
        List<AwardInfo> awards = award.GetAwardList();
        m_awardList.UpdateData(awards);
        UpdateBtnOpt(award, awards);
        m_grid.enabled = true;
    }

    public void SetVisible(bool isVisible)
    {
        gameObject.SetVisiable(isVisible);
    }

    public bool activeSelf
    {
        get
        {
            return gameObject.IsVisiable();
        }
    }

    private void UpdateDesc(CAwardUnitConfig award)
    {
        int dailyScore = CData.arena.rankData.nDailyScore;
        // A score equal to the threshold counts as reached. With data0 100 and a score of 100,
        // text9 is used; with a score of 99, text10 is used.
        if (dailyScore >= award.data0)
        {
            m_title.text = CConfig.CString.FormatStr("str_arena_text9", award.data0, dailyScore);
        }
        else
        {
            m_title.text = CConfig.CString.FormatStr("str_arena_text10", award.data0, dailyScore);
        }
    }

    private void UpdateBtnOpt(CAwardUnitConfig award, List<AwardInfo> infos)
    {
        if (CData.arena.IsPointReceived(award.data1))//已经领取
        {
            m_complete.SetActive(true);
            m_btnOpt.gameObject.SetActive(false);
        }
        else
        {
            m_btnOpt.gameObject.SetActive(true);
            m_complete.SetActive(false);
            //领取
            if (CData.arena.rankData.nDailyScore >= award.data0)
            {
                m_btnOpt.isGrayModel = false;
                m_btnOpt.label = CConfig.CString.GetStr("str_arena_text5");
                // EventDelegate.Set replaces the handler that a reused row got from an earlier
                // award, so a click sends only this award's data1.
                EventDelegate.Set(m_btnOpt.onClick, () => { OnBtnOptClick(award.data1, infos); });
                // Every refresh of a claimable row adds its awards here. ArenaPointPanel clears
                // this collection before it refreshes, so entries from older refreshes don't pile
                // up.
                CData.arena.AddAwawdItem(infos);
            }
            else
            {
                m_btnOpt.isGrayModel = true;
                m_btnOpt.label = CConfig.CString.GetStr("str_arena_text3");
                EventDelegate.Set(m_btnOpt.onClick, () => { CUIPanelContral.ShowTipByKey("str_arena_text11"); });
            }
        }
    }

    private void OnBtnOptClick(int point, List<AwardInfo> infos)
    {
        // The callback is static and holds one slot, so a click on another row overwrites it
        // before the response returns.
        ArenaPointPanel.DrawDayilyPrize = delegate
             {
                 CUIPanelContral.ShowAwardPanelByCustom(infos);
             };
        CData.arena.SendArenaAsk(Network.stArenaRankOpt.TYPE.ACT_TYPE_DRAW_DAYILY_PRIZE, 0, 0, point);
    }
}
