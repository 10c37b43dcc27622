/*
 * Builds the arena rules page inside one scroll view: an optional best-rank block with its awards,
 * the battle rule text, the highest-rank rule text and a table of rank award brackets. The two
 * rule sections and the bracket table are built only on the first UpdateData(true), which also
 * caches the heights of the rule sections. Every open then restacks the sections vertically using
 * those heights. The best-rank block is refreshed on each open, and whether it is shown decides
 * where the battle rule section starts.
 */
using MyExtensionMethod;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ArenaRulePanel : MonoBehaviour
{
    private GameObject m_bg;

    private GameObject m_btnClose;

    private GameObject m_ruleCell;

    private GameObject m_itemCell;

    private GameObject m_rankCell;

    private GameObject m_awardCell;

    private UIScrollView m_scrollview;

    /// <summary>
    /// This is the top of the first label inside each rule list; the rule heights are measured from
    /// here.
    /// </summary>
    private readonly Vector3 m_startPos = new Vector3(0f, -20f, 0f);

    /// <summary>
    /// The battle rule section goes here when the best-rank block is shown, leaving room above it.
    /// m_NotRankPos moves the section to the top when that block is hidden.
    /// </summary>
    private Vector3 m_NormPos = new Vector3(-12f, -213f, 0f);
    private Vector3 m_NotRankPos = new Vector3(-12f, 0f, 0f);


    private GameObject m_myHighestRank;

    private UIGrid m_grid;

    private UILabel m_awardDesc;

    private UILabel m_num;

    private Transform m_battleRule;

    private GameObject m_battleRuleList;

    private Transform m_highestRankRule;

    private GameObject m_highestRankRuleList;

    private Transform m_rankArard;

    private GameObject m_rankArardList;

    private ComponentList<AwardItem, AwardInfo> m_awardList;

    /// <summary>
    /// Guards the one-time build of the rule labels and bracket rows, which add new children every
    /// time they run.
    /// </summary>
    private bool m_isFirstEnter = true;

    private int m_ruleHeight;

    private int m_rankRuleHeight;

    private void FindObject(Transform tr)
    {
        tr.Find(ref m_bg, "Bg");
        tr.Find(ref m_btnClose, "MainPanel/BtnClose");
        tr.Find(ref m_ruleCell, "MainPanel/RuleCell");
        tr.Find(ref m_itemCell, "MainPanel/ItemCell");
        tr.Find(ref m_rankCell, "MainPanel/RankCell");
        tr.Find(ref m_awardCell, "MainPanel/AwardCell");
        tr.Find(ref m_scrollview, "MainPanel/ScrollView");
        tr.Find(ref m_myHighestRank, "MainPanel/ScrollView/Fill/MyHighestRank");
        tr.Find(ref m_grid, "MainPanel/ScrollView/Fill/MyHighestRank/Awards/Grid");
        tr.Find(ref m_awardDesc, "MainPanel/ScrollView/Fill/MyHighestRank/Text2");
        tr.Find(ref m_num, "MainPanel/ScrollView/Fill/MyHighestRank/Rank/Num");
        tr.Find(ref m_battleRule, "MainPanel/ScrollView/Fill/BattleRule");
        tr.Find(ref m_battleRuleList, "MainPanel/ScrollView/Fill/BattleRule/RuleList");
        tr.Find(ref m_highestRankRule, "MainPanel/ScrollView/Fill/HighestRankRule");
        tr.Find(ref m_highestRankRuleList, "MainPanel/ScrollView/Fill/HighestRankRule/RuleList");
        tr.Find(ref m_rankArard, "MainPanel/ScrollView/Fill/RankArard");
        tr.Find(ref m_rankArardList, "MainPanel/ScrollView/Fill/RankArard/RankList");
    }

    private void Awake()
    {
        FindObject(base.transform);
        UIEventListener.Get(m_btnClose).onClick = Hidden;
        UIEventListener.Get(m_bg).onClick = Hidden;
        m_awardList = new ComponentList<AwardItem, AwardInfo>(m_grid.gameObject, m_itemCell);
    }

    public void UpdateData(bool isShow)
    {
        if (!isShow)
        {
            Hidden(null);
            return;
        }

        transform.SetVisiable(true);
        int rank = CData.arena.rankData.nHighestRank;
        var config = CConfig.Award.GetArenaRankConfig(rank);
        // When there is no bracket config for the best rank, the block is hidden and the battle
        // rule moves up to y 0.
        if (config == null)
        {
            m_myHighestRank.SetVisiable(false);
            m_battleRule.localPosition = m_NotRankPos;

        }
        else
        {
            UpdateMyHighestRank(rank, config);
            m_battleRule.localPosition = m_NormPos;
        }

        // Running the Init methods again would add a second copy of every label and row under the
        // same parents.
        if (m_isFirstEnter)
        {
            m_isFirstEnter = false;
            m_ruleHeight = InitBattleRule();
            m_rankRuleHeight = InitHighestRankRule();
            InitRankArard();
        }
        else
        {
            // Later openings reset scrolling; the rule cells keep their first layout.
            m_scrollview.ResetPosition();
        }
        // Each section sits 26 below the previous section's measured height. With the battle rule
        // at y -213 and m_ruleHeight 122, the highest-rank rule goes to y -213 - 122 - 26 = -361.
        m_highestRankRule.localPosition = m_battleRule.localPosition + new Vector3(0, -m_ruleHeight - 26);
        m_rankArard.localPosition = m_highestRankRule.localPosition + new Vector3(0, -m_rankRuleHeight - 26);
    }

    private void UpdateMyHighestRank(int rank, CAwardUnitConfig config)
    {
        m_myHighestRank.SetVisiable(true);
        // Equal bounds use the one-number text1; differing bounds use text2 with both numbers.
        if (config.data0 == config.data1)
        {
            m_awardDesc.text = CConfig.CString.FormatStr("str_arena_text1", config.data0);
        }
        else
        {
            m_awardDesc.text = CConfig.CString.FormatStr("str_arena_text2", config.data0, config.data1);
        }
        m_num.text = rank.ToString();
        List<AwardInfo> awards = config.GetAwardList();
        m_awardList.UpdateData(awards);
        m_grid.Reposition();
    }

    private int InitBattleRule()
    {
        // Each line of the rule text becomes its own label, placed just under the previous one by
        // that label's height.
        string[] lines = CConfig.CString.GetStr("str_arena_text12").Split('\n');
        Vector3 cur = m_startPos;
        for (int i = 0; i < lines.Length; ++i)
        {
            string line = lines[i];
            UILabel label = NGUITools.AddChild(m_battleRuleList, m_ruleCell).GetComponent<UILabel>();
            label.text = line;
            label.cachedTransform.localPosition = cur;
            cur = cur - new Vector3(0, label.height);
        }

        // For example, starting at y -20 with three labels of height 30, cur.y ends at -110 and
        // the height is -20 + 110 + 32 = 122. An empty text still splits into one empty line and
        // gets one label.
        int height = (int)(m_startPos.y - cur.y + 32);
        return height;
    }

    private int InitHighestRankRule()
    {
        // Uses the same stacking as InitBattleRule, here for the highest-rank rule text. Splitting
        // on the "\n" string yields the same lines as splitting on the '\n' character.
        string[] lines = CConfig.CString.GetStr("str_arena_text17").Split(new string[] { "\n" }, StringSplitOptions.None);
        Vector3 cur = m_startPos;
        for (int i = 0; i < lines.Length; ++i)
        {
            string line = lines[i];
            UILabel label = NGUITools.AddChild(m_highestRankRuleList, m_ruleCell).GetComponent<UILabel>();
            label.text = line;
            label.cachedTransform.localPosition = cur;
            cur = cur - new Vector3(0, label.height);
        }

        int height = (int)(m_startPos.y - cur.y + 32);
        return height;
    }

    private void InitRankArard()
    {
        List<CAwardUnitConfig> awards = CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_ARENA_CIRCLE);
        // Brackets are ordered by their first bound, ascending.
        awards.Sort((l, r) => { return l.data0.CompareTo(r.data0); });
        // The first bracket row sits at y -50, and each next row goes below the previous one by
        // that row's widget height.
        Vector3 offset = new Vector3(0, -50);
        for (int i = 0; i < awards.Count; ++i)
        {
            CAwardUnitConfig config = awards[i];
            UIWidget item = NGUITools.AddChild(m_rankArardList, m_rankCell).GetComponent<UIWidget>();
            GameObject gridTrans = item.cachedTransform.Find("Awards/Grid").gameObject;
            UILabel rankLabel = item.cachedTransform.Find("Rank").GetComponent<UILabel>();
            // Makes the same one-number versus range choice as the best-rank block, using text15
            // and text16.
            if (config.data0 == config.data1)
            {
                rankLabel.text = CConfig.CString.FormatStr("str_arena_text15", config.data0);
            }
            else
            {
                rankLabel.text = CConfig.CString.FormatStr("str_arena_text16", config.data0, config.data1);
            }
            List<AwardInfo> infos = config.GetAwardList();
            for (int j = 0; j < infos.Count; ++j)
            {
                AwardInfo info = infos[j];
                // Award cells are added straight under the row's Awards/Grid, one per award, with
                // no reuse.
                AwardItemObject itemObj = NGUITools.AddChild(gridTrans, m_awardCell).GetComponent<AwardItemObject>();
                itemObj.SetData(info);
            }
            gridTrans.GetComponent<UIGrid>().Reposition();
            item.cachedTransform.localPosition = offset;

            offset = offset - new Vector3(0, item.height);
        }
    }

    private void Hidden(GameObject go)
    {
        transform.SetVisiable(false);
    }
}
