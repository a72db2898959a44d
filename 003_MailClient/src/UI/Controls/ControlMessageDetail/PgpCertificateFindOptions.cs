/*
 * An enum with one option, PrivateKeysAndWithEmail, which is 0 and so also the default value.
 */
namespace MailClient.UI.Controls.ControlMessageDetail;

public enum PgpCertificateFindOptions
{
	PrivateKeysAndWithEmail,
}
