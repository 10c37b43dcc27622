using UnityEngine;
using System.Collections;

public class FightReportPanel : MonoBehaviour 
{
    private const float MAX_LOADING_TIME = 20f;
    /// <summary>
    /// Total failed downloads allowed, the first one included, which leaves one retry.
    /// </summary>
    private const int   MAX_RETRY_TIMES  = 2;

    private int         m_nFailCount;

    private CTimer timerOut   = new CTimer();
    private CTimer timerReTry = new CTimer();

	void Awake()
    {
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nPrefabID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPrefabID == CUIIDDefine.UI_FIGHT_REPORT_PANEL_ID)
        {
            // The count resets on each opening, so earlier failures do not carry over.
            m_nFailCount = 0;
            timerOut.Startup(MAX_LOADING_TIME);
            UpdateUI();
        }
        return null;
    }

    private void UpdateUI()
    {
        // An empty path, from a report type the switch does not handle, closes the panel at once.
        string strPath = GetFightReportPath();
        if (string.IsNullOrEmpty(strPath))
        {
            CloseUI();
            return;
        }
        // Stops any pending download so a retry never runs alongside an earlier coroutine.
        StopAllCoroutines();
        StartCoroutine(LoadFightReport(strPath));
    }

    /// <summary>
    /// Path pieces: a yyyyMM folder, the platform and server ids, the attacker's user id, a folder
    /// per report type, and a file named yyyyMMddHHmmss.txt. The league case reads the arena time
    /// and arena user-id fields.
    /// </summary>
    private string GetFightReportPath()
    {
        string strPath = string.Empty;
        switch (CGlobalData.nFightReportType)
        {
            case CommonDefine.FIGHT_REPORT_TYPE.FIGHT_REPORT_TYPE_ARENA:
                {
                    System.DateTime time = Utils.GetTime(CGlobalData.nFightReportArenaTime);
                    string strYM = time.ToString("yyyyMM");
                    string strUserID = CGlobalData.nFightReportArenaAttackUserID.ToString();
                    string strYMDHMS = time.ToString("yyyyMMddHHmmss");
                    strPath = string.Format("{0}/platform_id_{1:d}/server_id_{2:d}/User/{3}/ArenaBattle/{4}.txt", strYM, CSDKInterface.singleton.GetRealPlatform(), CSDKInterface.singleton.GetServerID(), strUserID, strYMDHMS);
                }
                break;

            case CommonDefine.FIGHT_REPORT_TYPE.FIGHT_REPORT_TYPE_CITY_GUARD:
                {
                    System.DateTime time = Utils.GetTime(CGlobalData.nFightReportCityGuardTime);
                    string strYM = time.ToString("yyyyMM");
                    string strUserID = CGlobalData.nFightReportCityGuardAttackUserID.ToString();
                    string strYMDHMS = time.ToString("yyyyMMddHHmmss");
                    strPath = string.Format("{0}/platform_id_{1:d}/server_id_{2:d}/User/{3}/CityGuardBattle/{4}.txt", strYM, CSDKInterface.singleton.GetRealPlatform(), CSDKInterface.singleton.GetServerID(), strUserID, strYMDHMS);
                }
                break;

            case CommonDefine.FIGHT_REPORT_TYPE.FIGHT_REPORT_TYPE_LEAGUE:
                {
                    System.DateTime time = Utils.GetTime(CGlobalData.nFightReportArenaTime);
                    string strYM = time.ToString("yyyyMM");
                    string strUserID = CGlobalData.nFightReportArenaAttackUserID.ToString();
                    string strYMDHMS = time.ToString("yyyyMMddHHmmss");
                    strPath = string.Format("{0}/platform_id_{1:d}/server_id_{2:d}/User/{3}/LeagueBattle/{4}.txt", strYM, CSDKInterface.singleton.GetRealPlatform(), CSDKInterface.singleton.GetServerID(), strUserID, strYMDHMS);
                }
                break;

            default:
                break;
        }

        return strPath;
    }

    private IEnumerator LoadFightReport(string strPath)
    {
        CUIManager.singleton.ShowPanelLoadingPanel();
        string strFightReportURL = Singleton<CVersionManager>.singleton.GetZBURL() + strPath;
        WWW wwwFightReport = new WWW(strFightReportURL);
        yield return wwwFightReport;

        if (wwwFightReport.error != null)
        {   
            LoadFightReportFail();
            yield break;
        }

        // The bytes are decoded as UTF-8 and trimmed of surrounding whitespace before being handed
        // to the replay.
        string strFightReport = System.Text.Encoding.UTF8.GetString(wwwFightReport.bytes);
        strFightReport = strFightReport.Trim();

        CloseUI();
        // Clearing the timeout stops Update from closing again later.
        timerOut.Clear();

        CData.fight.SetFightReplayStart(strFightReport);
        wwwFightReport.Dispose();
    }

    private void LoadFightReportFail()
    {
        m_nFailCount++;

        // The first failure makes the count 1 and schedules a retry; the second makes it 2, which
        // closes the panel and shows a tip.
        if (m_nFailCount >= MAX_RETRY_TIMES)
        {
            CloseUI();
            CUIPanelContral.ShowTipByKey("fightReportLoadFail");
        }
        else
        {
            timerReTry.Startup(0.5f);
        }
    }

    /// <summary>
    /// Also hides the loading overlay that LoadFightReport shows at the start of each attempt.
    /// </summary>
    private void CloseUI()
    {
        CUIManager.singleton.DestroyUI(gameObject, false);
        CUIManager.singleton.HidePanelLoadingPanel();
    }

    /// <summary>
    /// The timeout can close the panel during a download; a coroutine stops when its GameObject is
    /// destroyed.
    /// </summary>
    void Update()
    {
        if (timerReTry.TimeOver())
        {
            UpdateUI();
        }

        if (timerOut.TimeOver())
        {
            CloseUI(); 
        }
    }
}
