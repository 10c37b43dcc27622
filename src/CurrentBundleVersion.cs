/// <summary>
/// Holds read-only static strings for the bundle's version and product name.
/// </summary>
public static class CurrentBundleVersion
{
    public static readonly string version = "1.4";
    public static readonly string productName = "舞三國";
}
