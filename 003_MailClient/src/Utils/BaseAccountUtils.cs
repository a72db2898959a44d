using MailClient.Accounts;
using MailClient.Protocols.CalDav;
using MailClient.Protocols.Exchange;
using MailClient.Protocols.Gdata;
using MailClient.Protocols.WebCal;
using MailClient.Storage.Application;

namespace MailClient.Utils;

/// <summary>
/// What the item editors may offer for the account an item is kept in.
/// </summary>
public static class BaseAccountUtils
{
	/// <summary>
	/// Whether the notes or description of an item of <paramref name="itemType"/> kept in
	/// <paramref name="account"/> can be formatted (HTML), or are kept as plain text by the
	/// account's server. Messages are always HTML. Items kept locally (no account) keep HTML.
	/// Exchange keeps HTML bodies; CalDAV/CardDAV, Google and subscribed web calendars keep the
	/// plain text of the iCalendar and vCard formats.
	/// </summary>
	/// <param name="accountManager">The manager of the account; the answer depends only on the account's kind.</param>
	public static bool AccountSupportsHtml(IAccount account, AccountManager accountManager, ItemType itemType)
	{
		if ((itemType & ItemType.Mail) != 0)
			return true;
		if (account == null)
			return true;

		switch (account)
		{
			case ExchangeAccount:
				return true;
			case CalDavAccount:
			case WebCalAccount:
			case GdataCalendarAccount:
			case GdataAccount:
				return false;
		}
		// Kinds not listed above keep their items in the local store, which keeps HTML.
		return true;
	}
}
