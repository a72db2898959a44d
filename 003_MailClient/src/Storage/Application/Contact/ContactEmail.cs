using MailClient.Mail;
using MailClient.UI.Controls.Contact;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// An e-mail address of a contact, with its purpose ("EMAIL_1", ...), how it is shown and its preference (1 is the preferred one).
/// </summary>
public class ContactEmail
{
	public ContactEmail(MailAddress email, string purpose = "", string displayAs = "", int preference = 100)
	{
		Email = email;
		Purpose = purpose;
		DisplayAs = displayAs;
		PreferenceOrder = preference;
	}

	public MailAddress Email { get; }

	public string Purpose { get; }

	public string DisplayAs { get; }

	/// <summary>The preference number: the lower, the more preferred.</summary>
	public int PreferenceOrder { get; }

	public EmailPreference Preference => PreferenceOrder <= 1 ? EmailPreference.Preferred : (EmailPreference)PreferenceOrder;

	public ContactEmail WithPreference(int preference) => new ContactEmail(Email, Purpose, DisplayAs, preference);

	public ContactEmail WithPurpose(string purpose) => new ContactEmail(Email, purpose, DisplayAs, PreferenceOrder);

	public override string ToString() => Email.ToString() ?? string.Empty;
}
