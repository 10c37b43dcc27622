/*
 * Hosts the continuous-login popup. When the UI system reports this panel loaded, it clones a
 * hidden day-row template into the scroll view, one row per day found in the award list, then
 * scrolls toward later days. Claims sent by the rows come back as an UpdateSignDaysInfo event.
 * That event marks the claimed row and lights the first reached day still unclaimed, or destroys
 * the panel once the last day arrives. Awake clears the shared continue-day lock and registers
 * both events; OnDestroy removes them.
 */
using System.Collections.Generic;
using UnityEngine;


public class ContinueLoginPanel : MonoBehaviour
{ 
    const float UI_CHANGE_TIME = 0.2f;
    /// <summary>
    /// A day number equal to this closes the panel on update; it also bounds the row indexes used.
    /// </summary>
    const int MAX_CONTINUE_LOGIN_DAYS = 8;

    GameObject m_goMainPanel = null;
    UIScrollView m_uiScrollView = null;
    ContinueLoginDay m_dayAward = null;
    Vector3 m_vector3DayPos = Vector3.zero;

    List<ContinueLoginDay> m_listChild = new List<ContinueLoginDay>();

    float m_fScrollPosY = 0.0f;


    void Awake()
    {
        GameObject goSprMask = transform.FindChild("sprMask").gameObject;
        UIEventListener.Get(goSprMask).onClick = OnCloseClick;

        m_goMainPanel = transform.FindChild("MainPanel").gameObject;
        m_uiScrollView = m_goMainPanel.transform.FindChild("ScrollView").GetComponent<UIScrollView>();
        m_dayAward = m_goMainPanel.transform.FindChild("ScrollView/DayAward").GetComponent<ContinueLoginDay>();
        // The template's position is the anchor for day 1, and later rows are placed below it.
        m_vector3DayPos = m_dayAward.transform.localPosition;
        m_dayAward.gameObject.SetActive(false);

        UIEventListener.Get(m_goMainPanel.transform.FindChild("CloseBtn").gameObject).onClick = OnClickCloseBtn;



        CGlobalData.bContinueDayLock = false;
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("UpdateSignDaysInfo", this.OnUpdateContinueLogin);
    }
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("UpdateSignDaysInfo", this.OnUpdateContinueLogin);
    }
    void OnCloseClick(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }
    object OnLoadUIComplete(params object[] objs)
    {
        int nPanelId = EventDispatcher.GetParamValue<int>(0, objs);

        // The event fires for every panel, so events for other panels are ignored.
        if (nPanelId != (int)ConfigDefine.PANEL_ID.CONTINUE_LOGIN_PANEL)
        {
            return null;
        }
        List<AwardInfo> lstWinAwardData = CConfig.Award.GetFirstContinueLoginAwardList();
        int nDays = 0;

        for (int i = 0; i < lstWinAwardData.Count; i++)
        {
            // A new row starts whenever awardParam changes from the previous entry, so each day's
            // entries must be adjacent. Params 1,1,2,3,3 give rows for days 1, 2 and 3.
            if (nDays != lstWinAwardData[i].awardParam)
            {
                nDays = lstWinAwardData[i].awardParam;
                GameObject child = NGUITools.AddChild(m_uiScrollView.gameObject, m_dayAward.gameObject);
                child.SetActive(true);
                // Rows are 85 units apart, so day 3 sits 170 below the template.
                child.transform.localPosition = new Vector3(m_vector3DayPos.x, m_vector3DayPos.y - 85 * (nDays - 1));
                ContinueLoginDay comp = child.GetComponent<ContinueLoginDay>();
                comp.InitData(nDays);
                m_listChild.Add(comp);
            }
        }

        // 自动下划
        AutoScroll();

        return null;
    }

    void OnClickCloseBtn(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    void OnClickMask(GameObject go)
    {
        int nDaysNumber = CData.playerInfo.GetSignContinueDay();

        bool hasDays = CData.playerInfo.CheckSignContinueDays(nDaysNumber);
        if (hasDays)
        {
            CUIManager.singleton.PopUIPanel(gameObject);
        }
    }

    /// <summary>
    /// 连续登陆
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object OnUpdateContinueLogin(params object[] objs)
    {
        int nDaysNumber = EventDispatcher.GetParamValue<int>(0, objs);
        // 已领取所有的天奖励
        if (nDaysNumber == MAX_CONTINUE_LOGIN_DAYS)
        {
            CUIManager.singleton.DestroyUI(gameObject);
            return null;
        }

        // The row lookup assumes day N sits at list index N-1, which holds when the award list
        // starts at day 1 with no gaps. N can only be 1 to 7 here, because 8 returned above.
        if (MAX_CONTINUE_LOGIN_DAYS > (nDaysNumber - 1) && (nDaysNumber - 1) >= 0)
        {
            m_listChild[nDaysNumber - 1].DealSignContinueDays();
        }

        // 从本次登录的第一天，判断每天是否已经领取了
        int nCurrDayIndex = CData.playerInfo.GetSignContinueDay();
        // Only the first reached day that is still unclaimed gets lit; the break stops at it.
        for (int nIndex = 0; nIndex < nCurrDayIndex; nIndex++)
        {
            if (MAX_CONTINUE_LOGIN_DAYS > nIndex && nIndex >= 0)
            {
                if (!CData.playerInfo.CheckSignContinueDays(nIndex + 1))
                {
                    m_listChild[nIndex].ShowEffect();
                    break;
                }
            }
        }

        return null;
    }

    void AutoScroll()
    {
        int result = CData.playerInfo.GetRuninngDaysAward();
        int tem = 1;
        int days = 0;
        // Counts bits from the lowest up to and including the first 0 bit. 7 (binary 111) gives 3,
        // 11 (1011) gives 3, and 23 (10111) gives 4.
        while (tem == 1 && result != 0)
        {
            tem = result % 2;
            result = result / 2;
            days++;
        }
        if (days < 4)
        {
            return;
        }

        if (m_uiScrollView != null)
        {
            // Scrolls one 85-unit row per day past the fourth, relative to the current y. With 6
            // days and y at 0, the target is 170.
            m_fScrollPosY = (days - 4) * 85f - m_uiScrollView.transform.localPosition.y;

            SpringPanel.Begin(m_uiScrollView.gameObject, new Vector3(m_uiScrollView.transform.localPosition.x, m_fScrollPosY, 0), 30f);
        }
    }
}
