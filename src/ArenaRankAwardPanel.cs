/*
 * Shows the player's best rank, a wrap list of ArenaRankAwardItem rows from
 * achievementAwardListForUI and a grid of total awards. The ActTypeDrawAchPrize event rebuilds the
 * panel and then runs the award-display callback that a row stored in DrawDayilyPrize. It clears
 * the callback afterwards, so it runs once.
 */
using System.Collections.Generic;
using UnityEngine;
using MyExtensionMethod;
using Network;

public class ArenaRankAwardPanel : MonoBehaviour
{
    private GameObject m_bg;

    private GameObject m_itemCell;

    private UIGrid m_awardGrid;

    private ComponentList<ItemIcon, AwardInfo> m_awardList;

    private UILabel m_num;

    private Transform m_fill;

    private UIScrollView m_scrollView;

    private GameObject m_rankCell;

    private GameObject m_btnClose;

    private WrapList<ArenaRankAwardItem, CAwardUnitConfig> m_rankList;

    public static EventDelegate.Callback DrawDayilyPrize = null;

    private void FindObject(Transform tr)
    {
        tr.Find(ref m_bg, "Bg");
        tr.Find(ref m_itemCell, "MainPanel/BottomRight/ItemIcon");
        tr.Find(ref m_awardGrid, "MainPanel/BottomRight/TotalArardList/Fill/Grid");
        tr.Find(ref m_num, "MainPanel/BottomLeft/Num");
        tr.Find(ref m_fill, "MainPanel/RankList/ScrollView/Fill");
        tr.Find(ref m_scrollView, "MainPanel/RankList/ScrollView");
        tr.Find(ref m_rankCell, "MainPanel/RankList/ScrollView/RankCell");
        tr.Find(ref m_btnClose, "MainPanel/BtnClose");
    }

    private void Awake()
    {
        FindObject(base.transform);
        UIEventListener.Get(m_btnClose).onClick = Hidden;
        UIEventListener.Get(m_bg).onClick = Hidden;

        m_rankList = new WrapList<ArenaRankAwardItem, CAwardUnitConfig>(m_scrollView, m_fill, m_rankCell);
        m_awardList = new ComponentList<ItemIcon, AwardInfo>(m_awardGrid.gameObject, m_itemCell);

        EventDispatcher.GameWorld.Regist("ActTypeDrawAchPrize", new MyEventHandler(OnDrawAchPrize));
        Utils.UIOnClick(gameObject, "Bg", Hidden, true);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("ActTypeDrawAchPrize", new MyEventHandler(OnDrawAchPrize));
        // Dropping the static callback keeps a row's closure from running after this panel is
        // gone.
        DrawDayilyPrize = null;
    }

    private object OnDrawAchPrize(object[] objs)
    {
        // Unlike the daily-score panel there is no visibility check here, and UpdateData(true)
        // also makes a hidden panel visible.
        UpdateData(true);
        if (DrawDayilyPrize != null)
        {
            DrawDayilyPrize();
            DrawDayilyPrize = null;
        }

        return null;
    }

    public void UpdateData(bool isShow)
    {
        if (!isShow)
        {
            Hidden(null);
            return;
        }

        transform.SetVisiable(true);
        // This is the same nHighestRank that each ArenaRankAwardItem compares with its row's
        // data0.
        m_num.text = CData.arena.rankData.nHighestRank.ToString();
        m_rankList.Init(5, CData.arena.achievementAwardListForUI);
        // The total-awards grid is refilled on every open, and Reposition then lays out its cells.
        List<AwardInfo> awards = CData.arena.GetTotalAwards();
        m_awardList.UpdateData(awards);
        m_awardGrid.Reposition();
    }

    private void Hidden(GameObject go)
    {
        transform.SetVisiable(false);
    }
}
