using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using MailClient.Avatar;
using MailClient.Contact;

namespace MailClient.UI;

/// <summary>
/// Finds the picture to show for a contact or an address: the contact's own picture, then a
/// downloaded avatar, then the initials of a known name, then <see cref="UIAvatar.Default"/>.
/// </summary>
internal static class AvatarHelper
{
	/// <summary>
	/// Size of the avatars in message headers, before DPI scaling.
	/// </summary>
	public static Size StandardAvatarSize => new Size(32, 32);

	private const int InitialsImageSize = 96;

	/// <summary>
	/// The picture of a contact or address. The result is <see cref="UIAvatar.Default"/> (which
	/// must not be compared by value) when nothing better is known.
	/// </summary>
	public static UIAvatar GetAvatarWithFallback(IContact? contact, string? email, DesktopAvatarManager avatarManager, string? fallbackName = null)
	{
		if (FromData(contact?.Avatar) is Image own)
			return new UIAvatar(own);

		string? address = !string.IsNullOrEmpty(email) ? email : contact?.Emails?.FirstOrDefault()?.Email?.Address;
		if (!string.IsNullOrEmpty(address) && avatarManager != null)
		{
			// The manager keeps its image in its cache, so a copy is handed out.
			var found = avatarManager.TryFindAvatarMaybeAsync(address).Image;
			if (found != null)
				return new UIAvatar(new Bitmap(found));
		}

		string? name = !string.IsNullOrWhiteSpace(fallbackName) ? fallbackName : null;
		if (name != null)
			return new UIAvatar(DrawInitials(name));

		return UIAvatar.Default;
	}

	/// <summary>
	/// The picture of a chat contact: its own picture or its initials.
	/// </summary>
	public static UIAvatar GetChatAvatar(IContact contact)
	{
		if (FromData(contact?.Avatar) is Image own)
			return new UIAvatar(own);
		string? name = contact?.Caption;
		return string.IsNullOrWhiteSpace(name) ? UIAvatar.Default : new UIAvatar(DrawInitials(name!));
	}

	/// <summary>
	/// Key under which the downloaded avatar of an address is kept in the image protocol.
	/// </summary>
	public static string GetDownloadedAvatarImageCacheKey(string email)
	{
		return "avatar_" + (email ?? string.Empty).Trim().ToLowerInvariant();
	}

	/// <summary>
	/// Starts looking up the avatar of an address unless the contact has a picture of its own; the
	/// manager raises its update event when the download ends.
	/// </summary>
	public static void StartAvatarDownloadIfNeeded(IContact? contact, string email, DesktopAvatarManager avatarManager)
	{
		if (contact?.Avatar is { Length: > 0 } || string.IsNullOrEmpty(email) || avatarManager == null)
			return;
		avatarManager.TryFindAvatarMaybeAsync(email);
	}

	/// <summary>
	/// The picture stored as bytes, or null for none or unreadable bytes.
	/// </summary>
	public static Image? FromData(byte[]? data)
	{
		if (data == null || data.Length == 0)
			return null;
		try
		{
			using var ms = new MemoryStream(data);
			using var image = Image.FromStream(ms);
			return new Bitmap(image);
		}
		catch (ArgumentException)
		{
			return null;
		}
	}

	/// <summary>
	/// The picture as PNG bytes, or null for no picture.
	/// </summary>
	public static byte[]? ToData(Image? image)
	{
		if (image == null)
			return null;
		using var ms = new MemoryStream();
		image.Save(ms, ImageFormat.Png);
		return ms.ToArray();
	}

	/// <summary>
	/// The initials of a name (first letters of the first and last word) on a colour picked from
	/// the name.
	/// </summary>
	private static Image DrawInitials(string name)
	{
		var words = name.Split(new[] { ' ', '.', '_', '-', '@' }, StringSplitOptions.RemoveEmptyEntries)
			.Where(w => char.IsLetterOrDigit(w[0])).ToList();
		string initials = words.Count switch
		{
			0 => name.Trim().Substring(0, 1),
			1 => words[0].Substring(0, 1),
			_ => words[0].Substring(0, 1) + words[words.Count - 1].Substring(0, 1),
		};
		initials = initials.ToUpperInvariant();

		int hash = 0;
		foreach (char c in name)
			hash = unchecked(hash * 31 + c);
		var back = Color.FromArgb(0x50 + (hash & 0x7F), 0x50 + ((hash >> 8) & 0x7F), 0x50 + ((hash >> 16) & 0x7F));

		var bmp = new Bitmap(InitialsImageSize, InitialsImageSize);
		using var g = Graphics.FromImage(bmp);
		g.SmoothingMode = SmoothingMode.AntiAlias;
		g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
		g.Clear(back);
		using var font = new Font(FontFamily.GenericSansSerif, InitialsImageSize * 0.36f, FontStyle.Bold, GraphicsUnit.Pixel);
		using var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
		g.DrawString(initials, font, Brushes.White, new RectangleF(0, 0, InitialsImageSize, InitialsImageSize), format);
		return bmp;
	}
}
