namespace MailClient.Storage.Application.Contact;

/// <summary>
/// A telephone number of a contact, with its purpose ("HOME_1", "MOBILE", ...).
/// </summary>
public class ContactTelephone
{
	public ContactTelephone(string kind, string telephone, string extension, string purpose, string displayAs)
	{
		Kind = kind;
		Telephone = telephone;
		Extension = extension;
		Purpose = purpose;
		DisplayAs = displayAs;
	}

	public string Kind { get; }

	public string Telephone { get; }

	public string Extension { get; }

	public string Purpose { get; }

	public string DisplayAs { get; }

	public override string ToString() => Telephone;
}
