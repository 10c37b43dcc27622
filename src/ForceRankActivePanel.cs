/*
 * Hosts the left tab column of the opening-server ranking window and switches one shared
 * ForceRankPanel between the force ranking and the spending ranking. Awake decides which tabs
 * exist from the activity data and config of types 23 and 25. It stacks the visible tabs and
 * subscribes to three game-world events, which OnDestroy removes again. When this window's load
 * event arrives, it queries active info and both rankings, opens the first visible tab and sets
 * the spending tab's red dot. Query results and spend refreshes come back through the event
 * handlers, which redraw the panel only for the ranking that matters at that moment.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForceRankActivePanel : MonoBehaviour
{
    private ExTabButton m_btnForceRank;
    private ExTabButton m_btnCoseRank;
    private ForceRankPanel m_forceRankPanel;

    /// <summary>
    /// Visible tabs in top-to-bottom order, holding zero, one or two buttons; index 0 is the tab
    /// opened on load.
    /// </summary>
    private List<ExTabButton> m_leftBtnList = new List<ExTabButton>();
    /// <summary>
    /// Vertical spacing between stacked tabs, in local units.
    /// </summary>
    private int m_nBtnHeight = 100;

    /// <summary>
    /// Spending rank and spending amount last read by SetButtonRedDot; OnBtnCostRankClick stores
    /// them globally as the values the player has already seen.
    /// </summary>
    private int nowMyCostRank = 0;
    private int nowMyCost = 0;

    /// <summary>
    /// Set by a spend refresh so that the next spending-rank result is drawn even while the force
    /// tab is shown; it is cleared once that result is handled.
    /// </summary>
    private bool m_isRefresh = false;
    void Awake()
    {
        m_isRefresh = false;

        m_forceRankPanel = transform.FindChild("MainPanel/ForceRankPanel").GetComponent<ForceRankPanel>();


        m_btnForceRank = transform.FindChild("MainPanel/ButtonList/BtnForceRank").GetComponent<ExTabButton>();
        m_btnForceRank.onClick.Add(new EventDelegate(OnBtnForceRankClick));

        CActiveUnitData activeData = CData.active.GetActiveData((int)ActivityDef.ACTIVITYTYPE23);
        CActivityTypeUnitConfig activeConfig = CConfig.ActivityType.GetFirstActiveConfigByType(23);
        // The force tab joins the list only when its config exists, its time type is not 100 and
        // activity data exists. With no config at all, the button is neither shown nor hidden here
        // and stays out of the list.
        if (activeConfig != null)
        {
            if (activeConfig.nTimeType != 100 && activeData != null)
            {
                m_btnForceRank.gameObject.SetActive(true);
                m_leftBtnList.Add(m_btnForceRank);
            }
            else
            {
                m_btnForceRank.gameObject.SetActive(false);
            }
        }




        m_btnCoseRank = transform.FindChild("MainPanel/ButtonList/BtnCostRank").GetComponent<ExTabButton>();
        m_btnCoseRank.onClick.Add(new EventDelegate(OnBtnCostRankClick));

        // Hidden first, so it stays hidden unless all three conditions below hold.
        Utils.SetActiveSafety(m_btnCoseRank.gameObject, false);
        activeData = CData.active.GetActiveData((int)ActivityDef.ACTIVITYTYPE25);
        activeConfig = CConfig.ActivityType.GetFirstActiveConfigByType(25);
        if (activeConfig != null && activeConfig.nTimeType != 100 && activeData != null)
        {
            Utils.SetActiveSafety(m_btnCoseRank.gameObject, true);
            m_leftBtnList.Add(m_btnCoseRank);
        }




        // Must run after both tabs are decided, because positions come from list indices: with
        // only the spending tab visible, that tab moves to y = 0.
        SetLeftBtnListPos();
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("actRankQuery", onRankQuerySuccess);
        EventDispatcher.GameWorld.Regist("strForceRankSpendRefresh", onRefreshAfterSpend);
    }

    private void OnDestroy()
    {

        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("actRankQuery", onRankQuerySuccess);
        EventDispatcher.GameWorld.UnRegist("strForceRankSpendRefresh", onRefreshAfterSpend);
    }
    private object onRefreshAfterSpend(object[] objs)
    {
        // The flag is set before the query, so onRankQuerySuccess accepts the spending result this
        // query produces.
        m_isRefresh = true;
        CData.rankData.QueryEmoneySpendRank();

        return null;
    }
    private object OnLoadUIComplete(object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

        // The event fires for every UI that finishes loading; only this window's ID goes on.
        if (CUIIDDefine.UI_FORCE_RANK_ACTIVE_PANEL != nPanelID)
        {
            return null;
        }

        CData.active.QueryActiveInfo();
        CData.rankData.QueryBattleOpenSVRRank();
        CData.rankData.QueryEmoneySpendRank();

        CGlobalData.isOpenRankActivePanel = true;

        // Indexing m_leftBtnList[0] assumes at least one tab is active; with neither activity
        // running there is no tab to open.
        if (m_leftBtnList.Count == 0)
        {
            return null;
        }
        // The first visible tab decides which ranking the shared panel shows when the window
        // opens.
        if (m_leftBtnList[0] == m_btnForceRank)
        {
            m_forceRankPanel.m_rankType = (byte)RankKind.OpenServerForceRank;
        }
        else if (m_leftBtnList[0] == m_btnCoseRank)
        {
            m_forceRankPanel.m_rankType = (byte)RankKind.OpenServerCostRank;
        }

        m_forceRankPanel.SetTitleBgAndBtns();
        m_forceRankPanel.UpdateForceInfoPage();


        SetButtonStatus(m_leftBtnList[0]);
        SetButtonRedDot();

        return null;


    }

    /// <summary>
    /// Ignores results for the other ranking: after a spend refresh only the spending rank redraws,
    /// otherwise only the rank of the shown tab does.
    /// </summary>
    private object onRankQuerySuccess(object[] objs)
    {
        byte rankType = EventDispatcher.GetParamValue<byte>(0, objs);
        // While the refresh flag is set, a force-rank result is ignored and the flag stays set
        // until the spending result arrives.
        byte refreshType = m_isRefresh ? (byte)RankKind.OpenServerCostRank : (byte)m_forceRankPanel.m_rankType;
        if (m_leftBtnList.Count > 0 && rankType == refreshType)
        {

            m_forceRankPanel.UpdateForceInfoPage();
            m_isRefresh = false;
        }
        return null;
    }
    private void SetLeftBtnListPos()
    {
        for (int i = 0; i < m_leftBtnList.Count; ++i)
        {
            // Each tab sits m_nBtnHeight below the one before it: index 0 at y 0, index 1 at y
            // -100.
            m_leftBtnList[i].transform.localPosition = new Vector3(0f, -m_nBtnHeight * i, 0f);
        }
    }

    private void SetButtonStatus(ExTabButton chooseBtn)
    {
        foreach (ExTabButton btn in m_leftBtnList)
        {
            bool isEnable = true;
            if (btn == chooseBtn)
            {
                isEnable = true;
            }
            else
            {
                isEnable = false;
            }

            // The chosen tab gets the fy2 sprite and the light label colour, and it is disabled so
            // it cannot be clicked again. Every other tab gets fy3 and the purple label colour and
            // stays clickable.
            btn.ChangeSpriteName(isEnable ? "fy2" : "fy3");
            btn.isEnabled = !isEnable;
            btn.labelColor = isEnable ? "[e7e7e7]" : "[8e87cf]";
        }
    }
    private void OnBtnForceRankClick()
    {
        SetButtonStatus(m_btnForceRank);
        m_forceRankPanel.m_rankType = (byte)RankKind.OpenServerForceRank;
        m_forceRankPanel.SetTitleBgAndBtns();
        m_forceRankPanel.UpdateForceInfoPage();




    }
    private void OnBtnCostRankClick()
    {
        SetButtonStatus(m_btnCoseRank);
        m_forceRankPanel.m_rankType = (byte)RankKind.OpenServerCostRank;
        m_forceRankPanel.SetTitleBgAndBtns();
        m_forceRankPanel.UpdateForceInfoPage();
        
        // Records the spending values shown now as seen; SetButtonRedDot compares later values
        // against them. With a single tab both fields are still 0 here, because SetButtonRedDot
        // returned before reading them.
        CGlobalData.nSaveOpenSVRCost = nowMyCost;
        CGlobalData.nSaveOpenSVRCostRank = nowMyCostRank;

    }
    /// <summary>
    /// Only switches the spending tab's dot on; in the two-tab case no branch in this method turns
    /// it off.
    /// </summary>
    private void SetButtonRedDot()
    {
        // With a single tab its dot is hidden, and the saved spending values are not read.
        if (m_leftBtnList.Count == 1)
        {
            m_leftBtnList[0].transform.FindChild("dot").gameObject.SetActive(false);
            return;
        }
        CRankInfoUnitData rankingData = CData.rankData.GetRankInfoByType((byte)RankKind.OpenServerCostRank);

        if (rankingData != null)
        {
            nowMyCostRank = rankingData.currentRank;
            nowMyCost = rankingData.typeValue;
        }
        List<CAwardUnitConfig> awardRankList = CConfig.Award.GetForceRankActiveRankAward((byte)RankKind.OpenServerCostRank);
        if (awardRankList != null)
        {
            for (int i = 0; i < awardRankList.Count; i++)
            {
                // Dot when the current rank falls inside a reward band that the saved rank was
                // below: band 1–3, current rank 2 and saved rank 5 give 5 > 3, which lights the
                // dot.
                if (awardRankList[i].data0 <= nowMyCostRank && nowMyCostRank <= awardRankList[i].data1 && CGlobalData.nSaveOpenSVRCostRank > awardRankList[i].data1)
                {
                    m_btnCoseRank.transform.FindChild("dot").gameObject.SetActive(true);
                    return;
                }
            }
        }
        awardRankList = CConfig.Award.GetForceRankActiveLevelAward((byte)RankKind.OpenServerCostRank);
        if (awardRankList != null)
        {
            for (int i = 0; i < awardRankList.Count; i++)
            {
                // Dot when spending has reached a level threshold that the saved spending had not:
                // threshold 1000, current 1200 and saved 800 light it.
                if (nowMyCost >= awardRankList[i].data0 && CGlobalData.nSaveOpenSVRCost < awardRankList[i].data0)
                {
                    m_btnCoseRank.transform.FindChild("dot").gameObject.SetActive(true);
                    return;
                }
            }   
        }
    }
}
