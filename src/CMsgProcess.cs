/*
 * Plays a one-off scripted guide event. A prefab is loaded by event name and parented under this
 * object, and its Animator state "Run" is played while the UI root is hidden, as is the social
 * stage camera when the prefab brings its own camera. RunEvent stores the event name and must run
 * before Unity calls Start, because Start loads the prefab from that name at once. LateUpdate then
 * polls the animator each frame until the state has played through. OnEventFinish restores what
 * was hidden, asks the guide manager to check for further guide events and to destroy this one,
 * and returns the controlled role to standing.
 */
using System;

public class CEventModel
{
    public UnityEngine.Object model = null;         // 模型资源	
    public string eventName = string.Empty;		// 事件名称

    public CEventModel()
    {
    }

    // 清空数据
    public void Clear()
    {
        // Only the resource reference is dropped; eventName is left as it is.
        model = null;
    }
}


public partial class CNewbieGuideEvent : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Set only when OnEventBegin finds an Animator on the spawned child; while it is null,
    /// LateUpdate never completes the event.
    /// </summary>
    private UnityEngine.Animator animatorEvent = null;                          // 动画

    private string strEventName = string.Empty;                                 // 动画名称
    private string strAniName = string.Empty;                                   // 动画状态名称

    private bool bFinish = false;                                               // 动画结束
    /// <summary>
    /// True only when OnEventBegin disabled the social stage camera, so OnEventFinish re-enables
    /// just what was turned off and then clears the flag.
    /// </summary>
    private bool bCamera = false;

    private readonly string ANIMATOR_NAME = "Run";

    private void Start()
    {
        OnEventBegin();
    }

    // 结束
    public bool IsFinish()
    {
        return bFinish;
    }

    // 播放事件
    public void RunEvent(string strEvent)
    {
        // Clearing the animator stops LateUpdate from polling an earlier instance until
        // OnEventBegin binds the new one.
        bFinish = false;

        animatorEvent = null;

        strAniName = ANIMATOR_NAME;
        strEventName = strEvent;
    }

    private void LateUpdate()
    {
        if (false == bFinish)
        {
            if (null != animatorEvent)
            {
                UnityEngine.AnimatorStateInfo state = animatorEvent.GetCurrentAnimatorStateInfo(0);

                // normalizedTime counts completed plays of the layer 0 state, so 1.0 means "Run"
                // has played once through; bFinish is set afterwards so OnEventFinish runs a
                // single time.
                if (state.normalizedTime >= 1.0f && state.IsName(strAniName))
                {
                    OnEventFinish();
                    bFinish = true;
                }
            }
        }
    }

    // 开始事件
    private void OnEventBegin()
    {
        UnityEngine.Object objectResource = UnityEngine.Resources.Load(CFightPath.GetAssetsResourcesNewbieGuideEventPath(strEventName));

        if (null == objectResource)
        {
            // Without a prefab the event ends at once, so the guide manager still gets its check
            // and destroy calls.
            OnEventFinish();
            return;
        }

        UnityEngine.GameObject objectEvent = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(objectResource, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);		
        objectEvent.transform.parent = this.transform;
        objectEvent.transform.localPosition = UnityEngine.Vector3.zero;
        objectEvent.transform.localRotation = UnityEngine.Quaternion.identity;
        objectEvent.transform.localScale = UnityEngine.Vector3.one;
        // The fixed name lets the FindChild lookup below locate this instance.
        objectEvent.name = "animator";

        UnityEngine.Transform objectbody = transform.FindChild("animator");
        if (null != objectbody)
        {
            animatorEvent = objectbody.gameObject.GetComponent<UnityEngine.Animator>();
            if (null != animatorEvent)
            {
                animatorEvent.Play(strAniName);
            }
        }

        // 隐藏UI
        UnityEngine.GameObject objectUI = CUIManager.singleton.GetUIRoot();
        if (null != objectUI && true == objectUI.activeSelf)
        {
            objectUI.SetActive(false);
        }

        // 隐藏摄像机
        UnityEngine.Camera camera = this.gameObject.GetComponentInChildren<UnityEngine.Camera>();
        // The camera found above only shows whether the spawned prefab carries its own camera; the
        // one actually disabled is the social stage camera.
        if (null != camera && null != CSocialStage.singleton)
        {
            CSocialCamera _camera = CSocialStage.singleton.GetCamera();
            if (null != _camera && null != _camera.gameObject && null != _camera.gameObject.camera)
            {
                _camera.gameObject.camera.enabled = false;
            }
            bCamera = true;
        }
    }

    // 结束事件
    private void OnEventFinish()
    {
        // 显示UI
        UnityEngine.GameObject objectUI = CUIManager.singleton.GetUIRoot();
        if (null != objectUI && false == objectUI.activeSelf)
        {
            objectUI.SetActive(true);
        }

        // 检测新手引导
        CNewbieGuideManager.singleton.CheckNewbieGuideEvent();

        // 显示摄像机
        if (true == bCamera && null != CSocialStage.singleton)
        {
            CSocialCamera _camera = CSocialStage.singleton.GetCamera();
            if (null != _camera && null != _camera.gameObject && null != _camera.gameObject.camera)
            {
                _camera.gameObject.camera.enabled = true;
            }
            bCamera = false;
        }

        // 销毁新手引导事件
        CNewbieGuideManager.singleton.DestroyNewbieGuideEvent();

        // 显示主界面
        if (null != CSocialStage.singleton)
        {
            CSocialStage.singleton.HideSocialStageDisaplay();
        }
        if (null != CSocialRole.controlRole)
        {
            CSocialRole.controlRole.ConstraintStopToStand();
        }
    }
}
