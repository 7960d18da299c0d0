/// <summary>
/// The version shown on the main screen; raise it with the bundle version of each release.
/// </summary>
public static class CurrentBundleVersion
{
	public static readonly string version = "1.0.0";
}
