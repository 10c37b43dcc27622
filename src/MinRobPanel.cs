/*
 * Runs the rob target list, showing candidate players and the remaining rob count in a recycled
 * scroll list, with a refresh button that has a per-second cooldown. The panel-loaded event for
 * this panel requests players and draws the cached list. Each query reply redraws the list and
 * updates the top bar and the empty-list notice. Refresh sends a new query and starts the
 * cooldown, which SetRefreshCDTime counts down by rescheduling itself through Invoke. Closing the
 * panel broadcasts any cooldown still left.
 */
using UnityEngine;
using System.Collections.Generic;

public class MinRobPanel : MonoBehaviour {
    const int COL_SPACE = 50;
    List<CMinPlayerListUnitData> m_listPlayers = new List<CMinPlayerListUnitData>();
    List<MinRobPanelSubInfoCell> m_listChilds = new List<MinRobPanelSubInfoCell>();
    ExButton m_btnClose;
    UILabel m_txtLeftTime;
    ExButton m_btnRefresh;
    UILabel m_txtRefreshName;
    GameObject m_goTop;
    UILabel m_txtNotice;
    UIScrollView m_scView;
    GameObject m_infoCell;
    Vector3 m_scViewPos;
    ScrollViewWrapContent m_wrapBag;
    /// <summary>
    /// Cooldown seconds still to show; counting stops when this reaches 0.
    /// </summary>
    int nowValue;
    /// <summary>
    /// False while the cooldown runs, which blocks refresh queries.
    /// </summary>
    bool m_isCanClick = true;
    void Awake() {
        Utils.UIOnClick(gameObject, "sprMark", OnClickCloseEvent, true);
        m_btnClose = transform.FindChild("MainPanel/close").GetComponent<ExButton>();
        UIEventListener.Get(m_btnClose.gameObject).onClick = OnClickCloseEvent;
        m_txtLeftTime = transform.FindChild("MainPanel/Bottom/LeftTime").GetComponent<UILabel>();
        m_btnRefresh = transform.FindChild("MainPanel/Bottom/Button").GetComponent<ExButton>();
        m_btnRefresh.onClick.Add(new EventDelegate(OnBtnRefreshClick));
        m_txtRefreshName = m_btnRefresh.transform.FindChild("Label").GetComponent<UILabel>();
        // A positive cooldown held in CData.social starts counting down as soon as the panel
        // wakes.
        if (CData.social.nRefreshLeftCDTime > 0) {
            nowValue = CData.social.nRefreshLeftCDTime;
            SetRefreshCDTime();
        }
        m_scView = transform.FindChild("MainPanel/Scroll View").GetComponent<UIScrollView>();
        m_infoCell = m_scView.transform.FindChild("infoCell").gameObject;
        // The starting position is kept so each redraw can move the list back to where it began.
        m_scViewPos = m_scView.transform.localPosition;
        Utils.SetActiveSafety(m_infoCell, false);

        m_goTop = transform.FindChild("MainPanel/top").gameObject;
        Utils.SetActiveSafety(m_goTop, false);
        m_txtNotice = transform.FindChild("MainPanel/notice").GetComponent<UILabel>();
        m_txtNotice.text = string.Empty;
        m_wrapBag = m_scView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        m_wrapBag.onInitializeItem = OnInitializeItem;
        m_listChilds = m_wrapBag.InitChilds<MinRobPanelSubInfoCell>(m_infoCell, 1, 12, 0, COL_SPACE, false);
        m_wrapBag.InitWrapInfo(COL_SPACE, string.Empty);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("strDigQueryMinPlayer", OnQueryMinPlayerEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("strDigQueryMinPlayer", OnQueryMinPlayerEvent);
    }

    object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID != CUIIDDefine.UI_MIN_ROB_PANEL)
            return null;
        // SetData runs without the flag here, so the top bar and notice are not updated until the
        // query reply arrives.
        CData.social.QueryMinPlayerInfo();
        SetData();
        return null;
    }

    void OnClickCloseEvent(GameObject go) {
        CUIManager.singleton.PopUIPanel(gameObject);
        // Only a running cooldown is passed on, as the seconds not yet counted.
        if(nowValue > 0)
            EventDispatcher.GameWorld.DispatchEvent("strDigRobCDTime", nowValue);
    }

    void OnBtnRefreshClick()
    {
        if (m_isCanClick)
        {
            CData.social.QueryMinPlayerInfo();
            nowValue = CConfig.Config.nMinBtnRefreshCDTime;
            SetRefreshCDTime();
        }
    }

    object OnQueryMinPlayerEvent(params object[] objs)
    {
        SetData(true);
        return null;
    }

    void SetData(bool isTrue = false)
    {
        m_listPlayers = CData.social.GetMinPlayerList();
        // With no players the top bar hides and the notice text appears; with one or more players
        // the reverse happens.
        if (isTrue)
        {
            Utils.SetActiveSafety(m_goTop, m_listPlayers.Count > 0);
            m_txtNotice.text = m_listPlayers.Count == 0 ? CConfig.CString.FormatStr("MinRobNotice") : string.Empty;
        }
        m_txtLeftTime.text = CConfig.CString.FormatStr("MinRobLeftTime", CData.social.ucMinRobLeftTimes);
        InitScrollViewWrapInfo();
    }

    void InitScrollViewWrapInfo()
    {
        // Removing the SpringPanel stops any scroll motion still in progress. Resetting the
        // position and clip offset then returns the view to its start before the rows are laid out
        // again.
        SpringPanel spr = m_scView.GetComponent<SpringPanel>();
        if (spr != null)
            Destroy(spr);
        m_scView.transform.localPosition = m_scViewPos;
        UIPanel panel = m_scView.GetComponent<UIPanel>();
        if (panel != null)
            panel.clipOffset = Vector2.zero;
       
        m_wrapBag.minIndex = 0;
        m_wrapBag.maxIndex = m_listPlayers.Count;

        m_wrapBag.SortBasedOnScrollMovement();
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go != null)
        {
            go.SetActive(true);
            if (realIndex < 0)
                return;
            int id = realIndex;
            for (int i = 0; i < 1; ++i)
            {
                Transform trans = go.transform.FindChild(i.ToString());
                if (trans != null)
                {
                    MinRobPanelSubInfoCell cell = trans.GetComponent<MinRobPanelSubInfoCell>();
                    if (cell != null)
                    {
                        cell.gameObject.SetActive(true);
                        if (id < m_listPlayers.Count && id >= 0)
                        {
                            cell.SetData(m_listPlayers[id]);
                        }
                        else
                        {
                            // A row past the end of the list is hidden, and the whole row goes
                            // when child 0 is empty.
                            cell.gameObject.SetActive(false);
                            if(i == 0)
                                go.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    void SetRefreshCDTime()
    {
        // Each call shows the current value, decrements it and schedules itself one second later.
        // For a cooldown of 3 the label shows 3, 2 and 1, and the fourth call finds 0, re-enables
        // the button and restores its caption.
        if (nowValue > 0)
        {
            m_isCanClick = false;
            m_txtRefreshName.text = nowValue.ToString();
            m_btnRefresh.isGrayModel = true;
            --nowValue;
            base.Invoke("SetRefreshCDTime", 1f);
        }
        else
        {
            m_isCanClick = true;
            m_txtRefreshName.text = CConfig.CString.FormatStr("city_pub_btn_refresh");
            m_btnRefresh.isGrayModel = false;
            CancelInvoke("SetRefreshCDTime");
        }
    }
}
