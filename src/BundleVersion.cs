/// <summary>
/// Bundleのバージョン.
/// </summary>
public class BundleVersion
{
    /// <summary>
    /// Bundleのバージョン.
    /// </summary>
    public const string BUNDLE_VERSION = "2.2.0";
}
