// Stand-in for the native plugin's NPBinding (not the plugin itself): the app's bundle version,
// which the plugin reads from the installed package. Here it comes from the setting
// "BundleVersion", by default the version the game itself was built with (its
// CurrentBundleVersion.version, "1.4"), so the version check finds the app up to date.
using UnityEngine.StandIn;

public static class NPBinding
{
    static readonly NPSystem system = new NPSystem();

    public static NPSystem System { get { return system; } }
}

public class NPSystem
{
    public NPBundleVersion CurrentBundleVersion
    {
        get { return new NPBundleVersion(Settings.Get("BundleVersion", "1.4")); }
    }
}

public class NPBundleVersion
{
    public readonly string version;

    public NPBundleVersion(string version)
    {
        this.version = version;
    }
}
