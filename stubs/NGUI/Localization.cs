// Stand-in for NGUI's Localization (not the toolkit itself): the selected language. No NGUI
// localization table is loaded here (the game keeps its own texts), so no languages are known.
public static class Localization
{
    static string mLanguage = "";

    public static string[] knownLanguages { get { return null; } }

    public static string language
    {
        get { return mLanguage; }
        set { mLanguage = value ?? ""; }
    }
}
