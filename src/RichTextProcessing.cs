using UnityEngine;

/// <summary>
/// Shows a chat line on the label it sits on. The text is printed by a child label (made on the
/// first ShowStr with the owner label's font, size, width, colour and depth, and a collider with
/// RichTextClickEvent), so that a click on a link there reaches ClickHyperLinks. The owner label
/// keeps no text of its own. Links are NGUI url markup, [url=type:data]text[/url], where type is a
/// HyperlinksType name; a click on one raises EventOnClickHyperlinks(type, data).
/// </summary>
public class RichTextProcessing : MonoBehaviour
{
    public enum HyperlinksType
    {
        team,
        cityTask,
        corpRedPacket,
    }

    public delegate void OnClickHyperlinks(HyperlinksType nType, string strData);

    public static event OnClickHyperlinks EventOnClickHyperlinks;

    private const string TEXT_CHILD_NAME = "RichText";

    private UILabel m_labelText = null;

    /// <summary>
    /// Height of the shown text, 0 before ShowStr and after Reset.
    /// </summary>
    public int Height { get; private set; }

    /// <summary>
    /// Shows the string. faceAtlas is the atlas list chat faces come from; the text is printed
    /// as it is.
    /// </summary>
    public void ShowStr(string str, UIAtlas[] faceAtlas)
    {
        UILabel label = GetTextLabel();
        label.text = str;
        label.height = Mathf.Max(1, (int)label.printedSize.y);
        Height = label.height;

        BoxCollider box = label.GetComponent<BoxCollider>();
        box.size = new Vector3(label.width, label.height, 0f);
    }

    public void Reset()
    {
        if (null != m_labelText)
        {
            m_labelText.text = string.Empty;
        }
        Height = 0;
    }

    /// <summary>
    /// Called by RichTextClickEvent with the url under the click ("type:data"); an empty or
    /// unknown url does nothing.
    /// </summary>
    public void ClickHyperLinks(string strUrl)
    {
        if (string.IsNullOrEmpty(strUrl))
        {
            return;
        }

        int nSplit = strUrl.IndexOf(':');
        string strType = nSplit < 0 ? strUrl : strUrl.Substring(0, nSplit);
        string strData = nSplit < 0 ? string.Empty : strUrl.Substring(nSplit + 1);
        if (!System.Enum.IsDefined(typeof(HyperlinksType), strType))
        {
            return;
        }

        if (null != EventOnClickHyperlinks)
        {
            EventOnClickHyperlinks((HyperlinksType)System.Enum.Parse(typeof(HyperlinksType), strType), strData);
        }
    }

    private UILabel GetTextLabel()
    {
        if (null != m_labelText)
        {
            return m_labelText;
        }

        UILabel owner = GetComponent<UILabel>();
        GameObject go = NGUITools.AddChild(gameObject);
        go.name = TEXT_CHILD_NAME;
        m_labelText = go.AddComponent<UILabel>();
        if (null != owner)
        {
            m_labelText.bitmapFont = owner.bitmapFont;
            m_labelText.fontSize = owner.fontSize;
            m_labelText.width = owner.width;
            m_labelText.color = owner.color;
            m_labelText.pivot = owner.pivot;
            m_labelText.depth = owner.depth + 1;
            owner.text = string.Empty;
        }
        go.AddComponent<BoxCollider>();
        go.AddComponent<RichTextClickEvent>();
        return m_labelText;
    }
}
