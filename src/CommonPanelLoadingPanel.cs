/*
 * Overlay shown while a panel loads, driven by the "showPanelLoadingPanel" and
 * "hiddenPanelLoadingPanel" events. Opening makes it fully visible and starts a force-close timer.
 * Closing plays the alpha tween and starts a second timer for the tween's duration; when that
 * timer runs out, Update deactivates the object. If the force-close timer runs out first, Update
 * starts the fade itself. During a loading scene the object is simply deactivated.
 */
using UnityEngine;

public class CommonPanelLoadingPanel : MonoBehaviour
{
    private UIRect mRect;
    private TweenAlpha twAlpha;

    private CTimer timerClose = new CTimer();
    /// <summary>
    /// 强制关闭Panel时间,当一个Panel超过这么长时间时候（TimeScale=1），我们认为Unity已经卡死，这个时候强制关闭Panel显示
    /// </summary>
    private CTimer timerForceClose = new CTimer();
    private const float FORCE_CLOSE_TIME = 6f;

    #region refresh UI
    void Awake()
    {
        mRect = GetComponent<UIRect>();
        twAlpha = GetComponent<TweenAlpha>();
        // The tween stays off until CloseUI starts the fade.
        twAlpha.enabled = false;

        EventDispatcher.GameWorld.Regist("showPanelLoadingPanel", OnShowUIPanel);
        EventDispatcher.GameWorld.Regist("hiddenPanelLoadingPanel", OnHiddenUIPanel);
    }

    void OnDestroy()
    {
        timerClose.Clear();
        timerForceClose.Clear();

        EventDispatcher.GameWorld.UnRegist("showPanelLoadingPanel", OnShowUIPanel);
        EventDispatcher.GameWorld.UnRegist("hiddenPanelLoadingPanel", OnHiddenUIPanel);

    }

    void Update()
    {
        if(CSceneManager.singleton.IsInLoadingScene())
        {
            Utils.SetActiveSafety(this.gameObject, false);
            return;
        }

        if(timerForceClose.TimeOver())
        {
            CloseUI();
        }

        if(timerClose.TimeOver())
        {
            RealCloseUI();
        }
    }

    private object OnShowUIPanel(params object[] objs)
    {
        OpenUI();
        return null;
    }

    private object OnHiddenUIPanel(params object[] objs)
    {
        // The overlay is already invisible, so no new fade is started.
        if(Mathf.Approximately(mRect.alpha, 0f))
        {
            return null;
        }
        CloseUI();
        return null;
    }

    #endregion

    private void OpenUI()
    {
        Utils.SetActiveSafety(this.gameObject, true);

        if (gameObject.transform.localPosition != Vector3.zero)
            gameObject.transform.localPosition = Vector3.zero;

        mRect.alpha = 1f;
        twAlpha.enabled = false;
        // Both timers are reset so that a fade still in progress cannot hide the overlay that was
        // just reopened.
        timerClose.Clear();
        timerForceClose.Clear();
        timerForceClose.Startup(FORCE_CLOSE_TIME);
    }
    private void CloseUI()
    {
        twAlpha.enabled = true;
        twAlpha.ResetToBeginning();
        twAlpha.PlayForward();
        // Deactivation waits exactly as long as the fade.
        timerClose.Startup(twAlpha.duration);
    }

    private void RealCloseUI()
    {
        Utils.SetActiveSafety(this.gameObject, false);
        // Alpha 0 marks the overlay as closed; OnHiddenUIPanel checks it to skip a second fade.
        mRect.alpha = 0f;
        twAlpha.enabled = false;
    }
}
