namespace MailClient.Storage.Application;

/// <summary>
/// The names the special folders are shown under.
/// </summary>
public static class LocalizedNames
{
	/// <summary>The folder of the mails being written.</summary>
	public static string Drafts => "Drafts";
}
