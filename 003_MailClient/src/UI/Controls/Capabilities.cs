/*
 * Declares two values, ExpirationDateProtection and PasswordProtection, with no behaviour
 * attached.
 */
namespace MailClient.UI.Controls;

public enum Capabilities
{
	ExpirationDateProtection,
	PasswordProtection,
}
