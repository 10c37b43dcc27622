/*
 * Counts a UILabel down to a server timestamp. UpdateData stores the format, end time and end
 * text, then restarts a once-per-second InvokeRepeating of UpdateText. UpdateText writes the
 * remaining seconds through the format until time runs out. It then shows the end text, or hides
 * the label when that text is empty, and stops repeating.
 */
using MyExtensionMethod;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[DisallowMultipleComponent]
public class CoolDownTime : MonoBehaviour
{
    private UILabel m_text;
    private int m_endTime;
    private string m_format;
    private string m_endText;

    private void Awake()
    {
        m_text = gameObject.GetComponent<UILabel>();
    }

    public void UpdateData(string format, int endTime, string endText = "")
    {
        m_endTime = endTime;
        m_format = format;
        m_endText = endText;

        // Any running repeat is cancelled first, so repeated UpdateData calls never stack timers.
        // The first tick runs with no delay.
        if (IsInvoking("UpdateText"))
        {
            CancelInvoke("UpdateText");
        }
        InvokeRepeating("UpdateText", 0, 1);
    }

    private void UpdateText()
    {
        int left = m_endTime - Utils.GetServerTimeStamp();
        if (left > 0)
        {
            // m_format receives the formatted time as argument {0}.
            m_text.text = string.Format(m_format, Utils.FormatTimeBySec(left, ":"));
        }
        else
        {
            if (m_endText == string.Empty)
            {
                // With an empty end text the label's object is deactivated, and showing it again
                // needs SetVisible(true).
                m_text.cachedGameObject.SetActive(false);
            }
            else
            {
                m_text.text = m_endText;
            }

            CancelInvoke("UpdateText");
        }
    }

    public void SetVisible(bool isVisible)
    {
        m_text.cachedGameObject.SetActive(isVisible);
    }
}
