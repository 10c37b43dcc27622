/*
 * Shows the progress of the large package download, driven by events. Each sync event moves the
 * progress bar, percent label and marker, while Update refreshes a size-and-speed label every half
 * second. Failure events schedule a retry of the package download after half a second, and the
 * third failure reports the version check as failed. UpdateUI must run before a download starts,
 * because it resets the counters and starts the label timer.
 */
using UnityEngine;

/// <summary>
/// 登录界面大文件下载
/// </summary>
public class UserLoginPanelSubBigVersionUpdateBigLoad : MonoBehaviour
{
    /// <summary>
    /// 刷新时间
    /// </summary>
    const float DOWN_UPDATE_TIME = 0.5f;

    /// <summary>
    /// 进度条
    /// </summary>
    UIProgressBar uiProLoading;

    /// <summary>
    /// 下载速度提示
    /// </summary>
    UILabel uiLabelTip2;

    /// <summary>
    /// 进度百分比
    /// </summary>
    UILabel uiLabelTipPrecent;

    /// <summary>
    /// 进度条小红旗
    /// </summary>
    UIWidget uiWidgetPrecent;

    /// <summary>
    /// 下载刷新时间计时器
    /// </summary>
    CTimer timerDownTipUpdate = new CTimer();

    /// <summary>
    /// 重试下载时间
    /// </summary>
    CTimer timerDownReLoad = new CTimer();

    /// <summary>
    /// 下载总大小
    /// </summary>
    float fSizeTotal;

    /// <summary>
    /// 上次下载大小
    /// </summary>
    float fDownLast;

    /// <summary>
    /// 当前下载大小
    /// </summary>
    float fDownCur;

    /// <summary>
    /// 进度条前进部分宽度
    /// </summary>
    float fForegroundWidthInit;

    /// <summary>
    /// 重试下载次数
    /// </summary>
    int nDownloadFailCount;

    /// <summary>
    /// awake
    /// </summary>
    void Awake()
    {
        uiProLoading = GetComponentInChildren<UIProgressBar>();

        uiLabelTip2 = transform.FindChild("Anchor-Bottom/Tip2").GetComponent<UILabel>();
        uiLabelTipPrecent = transform.FindChild("Anchor-Bottom/TipPrecent").GetComponent<UILabel>();

        UISprite uiSpritePrecent = transform.FindChild("Anchor-Bottom/Progress/Foreground").GetComponent<UISprite>();
        fForegroundWidthInit = uiSpritePrecent.width;
        uiWidgetPrecent = uiProLoading.transform.FindChild("Foreground/Widget").GetComponentInChildren<UIWidget>();

        // Handlers stay registered for the object's whole life and are removed in OnDestroy; the
        // handlers ignore events that arrive while the panel is inactive.
        EventDispatcher.GameWorld.Regist("strNewVersionPointDownSync", OnNewVersionPointDownSync);
        EventDispatcher.GameWorld.Regist("strNewVersionPointDownFail", OnNewVersionPointDownFail);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strNewVersionPointDownSync", OnNewVersionPointDownSync);
        EventDispatcher.GameWorld.UnRegist("strNewVersionPointDownFail", OnNewVersionPointDownFail);
    }

    /// <summary>
    /// 下载更新回调
    /// </summary>
    object OnNewVersionPointDownSync(object[] objs)
    {
        if (!gameObject.activeInHierarchy)
            return null;

        // The parameters are bytes downloaded and total bytes; a zero total becomes 1 to avoid
        // dividing by zero.
        long nDownloaded = EventDispatcher.GetParamValue<long>(0, objs);
        long nLength = EventDispatcher.GetParamValue<long>(1, objs);
        if (nLength == 0)
            nLength = 1;

        // fDownCur is kept in kilobytes for the speed label, while the percent uses megabytes.
        fDownCur = nDownloaded / 1024f;

        float fDownloaded = (nDownloaded / 1024f / 1024f);
        float fLength = nLength / 1024f / 1024f;

        // The total size, in megabytes, is taken from the first sync after UpdateUI reset it to
        // zero.
        if (Mathf.Approximately(fSizeTotal, 0))
        {
            fSizeTotal = fLength;
        }

        float fPrecent = fDownloaded / fLength;
        fPrecent = Mathf.Clamp01(fPrecent);
        uiProLoading.value = fPrecent;

        uiLabelTipPrecent.text = string.Format("{0:d}%", Mathf.RoundToInt(fPrecent * 100));

        // The marker's x is the fraction times the foreground sprite width read in Awake. For
        // example, 30 MB of 120 MB gives 0.25, the label "25%" and x = 0.25 × width.
        uiWidgetPrecent.transform.localPosition = new Vector3(fPrecent * fForegroundWidthInit, uiWidgetPrecent.transform.localPosition.y, uiWidgetPrecent.transform.localPosition.z);

        return null;
    }

    /// <summary>
    /// 下载更新失败回调
    /// </summary>
    object OnNewVersionPointDownFail(object[] objs)
    {
        if (!gameObject.activeInHierarchy)
            return null;

        ++nDownloadFailCount;
        // The count is reset only by UpdateUI, so the third failure in one download run gives up
        // instead of retrying.
        if (nDownloadFailCount >= 3)
        {
            Singleton<CVersionManager>.singleton.CheckNewVersionFail();
            return null;
        }

        timerDownReLoad.Startup(DOWN_UPDATE_TIME);

        return null;
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        if (timerDownTipUpdate.IsActive() && timerDownTipUpdate.ToNextTime())
        {
            // Speed is the kilobytes gained since the last tick, rounded, times 2 because ticks
            // are 0.5 s apart. For example, 512 KB in one tick shows 1024.
            uiLabelTip2.text = CConfig.CString.FormatStr("strLoginNewVersionDownPrecent",
                fSizeTotal,
                Mathf.RoundToInt(fDownCur - fDownLast) * 2);

            fDownLast = fDownCur;
        }

        if (timerDownReLoad.TimeOver())
        {
            Singleton<CVersionManager>.singleton.DownloadPakNewVersionPackage();
        }
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    public void UpdateUI()
    {
        nDownloadFailCount = 0;
        fSizeTotal = 0;
        timerDownTipUpdate.Startup(DOWN_UPDATE_TIME);
        fDownLast = 0;
        fDownCur = 0;

        uiProLoading.value = 0;

        uiLabelTip2.text = CConfig.CString.FormatStr("strLoginNewVersionDownPrecent", fSizeTotal, 0);
        uiLabelTipPrecent.text = string.Format("{0:d}%", 0);
    }
}
