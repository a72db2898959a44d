namespace InternetProtocol;

/// <summary>
/// The https: scheme (web pages over TLS).
/// </summary>
public static class HttpsProtocol
{
	public const string SchemeName = "https";
}
