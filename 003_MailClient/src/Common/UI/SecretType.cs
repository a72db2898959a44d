/*
 * Declares one secret kind, Password, which is also the default value 0.
 */
namespace MailClient.Common.UI;

public enum SecretType
{
	Password,
}
