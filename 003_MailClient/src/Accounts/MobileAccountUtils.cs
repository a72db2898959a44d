/*
 * Turns accounts into text: a comma-separated list of localized type names for a flag set, and a
 * recursive dump of a configuration and its nested configurations.
 */
using System.Collections.Generic;
using System.Text;

namespace MailClient.Accounts
{
	static class MobileAccountUtils
	{
		/// <summary>
		/// Each flag set in accountType adds its localized name in the fixed order mail, calendar,
		/// contacts, chat, note. For Mail | Contacts that gives the mail name, ", ", then the
		/// contacts name. Other flags add nothing.
		/// </summary>
		public static string AccountTypeToString(AccountType accountType)
		{
			var accountTypesList = new List<string>();

			if ((accountType & AccountType.Mail) != 0)
				accountTypesList.Add(Resources.Accounts_base.MailAccountName);

			if ((accountType & AccountType.Calendar) != 0)
				accountTypesList.Add(Resources.Accounts_base.CalendarAccountName);

			if ((accountType & AccountType.Contacts) != 0)
				accountTypesList.Add(Resources.Accounts_base.ContactsAccountName);

			if ((accountType & AccountType.Chat) != 0)
				accountTypesList.Add(Resources.Accounts_base.ChatAccountName);

			if ((accountType & AccountType.Note) != 0)
				accountTypesList.Add(Resources.Accounts_base.NoteAccountName);

			return accountTypesList.JoinFast(", ");
		}

		/// <summary>
		/// A null config writes nothing itself. A binding configuration wraps its children in " {"
		/// and "} ", and nesting can go to any depth.
		/// </summary>
		public static void DumpConfigurationsTree(this IAccountConfiguration? config, StringBuilder output)
		{
			if (config is not null) {
				output.Append($"[UID={config.ConfigurationUID}, Username={config.Credentials.Username}, Protocol={config.ProtocolName}, GetType={config.GetType().FullName}, AccountType={config.AccountType}]");
			}

			if (config is IBindingAccountConfiguration bac) {
				var accounts = bac.AccountConfigurations;

				// Null or empty child lists add no braces.
				if (accounts is not null && accounts.Count > 0) {
					output.Append(" {");
					foreach (var account in accounts) {
						account.DumpConfigurationsTree(output);
					}
					output.Append("} ");
				}
			}
		}
	}
}
