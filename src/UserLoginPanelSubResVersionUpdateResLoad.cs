/*
 * Shows download progress for a resource update and what follows it, driven by dispatcher events.
 * UpdateUI resets the bar, the labels and the timers, then starts a 0.5-second timer that
 * refreshes the speed text. "strNewVersionPointDownSync" moves the bar, the percentage and the
 * marker. The decompress events stop the speed timer and mark the download as done, and a
 * decompress failure or a check success starts a 2-second timer. Update polls the timers and, on
 * TimeOver, dispatches "strNewVersionCheckFail" or "strNewVersionLoginPanelNewVersionSuccess".
 */
using UnityEngine;

//公告 退出前下载资源UI
public class UserLoginPanelSubResVersionUpdateResLoad : MonoBehaviour
{
    private const float WAIT_TIME = 2.0f;         //等待2秒在重启

    private const float DOWN_UPDATE_TIME = 0.5f;    //下载进度更新时间
    UIProgressBar uiProLoading = null;       //进度条
    UILabel uiLabelTip1 = null;              //提示下载中的字体
    UILabel uiLabelTip2 = null;              //提示下载进度的字体
    UILabel uiLabelTipPrecent = null;        //显示下载进度百分比字体(背景是下载完成 )
    UIWidget uiWidgetPrecent = null;         //下载进度的按钮砖石

    /// <summary>
    /// Captured in Awake; the marker's x is the done fraction times this width.
    /// </summary>
    private float fForegroundWidthInit;       //进度条的前景长度

    private float fSizeTotal = 0;             //总大小
    private float fDownLast = 0;              //上次进度
    /// <summary>
    /// Kept in kilobytes, the same unit as fDownLast, for the speed text in Update.
    /// </summary>
    private float fDownCur = 0;               //本次进度

    private CTimer timerSuccess = new CTimer();    //下载文件后续任务成功结束后置为活动状态，结束更新文件的时
    private CTimer timerFail = new CTimer();       //下载文件后续任务失败结束后置为活动状态，结束更新文件的时
    private CTimer timerDownTipUpdate = new CTimer();  //控制下载位置更新时间的timer

    void Awake()
    {
        uiProLoading = GetComponentInChildren<UIProgressBar>();     //得到更新资源的进度条
        uiLabelTip1 = transform.FindChild("Anchor-Bottom/Tip1").GetComponent<UILabel>();             //提示下载中的字体
        uiLabelTip2 = transform.FindChild("Anchor-Bottom/Tip2").GetComponent<UILabel>();             //提示下载进度的字体
        uiLabelTipPrecent = transform.FindChild("Anchor-Bottom/TipPrecent").GetComponent<UILabel>(); //显示下载进度百分比字体(背景是下载完成)
        UISprite sprite = transform.FindChild("Anchor-Bottom/Progress/Foreground").GetComponent<UISprite>();  //进度条的前景
        fForegroundWidthInit = sprite.width;
        uiWidgetPrecent = uiProLoading.transform.FindChild("Foreground/Widget").GetComponentInChildren<UIWidget>();  //下载进度的按钮砖石

        EventDispatcher.GameWorld.Regist("strNewVersionPointDownSync", OnNewVersionPointDownSync);     //注册下载任务进度更新事件
        EventDispatcher.GameWorld.Regist("strNewVersionCompressSync", OnNewVersionCompressSync);      //注册压缩资源成功事件
        EventDispatcher.GameWorld.Regist("strNewVersionCompressFail", OnNewVersionCompressFail);      //注册压缩资源失败事件
        EventDispatcher.GameWorld.Regist("strNewVersionCheckSuccess", OnNewVersionCheckSuccess);   //注册验证资源成功事件
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strNewVersionPointDownSync", OnNewVersionPointDownSync);
        EventDispatcher.GameWorld.UnRegist("strNewVersionCompressSync", OnNewVersionCompressSync);
        EventDispatcher.GameWorld.UnRegist("strNewVersionCompressFail", OnNewVersionCompressFail);
        EventDispatcher.GameWorld.UnRegist("strNewVersionCheckSuccess", OnNewVersionCheckSuccess);
    }

    object OnNewVersionPointDownSync(object[] objs)
    {
        // Parameter 0 is the number of bytes done; parameter 1, read into version, is used as the
        // total, and 0 is replaced with 1 so the division below cannot be by zero.
        long sizeDone = EventDispatcher.GetParamValue<long>(0, objs);
        long version = EventDispatcher.GetParamValue<long>(1, objs);
        if (version == 0)
        {
            version = 1;
        }
        fDownCur = (float)sizeDone / 1024.0f;
        float fValueDone = (float)sizeDone / 1024.0f / 1024.0f;
        float fValueTotal = (float)version / 1024.0f / 1024.0f;

        // Example: 5242880 of 10485760 bytes gives 0.5, which shows "50%" and puts the marker at
        // half the foreground width; clamping keeps overshoot at 100%.
        float fPrecent = fValueDone / fValueTotal;
        fPrecent = Mathf.Clamp01(fPrecent);
        uiProLoading.value = fPrecent;  //更新下载进度条
        uiLabelTipPrecent.text = string.Format("{0:d}%", Mathf.RoundToInt(fPrecent * 100));
        uiWidgetPrecent.transform.localPosition = new Vector3(fPrecent * fForegroundWidthInit, uiWidgetPrecent.transform.localPosition.y, uiWidgetPrecent.transform.localPosition.z);
        return null;
    }

    object OnNewVersionCompressSync(object[] objs)
    {
        // Stopping the speed timer keeps Update from overwriting the "download done" text.
        timerDownTipUpdate.Clear();
        uiLabelTip1.text = CConfig.CString.GetStr("strLoginNewVersionUnCompress");  //"解压文件中...【时间跟下载进度条长度有关】";
        uiLabelTip2.text = CConfig.CString.FormatStr("strLoginNewVersionDownDone");  //"下载完成";
        uiLabelTipPrecent.text = string.Format("{0:d}%", 100);
        return null;
    }

    object OnNewVersionCompressFail(object[] objs)
    {
        timerDownTipUpdate.Clear();
        int nErrorCode = EventDispatcher.GetParamValue<int>(0, objs);
        uiLabelTip1.text = CConfig.CString.FormatStr("strLoginNewVersionUnCompressError", nErrorCode);
        uiLabelTip2.text = CConfig.CString.FormatStr("strLoginNewVersionDownDone");  //"下载完成";
        uiLabelTipPrecent.text = string.Format("{0:d}%", 100);

        // When this delay runs out, Update dispatches "strNewVersionCheckFail".
        timerFail.Startup(WAIT_TIME);   //延迟2秒检查错误
        return null;
    }

    object OnNewVersionCheckSuccess(object[] objs)
    {
        timerSuccess.Startup(WAIT_TIME);   //延迟2秒进入游戏界面
        return null;
    }

    void Update()
    {
        if (timerDownTipUpdate.IsActive() && timerDownTipUpdate.ToNextTime())  //更新下载进度
        {
            // Every 0.5 s the kilobytes gained since the last tick are rounded, then doubled to
            // give a per-second figure: 300 KB in one tick shows 600.
            uiLabelTip2.text = CConfig.CString.FormatStr("strLoginNewVersionDownPrecent", fSizeTotal, Mathf.RoundToInt(fDownCur - fDownLast) * 2);
            fDownLast = fDownCur;
        }

        if (timerFail.TimeOver())  //判断验证是否成功
        {
            EventDispatcher.GameWorld.DispatchEvent("strNewVersionCheckFail");  //发送检查资源初始化事件
        }

        if (timerSuccess.TimeOver())  //延迟2秒重启游戏
        {
            EventDispatcher.GameWorld.DispatchEvent("strNewVersionLoginPanelNewVersionSuccess");  //发送资源初始化成功事件
        }
    }

    //外界调用初始化ui
    public void UpdateUI(float fSize)
    {
        // Timers left from an earlier attempt are cleared so they cannot fire during this one.
        timerSuccess.Clear();
        timerFail.Clear();

        fSizeTotal = fSize;

        //启动定时器更新下载进度
        timerDownTipUpdate.Startup(DOWN_UPDATE_TIME);

        // Both counters restart at zero so the first tick measures only this download.
        fDownLast = 0;
        fDownCur = 0;

        uiProLoading.value = 0;   //下载进度置0
        uiLabelTip1.text = CConfig.CString.GetStr("strLoginNewVersionDown");  //"资源下载中...";
        uiLabelTip2.text = CConfig.CString.FormatStr("strLoginNewVersionDownPrecent", fSizeTotal, 0);
        uiLabelTipPrecent.text = string.Format("{0:d}%", 0);
    }
}
