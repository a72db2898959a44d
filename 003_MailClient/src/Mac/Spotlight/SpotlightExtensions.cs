/*
 * Builds and parses the pipe-separated identifiers used with Spotlight. Domains are written
 * type|account and items type|account|oid, where type is msg, evt, tsk, con or not.
 */
using System.Diagnostics.CodeAnalysis;
using MailClient.Accounts;
using MailClient.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;

namespace MailClient.Mac.Spotlight;

static partial class SpotlightExtensions
{
	// Identifiers used for domains and individual items.

	public static string SpotlightDomainId_Mail(this IAccount account) =>
		$"msg|{account.Configuration.ConfigurationUID}";

	public static string SpotlightDomainId_Events(this IAccount account) =>
		$"evt|{account.Configuration.ConfigurationUID}";

	public static string SpotlightDomainId_Tasks(this IAccount account) =>
		$"tsk|{account.Configuration.ConfigurationUID}";

	public static string SpotlightDomainId_Contacts(this IAccount account) =>
		$"con|{account.Configuration.ConfigurationUID}";

	public static string SpotlightDomainId_Notes(this IAccount account) =>
		$"not|{account.Configuration.ConfigurationUID}";

	// Unique identifier for an item.

	public static string SpotlightId(this IMailRepositoryItem item, string accountId) =>
		$"msg|{accountId}|{item.Oid}";

	public static string SpotlightDomainId(this IMailRepositoryItem item, string accountId) => 
		"msg|" + item.AccountId;

	// Split them back into components.

	public static bool TryParseSpotlightId(this string self, [NotNullWhen(true)] out string? itemType, [NotNullWhen(true)] out string? accountId, out ulong oid)
	{
		var split = self.Split('|');
		// Needs exactly three parts with a numeric third: "msg|acc|42" gives msg, acc and 42,
		// while an account id containing '|' makes parsing fail.
		if (split.Length == 3 && ulong.TryParse(split[2], out var o)) {
			oid       = o;
			itemType  = split[0];
			accountId = split[1];
			return true;
		}

		oid       = 0;
		itemType  = null;
		accountId = null;
		return false;
	}
}
