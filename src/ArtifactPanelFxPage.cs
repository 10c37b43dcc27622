/*
 * Holds two effect objects: an unlock effect and a refine effect. Both are hidden in Awake. Each
 * show method deactivates the effect and then activates it, so the effect is re-enabled even while
 * it is already visible. OnRefineFxFinish broadcasts a finish event and then hides the refine
 * effect.
 */
using UnityEngine;

public class ArtifactPanelFxPage : MonoBehaviour {
    //==========================================================
    private GameObject      m_fxUnlock      = null;
    private GameObject      m_fxRefine      = null;
    //==========================================================
    void Awake() {
        CreateUI();

        Utils.SetActiveSafety(m_fxUnlock,   false);
        Utils.SetActiveSafety(m_fxRefine,   false);
    }

    //==========================================================
    private void CreateUI() {
        Utils.AttachGameObjectByPath(ref m_fxUnlock,    transform,  "UI_JieSuo_Start",   false,   true);
        Utils.AttachGameObjectByPath(ref m_fxRefine,    transform,  "UI_PeiYang",        false,   true);
    }

    //==========================================================
    public void ShowUnlockFx() {   //播放解锁特效
        // Turning the object off first makes the following activation a real enable, even if it
        // was already active.
        Utils.SetActiveSafety(m_fxUnlock, false);
        Utils.SetActiveSafety(m_fxUnlock, true);
    }

    public void ShowRefineFx() {   //播放培养特效
        Utils.SetActiveSafety(m_fxRefine, false);
        Utils.SetActiveSafety(m_fxRefine, true);
    }

    public void HideRefineFx() {
        // The references are bound here as well, so hiding works even when Awake has not run yet.
        CreateUI();

        Utils.SetActiveSafety(m_fxRefine, false);
    }

    /// <summary>
    /// The event is dispatched before the effect is hidden.
    /// </summary>
    void OnRefineFxFinish() {
        //fire event
        EventDispatcher.GameWorld.DispatchEvent("event_artifact_refine_fx_finish");

        HideRefineFx();
    }
}
