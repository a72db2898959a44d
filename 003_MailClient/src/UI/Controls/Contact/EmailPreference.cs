/*
 * Defines an enumeration in the contact controls' namespace whose only member is Preferred.
 */
namespace MailClient.UI.Controls.Contact;

public enum EmailPreference
{
	Preferred,
}
