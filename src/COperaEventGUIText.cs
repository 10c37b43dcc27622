/*
 * Scales a GUIText's pixel offset and font size to the current screen width against a 1136-pixel
 * reference each time it is enabled. When the typewriter option is on, it also reveals the text
 * one character at a time. Awake captures the original size and offset so that repeated enables
 * always scale from the same base values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class COperaEventGUIText : MonoBehaviour 
{
    private GUIText m_guiText;
    private int m_nFontSizeInit;
    private Vector2 m_pixelOffset = Vector2.zero;

    string strText = string.Empty;
    public int m_nCharsPerSecond = 30;
    public bool m_bTypewriterEffect;

    void Awake()
    {
        m_guiText = gameObject.GetComponent<GUIText>();
        m_nFontSizeInit = guiText.fontSize;
        m_pixelOffset = guiText.pixelOffset;
    }

    void OnEnable()
    {
        InitGUISize();

        if (m_bTypewriterEffect)
        {
            strText = m_guiText.text;
            m_guiText.text = string.Empty;

            StartCoroutine(Typewriter(strText));
        }
    }

    void InitGUISize()
    {
        // On a 568-pixel-wide screen the scale is 0.5, so a base size of 24 becomes 12. A result
        // of 0 keeps the current font size.
        float fScale = Screen.width / 1136.0f;
        m_guiText.pixelOffset = new Vector2(fScale * m_pixelOffset.x, fScale * m_pixelOffset.y);

        int fSize = (int)(fScale * m_nFontSizeInit);
        if (fSize != 0)
        {
            m_guiText.fontSize = fSize;
        }
    }

    IEnumerator Typewriter(string content)
    {
        string text = string.Empty;
        int offset = 0;
        float nextChar = 0f;

        text = content;
        while (offset < text.Length)
        {
            if (nextChar <= Time.time)
            {
                // At 30 characters per second each character waits 1/30 s. A '.', '!', '?' or
                // newline waits four times as long, 4/30 s.
                m_nCharsPerSecond = Mathf.Max(1, m_nCharsPerSecond);
                float delay = 1f / m_nCharsPerSecond;

                char c = text[offset];
                if (c == '.' || c == '\n' || c == '!' || c == '?') delay *= 4f;

                nextChar = Time.time + delay;
                m_guiText.text = text.Substring(0, ++offset);
            }
            yield return null;
        }

        // Set the final text to ensure it's correct
        m_guiText.text = content;
    }
}
