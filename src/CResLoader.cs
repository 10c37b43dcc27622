using UnityEngine;

/// <summary>
/// Resources shipped inside the app package. The login notice falls back on the notice XML kept
/// as a TextAsset in Resources when the downloaded one does not parse.
/// </summary>
public class CResLoader
{
    private const string DEFAULT_NOTICE_PATH = "Notice";

    /// <summary>
    /// The packaged notice XML, or an empty string when the package holds none.
    /// </summary>
    public static string GetDefaultNoticeXml()
    {
        TextAsset asset = Resources.Load(DEFAULT_NOTICE_PATH) as TextAsset;
        if (null == asset)
        {
            return string.Empty;
        }

        return asset.text;
    }
}
