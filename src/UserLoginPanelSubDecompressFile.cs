/*
 * Shows decompression progress. UpdateUI starts the decompression through CVersionManager and
 * resets the bar. Progress events set a target fraction, capped at 0.99 until the success event
 * sets it to 1, and Update moves the shown value toward that target by a fixed step per frame,
 * faster once decompression has finished. When the shown value reaches 1, the success event is
 * passed on for the login panel.
 */
using UnityEngine;

/// <summary>
/// 登录界面解压文件
/// </summary>
public class UserLoginPanelSubDecompressFile : MonoBehaviour
{
    /// <summary>
    /// 默认解压速度处理
    /// </summary>
    const float DEFAULT_PRO_STEP = 0.008f;

    /// <summary>
    /// 加速解压速度处理
    /// </summary>
    const float FAST_PRO_STEP = 0.02f;

    /// <summary>
    /// 进度条
    /// </summary>
    UIProgressBar uiProLoading;

    /// <summary>
    /// 进度百分比
    /// </summary>
    UILabel uiLabelTipPrecent;

    /// <summary>
    /// 进度条小红旗
    /// </summary>
    UIWidget uiWidgetPrecent;

    /// <summary>
    /// fPercentCur is the fraction shown, fPercentStep is the target it moves toward, and
    /// fForegroundWidthInit is the foreground sprite width used to place the marker.
    /// </summary>
    float fPercentCur;
    float fPercentStep;
    float fForegroundWidthInit;

    /// <summary>
    /// awake
    /// </summary>
    void Awake()
    {
        uiProLoading = GetComponentInChildren<UIProgressBar>();
        uiLabelTipPrecent = transform.FindChild("Anchor-Bottom/TipPrecent").GetComponent<UILabel>();
        uiWidgetPrecent = uiProLoading.transform.FindChild("Foreground/Widget").GetComponentInChildren<UIWidget>();

        UISprite uiSpritePrecent = transform.FindChild("Anchor-Bottom/Progress/Foreground").GetComponent<UISprite>();
        fForegroundWidthInit = uiSpritePrecent.width;

        EventDispatcher.GameWorld.Regist("strNewVersionDecompressFileSync", OnProgressSync);
        EventDispatcher.GameWorld.Regist("strNewVersionDecompressFileSuccess", OnDecompressFileSuccess);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strNewVersionDecompressFileSync", OnProgressSync);
        EventDispatcher.GameWorld.UnRegist("strNewVersionDecompressFileSuccess", OnDecompressFileSuccess);
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    public void UpdateUI()
    {
        Singleton<CVersionManager>.singleton.RunDecompressFile();

        fPercentCur = 0f;
        fPercentStep = 0f;

        uiProLoading.value = 0f;
        uiLabelTipPrecent.text = string.Format("{0:d}%", 0);
    }

    /// <summary>
    /// 进度回调
    /// </summary>
    object OnProgressSync(params object[] objs)
    {
        int nCur = EventDispatcher.GetParamValue<int>(0, objs);
        int nTotal = EventDispatcher.GetParamValue<int>(1, objs);
        if (nTotal == 0)
            nTotal = 1;

        // The target is the ratio of finished to total items, held at 0.99 so that only the
        // success event can lead to completion. A zero total becomes 1 to avoid dividing by zero.
        fPercentStep = nCur * 1f / nTotal;
        if (fPercentStep >= 1f)
            fPercentStep = 0.99f;

        return null;
    }

    /// <summary>
    /// 解压文件成功
    /// </summary>
    object OnDecompressFileSuccess(params object[] objs)
    {
        fPercentStep = 1f;
        return null;
    }

    /// <summary>
    /// 更新进度
    /// </summary>
    void UpdatePercent()
    {
        float fPercentShow = fPercentCur;
        // Above 0.99 the bar shows 0.9999, which the label rounds to 100%.
        if (fPercentShow > 0.99f)
            fPercentShow = 0.9999f;

        uiProLoading.value = fPercentShow;
        uiLabelTipPrecent.text = string.Format("{0:d}%", Mathf.RoundToInt(fPercentShow * 100));

        uiWidgetPrecent.transform.localPosition = new Vector3(fPercentShow * fForegroundWidthInit, uiWidgetPrecent.transform.localPosition.y, uiWidgetPrecent.transform.localPosition.z);
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        // A target of zero means there is nothing to do, and the shown value may overshoot the
        // target by up to one step. At 0.008 per frame, reaching 0.99 takes about 124 frames; at
        // 0.02 after success, a full bar takes 50.
        if (fPercentStep > 0f && fPercentCur < fPercentStep)
        {
            if (fPercentStep >= 1f)
                fPercentCur += FAST_PRO_STEP;
            else
                fPercentCur += DEFAULT_PRO_STEP;

            UpdatePercent();
        }

        CheckPercentComplete();
    }

    /// <summary>
    /// 检查进度是否完成
    /// </summary>
    void CheckPercentComplete()
    {
        if (fPercentStep >= 1f && fPercentCur >= 1f)
        {
            // Once both values reach 1 this event is sent once; the target is cleared here so it
            // is not sent again on later frames.
            fPercentStep = 0f;
            EventDispatcher.GameWorld.DispatchEvent("strLoginPanelDecompressFileSuccess");
        }
    }
}
