namespace MailClient.Contact;

/// <summary>A web address of a contact (vCard URL and the calendar URIs), with its purpose (e.g. "HOMEPAGE_1", "CALURI_1").</summary>
public sealed class ContactHomepage
{
	public ContactHomepage(string url, string purpose, string description)
	{
		Url = url ?? string.Empty;
		Purpose = purpose ?? string.Empty;
		Description = description ?? string.Empty;
	}

	public string Url { get; }

	public string Purpose { get; }

	public string Description { get; }

	public override string ToString() => Url;
}
