/*
 * Page tab button that keeps one text string and shows it in either a selected label or an
 * unselected label. OnExButtonCreateUI finds the selection sprite and both labels and hides the
 * selected parts, so a new button starts looking unselected. isSelect then swaps which parts are
 * visible, and buttonLabel pushes new text to whichever labels were found.
 */
using UnityEngine;

public class UIPageButton : ExButton
{
    private UILabel m_labelSelectLabel = null;
    private UILabel m_labelNormalLabel = null;
    private GameObject m_goSelect = null;
    private bool m_isSelect = false;
    /// <summary>
    /// The single text shared by both labels. Each isSelect change rewrites both labels from it.
    /// </summary>
    private string m_strLabel = string.Empty;
    /// <summary>
    /// A text already set through buttonLabel is kept; else the selected-state label text is
    /// captured first. The unselected label supplies the text only when the selected label is
    /// missing or empty.
    /// </summary>
    protected override void OnExButtonCreateUI()
    {
        base.OnExButtonCreateUI();

        if (m_goSelect == null)
        {
            Transform transSelect = transform.FindChild("sprSelect");
            if (transSelect != null)
            {
                m_goSelect = transSelect.gameObject;
                m_goSelect.SetActive(false);
            }
        }

        if (m_labelSelectLabel == null)
        {
            Transform transSelectLabel = transform.FindChild("sprSelect/txtTitle");
            if (transSelectLabel != null)
            {
                m_labelSelectLabel = transSelectLabel.GetComponent<UILabel>();
                if (m_labelSelectLabel != null)
                {
                    if (string.IsNullOrEmpty(m_strLabel))
                    {
                        m_strLabel = m_labelSelectLabel.text;
                    }
                    m_labelSelectLabel.gameObject.SetActive(false);
                }
            }
        }

        if (m_labelNormalLabel == null)
        {
            Transform transNormalLabel = transform.FindChild("txtTitleUnChoose");
            if (transNormalLabel != null)
            {
                m_labelNormalLabel = transNormalLabel.GetComponent<UILabel>();
                if (m_labelNormalLabel != null && m_strLabel.Length == 0)
                {
                    m_strLabel = m_labelNormalLabel.text;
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
            // The state is stored even when no child widgets were found, so the getter stays
            // correct.
            m_isSelect = value;
            if (m_goSelect != null)
            {
                m_goSelect.SetActive(value);
            }

            if (m_labelSelectLabel != null)
            {
                // Text is re-applied on each toggle, so both labels match buttonLabel even after a
                // rename made while the button was unselected.
                m_labelSelectLabel.text = m_strLabel;
                m_labelSelectLabel.gameObject.SetActive(value);
            }

            if (m_labelNormalLabel != null)
            {
                m_labelNormalLabel.text = m_strLabel;
                // The unselected label is the inverse of the selected one, so exactly one of the
                // two found labels is visible.
                m_labelNormalLabel.gameObject.SetActive(!value);
            }
        }
    }

    public string buttonLabel
    {
        get
        {
            return m_strLabel;
        }
        set
        {
            // Only the text changes here. Visibility stays as the last isSelect left it.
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
