// Stand-in for NGUI's UILabel (not the toolkit itself), as the game's fork has it: a text widget
// with the fork's sResource field (the name of the font asset CUIManager loads for it).
using UnityEngine;

public class UILabel : UIWidget
{
    /// <summary>Name of the font resource the label's panel loads ("" when none).</summary>
    public string sResource = "";

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;

    public UIFont bitmapFont;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Color effectColor = Color.black;
    public bool applyGradient = false;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public int spacingX = 0;

    public string text { get { return mText; } set { mText = value ?? ""; } }

    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }

    /// <summary>Width of one character: full size for wide (non-ASCII) characters, half for ASCII.</summary>
    float CharWidth(char c) { return (c < 0x80 ? mFontSize * 0.5f : mFontSize) + spacingX; }

    /// <summary>Size of the text as printed on one line per '\n', measured by CharWidth.</summary>
    public Vector2 printedSize
    {
        get
        {
            if (mText.Length == 0) return Vector2.zero;
            float widest = 0f, line = 0f;
            int lines = 1;
            foreach (char c in mText)
            {
                if (c == '\n') { lines++; line = 0f; continue; }
                line += CharWidth(c);
                if (line > widest) widest = line;
            }
            return new Vector2(widest, lines * mFontSize);
        }
    }

    /// <summary>The part of the text that fits the label: as many lines of its width as its height holds.</summary>
    public string processedText
    {
        get
        {
            int maxLines = Mathf.Max(1, height / Mathf.Max(1, mFontSize));
            int lines = 1;
            float line = 0f;
            for (int i = 0; i < mText.Length; ++i)
            {
                char c = mText[i];
                if (c == '\n')
                {
                    if (++lines > maxLines) return mText.Substring(0, i);
                    line = 0f;
                    continue;
                }
                float w = CharWidth(c);
                if (line + w > width && line > 0f)
                {
                    if (++lines > maxLines) return mText.Substring(0, i);
                    line = 0f;
                }
                line += w;
            }
            return mText;
        }
    }

    /// <summary>No glyphs are laid out here, so no link is found under a point.</summary>
    public string GetUrlAtPosition(Vector3 worldPos) { return null; }
}
