/*
 * Shows the nearest fixed-time activity as a HUD entry and keeps it current. OnEnable and the
 * expiry of m_timerLeft both call ShowFixActive. It hides the entry when no activity is returned;
 * otherwise it fills the icon, name and time text and, in states other than 2, restarts the timer
 * for the next refresh. A click jumps to the activity's function in state 1 and opens the rumour
 * panel otherwise.
 */
using UnityEngine;
using System;

public class MapFixActiveHUDPanel : MonoBehaviour {
    UITexture m_icon;
    UILabel m_name;
    UILabel m_time;
    ExButton m_btnGo;

    CFixAcitivityUnitConfig m_saveFixActivityData = null;

    CTimer m_timerLeft = new CTimer();
    void Awake()
    {
        m_icon = transform.FindChild("Texture").GetComponent<UITexture>();
        m_name = transform.FindChild("name").GetComponent<UILabel>();
        m_time = transform.FindChild("time").GetComponent<UILabel>();

        // The ExButton is optional on this object; without it, no click handler is registered.
        m_btnGo = GetComponent<ExButton>();
        if(m_btnGo != null)
        {
            m_btnGo.onClick.Add(new EventDelegate(OnBtnGoClickEvent));
        }
    }

    void Update()
    {
        // Re-reads the nearest activity once the countdown to its start or end time expires.
        if (m_timerLeft.TimeOver())
        {
            ShowFixActive();
        }
    }

    void OnEnable()
    {
        ShowFixActive();
    }

    void ShowFixActive()
    {
        CFixAcitivityUnitConfig config = CConfig.fixActivity.GetMostCloseAcitivityHud();
        if(config == null)
        {
            // Once deactivated, Update stops, so only a later OnEnable shows the entry again.
            this.gameObject.SetActive(false);
            return;
        }

        this.gameObject.SetActive(true);
        m_saveFixActivityData = config;
        CResManager.singleton.LoadSpecialFixActivitySIconUIRes(m_icon, config.nIcon);
        m_name.text = config.strName;

        if (config.GetState() == 1)
        {
            m_time.text = CConfig.CString.FormatStr("active_have_carried");
            DateTime dateTime = Utils.GetServerTime();
            // Seconds since midnight of server time, e.g. 14:30:05 gives 52205. With nEndTime
            // 54000 the timer gets 54000 - 52205 + 2 = 1797, so the refresh lands just past the
            // boundary.
            int nCurrentTime = dateTime.Hour * 3600 + dateTime.Minute * 60 + dateTime.Second;
            float fTime =(float)m_saveFixActivityData.nEndTime - (float)nCurrentTime + 2f;
            m_timerLeft.Startup(fTime);
        }
        else if(config.GetState() == 2)
        {
            // State 2 starts no timer, so the entry keeps this text until it is next enabled or
            // refreshed.
            m_time.text = CConfig.CString.FormatStr("fix_activity_tomorrow") + Utils.FormatMinuteTimeBySec(config.nStartTime);
        }
        else
        {
            m_time.text = CConfig.CString.FormatStr("fix_activity_today") + Utils.FormatMinuteTimeBySec(config.nStartTime);
            DateTime dateTime = Utils.GetServerTime();
            int nCurrentTime = dateTime.Hour * 3600 + dateTime.Minute * 60 + dateTime.Second;
            // Same countdown as above, but measured to nStartTime.
            float fTime = (float)m_saveFixActivityData.nStartTime - (float)nCurrentTime +2f;
            m_timerLeft.Startup(fTime);
        }
    }

    void OnBtnGoClickEvent()
    {
        if (m_saveFixActivityData != null)
        {
            // The state is read again at click time rather than taken from when the entry was last
            // drawn.
            if(m_saveFixActivityData.GetState() == 1)
            {
                Utils.JumpPanelByFunOpen(m_saveFixActivityData.nFunOpen);
            }
            else
            {
                CUIPanelContral.ShowMapRumourPanelWithInterval(1);
            }
        }
    }
}
