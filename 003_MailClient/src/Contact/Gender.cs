/*
 * Contact gender; NotAvailable and P_Unknown alias Unspecified and Unknown.
 */
namespace MailClient.Contact;

public enum Gender
{
	Unspecified,
	Male,
	Female,
	Unknown,
	NotAvailable = Unspecified,
	P_Unknown = Unknown
}
