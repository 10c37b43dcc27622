/*
 * Hosts the daily-score award list: it shows today's score, fills the point rows from
 * pointAwardListForUI and offers a one-key claim button. Rows put their award-display callback in
 * the static DrawDayilyPrize before sending a draw request. When the ActTypeDrawDayilyPrize event
 * arrives while the panel is visible, the panel either lets the arena data show its awards for the
 * END status or runs and clears that callback. It then rebuilds itself so that claimed rows switch
 * state. OnDestroy drops the callback so no row closure outlives the panel.
 */
using MyExtensionMethod;
using Network;
using UnityEngine;
public class ArenaPointPanel : MonoBehaviour
{
    private GameObject m_bg;

    private ExButton m_btnOneKey;

    private UILabel m_num;

    private UIGrid m_grid;

    private UIScrollView m_scrollView;

    private GameObject m_pointCell;

    private GameObject m_awardCell;

    private UILabel m_text2;

    private UILabel m_text1;

    private GameObject m_btnClose;

    private ComponentList<ArenaPointItem, CAwardUnitConfig> m_pointList;

    private bool m_hasNotReceive = false;

    public static EventDelegate.Callback DrawDayilyPrize = null;

    private void FindObject(Transform tr)
    {
        tr.Find(ref m_bg, "Bg");
        tr.Find(ref m_btnOneKey, "MainPanel/BtnOneKey");
        tr.Find(ref m_num, "MainPanel/BottomLeft/Num");
        tr.Find(ref m_grid, "MainPanel/RankList/ScrollView/Fill/Grid");
        tr.Find(ref m_scrollView, "MainPanel/RankList/ScrollView");
        tr.Find(ref m_pointCell, "MainPanel/RankList/PointCell");
        tr.Find(ref m_awardCell, "MainPanel/RankList/AwardCell");
        tr.Find(ref m_text2, "MainPanel/Text2");
        tr.Find(ref m_text1, "MainPanel/Text1");
        tr.Find(ref m_btnClose, "MainPanel/BtnClose");
    }

    private void Awake()
    {
        FindObject(base.transform);
        UIEventListener.Get(m_bg).onClick = Hidden;
        UIEventListener.Get(m_btnClose).onClick = Hidden;
        EventDelegate.Set(m_btnOneKey.onClick, OnBtnOneKeyClick);
        m_pointList = new ComponentList<ArenaPointItem, CAwardUnitConfig>(m_grid.gameObject, m_pointCell);

        EventDispatcher.GameWorld.Regist("ActTypeDrawDayilyPrize", new MyEventHandler(OnDrawDayilyPrize));
    }

    private void OnDestroy()
    {
         EventDispatcher.GameWorld.UnRegist("ActTypeDrawDayilyPrize", new MyEventHandler(OnDrawDayilyPrize));
        DrawDayilyPrize = null;
    }

    private object OnDrawDayilyPrize(object[] objs)
    {
        // Parameter 0 is read as a byte status and compared with the ActTypeStatus values.
        byte id = EventDispatcher.GetParamValue<byte>(0, objs);

        // While the panel is hidden the event is ignored, and any pending callback stays set for a
        // later event.
        if (gameObject.IsVisiable())
        {
            // The END status shows the arena data's own award display and leaves DrawDayilyPrize
            // as it is.
            if (id == (byte)ActTypeStatus.ACT_TYPE_STATUS_END)
            {
                CData.arena.DisplayAwards();
            }
            else if (DrawDayilyPrize != null)
            {
                DrawDayilyPrize();
                // The callback is cleared after one run, so a later event can't show the same
                // awards twice.
                DrawDayilyPrize = null;
            }

            UpdateData(true);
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
        // ArenaPointItem rows add their claimable awards to this collection when refreshed, so it
        // is emptied before the list below is refreshed.
        CData.arena.ClearAwawdItem();

        m_text1.text = CConfig.CString.GetStr("str_arena_text7");
        m_text2.text = CConfig.CString.GetStr("str_arena_text8");

        m_num.text = CData.arena.rankData.nDailyScore.ToString();
        m_pointList.UpdateData(CData.arena.pointAwardListForUI);
        m_scrollView.ResetPosition();
        m_grid.Reposition();

        m_hasNotReceive = CData.arena.HasNotReceivePointAward;
        // A grayed button still receives clicks. OnBtnOneKeyClick checks the cached flag and shows
        // a tip instead of sending.
        m_btnOneKey.isGrayModel = !m_hasNotReceive;
    }

    private void OnBtnOneKeyClick()
    {
        if (m_hasNotReceive)
        {
            CData.arena.SendArenaAsk(stArenaRankOpt.TYPE.ACT_TYPE_DRAW_DAYILY_PRIZE_ONE_KEY, 0, 0, 0);
        }
        else
        {
            CUIPanelContral.ShowTipByKey("str_arena_text14");
        }
    }

    private void Hidden(GameObject go)
    {
        transform.SetVisiable(false);
    }
}
