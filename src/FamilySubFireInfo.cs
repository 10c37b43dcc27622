/*
 * Shows a countdown and an experience-bonus line while a timed family-fire activity is running,
 * and announces when it opens or closes. Refreshing starts only once the family HUD main panel
 * reports it has loaded. Init then fetches the activity schedule, seeds the open flag, requests
 * the current buff bonus and does the first refresh. After that, Update calls UpdateUI about once
 * a second; UpdateUI checks today's time windows, shows or hides the widget and dispatches
 * str_corp_family_fire_on or str_corp_family_fire_off when the state changes. The bonus arrives
 * through the str_corp_query_fire_buff_add event and is cached in m_nBuffAdd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FamilySubFireInfo : MonoBehaviour
{
    const float UPDATE_TIME = 1f;

    bool m_bFireOpen = false;
    bool m_bInit = false;
    /// <summary>
    /// Seconds since the last refresh. It is reset to 0 rather than reduced, so any overshoot past
    /// one second is dropped.
    /// </summary>
    float m_nTimeDelta = 0;
    List<CFixAcitivityUnitConfig> m_lstActivity = new List<CFixAcitivityUnitConfig>();
    UIWidget m_widget;
    Int32 m_nStartTimeStamp;
    Int32 m_nEndTimeStamp;
    /// <summary>
    /// Last bonus reported by the query event; it stays 0 until that reply comes.
    /// </summary>
    Int32 m_nBuffAdd;

    UILabel m_labelTime;
    UILabel m_labelJingyan;

    void Awake()
    {
        CreateUI();
        HideInfo();

        EventDispatcher.GameWorld.Regist("str_corp_query_fire_buff_add", OnQueryCorpFireBuffAdd);
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("str_corp_query_fire_buff_add", OnQueryCorpFireBuffAdd);
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }


    void CreateUI()
    {
		Utils.AttachComponentByPath<UIWidget>(ref m_widget, transform, null);
		Utils.AttachComponentByPath<UILabel>(ref m_labelTime, transform, "LabelTime");
		Utils.AttachComponentByPath<UILabel>(ref m_labelJingyan, transform, "LabelJingyan");
        
        Utils.UIOnClick(gameObject, "BtnPurchaseBuff", OnClickBtnPurchaseFireBuff);
    }

    void Init()
    {
        if (m_bInit)
        {
            return;
        }
		// When the function is locked, the object is deactivated and m_bInit stays false, so
		// Update never refreshes it.
		if ( CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_FAMILY_FIRE) )
        {
			Utils.SetActiveSafety(gameObject, false);
            return;
        }

        m_lstActivity = CConfig.fixActivity.GetActivityByFunOpenID(CFunOpenConfig.FUN_TYPE_FAMILY_FIRE);
        // Seeds the open flag from the corps data, so the first UpdateUI dispatches an on or off
        // event only if its own check disagrees.
        m_bFireOpen = CData.corps.IsFamilyFireOpenNow();
        CData.corps.QueryCorpFireBuffAdd();

        UpdateUI();

        m_bInit = true;
    }

    void Update()
    {
        if (!m_bInit)
        {
            return;
        }

        m_nTimeDelta += Time.deltaTime;

        if (m_nTimeDelta >= UPDATE_TIME)
        {
            m_nTimeDelta = 0;
            UpdateUI();
        }
    }

    void UpdateUI()
    {
        if (m_lstActivity == null || m_lstActivity.Count == 0 || (CData.playerInfo != null && !CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_FAMILY_FIRE)))
        {
            HideInfo();
            return;
        }
        
        int nDayTimeStamp = 0;
        System.DateTime dtNow = Utils.GetServerTime();
        System.DateTime dtToday = new System.DateTime(dtNow.Year, dtNow.Month, dtNow.Day);
        // Timestamp of the server day's midnight. A negative result skips this refresh and leaves
        // the widget as it was.
        nDayTimeStamp = Utils.GetTimeStamp(dtToday);

        if (nDayTimeStamp < 0)
        {
            return;
        }

        bool bOpenToday = false;

        for(int i = 0; i < m_lstActivity.Count; ++i)
        {
            CFixAcitivityUnitConfig config = m_lstActivity[i];

            if (config == null)
            {
                continue;
            }

            if(!config.IsOpenToday())
            {
                continue;
            }

            // Window bounds are config offsets added to midnight: with midnight at 86400,
            // nStartTime 72000 and nEndTime 75600, the window runs from 158400 to 162000. Both
            // ends are exclusive, so the exact start and end seconds count as closed.
            int nStartTimeStamp = nDayTimeStamp + config.nStartTime;
            int nEndTimeStamp = nDayTimeStamp + config.nEndTime;
            int nCurrentTimeStamp = Utils.GetServerTimeStamp();

            if (nCurrentTimeStamp > nStartTimeStamp && nCurrentTimeStamp < nEndTimeStamp)
            {
                bOpenToday = true;
                m_nStartTimeStamp = nStartTimeStamp;
                m_nEndTimeStamp = nEndTimeStamp;
                break;
            }
        }

        if (bOpenToday)
        {
            ShowInfo();
            UpdateTime();
            UpdateBuffAdd();
        }
        else
        {
            HideInfo();
        }

        // Events fire only on transitions, not on every refresh.
        if (m_bFireOpen != bOpenToday)
        {
            m_bFireOpen = bOpenToday;

            if (bOpenToday)
            {
                EventDispatcher.GameWorld.DispatchEvent("str_corp_family_fire_on");
            }
            else
            {
                EventDispatcher.GameWorld.DispatchEvent("str_corp_family_fire_off");
            }
        }
    }

    void UpdateTime()
    {
        int nServerTime = Utils.GetServerTimeStamp();
        int nDeltaTime = m_nEndTimeStamp - nServerTime;

        if (nDeltaTime > 0)
        {
            m_labelTime.text = Utils.FormatMinuteTimeBySec(nDeltaTime);
        }
        else
        {
            HideInfo();
        }
    }

    void UpdateBuffAdd()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        m_labelJingyan.alpha = 0;

        // The cached bonus is offset by 1000 before formatting, so a bonus of 200 is passed as
        // 1200. A negative bonus leaves the label hidden.
        if (m_nBuffAdd >= 0)
        {
            m_labelJingyan.alpha = 1;
            m_labelJingyan.text = Utils.GetPercentText(m_nBuffAdd + 1000);
        }
    }

    void HideInfo()
    {
        if (m_widget != null)
        {
            m_widget.alpha = 0;
        }
    }

    void ShowInfo()
    {
        if (m_widget != null)
        {
            m_widget.alpha = 1;
        }
    }
    
    void OnClickBtnPurchaseFireBuff(GameObject go)
    {
        // At or above the configured maximum, only a tip is shown; otherwise the purchase panel
        // opens.
        if (m_nBuffAdd >= CConfig.Config.nFamilyFireBuffMax)
        {
            CUIPanelContral.ShowTipByKey("corp_fire_buy_buff_tip_max");
        }
        else
        {
            CUIPanelContral.ShowFamilyFireBuffPurchasePanel();
        }
    }

    object OnQueryCorpFireBuffAdd(params object[] objs)
    {
        m_nBuffAdd = EventDispatcher.GetParamValue<int>(0, objs);
        UpdateBuffAdd();

        return null;
    }

    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nUIPanel = EventDispatcher.GetParamValue<Int32>(0, objs);
        
        if (nUIPanel == CUIIDDefine.UI_FAMILY_HUD_MAIN_PANEL)
        {
            Init();
        }

        return null;
    }
}
