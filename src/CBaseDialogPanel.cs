/*
 * Base for dialog panels: Unity's Awake, Start and OnDestroy call the virtual OnDialogAwake,
 * OnDialogStart and OnDialogDestroy hooks, so overrides must call the base method to keep this
 * behavior. OnDialogAwake binds the optional sprMask and PanelMain/btnClose children to close
 * handlers and, for a panel with a valid ID, subscribes to the LoadUIComplete event that
 * OnDialogDestroy unsubscribes. OnDialogStart plays the open tweens and calls OnDialogShowDone
 * when the scale tween ends, or at once when none plays. Closing goes through DialogDestroyPanel
 * to the UI manager.
 */
using UnityEngine;

/// <summary>
/// Class : CBaseDialogPanel
/// 对话框基类
/// 所有对话框UI（除CommonMessageTipsDlg外）都建议继承该类
/// 便于对话框的统一管理
/// </summary>
public class CBaseDialogPanel : MonoBehaviour
{
    /// <summary>
    /// Title:OnDialogAwake
    /// 对话框唤醒事件回调
    /// 子对象应该通过重写此方法的方式进行逻辑初始化
    /// </summary>
    protected virtual void OnDialogAwake()
    {
        Transform tmpTransform = transform.FindChild("sprMask");
        if(tmpTransform != null)
        {
            m_goMask = tmpTransform.gameObject;
            UIEventListener.Get(m_goMask).onClick = OnBtnMaskClick;
        }
        tmpTransform = transform.FindChild("PanelMain");
        if(tmpTransform != null)
        {
            m_goPanel = tmpTransform.gameObject;

            tmpTransform = m_goPanel.transform.FindChild("btnClose");
            if(tmpTransform != null)
            {
                m_btnClose = tmpTransform.GetComponent<ExButton>();
                UIEventListener.Get(m_btnClose.gameObject).onClick = OnBtnCloseClick;
            }
        }

        // The ID is read at this moment, so a subclass must set m_nPanelID before calling the base
        // method to receive load-complete notices.
        if (m_nPanelID != (int)PanelID.PanelID_Invalid)
        {
            EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        }
    }

    /// <summary>
    /// Title:OnDialogStart
    /// 对话框开始运行事件
    /// 子类应该通过重写此方法的方式进行自身逻辑运行的初始化
    /// </summary>
    protected virtual void OnDialogStart()
    {
        bool bPlayForward = false;
        if (m_goPanel != null && m_goPanel.activeSelf)
        {
            TweenScale tmpTweenScale = m_goPanel.GetComponent<TweenScale>();
            if (tmpTweenScale != null)
            {
                bPlayForward = true;
                tmpTweenScale.PlayForward();
                // Clearing first keeps a single OnTweenFinish callback even if this runs again on
                // the same tween.
                tmpTweenScale.onFinished.Clear();
                tmpTweenScale.onFinished.Add(new EventDelegate(OnTweenFinish));
            }
        }
        // The mask fade plays on its own and does not gate OnDialogShowDone.
        if (m_goMask != null && m_goMask.activeSelf)
        {
            TweenAlpha tmpTweenAlpha = m_goMask.GetComponent<TweenAlpha>();
            if (tmpTweenAlpha != null)
            {
                tmpTweenAlpha.PlayForward();
            }
        }
        // Without a scale tween on an active PanelMain, the show-done hook runs immediately inside
        // Start.
        if(!bPlayForward)
        {
            OnDialogShowDone();
        }
    }

    /// <summary>
    /// Title:OnDialogShowDone
    /// 对话框打开动画结束事件
    /// </summary>
    protected virtual void OnDialogShowDone()
    {

    }

    /// <summary>
    /// Title:OnDialogDestroy
    /// 对话框销毁事件回调
    /// 子对象可在此方法回调进行逻辑收尾工作
    /// </summary>
    protected virtual void OnDialogDestroy()
    {
        if (m_nPanelID != (int)PanelID.PanelID_Invalid)
        {
            EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        }
    }

    /// <summary>
    /// Title:OnDialogLoadUIComplete
    /// UI资源加载完成事件
    /// 部分UI加载时内部子对象可能为空，为确保逻辑正常运行请在加载完成事件中实现子逻辑初始化
    /// </summary>
    protected virtual void OnDialogLoadUIComplete()
    {

    }

    /// <summary>
    /// Title:OnDialogDestroyPanel
    /// 销毁当前窗口
    /// 所有自第二类对话框的关闭动作应调用此函数，销毁窗口
    /// </summary>
    protected virtual void OnDialogDestroyPanel()
    {
        CUIManager.singleton.DestroyUI(gameObject);
    }

    private void OnTweenFinish()
    {
        OnDialogShowDone();
    }

    /// <summary>
    /// The first event parameter is the ID of the panel that finished loading; only a match with
    /// this panel's ID reaches OnDialogLoadUIComplete.
    /// </summary>
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nLoadPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if(nLoadPanelID == m_nPanelID)
        {
            OnDialogLoadUIComplete();
        }
        return null;
    }

    /// <summary>
    /// The mask closes the panel only while m_isMaskClickAutoHidden is true, which is the default.
    /// </summary>
    private void OnBtnMaskClick(GameObject go)
    {
        if (m_isMaskClickAutoHidden)
        {
            DialogDestroyPanel();
        }
    }

    private void OnBtnCloseClick(GameObject go)
    {
        // Only the close button plays the cancel sound; a mask click closes silently.
        CSoundManager.singleton.PlayCancelButtonClickEffect();
        DialogDestroyPanel();
    }

    protected void Awake()
    {
        OnDialogAwake();
    }

    protected void Start()
    {
        OnDialogStart();
    }

    protected void OnDestroy()
    {
        OnDialogDestroy();
    }

    /// <summary>
    /// 公共接口
    /// 销毁
    /// </summary>
    public void DialogDestroyPanel()
    {
        OnDialogDestroyPanel();
    }

    protected GameObject m_goMask;   //遮罩
    protected GameObject m_goPanel;   //主体窗口
    protected ExButton m_btnClose;    //关闭按钮，要求此按钮名称固定为“btnClose”
    /// <summary>
    /// Stays PanelID_Invalid unless a subclass sets it, and with that value no load-complete event
    /// is subscribed.
    /// </summary>
    protected int m_nPanelID = (int)PanelID.PanelID_Invalid;   //窗口ID，
    protected bool m_isMaskClickAutoHidden = true;   //窗口遮罩点击后是否自动关闭窗口
}
