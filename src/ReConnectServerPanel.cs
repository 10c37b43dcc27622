/*
 * Shows a reconnect prompt that counts down 30 seconds and asks CData.playerInfo to log in again
 * when the countdown runs out. Auto attempts are capped at two per panel and, through a static
 * counter that outlives the panel, at four across all panel instances. A manual button retries
 * with a 5-second cooldown and counts toward neither limit. The panel closes itself on the
 * "loginSuccess" event, and it is destroyed instead of retrying while the login scene is active.
 */
using UnityEngine;

public class ReConnectServerPanel : MonoBehaviour 
{
    const int MAX_GLOBAL_AUTO_RECONNECT_SERVER_TIMES = 4; // 全局重连次数.
    const int MAX_AUTO_RECONNECT_SERVER_TIMES = 2; // 最大重连次数.
    const float fReConnectServerSecond = 30f; // 重连时间.
    const float fReConnectServerInterval = 5f; // 点击重连的频率
    static int s_nAutoReConnectServerTimes = 0;

    UILabel m_labelTip;
    float m_fTimeClickLast = 0f;
    float m_fTimeReConnectTime = 0f; // 重连时间.
    int m_nAutoReConnectServerTimes = 0;//自动重连次数.
	/// <summary>
	/// Event handlers registered here are removed in OnDestroy, so a destroyed panel stops
	/// receiving them.
	/// </summary>
	void Awake()
	{
		m_labelTip = transform.FindChild("Tip").GetComponent<UILabel>();
		transform.FindChild("BtnReconnect").GetComponent<ExButton>().onClick.Add(new EventDelegate(OnBtnReconnectClick));
		transform.FindChild("BtnQuit").GetComponent<ExButton>().onClick.Add(new EventDelegate(OnBtnQuitClick));
		EventDispatcher.GameWorld.Regist("loginSuccess", OnLoginServerSuccess);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
	}

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("loginSuccess", OnLoginServerSuccess);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
    }

    // 事件.
    object OnShowUIEvent(params object[] objs)
    {
        // Each time this panel is shown again, the countdown restarts from now; if the global
        // limit is already used up, the local count is set to its limit so Update stops
        // auto-reconnecting.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_RECONNECTSERVER_PANEL_ID)
        { // 重连面板重新显示，重连倒计时继续.
            m_fTimeReConnectTime = RealTime.time;

            // 全局是否过多.
            if(s_nAutoReConnectServerTimes >= MAX_GLOBAL_AUTO_RECONNECT_SERVER_TIMES)
            {
                m_nAutoReConnectServerTimes = MAX_AUTO_RECONNECT_SERVER_TIMES;
                m_labelTip.text = CConfig.CString.FormatStr("reconncetServerPanelAutoMax");
            }

            // 登陆界面无法重连.
            if (Singleton<CSceneManager>.singleton.IsInLoginScene())
            {
                CUIManager.singleton.DestroyUI(gameObject);
            }
        }

        return null;
    }

    void Update()
    {
        if(m_nAutoReConnectServerTimes >= MAX_AUTO_RECONNECT_SERVER_TIMES)
        { // 自动重连次数过多.
            return;
        }
        // Elapsed time is clamped to 0..30 so the remaining time never goes negative; after 12.3 s
        // the tip shows 18.
        float fTimePass = RealTime.time - m_fTimeReConnectTime;
        fTimePass = Mathf.Max(fTimePass, 0f);
        fTimePass = Mathf.Min(fTimePass, fReConnectServerSecond);
        float fTimeRestRemain = fReConnectServerSecond - fTimePass;
        m_labelTip.text = CConfig.CString.FormatStr("reconncetServerPanelTip", Mathf.CeilToInt(fTimeRestRemain));
		// An auto attempt bumps both counters and restarts the countdown; once the local limit is
		// reached, Update returns early from then on.
		if (fTimeRestRemain <= 0.1f)
		{ // 时间到 自动重连.
            ++m_nAutoReConnectServerTimes;
            ++s_nAutoReConnectServerTimes;
            ReConnectServer();
            m_fTimeReConnectTime = RealTime.time;

            // 自动重连次数是否过多.
            if(m_nAutoReConnectServerTimes >= MAX_AUTO_RECONNECT_SERVER_TIMES)
            {
                m_labelTip.text = CConfig.CString.FormatStr("reconncetServerPanelAutoMax");
            }
        }
    }

//登陆成功关窗口
	object OnLoginServerSuccess (params object[] objs)
	{
		CloseUI();
		return null;
	}

    void OnBtnReconnectClick()
    {
        if (Singleton<CSceneManager>.singleton.IsInLoginScene())
        {
            CUIManager.singleton.DestroyUI(gameObject);
        }
        else
        {
            // Clicks within 5 seconds of the last manual retry are ignored.
            if (RealTime.time - m_fTimeClickLast <= fReConnectServerInterval)
            { // 点击时间冷却.
                return;
            }
            ReConnectServer();
            m_fTimeClickLast = RealTime.time;
        }
	}

	void OnBtnQuitClick()
	{
		CGameApp.singleton.Quit();
	}

	void ReConnectServer()
	{
        CData.playerInfo.ReLoginServer();
	}

	/// <summary>
	/// Reports success to CData.playerInfo before destroying the panel.
	/// </summary>
	void CloseUI()
	{
		CData.playerInfo.ReConnectServerSuccess();
		CUIManager.singleton.DestroyUI(gameObject);
	}
}
