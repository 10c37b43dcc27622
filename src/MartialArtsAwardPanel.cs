/*
 * Browses ranking rewards through a daily/weekly toggle and five level tabs. Together, nAwardType
 * and nAwardLevel decide which award configs ShowAwardBy lays out in pooled MartialArtsAwardItem
 * rows. The level also picks the league config that supplies the promotion and relegation text.
 * Start selects the tab for the player's group, treating 0 as 1, and then shows daily rewards. The
 * toggle and the tabs reload the list only when the choice actually changes.
 */
using UnityEngine;
using Network;
using System.Collections.Generic;
/// <summary>
/// 这个界面是指竞技场的排名奖励界面，由1个界面切换成5个等级的相差的奖励信息数组界面，这个界面是在点击排名时，显示的信息界面
/// </summary>
public class MartialArtsAwardPanel : MonoBehaviour 
{
    enum MartiaAwardLevel
    { 
        LEVEL5 = 5,
        LEVEL4 = 4,
        LEVEL3 = 3,
        LEVEL2 = 2,
        LEVEL1 = 1,
    };

    ExButton btnDay;
    GameObject btnDaySprite;
    UILabel btnDayLabel;

    ExButton btnWeek;
    GameObject btnWeekSprite;
    UILabel btnWeekLabel;

    List<ExTabButton> m_lstGoBtns = new List<ExTabButton>();

    //think: 滚动列表显示界面
    UIScrollView scrollView;
    //think: 每在1个单元中的总列表信息显示对象
    GameObject Item;

    UILabel LabelReward;
    UILabel LabelGroup;
    Vector3 BasePos = Vector3.zero;

    //think: 默认为每日奖励5级组
    int nAwardType = CAwardConfig.AWARD_TYPE_LEAGUE_DAY;
    /// <summary>
    /// Starts at 5, so the tab for group 5 causes no reload inside SelectBtnShow; the ShowAwardBy
    /// call in Start covers that case.
    /// </summary>
    int nAwardLevel = 5;
    List<MartialArtsAwardItem> m_lstItem = new List<MartialArtsAwardItem>();
    void Awake () {
        btnDay = transform.FindChild("btnDay").GetComponent<ExButton>();
        btnDay.onClick.Add(new EventDelegate(onBtnDay));
        btnDaySprite = btnDay.transform.FindChild("select").gameObject;
        btnDayLabel = btnDay.transform.GetComponent<UILabel>();

        btnWeek = transform.FindChild("btnWeek").GetComponent<ExButton>();
        btnWeek.onClick.Add(new EventDelegate(onBtnWeek));
        btnWeekSprite = btnWeek.transform.FindChild("select").gameObject;
        btnWeekLabel = btnWeek.transform.GetComponent<UILabel>();

        LabelReward = transform.FindChild("txtReward").GetComponent<UILabel>();
        LabelGroup = transform.FindChild("txtGroup").GetComponent<UILabel>();

        //think: 起始的Button，物品类型的1种类型，注意：1到5的级别组和类别顺序已经颠倒排序
        Transform tr = transform.FindChild("LevelButtons");
        for (int i = 1; i <= 5; i++)
        {
            string strTemp = "BtnLevel" + i.ToString();
            ExTabButton tempBtn = tr.FindChild(strTemp).GetComponent<ExTabButton>();
            UIEventListener.Get(tempBtn.gameObject).onClick = SelectBtnShow;
            m_lstGoBtns.Add(tempBtn);
        }
        //think: 物品显示滚动条界面
        scrollView = transform.FindChild("ScrollView").GetComponent<UIScrollView>();
        Item = scrollView.transform.FindChild("Item").gameObject;
        Item.SetActive(false);
        BasePos = Item.transform.localPosition;
    }

    void Start()
    {
        //think: 获取竞技场组别，并初始化所在的级别组
        int nUccGroup = CData.martialArts.m_BaseInfo.ucGroup;
        // Group 0 is treated as group 1, so the tab index below is never −1.
        if (nUccGroup == 0)
        {
            nUccGroup = 1;
        }

        // Tab index is group − 1, so group 3 selects BtnLevel3 at index 2.
        if (m_lstGoBtns[nUccGroup - 1] != null)
        {
            SelectBtnShow(m_lstGoBtns[nUccGroup - 1].gameObject);
            m_lstGoBtns[nUccGroup - 1].normalSprite.spriteName = "fy2";
        }

        //默认展示为每日奖励
        ShowAwardBy(nAwardType, nAwardLevel);
        LabelReward.text = CConfig.CString.FormatStr("league_rewards_day");
        // nAwardType is already daily here, so this call only sets the day label white and dims
        // the week label.
        onBtnDay();
    }
    /// <summary>
    /// 每日
    /// </summary>
    private void onBtnDay()
    {
        // Picking the type that is already shown only recolours the two labels; the sprites and
        // the list stay as they are.
        if (nAwardType == CAwardConfig.AWARD_TYPE_LEAGUE_DAY)
        {
            SelectLabelShow(btnDayLabel, true);
            SelectLabelShow(btnWeekLabel, false);
            return;
        }
        //think: 精灵的更换
        btnDaySprite.SetActive(true);
        btnWeekSprite.SetActive(false);
        nAwardType = CAwardConfig.AWARD_TYPE_LEAGUE_DAY;
        ShowAwardBy(nAwardType, nAwardLevel);
        LabelReward.text = CConfig.CString.FormatStr("league_rewards_day");
    }

    /// <summary>
    /// 每周
    /// </summary>
    void onBtnWeek()
    {
        if (nAwardType == CAwardConfig.AWARD_TYPE_LEAGUE_WEEK)
        {
            SelectLabelShow(btnDayLabel, false);
            SelectLabelShow(btnWeekLabel, true);
            return;
        }
        //think: 精灵的更换
        btnDaySprite.SetActive(false);
        btnWeekSprite.SetActive(true);
        nAwardType = CAwardConfig.AWARD_TYPE_LEAGUE_WEEK;
        ShowAwardBy(nAwardType, nAwardLevel);
        LabelReward.text = CConfig.CString.FormatStr("league_rewards_week");
    }

    /// <summary>
    /// Tab i stands for level i + 1. The clicked tab gets "fy2" with no gradient, and the others
    /// get "fy3" with a gradient. The list reloads only when the level changes.
    /// </summary>
    void SelectBtnShow(GameObject go)
    {
        for (int i = 0; i < m_lstGoBtns.Count; i++)
        {
            if (m_lstGoBtns[i].gameObject == go)
            {
                if (nAwardLevel != i+1)
                {
                    m_lstGoBtns[i].normalSprite.spriteName = "fy2";
                    SelectBtnLabelShow(m_lstGoBtns[i].txtLabel, true);
                    ShowAwardBy(nAwardType, i + 1);
                    nAwardLevel = i + 1;
                }
            }
            else
            {
                m_lstGoBtns[i].normalSprite.spriteName = "fy3";
                SelectBtnLabelShow(m_lstGoBtns[i].txtLabel, false);
            }
        } 
    }

    void SelectLabelShow(UILabel label, bool isSelect)
    { 
        if(isSelect)
        {
            label.color = Color.white;
        }
        else
        {
            // Dimmed colour for the toggle label that is not selected.
            label.color = new Color(0.6f, 0.64f, 0.79f);
        }
    }

    void SelectBtnLabelShow(UILabel label, bool isSelect)
    { 
        //think: 如果是选择了，则没有渐变色，否则有渐变色
        label.applyGradient = !isSelect;
    }
    /// <summary>
    /// 设定显示的奖励信息的组合项
    /// </summary>
    /// <param name="nType"></param>
    /// <param name="nLevel"></param>
    void ShowAwardBy(int nType, int nLevel)
    {
        //think: 1先明确关闭其他列表信息
        for (int i = 0; i < m_lstItem.Count; i++)
        {
            // Every pooled row is hidden first, and only as many rows as the new list needs are
            // shown again. Rows left over from a longer earlier list stay hidden.
            m_lstItem[i].gameObject.SetActive(false);
        }
        //think: 2增添新的列表信息
        List<CAwardUnitConfig>  lstAward = CConfig.Award.GetAwardByTypeID(nType, nLevel);
        if(lstAward.Count > 0)
        {
            // The pool only grows. For example, with 3 rows and 5 awards, two rows are added at
            // BasePos.y − 360 and − 480, 120 units apart.
            if( lstAward.Count > m_lstItem.Count )
            {
                int nCount = lstAward.Count - m_lstItem.Count;
                for( int i = 0; i < nCount; i++ )
                {
                    MartialArtsAwardItem item = NGUITools.AddChild(scrollView.gameObject, Item).GetComponent<MartialArtsAwardItem>();
                    item.transform.localPosition = new Vector3(BasePos.x, BasePos.y - m_lstItem.Count * 120);
                    m_lstItem.Add(item);
                }
            }
            //think: 设定显示的奖励信息的组合项
            for( int i = 0; i < lstAward.Count; i++ )
            {
                m_lstItem[i].gameObject.SetActive(true);
                m_lstItem[i].SetAwardInfo(lstAward[i]);
            }
        }
        // Looked up with the same number as the tab level. A null result leaves LabelGroup with
        // the text from the previous call.
        LeagueUnitConfig league = CConfig.League.GetLeagueUnitConfigByGroup(nLevel);
        if (league == null)
        {
            return;
        }

        //think: 排名奖励区域赛季结束以后是统一显示的，而组别的升降是动态的，根据组别集合中配置确定
        string strDesc = CConfig.CString.FormatStr("league_season_end");
        // The season-end text comes first. A nonzero nData3 appends the promotion line with that
        // number, and a nonzero nData4 appends the relegation line.
        if (league.nData3 != 0)
        {
            strDesc += CConfig.CString.FormatStr("league_group_up", league.nData3);
        }
        if (league.nData4 != 0)
        {
            strDesc += CConfig.CString.FormatStr("league_group_down", league.nData4);
        }
        LabelGroup.text = strDesc;
    }
}
