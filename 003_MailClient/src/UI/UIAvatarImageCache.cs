using System.Drawing;
using MailClient.Avatar;
using MailClient.Contact;
using MailClient.Mail;

namespace MailClient.UI;

/// <summary>
/// The pictures of contacts and addresses drawn in a list, kept by item, address and size so
/// that painting does not look them up again. AvatarUpdated tells when a picture found later on
/// the internet arrived (the list repaints and the cache gives the new one).
/// </summary>
public class UIAvatarImageCache : IDisposable
{
	private readonly DesktopAvatarManager avatarManager;
	private readonly Dictionary<(object? Item, string? Address, Size Size), Image> images = new Dictionary<(object?, string?, Size), Image>();
	private bool disposed;

	/// <summary>
	/// Raised (on any thread) when a picture of the cache changed.
	/// </summary>
	public event EventHandler? AvatarUpdated;

	internal UIAvatarImageCache(DesktopAvatarManager avatarManager)
	{
		this.avatarManager = avatarManager;
		avatarManager.AvatarUpdated += AvatarManager_AvatarUpdated;
	}

	/// <summary>
	/// The picture of the contact (or of the address when there is no contact) at the size.
	/// </summary>
	public Image? GetAvatar(IContact? contact, MailAddress? address, Size size)
	{
		if (disposed || size.Width <= 0 || size.Height <= 0)
			return null;
		var key = ((object?)contact, address?.Address?.ToLowerInvariant(), size);
		lock (images)
		{
			if (images.TryGetValue(key, out Image? cached))
				return cached;
		}
		using UIAvatar avatar = AvatarHelper.GetAvatarWithFallback(contact, address?.Address, avatarManager, address?.Name);
		Image image = avatar.GetImage(size);
		lock (images)
		{
			images[key] = image;
		}
		return image;
	}

	/// <summary>
	/// Forgets the pictures of the item (and of the address, when given).
	/// </summary>
	public void RemoveFromCache(object? item, MailAddress? address)
	{
		string? addressKey = address?.Address?.ToLowerInvariant();
		lock (images)
		{
			foreach (var key in images.Keys.Where(k => Equals(k.Item, item) && (addressKey == null || k.Address == addressKey)).ToList())
			{
				images[key].Dispose();
				images.Remove(key);
			}
		}
	}

	/// <summary>
	/// Forgets all pictures.
	/// </summary>
	public void Clear()
	{
		lock (images)
		{
			foreach (Image image in images.Values)
				image.Dispose();
			images.Clear();
		}
	}

	public void Dispose()
	{
		if (disposed)
			return;
		disposed = true;
		avatarManager.AvatarUpdated -= AvatarManager_AvatarUpdated;
		Clear();
	}

	private void AvatarManager_AvatarUpdated(object? sender, AvatarUpdatedEventArgs e)
	{
		var emails = new HashSet<string>(e.Emails.Select(m => m.ToLowerInvariant()));
		bool changed = false;
		lock (images)
		{
			foreach (var key in images.Keys.Where(k => k.Address != null && emails.Contains(k.Address)).ToList())
			{
				images[key].Dispose();
				images.Remove(key);
				changed = true;
			}
		}
		if (changed)
			AvatarUpdated?.Invoke(this, EventArgs.Empty);
	}
}
