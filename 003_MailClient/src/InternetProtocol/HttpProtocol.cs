namespace InternetProtocol;

/// <summary>
/// The http: scheme (web pages).
/// </summary>
public static class HttpProtocol
{
	public const string SchemeName = "http";
}
