/*
 * Draws one unlock requirement row. SetData asks the artifact data whether the requirement is met,
 * along with its current and required progress, and asks for its display text. A met condition
 * gets one colour tag and the tick sprite. An unmet one gets another colour tag and an "n/m"
 * progress label. bComplete exposes the result of the last SetData, and the lock page reads it to
 * enable its unlock button.
 */
using UnityEngine;

public class ArtifactPanelLockPageSingleCondition : MonoBehaviour {
    //========================================================
    private bool                        m_bComplete             = false;

    private UISprite                    m_spriteComplete        = null;
    private UILabel                     m_labelCondition        = null;
    private UILabel                     m_labelUnlockProgress   = null;
    //========================================================
    public bool bComplete {
        get {
            return m_bComplete;
        }
    }
    
    //========================================================
    void Awake() {
        CreateUI();
    }

    //========================================================
    private void CreateUI() {
        Utils.AttachComponentByPath<UISprite>(ref m_spriteComplete,       transform, "SpriteComplete",       false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelCondition,        transform, "LabelCondition",        false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelUnlockProgress,   transform, "LabelUnlockProgress",   false, true);

        // Both optional parts start hidden, and SetData shows only the one that fits.
        Utils.SetActiveSafety(m_spriteComplete,       false);
        Utils.SetActiveSafety(m_labelUnlockProgress,   false);
    }

    //========================================================
    public void SetData(int unlockReq, int unlockNum) {
        // Rebinding hides the tick and progress label, so a row that changes between met and unmet
        // never shows both.
        CreateUI();

        m_bComplete = false;
        string strCondition = null;

        int nProgress = 0;
        int nMaxProgress = 0;

        // The out values are used only when the condition is not met, where they fill the
        // "now/max" label.
        m_bComplete = CData.artifact.CheckSingleConditionComplete(unlockReq, unlockNum, out nProgress, out nMaxProgress);
        strCondition = CData.artifact.GetArtifactUnlockSingleConditionText(unlockReq, unlockNum);

        if (m_bComplete) {
            m_labelCondition.text = string.Format("{0}{1}", "[a2ff00]", strCondition);
            Utils.SetActiveSafety(m_spriteComplete, true);
        } else {
            m_labelCondition.text = string.Format("{0}{1}", "[5fd1ff]", strCondition);
            m_labelUnlockProgress.text = string.Format("{0}/{1}", nProgress, nMaxProgress);
            Utils.SetActiveSafety(m_labelUnlockProgress, true);
        }
    }
}
