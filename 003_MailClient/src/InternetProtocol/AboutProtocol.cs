namespace InternetProtocol;

/// <summary>
/// The about: scheme (the about: pages of the browser).
/// </summary>
public static class AboutProtocol
{
	public const string SchemeName = "about";
}
