/*
 * Tab button that swaps between a selected and a normal label and fades a background sprite in and
 * out as selection changes. Awake finds the optional children txtSelectLabel, txtNormalLabel and
 * sprBackground, takes the button text from the first non-empty source, and either sets up a 0.2
 * second alpha tween on the background or removes it when IsAddMovie is false. The isSelect setter
 * toggles which label is visible and plays the fade, while buttonLabel writes one shared text to
 * both labels.
 */
using UnityEngine;

public class UITabMenuButton : ExButton
{
    UILabel m_labelSelectLabel;
    UILabel m_labelNormalLabel;
    UISprite m_sprBackground;
    bool m_isSelect;
    string m_strLabel = string.Empty;
    /// <summary>
    /// Read only in Awake, so it must be set before Awake runs, as a serialized value, to decide
    /// whether the background fades.
    /// </summary>
    public bool IsAddMovie = true;

    void Awake()
    {
        Transform tmpTransform = transform.FindChild("txtSelectLabel");
        if (tmpTransform != null)
        {
            m_labelSelectLabel = tmpTransform.GetComponent<UILabel>();
            if(m_labelSelectLabel != null)
            {
                // A text already set through buttonLabel wins, then the selected label's; the
                // normal label's text is used only when both are empty.
                if (m_strLabel.Length == 0)
                {
                    m_strLabel = m_labelSelectLabel.text;
                }
            }           
        }

        tmpTransform = transform.FindChild("txtNormalLabel");
        if (tmpTransform != null)
        {
            m_labelNormalLabel = tmpTransform.GetComponent<UILabel>();
            if(m_labelNormalLabel != null && m_strLabel.Length == 0)
            {
                m_strLabel = m_labelNormalLabel.text;
            }
        }

        tmpTransform = transform.FindChild("sprBackground");
        if(tmpTransform != null)
        {
            m_sprBackground = tmpTransform.GetComponent<UISprite>();
            if (m_sprBackground != null)
            {
                TweenAlpha tmpTweenAlpha = m_sprBackground.GetComponent<TweenAlpha>();
                if (IsAddMovie)
                {
                    if (tmpTweenAlpha == null)
                    {
                        tmpTweenAlpha = m_sprBackground.gameObject.AddComponent<TweenAlpha>();
                    }
                    // Forward plays alpha 0 to 1 on selection; reverse plays it back to 0 on
                    // deselection.
                    tmpTweenAlpha.duration = 0.2f;
                    tmpTweenAlpha.from = 0;
                    tmpTweenAlpha.to = 1;
                }
                else
                {
                    if(tmpTweenAlpha != null)
                    {
                        // Without the tween, the isSelect setter falls back to switching the
                        // background on and off directly.
                        Destroy(tmpTweenAlpha);
                    }
                }
            }
        }
    }

    public bool isSelect
    {
        get
        { 
            return m_isSelect; 
        }
        set
        {
            m_isSelect = value;
            if(m_sprBackground != null)
            {
                // The background is activated here; on deselect the reverse fade is what hides
                // it, and without a TweenAlpha it is deactivated directly.
                if(m_isSelect)
                {
                    m_sprBackground.gameObject.SetActive(m_isSelect);
                }
                TweenAlpha tmpTweenAlpha = m_sprBackground.GetComponent<TweenAlpha>();
                if(tmpTweenAlpha != null)
                {
                    if(value)
                    {
                        tmpTweenAlpha.PlayForward();
                    }
                    else
                    {
                        tmpTweenAlpha.PlayReverse();
                    }
                }
                else
                {
                    m_sprBackground.gameObject.SetActive(m_isSelect);
                }
            }
            if(m_labelSelectLabel != null)
            {
                // Both labels are rewritten with the shared text on each change, so they stay
                // equal whichever one is shown.
                m_labelSelectLabel.text = m_strLabel;
                m_labelSelectLabel.gameObject.SetActive(value);
            }
            if(m_labelNormalLabel != null)
            {
                m_labelNormalLabel.text = m_strLabel;
                m_labelNormalLabel.gameObject.SetActive(!value);
            }
        }
    }

    /// <summary>
    /// Set before Awake, the value is kept and wins over the labels' own text; set after Awake, it
    /// updates whichever labels were found.
    /// </summary>
    public string buttonLabel
    {
        get { return m_strLabel; }
        set
        {
            m_strLabel = value;
            if (m_labelSelectLabel != null)
            {
                m_labelSelectLabel.text = m_strLabel;
            }
            if (m_labelNormalLabel != null)
            {
                m_labelNormalLabel.text = m_strLabel;
            }
        }
    }
}
