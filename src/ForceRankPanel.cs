/*
 * Draws one ranking, force or spending as chosen by m_rankType, across four sub-pages: rank
 * rewards, the ranking list, level rewards and the rules. The owner sets m_rankType, then calls
 * SetTitleBgAndBtns and UpdateForceInfoPage. UpdateForceInfoPage reads the player's value and rank
 * from game data, shows the selected sub-page with those numbers, then fills the personal info
 * strip. That strip shows the player's rank or value and the reward tier it earns, built from
 * clones of a hidden template item. Update refreshes the countdown label every sixth frame for the
 * activity that matches the current ranking.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

public class ForceRankPanel : MonoBehaviour
{
    /// <summary>
    /// Page indices match the Btn1..Btn4 child names, and SetBtnStatus relies on this when it
    /// builds paths from them.
    /// </summary>
    private const int PAGE_INDEX_RANK_AWARD = 1;
    private const int PAGE_INDEX_RANK_INFO = 2;
    private const int PAGE_INDEX_FIGHT_AWARD = 3;
    private const int PAGE_INDEX_ACTIVE_DESC = 4;

    private UILabel m_txtTime;
    //页面四个按钮
    private ExButton m_forceBtn1;
    private ExButton m_forceBtn2;
    private ExButton m_forceBtn3;
    private ExButton m_forceBtn4;

    //我的数据
    private UIPanel m_myInfoPanel;
    /// <summary>
    /// Horizontal spacing between cloned award items in the personal award row.
    /// </summary>
    private static int POS_ITEM_X = 60;
    private GameObject m_goItem;
    private UILabel m_txtMyValue;   //战斗力值或消费数
    private UISprite m_sprMyCost;   //消费数值页面右侧spr
    private ExButton m_eyeBtn;
    private GameObject m_goMyAward;
    private GameObject m_goAwardList;
    /// <summary>
    /// Local position of the template item; clone i is placed i * POS_ITEM_X to its right.
    /// </summary>
    private Vector3 m_posFirstItem;

    //奖励页面
    private ForceRankPanelSubRankAwardInfoPage m_rankAwardInfoPage;
    private ForceRankPanelSubFightAwardInfoPage m_fightAwardInfoPage;
    private ForceRankPanelSubRankInfoPage m_rankInfoPage;
    private ForceRankPanelSubRuleInfoPage m_ruleInfoPage;
    private Transform m_titleInfo;
    private static int SHOW_ROLE_ID = 126030;


    /// <summary>
    /// Starts on the rank-reward page. It is not reset when m_rankType changes, so switching
    /// ranking tabs keeps the same sub-page.
    /// </summary>
    private int m_nowPageIndex = PAGE_INDEX_RANK_AWARD;     //当前选择按钮
    /// <summary>
    /// Holds the saved total force for the force ranking, and the activity-25 value for any other
    /// ranking type.
    /// </summary>
    private int m_nMyFight = 0;
    /// <summary>
    /// Player's place in the current ranking; it keeps the value from the previous call when no
    /// ranking data is available.
    /// </summary>
    private int m_nMyFightRank = 0;
    private int m_nMyRankPosY = 0;
    /// <summary>
    /// Frame counter that throttles UpdateTime.
    /// </summary>
    private int m_nowDelayFrame = 0;
    private int m_maxDelayFrame = 5;


    /// <summary>
    /// Award clones currently in the personal award row; they are destroyed here before the row is
    /// rebuilt.
    /// </summary>
    private List<CommonAward> m_itemList = new List<CommonAward>();

    /// <summary>
    /// Holds a RankKind value as an int; callers assign byte casts and every switch compares
    /// against byte casts.
    /// </summary>
    public int m_rankType
    {
        get;
        set;
    }

    void Awake()
    {
        m_txtTime = transform.FindChild("TitleInfo/txtTime").GetComponent<UILabel>();

        m_forceBtn1 = transform.FindChild("ForceBtnList/Btn1").GetComponent<ExButton>();
        m_forceBtn1.onClick.Add(new EventDelegate(OnForceBtnClick1));
        m_forceBtn2 = transform.FindChild("ForceBtnList/Btn2").GetComponent<ExButton>();
        m_forceBtn2.onClick.Add(new EventDelegate(OnForceBtnClick2));
        m_forceBtn3 = transform.FindChild("ForceBtnList/Btn3").GetComponent<ExButton>();
        m_forceBtn3.onClick.Add(new EventDelegate(OnForceBtnClick3));
        m_forceBtn4 = transform.FindChild("ForceBtnList/Btn4").GetComponent<ExButton>();
        m_forceBtn4.onClick.Add(new EventDelegate(OnForceBtnClick4));






        Utils.UIOnClick(gameObject, "TitleInfo/sprTitleBg", OnShowRoleInfoEvent);

        m_myInfoPanel = transform.FindChild("MyInfo").GetComponent<UIPanel>();

        m_eyeBtn = transform.FindChild("MyInfo/MyRank/button").GetComponent<ExButton>();
        m_eyeBtn.gameObject.SetActive(false);
        m_txtMyValue = transform.FindChild("MyInfo/MyRank/txtFightValue").GetComponent<UILabel>();
        m_sprMyCost = transform.FindChild("MyInfo/MyRank/sprCost").GetComponent<UISprite>();
        m_goMyAward = m_myInfoPanel.transform.FindChild("MyRankAward").gameObject;


        m_rankAwardInfoPage = transform.FindChild("Page/RankAwardInfoPage").GetComponent<ForceRankPanelSubRankAwardInfoPage>();
        m_fightAwardInfoPage = transform.FindChild("Page/FightAwardInfoPage").GetComponent<ForceRankPanelSubFightAwardInfoPage>();
        m_rankInfoPage = transform.FindChild("Page/RankInfoPage").GetComponent<ForceRankPanelSubRankInfoPage>();
        m_ruleInfoPage = transform.FindChild("Page/RuleInfoPage").GetComponent<ForceRankPanelSubRuleInfoPage>();

        m_goAwardList = transform.FindChild("MyInfo/MyRankAward/AwardList").gameObject;
        m_goItem = m_goAwardList.transform.FindChild("UICommonAward").gameObject;
        // The template stays inactive; SetMyAwardListData switches its clones on one by one.
        Utils.SetActiveSafety(m_goItem, false);
        m_posFirstItem = m_goItem.transform.localPosition;

        m_titleInfo = transform.FindChild("TitleInfo");
    }

    void Update()
    {
        // The compare uses the value before the increment, so the counter reads 0 to 5 and
        // UpdateTime fires when it reads 5, once every six frames.
        if (m_nowDelayFrame++ >= m_maxDelayFrame)
        {
            m_nowDelayFrame = 0;
            UpdateTime();
        }
    }

    public void UpdateTime()
    {
        bool bIsOpen = false;
        int nYear = 0;
        int nMon = 0;
        int nSecond = 0;

        // Each ranking reads the time of its own activity. For any other m_rankType, bIsOpen stays
        // false and the label falls through to the over text.
        switch (m_rankType)
        {
            case (byte)RankKind.OpenServerForceRank:
                CData.active.GetActivityInfo(CData.active.GetForceRankActivityID(), ref bIsOpen, ref nYear, ref nMon, ref nSecond);
                if (bIsOpen)
                {
                    m_txtTime.text = Utils.FormatTimeBySec(nSecond, ":", true, true, true);
                }
                break;
            case (byte)RankKind.OpenServerCostRank:
                CData.active.GetActivityInfo(CData.active.GetCostRankActivityID(), ref bIsOpen, ref nYear, ref nMon, ref nSecond);
                if (bIsOpen)
                {
                    m_txtTime.text = Utils.FormatTimeBySec(nSecond, ":", true, true, true);
                }
                break;
            default:
                break;
        }


        if (!bIsOpen)
        {
            m_txtTime.text = CConfig.CString.FormatStr("str_forcerank_over");
        }
    }

    /// <summary>
    /// Gives the sChoose sprite to the button whose index equals m_nowPageIndex and sUnChoose to
    /// the rest, finding each one by its Btn1..Btn4 path.
    /// </summary>
    private void SetBtnStatus()
    {
        for (int i = PAGE_INDEX_RANK_AWARD; i <= PAGE_INDEX_ACTIVE_DESC; i++)
        {
            UISprite spr = transform.FindChild("ForceBtnList/Btn" + i + "/select").GetComponent<UISprite>();
            ExButton exBtn = transform.FindChild("ForceBtnList/Btn" + i).GetComponent<ExButton>();
            if (m_nowPageIndex == i)
            {
                spr.spriteName = "sChoose";
            }
            else
            {
                spr.spriteName = "sUnChoose";
            }
        }
    }

    private void OnForceBtnClick1()
    {
        // This call still sees the old index; the SetBtnStatus at the end of UpdateForceInfoPage
        // is the one that highlights the new page.
        SetBtnStatus();
        m_nowPageIndex = PAGE_INDEX_RANK_AWARD;
        UpdateForceInfoPage();
    }

    private void OnForceBtnClick2()
    {
        SetBtnStatus();
        m_nowPageIndex = PAGE_INDEX_RANK_INFO;
        UpdateForceInfoPage();
    }

    private void OnForceBtnClick3()
    {
        SetBtnStatus();
        m_nowPageIndex = PAGE_INDEX_FIGHT_AWARD;
        UpdateForceInfoPage();
    }

    private void OnForceBtnClick4()
    {
        SetBtnStatus();
        m_nowPageIndex = PAGE_INDEX_ACTIVE_DESC;
        UpdateForceInfoPage();
    }

    private void OnEyeBtnClick()
    {
        // Moves the ranking list back to its start, then scrolls it vertically by m_nMyRankPosY.
        UIScrollView scroller = m_rankInfoPage.transform.FindChild("RankInfoScrollView").GetComponent<UIScrollView>();
        if (scroller != null)
        {
            scroller.ResetPosition();
            scroller.MoveRelative(new Vector3(0, m_nMyRankPosY, 0));
        }
    }
    private void OnShowRoleInfoEvent(GameObject go)
    {
    }

    //更新页面数据
    public void UpdateForceInfoPage()
    {

        // m_nMyFight changes meaning with the ranking; any rank type other than force is read from
        // activity type 25, or 0 when that data is missing.
        if (m_rankType == (byte)RankKind.OpenServerForceRank)
        {
            m_nMyFight = CData.role.saveTotalForce;
        }
        else
        {
            CActiveUnitData activeData = CData.active.GetActiveData((int)ActivityDef.ACTIVITYTYPE25);
            if (activeData != null)
            {
                m_nMyFight = activeData.nData;
            }
            else
            {
                m_nMyFight = 0;
            }
        }

        //RankingData
        CRankInfoUnitData rankingData = CData.rankData.GetRankInfoByType((byte)m_rankType);
        // currentRank is the fallback, and the player's own entry in the list, matched by account
        // ID, overrides it. Without ranking data, the rank from the previous call stays.
        if (rankingData != null)
        {
            m_nMyFightRank = rankingData.currentRank;
            List<CRankUnitData> list = rankingData.GetAllData();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].userID == CData.playerInfo.nAccountID)
                {
                    m_nMyFightRank = list[i].nRank;
                    break;
                }
            }
        }


        // All four pages are hidden first so that only one is visible afterwards; an index outside
        // 1–4 leaves none shown.
        Utils.SetActiveSafety(m_rankAwardInfoPage.gameObject, false);
        Utils.SetActiveSafety(m_fightAwardInfoPage.gameObject, false);
        Utils.SetActiveSafety(m_rankInfoPage.gameObject, false);
        Utils.SetActiveSafety(m_ruleInfoPage.gameObject, false);
        if (m_nowPageIndex == PAGE_INDEX_RANK_AWARD)
        {
            Utils.SetActiveSafety(m_rankAwardInfoPage.gameObject, true);
            m_rankAwardInfoPage.SetPageData(m_nMyFightRank, m_rankType);
        }
        else if (m_nowPageIndex == PAGE_INDEX_RANK_INFO)
        {
            Utils.SetActiveSafety(m_rankInfoPage.gameObject, true);
            m_rankInfoPage.SetPageData(m_rankType);
        }
        else if (m_nowPageIndex == PAGE_INDEX_FIGHT_AWARD)
        {
            Utils.SetActiveSafety(m_fightAwardInfoPage.gameObject, true);
            m_fightAwardInfoPage.SetPageData(m_nMyFight, m_rankType);
        }
        else if (m_nowPageIndex == PAGE_INDEX_ACTIVE_DESC)
        {
            Utils.SetActiveSafety(m_ruleInfoPage.gameObject, true);
            m_ruleInfoPage.SetPageData(m_rankType);
        }
        // Runs after the page switch because it reads m_nowPageIndex and the values computed
        // above.
        UpdateMyRankInfo();
        SetBtnStatus();
    }

    public void SetTitleBgAndBtns()
    {
        UITexture titleBg = m_titleInfo.FindChild("sprTitleBg").GetComponent<UITexture>();
        if (titleBg != null)
        {
            // Loads the title texture that belongs to the current ranking type.
            CResManager.singleton.LoadSpecialRankAcitveUIRes(titleBg, m_rankType);
        }

        // Only the third button's label depends on the ranking; other rank types keep whatever
        // label it already had.
        switch (m_rankType)
        {
            case (byte)RankKind.OpenServerForceRank:
                m_forceBtn3.label = CConfig.CString.FormatStr("str_forcerank_btn_fight_award");
                break;
            case (byte)RankKind.OpenServerCostRank:
                m_forceBtn3.label = CConfig.CString.FormatStr("str_forcerank_btn_cost_award");
                break;
            default:
                break;
        }
    }
    //更新自已排名数据
    private void UpdateMyRankInfo()
    {
        // The rules page carries no personal data, so the whole strip is hidden and no awards are
        // rebuilt.
        if (m_nowPageIndex == PAGE_INDEX_ACTIVE_DESC)
        {
            m_myInfoPanel.gameObject.SetActive(false);
            return;
        }
        else
        {
            m_myInfoPanel.gameObject.SetActive(true);
        }

        UILabel txt = transform.FindChild("MyInfo/MyRank/Label").GetComponent<UILabel>();

        // Rank pages show the rank number at font size 35. The level page shows force as text at
        // size 20, or spending inside the cost sprite.
        if (m_nowPageIndex == PAGE_INDEX_RANK_AWARD || m_nowPageIndex == PAGE_INDEX_RANK_INFO)
        {
            txt.text = CConfig.CString.GetStr("str_forcerank_myrank");
            m_txtMyValue.gameObject.SetActive(true);
            m_txtMyValue.text = m_nMyFightRank.ToString();
            m_txtMyValue.fontSize = 35;
            m_sprMyCost.gameObject.SetActive(false);
        }
        else
        {
            switch (m_rankType)
            {
                case (byte)RankKind.OpenServerForceRank:
                    txt.text = CConfig.CString.GetStr("str_forcerank_myfight");
                    m_sprMyCost.gameObject.SetActive(false);
                    m_txtMyValue.gameObject.SetActive(true);
                    m_txtMyValue.text = m_nMyFight.ToString();
                    m_txtMyValue.fontSize = 20;
                    break;
                case (byte)RankKind.OpenServerCostRank:
                    txt.text = CConfig.CString.GetStr("str_forcerank_mycost");
                    m_sprMyCost.gameObject.SetActive(true);
                    m_sprMyCost.transform.FindChild("Label").GetComponent<UILabel>().text = m_nMyFight.ToString();
                    m_txtMyValue.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        if (m_nowPageIndex == PAGE_INDEX_RANK_AWARD || m_nowPageIndex == PAGE_INDEX_RANK_INFO)
        {
            // Picks the first reward band whose data0..data1 range contains the rank; with no
            // match, the empty list hides the award row.
            List<CAwardUnitConfig> awardList = CConfig.Award.GetForceRankActiveRankAward(m_rankType);
            // When the config list is null, SetMyAwardListData is not called and the row from the
            // last call stays.
            if (awardList != null)
            {
                List<AwardInfo> awardMyList = new List<AwardInfo>();
                for (int i = 0; i < awardList.Count; i++)
                {
                    if (awardList[i].data0 <= m_nMyFightRank && m_nMyFightRank <= awardList[i].data1)
                    {
                        awardMyList = awardList[i].GetAwardList(false);
                        break;
                    }
                }
                SetMyAwardListData(awardMyList);
            }
        }
        else
        {
            List<CAwardUnitConfig> awardList = CConfig.Award.GetForceRankActiveLevelAward((byte)m_rankType);
            if (awardList != null)
            {
                List<AwardInfo> awardMyList = new List<AwardInfo>();
                for (int i = 0; i < awardList.Count; i++)
                {
                    // Takes the first tier in config order whose data1 the value reaches: with
                    // tiers of data1 5000 then 1000 and a value of 3000, the 1000 tier is
                    // selected.
                    if (m_nMyFight >= awardList[i].data1)
                    {
                        awardMyList = awardList[i].GetAwardList(false);
                        break;
                    }
                }
                SetMyAwardListData(awardMyList);
            }
        }


    }

    private void SetMyAwardListData(List<AwardInfo> awList)
    {
        // An empty list only hides the award group. The old clones stay under it, hidden with
        // their parent, until the next non-empty call destroys them.
        if (awList.Count > 0)
        {
            foreach (var item in m_itemList)
            {
                Destroy(item.gameObject);
            }
            m_itemList.Clear();

            Utils.SetActiveSafety(m_goMyAward, true);
            for (int i = 0; i < awList.Count; i++)
            {
                // Clones start inactive like the template and are switched on below once placed.
                GameObject goItem = NGUITools.AddChild(m_goAwardList, m_goItem);
                CommonAward uiAward = goItem.GetComponent<CommonAward>();
                if (uiAward != null)
                {
                    uiAward.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                    uiAward.InitAward(awList[i].awardTypeID, awList[i].awardValue, false);
                    // The third award (i = 2) lands at the template's x plus 120.
                    uiAward.transform.localPosition = new Vector3(m_posFirstItem.x + i * POS_ITEM_X, m_posFirstItem.y, m_posFirstItem.z);
                    m_itemList.Add(uiAward);
                    Utils.SetActiveSafety(uiAward.gameObject, true);
                }
            }
        }
        else
        {
            Utils.SetActiveSafety(m_goMyAward, false);
        }
    }

    public void HiddenForceRankPanel()
    {
        transform.gameObject.SetActive(false);   
    }
}
