using System.Drawing;
using MailClient.Contact;
using MailClient.Accounts;
using MailClient.Storage.Application.Contact;

namespace MailClient.IM;

/// <summary>
/// Presence of contacts over the chat accounts.
/// </summary>
public static class Common
{
	/// <summary>
	/// The most available presence of the contact over its messengers on the connected chat
	/// accounts (online before away, away before busy...); Unknown when none is known.
	/// </summary>
	public static OnlineStatus GetHighestIMOnlineStatus(ContactItem contact)
	{
		List<IIMAccount> accounts = Program.AccountManager.Accounts.OfType<IIMAccount>().Where(a => a.IsConnected()).ToList();
		OnlineStatus best = OnlineStatus.Unknown;
		foreach (var im in contact.InstantMessengers)
		{
			foreach (IIMAccount account in accounts)
			{
				OnlineStatus status = account.GetUinOnlineStatus(im)?.Status ?? OnlineStatus.Unknown;
				if (Rank(status) < Rank(best))
					best = status;
			}
		}
		return best;
	}

	private static int Rank(OnlineStatus status) => status switch
	{
		OnlineStatus.Online or OnlineStatus.ONLINE_STATUS_ONLINE or OnlineStatus.FreeForChat or OnlineStatus.ONLINE_STATUS_FFC => 0,
		OnlineStatus.Away or OnlineStatus.AwayAFK or OnlineStatus.ONLINE_STATUS_AWAY or OnlineStatus.Snooze => 1,
		OnlineStatus.Callout or OnlineStatus.ONLINE_STATUS_CALL_OUT => 2,
		OnlineStatus.NotAvailable or OnlineStatus.NotAvailableXA or OnlineStatus.ONLINE_STATUS_NA => 3,
		OnlineStatus.DoNotDisturb or OnlineStatus.DoNotDisturbDND or OnlineStatus.ONLINE_STATUS_DND => 4,
		OnlineStatus.Invisible or OnlineStatus.OfflineInvisible or OnlineStatus.Offline or OnlineStatus.ONLINE_STATUS_OFFLINE => 5,
		OnlineStatus.NotAuthorized or OnlineStatus.ONLINE_STATUS_NOTAUTHORIZED => 6,
		_ => 7,
	};

	/// <summary>
	/// The picture of the user of the chat account, scaled to <paramref name="size"/>: the avatar
	/// found for the account's user id when it is an address, else the initials of it.
	/// </summary>
	internal static UIAvatar GetOwnAvatar(IIMAccount account, Size size)
	{
		string uin = account.UserUin ?? string.Empty;
		var found = UI.AvatarHelper.GetAvatarWithFallback(null, uin.Contains('@') ? uin : null, Program.AvatarManager, uin);
		try
		{
			return new UIAvatar(found.GetImage(size));
		}
		finally
		{
			if (!ReferenceEquals(found, UIAvatar.Default))
				found.Dispose();
		}
	}
}
