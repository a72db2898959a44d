/*
 * Enumerates two authentication sources: None, and Outlook.
 */
namespace MailClient;

public enum AuthenticationSource
{
	None,
	Outlook,
}
