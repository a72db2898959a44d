using System.Drawing;
using MailClient.Storage.Application;

namespace MailClient.Accounts;

/// <summary>Helpers over accounts for the desktop views: names of account kinds and account pictures.</summary>
public static class DesktopAccountUtils
{
	private static readonly Dictionary<(byte[] Avatar, Size Size), Image?> avatars = new Dictionary<(byte[], Size), Image?>();

	/// <summary>The name shown for a kind of account.</summary>
	public static string AccountTypeToString(AccountType accountType)
	{
		if (accountType.HasFlag(AccountType.Mail))
			return "Mail";
		if (accountType.HasFlag(AccountType.Chat))
			return "Chat";
		if (accountType.HasFlag(AccountType.Calendar) && accountType.HasFlag(AccountType.Contacts))
			return "Calendar and Contacts";
		if (accountType.HasFlag(AccountType.Calendar))
			return "Calendar";
		if (accountType.HasFlag(AccountType.Contacts))
			return "Contacts";
		if (accountType.HasFlag(AccountType.Task))
			return "Tasks";
		if (accountType.HasFlag(AccountType.Note))
			return "Notes";
		return "Account";
	}

	/// <summary>The picture of the item's account at the size, or null when the account has none.</summary>
	public static Image? GetAccountAvatar(this StoredItem? item, Size size)
	{
		var configuration = ((item?.Account as IAccount)?.GetRootAccount().Configuration) as IAccountConfigurationWithAvatar;
		if (configuration?.Avatar is not { Length: > 0 } bytes)
			return null;
		lock (avatars)
		{
			var key = (bytes, size);
			if (!avatars.TryGetValue(key, out var image))
			{
				try
				{
					using var stream = new MemoryStream(bytes);
					using var original = Image.FromStream(stream);
					image = new Bitmap(original, size);
				}
				catch (ArgumentException)
				{
					image = null;
				}
				avatars[key] = image;
			}
			return image;
		}
	}

	public static Image? GetAccountAvatar<TItem, TRepositoryItem>(TItem item, Size size) where TItem : StoredItem
	{
		return GetAccountAvatar((StoredItem)item, size);
	}
}
