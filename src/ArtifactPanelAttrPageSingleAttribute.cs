/*
 * Drives one attribute row of the artifact panel: a fill bar, a "now/max" label and an up or down
 * change marker, each with tween feedback. SetData stores the new values and compares them with
 * the values kept from the previous call. If the same artifact is still shown, a rise or fall in
 * the value arms the save animations and a new change value arms the change animation. UpdateUI
 * then either plays the save-change tween and redraws the bar and labels only when it finishes, or
 * stops that tween and redraws at once. UpdateProgressValue picks the bar sprite from the fill
 * ratio and consumes the armed flags, so each animation plays once per SetData.
 */
using UnityEngine;

public class ArtifactPanelAttrPageSingleAttribute : MonoBehaviour {
    //================================================================
    private const string                UP_SPRITE_NAME      = "j1";
    private const string                DOWN_SPRITE_NAME    = "j2";

    private const string                GREEN_PROGRESS_SPRITE_NAME      = "b1";
    private const string                PURPLE_PROGRESS_SPRITE_NAME     = "b2";
    private const string                YELLOW_PROGRESS_SPRITE_NAME     = "b3";
    //----------------------------------------------------------------
    private UISprite                    m_spriteProgress    = null;
    private UISprite                    m_spriteChange      = null;

    private UILabel                     m_labelValue        = null;
    private UILabel                     m_labelChange       = null;
    private UILabel                     m_labelName         = null;

    /// <summary>
    /// Artifact ID seen on the previous SetData, or -1 before the first call. A different ID means
    /// a new artifact is shown, so the value change is not animated.
    /// </summary>
    private int                         m_nLastArtifactID   = -1;
    //----------------------------------------------------------------
    private int                         m_nAttribEnumID     = 0;

    /// <summary>
    /// Values are kept between calls so the next SetData can compare against them. Float-type
    /// attributes store thousandths, so 125 stands for 0.125.
    /// </summary>
    private int                         m_nNowValue         = 0;
    private int                         m_nMaxValue         = 0;
    private int                         m_nChangeValue      = 0;

    /// <summary>
    /// One-shot flags set by SetData and cleared when UpdateUI or UpdateProgressValue acts on them.
    /// A save-progress value of 1 means the value rose, -1 means it fell, and 0 means no change.
    /// </summary>
    private bool                        m_bSaveChangeAnim   = false;
    private int                         m_iSaveProgressAnim = 0;

    private bool                        m_bChangeAnim       = false;
    //----------------------------------------------------------------
    private UISprite                    m_spriteFrame       = null;
    private UISprite                    m_SpriteProgressAnim= null;

    private TweenScale                  m_tsChange          = null;

    private TweenPosition               m_tpSaveChange      = null;
    private TweenScale                  m_tsSaveChange      = null;
    private TweenAlpha                  m_taSaveChange      = null;

    private TweenScale                  m_tsSaveValue       = null;

    private TweenScale                  m_tsSaveFrame       = null;
    private TweenAlpha                  m_taSaveFrame       = null;

    private TweenPosition               m_tpSaveProgressAnim= null;
    private TweenAlpha                  m_taSaveProgressAnim= null;
    //================================================================
    void Awake() {
        // Widgets are bound first and every tween is then stopped, so no animation plays before
        // the first SetData.
        CreateUI();
        StopAllAnim();
    }

    //================================================================
    private void CreateUI() {
        Utils.AttachComponentByPath<UISprite>(ref m_spriteProgress, transform,      "SpriteProgress",                                   false, true);
        Utils.AttachComponentByPath<UISprite>(ref m_spriteChange,   transform,      "SpriteChange",                                     false, true);

        Utils.AttachComponentByPath<UILabel>(ref m_labelValue,      transform,      "LabelValue",                                       false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelChange,     transform,      "SpriteChange/LabelChange",                         false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelName,       transform,      "LabelName",                                        false, true);

        Utils.AttachComponentByPath<UISprite>(ref m_spriteFrame,            transform,      "SpriteProgress/SpriteFrame",                   false, true);
        Utils.AttachComponentByPath<UISprite>(ref m_SpriteProgressAnim,     transform,      "SpriteProgress/SpriteProgressAnim",            false, true);

        // These lookups use m_labelChange, m_labelValue, m_spriteChange, m_spriteFrame and
        // m_SpriteProgressAnim, so they must stay after the path lookups above.
        Utils.AttachComponentByPath<TweenScale>(ref m_tsChange,             m_labelChange.transform,    null,                               false, true);
        Utils.AttachComponentByPath<TweenScale>(ref m_tsSaveValue,          m_labelValue.transform,     null,                               false, true);
        
        Utils.AttachComponentByPath<TweenPosition>(ref m_tpSaveChange,      m_spriteChange.transform,   null,                               false, true);
        Utils.AttachComponentByPath<TweenScale>(ref m_tsSaveChange,         m_spriteChange.transform,   null,                               false, true);
        Utils.AttachComponentByPath<TweenAlpha>(ref m_taSaveChange,         m_spriteChange.transform,   null,                               false, true);

        Utils.AttachComponentByPath<TweenScale>(ref m_tsSaveFrame,          m_spriteFrame.transform,    null,                               false, true);
        Utils.AttachComponentByPath<TweenAlpha>(ref m_taSaveFrame,          m_spriteFrame.transform,    null,                               false, true);

        Utils.AttachComponentByPath<TweenPosition>(ref m_tpSaveProgressAnim,m_SpriteProgressAnim.transform,    null,                       false, true);
        Utils.AttachComponentByPath<TweenAlpha>(ref m_taSaveProgressAnim,   m_SpriteProgressAnim.transform,    null,                       false, true);

        //----------------------------------------------------------------
        Utils.SetActiveSafety(m_spriteFrame,        false);
        Utils.SetActiveSafety(m_SpriteProgressAnim, false);
    }

    private void UpdateUI() {
        // With a save animation armed, the redraw is passed as the finish callback of the position
        // tween, so the bar and labels change only after the tween ends. Otherwise the tween is
        // stopped and the redraw runs at once.
        if (m_bSaveChangeAnim) {
            m_bSaveChangeAnim = false;
            StartTweenSaveChange(new EventDelegate(UpdateProgressValue));
        } else {
            StopTweenSaveChange();
            UpdateProgressValue();
        }
    }

    private void UpdateProgressValue() {
        // If the attribute ID has no config entry, nothing is redrawn and the armed progress and
        // change flags stay set.
        CAttributeEnumUnitConfig oneAttributeConfig = CConfig.AttribEnum.GetAttribEnumConfigByID(m_nAttribEnumID);
        if (oneAttributeConfig == null)
            return;

        m_labelName.text = oneAttributeConfig.strName;

        //++ Update progress
        if (0 != m_nMaxValue) {
            float fillPercent = (float)m_nNowValue / (float)m_nMaxValue;

            m_spriteProgress.fillAmount = fillPercent;

            // A full bar uses the yellow sprite, under 60% uses green, and the rest uses purple.
            // For example, 30/50 = 0.6 is purple and 29/50 = 0.58 is green.
            if (m_nNowValue == m_nMaxValue) {
                m_spriteProgress.spriteName = YELLOW_PROGRESS_SPRITE_NAME;
            } else if (fillPercent < 0.6f) {
                m_spriteProgress.spriteName = GREEN_PROGRESS_SPRITE_NAME;
            } else {
                m_spriteProgress.spriteName = PURPLE_PROGRESS_SPRITE_NAME;
            }
        }

        //++ Update info
        if (oneAttributeConfig.nDataType == (int)EArtifactAttributeType.Integer) {
            m_labelValue.text = string.Format("{0}/{1}", m_nNowValue, m_nMaxValue);
        } else if (oneAttributeConfig.nDataType == (int)EArtifactAttributeType.Float) {
            // Thousandths are scaled to a fraction and shown with the percent format. For example,
            // 125/1000 becomes 0.125 and prints as 12.50%.
            m_labelValue.text = string.Format("{0:P}/{1:P}", m_nNowValue * 0.001f, m_nMaxValue * 0.001f);
        }


        //++ Start save progress animation
        if (m_iSaveProgressAnim > 0) {
            m_iSaveProgressAnim = 0;
            StartTweenSaveProgressAnim(true);
        } else if (m_iSaveProgressAnim < 0) {
            m_iSaveProgressAnim = 0;
            StartTweenSaveProgressAnim(false);
        } else {
            StopTweenSaveProgressAnim();
        }

        // A zero change hides the marker through alpha. In that case the change tween is neither
        // started nor stopped.
        if (m_nChangeValue == 0) {
            m_spriteChange.alpha = 0.0f;
        } else {
            m_spriteChange.alpha = 1.0f;

            // The prefix is an NGUI colour tag. The sign of the change picks both the arrow sprite
            // and the colour, and the label shows only the absolute amount.
            string strColorPrefix = string.Empty;
            if (m_nChangeValue > 0) {
                m_spriteChange.spriteName = UP_SPRITE_NAME;
                strColorPrefix = "[a2ff00]";
            } else {
                m_spriteChange.spriteName = DOWN_SPRITE_NAME;
                strColorPrefix = "[ff3131]";
            }

            if (oneAttributeConfig.nDataType == (int)EArtifactAttributeType.Integer) {
                m_labelChange.text = string.Format("{0}{1}", strColorPrefix, Mathf.Abs(m_nChangeValue).ToString());
            } else if (oneAttributeConfig.nDataType == (int)EArtifactAttributeType.Float) {
                m_labelChange.text = string.Format("{0}{1:P}", strColorPrefix, Mathf.Abs(m_nChangeValue) * 0.001f);
            }

            if (m_bChangeAnim) {
                m_bChangeAnim = false;
                StartTweenChange();
            } else {
                StopTweenChange();
            }
        }
    }

    //================================================================
    public void SetData(int nAttrEnumID, int nNowValue, int nMaxValue, int nChangeValue) {
        m_bChangeAnim       = false;
        m_bSaveChangeAnim   = false;
        m_iSaveProgressAnim = 0;

        if (-1 == m_nLastArtifactID || m_nLastArtifactID != CData.artifact.nCurrentArtifactID) {
            m_nLastArtifactID = CData.artifact.nCurrentArtifactID;
        } else {
            if (nNowValue > m_nNowValue) {
                m_iSaveProgressAnim = 1;
                m_bSaveChangeAnim   = true;
            } else if (nNowValue < m_nNowValue) {
                m_iSaveProgressAnim = -1;
                m_bSaveChangeAnim   = true;
            }

            // Any difference in the change value, including a change back to 0, arms the change
            // tween.
            if(m_nChangeValue != nChangeValue) {
                m_bChangeAnim       = true;
            }
        }

        m_nAttribEnumID = nAttrEnumID;

        m_nNowValue     = nNowValue;
        m_nMaxValue     = nMaxValue;
        m_nChangeValue  = nChangeValue;

        // Widgets are bound again here so the references exist even when SetData runs before
        // Awake, for example on an inactive object.
        CreateUI();
        UpdateUI();
    }

    //++ 属性改变的动画
    private void StopAllAnim() {
        StopTweenChange();
        StopTweenSaveChange();
        StopTweenSaveProgressAnim();
    }

    private void StartTweenChange() {
        Utils.StartUITween<TweenScale>(m_tsChange, null, true, true, false);
    }

    private void StopTweenChange() {
        Utils.StopUITween<TweenScale>(m_tsChange, null, true, true, false);
    }

    //++ 保存属性改变的动画
    private void StartTweenSaveChange(EventDelegate onFinish) {
        Utils.StartUITween<TweenPosition>(m_tpSaveChange,   onFinish,   true, true, false);
        Utils.StartUITween<TweenScale>(m_tsSaveChange,      null,       true, true, false);
        Utils.StartUITween<TweenAlpha>(m_taSaveChange,      null,       true, true, false);
    }

    private void StopTweenSaveChange() {
        Utils.StopUITween<TweenPosition>(m_tpSaveChange,    null, true, true, false);
        Utils.StopUITween<TweenScale>(m_tsSaveChange,       null, true, true, false);
        Utils.StopUITween<TweenAlpha>(m_taSaveChange,       null, true, true, false);
    }

    //++ 保存属性数值改变时，有提高，有降低
    private void StartTweenSaveProgressAnim(bool bGreaterThanZero) {
        if (bGreaterThanZero) {
            m_spriteFrame.color = Color.white;
        } else {
            m_spriteFrame.color = Color.red;
        }
        
        Utils.SetActiveSafety(m_spriteFrame, true);
        Utils.StartUITween<TweenScale>(m_tsSaveFrame,   null, true, true, false);
        Utils.StartUITween<TweenAlpha>(m_taSaveFrame,   null, true, true, false);
        Utils.StartUITween<TweenScale> (m_tsSaveValue,  null, true, true, false);

        if (bGreaterThanZero) {
            Utils.SetActiveSafety(m_SpriteProgressAnim, true);
            Utils.StartUITween<TweenPosition>(m_tpSaveProgressAnim, null, true, true, false);
            Utils.StartUITween<TweenAlpha>(m_taSaveProgressAnim,    null, true, true, false);
        }
    }

    /// <summary>
    /// Both sprites are hidden and all five save-progress tweens are stopped, which undoes either
    /// branch of StartTweenSaveProgressAnim.
    /// </summary>
    private void StopTweenSaveProgressAnim() {
        Utils.SetActiveSafety(m_spriteFrame,        false);
        Utils.SetActiveSafety(m_SpriteProgressAnim, false);

        Utils.StopUITween<TweenScale> (m_tsSaveValue,           null, true, true, false);
        Utils.StopUITween<TweenScale> (m_tsSaveFrame,           null, true, true, false);
        Utils.StopUITween<TweenAlpha> (m_taSaveFrame,           null, true, true, false);
        Utils.StopUITween<TweenPosition> (m_tpSaveProgressAnim, null, true, true, false);
        Utils.StopUITween<TweenAlpha> (m_taSaveProgressAnim,    null, true, true, false);
    }
}
