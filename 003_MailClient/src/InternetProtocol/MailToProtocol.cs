namespace InternetProtocol;

/// <summary>
/// The mailto: scheme (mail addresses (a compose window)).
/// </summary>
public static class MailToProtocol
{
	public const string SchemeName = "mailto";
}
