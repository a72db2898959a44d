/*
 * Outcomes of asking one source; the loop treats NotImplemented like NotFound.
 */
namespace MailClient.Accounts.AutoDiscover;

public enum AutoDiscoverStatus
{
	NotFound,
	NotImplemented,
	Ok,
	Redirect,
	Unathorized,
}
