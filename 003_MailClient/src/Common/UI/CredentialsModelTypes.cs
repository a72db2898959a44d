/*
 * Declares five credentials model kinds, valued zero to four in order.
 */
namespace MailClient.Common.UI;

public enum CredentialsModelTypes
{
	Custom,
	DifferentUsernamePerAccount,
	Exchange,
	Identity,
	Unauthenticated,
}
