using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using MailClient.Avatar;
using MailClient.Mail;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI;

/// <summary>
/// Round avatar pictures of contacts and addresses for lists, by size, kept so that each is
/// drawn once. When the avatar manager finds a new picture for an address, the pictures of that
/// address are dropped and <see cref="AvatarUpdated"/> tells the list to draw again.
/// </summary>
internal sealed class UIAvatarImageCache : IDisposable
{
	private readonly DesktopAvatarManager avatarManager;
	private readonly ConcurrentDictionary<(string Key, int Width, int Height), Image> images = new();

	public UIAvatarImageCache(DesktopAvatarManager avatarManager)
	{
		this.avatarManager = avatarManager;
		if (avatarManager != null)
			avatarManager.AvatarUpdated += AvatarManager_AvatarUpdated;
	}

	/// <summary>Raised (on any thread) when a picture changed.</summary>
	public event EventHandler AvatarUpdated;

	/// <summary>The round picture of a contact (or, without one, of the address) at the size.</summary>
	public Image GetAvatar(ContactItem contact, MailAddress address, Size size)
	{
		string key = KeyOf(contact, address);
		return images.GetOrAdd((key, size.Width, size.Height), _ =>
		{
			using var avatar = AvatarHelper.GetAvatarWithFallback(contact, address?.Address, avatarManager, address?.Name ?? contact?.Caption);
			return avatar.GetRoundImage(size);
		});
	}

	/// <summary>Drops the pictures of a contact or address, so they are drawn again.</summary>
	public void Invalidate(ContactItem contact, MailAddress address)
	{
		string key = KeyOf(contact, address);
		foreach (var entry in images.Keys.Where(k => k.Key == key).ToList())
		{
			if (images.TryRemove(entry, out var image))
				image.Dispose();
		}
	}

	/// <summary>Drops the pictures of a removed or changed list item (a contact) or of the address.</summary>
	public void RemoveFromCache(object? item, MailAddress? address) => Invalidate(item as ContactItem, address);

	/// <summary>Drops every picture.</summary>
	public void Clear()
	{
		foreach (var entry in images.Keys.ToList())
		{
			if (images.TryRemove(entry, out var image))
				image.Dispose();
		}
	}

	private static string KeyOf(ContactItem contact, MailAddress address)
	{
		string email = address?.Address ?? contact?.PrimaryEmailAddress;
		if (!string.IsNullOrEmpty(email))
			return "@" + email.ToLowerInvariant();
		return contact != null ? "#" + contact.GetHashCode() : "-";
	}

	private void AvatarManager_AvatarUpdated(object sender, AvatarUpdatedEventArgs e)
	{
		bool changed = false;
		foreach (var email in e.Emails ?? Array.Empty<string>())
		{
			string key = "@" + email.ToLowerInvariant();
			foreach (var entry in images.Keys.Where(k => k.Key == key).ToList())
			{
				if (images.TryRemove(entry, out var image))
				{
					image.Dispose();
					changed = true;
				}
			}
		}
		if (changed)
			AvatarUpdated?.Invoke(this, EventArgs.Empty);
	}

	public void Dispose()
	{
		if (avatarManager != null)
			avatarManager.AvatarUpdated -= AvatarManager_AvatarUpdated;
		Clear();
	}
}
