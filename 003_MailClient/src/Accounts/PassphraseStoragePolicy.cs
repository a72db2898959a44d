/*
 * Lists the choices of a policy for storing an account passphrase.
 */
namespace MailClient.Accounts;

public enum PassphraseStoragePolicy
{
	ActiveClient,
	Always,
	Permanently,
	Program,
}
