/*
 * Reports whether a configuration can show a profile name. It does only when it uses OAuth and its
 * provider's helper requests the "profile" scope for the account's type.
 */
using System.Linq;

namespace MailClient.Accounts.Mail
{
	internal static class MailAccountExtensions
    {
		public static bool SupportsProfileName(this IAccountConfiguration accountConfiguration)
		{
			return accountConfiguration is IAccountConfigurationWithOAuth oaccount &&
					OAuthHelper.TryCreate(oaccount.ProviderName, out var helper) &&
					helper.Scopes(accountConfiguration.AccountType).Contains("profile");
		}
	}
}
