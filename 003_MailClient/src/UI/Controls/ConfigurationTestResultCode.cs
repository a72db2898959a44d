/*
 * Outcomes of a configuration test, from rejected credentials to success.
 */
namespace MailClient.UI.Controls;

public enum ConfigurationTestResultCode
{
	CredentialsRejected,
	GeneralFailure,
	ServerNotResponding,
	Success,
}
