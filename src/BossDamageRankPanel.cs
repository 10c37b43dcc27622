/*
 * Drives the boss damage leaderboard popup. A ShowBossDamageRank event opens it, picks the level
 * group that matches the player, queries that group's list and starts a once-per-second countdown
 * label. When the BossDamageList event arrives, the stored list for the chosen group is copied
 * into m_bossDamageList and shown through one of two wrap-content scroll views: the one with a
 * jump-to-my-rank button when the player appears in the list, and the other one otherwise. An
 * empty list switches the panel to the group's reward table, built from pooled BossAwardChild
 * rows. m_chooseIndex runs 0 to 3 in the UI but is sent as 1 to 4 to CData.duplicate and the award
 * config.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossDamageRankPanel:MonoBehaviour
{
    /// <summary>
    /// Row height in pixels, shared by both wrap lists and by the my-rank scroll target.
    /// </summary>
    const int CELL_HEIGHT = 120;
    const int BTN_MVOE_UNIT = 72;
    const int BTN_START_POS = 210;
    /// <summary>
    /// Selected group button, 0 to 3. It is set to -1 when the panel opens so the next group click
    /// is never ignored as a repeat.
    /// </summary>
    int m_chooseIndex = 0;
    int BTN_IS_SHOW;

    private UIScrollView m_scrollviewRank;
    private ScrollViewWrapContent m_rankWrap;
    private GameObject m_goRankChild;

    private UISprite[] m_listGroupBtnSprite = new UISprite[4];
    private UILabel[] m_listGroupBtnLabel = new UILabel[4];

    private List<BossDamageAwardChild> m_listBossDamageAwardChildScript = new List<BossDamageAwardChild>();
    private UIScrollView m_scrollviewAward;
    private GameObject m_goAwardChild;

    private UILabel m_labelAwardLefttimeLabel;
    private GameObject m_goAwardContent;
    private GameObject m_goRankContent;
    int m_nActivityEndTime = 0;
    // 相交线
    private GameObject m_goLine;
    // 活动中否
    bool m_isActivity = false;
    private List<GameObject> btnGroups = new List<GameObject>();
    private UILabel m_labelMyRank;
    private ExButton btnMyRank;
    /// <summary>
    /// Scroll offset of the player's own row, computed as its list index times CELL_HEIGHT.
    /// </summary>
    private float m_topMyRankPosY;
    /// <summary>
    /// Second wrap list, used when the player is not in the ranking. It shares OnInitializeItem and
    /// m_bossDamageList with m_rankWrap.
    /// </summary>
    private ScrollViewWrapContent m_rankWrapOhther;
    void Awake()
    {
        for (int i = 0; i < 4; i++)
        {
            m_listGroupBtnSprite[i] = transform.FindChild("Main/GroupButton" + i).GetComponent<UISprite>();
            m_listGroupBtnLabel[i] = m_listGroupBtnSprite[i].transform.FindChild("Label").GetComponent<UILabel>();
        }
        m_goRankChild = transform.FindChild("Main/RankContent/BossDamageRankChild").gameObject;
        m_scrollviewRank = transform.FindChild("Main/RankContent/RankScrollView").GetComponent<UIScrollView>();
        m_rankWrap = transform.FindChild("Main/RankContent/RankScrollView/GameObject").GetComponent<ScrollViewWrapContent>();
        m_rankWrap.onInitializeItem = OnInitializeItem;
        // Both wrap lists are cloned from the same row template, which is hidden later in Awake so
        // only the clones show.
        m_rankWrap.InitChilds<BossDamageRankChild>(m_goRankChild,1,8,0,CELL_HEIGHT,false);
        m_rankWrap.InitWrapInfo(CELL_HEIGHT,string.Empty);
        m_scrollviewAward = transform.FindChild("Main/AwardContent/AwardScrollView").GetComponent<UIScrollView>();
        m_goAwardChild = transform.FindChild("Main/AwardContent/BossAwardChild").gameObject;
        m_labelAwardLefttimeLabel = transform.FindChild("Main/RankContent/AwardLeftTimeLabel").GetComponent<UILabel>();
        m_labelMyRank = transform.FindChild("Main/RankContent/rank").GetComponent<UILabel>();
        btnMyRank = transform.FindChild("Main/RankContent/btnMyRank").GetComponent<ExButton>();
        btnMyRank.onClick.Add(new EventDelegate(OnClickBoosDamageMyRankEvent));
        m_rankWrapOhther = transform.FindChild("Main/RankContent/RankScrollViewOther/GameObject").GetComponent<ScrollViewWrapContent>();
        m_rankWrapOhther.onInitializeItem = OnInitializeItem;
        m_rankWrapOhther.InitChilds<BossDamageRankChild>(m_goRankChild, 1, 8, 0, CELL_HEIGHT, false);
        m_rankWrapOhther.InitWrapInfo(CELL_HEIGHT, string.Empty);
        m_goAwardContent = Utils.FindChildByPath(gameObject,"Main/AwardContent",true);
        m_goLine = m_goAwardContent.transform.FindChild("line").gameObject;
        m_goLine.SetActive(false);
        m_goRankContent = Utils.FindChildByPath(gameObject, "Main/RankContent", true);
        // Both event handlers stay registered for the object's lifetime and are removed in
        // OnDestroy.
        EventDispatcher.GameWorld.Regist("ShowBossDamageRank", OnShowBossDamageRank);
        EventDispatcher.GameWorld.Regist("BossDamageList", ShowBossDamageList);
        UIEventListener.Get(transform.FindChild("Mask").gameObject).onClick = OnMaskClick;
        UIEventListener.Get(transform.FindChild("CloseBtn").gameObject).onClick = OnMaskClick;
        UIEventListener.Get(transform.FindChild("Main/GroupButton0").gameObject).onClick = OnClickGroupOne;
        UIEventListener.Get(transform.FindChild("Main/GroupButton1").gameObject).onClick = OnClickGroupTwo;
        UIEventListener.Get(transform.FindChild("Main/GroupButton2").gameObject).onClick = OnClickGroupThree;
        UIEventListener.Get(transform.FindChild("Main/GroupButton3").gameObject).onClick = OnClickGroupFour;
        btnGroups.Add(transform.FindChild("Main/GroupButton0").gameObject);
        btnGroups.Add(transform.FindChild("Main/GroupButton1").gameObject);
        btnGroups.Add(transform.FindChild("Main/GroupButton2").gameObject);
        btnGroups.Add(transform.FindChild("Main/GroupButton3").gameObject);
        m_goRankChild.SetActive(false);
        m_goAwardChild.SetActive(false);
        // The end time, in seconds since midnight, is read once here and used by every countdown
        // tick.
        m_nActivityEndTime = CConfig.Config.GetBossEndTime();
        ShowGroupBtns();
    }

    private void ShowGroupBtns()
    {
    }

    private void OnClickBoosDamageMyRankEvent()
    {
        if(null != m_scrollviewRank)
        {
            // Springs the rank list to the stored row offset. For the row at index 3 the target is
            // 3 * 120 - 5 = 355.
            SpringPanel.Begin(m_scrollviewRank.gameObject, new Vector3(0, m_topMyRankPosY-5, 0), 30);
        }
    }
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("ShowBossDamageRank", OnShowBossDamageRank);
        EventDispatcher.GameWorld.UnRegist("BossDamageList", ShowBossDamageList);
    }

    public void OnMaskClick(GameObject obj)
    {
        gameObject.SetActive(false);
    }
    public void OnClickGroupOne(GameObject go)
    {
        // Repeat clicks on the current group do nothing. A new choice sends a query with the
        // 1-based group number. Nothing is drawn here; drawing happens in ShowBossDamageList.
        if (m_chooseIndex != 0)
        {
            m_chooseIndex = 0;
            CData.duplicate.QueryBossDamageList(m_chooseIndex + 1);
            ChangeGroupButtonSprite();
        }
    }
    public void OnClickGroupTwo(GameObject go)
    {
        if (m_chooseIndex != 1)
        {
            m_chooseIndex = 1;
            CData.duplicate.QueryBossDamageList(m_chooseIndex + 1);
            ChangeGroupButtonSprite();
        }
    }
    public void OnClickGroupThree(GameObject go)
    {
        if (m_chooseIndex != 2)
        {
            m_chooseIndex = 2;
            CData.duplicate.QueryBossDamageList(m_chooseIndex + 1);
            ChangeGroupButtonSprite();
        }
    }
    public void OnClickGroupFour(GameObject go)
    {
        if (m_chooseIndex != 3)
        {
            m_chooseIndex = 3;
            CData.duplicate.QueryBossDamageList(m_chooseIndex + 1);
            ChangeGroupButtonSprite();
        }
    }
    /// <summary>
    /// 改变组选择按钮图片
    /// 选中fy2，否则fy3
    /// </summary>
    private void ChangeGroupButtonSprite()
    {
        // Only the chosen index gets the fy2 sprite, so with -1 every button shows fy3.
        for (int i = 0; i < 4; i++)
        {
            string buttonSpriteName = string.Empty;
            if (m_chooseIndex == i)
            {
                buttonSpriteName = "fy2";
            }
            else
            {
                buttonSpriteName = "fy3";
            }
            m_listGroupBtnSprite[i].spriteName = buttonSpriteName;
        }
    }
    private List<CBossDamageListSubUnitData> m_bossDamageList = new List<CBossDamageListSubUnitData>();
    
    /// <summary>
    /// 显示伤害排行
    /// </summary>
    public object OnShowBossDamageRank(params object[] objs)
    {
        IsActivity();
        gameObject.SetActive(true);
        // Reset to -1 so that whichever group handler runs next passes its repeat check and issues
        // a fresh query.
        m_chooseIndex = -1;
        for (int i = 0; i < 4; i++)
        {
            m_listGroupBtnLabel[i].text = CConfig.CString.FormatStr("boss_group_lev", (int)CConfig.Config.m_listRoleBossLev[i].x, (int)CConfig.Config.m_listRoleBossLev[i].y);
        }
        // Groups 2 to 4 are tested by inclusive level range. Any level outside them, including one
        // below every range, falls to group 1. With a range of (30, 49) at index 1, level 35
        // selects index 1 and queries group 2.
        int iLev = CData.playerInfo.nLev;
        if (iLev >= CConfig.Config.m_listRoleBossLev[1].x && iLev <= CConfig.Config.m_listRoleBossLev[1].y)
        {
            OnClickGroupTwo(null);
        }
        else if (iLev >= CConfig.Config.m_listRoleBossLev[2].x && iLev <= CConfig.Config.m_listRoleBossLev[2].y)
        {
            OnClickGroupThree(null);
        }
        else if (iLev >= CConfig.Config.m_listRoleBossLev[3].x && iLev <= CConfig.Config.m_listRoleBossLev[3].y)
        {
            OnClickGroupFour(null);
        }
        else
        {
            OnClickGroupOne(null);	
        }
        ShowAwardLeftTime();
        return null;
    }
    /// <summary>
    /// 显示奖励相交时间
    /// </summary>
    private void ShowAwardLeftTime()
    {
        // Cancelling first keeps repeated opens from stacking several timers. The Invoke at the
        // end reschedules this method every second.
        CancelInvoke("ShowAwardLeftTime");
        System.DateTime sysDate = Utils.GetServerTime();
        // m_isActivity is not recomputed here; it holds whatever IsActivity last set.
        if (m_isActivity)
        {
            // Seconds left are the configured end minus the server time of day. For example, 3725
            // shows as 1 hour, 2 minutes and 5 seconds.
            int iLeftTime = m_nActivityEndTime - (sysDate.Hour * 3600 + sysDate.Minute * 60 + sysDate.Second);
            m_labelAwardLefttimeLabel.text = CConfig.CString.FormatStr("boss_award_left_time", iLeftTime / 3600, (iLeftTime - iLeftTime / 3600 * 3600) / 60, iLeftTime % 60);
        }
        else
        {
            m_labelAwardLefttimeLabel.text = CConfig.CString.FormatStr("boss_award_no_activity");
        }
        Invoke("ShowAwardLeftTime", 1.0f);
    }

    public object ShowBossDamageList(params object[] objs)
    {
        RefreshDamageRankScrollView();
        return null;
    }
    private void ShowMyRank(bool isShow)
    {
        // Shows the my-rank label, jump button and countdown together with the main list, or hides
        // them all and shows the other list instead.
        m_labelMyRank.gameObject.SetActive(isShow);
        btnMyRank.gameObject.SetActive(isShow);
        m_labelAwardLefttimeLabel.gameObject.SetActive(isShow);
        if (isShow)
        {
            m_rankWrapOhther.transform.parent.gameObject.SetActive(false);
            m_rankWrap.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            m_rankWrapOhther.transform.parent.gameObject.SetActive(true);
            m_rankWrap.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 刷新伤害排行
    /// </summary>
    private void RefreshDamageRankScrollView()
    {
        // Starts in the no-rank layout. The scan below switches to the main list if the player's
        // row is found.
        ShowMyRank(false);
        CBossDamageListUnitData bossDamageListData = CData.duplicate.GetBossDamageList(m_chooseIndex + 1);
        if (bossDamageListData != null && bossDamageListData.dictBossDamage.Count > 0)
        {
            // 切换列表时需要将显示的数据清空
            m_bossDamageList = new List<CBossDamageListSubUnitData>();
            // Rows follow the dictionary's enumeration order. The wrap lists index by that order,
            // and m_topMyRankPosY measures by it.
            foreach (KeyValuePair<int, CBossDamageListSubUnitData> keyValue in bossDamageListData.dictBossDamage)
            {
                m_bossDamageList.Add(keyValue.Value);
            }
            // 显示排行榜
            m_goAwardContent.SetActive(false);
            m_goRankContent.SetActive(true);
            bool showRank = false;
            for (int i = 0; i < m_bossDamageList.Count; i++)
            {
                // A match stores the rank text and the row's scroll offset; for example, index 2
                // gives 240.
                if (m_bossDamageList[i].n64UserID == CData.playerInfo.nAccountID)
                {
                    m_labelMyRank.text = m_bossDamageList[i].nRank.ToString();
                    m_topMyRankPosY = i * CELL_HEIGHT;
                    ShowMyRank(true);
                    showRank = true;
                }
            }
            // The scroll position and the panel clip offset are reset together so the list
            // restarts from its first row.
            m_scrollviewRank.transform.localPosition = Vector3.zero;
            if (m_scrollviewRank.panel != null)
            {
                m_scrollviewRank.panel.clipOffset = Vector2.zero;
            }
            if(showRank)
            {
                m_rankWrap.minIndex = 0;
                // maxIndex is the row count. OnInitializeItem hides any wrap item whose index
                // falls past the end.
                m_rankWrap.maxIndex = m_bossDamageList.Count;
                m_rankWrap.SortBasedOnScrollMovement();
            }
            else
            {
                m_rankWrapOhther.minIndex = 0;
                m_rankWrapOhther.maxIndex = m_bossDamageList.Count;
                m_rankWrapOhther.SortBasedOnScrollMovement();
            }        
        }
        else
        {
            // 如果伤害排行为空，那么显示排行奖励
            RefreshBossAwardScrollView();
        }        
    }
    /// <summary>
    /// 伤害排行为空显示活动奖励
    /// </summary>
    private void RefreshBossAwardScrollView()
    {
        // 排行为空时显示奖励
        IsActivity();
        m_goRankContent.SetActive(false);
        m_goAwardContent.SetActive(true);
        // During the event the reward view is taller and starts lower (y -20, height 500) with the
        // divider hidden. Outside the event it shrinks to height 440 starting at y 20, and the
        // divider shows.
        if (m_isActivity)
        {
            m_scrollviewAward.panel.SetRect(0,-20,530,500);
            m_goLine.SetActive(false);
        }
        else
        {
            m_scrollviewAward.panel.SetRect(0,20,530,440);
            m_goLine.SetActive(true);
        }
        m_scrollviewAward.ResetPosition();
        List<CAwardUnitConfig> listAwardData = new List<CAwardUnitConfig>();
        // Each group index maps to its own award type. Any other value, such as -1, leaves the
        // list empty, so every pooled row is hidden below.
        if (m_chooseIndex == 0)
        {
            listAwardData = CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_BOSS_RANK_PRIZE_1);
        }
        else if (m_chooseIndex == 1)
        {
            listAwardData = CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_BOSS_RANK_PRIZE_2);
        }
        else if (m_chooseIndex == 2)
        {
            listAwardData = CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_BOSS_RANK_PRIZE_3);
        }
        else if (m_chooseIndex == 3)
        {
            listAwardData = CConfig.Award.GetAwardByTypeID(CAwardConfig.AWARD_TYPE_BOSS_RANK_PRIZE_4);
        }
        int index = 0;
        bool bStatus;
        for (int i = 0; i < listAwardData.Count; i++)
        {
            // Even rows get true and odd rows get false, so the flag alternates down the table.
            if (i % 2 == 0)
            {
                bStatus = true;
            }
            else
            {
                bStatus = false;
            }
            // Rows are created only when the pool is short and are reused afterwards. A new row is
            // placed at y = 200 - index * 100, so the fourth row sits at -100. Reused rows keep
            // the position they got when they were created.
            if (index >= m_listBossDamageAwardChildScript.Count)
            {
                GameObject goChild = NGUITools.AddChild(m_scrollviewAward.gameObject, m_goAwardChild);
                if (null != goChild)
                {
                    goChild.transform.localPosition = new Vector3(0, 200 - index*100, 0);
                    goChild.SetActive(true);
                    BossDamageAwardChild bossDamageAwardChild = goChild.GetComponent<BossDamageAwardChild>();
                    if (null != bossDamageAwardChild)
                    {
                        bossDamageAwardChild.SetData(bStatus, listAwardData[i].data0, listAwardData[i].data1, listAwardData[i].GetAwardList());
                        m_listBossDamageAwardChildScript.Add(bossDamageAwardChild);
                        index++;
                    }
                }
            }
            else
            {
                m_listBossDamageAwardChildScript[index].gameObject.SetActive(true);
                m_listBossDamageAwardChildScript[index].SetData(bStatus, listAwardData[i].data0, listAwardData[i].data1, listAwardData[i].GetAwardList());
                index++;
            }
        }
        // Pooled rows beyond the current award count are hidden rather than destroyed.
        for (int i = index; i < m_listBossDamageAwardChildScript.Count; i++)
        {
            m_listBossDamageAwardChildScript[i].gameObject.SetActive(false);
        }
    }

    void IsActivity()
    {
        // Activity is judged by comparing the server hour and minute with the configured begin and
        // end times, given in seconds since midnight. Seconds are ignored; the begin minute counts
        // as inside and the end minute as outside. With begin 43200 and end 45000, 12:00 through
        // 12:29 are active and 12:30 is not.
        m_isActivity = false;
        System.DateTime sysDate = Utils.GetServerTime();
        int iBossBeginTime = CConfig.Config.GetBossBeginTime();
        int iBeginHour = iBossBeginTime / 3600;
        int iBeginMin = (iBossBeginTime - 3600 * iBeginHour) / 60;
        int iBossEndTime = CConfig.Config.GetBossEndTime();
        int iEndHour = iBossEndTime / 3600;
        int iEndMin = (iBossEndTime - 3600 * iEndHour) / 60;
        if (sysDate.Hour > iBeginHour)
        {
            if (sysDate.Hour < iEndHour)
            {
                m_isActivity = true;
            }
            else if (sysDate.Hour == iEndHour)
            {
                if (sysDate.Minute < iEndMin)
                {
                    m_isActivity = true;
                }
            }
        }
        else if (sysDate.Hour == iBeginHour)
        {
            if (sysDate.Minute >= iBeginMin)
            {
                if (sysDate.Hour < iEndHour)
                {
                    m_isActivity = true;
                }
                else if (sysDate.Hour == iEndHour)
                {
                    if (sysDate.Minute < iEndMin)
                    {
                        m_isActivity = true;
                    }

                }
            }
        }
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            // Negative indexes leave the wrap item shown but unfilled.
            if (realIndex < 0)
            {
                return;
            }
            int realGroup = realIndex;
            // The loop runs once and looks up only the child named 0 inside each wrap item.
            for (int i = 0; i < 1; i++)
            {
                int index = realGroup + i; // 实际的索引
                Transform childTransform = go.transform.FindChild(i.ToString());
                if (childTransform != null)
                {
                    BossDamageRankChild child = childTransform.GetComponent<BossDamageRankChild>();
                    if (null != child)
                    {
                        child.gameObject.SetActive(true);
                        // Indexes past the list end hide the row and, for the first child, the
                        // whole wrap item, so the tail of a short list shows nothing.
                        if (index < m_bossDamageList.Count && index >= 0)
                        {
                            child.gameObject.SetActive(true);
                            // The group passed to the row is 1-based, matching the award config
                            // lookup.
                            child.SetData(index, m_chooseIndex + 1, m_bossDamageList[index]);
                        }
                        else
                        {
                            child.gameObject.SetActive(false);
                            if (i == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
}
